/*
 * Lists xj rows that have a non-empty byzh and an xsfl of 11 or 13, with filtering, paging,
 * sorting and a printable report. On first load BindDrop restores the two SeachSel selectors from
 * cookies and BindData runs the query. Every query is built by BuildSQL, which first writes the
 * selector state back to cookies, so the filters survive a reload. The current page is kept in
 * Session["xlbsbysmdpage"] as a 1-based number shared by the AspNetPager and the DataGrid, and the
 * sort expression in Session["xlbsbyssort"]. cmdAdd_Click reruns the same query and passes a
 * report definition to the print page through Session.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Wuqi.Webdiyer;
using Nsoft.Common;
using NsoftReport;
using GmisData;


namespace Gmis.Graduation
{
	/// <summary>
	/// 学历博士毕业生名单。
	/// </summary>
	public class DoctoralGraduateListPage : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		/// <summary>
		/// Two field/value search selectors, each saved to and restored from its own cookie named
		/// after it.
		/// </summary>
		protected SeachSel SeachSel1;
		protected SeachSel SeachSel2;
		protected SearchYxZy SearchYxZy1;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected SearchNj SearchNj1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!Page.IsPostBack)
			{	
				// BindDrop runs before BindData because BuildSQL reads the selector and drop-down
				// values that BindDrop sets up.
				BindDrop();
				BindData();
			}
		}

		private void BindDrop()
		{
			// Both selectors point at xj, the table the main query reads, before SeachSelIni binds
			// their fields and applies saved cookie values.
			SeachSel1.TableName = "xj";
			SeachSel2.TableName = "xj";
			SeachSelIni();

			this.SearchYxZy1.BindDrop(true);
			SearchNj1.BindDrop(true);
		}

		// 转义SQL字符串常量中的单引号
		private static string SqlText(string value)
		{
			// Doubles each single quote so the value can sit inside a '...' literal, e.g. O'Neil
			// becomes O''Neil; null gives an empty string.
			return value == null ? "" : value.Replace("'","''");
		}

		public string BuildSQL()
		{
			// Saving here means every bind, page change, sort or print stores the current selector
			// state, and SeachSelIni reads it back on the next first load.
			SaveSelCookie();

			// The subselects turn yxsh and pylbm into display names, right(byzh,10) keeps the last
			// ten characters, and qm and rq are always empty strings.
			string strSql="select xh,xm,yxmc=(select xsmc from py_xs where xsbh=xj.yxsh),convert(varchar(10),bysj,120) as bysj,right(byzh,10) byzh,pylb=(select lqlb from dm_lqlb where lqlbm=xj.pylbm),'' as qm,'' as rq, ";
			// isNull makes a null byzh count as empty, so only rows with a real byzh value appear.
			strSql+="ygzdw from xj where isNull(byzh,'')<>'' and (xsfl='11' or xsfl='13') ";

			// An empty filter adds nothing; a non-empty one adds an AND equality with its value
			// quote-escaped.
			if(this.SearchYxZy1.yxValue!="")
				strSql+=" and yxsh='"+SqlText(this.SearchYxZy1.yxValue)+"'";
			if(this.SearchYxZy1.zyValue!="")
				strSql+=" and zydm='"+SqlText(this.SearchYxZy1.zyValue)+"'";
			if(SearchNj1.njValue!="")
				strSql+=" and nj='"+SqlText(SearchNj1.njValue)+"'";

			// The selector fragments are appended verbatim after the fixed filters, with no
			// escaping at this point.
			strSql+=SeachSel1.QuerySql;
			strSql+=SeachSel2.QuerySql;

			// This is the default order; a sort chosen in the grid is applied later on the
			// DataView, not in SQL.
			return strSql+" order by yxmc,xh";
		}

		private void BindData()
		{
			DataView mydataview = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,this.BuildSQL()).Tables[0].DefaultView;

			// The count covers every matching row, not just the current page.
			lblNum.Text="(共:"+mydataview.Table.Rows.Count.ToString()+"人)";
			
			pager.PageSize = 10;
			pager.RecordCount = mydataview.Count;
			// Session holds a 1-based page number and defaults to 1 when unset.
			pager.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["xlbsbysmdpage"],"1").ToString());  
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount+"</b></font>";
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount+"</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex+"</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize+"</b></font>条记录";

			// The same 1-based session value is shifted to the grid's 0-based index, so session 3
			// gives grid page 2.
			dgData.CurrentPageIndex = int.Parse(ts.IsNull(this.Session["xlbsbysmdpage"],"1").ToString())-1;
			// An empty sort string leaves the rows in the SQL order.
			mydataview.Sort = ts.IsNull(this.Session["xlbsbyssort"],"").ToString();	
			dgData.DataSource = mydataview;
			try
			{
				dgData.DataBind();	
			}
			catch
			{
				// DataBind throws when the stored page is past the end, e.g. after a narrower
				// query; the retry shows the last page instead, so session 5 with only 2 pages
				// binds index 1.
				dgData.CurrentPageIndex = (dgData.PageCount-1);
				dgData.DataBind();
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
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged+= new DataGridPageChangedEventHandler(dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.pager.PageChanged += new PageChangedEventHandler(pager_PageChanged);
			this.cmdQuery.ServerClick += new ImageClickEventHandler(cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{			
			// Rebuilds the query from the current control values, which also re-saves the selector
			// cookies.
			BindData();
		}

		private void SeachSelIni()
		{
			SeachSel1.BindField(false);
			SeachSel2.BindField(false);

			// The cookie exists only after BuildSQL ran in an earlier request; without it the
			// selector keeps its BindField defaults, and with it int.Parse needs the integer
			// strings SaveSelCookie writes.
			HttpCookie cookie = this.Request.Cookies["SeachSel1"];
			if (cookie != null)
			{
				SeachSel1.Field=cookie.Values["field"];
				SeachSel1.CodeIndex=int.Parse(cookie.Values["codeindex"]);
				SeachSel1.ValueIndex=int.Parse(cookie.Values["valueindex"]);
				SeachSel1.ValueText=cookie.Values["valuetext"];
				SeachSel1.ValueFDate=cookie.Values["valuefdate"];
				SeachSel1.ValueTDate=cookie.Values["valuetdate"];
			}

			cookie=this.Request.Cookies["SeachSel2"];
			if (cookie != null)
			{
				SeachSel2.Field=cookie.Values["field"];
				SeachSel2.CodeIndex=int.Parse(cookie.Values["codeindex"]);
				SeachSel2.ValueIndex=int.Parse(cookie.Values["valueindex"]);
				SeachSel2.ValueText=cookie.Values["valuetext"];
				SeachSel2.ValueFDate=cookie.Values["valuefdate"];
				SeachSel2.ValueTDate=cookie.Values["valuetdate"];
			}
		}

		private void SaveSelCookie()
		{
			// Each selector gets one multi-value cookie with the six keys SeachSelIni reads; no
			// expiry is set, so it lasts for the browser session.
			HttpCookie cookie=new HttpCookie("SeachSel1");
			cookie.Values.Add("field",SeachSel1.Field);
			cookie.Values.Add("codeindex",SeachSel1.CodeIndex.ToString());
			cookie.Values.Add("valueindex",SeachSel1.ValueIndex.ToString());
			cookie.Values.Add("valuetext",SeachSel1.ValueText);
			cookie.Values.Add("valuefdate",SeachSel1.ValueFDate);
			cookie.Values.Add("valuetdate",SeachSel1.ValueTDate);
			this.Response.AppendCookie(cookie);

			cookie=new HttpCookie("SeachSel2");
			cookie.Values.Add("field",SeachSel2.Field);
			cookie.Values.Add("codeindex",SeachSel2.CodeIndex.ToString());
			cookie.Values.Add("valueindex",SeachSel2.ValueIndex.ToString());
			cookie.Values.Add("valuetext",SeachSel2.ValueText);
			cookie.Values.Add("valuefdate",SeachSel2.ValueFDate);
			cookie.Values.Add("valuetdate",SeachSel2.ValueTDate);
			this.Response.AppendCookie(cookie);
		}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// The script reloads the page by its path without the query string, so the new request
			// is not a postback: BindDrop and BindData run again with cookie-restored filters and
			// the session page.
			this.Response.Write("<script>location.href='"+Request.CurrentExecutionFilePath+"'</script>");
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Grid indices are 0-based, so one is added to store the 1-based number BindData
			// expects.
			Session["xlbsbysmdpage"]=e.NewPageIndex+1;
			BindData();
		}
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clicking the same column twice switches to descending (xh, then xh desc); a third
			// click finds xh desc, which isn't equal to xh, so the sort goes back to ascending.
			if(ts.IsNull(this.Session["xlbsbyssort"],"").ToString()==e.SortExpression)
				this.Session["xlbsbyssort"]=e.SortExpression+" desc";
			else
				this.Session["xlbsbyssort"]=e.SortExpression;

			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have ItemIndex -1, so only data rows get the hover
			// highlight.
			if (e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
			}
		}

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			QueryDefBean mydefbean = new QueryDefBean();
			ArrayList aryrs =new ArrayList();
			ArrayList aryqueryitem =new ArrayList();

			// Reruns BuildSQL for the full, unpaged result, which also re-saves the selector
			// cookies.
			DataTable mydata=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,this.BuildSQL()).Tables[0];

			aryrs.Add(mydata);

			// Widths are matched to grid columns by position, so the grid can have at most eight
			// columns.
			int[] width=new int[8]{10,10,20,20,10,15,15,20};
			for(int i=0;i<dgData.Columns.Count;i++)
			{
				QueryDataItemBean mycol = new QueryDataItemBean();
				// Every grid column is cast to BoundColumn, and its DataField must name a column
				// in the query result.
				BoundColumn bc=(BoundColumn)dgData.Columns[i];

				// Integer, double and decimal columns all get one data type code, and every other
				// type gets the other code.
				switch (mydata.Columns[bc.DataField.ToString()].DataType.ToString())
				{
					case "System.Int16":
						mycol.setDataType(2);
						break;
					case "System.Int32":
						mycol.setDataType(2);
						break;
					case "System.Int64":
						mycol.setDataType(2);
						break;
					case "System.Double":
						mycol.setDataType(2);
						break;
					case "System.Decimal":
						mycol.setDataType(2);
						break;
					default:
						mycol.setDataType(12);
						break;
				}

				mycol.setItemID(0);
				mycol.setItemName(bc.DataField);
				mycol.setLabel(bc.HeaderText);
				mycol.setDisplayWidth(width[i]);
				mycol.setDisplayMask("");
				// A column bound to GPICKLIST stays in the definition but is hidden.
				if(bc.DataField.Equals("GPICKLIST"))
					mycol.setVisible(false);
				else
					mycol.setVisible(true);
				aryqueryitem.Add(mycol);
			}

			mydefbean.setDataItems(aryqueryitem);
			mydefbean.setResultSets(aryrs);
			QueryModule theModule = new QueryModule();
			// The bean returned by dataToArray is the one used from here on.
			mydefbean = theModule.dataToArray(mydefbean);

			mydefbean.setQueryName("学历博士毕业生名单");
			mydefbean.setQueryType(1);
			mydefbean.setPrintPara("1,45,true");
			mydefbean.setHeaderCenterText("");
			mydefbean.setFooterLeftText("");
			mydefbean.setFooterCenterText("共&S页 第&P页 打印日期:&D");	
			mydefbean.setFooterRightText("");
			mydefbean.setColNumber(0);
			mydefbean.setPageSize(0);
			mydefbean.setBeginText("");
			mydefbean.setEndText("");
			mydefbean.setReportType(0);
			mydefbean.setGroupItems("");
			mydefbean.setRowItems("");
			mydefbean.setColItems("");
			mydefbean.setTempUrl("");
			mydefbean.setTitle("学历博士毕业生名单");
			// The reportID in the URL opened below is this same session key.
			Session["wjxstjReport"]=mydefbean;
			this.Page.RegisterStartupScript("1","<script language=javascript>window.open('"+UrlBase+"/NsoftReport/doPrint.aspx?reportID=wjxstjReport')</script>");			
		}

		private void pager_PageChanged(object src, PageChangedEventArgs e)
		{
			// AspNetPager's index is already 1-based, so it is stored as is, unlike the grid
			// handler, which adds one.
			Session["xlbsbysmdpage"]=e.NewPageIndex;
			BindData();
		}
	}
}
