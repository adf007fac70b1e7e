/*
 * Searches xj for students whose status is '2' or empty and whose xsfl starts with '1'. Results
 * are filtered by a faculty/major picker and by four generic field selectors, and shown in a
 * paged, sortable grid. BuildSQL saves the four selectors' state to cookies each time it runs, and
 * SeachSelIni reads those cookies back on the first request, so criteria persist across visits.
 * The sort expression sits in Session["xlssearchsort"] and the grid page in Session["page"];
 * BindData reads both on every rebind. Nothing is loaded on the first request; cmdQuery or
 * cmdRefresh fills the grid.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
namespace Gmis.StudentRecords
{
	public class xlscdsearch : Belbedor.Common.PageBase
	{

		#region Web 窗体设计器生成的代码

		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.DataGrid dgData;
        /// <summary>
        /// Four generic search selectors on table xj. Each one's QuerySql fragment is appended to
        /// the WHERE clause, and each one's state round-trips through a cookie of its own name.
        /// </summary>
        protected SeachSel SeachSel1;
        protected SeachSel SeachSel2;
        protected SeachSel SeachSel3;
        protected SeachSel SeachSel4;
        protected SearchYxZy SearchYxZy1;

	
		private void Page_Load(object sender, System.EventArgs e)
		{
		    // On postbacks the selectors keep their own posted state; only the first request loads
		    // them from cookies.
		    if(!this.Page.IsPostBack)
              BindDrop();
        }

        private void BindDrop()
        {
            SeachSel1.TableName="xj";
            SeachSel2.TableName="xj";
            SeachSel3.TableName="xj";
            SeachSel4.TableName="xj";
            // TableName is assigned to all four selectors before SeachSelIni calls BindField on
            // them.
            SeachSelIni();
            this.SearchYxZy1.BindDrop(true);
        }


		private void BindData()
		{
			string strSql=BuildSQL();
            DataView MyView=SqlData.ExecuteDataset(DbConfig.GetSetting(),System.Data.CommandType.Text,strSql).Tables[0].DefaultView;
            lblNum.Text="(共:"+MyView.Table.Rows.Count.ToString()+"人)";
            // The zero-based "page" index is shared with StudentRosterPrint, so a page number left
            // by that page can carry over here; the catch below handles one that is too large.
            this.dgData.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["page"],"0").ToString());
            MyView.Sort=ts.IsNull(this.Session["xlssearchsort"],"").ToString();
            // Page size comes from the shared PageBase.sPageSize string, and int.Parse throws if
            // it is not a whole number.
            this.dgData.PageSize=int.Parse(Belbedor.Common.PageBase.sPageSize);
			this.dgData.DataSource=MyView;		
            try
            {
			this.dgData.DataBind();
            }
            catch
            {
                // An out-of-range page index makes DataBind throw, so the grid falls back to its
                // last page and binds again.
                dgData.CurrentPageIndex=dgData.PageCount-1;
                this.dgData.DataBind();
            }
		}
		public string BuildSQL()//查询语句
		{
            // Saving happens inside BuildSQL, so every query, refresh, sort or page change
            // rewrites the four selector cookies with the current values.
            SaveSelCookie();
            string strWhere="";
            // xm is returned as an HTML link that opens the student info page for that xh. The
            // inner replace turns '&' into '&amp;' first, so the '&' characters added by the '<'
            // and '>' replacements are not escaped a second time. Doubled quotes inside the SQL
            // literal become the single quotes of the JavaScript call.
            string strSql=" select xh,xb,'<a href=# onclick=javascript:window.open(''"+Belbedor.Common.PageBase.UrlBase+"/xjgl/student_info1.aspx?studentid='+xh+'&Action=view'','''',''toolbar=yes,scrollbar=yes;status=yes,resizable=yes'') >'+replace(replace(replace(xm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>' xm, ";
			// dsxm is built the same way as a link to the ssdsjbxx page for dsbh; it is null when
			// xk_dsxx has no row for that dsbh.
			strSql=strSql+" rxrq=convert(varchar,rxrq,111),csrq=convert(varchar,csrq,111),xslb,xslbmc=(select xslb from dm_xslb where xslbm=xj.xslb),sfzh,jg,dsbh,dsxm=(select '<a href=# onclick=javascript:window.open(''"+Belbedor.Common.PageBase.UrlBase+"/xkjsb/ssdsjbxx/ssdsjbxx.aspx?id='+dsbh+'&Action=view'','''',''toolbar=yes,scrollbar=yes;status=yes,resizable=yes'') >'+replace(replace(replace(dsxm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>' from xk_dsxx where dsbh=xj.dsbh), ";
			// v_zy is matched on the first character of xsfl joined to zydm; with xsfl '1...' and
			// zydm 'X', the id looked up is '1X'.
			strSql+=" yxmc=(select xsmc from py_xs where py_xs.xsbh=xj.yxsh),zymc=(select zymc from v_zy where id =left(xj.xsfl,1)+xj.zydm) ";
			strSql+=" from xj";

			// isnull maps a null status to '1', so null rows are excluded. Only '2' or the empty
			// string pass, which makes this the counterpart of xlslist's '1' filter.
			strSql+=" where (isnull(status,'1')='2' or status='') and left(xsfl,1)='1'";
			if(SearchYxZy1.yxValue!="")
			  strWhere=strWhere+" and xj.yxsh='"+SearchYxZy1.yxValue.Replace("'","''")+"'";
			if(SearchYxZy1.zyValue!="")
			  strWhere=strWhere+" and xj.zydm='"+SearchYxZy1.zyValue.Replace("'","''")+"'";
            // Selector fragments are appended exactly as returned, in the order 3, 4, 1, 2, so
            // each one must carry its own leading connector. There is no order by clause, so row
            // order comes from the database unless a sort is set.
            strWhere=strWhere+SeachSel3.QuerySql+SeachSel4.QuerySql+SeachSel1.QuerySql+SeachSel2.QuerySql;	

            strSql+=strWhere;
			return strSql;
		}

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
			this.dgData.PageIndexChanged+=new DataGridPageChangedEventHandler(dgData_PageIndexChanged);
			this.dgData.SortCommand+=new DataGridSortCommandEventHandler(dgData_SortCommand);
			this.cmdQuery.ServerClick +=new ImageClickEventHandler(cmdQuery_ServerClick);
            this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e) 
    {
      Session["page"] = e.NewPageIndex;
      BindData();
    }

  		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
		  if (e.Item.ItemIndex >= 0) 
			{ 
				 e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				 e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
            }
		}
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
            // Sort toggle: repeating the same column adds " desc", and any other column, or the
            // column after a desc click, resets to ascending.
            if(ts.IsNull(this.Session["xlssearchsort"],"").ToString()==e.SortExpression)
               this.Session["xlssearchsort"]=e.SortExpression+" desc";
             else
               this.Session["xlssearchsort"]=e.SortExpression;
			BindData();
		}

    private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
    {
      // A new query drops the previous sort so results come back in query order.
      this.Session["xlssearchsort"]=null;	
      BindData();
    }

    private void SeachSelIni()
    {
        // Field lists are bound before any cookie values are applied, so the restored Field and
        // index values are set over freshly bound lists.
        this.SeachSel3.BindField(false);
        this.SeachSel4.BindField(false);
        this.SeachSel1.BindField(false);
        this.SeachSel2.BindField(false);
        // A cookie that is present must contain numeric codeindex and valueindex values; int.Parse
        // throws if either is missing or not a number.
        HttpCookie cookie = Request.Cookies["SeachSel3"];
        if(cookie != null) 
        {
            this.SeachSel3.Field=cookie.Values["field"];
            this.SeachSel3.CodeIndex=int.Parse(cookie.Values["codeindex"]);		
            this.SeachSel3.ValueIndex=int.Parse(cookie.Values["valueindex"]);	
            this.SeachSel3.ValueText=cookie.Values["valuetext"];	
            this.SeachSel3.ValueFDate=cookie.Values["valuefdate"];	
            this.SeachSel3.ValueTDate=cookie.Values["valuetdate"];	
        }
         cookie = Request.Cookies["SeachSel4"];
        if(cookie != null) 
        {
            this.SeachSel4.Field=cookie.Values["field"];
            this.SeachSel4.CodeIndex=int.Parse(cookie.Values["codeindex"]);		
            this.SeachSel4.ValueIndex=int.Parse(cookie.Values["valueindex"]);	
            this.SeachSel4.ValueText=cookie.Values["valuetext"];	
            this.SeachSel4.ValueFDate=cookie.Values["valuefdate"];	
            this.SeachSel4.ValueTDate=cookie.Values["valuetdate"];	
        }
        cookie = Request.Cookies["SeachSel1"];
        if(cookie != null) 
        {
            this.SeachSel1.Field=cookie.Values["field"];
            this.SeachSel1.CodeIndex=int.Parse(cookie.Values["codeindex"]);		
            this.SeachSel1.ValueIndex=int.Parse(cookie.Values["valueindex"]);	
            this.SeachSel1.ValueText=cookie.Values["valuetext"];	
            this.SeachSel1.ValueFDate=cookie.Values["valuefdate"];	
            this.SeachSel1.ValueTDate=cookie.Values["valuetdate"];	
        }
        cookie = Request.Cookies["SeachSel2"];
        if(cookie != null) 
        {
            this.SeachSel2.Field=cookie.Values["field"];
            this.SeachSel2.CodeIndex=int.Parse(cookie.Values["codeindex"]);		
            this.SeachSel2.ValueIndex=int.Parse(cookie.Values["valueindex"]);	
            this.SeachSel2.ValueText=cookie.Values["valuetext"];	
            this.SeachSel2.ValueFDate=cookie.Values["valuefdate"];	
            this.SeachSel2.ValueTDate=cookie.Values["valuetdate"];	
        }
    }

    private void SaveSelCookie()
    {
        // Each selector gets its own cookie with six subkeys that mirror what SeachSelIni reads
        // back. No Expires is set, so these are browser-session cookies.
        HttpCookie cookie = new HttpCookie("SeachSel3");  
        cookie.Values.Add("field",this.SeachSel3.Field);
        cookie.Values.Add("codeindex",this.SeachSel3.CodeIndex.ToString());
        cookie.Values.Add("valueindex",this.SeachSel3.ValueIndex.ToString());
        cookie.Values.Add("valuetext",this.SeachSel3.ValueText);
        cookie.Values.Add("valuefdate",this.SeachSel3.ValueFDate);
        cookie.Values.Add("valuetdate",this.SeachSel3.ValueTDate);
        // AppendCookie adds the cookie to the response; because BuildSQL can run more than once
        // per request, the same names may be appended more than once.
        Response.AppendCookie(cookie);
        cookie = new HttpCookie("SeachSel4");  
        cookie.Values.Add("field",this.SeachSel4.Field);
        cookie.Values.Add("codeindex",this.SeachSel4.CodeIndex.ToString());
        cookie.Values.Add("valueindex",this.SeachSel4.ValueIndex.ToString());
        cookie.Values.Add("valuetext",this.SeachSel4.ValueText);
        cookie.Values.Add("valuefdate",this.SeachSel4.ValueFDate);
        cookie.Values.Add("valuetdate",this.SeachSel4.ValueTDate);
        Response.AppendCookie(cookie);
        cookie = new HttpCookie("SeachSel1");  
        cookie.Values.Add("field",this.SeachSel1.Field);
        cookie.Values.Add("codeindex",this.SeachSel1.CodeIndex.ToString());
        cookie.Values.Add("valueindex",this.SeachSel1.ValueIndex.ToString());
        cookie.Values.Add("valuetext",this.SeachSel1.ValueText);
        cookie.Values.Add("valuefdate",this.SeachSel1.ValueFDate);
        cookie.Values.Add("valuetdate",this.SeachSel1.ValueTDate);
        Response.AppendCookie(cookie);
        cookie = new HttpCookie("SeachSel2");  
        cookie.Values.Add("field",this.SeachSel2.Field);
        cookie.Values.Add("codeindex",this.SeachSel2.CodeIndex.ToString());
        cookie.Values.Add("valueindex",this.SeachSel2.ValueIndex.ToString());
        cookie.Values.Add("valuetext",this.SeachSel2.ValueText);
        cookie.Values.Add("valuefdate",this.SeachSel2.ValueFDate);
        cookie.Values.Add("valuetdate",this.SeachSel2.ValueTDate);
        Response.AppendCookie(cookie);
    }
    }
}
