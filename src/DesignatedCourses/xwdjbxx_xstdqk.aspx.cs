/*
 * Lists xwdxx_tdxx rows for the degree point chosen in drpxwd, in a paged and sortable DataGrid
 * with edit and delete commands. The chosen point is restored from a cookie on first load and
 * saved back each time the query is built. The page number and sort expression live in the session
 * keys xwdjbxx_xstdqk_page and xwdjbxx_xstdqk_sort. Each handler updates these keys and then calls
 * BindData to requery and rebind. For users in group 'js', the delete button is hidden on rows
 * whose third cell differs from the session user name.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using LogicLayer;
using Wuqi.Webdiyer;
using GmisData;
namespace Gmis.DesignatedCourses
{
	/// <summary>
	///  学位点学术团队情况
	/// </summary>
	public class xwdjbxx_xstdqk : PageBase
	{
		#region 窗体变量
		protected System.Web.UI.WebControls.DropDownList drpxwd;
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected AspNetPager pager;
		#endregion

		#region 页面加载
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				//初始化学位点下拉框
				drpxwd.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select id,zymc from xwdxx_jbxx order by id");
				drpxwd.DataTextField="zymc";
				drpxwd.DataValueField="id";
				drpxwd.DataBind();
				drpxwd.Items.Insert(0,new ListItem("--请选择--",""));
				AutoIni();
				BindData();
			}
		}
		#endregion

		#region 绑定数据
		//绑定数据
		private void BindData()
		{
			DataView dv;
			//分页
			dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL()).Tables[0].DefaultView;
			//数据量
			lblNum.Text="(共:"+dv.Table.Rows.Count.ToString()+"条记录)";
			this.pager.PageSize =15;
			this.pager.RecordCount=dv.Count;
			// The session stores a 1-based page number that defaults to 1; the pager uses it as
			// is.
			this.pager.CurrentPageIndex=int.Parse(ts.IsNull(Session["xwdjbxx_xstdqk_page"],"1").ToString());
			this.pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			this.pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			this.pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			this.pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";
			// The DataGrid index is 0-based, so stored page 3 becomes grid index 2.
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["xwdjbxx_xstdqk_page"],"1").ToString())-1;
			// An empty sort leaves the "order by id" from BuildSQL in effect.
			dv.Sort=ts.IsNull(Session["xwdjbxx_xstdqk_sort"],"").ToString();
			dgData.DataSource=dv;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// If the stored page is beyond the last page, for instance after rows were
				// deleted, DataBind throws and the grid falls back to its last page; the session
				// value is left as it was.
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
			//教师用户只能删除本人的信息
			if(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select count(*) from t_comm_useringroup where groupcode='js' and userid='"+SqlStr(ts.IsNull(Session["Gmis_LoginUserId"],""))+"'").ToString()!="0")
			{
                // DataGrid renders empty cells as &nbsp;, which is stripped before comparing the
                // third cell with the login user name.
                foreach(DataGridItem item in dgData.Items)
                {
                    LinkButton vjy=(LinkButton)item.FindControl("Linkbutton4");			
                    if(item.Cells[2].Text.Replace("&nbsp;","")!=ts.IsNull(Session["Gmis_LoginUserName"],"").ToString())	
                        vjy.Visible=false;
                }
			}
		}
		#endregion

		#region SQL 字符转义
		//转义SQL字符串中的单引号
		private static string SqlStr(object v)
		{
			return v==null ? "" : v.ToString().Replace("'","''");
		}
		#endregion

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
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.pager.PageChanged += new PageChangedEventHandler(OnPage_Changed);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region 搜索
		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}
		#endregion
	
		#region 刷新
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}
		#endregion

		#region 添加
		//添加
		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("xwdjbxx_xstdqk_edit.aspx");
		}
		#endregion
		
		#region 分页
		//分页
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// DataGrid's NewPageIndex is 0-based, so one is added to match the 1-based session
			// value.
			Session["xwdjbxx_xstdqk_page"]=e.NewPageIndex+1;
			BindData();
		}
		#endregion

		#region DataGrid 事件
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex>=0)
			{
				// Header, footer and pager rows have ItemIndex -1, so only data rows get the hover
				// colours.
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			// FindControl returns null on rows without the delete button, such as the header,
			// hence the null check.
			LinkButton vButton=(LinkButton)e.Item.FindControl("LinkButton4");
			if(vButton!=null)
				vButton.Attributes.Add("onclick","return confirm('确定要删除该信息吗?')");		
		}
        //删除
		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			string vId=dgData.DataKeys[e.Item.ItemIndex].ToString();
			//删除学位点学术团队情况
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"delete from xwdxx_tdxx where id='"+SqlStr(e.Item.Cells[0].Text)+"'");
			BindData();
		}
			
		//排序
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clicking the same column twice switches it to descending; a third click compares "x
			// desc" with "x", finds them different and returns to ascending.
			if(ts.IsNull(Session["xwdjbxx_xstdqk_sort"],"").ToString()==e.SortExpression)
				Session["xwdjbxx_xstdqk_sort"]=e.SortExpression+" desc";
			else
				Session["xwdjbxx_xstdqk_sort"]=e.SortExpression;
			BindData();
		}

		//修改
		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The first cell's text is passed as id, which puts the edit page into edit mode.
			Response.Redirect("xwdjbxx_xstdqk_edit.aspx?id="+e.Item.Cells[0].Text);
		}
		#endregion
	
		#region 页码
		//页码
		private void OnPage_Changed(Object src, PageChangedEventArgs e)
		{
			// The pager's NewPageIndex is already 1-based, so it is stored unchanged.
			Session["xwdjbxx_xstdqk_page"]=e.NewPageIndex;
			BindData();
		}
		#endregion

		#region 组织查询Sql
		//组织查询Sql
		public string BuildSQL()
		{
			// The cookie is rewritten every time the query is built, so the last searched point is
			// remembered.
			SaveCookie();
			string vSql="select id,yjfx,xm,csny,szxy=(select xsmc from py_xs where xsbh=xwdxx_tdxx.szxy),zc,";
			// "where 1=1" lets every further condition be appended with " and".
			vSql+="xl,xw from xwdxx_tdxx where 1=1";
			// With the placeholder selected, the filter becomes xwdid=''.
			vSql=vSql+" and xwdid='"+SqlStr(drpxwd.SelectedValue)+"'";
			vSql+=" order by id";
			return vSql;
		}
		#endregion

		#region 查找
		//绑定cookie
		private void AutoIni()
		{	
			//以下代码操作cookie
			HttpCookie vCookieRead=Request.Cookies["xwdjbxx_xstdqk"];
			if(vCookieRead!=null)
			{
				// SetDrpValue selects the remembered point in the list.
				PageCtrl.SetDrpValue(drpxwd,vCookieRead.Values["xwd"]);
			}
		}
		//保存cookie
		private void SaveCookie()
		{
			// No expiry is set, so the browser keeps the cookie only for its current session.
			HttpCookie vCookie=new HttpCookie("xwdjbxx_xstdqk");
			vCookie.Values.Add("xwd",drpxwd.SelectedValue);
			Response.AppendCookie(vCookie);
		}
		#endregion

	}
}
