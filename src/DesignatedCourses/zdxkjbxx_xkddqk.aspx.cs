/*
 * Lists the xk_xkxx_xkddqk rows for the course chosen in a dropdown, 15 per page, with an
 * AspNetPager showing record, page and size counts. The current page number, kept one-based, and
 * the sort expression are held in session keys, so they survive postbacks. The page and sort
 * handlers update those keys and then call BindData to rebind. After binding, BindData hides the
 * delete link on rows whose name cell differs from the logged-in user name, for users in group
 * 'js'. Add and edit redirect to a separate edit page.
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
	public class CourseAssignmentListPage : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected DataGrid dgData;
		protected System.Web.UI.WebControls.ImageButton btnSearch;

		protected System.Web.UI.WebControls.DropDownList CourseDropDownList;
		protected Wuqi.Webdiyer.AspNetPager pager;
		

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!Page.IsPostBack) 
			{
				string runString;
				runString="select id,xkmc from xk_xkxx order by id";
				CourseDropDownList.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,runString);
				CourseDropDownList.DataTextField="xkmc" ;
				CourseDropDownList.DataValueField="id";
				CourseDropDownList.DataBind();
				// The blank item stays selected on first load, so the first BindData matches only
				// rows whose xkdm is empty.
				CourseDropDownList.Items.Insert(0,new ListItem("--请选择--",""));
				BindData();
			}
		}
		#region "将datagrid设置成分页，并绑定数据"
		/// <summary>
		/// 将datagrid设置成分页，并绑定数据
		/// </summary>
		private void BindData()
		{
			DataView tlDataView= SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, BuildSQL()).Tables[0].DefaultView;
			lblNum.Text="(共:"+tlDataView.Table.Rows.Count.ToString()+"条记录)";
			pager.PageSize=15;
			pager.RecordCount=tlDataView.Count;
			// The session page is one-based and defaults to "1" when unset; a non-numeric value
			// makes int.Parse throw.
			pager.CurrentPageIndex=int.Parse((ts.IsNull(Session["zdxkjbxx_xkddqk_page"],"1")).ToString());
			// RecordCount and PageSize are set first so that PageCount is right; for example, 31
			// records at 15 per page give 3 pages.
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";
			
			// The grid index is zero-based, so a stored page 3 becomes grid page 2.
			dgData.CurrentPageIndex = int.Parse((ts.IsNull(Session["zdxkjbxx_xkddqk_page"],"1")).ToString())-1;//取会话中保存的当前页
			// An empty sort string leaves the query's order by id.
			tlDataView.Sort=ts.IsNull(Session["zdxkjbxx_xkddqk_sort"],"").ToString();
			dgData.DataSource=tlDataView;
			try{dgData.DataBind();}
			catch
			{
				// DataBind throws when the stored page is past the end, for example after
				// deletions shrink the list. The grid then falls back to its last page.
				dgData.CurrentPageIndex=dgData.PageCount-1;//当前页不合理时设为最后一页
				dgData.DataBind();
			}

			#region "对登录的用户进行权限分配"
			// Only members of group 'js' are filtered; other users keep every delete link.
			if((ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select count(*) from t_comm_useringroup where groupcode='js' and userid='"+ts.IsNull(Session["Gmis_LoginUserId"],"").ToString().Replace("'","''")+"'"),"")).ToString()!="0")
			{
				//非管理员登录只能删除本人的数据项
				foreach(DataGridItem dgi in dgData.Items)
				{
					LinkButton delbtn=(LinkButton)dgi.FindControl("LinkButton4");
					// DataGrid renders empty cells as "&nbsp;", which is stripped before
					// comparing. Column 1 must hold the name field xm for this match.
					if(dgi.Cells[1].Text.Replace("&nbsp;","")!=ts.IsNull(Session["Gmis_LoginUserName"],"").ToString())
						delbtn.Visible=false;
				}
			}
			#endregion
		}
		#endregion

		#region "组成要执行的SQL"
		/// <summary>
		///  组成要执行的SQL 
		/// </summary>
		public string BuildSQL()
		{
			// Style 120 gives "yyyy-mm-dd hh:mi:ss", and varchar(10) keeps only the date, such as
			// 1975-03-08.
			string runString="select id,xm,convert(varchar(10),csny,120) as csny,xlxw,xkdm,zc,";
			runString+="yjfx,lxdh,email,ys,bd,sd,xkfzr,fxfzr,xkzjz,bz from xk_xkxx_xkddqk where 1=1";
			// The course condition is always added, so there is no unfiltered view.
			runString=runString+" and xkdm='"+CourseDropDownList.SelectedValue.Replace("'","''")+"'";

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
			Response.Redirect("zdxkjbxx_xkddqk_edit.aspx");
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The grid's zero-based index is stored one-based: grid page 0 is kept as 1.
			Session["zdxkjbxx_xkddqk_page"]=e.NewPageIndex+1;
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{

			if (e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}

			LinkButton l=(LinkButton)e.Item.FindControl("LinkButton4");
			if (l!=null)
			{l.Attributes.Add("onclick", "return confirm('确定要删除该信息吗?')");}
		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			string id=dgData.DataKeys[e.Item.ItemIndex].ToString();
			// The row is identified by its first cell's text, so id must stay the first column.
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "delete from xk_xkxx_xkddqk where id='"+e.Item.Cells[0].Text.Replace("'","''")+"'");
			BindData();
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			//单击某栏倒序或顺序排序
			if (ts.IsNull(Session["zdxkjbxx_xkddqk_sort"],"").ToString()==e.SortExpression)
				Session["zdxkjbxx_xkddqk_sort"]=e.SortExpression+" desc";
			else
				Session["zdxkjbxx_xkddqk_sort"]=e.SortExpression;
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
			// The first cell's id is passed for the edit page to load.
			Response.Redirect("zdxkjbxx_xkddqk_edit.aspx?id="+e.Item.Cells[0].Text);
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
			this.cmdRefresh.Click+=new EventHandler(cmdRefresh_Click);
			this.cmdAdd.Click+=new EventHandler(this.cmdAdd_Click);
			this.dgData.ItemCreated+=new DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged+=new DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.UpdateCommand+=new DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.DeleteCommand+=new DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.Load += new System.EventHandler(this.Page_Load);
			this.pager.PageChanged+=new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			
		}
		#endregion

		private void pager_PageChanged(object src,Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// The value is stored without the +1 used for the grid, so it is taken as the
			// one-based page number that BindData expects.
			Session["zdxkjbxx_xkddqk_page"]=e.NewPageIndex;
			BindData();
		}

	}
}
