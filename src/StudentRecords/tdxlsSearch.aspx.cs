/*
 * Shows a paged, sortable grid of rows from table xj, narrowed by the SearchYxZy1 selector and
 * four SeachSel selectors. On the first request the selectors are bound and the grid is filled.
 * After that, every action (refresh, query, grid paging, pager paging, sorting) ends in BindData.
 * BindData runs the SQL from BuildSQL and applies the page number and sort order kept in the
 * session keys tdxlsearchpage and tdxlsearchsort. The page number is stored counting from 1, and
 * the query button clears both keys, so a new search starts on page one in database order.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;   
using System.Data.SqlClient;
using Nsoft.Common;

namespace Gmis.StudentRecords
{
	/// <summary>
	/// tdxlsSearch 的摘要说明。
	/// </summary>
	public class tdxlsSearch : PageBase
	{
		//变量定义区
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

		//页面操作区
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!Page.IsPostBack)               //在页面初始化时执行
			{
				
				// Runs only on the first request; on postbacks each event handler calls BindData
				// itself.
				BindDrop();         //绑定下拉列表
				BindData();         //绑定数据
			}
		}
	  
		private void BindDrop()
		{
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

		private void BindData()           //数据网格显示处理函数
        {      
			DataView mydataview;
			DataSet ds = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,this.BuildSQL());
			mydataview = ds.Tables[0].DefaultView;
			lblNum.Text = "(共:"+mydataview.Table.Rows.Count.ToString()+"人)";
			
			
			pager.PageSize = 14;
			pager.RecordCount = mydataview.Count;
			// The session page counts from 1 and defaults to 1 when nothing is stored; a stored 3
			// gives pager page 3 here and grid index 2 below.
			pager.CurrentPageIndex = int.Parse(ts.IsNull(this.Session["tdxlsearchpage"],"1").ToString());
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount+"</b></font>";
			pager.CustomInfoText=pager.CustomInfoText+" 总页数：<font color='blue'><b>"+pager.PageCount+"</b></font>";
			pager.CustomInfoText=pager.CustomInfoText+" 当前页：<font color='red'><b>"+pager.CurrentPageIndex+"</b></font>";
			pager.CustomInfoText=pager.CustomInfoText+" 每页：<font color='blue'><b>"+pager.PageSize+"</b></font>条记录";

			// The DataGrid counts pages from 0, hence the minus one.
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["tdxlsearchpage"],"1").ToString())-1;
			// An empty sort string leaves rows in the order the query returned them.
			mydataview.Sort=ts.IsNull(Session["tdxlsearchsort"],"").ToString();
			dgData.PageSize =14;
			dgData.DataSource = mydataview;
			try
			{    
				dgData.DataBind();
			}
			catch
			{
				// Reached when binding throws, for instance when the stored page lies past the end
				// after a narrower search (page 5 stored, only 2 pages now); the grid then shows
				// its last page instead.
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
		}
		
		public string BuildSQL()              //创建用于检索数据的SQL语句的函数
		{
			//创建grid刷新数据的SQL语句
			
			string mySQL="";
			// The name column becomes an HTML link to the view page for xh; &, < and > in the name
			// are turned into entities, and each doubled quote inside the SQL literal yields one
			// quote in the markup.
			mySQL = " select xh,xb,'<a href=# onclick=javascript:window.open(''"+UrlBase+"/StudentRecords/tdxlsjbxx.aspx?xh='+xh+'&Action=view'','''','''') >'+replace(replace(replace(xm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>' xm, ";
            // Style 111 renders dates as yyyy/mm/dd; dsxm is a link built the same way from the
            // xk_dsxx row whose dsbh matches.
            mySQL += " rxrq=convert(varchar,rxrq,111),csrq=convert(varchar,csrq,111),xslb,xslbmc=(select xslb from dm_xslb where xslbm=xj.xslb),sfzh,jg,dsbh,dsxm=(select '<a href=# onclick=javascript:window.open(''" + UrlBase + "/xkjsb/ssdsjbxx/ssdsjbxx.aspx?id='+dsbh+'&Action=view'','''',''scrollbars=yes,toolbar=no,resizable=yes,status=yes'') >'+replace(replace(replace(dsxm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>' from xk_dsxx where dsbh=xj.dsbh), ";
			mySQL+=" yxmc=(select xsmc from py_xs where py_xs.xsbh=xj.yxsh),zymc=(select mc from py_zy where zydm =xj.zydm) ";
			mySQL+=" from xj";

			// Fixed filter: xsfl must start with '3' and status must equal '1'.
			mySQL+=" where left(xsfl,1)='3' and status='1'";
			// An empty selector value adds no condition; a set value is quoted through EscapeSql.
			if (SearchYxZy1.yxValue!="") mySQL=mySQL+" and xj.yxsh='"+EscapeSql(SearchYxZy1.yxValue)+"'";
			if (SearchYxZy1.zyValue!="") mySQL=mySQL+" and xj.zydm='"+EscapeSql(SearchYxZy1.zyValue)+"'";
			// Each selector's QuerySql fragment is appended unchanged, in the order 3, 4, 1, 2.
			mySQL=mySQL+SeachSel3.QuerySql;
			mySQL=mySQL+SeachSel4.QuerySql;
			mySQL=mySQL+SeachSel1.QuerySql;
			mySQL=mySQL+SeachSel2.QuerySql;

			return mySQL;
		}

		private static string EscapeSql(string value)
		{
			// Doubles every single quote so the value stays one SQL string literal, e.g. a'b
			// becomes a''b; null is passed through.
			return value==null ? null : value.Replace("'","''");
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

		//页面事件响应区
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData(); 
		}
		
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The grid's index counts from 0, so adding 1 keeps the session value on the same
			// scale the pager uses.
			this.Session["tdxlsearchpage"]=e.NewPageIndex+1;
			BindData();  
		}

		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			// Header, footer and pager items have an index of -1, so only data rows get the hover
			// colours.
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");//当鼠标停留时更改背景色   
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");//当鼠标移开时还原背景色   
			}
		}

		private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
		{
			// Clicking the same column twice switches to descending: "xh" then "xh desc"; a third
			// click no longer matches and gives "xh" again.
			if(ts.IsNull(this.Session["tdxlsearchsort"],"").ToString()==e.SortExpression)
				this.Session["tdxlsearchsort"]=e.SortExpression+" desc";
			else
				this.Session["tdxlsearchsort"]=e.SortExpression;
                        
			BindData();  
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Clearing both keys makes BindData fall back to page 1 and no sort.
			this.Session["tdxlsearchsort"]=null;
			this.Session["tdxlsearchpage"]=null;
			BindData();
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e) 
		{
			// The pager numbers pages from 1, so its index is stored unchanged.
			this.Session["tdxlsearchpage"] = e.NewPageIndex;
			BindData();
		}

		
	}
}
