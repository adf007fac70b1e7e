/*
 * Lists students that have a byzh value and an xsfl of 10 or 12, filtered by school and major,
 * grade and two SeachSel conditions, and can send the same list to the report printer. The
 * SeachSel settings round-trip through the SeachSel1 and SeachSel2 cookies: SeachSelIni reads them
 * on first load and BuildSQL writes them on every query. The AspNetPager and the DataGrid share
 * the 1-based Session["xlssbysmdpage"] value, and sorting uses Session["xlssbyssort"].
 * cmdAdd_Click turns the query result and the grid columns into a report definition kept in
 * Session["wjxstjReport"].
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using BelbedorReport;
using Belbedor.Common;

using Wuqi.Webdiyer;

namespace Gmis.Graduation
{
	public class GraduateListReportPage : Belbedor.Common.PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected SeachSel SeachSel1;
		protected SeachSel SeachSel2;
		protected SearchYxZy SearchYxZy1;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected SearchNj SearchNj1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!IsPostBack)
			{
				BindDrop();
				BindData();
			}

		}	

		#region ---------------查询相关-------------------------

		#region  查询相关功能
		private void BindDrop()
		{
            // Both search controls get their table name before SeachSelIni binds their fields.
            SeachSel1.TableName = "xj";
            SeachSel2.TableName = "xj";
            SeachSelIni();
			this.SearchYxZy1.BindDrop(true);
			SearchNj1.BindDrop(true);
		}

		private static string SqlText(string value)
		{
			return value == null ? "" : value.Replace("'", "''");
		}

		public string BuildSQL()
		{

            // Writing the cookies here means every query, including the report export, saves the
            // current conditions for the next first load.
            SaveSelCookie();
			
			// right(byzh,10) keeps the last ten characters, qm and rq are always empty columns,
			// and yxmc and pylb are looked up by subquery.
			string strsql="select xh,xm,yxmc=(select xsmc from py_xs where xsbh=xj.yxsh),right(byzh,10) byzh,ygzdw,pylb=(select lqlb from dm_lqlb where lqlbm=xj.pylbm),'' as qm,'' as rq, ";
			strsql=strsql+"convert(varchar(10),bysj,120) as bysj from xj ";
			strsql=strsql+"where isNull(byzh,'')<>'' and (xsfl='10' or xsfl='12') ";
			if (SearchYxZy1.yxValue!="")
			{
				strsql=strsql+" and yxsh='"+SqlText(SearchYxZy1.yxValue)+"'";
			}
			if (SearchYxZy1.zyValue!="")
			{
				strsql=strsql+" and zydm='"+SqlText(SearchYxZy1.zyValue)+"'";
			}
			if (SearchNj1.njValue!="")
			{
				strsql=strsql+" and nj='"+SqlText(SearchNj1.njValue)+"'";
			}
			// Each QuerySql is appended as is after the where clause, so it must be empty or begin
			// with its own conjunction; the fixed order by applies until a session sort re-sorts
			// the view.
			strsql=strsql+SeachSel1.QuerySql+SeachSel2.QuerySql;
			
			return strsql+" order by yxmc,xh";
		}

		private void BindData()
		{
			DataTable dt;
			DataView myDataView;
			dt = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, BuildSQL()).Tables[0];

			myDataView = dt.DefaultView;
			lblNum.Text="(共:" + myDataView.Table.Rows.Count.ToString() + "人)";
			pager.PageSize = 10;
			
			// The pager derives its page count from RecordCount and PageSize, e.g. 25 rows at 10
			// per page give 3 pages.
			pager.RecordCount = myDataView.Count;
			
			pager.CurrentPageIndex = int.Parse(PageBase.ts.IsNull(Session["xlssbysmdpage"], "1").ToString());
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString() +"</b></font>";
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString() +"</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString() +"</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";
			
			// The session holds a 1-based page: a stored 3 makes the pager show page 3 and sets
			// the grid index to 2, and a missing value means page 1 and grid index 0.
			dgData.CurrentPageIndex = int.Parse(PageBase.ts.IsNull(Session["xlssbysmdpage"], "1").ToString())  -1;
			
			myDataView.Sort=PageBase.ts.IsNull(Session["xlssbyssort"],"").ToString();
			dgData.DataSource = myDataView;

			// If the grid index is past the last page, DataBind throws and the catch retries on
			// the last page.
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
		#endregion


		#endregion

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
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
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(pager_PageChanged);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region -------其他事件----------

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}
		private void SeachSelIni(){
			SeachSel1.BindField(false);
			SeachSel2.BindField(false);
			HttpCookie co;
			co=Request.Cookies["SeachSel1"];
			if(co!=null) {
				SeachSel1.Field=co.Values["field"];
				// int.Parse throws if the cookie lacks codeindex or valueindex; SaveSelCookie
				// always writes all six values.
				SeachSel1.CodeIndex=int.Parse(co.Values["codeindex"]);
				SeachSel1.ValueIndex=int.Parse(co.Values["valueindex"]);
				SeachSel1.ValueText=co.Values["valuetext"];
				SeachSel1.ValueFDate=co.Values["valuefdate"];
				SeachSel1.ValueTDate=co.Values["valuetdate"];
			}
			co=Request.Cookies["SeachSel2"];
			if(co!=null) {
				SeachSel2.Field=co.Values["field"];
				SeachSel2.CodeIndex=int.Parse(co.Values["codeindex"]);
				SeachSel2.ValueIndex=int.Parse(co.Values["valueindex"]);
				SeachSel2.ValueText=co.Values["valuetext"];
				SeachSel2.ValueFDate=co.Values["valuefdate"];
				SeachSel2.ValueTDate=co.Values["valuetdate"];
			}
		}
		private void SaveSelCookie(){
			HttpCookie co;
			co=new HttpCookie("SeachSel1");
			co.Values.Add("field",SeachSel1.Field);								
			co.Values.Add("codeindex",SeachSel1.CodeIndex.ToString());								
			co.Values.Add("valueindex",SeachSel1.ValueIndex.ToString());								
			co.Values.Add("valuetext",SeachSel1.ValueText);								
			co.Values.Add("valuefdate",SeachSel1.ValueFDate);								
			co.Values.Add("valuetdate",SeachSel1.ValueTDate);								
			Response.AppendCookie(co);												
			co=new HttpCookie("SeachSel2");
			co.Values.Add("field",SeachSel2.Field);								
			co.Values.Add("codeindex",SeachSel2.CodeIndex.ToString());								
			co.Values.Add("valueindex",SeachSel2.ValueIndex.ToString());								
			co.Values.Add("valuetext",SeachSel2.ValueText);								
			co.Values.Add("valuefdate",SeachSel2.ValueFDate);								
			co.Values.Add("valuetdate",SeachSel2.ValueTDate);								
			Response.AppendCookie(co);												
		}
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			Response.Write("<script>location.href='" + Request.CurrentExecutionFilePath + "'</script>");
		}
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The grid reports a 0-based index, so 1 is added to keep the session value 1-based;
			// pager_PageChanged stores the pager's index unchanged.
			Session["xlssbysmdpage"]=e.NewPageIndex + 1;
			BindData();
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Repeating the stored column adds " desc"; any other click, including a third on the
			// same column, sorts ascending.
			if (PageBase.ts.IsNull(Session["xlssbyssort"],"").ToString()==e.SortExpression)
			{
				Session["xlssbyssort"] = e.SortExpression + " desc";
			}
			else
			{
				Session["xlssbyssort"] = e.SortExpression;
			}
			
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex  >= 0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}
		#endregion


		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			QueryDefBean queryDef = new QueryDefBean();
			ArrayList rs = new ArrayList();
			ArrayList dataitem = new ArrayList();
			DataTable  dt2 = SqlData.ExecuteDataset(DbConfig.GetSetting(),
				CommandType.Text, BuildSQL()).Tables[0];
			// One width per grid column by position, so the grid must not have more than eight
			// columns.
			int[] iCols = new int[]{10,10,20,20,10,15,15,20};
				
			rs.Add(dt2);

			for (int i = 0; i < dgData.Columns.Count; i++)
			{
				QueryDataItemBean dataItem = new QueryDataItemBean();
				// Every grid column must be a BoundColumn whose DataField names a query column;
				// otherwise the cast throws, or the lookup on the next line returns null and
				// reading DataType throws.
				BoundColumn col = (BoundColumn) dgData.Columns[i];
				dataItem.setItemID(0);
				dataItem.setItemName(col.DataField);
				dataItem.setLabel(col.HeaderText);
				Type colType;
				colType=dt2.Columns[col.DataField.ToString()].DataType;					
				// Int16, Int32, Int64, Double and Decimal columns get data type 2, and all other
				// types get 12.
				switch (colType.ToString())
				{
					case "System.Int32" :
						dataItem.setDataType(Convert.ToInt64(2));
						break;
					case "System.Int16" :
						dataItem.setDataType(Convert.ToInt64(2));
						break;
					case "System.Int64" :
						dataItem.setDataType(Convert.ToInt64(2));
						break;
					case "System.Double" :
						dataItem.setDataType(Convert.ToInt64(2));
						break;
					case "System.Decimal" :
						dataItem.setDataType(Convert.ToInt64(2));
						break;
					default:
						dataItem.setDataType(Convert.ToInt64(12));
						break;
				}
				dataItem.setDisplayWidth(iCols[i]);
				dataItem.setDisplayMask("");
				// A column bound to GPICKLIST is still added but hidden.
				if(col.DataField.Equals("GPICKLIST")) dataItem.setVisible(false);
				else dataItem.setVisible(true);
				dataitem.Add(dataItem);
			}
			queryDef.setDataItems(dataitem);
			queryDef.setResultSets(rs);
			QueryModule queryModule = new QueryModule();
			// dataToArray returns the definition that the setters below then finish.
			queryDef = queryModule.dataToArray(queryDef);
			queryDef.setQueryName("学历硕士毕业生名单");
			queryDef.setQueryType(1);
			queryDef.setPrintPara("1,45,true");
			queryDef.setHeaderCenterText("");
			queryDef.setFooterLeftText("");
			queryDef.setFooterCenterText("共&S页 第&P页 打印日期:&D");
			queryDef.setFooterRightText("");
			queryDef.setColNumber(0);
			queryDef.setPageSize(0);
			queryDef.setBeginText("");
			queryDef.setEndText("");
			queryDef.setReportType(0);
			queryDef.setGroupItems("");
			queryDef.setRowItems("");
			queryDef.setColItems("");
			queryDef.setTempUrl("");
			queryDef.setTitle("学历硕士毕业生名单");
			// The reportID in the opened URL is the same string as this session key.
			this.Session["wjxstjReport"]=queryDef;
			this.RegisterStartupScript("1", "<script language=javascript>window.open('"+UrlBase+"/BelbedorReport/doPrint.aspx?reportID=wjxstjReport')</script>");
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			Session["xlssbysmdpage"] = e.NewPageIndex;
			BindData();
		}




	}
}
