/*
 * Lists py_qkk rows with their category name, filtered by category, title and sponsor, in a paged,
 * sortable grid. Rows can be deleted, the grid can be exported to CSV, and adding opens
 * JournalEditPage.aspx. Each handler ends in BindData, which runs the BuildSQL text and then
 * applies the page index in Session["page"] and the sort in Session["rkjstsort"]. Handlers update
 * those Session keys before rebinding.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;


namespace Gmis.Scheduling
{
	public class JournalMaintenancePage : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected System.Web.UI.WebControls.TextBox JournalNameBox;
		protected System.Web.UI.WebControls.DropDownList JournalCategoryList;
		protected System.Web.UI.WebControls.TextBox SponsorBox;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
			{
				BindDrop();
				BindData();
			}
		}

		private void BindDrop()
		{
			//期刊类别
			JournalCategoryList.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,
				"select * from dm_qklbm");
			JournalCategoryList.DataTextField="dmmc";
			JournalCategoryList.DataValueField="dm";
			JournalCategoryList.DataBind();
			// The blank first item is selected by default, and BuildSQL skips an empty category,
			// so the first load lists every category.
			JournalCategoryList.Items.Insert(0, new ListItem("--请选择--",""));
		}
		private void BindData()
		{
			DataView dv = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,BuildSQL()).Tables[0].DefaultView;
			dv.Sort = ts.IsNull(Session["rkjstsort"],"").ToString();
			// The count covers every matching row, not just the current page.
			lblNum.Text="(共:"+dv.Table.Rows.Count.ToString()+"条)";
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["page"],"0").ToString());
			dgData.DataSource = dv;
			// A stored page index beyond the last page makes DataBind throw, and the catch rebinds
			// on the last page.
			try{dgData.DataBind();} 
			catch
			{
				dgData.CurrentPageIndex = dgData.PageCount-1;
				dgData.DataBind();
			}
			
		}

		public string BuildSQL()
		{
			// The trailing space is needed because each appended fragment begins with "and". With
			// category "01" and title "ab", the text ends "1=1 and qklb='01'and qkmc like '%ab%'",
			// which SQL Server parses because the quote ends the literal.
			string sql="select *,dmmc=(select dmmc from dm_qklbm where dm=a.qklb) from py_qkk a where 1=1 ";
			if(JournalCategoryList.SelectedValue!="")
				sql=sql+"and qklb='"+JournalCategoryList.SelectedValue.ToString().Replace("'","''")+"'";
			if(JournalNameBox.Text!="")
				sql=sql+"and qkmc like '%"+JournalNameBox.Text.Replace("'","''")+"%'";
			if(SponsorBox.Text!="")
				sql=sql+"and zbdw like '%"+SponsorBox.Text.Replace("'","''")+"%'";
			return sql;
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
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("JournalEditPage.aspx");
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["page"]=e.NewPageIndex;
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header and footer items have ItemIndex -1, so only data rows get the hover colours.
			if(e.Item.ItemIndex >= 0)
			{	
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			// Rows without "LinkButton1", such as the header, return null and get no confirm.
			LinkButton StatusButton = (LinkButton) e.Item.FindControl("LinkButton1"); 
			if (StatusButton != null)
				StatusButton.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')"); 
		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// DataKeys is indexed by the row's position on the current page.
			string qkdm=dgData.DataKeys[e.Item.ItemIndex].ToString();
			string strSql="Delete from py_qkk where qkdm='"+qkdm.Replace("'","''")+"'";
			GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(),CommandType.Text,strSql);
			BindData();
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clicking the same column twice switches to descending; a third click finds "X desc"
			// unequal to "X" and goes back to ascending.
			if (ts.IsNull(Session["rkjstsort"],"").ToString()==e.SortExpression)
				Session["rkjstsort"]=e.SortExpression+" desc";
			else Session["rkjstsort"]=e.SortExpression;
			BindData();
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			// Rebinding first makes the grid hold the current filter and sort. The column bounds
			// passed are 0 and Columns.Count-3, for example 0 and 5 for an eight-column grid.
			BindData();
			Response.Write(PageCtrl.ExportDvToCsvFile(this,dgData,0,dgData.Columns.Count-3,"期刊信息表"));
		}

	}
}
