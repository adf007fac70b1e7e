/*
 * Lists xj records that have a non-empty byzh and an xsfl starting with 3, and exports the list as
 * a report. The list is filtered by the yxValue, zyValue and njValue selections and by two
 * advanced-search controls. BuildSQL assembles the query and saves the advanced-search state to
 * cookies, which SeachSelIni restores on the next first load. The grid's page index and sort
 * expression live in Session, so every rebind through BindData restores them. The export builds a
 * report definition from the grid columns, stores it in Session and opens the print page under the
 * matching reportID.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Nsoft.Common;
using GmisData;

using NsoftReport; 

 
namespace Gmis.Graduation
{
	public class tdxlbysmd : PageBase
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
		protected SearchNj SearchNj1;
	
		#region Web 窗体设计器生成的代码

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack) 
			{
				// BindDrop must run first: it restores the advanced-search state that BuildSQL
				// reads inside BindData.
				BindDrop();
				BindData();  
			} 
		}

		//绑定下拉框
		private void BindDrop()
		{
			SeachSel1.TableName="xj";
			SeachSel2.TableName="xj";
			//初始化高级查询
			SeachSelIni();
			SearchYxZy1.BindDrop(true);
			SearchNj1.BindDrop(true);			
		}
		
		/// <summary>
		/// Each call also rewrites both cookies, so even an export stores the current
		/// advanced-search state. An empty selector value adds no condition, and the two QuerySql
		/// strings are appended as given.
		/// </summary>
		public string BuildSQL()
		{
			//保存高级查询项
			SaveSelCookie();
			string sql="select xj.xh as xh,xj.xm as xm,py_xs.xsmc as xsmc,py_zy.mc as zymc,xk_dsxx.dsxm,convert(varchar(10),xj.rxrq,120) as rxrq,";
			sql+="convert(varchar(10),xj.bysj,120) as bysj,xj.byzh as byzh "; 
			sql+="from xj  left join py_xs on xj.yxsh=py_xs.xsbh left join py_zy on xj.zydm=py_zy.zydm left join ";
			sql+="xk_dsxx on xj.dsbh=xk_dsxx.dsbh where isNull(xj.byzh,'')<>'' and xj.xsfl like '3%' ";
			if(SearchYxZy1.yxValue != "")
				sql += " and xj.yxsh='"+SearchYxZy1.yxValue.Replace("'","''")+"'";
			if(SearchYxZy1.zyValue != "")
				sql += " and xj.zydm='"+SearchYxZy1.zyValue.Replace("'","''")+"'";
			if(SearchNj1.njValue != "")
				sql += " and xj.nj='"+SearchNj1.njValue.Replace("'","''")+"'";
			//添加高级查询
			sql += SeachSel1.QuerySql + SeachSel2.QuerySql;
			return sql;
		}
		//绑定数据
		private void BindData() 
		{
			string sql=BuildSQL(); 
			DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sql).Tables[0].DefaultView;
			// The count covers all matching rows, not only the current page.
			lblNum.Text="(共:"+dv.Table.Rows.Count.ToString()+"人)";
			// Paging and sort state come from Session so they survive the rebinding done by every
			// event handler.
			dgData.CurrentPageIndex = int.Parse(ts.IsNull(Session["page"], "0").ToString());
			dv.Sort = ts.IsNull(Session["tdxlbyssort"], "").ToString();
			dgData.PageSize=int.Parse(PageBase.sPageSize);
			dgData.DataSource = dv;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// Suppose a narrower query leaves 30 rows at page size 20, so PageCount is 2 but
				// the stored index is 4. Binding throws, and the grid falls back to the last page,
				// index 1. Session keeps the old index.
				dgData.CurrentPageIndex = dgData.PageCount-1;
				dgData.DataBind();
			}
		}

		//高级查询初始化
		private void SeachSelIni()
		{
			//显示字段
			SeachSel1.BindField(false);
			SeachSel2.BindField(false);
			//初始化
			HttpCookie cookie = Request.Cookies["SeachSel1"];
			// int.Parse throws if a cookie exists but lacks a numeric codeindex or valueindex.
			if(cookie != null)
			{
				SeachSel1.Field = cookie.Values["field"];
				SeachSel1.CodeIndex = int.Parse(cookie.Values["codeindex"]);
				SeachSel1.ValueIndex = int.Parse(cookie.Values["valueindex"]);
				SeachSel1.ValueText = cookie.Values["valuetext"];
				SeachSel1.ValueFDate = cookie.Values["valuefdate"];
				SeachSel1.ValueTDate = cookie.Values["valuetdate"];
			}
			cookie = Request.Cookies["SeachSel2"];
			if(cookie != null)
			{
				SeachSel2.Field = cookie.Values["field"];
				SeachSel2.CodeIndex = int.Parse(cookie.Values["codeindex"]);
				SeachSel2.ValueIndex = int.Parse(cookie.Values["valueindex"]);
				SeachSel2.ValueText = cookie.Values["valuetext"];
				SeachSel2.ValueFDate = cookie.Values["valuefdate"];
				SeachSel2.ValueTDate = cookie.Values["valuetdate"];
			}
		}

		//保存高级查询到cookie中
		private void SaveSelCookie()
		{
			// No expiry is set, so the browser keeps these cookies only for its current session.
			HttpCookie cookie = new HttpCookie("SeachSel1");
			cookie.Values.Add("field", SeachSel1.Field);
			cookie.Values.Add("codeindex", SeachSel1.CodeIndex.ToString());
			cookie.Values.Add("valueindex", SeachSel1.ValueIndex.ToString());
			cookie.Values.Add("valuetext", SeachSel1.ValueText);
			cookie.Values.Add("valuefdate", SeachSel1.ValueFDate);
			cookie.Values.Add("valuetdate", SeachSel1.ValueTDate);
			Response.AppendCookie(cookie);
			cookie = new HttpCookie("SeachSel2");
			cookie.Values.Add("field", SeachSel2.Field);
			cookie.Values.Add("codeindex", SeachSel2.CodeIndex.ToString());
			cookie.Values.Add("valueindex", SeachSel2.ValueIndex.ToString());
			cookie.Values.Add("valuetext", SeachSel2.ValueText);
			cookie.Values.Add("valuefdate", SeachSel2.ValueFDate);
			cookie.Values.Add("valuetdate", SeachSel2.ValueTDate);
			Response.AppendCookie(cookie);
		}
		protected override void OnInit(EventArgs e)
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
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	
		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}
				
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// Reloading by script issues a fresh GET, so the selectors start over, while paging
			// and sort stay in Session and the advanced search comes back from its cookies.
			Response.Write("<script>location.href='"+Request.CurrentExecutionFilePath+"'</script>");
		}
		
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Storing the new index before rebinding is what moves the grid, since BindData reads
			// the page from Session.
			Session["page"] = e.NewPageIndex;
			BindData();
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clicking a column toggles direction: col, then col desc. A third click compares col
			// desc with col, finds them different and returns to ascending.
			if(ts.IsNull(Session["tdxlbyssort"], "").ToString() == e.SortExpression)
				Session["tdxlbyssort"] = e.SortExpression + " desc";
			else
				Session["tdxlbyssort"] = e.SortExpression;
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have negative indexes, so only data rows get the
			// hover colours.
			if(e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}
		
		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			QueryDefBean queryDef = new QueryDefBean();
			ArrayList reSets = new ArrayList();
			ArrayList queryitems = new ArrayList();	
			QueryDataItemBean tempItem=null;
			BoundColumn tmpColumn=null;
			
			// The export reruns BuildSQL, so it covers every matching row, not just the page
			// shown.
			DataTable tmptable = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,this.BuildSQL()).Tables[0];
			reSets.Add(tmptable);
			// Widths are matched to grid columns by position, so the grid must have at most eight
			// columns or the lookup below throws IndexOutOfRangeException.
			int[] tmpwidth = new int[]{10,10,20,20,10,15,15,20};
			
			for(int j=0;j<this.dgData.Columns.Count;j++)
			{
				tempItem = new QueryDataItemBean();
				// Every grid column must be a BoundColumn whose DataField names a column of the
				// query result; otherwise the cast or the type lookup throws.
				tmpColumn=(BoundColumn)this.dgData.Columns[j];			

				tempItem.setItemID(0);
				tempItem.setItemName(tmpColumn.DataField );
				tempItem.setLabel(tmpColumn.HeaderText);
				// The five numeric types share one data-type code, and every other type gets the
				// other code.
				switch(tmptable.Columns[tmpColumn.DataField.ToString()].DataType.ToString()) 
				{
					case("System.Int16"):
						tempItem.setDataType(2);
						break;
					case("System.Int32"):
						tempItem.setDataType(2);
						break;
					case("System.Int64"):
						tempItem.setDataType(2);
						break;
					case("System.Double"):
						tempItem.setDataType(2);
						break;
					case("System.Decimal"):
						tempItem.setDataType(2);
						break;
					default:
						tempItem.setDataType(12);
						break;
				}
				tempItem.setDisplayWidth(tmpwidth[j]); 
				tempItem.setDisplayMask(""); 
				// A column bound to GPICKLIST is exported hidden; the others are visible.
				if(tmpColumn.DataField.Equals("GPICKLIST"))
					tempItem.setVisible(false);
				else
					tempItem.setVisible(true);
				queryitems.Add(tempItem); 
			}
			queryDef.setDataItems(queryitems);

			queryDef.setResultSets (reSets);
					
			QueryModule xGrid = new QueryModule();
				
			queryDef = xGrid.dataToArray(queryDef);

				queryDef.setQueryName("同等学力毕业生名单");
				queryDef.setQueryType(1); //横向表格
				queryDef.setPrintPara("1,45,true");
				queryDef.setHeaderCenterText("" );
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
				queryDef.setTitle("同等学力毕业生名单");

				// The session key must equal the reportID in the URL opened below.
				Session["wjxstjReport"] = queryDef;
				//将页面输出到客户端
				Page.RegisterStartupScript("1","<script language=javascript>window.open('"+PageBase.UrlBase+"/NsoftReport/doPrint.aspx?reportID=wjxstjReport')</script>");
						
		}
		
	}
}
