/*
 * Lists the students tied to the tutor given by the id query value, restricted to status '1' and
 * optionally filtered by department and student category. BindData runs BuildSQL, shows the count
 * and binds a paged, sortable grid. It keeps the page index under Session "page" and the sort
 * under "yzdxssort", the same keys yzdxs uses, so paging or sorting on one page carries over to
 * the other. Exit redirects only to a returnUrl that GetReturnUrl accepts.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;

namespace Gmis.DisciplineBuild.TutorInfo
{
	public class zxxs : Nsoft.Common.PageBase
	{

        protected BasicInfoTab ssdsjbxxTab1;

        protected System.Web.UI.WebControls.DropDownList DropDownList1;

        protected System.Web.UI.WebControls.Label lblNum;

        protected System.Web.UI.WebControls.DataGrid dgData;

        protected System.Web.UI.WebControls.ImageButton cmdExit;

        protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;

        protected SearchYx SearchYx1;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // Marks tab 3 on every request, before the tab strip's own Load runs.
            this.ssdsjbxxTab1.SetHotTab(3);
            if (!this.Page.IsPostBack)
            {
                this.SearchYx1.BindDrop(false);
                BindData();
            }
        }

        private void BindData()
        {
            DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, BuildSQL()).Tables[0].DefaultView;
            lblNum.Text = "(共:" + dv.Table.Rows.Count.ToString() + "人)";
            // Starts from the shared Session page index, or 0 when none is stored.
            dgData.CurrentPageIndex = int.Parse(ts.IsNull(Session["page"], "0").ToString());
            dv.Sort = ts.IsNull(Session["yzdxssort"], "").ToString();
            dgData.DataSource = dv;
            // A page index left too high by the other page or a narrower filter makes binding
            // throw, so the grid falls back to the last page and binds again.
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

        public string BuildSQL()
        {
            string strsql;
            // Each name becomes a link opening the student record in a new window. The student
            // number is percent-encoded starting with %, so later replacements are not encoded
            // twice. The name is escaped for &, <, >, double quotes and apostrophes, & first, so
            // it stays intact inside the HTML.
            strsql = "select xh,'<a href=# onclick=javascript:window.open(''"+UrlBase+"/xjgl/student_info1.aspx?studentid='+replace(replace(replace(replace(replace(replace(replace(replace(xh,'%','%25'),'&','%26'),'''','%27'),' ','%20'),'<','%3C'),'>','%3E'),'\"','%22'),'\\','%5C')+'&Action=view'','''',''toolbar=yes,scrollbar=yes;status=yes,resizable=yes'') >'+replace(replace(replace(replace(replace(xm,'&','&amp;'),'<','&lt;'),'>','&gt;'),'\"','&quot;'),'''','&#39;')+'</a>' xm,xb,csrq,xslb=(select xslb from dm_xslb where xslbm=a.xslb), ";
            strsql +=
                " yx=(select distinct xsmc from py_xs where xsbh=a.yxsh),zy=(select zymc from v_zy where id=left(a.xsfl,1)+a.zydm),nj,sxwrq ";
            // The tutor number from the query string is quote-doubled by EscapeSql; an absent id
            // matches an empty dsbh.
            strsql += "  from xj a where status='1' and dsbh='" + EscapeSql(ts.IsNull(Request.QueryString["id"], "").ToString()) + "'";
            if (SearchYx1.yxValue != "")
                strsql += " and yxsh='" + EscapeSql(SearchYx1.yxValue) + "'";
            if (DropDownList1.SelectedValue != "")
                strsql += " and xslb='" + EscapeSql(DropDownList1.SelectedValue) + "'";
            return strsql;
        }

        /// <summary>
        /// a'b becomes a''b so the value stays within its quoted literal; null yields an empty
        /// string.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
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
        this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
        this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
        this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
        this.cmdExit.Click += new System.Web.UI.ImageClickEventHandler(this.cmdExit_Click);
        this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
        this.Load += new System.EventHandler(this.Page_Load);
	}
		#endregion

        private void cmdRefresh_Click(object sender, System.EventArgs e)
        {
            BindData();
        }


        private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            Session["page"] = e.NewPageIndex;
            BindData();
        }

        private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
        }

        /// <summary>
        /// Shares the sort key with yzdxs: a repeat click on the same column adds desc, and any
        /// other click resets to ascending.
        /// </summary>
        private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            if (ts.IsNull(Session["yzdxssort"], "").ToString() == e.SortExpression)
                Session["yzdxssort"] = e.SortExpression + " desc";
            else
                Session["yzdxssort"] = e.SortExpression;
            BindData();
        }

        private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            BindData();
        }

        private void cmdExit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            Response.Redirect(GetReturnUrl(), true);
        }

        /// <summary>
        /// Rejects values starting with two slashes or backslashes, unparseable values and absolute
        /// URLs on another host by returning an empty string.
        /// </summary>
        private string GetReturnUrl()
        {
            string url = ts.IsNull(Request.QueryString["returnUrl"], "").ToString();
            Uri target;
            if (url.Length > 1 && (url[0] == '/' || url[0] == '\\') && (url[1] == '/' || url[1] == '\\'))
                return "";
            if (!Uri.TryCreate(url, UriKind.RelativeOrAbsolute, out target))
                return "";
            if (target.IsAbsoluteUri && !string.Equals(target.Host, Request.Url.Host, StringComparison.OrdinalIgnoreCase))
                return "";
            return url;
        }

	}
}
