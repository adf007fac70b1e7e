/*
 * Lists the rows of table xj that pass fixed status and category conditions plus the criteria
 * chosen in SearchYxZy1 and the four SeachSel controls, showing them in a sortable, paged DataGrid
 * alongside an AspNetPager. BuildSQL assembles the query and BindData runs it, fills the count
 * label and pager and binds the grid. The current page (one-based) and the sort expression live in
 * the Session keys zyxwssearchpage and zyxwssearchsort, so each event handler only updates those
 * keys and calls BindData again.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using ICSharpCode.SharpZipLib.Zip;
using System.Data.SqlClient;
using Nsoft.Common;
using GmisData;
using Wuqi.Webdiyer;

namespace Gmis.StudentRecords
{
	public class zyxwsSearch : Nsoft.Common.PageBase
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
    protected SearchYxZy1 SearchYxZy1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Binding happens only on the first request; postbacks rely on the event handlers to
			// rebind.
			if (!Page.IsPostBack)
			{
				BindDrop();
				BindData();
			}
		}
		private void BindDrop()
		{
			// TableName is set on every selector before any BindField call.
			SeachSel1.TableName="xj";
			SeachSel2.TableName="xj";
			SeachSel3.TableName="xj";
			SeachSel4.TableName="xj";
			SeachSel3.BindField(false);
			SeachSel4.BindField(false);
      SeachSel1.BindField(false);
			SeachSel2.BindField(false);
      this.SearchYxZy1.BindDrop(false);
		}

		private void BindData()
		{
			DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL()).Tables[0].DefaultView;
			lblNum.Text="(共:"+dv.Table.Rows.Count.ToString()+"人)";
			pager.PageSize=14; 
			//2、设置总记录数（页数越大，所需总记录数的间接查询越慢，若有总记录数，就必须设置，进而提高性能）
			pager.RecordCount=dv.Count;
			// A missing session value falls back to page 1.
			pager.CurrentPageIndex=int.Parse(ts.IsNull(Session["zyxwssearchpage"],"1").ToString());
			
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";
			
			// The session holds a one-based page, so one is subtracted for the grid's zero-based
			// index.
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["zyxwssearchpage"],"1").ToString())-1;
			dv.Sort =ts.IsNull(Session["zyxwssearchsort"],"").ToString();
			// The grid's page size comes from the inherited sPageSize, not from the 14 given to
			// the pager.
			dgData.PageSize=int.Parse(sPageSize);
			dgData.DataSource=dv;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// If the stored page lies past the end of a smaller result, for example page 5
				// when only 2 pages remain, the bind throws and is retried on the last page, index
				// 1.
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
		}

		private static string SqlQuote(string value)
		{
			// Doubles each single quote so the value stays inside a quoted SQL literal: O'Neil
			// becomes O''Neil; null passes through.
			return value==null ? null : value.Replace("'","''");
		}

		public string BuildSQL()
		{
			// The name is HTML-escaped in SQL with & replaced first, so A&B< becomes A&amp;B&lt;
			// without re-escaping the new entities.
			string s=" select xh,xb,'<a href=student_info1.aspx?studentid='+xh+'&Action=view target=_blank>'+replace(replace(replace(xm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>' xm,";
      // Style 111 formats dates as yyyy/mm/dd; the doubled quotes become single quotes in the
      // generated window.open call.
      s=s+" rxrq=convert(varchar,rxrq,111),csrq=convert(varchar,csrq,111),xslb,xslbmc=(select xslb from dm_xslb where xslbm=xj.xslb),sfzh,jg,dsbh,dsxm=(select '<a href=# onclick=javascript:window.open(''"+UrlBase+"/xkjsb/ssdsjbxx/ssdsjbxx.aspx?id='+dsbh+'&Action=view'','''',''scrollbars=yes,toolbar=no,resizable=yes,status=yes'') >'+replace(replace(replace(dsxm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>' from xk_dsxx where dsbh=xj.dsbh), ";
      s+=" yxmc=(select xsmc from py_xs where py_xs.xsbh=xj.yxsh),zymc=(select xwzymc from xk_sbxwzy where xk_sbxwzy.XWZYDM=xj.zydm) ";
			s+=" from xj";
			s+=" where (isnull(status,'1')='1' or status='')and left(xsfl,1)='2' and status='1'";

         string yxdm=this.SearchYxZy1.yxValue;
        string zydm=this.SearchYxZy1.zyValue;

        string strYxZy="";
        if(yxdm!="") strYxZy+=" and xj.yxsh='"+SqlQuote(yxdm)+"'";
        if(zydm!="") strYxZy+=" and xj.zydm='"+SqlQuote(zydm)+"'";

			// Fragments are appended unchanged after the WHERE conditions, in the order
			// SearchYxZy1, then SeachSel3, 4, 1, 2.
			string s1=strYxZy+this.SeachSel3.QuerySql+this.SeachSel4.QuerySql+this.SeachSel1.QuerySql+this.SeachSel2.QuerySql;
			s+=s1;
			return s;
		}
		#region Web 窗体设计器生成的代码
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
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.pager.PageChanged+=new Wuqi.Webdiyer.PageChangedEventHandler(pager_PageChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

    private void cmdRefresh_Click(object sender, System.EventArgs e)
    {
      BindData();
    }

    private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
    {
      // The grid reports a zero-based index, stored one-based.
      Session["zyxwssearchpage"]=e.NewPageIndex+1;
      BindData();
    }


    private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
    {
      // Header, footer and pager rows have a negative ItemIndex and get no hover colours.
      if (e.Item.ItemIndex>=0)
      {
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
        e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
      }
    }

    private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
    {
      // Clicking the same column twice toggles descending: xh, then xh desc, then xh again.
      if (ts.IsNull(Session["zyxwssearchsort"],"").ToString()==e.SortExpression)
        Session["zyxwssearchsort"]=e.SortExpression+" desc";
      else
        Session["zyxwssearchsort"]=e.SortExpression ;

      BindData();
    }

    private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
    {
			// A new query drops the sort but keeps the stored page.
			Session["zyxwssearchsort"]=null;
      BindData();
    }
		#region AspNetPager
		private void pager_PageChanged(object src,PageChangedEventArgs e)
		{
			// Stored as given, the same one-based value BindData reads.
			Session["zyxwssearchpage"]=e.NewPageIndex;
			BindData();
		}
		#endregion
	}
}
