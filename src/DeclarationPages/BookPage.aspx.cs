/*
 * Lists, adds, edits and deletes the rows of xk_bsdssqb_cbzzjcqk that belong to the user id held
 * in Session["bsdssqbuserid"], all through one editable DataGrid. BindData is the only read path,
 * and each change handler alters EditItemIndex or calls the xk_bsdssqb_cbzzjcqk logic class, then
 * rebinds so the grid matches the table. ItemCreated and ItemDataBound decorate each row and fill
 * its rank drop-downs, so the edit and add controls already hold their options when EditCommand
 * selects a value. The exit button removes the session key that every query and save is keyed on.
 */
namespace Gmis.DeclarationPages
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Nsoft.Common;
	using GmisData;
	using LogicLayer;

	public class BookPage : PageBase
	{
		protected System.Web.UI.WebControls.ImageButton cmdExit;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected bsdssqbTab SsdssqbTab1;
		protected Gmis.DisciplineBuild.TutorInfo.BasicInfoTab BasicInfoTab;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// The Action query value is read twice: once for PageCtrl.EnterCtrl, and again
			// lower-cased, so "View" and "view" both hide SsdssqbTab1 and show BasicInfoTab with
			// SetHotTab(6). Any other value keeps SsdssqbTab1 and calls SetHotTab(7).
			PageCtrl.EnterCtrl(this,ts.IsNull(Request.QueryString["Action"],"").ToString());
			if (ts.IsNull(Request.QueryString["Action"],"").ToString().ToLower() == "view")
			{
				SsdssqbTab1.Visible=false;
				BasicInfoTab.Visible=true;
				BasicInfoTab.SetHotTab(6);
			}
			else
				SsdssqbTab1.SetHotTab(7);
		
			// The grid is loaded only on the first request. On postbacks the rows come from view
			// state, and each command handler rebinds after it changes data or edit state.
			if (!Page.IsPostBack)
				BindData();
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
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_CancelCommand);
			this.dgData.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_EditCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
			this.cmdExit.Click += new System.Web.UI.ImageClickEventHandler(this.cmdExit_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		
		/// <summary>
		/// 绑定数据
		/// </summary>
		private void BindData()
		{			
			// Convert style 120 yields yyyy-mm-dd hh:mi:ss, so varchar(10) keeps only the
			// yyyy-mm-dd part. lb1 maps codes '1' and '2' to display labels and is NULL for any
			// other code, while lb keeps the raw code.
			string strSql="select id,userid,mc,cbdw,convert(varchar(10),rq,120) rq,pm,lb,case lb when '1' then '专著' when '2' then '教材' end lb1 from xk_bsdssqb_cbzzjcqk where userid=@userid";
			// Every row shown is filtered by the session user id. The DataKeys that Update and
			// Delete read come from this same bound set, so they line up with the grid rows.
			dgData.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strSql,new SqlParameter("@userid",ts.IsNull(Session["bsdssqbuserid"],"").ToString())).Tables[0].DefaultView;
			dgData.DataBind();
		}

		/// <summary>
		/// 数据表格的“取消”按钮响应
		/// </summary>
		/// <param name="source"></param>
		/// <param name="e"></param>
		private void dgData_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Setting -1 leaves edit mode, and the rebind renders every row in its normal template
			// again.
			dgData.EditItemIndex = -1;
			BindData();
		}

		/// <summary>
		/// 数据表格的“编辑”按钮响应
		/// </summary>
		/// <param name="source"></param>
		/// <param name="e"></param>
		private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The grid must be rebound with the new EditItemIndex before the edit-template
			// controls exist to be filled in below.
			dgData.EditItemIndex = e.Item.ItemIndex;
			BindData();
			DropDownList txtt;
			Label lblt;
			// Any row where both drolb1 and lbllb are found gets the stored category code copied
			// into the drop-down. The label text must match one of the list values, or setting
			// SelectedValue throws.
			foreach (DataGridItem dgi in dgData.Items)
			{
				txtt = (DropDownList)dgi.FindControl("drolb1");
				lblt = (Label) dgi.FindControl("lbllb");
				if(txtt!=null && lblt!=null)
					txtt.SelectedValue = lblt.Text.Trim();
			}
		}

		/// <summary>
		/// 数据表格的“更新”按钮响应
		/// </summary>
		/// <param name="source"></param>
		/// <param name="e"></param>
		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			xk_bsdssqb_cbzzjcqkDetails myInfo = new xk_bsdssqb_cbzzjcqkDetails();
			TextBox tt,tt1,tt2;
			DropDownList drpt,drpt1;
			// While a row is in edit mode, the command saves that row from the suffix-1 controls
			// and takes its DataKey as id. Otherwise it adds a new record from the unsuffixed
			// controls. During edit mode, a command from a non-data item (ItemIndex -1) returns
			// without saving.
			if(dgData.EditItemIndex>=0)//修改
			{
				if (e.Item.ItemIndex < 0 || e.Item.ItemIndex >= dgData.Items.Count)
					return;

                tt = (TextBox) e.Item.FindControl("txtmc1");
				drpt = (DropDownList)e.Item.FindControl("drolb1");
				tt1 = (TextBox) e.Item.FindControl("txtcbdw1");
				tt2 = (TextBox) e.Item.FindControl("txtrq1");
				drpt1 = (DropDownList)e.Item.FindControl("txtpm1");
				

				myInfo.id = dgData.DataKeys[e.Item.ItemIndex].ToString();
			}
			else//添加
			{
				tt = (TextBox) e.Item.FindControl("txtmc");
				drpt = (DropDownList)e.Item.FindControl("drolb");
				tt1 = (TextBox) e.Item.FindControl("txtcbdw");
				tt2 = (TextBox) e.Item.FindControl("txtrq");
				drpt1 = (DropDownList)e.Item.FindControl("txtpm");
			}
			// The first empty required text box writes an alert script into the response and
			// stops. Nothing is saved and the edit state stays, so the user can correct the row.
			if(tt.Text.Trim()=="")
				Response.Write("<script language=javascript>alert('请输入名称!');</script>");
			else if(tt1.Text.Trim()=="")
				Response.Write("<script language=javascript>alert('请输入出版单位!');</script>");
			else if(tt2.Text.Trim()=="")
				Response.Write("<script language=javascript>alert('请输入日期!');</script>");
			else
			{
				// The owner always comes from the session user id, never from a value in the row.
				myInfo.userid=ts.IsNull(Session["bsdssqbuserid"],"").ToString(); 
				myInfo.mc = tt.Text;
				myInfo.lb = drpt.SelectedValue;
				myInfo.cbdw = tt1.Text;
				myInfo.rq = tt2.Text;
				myInfo.pm = drpt1.SelectedItem.Value;

				if (dgData.EditItemIndex >= 0) //修改
					new xk_bsdssqb_cbzzjcqk().Update(myInfo);
				else	//添加
					new xk_bsdssqb_cbzzjcqk().Add(myInfo);

				// After a save, edit mode is cleared and the grid is reread so the new or changed
				// values appear.
				dgData.EditItemIndex = -1;
				BindData();
			}
		}

		/// <summary>
		/// 数据表格的“删除”按钮响应
		/// </summary>
		/// <param name="source"></param>
		/// <param name="e"></param>
		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// DataKeys is indexed by the row's ItemIndex. The record is deleted by that key and
			// the grid is reread.
			string id = dgData.DataKeys[e.Item.ItemIndex].ToString();
			new xk_bsdssqb_cbzzjcqk().Delete(id);
			BindData();
		}

		/// <summary>
		/// 改变行的时候显示的背景颜色
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header and footer items have ItemIndex -1, so only data rows get the hover colours.
			// lblXh shows a 1-based number, e.g. ItemIndex 0 shows 1.
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			Label lb = (Label)e.Item.FindControl("lblXh");
			int Xh = e.Item.ItemIndex+1;
			if(lb!=null)
				lb.Text=Xh.ToString();

			// Codes '1' and '2' in lbllb are replaced by their category labels; any other text is
			// left as is.
			Label lb1 = (Label)e.Item.FindControl("lbllb");
			if(ts.IsNull(lb1,"").ToString()!="")//显示类别
			{
				lb1.Text = (lb1.Text=="1")?"专著":lb1.Text;
				lb1.Text = (lb1.Text=="2")?"教材":lb1.Text;
			}

			// The confirm prompt returns false when cancelled, which stops the delete postback.
			LinkButton lbt = (LinkButton)e.Item.FindControl("LinkButton1");
			if(lbt!=null)//为删除控件添加删除的提示
				lbt.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
		}

		/// <summary>
		/// 退出系统
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cmdExit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// After this, the queries and saves on these pages no longer have the user id they
			// filter and save by.
			Session.Remove("bsdssqbuserid");
			Response.Redirect("../../index.aspx");
		}

		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// ItemDataBound runs once per item, so each row holding txtpm (add) or txtpm1 (edit)
			// runs its own query. The union yields nine options, '无' and '1' to '8', each with
			// value equal to text.
			DropDownList ddlrmit=(DropDownList)e.Item.FindControl("txtpm");
			DropDownList ddlrmit1=(DropDownList)e.Item.FindControl("txtpm1");
			if(ddlrmit!=null)
			{
				ddlrmit.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select '无' dm,'无' dmmc union select '1' dm,'1' dmmc union select '2' dm,'2' dmmc union select '3' dm,'3' dmmc union select '4' dm,'4' dmmc union select '5' dm,'5' dmmc union select '6' dm,'6' dmmc union select '7' dm,'7' dmmc union select '8' dm,'8' dmmc").Tables[0].DefaultView;
				ddlrmit.DataTextField="dmmc";
				ddlrmit.DataValueField="dm";
				ddlrmit.DataBind();
			}
			if(ddlrmit1!=null)
			{
				ddlrmit1.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select '无' dm,'无' dmmc union select '1' dm,'1' dmmc union select '2' dm,'2' dmmc union select '3' dm,'3' dmmc union select '4' dm,'4' dmmc union select '5' dm,'5' dmmc union select '6' dm,'6' dmmc union select '7' dm,'7' dmmc union select '8' dm,'8' dmmc").Tables[0].DefaultView;
				ddlrmit1.DataTextField="dmmc";
				ddlrmit1.DataValueField="dm";
				ddlrmit1.DataBind();
			}
		}
	}
}
