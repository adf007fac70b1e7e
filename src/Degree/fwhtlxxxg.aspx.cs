/*
 * Lists xj_dblwxxb rows with status '4', joined to the xj, py_xs, xk_xwh, xk_dsxx and py_zy
 * tables, in a paged, sortable grid. Filters apply to student number, name and committee. BuildSQL
 * turns the filter controls into query text and also saves the chosen committee index to a cookie,
 * which BindDrop reads back on the next first load. Page index and sort order are kept in the
 * session keys "page" and "fwhtlxxxgsort".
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
namespace Gmis.Degree
{
	/// <summary>
	/// CommitteeStudentListPage 的摘要说明。
	/// </summary>
	public class CommitteeStudentListPage : PageBase
	{
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.DropDownList drpCode1;
		protected System.Web.UI.WebControls.TextBox txtxhValue;
		protected System.Web.UI.WebControls.DropDownList drpCode2;
		protected System.Web.UI.WebControls.TextBox txtxmvalue;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.DropDownList drpxwhdm;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
  private void Page_Load(object sender, System.EventArgs e)
  {
   if (!Page.IsPostBack)
   {
    // Any non-empty status query value shows the message; the value itself is not examined.
    if(ts.IsNull(Request.QueryString["status"],"").ToString()!="")
     PageCtrl.ShowMessage(this,"分委会信息表中没有该学生讨论信息！");
    BindDrop();
    BindData();    
   }
  }
  /// <summary>
  /// 绑定所有下拉菜单到页面filter中
  /// </summary>
  private void BindDrop()
  {
   this.drpxwhdm.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from xk_xwh ");
   this.drpxwhdm.DataValueField="xwhbh";
   this.drpxwhdm.DataTextField="xwhmc";
   drpxwhdm.DataBind();
   HttpCookie currencyInfo = Request.Cookies["XwhIndex"];
		
   int xwhindex;
   // The saved index is applied only if the cookie exists, parses as an integer and falls inside
   // the list; otherwise the list keeps its default first entry.
   if (currencyInfo != null && Int32.TryParse(currencyInfo.Values["xwhselectindex"], out xwhindex) && xwhindex >= 0 && xwhindex < drpxwhdm.Items.Count){
    drpxwhdm.SelectedIndex=xwhindex;}


  }
  private void SaveSelCookie()
  {
   HttpCookie currencyInfo = new HttpCookie("XwhIndex");
   currencyInfo.Values.Add("XwhSelectIndex",drpxwhdm.SelectedIndex.ToString());
   //设置cookie值
   Response.AppendCookie(currencyInfo);
  }
  /// <summary>
  /// 绑定要查询的数据至datagrid
  /// </summary>
  private void BindData()
  {
   // The query is built before the page index is read, and the count covers all matching rows, not
   // just the current page.
   DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL()).Tables[0];
   dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["page"],"0").ToString());
   lblNum.Text="已录入学生清单(共"+dt.Rows.Count.ToString()+"人)";
   dt.DefaultView.Sort=ts.IsNull(Session["fwhtlxxxgsort"],"").ToString();
   dgData.DataSource=dt.DefaultView;
   // If the stored page index is past the last page, the bind throws and is retried on the grid's
   // last page.
   try{
    dgData.DataBind();
   }
   catch{
    dgData.CurrentPageIndex=dgData.PageCount-1;
    dgData.DataBind();
   }

  }
		public string BuildSQL()
		{

   // The cookie is written here, so every query, paging and sort request records the current
   // committee choice.
   SaveSelCookie();

			string pageSql="";
			pageSql = @"select  a.*,b.xm,d.xwhmc,
        xwlx=(select xwlx from dm_xwlx where xwlxm=(select xwlx from dm_xslb where xslbm=b.xslb) ),
								c.xsmc,
								e.dsxm,mc zymc
								 
							from xj_dblwxxb a
								left join xj b on a.xh=b.xh
								left join py_xs c on b.yxsh=c.xsbh
								left join xk_xwh d on c.xwhbh=d.xwhbh
								left join xk_dsxx e on b.dsbh=e.dsbh left join py_zy f on b.zydm=f.zydm 
						 where a.status='4'";

			// When the operator value contains "like", the input is wrapped as a contains pattern:
			// "like" with input "A1" gives " and a.xh like '%A1%'". Single quotes in the input are
			// doubled before it is concatenated.
			if (txtxhValue.Text!="")
				pageSql += " and a.xh "+drpCode1.SelectedValue+(drpCode1.SelectedValue.IndexOf("like")>=0?" '%":" '")+txtxhValue.Text.Replace("'","''")+(drpCode1.SelectedValue.IndexOf("like")>=0?"%'":" '");
			if (txtxmvalue.Text!="")
				pageSql += " and b.xm "+drpCode2.SelectedValue+(drpCode2.SelectedValue.IndexOf("like")>=0?" '%":" '")+txtxmvalue.Text.Replace("'","''")+(drpCode2.SelectedValue.IndexOf("like")>=0?"%'":" '");

			// An empty committee value adds no committee condition.
			if(drpxwhdm.SelectedValue!="")
				pageSql+=" and c.xwhbh = '"+drpxwhdm.SelectedValue.Replace("'","''")+"'";	
			return pageSql;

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
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

  private void cmdRefresh_Click(object sender, System.EventArgs e)
  {
   BindData();
  }

  /// <summary>
  /// 新增一条记录。
  /// </summary>
  private void cmdAdd_Click(object sender, System.EventArgs e)
  {
   Response.Redirect("fwhlrxxedit.aspx");
  }
  private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
  {
   Session["page"] = e.NewPageIndex;
   BindData();
  }
  private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
  {
   // Only data rows have ItemIndex of 0 or more, so header and pager rows keep their colours.
   if (e.Item.ItemIndex >=0)
   {
    e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C6D7E7';");
				
    e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#F0F0E8';");
   }
  }
  private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
  {
   // Clicking the same column again appends " desc"; a third click sees a different string and
   // returns to ascending.
   if(ts.IsNull(Session["fwhtlxxxgsort"],"").ToString()==e.SortExpression)
    Session["fwhtlxxxgsort"]=e.SortExpression+" desc";
   else
    Session["fwhtlxxxgsort"]=e.SortExpression;
   BindData();
  }
  private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
  {
   BindData();
  }
 }
}
