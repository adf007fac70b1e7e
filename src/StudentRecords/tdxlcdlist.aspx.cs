/*
 * Lists rows of xj whose status is '2' and whose xsfl begins with '3'. The rows can be filtered by
 * the SearchYxZy1 control and the four SeachSel controls, and are shown 14 to a page in a DataGrid
 * alongside an AspNetPager. The current page and the sort expression are kept in Session under
 * tdxlscdlistpage and tdxlscdlistsort, so they survive postbacks. Every handler first updates
 * those keys and then calls BindData, which runs the whole query again. The query button clears
 * both keys.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Wuqi.Webdiyer;
using GmisData;
using Nsoft.Common;

namespace Gmis.StudentRecords
{
	/// <summary>
	/// tdxlcdlist 的摘要说明。
	/// </summary>
	public class tdxlcdlist : PageBase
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
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!this.IsPostBack)
			{
				BindDrop();
				BindData();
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
			SearchYxZy1.BindDrop(true);
		}

		private void BindData()
		{
			#region 分页
			DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL()).Tables[0].DefaultView;
			// The count covers all matching rows, not just the current page.
			lblNum.Text="(共:"+dv.Table.Rows.Count.ToString()+"人)";
			pager.PageSize=14;
			pager.RecordCount=dv.Count;
			// The session page is 1-based and defaults to 1, so the grid index is that value minus
			// one: stored page 3 gives dgData index 2.
			pager.CurrentPageIndex=Int32.Parse(ts.IsNull(Session["tdxlscdlistpage"],"1").ToString());
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount+"</b></font> 总页数：<font color='blue'><b>"+pager.PageCount+"</b></font> 当前页：<font color='red'><b>"+pager.CurrentPageIndex+"</b></font> 每页：<font color='blue'><b>"+pager.PageSize+"</b></font>条记录";


			dgData.CurrentPageIndex = Int32.Parse(ts.IsNull(Session["tdxlscdlistpage"],"1").ToString())-1;
			dv.Sort = ts.IsNull(Session["tdxlscdlistsort"],"").ToString();
			dgData.PageSize=14;
			dgData.DataSource=dv;
			// If the stored page is past the end, for example page 4 after a new filter leaves 20
			// rows (2 pages), the grid throws on binding. The catch then shows the last page,
			// index 1.
			try{
				dgData.DataBind();
			}catch{
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
			#endregion
		}
		
		/// <summary>
		/// Builds the list query. The xm and dsxm columns are returned as anchors that open detail
		/// pages under UrlBase, with &amp;, &lt; and &gt; escaped by nested replace calls. Quotes
		/// inside the JavaScript are doubled to fit in SQL literals. zymc is matched on the first
		/// character of xsfl joined to zydm, so xsfl "3…" with zydm "0801" looks up id "30801".
		/// </summary>
		public string BuildSQL()
		{
			string sql="";
			sql=" select xh,xb,"+
				"'<a href=# onclick=javascript:window.open(''"+UrlBase+"/StudentRecords/tdxlsjbxx.aspx?xh='+xh+'&Action=view'','''','''') >'+replace(replace(replace(xm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>' xm, " +
				" rxrq=convert(varchar,rxrq,111),"+
				"csrq=convert(varchar,csrq,111),"+
				"xslb,xslbmc=(select xslb from dm_xslb where xslbm=xj.xslb),"+
				"sfzh,jg,"+
				"dsbh,dsxm=(select '<a href=# onclick=javascript:window.open(''"+UrlBase+"/xkjsb/ssdsjbxx/ssdsjbxx.aspx?id='+dsbh+'&Action=view'','''',''scrollbars=yes,toolbar=no,resizable=yes,status=yes'') >'+replace(replace(replace(dsxm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>' from xk_dsxx where dsbh=xj.dsbh), ";
			sql+=" yxmc=(select xsmc from py_xs where py_xs.xsbh=xj.yxsh),zymc=(select zymc from v_zy where id =left(xj.xsfl,1)+xj.zydm) ";
			sql+=" from xj";
			
			sql+=" where status='2' and left(xsfl,1)='3'";
				
			if(SearchYxZy1.yxValue!="")
				sql+=" and xj.yxsh='"+SearchYxZy1.yxValue.Replace("'","''")+"'";
			if(SearchYxZy1.zyValue!="")
				sql+=" and xj.zydm='"+SearchYxZy1.zyValue.Replace("'","''")+"'";
			

			// The fragments are appended with no separator, so each QuerySql must carry its own
			// leading space and connector.
			sql+=SeachSel3.QuerySql+SeachSel4.QuerySql+SeachSel1.QuerySql+SeachSel2.QuerySql;

			return sql;
		}

	
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The grid's page index is 0-based, so one is added to match the 1-based session
			// value.
			Session["tdxlscdlistpage"]=e.NewPageIndex+1;
			BindData();
		}
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager rows have ItemIndex -1, so only data rows get the hover
			// colours.
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clicking the same column twice turns "col" into "col desc". A third click compares
			// "col desc" with "col", finds them different and sorts ascending again.
			if(ts.IsNull(Session["tdxlscdlistsort"],"").ToString()==e.SortExpression) Session["tdxlscdlistsort"]=e.SortExpression+" desc";
			else Session["tdxlscdlistsort"]=e.SortExpression;

			BindData();
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Clearing both keys makes a new query start on page 1 with no sort.
			Session["tdxlscdlistsort"]=null;
			Session["tdxlscdlistpage"]=null;
			BindData();
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// The pager's index is stored as is, since it already matches the 1-based session
			// value.
			Session["tdxlscdlistpage"]=e.NewPageIndex;
			BindData();
		}
	}
}
