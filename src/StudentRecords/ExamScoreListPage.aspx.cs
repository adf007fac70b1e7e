/*
 * Lists rows from xj_tkxxb joined with xj, xk_dsxx, py_xs and py_zy, filtered by SearchYxZy1 and
 * the two SeachSel controls. Page_Load binds the filter controls once and then the grid. Later
 * postbacks (refresh, query, paging, sorting) only call BindData, which reruns BuildSQL. The page
 * index and sort expression live in Session, so they survive postbacks and are applied again on
 * every rebind.
 */
namespace Gmis.StudentRecords
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using GmisData;
	using Belbedor.Common;
	using LogicLayer;

	/// <summary>
	///		ExamScoreListPage 的摘要说明。
	/// </summary>
	public class ExamScoreListPage : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected SeachSel SeachSel1;
		protected SeachSel SeachSel2;
		protected SearchYxZy SearchYxZy1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!this.Page.IsPostBack)
			{
				BindDrop();
				BindData();
			}
		}
		private void BindDrop()
		{
			SeachSel1.TableName="xj";
			SeachSel2.TableName = "xj";


			SeachSel1.BindField(false);	
			SeachSel2.BindField(false);
		
			SearchYxZy1.BindDrop(false);
		}
		/// <summary>
		/// 绑定表格数据
		/// </summary>	
		private void BindData()
		{        
			DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,this.BuildSQL()).Tables[0].DefaultView; 
			this.lblNum.Text="(共:" +  dv.Table.Rows.Count.ToString() + "人)" ; 
			// The page index stored by dgData_PageIndexChanged is parsed back here. The
			// Session["page"] key is also used by the other list pages, so an index left by
			// another grid can be out of range for this one.
			dgData.CurrentPageIndex =int.Parse(ts.IsNull(this.Session["page"],"0").ToString());
			// The sort string is the one stored by dgData_SortCommand, for example "xh" or "xh
			// desc".
			dv.Sort=ts.IsNull(this.Session["zyxwtkcjlistsort"],"").ToString();
		
			this.dgData.DataSource =dv;	
			this.dgData.PageSize=System.Int32.Parse(sPageSize); 
			// If the stored page index is past the last page of the new result, DataBind throws.
			// The catch then moves to the last page the grid reports and binds again. Example:
			// index 4 is saved, the query now returns 23 rows at a page size of 10, PageCount is
			// 3, so page index 2 is shown.
			try
			{  
				this.dgData.DataBind();
			}
			catch 
			{
				this.dgData.CurrentPageIndex =this.dgData.PageCount-1; 
				this.dgData.DataBind();							 
			}
		}

		public string BuildSQL()
		{	
			string Query1=" ";
			string Query2 = " ";
			// Names are HTML-escaped in SQL before being wrapped in a link. & is replaced first so
			// that the &lt; and &gt; produced afterwards are not escaped a second time. Dates are
			// converted with style 111 (yyyy/mm/dd).
			string SQL = "select xj_tkxxb.tkwymc,xj_tkxxb.tkwycj,tkwyrq=convert(varchar,xj_tkxxb.tkwyrq,111),xj_tkxxb.tkwyzh,"
				+ "xj_tkxxb.zhksmc,zhksrq=convert(varchar,xj_tkxxb.zhksrq,111),xj_tkxxb.zhkscj,xj_tkxxb.zhkshgzh,xj_tkxxb.bz,"
				+ "xj.xh,'<a href=student_info1.aspx?studentid='+xj.xh+'&Action=view target=_blank>'+replace(replace(replace(xj.xm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>' xm,xk_dsxx.dsbh,"
				+ "'<a href=../xkjsb/ssdsjbxx/ssdsjbxx.aspx?id='+xk_dsxx.dsbh+'&Action=view target=_blank>'+replace(replace(replace(xk_dsxx.dsxm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>' dsxm,"
				+ "py_xs.xsmc,py_zy.mc zymc from xj_tkxxb left join xj"
				+" on xj_tkxxb.xh=xj.xh left join xk_dsxx on xj.dsbh=xk_dsxx.dsbh "
				+" left join py_xs on xj.yxsh=py_xs.xsbh left join py_zy on xj.zydm=py_zy.zydm where xsfl='2'";
			// Doubling single quotes keeps the value inside its literal, so a'b becomes 'a''b'.
			if (this.SearchYxZy1.yxValue!="") SQL=SQL + " and xj.yxsh='" + this.SearchYxZy1.yxValue.Replace("'","''") +"'";
			if (this.SearchYxZy1.zyValue != "") SQL = SQL + " and xj.zydm='" + this.SearchYxZy1.zyValue.Replace("'","''") + "'";
			// The SeachSel fragments are appended verbatim after the where clause, so each must
			// begin with its own connector such as " and". A single space is used when a control
			// returns nothing.
			if(this.SeachSel1.QuerySql!="") Query1 = this.SeachSel1.QuerySql;
			if(this.SeachSel2.QuerySql!="") Query2 = this.SeachSel2.QuerySql;
		
			SQL = SQL+Query1.ToString() +Query2.ToString(); 
			
			return SQL;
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
			this.dgData.ItemCreated +=new DataGridItemEventHandler(this.dgData_ItemCreated);  
			this.dgData.PageIndexChanged +=new DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			this.BindData();	
		}

		private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			// The new index is kept in Session because BindData reads the page to show from there,
			// not from the event.
			this.Session["page"]=e.NewPageIndex;			
			BindData();
		}

		/// <summary>
		/// dgData_ItemCreated HandleEvent
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			// ItemIndex is -1 for header, footer and pager items, so only data rows get the hover
			// colour swap.
			if (e.Item.ItemIndex > -1)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}
		private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
		{
			// Clicking the same column again flips the direction. The first click stores "xh", the
			// second stores "xh desc". A third click compares "xh desc" with "xh", finds them
			// unequal and stores "xh" again.
			if (ts.IsNull(this.Session["zyxwtkcjlistsort"],"").ToString() == e.SortExpression)
				this.Session["zyxwtkcjlistsort"]=e.SortExpression + " desc";
			else
				this.Session["zyxwtkcjlistsort"]=e.SortExpression;

			BindData();
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.BindData();
		}
	}
}
