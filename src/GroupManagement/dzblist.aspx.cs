/*
 * Shows dt_dzbxx rows in a paged, sortable grid, with an optional exact zbdm filter, a delete with
 * confirmation, and a link to the add page. The page index and sort order are kept in the Session
 * keys "page" and "dzbsort", so they carry over between postbacks. Every action ends in BindData,
 * which runs BuildSQL again and rebinds the grid.
 */
namespace Gmis.GroupManagement
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
    using GmisData;

	public class dzblist : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.Label lblRightID;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.TextBox txtdzbbh;
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				this.BindData();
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
		
		private void InitializeComponent()
		{    
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.Load += new System.EventHandler(this.Page_Load);

		}

		#endregion
		private void BindData()
		{
			DataView dv=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,this.BuildSQL()).Tables[0].DefaultView;
			lblNum.Text = "(共:" + dv.Table.Rows.Count .ToString() + "条记录)";
			// With no saved page, the grid starts on page 0.
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["page"],"0").ToString());
			dv.Sort=ts.IsNull(this.Session["dzbsort"],"").ToString();
			this.dgData.DataSource  = dv;
			// A saved page can fall past the end after a filter or a delete, and then DataBind
			// throws. The catch moves to the last page, so a saved page 4 with only 3 pages shows
			// page index 2.
			try
			{
				this.dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
		}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			this.BindData();
		}

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("dzbadd.aspx");
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The page is stored in Session first, because BindData reads it from there.
			this.Session["page"]=e.NewPageIndex ;	
			this.BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			LinkButton db=(LinkButton)e.Item.FindControl("LinkButton1");
			if(db!=null)  //删除按钮
			{
				// If the user cancels the confirm dialog, no postback happens and nothing is
				// deleted.
				db.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
			}				

		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The clicked row's data key is used as the zbdm of the row to delete.
			string id=this.dgData.DataKeys[e.Item.ItemIndex].ToString();
			string strSql = "DELETE FROM dt_dzbxx WHERE zbdm='" + id.Replace("'","''")+ "'";

			GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(),CommandType.Text,strSql);
			this.BindData();
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clicking the same column again switches to descending, so zbmc, then zbmc desc, then
			// zbmc again, because 'zbmc desc' no longer equals 'zbmc'.
			if(ts.IsNull(this.Session["dzbsort"],"").ToString()==e.SortExpression)
				this.Session["dzbsort"]=e.SortExpression + " desc";
			else
				this.Session["dzbsort"]=e.SortExpression;
			this.BindData();
		}

		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}
		public string BuildSQL()
		{
			// zbsj is the username of the user whose userid is stored in zbsjid.
			string condition = "select zbdm,zbmc,zbsj=(select username from sys_user where userid=dt_dzbxx.zbsjid),sshy,dwsx,zyfl from dt_dzbxx where 1=1";
			if (this.txtdzbbh.Text!="") 
				condition += " and zbdm='" + this.txtdzbbh.Text.Replace("'","''") + "'";

			condition += "order by zbdm";
			return condition;
		}
	}
}
