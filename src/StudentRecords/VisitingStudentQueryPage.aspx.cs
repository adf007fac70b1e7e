/*
 * Lists students in the chosen grade with xslb '22' alongside every other xj record that has the
 * same sfzh but a different nj, showing whether each has been transferred. The first request only
 * fills the SearchYxZy filter control and the grade list, and the grid is bound only when query or
 * refresh is pressed. BindData runs DataSql with the grade and the filter control's two values and
 * drives both an AspNetPager and the grid from Session["page"], sorting by Session["xlslistsort"].
 * Unlike the transfer page, no row is excluded and the grid has no commands.
 */
namespace Gmis.StudentRecords
{
	using System;
	using System.Data;
	using System.Web;
	using System.Data.SqlClient;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using GmisData;
	using LogicLayer;

	using Nsoft.Common;
	/// <summary>
	/// 进修生查询
	/// </summary>
	public class VisitingStudentQueryPage : PageBase
	{
		protected System.Web.UI.WebControls.DropDownList dronj;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected SearchYxZy SearchYxZy1;
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
			{
				// No query runs on the first request; the grid stays empty until query or refresh.
				BindDrop();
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
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		
		private void BindDrop()
		{
			this.SearchYxZy1.BindDrop(true);
			
			// Only grades with status '1' rows are listed, ascending, so the smallest grade is
			// selected by default.
			dronj.DataSource =SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select distinct nj from xj where status='1' order by nj");
			dronj.DataTextField="nj";
			dronj.DataValueField="nj";
			dronj.DataBind();
			
					
		}

		private void BindData()
		{						
			// @yx and @zy are always passed, but DataSql uses them only when the filter control
			// has values.
			DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, DataSql(),
				new SqlParameter[] {
					new SqlParameter("@nj", dronj.SelectedValue),
					new SqlParameter("@yx", this.SearchYxZy1.yxValue),
					new SqlParameter("@zy", this.SearchYxZy1.zyValue) }).Tables[0].DefaultView;
			lblNum.Text="(共:"+dv.Table.Rows.Count.ToString()+"人)";

			pager.PageSize = 14;
			pager.RecordCount = dv.Count;
			// The pager takes the 1-based value from Session["page"], defaulting to 1.
			pager.CurrentPageIndex = int.Parse(ts.IsNull(Session["page"], "1").ToString());
			pager.CustomInfoText = "记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText = pager.CustomInfoText + " 总页数：<font color='blue'><b>"+ pager.PageCount.ToString() + "</b></font>";
			pager.CustomInfoText = pager.CustomInfoText + " 当前页：<font color='red'><b>"+ pager.CurrentPageIndex.ToString() + "</b></font>";
			pager.CustomInfoText = pager.CustomInfoText + " 每页：<font color='blue'><b>"+ pager.PageSize.ToString() + "</b></font>条记录";
			
			// The grid needs a zero-based index, so a stored 2 becomes grid index 1.
			dgData.CurrentPageIndex =int.Parse(ts.IsNull(Session["page"],"1").ToString())-1;
			dv.Sort=ts.IsNull(Session["xlslistsort"],"").ToString();			
			dgData.DataSource = dv;
			// A stored page past the end makes DataBind throw, and the catch rebinds on the last
			// page.
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex = dgData.PageCount-1;
				dgData.DataBind();
			}

		}

		private string DataSql()
		{
			string sql="";
			// Same pairing as the transfer query, with an extra zt column: '已转' when a.xh appears
			// in xj_jxs_zy, else '未转', so transferred students stay listed.
			sql="select a.xh jxsxh,a.xm jxsxm,(select xsmc from py_xs where xsbh=a.yxsh) xsmc,"
				+"(select mc from py_zy where zydm=a.zydm) zymc,a.sfzh jxssfzh,"
				+"(select xslb from dm_xslb where xslbm=a.xslb) xslb,a.nj jxsnj, "
				+" b.xh zxsxh,b.xm zxsxm,(select xsmc from py_xs where xsbh=b.yxsh) xs,"
				+"(select mc from py_zy where zydm=b.zydm) zy,b.sfzh zxssfzh," 
				+" (select xslb from dm_xslb where xslbm=b.xslb) lb,b.nj zxsnj,"
				+" case when a.xh in(select jxsxh from xj_jxs_zy) then '已转' else '未转' end zt"
				+" from xj a,xj b "
				+" where a.sfzh=b.sfzh and a.nj=@nj and a.xslb='22' and b.nj<>@nj ";
			

			// An empty filter value adds no clause, so all faculties or majors are included.
			if (this.SearchYxZy1.yxValue!="")
				sql = sql + " and a.yxsh=@yx ";
			if (this.SearchYxZy1.zyValue!="")
				sql = sql + " and a.zydm=@zy";

			return sql;
		}
		
		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Clears any saved sort so a new query starts in query order.
			Session["xlslistsort"]=null;
			BindData();
		}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// Runs the same query again with the current filters, saved sort and page.
			BindData();
		}
		
	}
}
