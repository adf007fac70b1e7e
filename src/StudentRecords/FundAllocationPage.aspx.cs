/*
 * A DataGrid page that lists, edits, adds and deletes rows of xj_xsjf_fpszb (fpdwmc, fpbl, fpnd,
 * bjid), filtered by a grade list and a class list. On the first request BindDrop fills grade from
 * xj and class from xj_zyxwbjxx for the chosen grade, then BindData queries and binds the grid.
 * Every grid command changes EditItemIndex or writes to the table and then calls BindData again,
 * which re-reads the filters and the page index kept in Session["page"]. Changing the grade only
 * refills the class list; changing the class, or pressing query, rebinds the grid.
 */
namespace Gmis.StudentRecords
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using GmisData;
	using LogicLayer;
	using Nsoft.Common;
		
	public class FundAllocationPage : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.DataGrid dgData;
		/// <summary>
		/// Values are the distinct nj of xj; SelectedValue filters the class list, the grid (as
		/// fpnd) and is written into fpnd on save.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList GradeDropDown;
		/// <summary>
		/// Shows bjmc and carries bjbh as value, which is matched and stored as bjid.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList ClassDropDown;
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Only the first GET fills lists and grid; on postbacks the controls keep their items
			// through view state and the event handlers rebind.
			if (!Page.IsPostBack)
			{
				BindDrop();
				BindData();
			}
		}
		private void BindDrop()
		{
			// Sorted descending, so the grade selected by default after DataBind is the largest
			// nj.
			GradeDropDown.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,
				"select distinct nj from xj order by nj desc");
			GradeDropDown.DataTextField="nj";
			GradeDropDown.DataValueField="nj";
			GradeDropDown.DataBind();

			// Must run after GradeDropDown.DataBind, since it reads the grade just selected by
			// default to load that grade's classes.
			ClassDropDown.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,
				"select bjmc,bjbh from xj_zyxwbjxx where nj=@nj",
				new SqlParameter[] { new SqlParameter("@nj", GradeDropDown.SelectedValue) });
			ClassDropDown.DataTextField="bjmc";
			ClassDropDown.DataValueField="bjbh";
			ClassDropDown.DataBind();

		}
		private void BindData()
		{
			string sql ="select id,fpdwmc,fpbl,fpnd from xj_xsjf_fpszb where 1=1";
			// The filter is added only when both a grade and a class are selected; if either list
			// is empty all rows are listed and the two parameters go unused.
			if (GradeDropDown.SelectedValue != "" && ClassDropDown.SelectedValue != "")
			{
				sql=sql + " and fpnd=@nj and bjid=@bj";
			}
			DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,sql,
				new SqlParameter[] {
					new SqlParameter("@nj", GradeDropDown.SelectedValue),
					new SqlParameter("@bj", ClassDropDown.SelectedValue) }).Tables[0].DefaultView;			
			// Counts every row the query returned, not just the rows on the shown page.
			lblNum.Text="信息共有：(" + dv.Count + ")条";
			// Session["page"] holds a zero-based grid page index, defaulting to 0 on the first
			// bind.
			dgData.CurrentPageIndex = int.Parse(ts.IsNull(Session["page"], "0").ToString());
			dgData.DataSource = dv;
			// DataBind throws when the stored page index is past the last page. For example, with
			// 10 rows per page, 21 rows give 3 pages; after one delete 20 rows give 2, so index 2
			// fails and the catch rebinds at index 1.
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex = dgData.PageCount-1;
				dgData.DataBind();
			}


		}

		private void dgData_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// -1 takes every row out of edit mode before the rebind.
			dgData.EditItemIndex = -1;
			BindData();
		}

		private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The rebind renders this row with its edit template, which holds the txtfpdwmc1 and
			// txtfpbl1 boxes read on update.
			dgData.EditItemIndex = e.Item.ItemIndex;
			BindData();
		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			//判断必须控制
			TextBox txtfpdwmc;
			TextBox txtfpbl;
			// With a row in edit mode the command updates that row and reads the edit boxes;
			// otherwise it adds a new row from the txtfpdwmc/txtfpbl boxes in the item that raised
			// the command.
			if(dgData.EditItemIndex >= 0)
			{
				// Keeps the DataKeys lookup below inside the items of the current page.
				if(e.Item.ItemIndex < 0 || e.Item.ItemIndex >= dgData.Items.Count)
				{
					return;
				}
				txtfpdwmc = (TextBox)e.Item.FindControl("txtfpdwmc1");
				txtfpbl = (TextBox)e.Item.FindControl("txtfpbl1");
			}
			else
			{
				txtfpdwmc = (TextBox)e.Item.FindControl("txtfpdwmc");
				txtfpbl = (TextBox)e.Item.FindControl("txtfpbl");
			}
			// Only empty text is refused here; a ratio the database cannot convert fails in the
			// write and is reported by the catch.
			if(txtfpdwmc.Text == "")
			{
				PageCtrl.ShowMessage(this,"分配单位不可为空!");
			}
			else if(txtfpbl.Text == "" )
			{
				PageCtrl.ShowMessage(this,"比例不可为空!");
			}
			else
			{
				//修改
				try
				{
					string sql;
					if(dgData.EditItemIndex >= 0) //修改
					{
						// fpnd and bjid come from the current dropdowns, not from the row, so
						// saving moves the row to the selected grade and class.
						sql = "Update xj_xsjf_fpszb set fpdwmc=@fpdwmc,fpbl=@fpbl,fpnd=@fpnd,bjid=@bjid where id=@id";
						SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, sql,
							new SqlParameter[] {
								new SqlParameter("@fpdwmc", txtfpdwmc.Text),
								new SqlParameter("@fpbl", txtfpbl.Text),
								new SqlParameter("@fpnd", GradeDropDown.SelectedValue),
								new SqlParameter("@bjid", ClassDropDown.SelectedValue),
								new SqlParameter("@id", dgData.DataKeys[e.Item.ItemIndex]) });				
					}
					else //新增
					{
						// No column list is given, so the four values fill the table's columns in
						// its own column order.
						sql = "Insert Into xj_xsjf_fpszb  Select @fpdwmc,@fpbl,@fpnd,@bjid";
						SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, sql,
							new SqlParameter[] {
								new SqlParameter("@fpdwmc", txtfpdwmc.Text),
								new SqlParameter("@fpbl", txtfpbl.Text),
								new SqlParameter("@fpnd", GradeDropDown.SelectedValue),
								new SqlParameter("@bjid", ClassDropDown.SelectedValue) });				
					}
				}
				catch
				{
					// On any write failure the grid stays in edit mode and is not rebound, so the
					// entered text is kept.
					PageCtrl.ShowMessage(this,"输入错误，请查看！");
					return;
				}
				// Reached only after a successful write.
				dgData.EditItemIndex = -1;
				BindData();
			}
		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			try
			{
				string sql = "delete xj_xsjf_fpszb where id=@id";
				// DataKeys is indexed by the row's position on the current page, matching
				// e.Item.ItemIndex.
				SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, sql,
					new SqlParameter[] { new SqlParameter("@id", dgData.DataKeys[e.Item.ItemIndex]) });				
				BindData();
			}
			catch
			{
				// Any failure in the delete or rebind shows this alert; the grid is not rebound.
				Response.Write("<script language=javascript>alert('该数据已被引用，不能删除');</script>");
			}
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have a negative ItemIndex, so only data rows get the
			// hover colour.
			if (e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			// Items without a LinkButton1 return null and are skipped; when confirm returns false
			// the browser cancels the delete postback.
			LinkButton lbut=(LinkButton)e.Item.FindControl("LinkButton1");
			if (lbut!=null)
				lbut.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.GradeDropDown.SelectedIndexChanged += new System.EventHandler(this.GradeDropDown_SelectedIndexChanged);
			this.ClassDropDown.SelectedIndexChanged += new System.EventHandler(this.ClassDropDown_SelectedIndexChanged);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_CancelCommand);
			this.dgData.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_EditCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// BindData reads the index back from Session, so it must be stored before the rebind.
			Session["page"]=e.NewPageIndex;
			BindData();
		}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// Sends the browser to this page's path with a fresh GET, so Page_Load runs its
			// first-request branch and resets both lists.
			Response.Write ("<script>location.href='" + Request.CurrentExecutionFilePath + "'</script>");			
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void GradeDropDown_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Refills only the class list; the grid keeps its old rows until the class changes or
			// query is pressed.
			ClassDropDown.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,
				"select bjmc,bjbh from xj_zyxwbjxx where nj=@nj",
				new SqlParameter[] { new SqlParameter("@nj", GradeDropDown.SelectedValue) });
			ClassDropDown.DataTextField="bjmc";
			ClassDropDown.DataValueField="bjbh";
			ClassDropDown.DataBind();
		}

		private void ClassDropDown_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}
	}
}
