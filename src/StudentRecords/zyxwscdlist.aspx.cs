/*
 * Lists xj rows whose xsfl starts with '2' and whose status is '2', in a sortable grid that also
 * has an AspNetPager. On first load BindDrop prepares the four SeachSel filters, restoring their
 * last values from cookies, and the college/major picker, then BindData runs the query. Every
 * rebind goes through BuildSQL, which also writes the filter state back to cookies, so the filters
 * carry over between visits. The page number is kept in Session under zyxwscdlistpage and the sort
 * under zyxwscdlistsort, and the pager, grid, sort and query handlers change them and call
 * BindData.
 */
namespace Gmis.StudentRecords
{
	#region	引用
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using GmisData;
	using Nsoft.Common;
	using Wuqi.Webdiyer;
	#endregion 

	public class StudentListPage2 : PageBase
	{
	
		#region	Controls定义区
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected SeachSel SeachSel1;
		protected SeachSel SeachSel2;
		protected SeachSel SeachSel3;
		protected SeachSel SeachSel4;
		protected AspNetPager pager;
		protected SearchYxZy1 SearchYxZy1;
		#endregion

		#region  页面生命周期事件处理

		/// <summary>
		/// Only the first request binds. On postbacks the event handlers below decide when to
		/// rebind.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!this.Page.IsPostBack)
			{
				BindDrop();
				BindData();
			}
		}

		#endregion
		#region  操作方法
		/// <summary>
		/// Sets every filter to the xj table before SeachSelIni binds their field lists and applies
		/// the saved cookie values. This page passes true to the college/major picker, where the
		/// search page passes false.
		/// </summary>
		private void BindDrop()		//绑定查询下拉框
		{

			SeachSel1.TableName="xj";
			SeachSel2.TableName="xj";
			SeachSel3.TableName="xj";
			SeachSel4.TableName="xj";
			SeachSelIni();

			//学院专业下拉列表绑定
			SearchYxZy1.BindDrop(true);
		}
		/// <summary>
		/// Runs the query, then sets up the pager and the grid from Session. The stored page is
		/// read as 1-based: the pager gets it as is and the grid gets it minus one, so a stored 3
		/// shows grid page index 2. lblNum shows the row count of the whole result, not of one
		/// page.
		/// </summary>
		private void BindData()
		{
			String sqlstr = BuildSQL();
			// Each BuildSQL call also appends the four filter cookies to the response.
			DataSet DS = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL());
			DataView DV= DS.Tables[0].DefaultView;
			lblNum.Text = "(共:"+DV.Table.Rows.Count.ToString()+"人)";
			// The pager uses 14 rows per page and works out its page count from RecordCount and
			// that 14. The grid takes its page size from sPageSize.
			pager.PageSize=14;
			pager.RecordCount=DV.Count;
			pager.CurrentPageIndex=int.Parse(ts.IsNull(Session["zyxwscdlistpage"],"1").ToString());
			pager.CustomInfoText= "记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["zyxwscdlistpage"],"1").ToString())-1;
			// An empty sort string leaves the view in table order. Values such as "xm desc" come
			// from dgData_SortCommand.
			DV.Sort=ts.IsNull(Session["zyxwscdlistsort"],"").ToString();
			dgData.PageSize=int.Parse(sPageSize);
			dgData.DataSource = DV;
			// DataBind throws when the grid page index is past the end, for example after a
			// narrower query, and the catch then retries on the grid's last page. With 30 rows and
			// 10 per page, a stored page 5 gives index 4, which fails, so the retry uses index 2.
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
		}
		/// <summary>
		/// Saves the filter state through SaveSelCookie first, then builds the whole SELECT as
		/// text. Name fields are HTML-escaped with &amp; replaced first, so the &amp;lt; and
		/// &amp;gt; added afterwards are not escaped again. Dates use SQL Server style 111
		/// (yyyy/mm/dd).
		/// </summary>
		public string BuildSQL()
		{
			SaveSelCookie();
			string strSql = " select xh,xb,'<a href=student_info1.aspx?studentid='+xh+'&Action=view target=_blank>'+replace(replace(replace(xm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>' xm,";

			// dsxm becomes a link that opens a record page under PageBase.UrlBase in a new window.
			// The doubled quotes are SQL escapes inside the string literal.
			strSql = strSql + " rxrq=convert(varchar,rxrq,111),csrq=convert(varchar,csrq,111),xslb,xslbmc=(select xslb from dm_xslb where xslbm=xj.xslb),sfzh,jg,dsbh,dsxm=(select '<a href=# onclick=javascript:window.open(''"+PageBase.UrlBase+"/xkjsb/ssdsjbxx/ssdsjbxx.aspx?id='+dsbh+'&Action=view'','''',''scrollbars=yes,toolbar=no,resizable=yes,status=yes'') >'+replace(replace(replace(dsxm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>' from xk_dsxx where dsbh=xj.dsbh), ";
			strSql += " yxmc=(select xsmc from py_xs where py_xs.xsbh=xj.yxsh),zymc=(select zymc from v_zy where id =left(xj.xsfl,1)+xj.zydm) ";

			strSql +=" from xj";
			// Fixed filter: the first character of xsfl is '2' and status is '2'.
			strSql +=" where left(xsfl,1)='2' and status='2'" ;
			
			
			// College and major filters are skipped when empty. Single quotes are doubled so each
			// value stays inside its SQL literal.
			if(this.SearchYxZy1.yxValue!="")
				strSql=strSql+" and xj.yxsh='"+(this.SearchYxZy1.yxValue+"").Replace("'","''")+"'";
			if(this.SearchYxZy1.zyValue!="")
				strSql=strSql+" and xj.zydm='"+(this.SearchYxZy1.zyValue+"").Replace("'","''")+"'";

			// Each QuerySql is appended straight after the WHERE clause, in the order 3, 4, 1, 2,
			// so any non-empty fragment has to begin with its own connector.
			strSql=strSql+SeachSel3.QuerySql+SeachSel4.QuerySql+SeachSel1.QuerySql+SeachSel2.QuerySql;
			return strSql;
		}
		#endregion
		#region 自动声称代码

		/// <summary>
		/// Handlers are attached during Init so they are in place before Load and before postback
		/// events are raised.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}
		private void InitializeComponent()
		{
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
        
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}
		/// <summary>
		/// Stores the grid's new index under the same key that the pager writes.
		/// </summary>
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["zyxwscdlistpage"] = e.NewPageIndex;
			BindData();
		}
		
		/// <summary>
		/// Header, footer and pager rows have ItemIndex -1, so only data rows get the hover
		/// colours.
		/// </summary>
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}
		/// <summary>
		/// A second click on the same column turns stored "xm" into "xm desc". A third click finds
		/// "xm desc", which is not equal to "xm", and goes back to ascending.
		/// </summary>
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			if (ts.IsNull(Session["zyxwscdlistsort"],"").ToString() == e.SortExpression)		//已在排序列上排过序
				Session["zyxwscdlistsort"] = e.SortExpression+" desc";
			else
				Session["zyxwscdlistsort"] = e.SortExpression;

			BindData();
		}

		/// <summary>
		/// Clearing both keys makes BindData fall back to page 1 with no sort for the new query.
		/// </summary>
		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Session["zyxwscdlistsort"] = null;
			Session["zyxwscdlistpage"] = null;
			BindData();
		}
		/// <summary>
		/// Binds the field lists first, then restores each filter from its cookie, using the keys
		/// that SaveSelCookie writes. int.Parse throws if a cookie has no numeric codeindex or
		/// valueindex.
		/// </summary>
		private void SeachSelIni()
		{
			SeachSel3.BindField(false);
			SeachSel4.BindField(false);
			SeachSel1.BindField(false);
			SeachSel2.BindField(false);
	
			HttpCookie cookie=Request.Cookies["ZyxwslistSeachSel3"];
			if(cookie!=null)
			{
				SeachSel3.Field=cookie.Values["field"];
				SeachSel3.CodeIndex=int.Parse(cookie.Values["codeindex"]);
				SeachSel3.ValueIndex=int.Parse(cookie.Values["valueindex"]);
				SeachSel3.ValueText=cookie.Values["valuetext"];
				SeachSel3.ValueFDate=cookie.Values["valuefdate"];
				SeachSel3.ValueTDate=cookie.Values["valuetdate"];
			}
			cookie=Request.Cookies["ZyxwslistSeachSel4"];
			if(cookie!=null)
			{
				SeachSel4.Field=cookie.Values["field"];
				SeachSel4.CodeIndex=int.Parse(cookie.Values["codeindex"]);
				SeachSel4.ValueIndex=int.Parse(cookie.Values["valueindex"]);
				SeachSel4.ValueText=cookie.Values["valuetext"];
				SeachSel4.ValueFDate=cookie.Values["valuefdate"];
				SeachSel4.ValueTDate=cookie.Values["valuetdate"];
			}
			cookie=Request.Cookies["ZyxwslistSeachSel1"];
			if(cookie!=null)
			{
				SeachSel1.Field=cookie.Values["field"];
				SeachSel1.CodeIndex=int.Parse(cookie.Values["codeindex"]);
				SeachSel1.ValueIndex=int.Parse(cookie.Values["valueindex"]);
				SeachSel1.ValueText=cookie.Values["valuetext"];
				SeachSel1.ValueFDate=cookie.Values["valuefdate"];
				SeachSel1.ValueTDate=cookie.Values["valuetdate"];
			}
			cookie=Request.Cookies["ZyxwslistSeachSel2"];
			if(cookie!=null)
			{
				SeachSel2.Field=cookie.Values["field"];
				SeachSel2.CodeIndex=int.Parse(cookie.Values["codeindex"]);
				SeachSel2.ValueIndex=int.Parse(cookie.Values["valueindex"]);
				SeachSel2.ValueText=cookie.Values["valuetext"];
				SeachSel2.ValueFDate=cookie.Values["valuefdate"];
				SeachSel2.ValueTDate=cookie.Values["valuetdate"];
			}
		}

		/// <summary>
		/// Writes one cookie per filter with six subkeys. No expiry is set, so each cookie lasts
		/// only for the browser session.
		/// </summary>
		private void SaveSelCookie()
		{
			HttpCookie cookie=new HttpCookie("ZyxwslistSeachSel3");
			cookie.Values.Add("field",SeachSel3.Field);
			cookie.Values.Add("codeindex",SeachSel3.CodeIndex.ToString());
			cookie.Values.Add("valueindex",SeachSel3.ValueIndex.ToString());
			cookie.Values.Add("valuetext",SeachSel3.ValueText);
			cookie.Values.Add("valuefdate",SeachSel3.ValueFDate);
			cookie.Values.Add("valuetdate",SeachSel3.ValueTDate);
			Response.AppendCookie(cookie);

			cookie=new HttpCookie("ZyxwslistSeachSel4");
			cookie.Values.Add("field",SeachSel4.Field);
			cookie.Values.Add("codeindex",SeachSel4.CodeIndex.ToString());
			cookie.Values.Add("valueindex",SeachSel4.ValueIndex.ToString());
			cookie.Values.Add("valuetext",SeachSel4.ValueText);
			cookie.Values.Add("valuefdate",SeachSel4.ValueFDate);
			cookie.Values.Add("valuetdate",SeachSel4.ValueTDate);
			Response.AppendCookie(cookie);

			cookie=new HttpCookie("ZyxwslistSeachSel1");
			cookie.Values.Add("field",SeachSel1.Field);
			cookie.Values.Add("codeindex",SeachSel1.CodeIndex.ToString());
			cookie.Values.Add("valueindex",SeachSel1.ValueIndex.ToString());
			cookie.Values.Add("valuetext",SeachSel1.ValueText);
			cookie.Values.Add("valuefdate",SeachSel1.ValueFDate);
			cookie.Values.Add("valuetdate",SeachSel1.ValueTDate);
			Response.AppendCookie(cookie);

			cookie=new HttpCookie("ZyxwslistSeachSel2");
			cookie.Values.Add("field",SeachSel2.Field);
			cookie.Values.Add("codeindex",SeachSel2.CodeIndex.ToString());
			cookie.Values.Add("valueindex",SeachSel2.ValueIndex.ToString());
			cookie.Values.Add("valuetext",SeachSel2.ValueText);
			cookie.Values.Add("valuefdate",SeachSel2.ValueFDate);
			cookie.Values.Add("valuetdate",SeachSel2.ValueTDate);
			Response.AppendCookie(cookie);
		}

	

		/// <summary>
		/// Stores the pager's new index as given, and BindData treats that value as 1-based.
		/// </summary>
		private void pager_PageChanged(object src, PageChangedEventArgs e)
		{
			Session["zyxwscdlistpage"] = e.NewPageIndex;
			BindData();
		}

		
	}
}
