/*
 * Lists the py_kc rows whose jsbh equals the logged-in user's id in a sortable, paged grid,
 * optionally narrowed by an exact kcbh and a kcmc substring. BindData runs BuildSQL and binds the
 * grid, restoring page and sort from session keys that the paging and sort handlers update before
 * rebinding. Each bound row has its cell 4 code turned into a season name, and the add button goes
 * to kcxxwh_jsedit.aspx.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using GmisData;
namespace Gmis.Scheduling
{
	public class kcxxwh_jslist : Belbedor.Common.PageBase
	{
		protected System.Web.UI.WebControls.TextBox txtSearch;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.TextBox CourseNameSearchBox;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!this.IsPostBack)
			{
				BindData();
			}
		}
		public string BuildSQL()
		{
			// The jsbh condition is always present, so a user only sees their own rows; quotes are
			// doubled in every value placed inside a literal.
			string strSql="select * from py_kc where jsbh='"+ts.IsNull(this.Session["Gmis_LoginUserId"],"").ToString().Replace("'","''")+"' and 1=1";
			if(this.txtSearch.Text!="")
			{
				strSql+=" and kcbh='"+this.txtSearch.Text.Replace("'","''")+"'";
			}
			if(this.CourseNameSearchBox.Text!="")
			{
				// The course name matches anywhere in kcmc, so 数学 finds 高等数学, while the number box
				// needs an exact kcbh.
				strSql+=" and kcmc like '%"+this.CourseNameSearchBox.Text.Replace("'","''")+"%'";
			}
			return strSql;
		}
		private void BindData()
		{
			DataView dataSource1=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,this.BuildSQL()).Tables[0].DefaultView;
			this.lblNum.Text="(共:"+dataSource1.Table.Rows.Count.ToString()+"人)";
			// The session page index is 0-based and goes straight to the grid; the page size comes
			// from PageBase.sPageSize, which must parse as an integer.
			this.dgData.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["page"],"0").ToString());
			dataSource1.Sort=ts.IsNull(this.Session["kcxxwh_jssort"],"").ToString();   
			this.dgData.PageSize=int.Parse(Belbedor.Common.PageBase.sPageSize);
			this.dgData.DataSource=dataSource1;
			// If the stored index is past the last page after filtering, DataBind throws and the
			// grid is rebound on its last page.
			try
			{
				this.dgData.DataBind();
			}
			catch
			{
				this.dgData.CurrentPageIndex=this.dgData.PageCount-1;
				this.dgData.DataBind();
			}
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
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("kcxxwh_jsedit.aspx");
		}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
 			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
			}
		}

		/// <summary>
		/// Clicking the same column twice switches it to descending; a third click compares "x
		/// desc" with "x" and goes back to ascending.
		/// </summary>
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			if(ts.IsNull(this.Session["kcxxwh_jssort"],"").ToString()==e.SortExpression)
				this.Session["kcxxwh_jssort"]=e.SortExpression+" desc";    
			else
				this.Session["kcxxwh_jssort"]=e.SortExpression;
			BindData();
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["page"]=e.NewPageIndex;
			BindData();
		}

		/// <summary>
		/// Codes 0, 1 and 2 in cell 4 become the spring, autumn and spring-and-autumn labels; any
		/// other value is shown as it is.
		/// </summary>
		private void dgData_ItemDataBound(object sender, DataGridItemEventArgs e)
		{
			if(e.Item.ItemType==ListItemType.Item||
				e.Item.ItemType==ListItemType.AlternatingItem)
			{
				DataRowView dv = (DataRowView)e.Item.DataItem;
				
				switch(e.Item.Cells[4].Text)
				{
					case "0":
						e.Item.Cells[4].Text="春季";
						break;
					case "1":
						e.Item.Cells[4].Text="秋季";
						break;
					case "2":
						e.Item.Cells[4].Text="春秋季";
						break;
				}				
			}
		}

	}
}
