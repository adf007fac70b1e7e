/*
 * Lists the yearly plan and summary rows of zdxk_ndjhzj for the one course code passed as the "id"
 * query-string value, optionally narrowed to a year chosen in a dropdown. On first load the year
 * list is filled from the table's distinct nd values, and then BindData runs the query from
 * BuildSQL and binds the grid and the record-count label. Delete, sort and page events and the
 * search button each end in BindData, so the grid is rebuilt with the current filter. Editing
 * redirects to the edit page with the row's id.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using GmisData;

namespace Gmis.DesignatedCourses
{
	/// <summary>
	/// CourseYearPlanListPage 的摘要说明。
	/// </summary>
	public class CourseYearPlanListPage : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected DataGrid dgData;
		protected System.Web.UI.WebControls.ImageButton btnSearch;

		protected System.Web.UI.WebControls.DropDownList CourseDropDownList;
		protected System.Web.UI.WebControls.DropDownList YearDropDownList;
		protected Wuqi.Webdiyer.AspNetPager pager;
		

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!Page.IsPostBack)
			{
				string runString;
				// distinct gives each year one entry in the filter list, whatever the number of
				// rows for that year.
				runString="select distinct nd from zdxk_ndjhzj order by nd";
				YearDropDownList.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,runString);
				YearDropDownList.DataTextField="nd" ;
				YearDropDownList.DataValueField="nd";
				YearDropDownList.DataBind();
				// The blank-valued first item means no year filter, because BuildSQL adds the nd
				// condition only when SelectedValue is not "".
				YearDropDownList.Items.Insert(0,new ListItem("--请选择--",""));

				// This must run after the year list is bound, because BuildSQL reads
				// YearDropDownList.SelectedValue.
				BindData();
			}
		}

		private void BindData()
		{
			DataView tlDataView= SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, BuildSQL()).Tables[0].DefaultView;
			// The label counts every row the query returned, not just the rows on the shown page.
			lblNum.Text="(共:"+tlDataView.Table.Rows.Count.ToString()+"条记录)";
			dgData.DataSource=tlDataView;
			try{dgData.DataBind();}
			catch{dgData.DataBind();}
		}
		#region "组成要执行的SQL"
		/// <summary>
		///  组成要执行的SQL 
		/// </summary>
		public string BuildSQL()
		{
			// "where 1=1" lets every later condition be appended the same way, as " and ...".
			string runString="select id,nd,gzjh,gzzj,bz from zdxk_ndjhzj where 1=1";
			// The course filter is always applied, and the page needs an "id" query-string value,
			// because ToString on a missing value throws. Single quotes are doubled to stay inside
			// the SQL literal, so O'Neil becomes O''Neil.
			runString=runString+" and xkdm='"+Request.QueryString["id"].ToString().Replace("'","''")+"'";
			// For example, choosing 2009 appends " and nd='2009'" before the order by clause.
			if(YearDropDownList.SelectedValue!="") {runString=runString+" and nd='"+YearDropDownList.SelectedValue.Replace("'","''")+"'";}

			runString+=" order by id";
			return runString;
		}
		#endregion

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("zdxkjbxx_ndjhzjwhdbd.aspx");
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["zdxkjbxx_jhzj_page"]=e.NewPageIndex;
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{

			// Header, footer and pager items have a negative ItemIndex, so only data rows get the
			// hover colours.
			if (e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}

			// Rows without the delete link return null here, so the confirm prompt is attached
			// only where the link exists.
			LinkButton l=(LinkButton)e.Item.FindControl("LinkButton1");
			if (l!=null)
			{l.Attributes.Add("onclick", "return confirm('确定要删除该信息吗?')");}
		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			string id=dgData.DataKeys[e.Item.ItemIndex].ToString();
			// The row is found by the text of its first cell, so the id column has to stay first
			// in the grid.
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "delete from zdxk_ndjhzj where id='"+e.Item.Cells[0].Text.Replace("'","''")+"'");
			BindData();
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			//单击某栏倒序或顺序排序
			if (ts.IsNull(Session["zdxkjbxx_jhzj_sort"],"").ToString()==e.SortExpression)
				Session["zdxkjbxx_jhzj_sort"]=e.SortExpression+" desc";
			else
				Session["zdxkjbxx_jhzj_sort"]=e.SortExpression;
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

		private void dgData_UpdateCommand(object source, DataGridCommandEventArgs e)
		{
			// The first cell's id becomes the query string that the edit page uses to load and
			// update the row.
			Response.Redirect("zdxkjbxx_ndjhzjwhdbd.aspx?id="+e.Item.Cells[0].Text);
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
			this.dgData.ItemCreated+=new DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.DeleteCommand+=new DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.dgData.UpdateCommand+=new DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.PageIndexChanged+=new DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand+=new DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.pager.PageChanged+=new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void pager_PageChanged(object src,Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// Pager changes write the same session key as grid paging, so both share one stored
			// page.
			Session["zdxkjbxx_jhzj_page"]=e.NewPageIndex;
			BindData();
		}

	}
}
