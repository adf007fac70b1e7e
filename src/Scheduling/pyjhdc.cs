/*
 * Offers a filterable list of the xj rows that have at least one py_pyjh row, plus an export of
 * their py_pyjh rows joined to course and person data. Filters come from SearchYxZy1, the two
 * SeachSel controls and the chkxsfl checkboxes. BindSql and BindSql1 turn the same filters into
 * two different queries, one for the grid and one for the export. Every grid query also writes
 * both SeachSel states to cookies, and BindDrop reads them back on the next first load, so the
 * last search returns between visits. Paging and sorting go through PageCtrl with the keys
 * pyjhdcpage and pyjhdcsort.
 */
namespace Gmis.Scheduling
{
    using GmisData;
    using LogicLayer;
    using Nsoft.Common;
    using System;
    using System.Data;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using Wuqi.Webdiyer;

    public class pyjhdc : PageBase
    {
        protected Label lblNum;
        protected LinkButton cmdRefresh;
        protected HyperLink lnkExit;
        protected DataGrid dgData;
        protected AspNetPager pager;
        protected HtmlInputImage cmdQuery;
        protected CheckBoxList chkxsfl;
        protected LinkButton lnkToExcel;
        protected SeachSel SeachSel1;
        protected SeachSel SeachSel2;
        protected SearchYxZy SearchYxZy1;

        private void BindData()
        {
            // The grid's own page links and the AspNetPager both write the same pyjhdcpage key
            // before calling this, so the two share one page index.
            PageCtrl.BindGrid(this.Page, this.dgData, this.pager, this.lblNum, this.BindSql(), "pyjhdcpage", "pyjhdcsort");
        }

        private void BindDrop()
        {
            // Clearing first stops a repeated call from appending the xslb list twice.
            this.chkxsfl.Items.Clear();
            PageCtrl.BindCheckBoxList(this.chkxsfl, "select xslbm,xslb from dm_xslb order by xsfl", "xslb", "xslbm");
            this.SearchYxZy1.BindDrop(true);
            SeachSel1.TableName = "xj";
            SeachSel2.TableName = "xj";
            SeachSel1.BindField(false);
            SeachSel2.BindField(false);
            // With no cookie, as on a first visit, the SeachSel controls keep their defaults.
            // int.Parse throws if a cookie holds a non-numeric index.
            HttpCookie strCookie = base.Request.Cookies["SeachSel1"];
            if (strCookie != null)
            {
                SeachSel1.Field = strCookie.Values["field"];
                SeachSel1.CodeIndex = int.Parse(strCookie.Values["codeindex"]);
                SeachSel1.ValueIndex = int.Parse(strCookie.Values["valueindex"]);
                SeachSel1.ValueText = strCookie.Values["valuetext"];
                SeachSel1.ValueFDate = strCookie.Values["valuefdate"];
                SeachSel1.ValueTDate = strCookie.Values["valuetdate"];
            }
            strCookie = base.Request.Cookies["SeachSel2"];
            if (strCookie != null)
            {
                SeachSel2.Field = strCookie.Values["field"];
                SeachSel2.CodeIndex = int.Parse(strCookie.Values["codeindex"]);
                SeachSel2.ValueIndex = int.Parse(strCookie.Values["valueindex"]);
                SeachSel2.ValueText = strCookie.Values["valuetext"];
                SeachSel2.ValueFDate = strCookie.Values["valuefdate"];
                SeachSel2.ValueTDate = strCookie.Values["valuetdate"];
            }
        }

        private string BindSql()
        {
            // Saving the cookies here means every grid query, including paging and sorting,
            // records the current SeachSel state.
            this.SaveSelCookie();
            // xm comes back as HTML, a link that opens the student page. & is replaced before <
            // and > so the entities added by the later replacements are not escaped a second time.
            // Doubled quotes inside the SQL literal become single quotes in the generated
            // JavaScript.
            string strSQL = " select xh,xb,'<a href=# onclick=javascript:window.open(''" + PageBase.UrlBase + "/xjgl/student_info1.aspx?studentid='+xh+'&Action=view'','''',''toolbar=yes,scrollbar=yes;status=yes,resizable=yes'') >'+replace(replace(replace(xm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>' xm, ";
            // dsxm is built the same way from xk_dsxx and is NULL when no xk_dsxx row matches
            // dsbh.
            strSQL = strSQL + " rxrq=convert(varchar,rxrq,111),csrq=convert(varchar,csrq,111),xslb,xslbmc=(select xslb from dm_xslb where xslbm=xj.xslb),sfzh,jg,dsbh,dsxm=(select '<a href=# onclick=javascript:window.open(''" + PageBase.UrlBase + "/xkjsb/ssdsjbxx/ssdsjbxx.aspx?id='+dsbh+'&Action=view'','''',''toolbar=yes,scrollbar=yes;status=yes,resizable=yes'') >'+replace(replace(replace(dsxm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>' from xk_dsxx where dsbh=xj.dsbh), ";
            strSQL = strSQL + " yxmc=(select xsmc from py_xs where py_xs.xsbh=xj.yxsh),zymc=(select zymc from v_zy where id =left(xj.xsfl,1)+xj.zydm) ";
            strSQL = strSQL + " from xj";
            // A status of NULL, '1' or empty passes this filter; any other status is left out.
            strSQL = strSQL + " where  xh  in (select distinct xh from py_pyjh)  and (isnull(status,'1')='1' or status='') ";
            if (this.SearchYxZy1.yxValue != "")
            {
                strSQL = strSQL + " and xj.yxsh='" + this.SearchYxZy1.yxValue.Replace("'", "''") + "'";
            }
            if (this.SearchYxZy1.zyValue != "")
            {
                strSQL = strSQL + " and xj.zydm='" + this.SearchYxZy1.zyValue.Replace("'", "''") + "'";
            }
            strSQL += SeachSel1.QuerySql + SeachSel2.QuerySql;
            // xsfl() runs twice, once for the test and once for the append, and builds the same
            // list both times.
            if (this.xsfl() != "")
            {
                strSQL = strSQL + " and xslb in (" + this.xsfl() + ") ";
            }
            strSQL = strSQL + " order by xh ";
            return strSQL;
        }

        private void cmdQuery_ServerClick(object sender, ImageClickEventArgs e)
        {
            this.BindData();
        }

        private void cmdRefresh_Click(object sender, EventArgs e)
        {
            this.BindData();
        }

        private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            PageCtrl.ItemCreated(e);
        }

        private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
        {
            PageCtrl.PageChanged(this.Page, "pyjhdcpage", e.NewPageIndex);
            this.BindData();
        }

        private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
        {
            PageCtrl.SortCommand(this.Page, "pyjhdcsort", e.SortExpression);
            this.BindData();
        }

        protected override void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.cmdRefresh.Click += new EventHandler(this.cmdRefresh_Click);
            this.dgData.ItemCreated += new DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.SortCommand += new DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.pager.PageChanged += new PageChangedEventHandler(this.pager_PageChanged);
            this.cmdQuery.ServerClick += new ImageClickEventHandler(this.cmdQuery_ServerClick);
            this.lnkToExcel.Click += new EventHandler(this.lnkToExcel_Click);
            base.Load += new EventHandler(this.Page_Load);
        }

        private void lnkToExcel_Click(object sender, EventArgs e)
        {
            PageCtrl.DbFileMapDataSet(this.Page, this.BindSql1(), "pyjhxxb");
        }

        /// <summary>
        /// Returns one row per py_pyjh row instead of one per xh, without the HTML links, ordered
        /// by xh, then xklx descending, then kclx.
        /// </summary>
        private string BindSql1()
        {
            string strSQL = "select yxmc=(select xsmc from py_xs where py_xs.xsbh=xj.yxsh),";
            strSQL = strSQL + " zymc=(select zymc from v_zy where id =left(xj.xsfl,1)+xj.zydm), ";
            strSQL = strSQL + " py_pyjh.xh,xj.xm,xj.xb,xj.nj,";
            strSQL = strSQL + " xslbmc=(select xslb from dm_xslb where xslbm=xj.xslb),";
            strSQL = strSQL + "dsxm=(select dsxm from xk_dsxx where dsbh=xj.dsbh),kcbh, ";
            strSQL = strSQL + "kcmc=(select kcmc from py_kc where kcbh=py_pyjh.kcbh),";
            strSQL = strSQL + "case when xklx='1' then '学位课' else '非学位课' end xklx,kcxf,";
            strSQL = strSQL + "kcxs=(select kczxs from py_kc where kcbh=py_pyjh.kcbh),xxxq,kclx ";
            // The comma join on py_pyjh.xh=xj.xh keeps only xj rows that have py_pyjh rows, the
            // same set as the IN subquery in BindSql.
            strSQL = strSQL + "  from py_pyjh  ,xj where py_pyjh.xh=xj.xh  and (isnull(status,'1')='1' or status='') ";
            if (this.SearchYxZy1.yxValue != "")
            {
                strSQL = strSQL + " and xj.yxsh='" + this.SearchYxZy1.yxValue.Replace("'", "''") + "'";
            }
            if (this.SearchYxZy1.zyValue != "")
            {
                strSQL = strSQL + " and xj.zydm='" + this.SearchYxZy1.zyValue.Replace("'", "''") + "'";
            }
            strSQL += this.SeachSel1.QuerySql + this.SeachSel2.QuerySql;
            if (this.xsfl() != "")
            {
                strSQL = strSQL + " and xslb in (" + this.xsfl() + ") ";
            }
            return (strSQL + "order by py_pyjh.xh,xklx desc,kclx");
        }

        private void Page_Load(object sender, EventArgs e)
        {
            if (!base.Page.IsPostBack)
            {
                // BindDrop has to run before BindData, because BindSql reads the restored SeachSel
                // values and the bound checkbox list.
                this.BindDrop();
                this.BindData();
            }
        }

        private void pager_PageChanged(object src, PageChangedEventArgs e)
        {
            PageCtrl.PageChanged(this.Page, "pyjhdcpage", e.NewPageIndex);
            this.BindData();
        }

        private void SaveSelCookie()
        {
            HttpCookie SelCookie = new HttpCookie("SeachSel1");
            SelCookie.Values.Add("field", this.SeachSel1.Field);
            SelCookie.Values.Add("codeindex", this.SeachSel1.CodeIndex.ToString());
            SelCookie.Values.Add("valueindex", this.SeachSel1.ValueIndex.ToString());
            SelCookie.Values.Add("valuetext", this.SeachSel1.ValueText);
            SelCookie.Values.Add("valuefdate", this.SeachSel1.ValueFDate);
            SelCookie.Values.Add("valuetdate", this.SeachSel1.ValueTDate);
            base.Response.AppendCookie(SelCookie);
            SelCookie = new HttpCookie("SeachSel2");
            SelCookie.Values.Add("field", this.SeachSel2.Field);
            SelCookie.Values.Add("codeindex", this.SeachSel2.CodeIndex.ToString());
            SelCookie.Values.Add("valueindex", this.SeachSel2.ValueIndex.ToString());
            SelCookie.Values.Add("valuetext", this.SeachSel2.ValueText);
            SelCookie.Values.Add("valuefdate", this.SeachSel2.ValueFDate);
            SelCookie.Values.Add("valuetdate", this.SeachSel2.ValueTDate);
            base.Response.AppendCookie(SelCookie);
        }

        /// <summary>
        /// Builds a quoted, comma-separated list of the selected xslb codes for an IN clause:
        /// selecting codes 1 and 3 gives '1','3' once the trailing comma is cut. With nothing
        /// selected it returns an empty string, which the callers treat as no filter.
        /// </summary>
        private string xsfl()
        {
            string sValue = "";
            for (int i = 0; i < this.chkxsfl.Items.Count; i++)
            {
                if (this.chkxsfl.Items[i].Selected)
                {
                    // Quotes inside a code are doubled so it stays inside its literal.
                    sValue = sValue + "'" + this.chkxsfl.Items[i].Value.Replace("'", "''") + "',";
                }
            }
            if (sValue.Length > 0)
            {
                sValue = sValue.Substring(0, sValue.Length - 1);
            }
            return sValue;
        }
    }
}
