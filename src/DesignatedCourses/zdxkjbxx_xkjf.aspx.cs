/*
 * Lists the funding rows of xk_xkxx_xkjf for the discipline picked in drpzdxk. The rows are paged
 * through both the DataGrid and the AspNetPager. Add and edit requests go to
 * zdxkjbxx_xkjf_edit.aspx. The page number and sort expression are kept in Session, so each
 * handler updates those keys and calls BindData, which rebuilds the query through BuildSQL and
 * binds the grid again. When syspara.xxdm matches one fixed code, members of group 'js' lose the
 * add link and grid column 8.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Microsoft.Web.UI.WebControls;
using GmisData;
using Nsoft.Common;

namespace Gmis.DesignatedCourses
{
	public class zdxkjbxx_xkjf : PageBase
	{
		#region 页面初始化
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.DropDownList drpzdxk;

		protected Wuqi.Webdiyer.AspNetPager pager;//分页控件
		#endregion
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用于初始化页面的用户代码
			if (!Page.IsPostBack)
			{
				//重点学科下拉菜单
				drpzdxk.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select id,xkmc from xk_xkxx order by id");
				drpzdxk.DataTextField="xkmc";
				drpzdxk.DataValueField="id";
				drpzdxk.DataBind();
				drpzdxk.Items.Insert(0, new ListItem("--请选择--",""));
				// BindData must follow the dropdown fill because BuildSQL reads
				// drpzdxk.SelectedValue. The placeholder is still selected at this point and its
				// value is empty, so the first listing holds only rows whose xkdm is ''.
				BindData();
				// The role check runs only for the one school code read from syspara; a null xxdm
				// becomes an empty string and skips the check.
				if (ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select xxdm from syspara"),"").ToString() == "10340")
				{
					//自编——页面信息,是否为角色
					string userid=ts.IsNull(Session["Gmis_LoginUserId"],"").ToString();
					// A non-zero count means the logged-in user belongs to group 'js'. A missing
					// session id becomes ''. Quotes in the id are doubled so it stays inside the
					// SQL literal.
					if (SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select count(*) from t_comm_useringroup where groupcode='js' and userid='"+userid.Replace("'","''")+"'").ToString() != "0")
					{
						cmdAdd.Visible=false;
						// The column is hidden by position, so inserting or reordering grid
						// columns in the markup changes which column disappears.
						dgData.Columns[8].Visible=false;
					}
				}
			}
		}
		/// <summary>
		/// Reloads the whole result set on each call and lets the grid page it in memory, 15 rows
		/// per page. The session page number is 1-based: the pager gets it as it is and the grid
		/// gets it minus one, so page 3 is grid index 2.
		/// </summary>
		private void BindData()
		{	
			DataView tdata =SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL()).Tables[0].DefaultView;
			lblNum.Text ="(共:"+tdata.Table.Rows.Count.ToString()+"条记录)";
			//分页
			pager.PageSize=15;
			pager.RecordCount=tdata.Count;
			pager.CurrentPageIndex=int.Parse(ts.IsNull(Session["zdxkjbxx_xkjf_page"],"1").ToString());
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText=pager.CustomInfoText+" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText=pager.CustomInfoText+" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText=pager.CustomInfoText+" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";
			dgData.CurrentPageIndex =int.Parse(ts.IsNull(Session["zdxkjbxx_xkjf_page"],"1").ToString())-1;
			// Sort is applied to the view after the counts are taken; an empty session value keeps
			// the query's order by id.
			tdata.Sort=ts.IsNull(Session["zdxkjbxx_xkjf_sort"],"").ToString();				
			dgData.DataSource=tdata;
			try
			{
				// DataBind throws when CurrentPageIndex is past the last page. For example,
				// session page 5 with a filter that leaves 20 rows gives only 2 pages, so the
				// catch binds again at the grid's PageCount-1.
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex =dgData.PageCount-1;
				dgData.DataBind();	
			}
		}
		/// <summary>
		/// Builds the list query from the dropdown value alone. 'where 1=1' lets each condition be
		/// appended with ' and'. Doubling single quotes keeps the selected id inside its literal.
		/// </summary>
		public string BuildSQL()//生成SQL语句，根据查询条件
		{
			string tbcond= "select * from xk_xkxx_xkjf where 1=1";
			tbcond=tbcond+" and xkdm='"+drpzdxk.SelectedValue.Replace("'","''")+"'";
			tbcond+=" order by id";
			return tbcond; 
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
			this.dgData.ItemCreated+=new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged+= new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.DeleteCommand+=new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.pager.PageChanged+=new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Load += new System.EventHandler(this.Page_Load);		
		}
		#endregion

		#region DataGrid Events

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("zdxkjbxx_xkjf_edit.aspx");
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The grid reports a 0-based index, so 1 is added to match the 1-based page number
			// that BindData reads from Session.
			Session["zdxkjbxx_xkjf_page"]=e.NewPageIndex+1;
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemIndex>=0)
			{
				// ItemIndex is -1 for header, footer and pager items, so only data rows get the
				// hover colours.
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			// Items without LinkButton1 return null and are skipped. The client confirm returns
			// false on cancel, which stops the delete postback.
			LinkButton objDelBtn=(LinkButton)e.Item.FindControl("LinkButton1");
			if (objDelBtn!=null)
				objDelBtn.Attributes.Add("onclick","return confirm('确定要删除该信息吗?')");
		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			//防止数据库更新错误
            string tmpid = dgData.DataKeys[e.Item.ItemIndex].ToString();
			// The row key is read from the text of the first cell, so the id column must stay
			// first in the grid. BindData then reloads the list without the deleted row.
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"delete from xk_xkxx_xkjf where id='"+e.Item.Cells[0].Text.Replace("'","''")+"'");
			BindData();//稍后再绑定数据
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clicking the same column twice appends ' desc'. A third click compares 'col desc'
			// with 'col', finds no match and returns to ascending.
			if (ts.IsNull(Session["zdxkjbxx_xkjf_sort"],"").ToString()==e.SortExpression)
				Session["zdxkjbxx_xkjf_sort"]=e.SortExpression+" desc";	
			else 
				Session["zdxkjbxx_xkjf_sort"]=e.SortExpression;
			BindData();	
		}
		#endregion

		#region 按钮事件

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		#endregion
		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The edit page treats a non-empty id in the query string as edit mode and loads that
			// row; the id comes from the first cell.
			Response.Redirect("zdxkjbxx_xkjf_edit.aspx?id="+e.Item.Cells[0].Text);
		}
		#region 分页事件处理
		private void pager_PageChanged(Object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// The pager's NewPageIndex is stored as it is, since BindData already reads the
			// session value as a 1-based page.
			Session["zdxkjbxx_xkjf_page"]=e.NewPageIndex;
			BindData();
		}
		#endregion
	}
}
