/*
 * Shows a paged, sortable grid of per-student rows built from xw_fwhxx joined to xw_lwdbxx,
 * filtered by the degree-unit, year, batch and type drop-downs. The lists cascade: the selected
 * unit limits the years, and unit plus year limit the batches, so each change handler rebuilds the
 * lists below it before calling BindData. BindData reruns the BuildSQL query on every bind and
 * pages the rows in memory. The page number and sort expression are kept in the session keys
 * fwhcltjpage and fwhcltjsort, so they survive postbacks. Linkbutton2 passes the same SQL and a
 * title to fwhcltjprint.aspx through the session.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using GmisData;
using LogicLayer;

namespace Gmis.Degree
{
	public class DiscussionStatsPage : PageBase
	{
		protected System.Web.UI.WebControls.DropDownList DegreeUnitDrop;
		protected System.Web.UI.WebControls.DropDownList YearDrop;
		protected System.Web.UI.WebControls.DropDownList BatchDrop;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.DropDownList TypeDrop;
		protected System.Web.UI.WebControls.LinkButton Linkbutton2;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;

	
		/// <summary>
		/// Fills the lists and the grid only on the first request; on postbacks the controls keep
		/// their state and the event handlers rebind what changed.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!this.Page.IsPostBack)
			{	
				BindDrop();
				BindData();
			}
		}

		/// <summary>
		/// Doubles each single quote so a value can sit inside a quoted SQL literal, e.g. O'Neil
		/// becomes O''Neil; the value must not be null.
		/// </summary>
		private static string SqlText(string value)
		{
			return value.Replace("'","''");
		}

	private void BindDrop()
	{
		// A non-empty Gmis_LoginUserYx session value limits the units to those linked to it in
		// xw_fwh_yx and drops codes ending in 00; otherwise every unit with qybz='1' is listed.
		if(ts.IsNull(this.Session["Gmis_LoginUserYx"],"").ToString()!="")//---二级学院的人的情况
		{
			DegreeUnitDrop.DataSource =SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select xwhbh,xwhmc from xk_xwh where qybz='1' and xwhbh in(select fwhbh from xw_fwh_yx where yxsh='"+SqlText(ts.IsNull(this.Session["Gmis_LoginUserYx"],"").ToString())+"') and right(xwhbh,2)<>'00'");
			DegreeUnitDrop.DataValueField="xwhbh";
			DegreeUnitDrop.DataTextField="xwhmc";
			DegreeUnitDrop.DataBind();
		}
		else
		{
		
		DegreeUnitDrop.DataSource =SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select xwhbh,xwhmc from xk_xwh where qybz='1'");
		DegreeUnitDrop.DataValueField="xwhbh";
		DegreeUnitDrop.DataTextField="xwhmc";
		DegreeUnitDrop.DataBind();
		}
		// Must run after the unit list is bound, because it reads the selected unit; the batch
		// query below also needs the selected year, so the order of these binds matters.
		YearDrop.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select distinct synd from xw_fwhxx where synd<>'' and xwhdm='"+SqlText(DegreeUnitDrop.SelectedValue)+"'  order by synd desc");
		YearDrop.DataValueField="synd";
		YearDrop.DataTextField="synd";
		YearDrop.DataBind();
		
		BatchDrop.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select distinct pc from xw_fwhxx where pc <>'' and xwhdm='"+SqlText(DegreeUnitDrop.SelectedValue)+"' and synd='"+SqlText(YearDrop.SelectedValue)+"'  order by pc");
		BatchDrop.DataValueField="pc";
		BatchDrop.DataTextField="pc";
		BatchDrop.DataBind();

		TypeDrop.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from dm_xwlx order by xwlxm ").Tables[0].DefaultView;
		TypeDrop.DataTextField="xwlx";
		TypeDrop.DataValueField="xwlxm";
		TypeDrop.DataBind();
		// The blank-valued first item means no type filter, and BuildSQL skips the type condition
		// when it is selected.
		TypeDrop.Items.Insert(0,new ListItem("--选择--",""));
	}
		private void BindData()
		{
			//分页
			DataSet ds=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,this.BuildSQL());
			DataTable dt=ds.Tables[0];

			lblNum.Text ="讨论信息清单(共"+dt.Rows.Count.ToString()+"人)";

			pager.PageSize = 15;
            pager.RecordCount = dt.Rows.Count;
			// The session holds a one-based page number that defaults to 1; the DataGrid index
			// below subtracts 1 from it.
			pager.CurrentPageIndex = int.Parse(ts.IsNull(this.Session["fwhcltjpage"],"1").ToString());
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+this.pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+this.pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>"+this.pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>"+this.pager.PageSize.ToString()+"</b></font>条记录";
			

			dgData.CurrentPageIndex = int.Parse(ts.IsNull(this.Session["fwhcltjpage"],"1").ToString())-1;
			// An empty sort expression keeps the SQL order, by a.xh then a.zymc.
			dt.DefaultView.Sort =ts.IsNull(this.Session["fwhcltjsort"],"").ToString();
			dgData.DataSource = dt.DefaultView;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// If binding fails, for example when the saved page lies past the end of a smaller
				// result, the grid is moved to its last page and bound again.
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
		}

		/// <summary>
		/// Builds the query shared by the grid and the print page. Year and batch are always
		/// filtered, even when their lists are empty. Type and unit are added only when a value is
		/// chosen. The inner join on xh means only students who also have an xw_lwdbxx row appear.
		/// Type is matched indirectly: a.xh must belong to xj rows whose xslb maps to the chosen
		/// xwlx in dm_xslb.
		/// </summary>
		public string BuildSQL()
		{
			string strOption ="";
			strOption+="select a.xh,xm,xwhdm,xwlx,dsxm,zymc,lwtm,yxxf,yxxf1,convert(int,zgf) zgf,convert(int,zdf) zdf,convert(int,pjf) pjf,a.jsrs,a.bdrs,a.fjsrs,a.yjyrs,a.qtrs,"
				+"a.cjtprs dbwyhcjrs,b.tys dbwyhtyrs,b.qqs dbwyhqqrs,b.fds dbwyhbtyrs,lwdbcj=(select dbcj from xw_lwdbxx where xh=a.xh),"
				+"case when xwsyyf='1' then '建议' when xwsyyf='0' then '不建议' end xwsyyf,"
				+"ydrs=(select zrs from xk_xwh where xwhbh=a.xwhdm),a.cxrs,a.tyrs,a.qqrs,a.btyrs,case when xwsyyf1='1' then '建议' when xwsyyf1= '0' then '不建议' end xwsyyf1"
				+" from xw_fwhxx a, xw_lwdbxx b where a.xh=b.xh";
			strOption+=" and a.synd = '"+SqlText(this.YearDrop.SelectedValue)+"'";
			strOption+=" and a.pc = '"+SqlText(this.BatchDrop.SelectedValue)+"'";
			if(this.TypeDrop.SelectedValue!="") strOption +=" and a.xh in (select xh from xj where xslb in(select xslbm from dm_xslb where xwlx='"+SqlText(this.TypeDrop.SelectedValue)+"'))";
			if(this.DegreeUnitDrop.SelectedValue!="") strOption +=" and a.xwhdm='"+SqlText(this.DegreeUnitDrop.SelectedValue)+"'";
			return strOption+=" order by a.xh,a.zymc";
		}
		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// The handlers are attached before base.OnInit runs, so the Load event reaches
			// Page_Load.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.DegreeUnitDrop.SelectedIndexChanged += new System.EventHandler(this.drpxwhdm_SelectedIndexChanged);
			this.YearDrop.SelectedIndexChanged += new System.EventHandler(this.drpnf_SelectedIndexChanged);
			this.BatchDrop.SelectedIndexChanged += new System.EventHandler(this.drppc_SelectedIndexChanged);
			this.TypeDrop.SelectedIndexChanged += new System.EventHandler(this.drpxwlx_SelectedIndexChanged);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.Linkbutton2.Click += new System.EventHandler(this.Linkbutton2_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// DataGrid page indexes start at zero, so 1 is added to match the one-based value that
			// BindData reads.
			this.Session["fwhcltjpage"]=e.NewPageIndex+1;
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager rows have a negative ItemIndex, so they get no hover
			// highlight.
			if(e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");			

			}
		}
		
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clicking the same column again reverses the direction. If fwhcltjsort is xm, another
			// click on xm stores "xm desc". A third click compares "xm desc" with xm, finds them
			// unequal and stores xm again.
			if(ts.IsNull(this.Session["fwhcltjsort"],"").ToString()== e.SortExpression)
				this.Session["fwhcltjsort"] =e.SortExpression+" desc";
			else
				this.Session["fwhcltjsort"] =e.SortExpression;
			
			BindData();
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void Linkbutton2_Click(object sender, System.EventArgs e)
		{
			// The title joins the unit name, the year followed by 年度, and the batch; the type name
			// is added only when a type is chosen.
			string tilestr=this.DegreeUnitDrop.SelectedItem.Text+this.YearDrop.SelectedValue+"年度"+this.BatchDrop.SelectedValue;
			if(this.TypeDrop.SelectedValue!="") tilestr+=this.TypeDrop.SelectedItem.Text;
			this.Session["fwhcltj_Tile"]=tilestr;
			// The print page runs this SQL once and then removes it from the session, so it must
			// be stored before the new window loads.
			this.Session["fwhcltjsql"]=this.BuildSQL();
			// Writes a script into the response that opens the print page in a new browser window.
			Response.Write("<script language=javascript>window.open('fwhcltjprint.aspx');</script>");
		}

		private void drpxwhdm_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// A new unit makes the year and batch lists stale, so both are rebuilt. The year list
			// comes first because the batch query reads the newly selected year.
			this.YearDrop.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select distinct synd from xw_fwhxx where synd<>'' and xwhdm='"+SqlText(DegreeUnitDrop.SelectedValue)+"' order by synd");
			YearDrop.DataValueField="synd";
			YearDrop.DataTextField="synd";
			YearDrop.DataBind();
			
			this.BatchDrop.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select distinct pc from xw_fwhxx where pc <>'' and xwhdm='"+SqlText(DegreeUnitDrop.SelectedValue)+"' and synd='"+SqlText(YearDrop.SelectedValue)+"' order by pc");
			BatchDrop.DataValueField="pc";
			BatchDrop.DataTextField="pc";
			BatchDrop.DataBind();

			BindData();
		}

		private void drpnf_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Only the batch list depends on the year, so the unit list stays as it is.
			this.BatchDrop.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select distinct pc from xw_fwhxx where pc <>'' and xwhdm='"+SqlText(DegreeUnitDrop.SelectedValue)+"' and synd='"+SqlText(YearDrop.SelectedValue)+"' order by pc");
			BatchDrop.DataValueField="pc";
			BatchDrop.DataTextField="pc";
			BatchDrop.DataBind();

			BindData();
		}

		private void drppc_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void drpxwlx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// The value is stored unchanged, and BindData reads it as a one-based page number.
			this.Session["fwhcltjpage"]=e.NewPageIndex;
			BindData();
		}

	}
}
