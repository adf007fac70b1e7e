/*
 * Lists current student rows from table xj in a paged, sortable grid, filtered by the SearchYxZy1
 * picker and four SeachSel controls. On the first request the pickers are filled and the grid is
 * bound. After that, every action (query, refresh, sort, page change) calls BindData again.
 * BindData rebuilds the SQL from the current control values through BuildSQL, runs it and binds
 * the result. The page number and sort expression live in session under xlsSearchpage and
 * xlsSearchlistsort, so they carry across postbacks and are read back on every bind.
 */
namespace Gmis.StudentRecords {
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.SqlClient;

	public class xlsSearch : Belbedor.Common.PageBase
	{
		protected Label lblNum;
		protected LinkButton cmdRefresh;
		protected HyperLink lnkExit;
		protected DataGrid dgData;
		protected HtmlInputImage cmdQuery;
		protected SeachSel SeachSel1;
		protected SeachSel SeachSel2;
		protected SeachSel SeachSel3;
		protected SeachSel SeachSel4;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected SearchYxZy SearchYxZy1;

		/// <summary>
		/// 页面初始化，加载列表数据
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// On postbacks each event handler rebinds after updating session state, so binding
			// here as well would bind once more with the old page or sort.
			if (!Page.IsPostBack )
			{
				BindDrop();
				BindData();
			}
		}

		/// <summary>
		/// 绑定下拉菜单
		/// </summary>
		private void BindDrop()
		{
			// All four controls target xj, the table BuildSQL selects from, so their QuerySql
			// fragments can be appended to its where clause.
			SeachSel1.TableName="xj";
			SeachSel2.TableName="xj";
			SeachSel3.TableName="xj";
			SeachSel4.TableName="xj";
			SeachSel3.BindField(false);
			SeachSel4.BindField(false);
			SeachSel1.BindField(false);
			SeachSel2.BindField(false);
			SearchYxZy1.BindDrop(false);
		}

		/// <summary>
		/// 绑定列表数据
		/// </summary>
		private void BindData()
		{
			string sql=BuildSQL();
		
			// The whole result is held in memory, and sorting and paging then work on this view
			// rather than in SQL.
			DataView dv=new DataView(GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,sql).Tables[0]);
			
			lblNum.Text="(共:"+dv.Table.Rows.Count.ToString()+"人)";

			//分页
			pager.PageSize=14;
			pager.RecordCount=dv.Count;
			// The session value is a one-based page number, with "1" passed as the fallback.
			pager.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["xlsSearchpage"],"1").ToString());
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText +=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText +=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText +=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";
			// The grid's index is zero-based while the session value is one-based, so a stored 3
			// shows pager page 3 and grid index 2.
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["xlsSearchpage"],"1").ToString())-1;

			// A stored expression such as "xm desc" sorts the view, and an empty string leaves the
			// query's nj desc order in place.
			dv.Sort=ts.IsNull(this.Session["xlsSearchlistsort"],"").ToString();

			dgData.PageSize=int.Parse(sPageSize);
			dgData.DataSource=dv;
			// A stored page past the end of a smaller new result makes DataBind throw, so the
			// catch moves to PageCount-1 and binds again.
			try
			{
				dgData.DataBind();
			}
			catch(Exception d)
			{
				dgData.CurrentPageIndex =dgData.PageCount-1;    
				dgData.DataBind();       
			};

		}

		/// <summary>
		/// 拼接SQL语句
		/// </summary>
		/// <returns>SQL查询语句</returns>
		public string BuildSQL()
		{
			// The xm and dsxm names are HTML-escaped inside SQL by SqlHtmlText and wrapped in
			// anchors that open the detail pages. Quotes are doubled because this markup sits
			// inside a T-SQL string literal.
			string sql=" select xh,xb,'<a href=# onclick=javascript:window.open(''"+UrlBase+@"/StudentRecords/student_info1.aspx?studentid='+xh+'&Action=view'','''',"
				+@"''toolbar=yes,scrollbar=yes;status=yes,resizable=yes'') >'+"+SqlHtmlText("xm")+"+'</a>' xm, ";
			// Style 111 renders dates as yyyy/mm/dd. xslbmc and dsxm are correlated subqueries, so
			// a row with no match gets NULL.
			sql+=" rxrq=convert(varchar,rxrq,111),csrq=convert(varchar,csrq,111),xslb,xslbmc=(select xslb from dm_xslb where xslbm=xj.xslb),sfzh,jg,dsbh,dsxm=(select '<a href=# onclick=javascript:window.open(''"+UrlBase+@"/Enrollment/ssdsjbxx/ssdsjbxx.aspx?id='+dsbh+'&Action=view'','''',''scrollbars=yes,toolbar=no,resizable=yes,status=yes'') >'+"+SqlHtmlText("dsxm")+"+'</a>' from xk_dsxx where dsbh=xj.dsbh), ";

			// The v_zy id is the first character of xsfl followed by zydm, for example xsfl '1…'
			// with zydm '0812' gives '10812'.
			sql+=" yxmc=(select xsmc from py_xs where py_xs.xsbh=xj.yxsh),zymc=(select zymc from v_zy where id =left(xj.xsfl,1)+xj.zydm) ";
			
			sql+=" from xj";					
			// Rows whose status is NULL, '1' or empty count as current, and only rows whose xsfl
			// starts with '1' are kept.
			sql+=" where (isnull(status,'1')='1' or status='') and left(xsfl,1)='1'";

			string sqlwhere="";
			// An empty picker value adds no condition, and picker text goes through SqlText so its
			// quotes are doubled.
			if(SearchYxZy1.yxValue!="")
				sqlwhere+=" and xj.yxsh='"+SqlText(SearchYxZy1.yxValue)+"'";
			if(SearchYxZy1.zyValue!="")
				sqlwhere+=" and xj.zydm='"+SqlText(SearchYxZy1.zyValue)+"'";
			sqlwhere+=SeachSel3.QuerySql+SeachSel4.QuerySql+SeachSel1.QuerySql+SeachSel2.QuerySql;
			sql+=sqlwhere+"order by nj desc";  
		
			return sql;
		}

		/// <summary>
		/// Doubles single quotes so the value fits inside a '...' literal, for example a'b becomes
		/// a''b. Null is returned as null.
		/// </summary>
		private static string SqlText(string value)
		{
			if(value==null)
				return null;
			return value.Replace("'","''");
		}

		/// <summary>
		/// Returns a T-SQL expression rather than a value: nested replace calls escape &amp;, &lt;,
		/// &gt;, " and ' in the column. The &amp; is handled first so the entities added later are
		/// not escaped again.
		/// </summary>
		private static string SqlHtmlText(string column)
		{
			return "replace(replace(replace(replace(replace("+column+",'&','&amp;'),'<','&lt;'),'>','&gt;'),'\"','&quot;'),'''','&#39;')";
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
			this.pager.PageChanged+=new Wuqi.Webdiyer.PageChangedEventHandler(pager_PageChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Clears only the sort, so the view falls back to the query order while the stored page
		/// stays.
		/// </summary>
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			this.Session["xlsSearchlistsort"]=null;
			BindData();
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The grid reports a zero-based index, and one is added to keep the session value
			// one-based.
			this.Session["xlsSearchpage"]=e.NewPageIndex+1;
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have ItemIndex -1, so only data rows get the hover
			// colours.
			if (e.Item.ItemIndex >=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clicking the stored column again switches it to descending. With "xm desc" stored, a
			// click on xm fails the match and goes back to ascending "xm".
			if(ts.IsNull(this.Session["xlsSearchlistsort"],"").ToString()==e.SortExpression)
				this.Session["xlsSearchlistsort"]=e.SortExpression+" desc";
			else
				this.Session["xlsSearchlistsort"]=e.SortExpression;				
			BindData();
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{ 
			BindData(); 
		}

		private void pager_PageChanged(object src,Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// Stored as given, because BindData reads this value straight back as the pager's page
			// index.
			this.Session["xlsSearchpage"]=e.NewPageIndex;
			BindData();
		}
	}
}
