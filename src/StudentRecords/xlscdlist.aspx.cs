/*
 * Shows a paged, sortable list of xj rows with fixed columns, where status is '2' and xsfl starts
 * with '1'. The list can be narrowed by a college/major selector and four search controls. Each
 * call to BuildSQL saves the four search controls' state to cookies, and on first load SeachSelIni
 * reads those cookies back, so the filters carry over from one request to the next. The page index
 * and sort expression live in Session under xlscdlistpage and xlscdlistsort. The query button
 * clears both, and each handler ends with BindData.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using Nsoft.Common;
namespace Gmis.StudentRecords
{
	public class xlscdlist : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected SeachSel SeachSel1;
		protected SeachSel SeachSel2;
		protected SeachSel SeachSel3;
		protected SeachSel SeachSel4;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected SearchYxZy SearchYxZy1;
	
		/// <summary>
		/// A first request binds data at once, using any filters restored from cookies.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
			{
				BindDrop();
				BindData(); 
			}
		}

		private void BindDrop()
		{
			SeachSel1.TableName = "xj";
			SeachSel2.TableName = "xj";
			SeachSel3.TableName = "xj";
			SeachSel4.TableName = "xj";
			SeachSelIni(); 
			// The true argument is passed on unchanged; its meaning lies inside SearchYxZy.
			SearchYxZy1.BindDrop(true); 
		}		

		private void BindData()
		{
			string sql = this.BuildSQL();
			DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sql).Tables[0].DefaultView;
			lblNum.Text = "(共:"+ dv.Table.Rows.Count.ToString()+ "人)";
			pager.PageSize = 14;
			pager.RecordCount =  dv.Count;
			// The stored page is read as 1-based; with no stored page, the pager shows 1.
			pager.CurrentPageIndex = int.Parse(ts.IsNull(Session["xlscdlistpage"],"1").ToString());
			pager.CustomInfoText = "记录总数：<font color='blue'><b>" + pager.RecordCount.ToString() + "</b></font>";
			pager.CustomInfoText += " 总页数：<font color='blue'><b>" + pager.PageCount.ToString() + "</b></font>";
			pager.CustomInfoText += " 当前页：<font color='red'><b>" + pager.CurrentPageIndex.ToString() + "</b></font>";
			pager.CustomInfoText += " 每页：<font color='blue'><b>" + pager.PageSize.ToString() + "</b></font>条记录";
			// The grid index is the stored page minus one, so no stored page gives 0.
			dgData.CurrentPageIndex = int.Parse(ts.IsNull(Session["xlscdlistpage"],"1").ToString())-1;
			// This sort on the view overrides the query's order by nj; an empty sort keeps the
			// query order.
			dv.Sort = ts.IsNull(Session["xlscdlistsort"],"").ToString();
			dgData.DataSource = dv;
			// A stored page past the end makes DataBind throw, and the grid falls back to its last
			// page.
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex = dgData.PageCount - 1;
				dgData.DataBind();
			}
		}

		#region 查询SQL
		/// <summary>
		/// Calls SaveSelCookie first, so every query, including refresh, sort and paging, rewrites
		/// the cookies from the current control state.
		/// </summary>
		public string BuildSQL()
		{
			SaveSelCookie();
            // xm comes back as an anchor that opens student_info1.aspx for the row's xh in a new
            // window. Replacing & first escapes the name without escaping the entities it adds.
            // Doubled quotes are literal quotes inside the SQL string.
            string sql = " select xh,xb,'<a href=# onclick=javascript:window.open(''" + UrlBase + "/xjgl/student_info1.aspx?studentid='+xh+'&Action=view'','''',''toolbar=yes,scrollbar=yes;status=yes,resizable=yes'') >'+replace(replace(replace(xm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>' xm, ";
			// Lookup columns come from correlated subqueries. dsxm is built as an anchor to the
			// ssdsjbxx page for dsbh, in the same way as xm. csrq is formatted with style 111,
			// yyyy/mm/dd.
			sql += " pylb=(select lqlb from dm_lqlb where lqlbm=xj.pylbm),ygzdw rxqgzdw,csrq=convert(varchar,csrq,111),xslb,xslbmc=(select xslb from dm_xslb where xslbm=xj.xslb),sfzh,jg,dsbh,dsxm=(select '<a href=# onclick=javascript:window.open(''"+UrlBase+"/xkjsb/ssdsjbxx/ssdsjbxx.aspx?id='+dsbh+'&Action=view'','''',''toolbar=no,scrollbars=yes,status=yes,resizable=yes'') >'+replace(replace(replace(dsxm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>' from xk_dsxx where dsbh=xj.dsbh), ";
			// zymc finds v_zy by joining the first character of xsfl with zydm.
			sql += " yxmc=(select xsmc from py_xs where py_xs.xsbh=xj.yxsh),zymc=(select zymc from v_zy where id =left(xj.xsfl,1)+xj.zydm) ";
			sql += " from xj";
			sql += " where status='2' and left(xsfl,1)='1'";

			string sqlTemp = "";
			if (this.SearchYxZy1.yxValue != "")
				sqlTemp = sqlTemp + " and xj.yxsh='" + SqlQuote(this.SearchYxZy1.yxValue) + "'";
			if (this.SearchYxZy1.zyValue != "")
				sqlTemp = sqlTemp + " and xj.zydm='" + SqlQuote(this.SearchYxZy1.zyValue) + "'";

			// Each search control's QuerySql text is appended unchanged, after the college and
			// major conditions.
			sqlTemp += SeachSel3.QuerySql + SeachSel4.QuerySql + SeachSel1.QuerySql + SeachSel2.QuerySql;		
			sql = sql + sqlTemp + "order by nj desc";
			return sql;
		}

		/// <summary>
		/// Doubles single quotes so a value stays inside its quoted literal; null gives "".
		/// </summary>
		private static string SqlQuote(string value)
		{
			return value == null ? "" : value.Replace("'", "''");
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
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
			this.BindData();		
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The new index is stored as is, and BindData reads it as a 1-based page.
			Session["xlscdlistpage"] = e.NewPageIndex;
			this.BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");	

			}		
		}
		/// <summary>
		/// Repeat clicks on the same column alternate between ascending and "desc".
		/// </summary>
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			if(ts.IsNull(Session["xlscdlistsort"],"").ToString() == e.SortExpression)
			{
				Session["xlscdlistsort"] = e.SortExpression + " desc";
			}
			else
				Session["xlscdlistsort"] = e.SortExpression;
			this.BindData();
		}	

		/// <summary>
		/// Clearing both keys makes a new query start on page 1 in the query's own order.
		/// </summary>
		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Session["xlscdlistpage"] = null;
			Session["xlscdlistsort"] = null;
			this.BindData();		
		}

		/// <summary>
		/// Binds the fields first. Then each control whose cookie exists gets back its field,
		/// indexes, text and date range. int.Parse throws if an index value in the cookie is
		/// missing or not a number.
		/// </summary>
		private void SeachSelIni()
		{
			SeachSel3.BindField(false);
			SeachSel4.BindField(false);
			SeachSel1.BindField(false);
			SeachSel2.BindField(false);

			//查询条件Cookie读取
			HttpCookie mycookie = Request.Cookies["xlslistSeachSel3"];
			if(mycookie != null)
			{
				SeachSel3.Field = mycookie.Values["field"];
				SeachSel3.CodeIndex = int.Parse(mycookie.Values["codeindex"]);
				SeachSel3.ValueIndex = int.Parse(mycookie.Values["valueindex"]);
				SeachSel3.ValueText = mycookie.Values["valuetext"];
				SeachSel3.ValueFDate = mycookie.Values["valuefdate"];
				SeachSel3.ValueTDate = mycookie.Values["valuetdate"];

			}
			mycookie = Request.Cookies["xlslistSeachSel4"];
			if(mycookie != null)
			{
				SeachSel4.Field = mycookie.Values["field"];
				SeachSel4.CodeIndex = int.Parse(mycookie.Values["codeindex"]);
				SeachSel4.ValueIndex = int.Parse(mycookie.Values["valueindex"]);
				SeachSel4.ValueText = mycookie.Values["valuetext"];
				SeachSel4.ValueFDate = mycookie.Values["valuefdate"];
				SeachSel4.ValueTDate = mycookie.Values["valuetdate"];

			}
			mycookie = Request.Cookies["xlslistSeachSel1"];
			if(mycookie != null)
			{
				SeachSel1.Field = mycookie.Values["field"];
				SeachSel1.CodeIndex = int.Parse(mycookie.Values["codeindex"]);
				SeachSel1.ValueIndex = int.Parse(mycookie.Values["valueindex"]);
				SeachSel1.ValueText = mycookie.Values["valuetext"];
				SeachSel1.ValueFDate = mycookie.Values["valuefdate"];
				SeachSel1.ValueTDate = mycookie.Values["valuetdate"];

			}
			mycookie = Request.Cookies["xlslistSeachSel2"];
			if(mycookie != null)
			{
				SeachSel2.Field = mycookie.Values["field"];
				SeachSel2.CodeIndex = int.Parse(mycookie.Values["codeindex"]);
				SeachSel2.ValueIndex = int.Parse(mycookie.Values["valueindex"]);
				SeachSel2.ValueText = mycookie.Values["valuetext"];
				SeachSel2.ValueFDate = mycookie.Values["valuefdate"];
				SeachSel2.ValueTDate = mycookie.Values["valuetdate"];

			}
		}
		/// <summary>
		/// Writes one cookie per control, each with the six sub-values that SeachSelIni reads back.
		/// No expiry is set.
		/// </summary>
		private void SaveSelCookie()
		{
			//存入cookie 
			HttpCookie mycookie = new HttpCookie("xlslistSeachSel3");
			mycookie.Values.Add("field", SeachSel3.Field); 
			mycookie.Values.Add("codeindex", SeachSel3.CodeIndex.ToString());
			mycookie.Values.Add("valueindex", SeachSel3.ValueIndex.ToString()); 
			mycookie.Values.Add("valuetext", SeachSel3.ValueText); 
			mycookie.Values.Add("valuefdate", SeachSel3.ValueFDate); 
			mycookie.Values.Add("valuetdate", SeachSel3.ValueTDate); 
			Response.AppendCookie(mycookie);
			mycookie = new HttpCookie("xlslistSeachSel4");
			mycookie.Values.Add("field", SeachSel4.Field); 
			mycookie.Values.Add("codeindex", SeachSel4.CodeIndex.ToString());
			mycookie.Values.Add("valueindex", SeachSel4.ValueIndex.ToString()); 
			mycookie.Values.Add("valuetext", SeachSel4.ValueText); 
			mycookie.Values.Add("valuefdate", SeachSel4.ValueFDate); 
			mycookie.Values.Add("valuetdate", SeachSel4.ValueTDate); 
			Response.AppendCookie(mycookie);
			mycookie = new HttpCookie("xlslistSeachSel1");
			mycookie.Values.Add("field", SeachSel1.Field); 
			mycookie.Values.Add("codeindex", SeachSel1.CodeIndex.ToString());
			mycookie.Values.Add("valueindex", SeachSel1.ValueIndex.ToString()); 
			mycookie.Values.Add("valuetext", SeachSel1.ValueText); 
			mycookie.Values.Add("valuefdate", SeachSel1.ValueFDate); 
			mycookie.Values.Add("valuetdate", SeachSel1.ValueTDate); 
			Response.AppendCookie(mycookie);
			mycookie = new HttpCookie("xlslistSeachSel2");
			mycookie.Values.Add("field", SeachSel2.Field); 
			mycookie.Values.Add("codeindex", SeachSel2.CodeIndex.ToString());
			mycookie.Values.Add("valueindex", SeachSel2.ValueIndex.ToString()); 
			mycookie.Values.Add("valuetext", SeachSel2.ValueText); 
			mycookie.Values.Add("valuefdate", SeachSel2.ValueFDate); 
			mycookie.Values.Add("valuetdate", SeachSel2.ValueTDate); 
			Response.AppendCookie(mycookie);
		}
		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
            // The pager's index is 1-based and is stored as is.
            Session["xlscdlistpage"] = e.NewPageIndex;
			this.BindData();
		}		



	}
}
