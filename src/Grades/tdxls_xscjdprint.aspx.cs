/*
 * Lists students whose xsfl starts with '3', with their admission date, total credits and xwk='1'
 * credits, filtered by student number range, department/major and student category. BuildSQL makes
 * the query and BindData runs it, applying the page and sort order kept in the
 * "tdxls_xscjdprintpage" and "tdxls_xscjdprintsort" session keys. From the selected rows, one
 * button exports the students' passing course results through DbFileMapDataSet. The other checks
 * blind review results when the transcript type needs it, stores the selection and print options
 * in session, and opens a print window chosen by the school code in syspara. The query runs only
 * after at least one search condition is set.
 */
namespace Gmis.Grades
{
    using GmisData;
    using Nsoft.Common;
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using Wuqi.Webdiyer;

    public class tdxls_xscjdprint : PageBase
    {
        #region Code

        #region properties

        protected System.Web.UI.WebControls.LinkButton cmdRefresh;
        protected System.Web.UI.WebControls.DropDownList drpcjdlb;
        protected System.Web.UI.WebControls.DropDownList drpxslb;
        protected System.Web.UI.WebControls.DataGrid dgData;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.Label lblNum;
        protected System.Web.UI.WebControls.LinkButton linkPrint;
        protected System.Web.UI.WebControls.LinkButton Linkbutton1;
        /// <summary>
        /// BindData rewrites its page size, record count, current page and info text on every bind.
        /// </summary>
        protected Wuqi.Webdiyer.AspNetPager pager;
        protected SearchYxZy SearchYxZy1;
        protected System.Web.UI.WebControls.TextBox txtbxh;
        protected System.Web.UI.WebControls.TextBox txtexh;
        protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;

        #endregion properties

        #region voids

        /// <summary>
        /// Doubles single quotes so the value stays inside a SQL string literal; null gives an
        /// empty string.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Turns a comma-separated id list into quoted, escaped SQL literals for an IN clause. Each
        /// item is trimmed, and one pair of surrounding quotes is stripped before it is escaped and
        /// quoted again, so both "a, b" and "'a','b'" become 'a','b'.
        /// </summary>
        private static string SqlTextList(string ids)
        {
            string[] items = ids.Split(new char[] { ',' });
            for (int i = 0; i < items.Length; i++)
            {
                string id = items[i].Trim();
                if (id.Length >= 2 && id.StartsWith("'") && id.EndsWith("'"))
                {
                    id = id.Substring(1, id.Length - 2);
                }
                items[i] = "'" + SqlText(id) + "'";
            }
            return string.Join(",", items);
        }

        private void cmdQuery_ServerClick(object sender, ImageClickEventArgs e)
        {
            // The search is refused when the number boxes, department, major and category are all
            // empty.
            if ((((this.txtbxh.Text.Trim() == "") && (this.txtexh.Text.Trim() == "")) && ((this.SearchYxZy1.yxValue == "") && (this.SearchYxZy1.zyValue == ""))) && (this.drpxslb.SelectedValue == ""))
            {
                PageCtrl.ShowMessage(this, "请输入查询条件!");
            }
            else
            {
                this.BindData();
            }
        }

        private void cmdRefresh_Click(object sender, EventArgs e)
        {
            this.BindData();
        }

        /// <summary>
        /// With status false the name column is wrapped in an anchor that opens the student's info
        /// page in a new window; the quotes inside it are doubled because the anchor is built
        /// inside a SQL string literal. With status true the plain name is returned.
        /// </summary>
        public string BuildSQL(bool status)
        {
            string str;
            if (status)
            {
                str = "select a.xh,xm,";
            }
            else
            {
                str = "select a.xh,'<a href=# onclick=javascript:window.open(''" + PageBase.UrlBase + "/xjgl/student_info1.aspx?studentid='+a.xh+'&Action=view'','''',''toolbar=yes,scrollbar=yes;status=yes,resizable=yes'') >'+xm+'</a>' xm,";
            }
            // xf sums every py_cj credit of the student, and xf1 sums only the rows with xwk='1'.
            str = (str + "convert(varchar(10),a.rxrq,120) rxrq,xf=(select sum(kcxf) from py_cj where py_cj.xh=a.xh),xf1=(select sum(kcxf) from py_cj where") + " py_cj.xh=a.xh and xwk='1'),b.xsmc from xj a left join py_xs b on a.yxsh=b.xsbh where left(a.xsfl,1) in('3')";
            // A start number alone matches that exact xh, and start plus end give an inclusive
            // range; an end number without a start number adds no filter.
            if (this.txtbxh.Text != "")
            {
                if (this.txtexh.Text.Trim() == "")
                {
                    str = str + " and a.xh='" + SqlText(this.txtbxh.Text.Trim()) + "'";
                }
                else
                {
                    str = str + " and a.xh >='" + SqlText(this.txtbxh.Text.Trim()) + "' and a.xh<='" + SqlText(this.txtexh.Text.Trim()) + "'";
                }
            }
            if (this.SearchYxZy1.yxValue != "")
            {
                str = str + " and a.yxsh='" + SqlText(this.SearchYxZy1.yxValue) + "'";
            }
            if (this.SearchYxZy1.zyValue != "")
            {
                str = str + " and a.zydm='" + SqlText(this.SearchYxZy1.zyValue) + "'";
            }
            if (this.drpxslb.SelectedValue != "")
            {
                str = str + " and a.xslb='" + SqlText(this.drpxslb.SelectedValue) + "'";
            }
            return str;
        }

        /// <summary>
        /// Exports the selected students' course results. The id string from GetChkIDnew is
        /// re-quoted through SqlTextList before it goes into the IN clause.
        /// </summary>
        private void Linkbutton1_Click(object sender, EventArgs e)
        {
            string str = "";
            str = PageCtrl.GetChkIDnew(this.dgData, 0);
            if (str == "")
            {
                PageCtrl.ShowMessage(this, "请选择要导出的学生!");
            }
            else
            {
                // Keeps only rows with cj at least 60 and course code other than 1000; kslx '3'
                // shows a fixed label instead of the score rounded to an integer. Rows are ordered
                // by course, then xwk descending.
                string sqlStr = "select a.xh,xm=(select xm from xj where xh=a.xh),a.kcbh,b.kcmc,xxxq,case when kslx='3' then '免修' else  convert(varchar,convert(int,round(cj,0))) end cj,a.kcxf,cjsx=(select cjsx from dm_cjsx where cjsxm=a.kslx),xwk from py_cj a join py_kc b on a.kcbh=b.kcbh where xh in (" + SqlTextList(str) + ")  and cj>=60 and a.kcbh<>'1000'  order by a.kcbh,a.xwk desc   ";
                PageCtrl.DbFileMapDataSet(this.Page, sqlStr, "xscjxxb");
            }
        }

        /// <summary>
        /// Same paging flow as before, plus the session sort applied to the view before binding, so
        /// sorting reorders the whole result, not just one page.
        /// </summary>
        private void BindData()
        {
            DataView defaultView = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, this.BuildSQL(false)).Tables[0].DefaultView;
            this.lblNum.Text = "(共:" + defaultView.Table.Rows.Count.ToString() + "人)";
            this.pager.PageSize = 10;
            this.pager.RecordCount = defaultView.Count;
            this.pager.CurrentPageIndex = int.Parse(PageBase.ts.IsNull(base.Session["tdxls_xscjdprintpage"], "1").ToString());
            this.pager.CustomInfoText = "记录总数：<font color='blue'><b>" + this.pager.RecordCount.ToString() + "</b></font>";
            this.pager.CustomInfoText = this.pager.CustomInfoText + " 总页数：<font color='blue'><b>" + this.pager.PageCount.ToString() + "</b></font>";
            this.pager.CustomInfoText = this.pager.CustomInfoText + " 当前页：<font color='red'><b>" + this.pager.CurrentPageIndex.ToString() + "</b></font>";
            this.pager.CustomInfoText = this.pager.CustomInfoText + " 每页：<font color='blue'><b>" + this.pager.PageSize.ToString() + "</b></font>条记录";
            this.dgData.CurrentPageIndex = int.Parse(PageBase.ts.IsNull(base.Session["tdxls_xscjdprintpage"], "1").ToString()) - 1;
            // An empty sort string leaves the rows in query order.
            defaultView.Sort = PageBase.ts.IsNull(base.Session["tdxls_xscjdprintsort"], "").ToString();
            this.dgData.DataSource = defaultView;
            try
            {
                this.dgData.DataBind();
            }
            catch
            {
                // If binding fails, for example when the stored page is past the end after a
                // narrower search, it retries on the last page.
                this.dgData.CurrentPageIndex = this.dgData.PageCount - 1;
                this.dgData.DataBind();
            }
        }

        /// <summary>
        /// Fills the department/major control and the category list from DM_XSLB rows whose xsfl
        /// starts with '3'.
        /// </summary>
        private void BindDrop()
        {
            this.SearchYxZy1.BindDrop(true);
            string selectSql = "select * from DM_XSLB where left(xsfl,1)='3'";
            this.drpxslb.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, selectSql).Tables[0].DefaultView;
            this.drpxslb.DataTextField = "XSLB";
            this.drpxslb.DataValueField = "XSLBM";
            this.drpxslb.DataBind();
            // The leading option has an empty value, which BuildSQL and the query check both treat
            // as no category filter.
            this.drpxslb.Items.Insert(0, new ListItem("--请选择--", ""));
        }

        private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
        }

        private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
        {
            // The grid's index is zero-based, while BindData reads the session value as one-based
            // and subtracts 1, hence the +1.
            base.Session["tdxls_xscjdprintpage"] = e.NewPageIndex + 1;
            this.BindData();
        }

        /// <summary>
        /// Clicking the same column twice switches it to descending. A third click compares "xh
        /// desc" with "xh", finds them different, and goes back to ascending.
        /// </summary>
        private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
        {
            if (PageBase.ts.IsNull(base.Session["tdxls_xscjdprintsort"], "").ToString() == e.SortExpression)
            {
                base.Session["tdxls_xscjdprintsort"] = e.SortExpression + " desc";
            }
            else
            {
                base.Session["tdxls_xscjdprintsort"] = e.SortExpression;
            }
            this.BindData();
        }

        private void InitializeComponent()
        {
            this.linkPrint.Click += new System.EventHandler(this.linkPrint_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
            this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
            this.Linkbutton1.Click += new System.EventHandler(this.Linkbutton1_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }

        /// <summary>
        /// Checks and prepares the selected students for printing, then opens the print page in a
        /// new window.
        /// </summary>
        private void linkPrint_Click(object sender, EventArgs e)
        {
            string str = "";
            str = PageCtrl.GetChkID(this.dgData);

            string[] strArray = str.Split(new char[] { ',' });
            for (int i = 0; i < strArray.Length; i++)
            {
                // Only for the defense transcript type is each selected xh looked up in db_msxsxx
                // before printing.
                if (this.drpcjdlb.SelectedValue == "答辩")
                {
                    // A null msjg is turned into '2' in SQL, so a missing result gives the same
                    // "not returned" message as an explicit '2'.
                    string msjg = PageBase.ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select isnull(msjg,'2') msjg FROM db_msxsxx where xh='" + SqlText(strArray[i]) + "'"), "").ToString();
                    if (msjg == "0")
                    {
                        PageCtrl.ShowMessage(this, "学号：" + strArray[i] + "盲审结果未通过，答辩成绩单不能打印");
                        // The first blocked student stops the whole print, and nothing is stored
                        // in session.
                        return;
                    }
                    if (msjg == "2")
                    {
                        PageCtrl.ShowMessage(this, "学号：" + strArray[i] + "盲审结果未返回，答辩成绩单不能打印");
                        return;
                    }
                }
            }
            if (str == "")
            {
                PageCtrl.ShowMessage(this, "请选择要打印的学生!");
            }
            else
            {
                // The id list, transcript type and category text are stored in session before the
                // window is opened.
                base.Session["tdxlsxscjdprintid"] = str;
                base.Session["tdxlscjddylb"] = this.drpcjdlb.SelectedValue;
                if (this.drpxslb.SelectedValue != "")
                {
                    base.Session["tdxlsxwlx"] = this.drpxslb.SelectedItem.Text;
                }
                else
                {
                    base.Session["tdxlsxwlx"] = "";
                }
                // A syspara xxdm equal to this fixed code selects TranscriptPrintPage3; any other
                // value selects TranscriptPrintPage2.
                if (PageCtrl.ExecuteScalar("select xxdm from syspara ") == "10058")
                {
                    base.RegisterStartupScript("1", "<script language=javascript>window.open('TranscriptPrintPage3.aspx')</script>");
                }
                else
                {
                    base.RegisterStartupScript("1", "<script language=javascript>window.open('TranscriptPrintPage2.aspx')</script>");
                }
            }
        }

        private void pager_PageChanged(object src, PageChangedEventArgs e)
        {
            // Stores the pager's page number unchanged; BindData treats it as one-based.
            base.Session["tdxls_xscjdprintpage"] = e.NewPageIndex;
            this.BindData();
        }

        #endregion voids

        #region overrides

        /// <summary>
        /// Handlers are wired before the base init, so the Load handler is in place when Load
        /// fires.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            this.InitializeComponent();
            base.OnInit(e);
        }

        #endregion overrides

        #region eventhandlers

        /// <summary>
        /// Dropdowns are filled only on the first request; the grid stays empty until a query is
        /// run.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            if (!Page.IsPostBack)
                BindDrop();
        }
        #endregion eventhandlers

        #endregion Code
    }
}
