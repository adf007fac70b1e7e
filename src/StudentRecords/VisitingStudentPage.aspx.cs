/*
 * Lists students in the chosen grade with xslb '22' together with every other xj record that has
 * the same sfzh but a different nj, and lets the user transfer one pair. The first request only
 * fills the SearchYxZy filter control and the grade list; the grid is bound only by query or
 * refresh. BindData runs DataSql with the grade and the filter control's two values, then pages
 * through an AspNetPager and the grid, both driven by Session["page"], with sorting from
 * Session["xlslistsort"]. A transfer calls p_jxsxxzy_proc and then records the student number pair
 * in xj_jxs_zy, which DataSql excludes, so the pair drops out of later queries.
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
	/// 进修生信息转入
	/// </summary>
	public class VisitingStudentPage : PageBase
	{		
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.DropDownList dronj;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.DropDownList MajorDropDown;
		protected SearchYxZy SearchYxZy1;
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
			{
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
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		
		private void BindDrop()
		{
			// The filter control fills its own lists; its yxValue and zyValue later narrow
			// DataSql.
			this.SearchYxZy1.BindDrop(true);
			
			// Only grades that have rows with status '1' are listed, ascending, so the smallest is
			// selected by default.
			dronj.DataSource =SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select distinct nj from xj where status='1' order by nj");
			dronj.DataTextField="nj";
			dronj.DataValueField="nj";
			dronj.DataBind();
			
					
		}

		private void BindData()
		{						
			// All three parameters are always supplied; @nj is always used, while @yx and @zy are
			// used only when DataSql adds their clauses.
			DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, DataSql(),
				new SqlParameter[] {
					new SqlParameter("@nj", dronj.SelectedValue),
					new SqlParameter("@yx", this.SearchYxZy1.yxValue),
					new SqlParameter("@zy", this.SearchYxZy1.zyValue) }).Tables[0].DefaultView;
			lblNum.Text="(共:"+dv.Table.Rows.Count.ToString()+"人)";

			pager.PageSize = 14;
			pager.RecordCount = dv.Count;
			// Session["page"] is 1-based here, defaulting to 1.
			pager.CurrentPageIndex = int.Parse(ts.IsNull(Session["page"], "1").ToString());
			pager.CustomInfoText = "记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText = pager.CustomInfoText + " 总页数：<font color='blue'><b>"+ pager.PageCount.ToString() + "</b></font>";
			pager.CustomInfoText = pager.CustomInfoText + " 当前页：<font color='red'><b>"+ pager.CurrentPageIndex.ToString() + "</b></font>";
			pager.CustomInfoText = pager.CustomInfoText + " 每页：<font color='blue'><b>"+ pager.PageSize.ToString() + "</b></font>条记录";
			
			// The grid is zero-based, so one is subtracted: a stored 3 shows pager page 3 and grid
			// index 2.
			dgData.CurrentPageIndex =int.Parse(ts.IsNull(Session["page"],"1").ToString())-1;
			// With nothing stored the sort string is empty and the rows keep query order.
			dv.Sort=ts.IsNull(Session["xlslistsort"],"").ToString();			
			dgData.DataSource = dv;
			// If the stored page is past the last page, DataBind throws and the catch rebinds at
			// the last page.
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
			// Row a is the listed student (xslb '22', grade @nj) and row b is any other xj row
			// with the same sfzh and a different nj, so one student with two such rows is listed
			// twice; the sub-selects turn codes into names.
			sql="select a.xh jxsxh,a.xm jxsxm,(select xsmc from py_xs where xsbh=a.yxsh) xsmc,"
				+"(select mc from py_zy where zydm=a.zydm) zymc,a.sfzh jxssfzh,"
				+"(select xslb from dm_xslb where xslbm=a.xslb) xslb,a.nj jxsnj, "
				+" b.xh zxsxh,b.xm zxsxm,(select xsmc from py_xs where xsbh=b.yxsh) xs,"
				+"(select mc from py_zy where zydm=b.zydm) zy,b.sfzh zxssfzh," 
				+" (select xslb from dm_xslb where xslbm=b.xslb) lb,b.nj zxsnj from xj a,xj b "
				+" where a.sfzh=b.sfzh and a.nj=@nj and a.xslb='22' and b.nj<>@nj ";
			// Students whose number is already in xj_jxs_zy have been transferred and are left
			// out.
			sql=sql+" and a.xh not in (select jxsxh from xj_jxs_zy) ";

			// An empty value from the filter control means no filter on that field.
			if (this.SearchYxZy1.yxValue!="")
				sql = sql + " and a.yxsh=@yx ";
			if (this.SearchYxZy1.zyValue!="")
				sql = sql + " and a.zydm=@zy";

			return sql;
		}
		

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			SqlParameter[] param=new SqlParameter[3];
			param[0]=new SqlParameter("@oldxh",SqlDbType.VarChar);
			param[1]=new SqlParameter("@newxh",SqlDbType.VarChar);
			param[2]=new SqlParameter("@zynr",SqlDbType.VarChar);
			// Cell 0 gives the old and cell 7 the new student number; in DataSql's column order
			// these are jxsxh and zxsxh.
			param[0].Value=e.Item.Cells[0].Text;
			param[1].Value=e.Item.Cells[7].Text;
			param[2].Value=MajorDropDown.SelectedValue;
			// If the procedure throws, the insert below is not run and no pair is recorded.
			SqlData.ExecuteNonQuery (DbConfig.GetSetting(), CommandType.StoredProcedure, "p_jxsxxzy_proc",param);            
            //写入已转记录以免作为进修生留级生继续显示
			SqlData.ExecuteNonQuery (DbConfig.GetSetting(), CommandType.Text, "insert into xj_jxs_zy values( @oldxh,@newxh)",
				new SqlParameter[] {
					new SqlParameter("@oldxh", e.Item.Cells[0].Text),
					new SqlParameter("@newxh", e.Item.Cells[7].Text) });
			// The grid is not rebound, so the transferred row stays visible until the next query
			// or refresh.
			PageCtrl.ShowMessage(this,"进修生信息转入成功！");

		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// A new query drops any saved sort; the saved page index is kept.
			Session["xlslistsort"]=null;
			BindData();
		}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// Rebinds with the current filters and the saved sort and page.
			BindData();
		}
		
	}
}
