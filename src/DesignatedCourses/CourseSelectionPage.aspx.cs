/*
 * Lists the course rows from xk_xkxx for the department picked in SearchYx1, with grid paging and
 * sorting. The page number and sort expression live in the session keys zdxkjbxx_page and
 * zdxkjbxx_sort. Each handler that changes them writes the session value first and then calls
 * BindData, which queries again and rebinds. Adding and editing redirect to zdxkjbxx_edit.aspx,
 * while deleting runs a DELETE and rebinds. On first load, users in group 'js' lose the add button
 * and grid column 17 when syspara's xxdm matches the checked code.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using Nsoft.Common;

namespace Gmis.DesignatedCourses
{
	public class CourseSelectionPage : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected Gmis.SearchYx SearchYx1;
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected Wuqi.Webdiyer.AspNetPager pager;
	
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
			{
				SearchYx1.BindDrop(true);
				BindData();
				// The session user id is quoted before it is built into the count query; a count
				// other than "0" means the user belongs to group 'js'.
				if(ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xxdm from syspara"),"").ToString()=="10340" 
					&& SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select count(*) from t_comm_useringroup where groupcode='js' and userid='"+SqlQuote(ts.IsNull(Session["Gmis_LoginUserId"],"").ToString())+"'").ToString()!="0")
				{
					cmdAdd.Visible = false;
					dgData.Columns[17].Visible = false;
				}
			}
		}

		/// <summary>
		/// Doubles single quotes so a value can sit inside a SQL string literal, for example O'Neil
		/// becomes O''Neil; null gives an empty string.
		/// </summary>
		private static string SqlQuote(string value)
		{
			return value == null ? "" : value.Replace("'", "''");
		}

		private void BindData()
		{
			DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,this.BuildSQL()).Tables[0].DefaultView;
			// No RowFilter is set on the view, so the table row count here equals dv.Count.
			lblNum.Text="("+"共:"+dv.Table.Rows.Count.ToString()+"条记录"+")";
			//分页设置
			
			pager.PageSize =15;
			pager.RecordCount = dv.Count;
			// The session holds a one-based page number and defaults to 1.
			pager.CurrentPageIndex = int.Parse(ts.IsNull(Session["zdxkjbxx_page"],"1").ToString());
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";
           
			// Converts the one-based session page to the grid's zero-based index, so a stored 3
			// shows grid page 2.
			dgData.CurrentPageIndex = int.Parse(ts.IsNull(Session["zdxkjbxx_page"],"1").ToString())-1;
			// When a sort is set, it replaces the "order by id" ordering from the query.
			dv.Sort=ts.IsNull(Session["zdxkjbxx_sort"],"").ToString();
			dgData.DataSource = dv ;
			try 
			{
				dgData.DataBind();
			}
			catch 
			{
				// When the stored page is past the end, for example after deleting the only row on
				// the last page, DataBind throws and the grid falls back to its last page. The
				// session value is not changed.
				dgData.CurrentPageIndex = dgData.PageCount - 1;
				dgData.DataBind();
			}
		}
		public string BuildSQL()
		{
			// The "1=1" lets every filter be appended with " and ...".
			string strSql="select id,xkdm,xkmc,yx=(select xsmc from py_xs where xsbh=xk_xkxx.yxsh),xklb,Xgyjxkmc,pc,fwh,sqs,zqjcbg,qmjcbg from xk_xkxx where 1=1";
			strSql+=" and yxsh='"+SqlQuote(SearchYx1.yxValue)+"'";			
			strSql+=" order by id";
			return strSql;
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
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("zdxkjbxx_edit.aspx");
		}

		//分页改变
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The grid's zero-based index is stored plus one to match the pager's numbering.
			Session["zdxkjbxx_page"] = e.NewPageIndex + 1;
			BindData();
		}
		
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have an ItemIndex of -1, so only data rows get the
			// hover colours.
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		
			//删除时声明
			LinkButton lb;
			lb=(LinkButton)e.Item.FindControl("LinkButton1");
			if(lb!=null)
				lb.Attributes.Add("onclick","return confirm('如果删除该课程，所有与本课程相关的信息将会丢失，确定要删除该课程吗?')");
		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			string strId=dgData.DataKeys[e.Item.ItemIndex].ToString();
            SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"delete from xk_xkxx where id='"+SqlQuote(e.Item.Cells[0].Text)+"'");

			BindData();
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			//重新设置该列的排序方式
			if(ts.IsNull(Session["zdxkjbxx_sort"],"").ToString()==e.SortExpression)
				Session["zdxkjbxx_sort"] = e.SortExpression +" desc";
			else
				Session["zdxkjbxx_sort"] = e.SortExpression ; 
			BindData();
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();	
		}

		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();		
		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			Response.Redirect("zdxkjbxx_edit.aspx?id="+e.Item.Cells[0].Text);
		}

        private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
        {
            // The pager's index is stored as is, since BindData treats the session value as
            // one-based.
            Session["zdxkjbxx_page"] = e.NewPageIndex;
            BindData();
        }

	}
}
