/*
 * Shows a paged, sortable grid of xj rows whose status is null, empty or '1', filtered by
 * SearchYxZy1 and four SeachSel controls. BuildSQL assembles the query and also saves the SeachSel
 * state to cookies, which SeachSelIni restores on first load. Page number and sort expression live
 * in session: BindData reads them on every bind, and the pager, grid paging and sort handlers
 * write them. LinkButton2 sets status '2' on checked students in one transaction, which drops them
 * from the list when it is rebound.
 */
using System;
using System.Data;

namespace Gmis.Graduation
{
    public class StudentListPage : Nsoft.Common.PageBase
    {
        /// <summary>
        /// Shows the total row count of the current query.
        /// </summary>
        protected System.Web.UI.WebControls.Label lblNum;
        protected System.Web.UI.WebControls.LinkButton cmdRefresh;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
        protected System.Web.UI.WebControls.DataGrid dgData;
        /// <summary>
        /// Four search controls, all bound to table xj; each supplies a query fragment and is kept
        /// in a cookie named after it.
        /// </summary>
        protected SeachSel SeachSel1;
        protected SeachSel SeachSel2;
        protected SeachSel SeachSel3;
        protected SeachSel SeachSel4;
        protected System.Web.UI.WebControls.LinkButton LinkButton2;
        /// <summary>
        /// Page-level box whose state is copied onto every row's box of the same ID.
        /// </summary>
        protected System.Web.UI.WebControls.CheckBox chkSel;
        /// <summary>
        /// Pager whose page number is stored in session under byszcdpage.
        /// </summary>
        protected Wuqi.Webdiyer.AspNetPager pager;
        protected SearchYxZy SearchYxZy1;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // Binding runs only on the first request; on postbacks, the handlers that change the
            // data call BindData themselves.
            if (!this.Page.IsPostBack)
            {
                BindDrop();
                BindData();
            }

        }

        /// <summary>
        /// Table names are set before SeachSelIni so the controls bind their fields before any
        /// cookie values are applied.
        /// </summary>
        private void BindDrop()
        {
            SeachSel1.TableName = "xj";
            SeachSel2.TableName = "xj";
            SeachSel3.TableName = "xj";
            SeachSel4.TableName = "xj";

            SeachSelIni();
            this.SearchYxZy1.BindDrop(true);
        }

        private void BindData()
        {
            // BuildSQL also writes the search cookies, so each bind saves the current filter.
            System.Data.DataView dvData = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, BuildSQL()).Tables[0].DefaultView;
            lblNum.Text = "(共:" + dvData.Table.Rows.Count.ToString() + "人)";
            this.pager.PageSize = 14;
            this.pager.RecordCount = dvData.Count;

            // The session value is 1-based and defaults to 1; the same value minus one becomes the
            // grid's zero-based index below.
            this.pager.CurrentPageIndex = int.Parse(ts.IsNull(this.Session["byszcdpage"], "1").ToString());

            // 以下代码设置自定义信息文本	 
            pager.CustomInfoText = "记录总数：<font color='blue'><b>" + pager.RecordCount.ToString() + "</b></font>";
            pager.CustomInfoText += " 总页数：<font color='blue'><b>" + pager.PageCount.ToString() + "</b></font>";
            pager.CustomInfoText += " 当前页：<font color='red'><b>" + pager.CurrentPageIndex.ToString() + "</b></font>";
            pager.CustomInfoText += " 每页：<font color='blue'><b>" + pager.PageSize.ToString() + "</b></font>条记录";

            this.dgData.CurrentPageIndex = (int.Parse(ts.IsNull(this.Session["byszcdpage"], "1").ToString()) - 1);
            // An empty sort string leaves the view in query order.
            dvData.Sort = ts.IsNull(this.Session["byszcdsort"], "").ToString();
            this.dgData.DataSource = dvData;
            // If binding throws, for instance when the stored page is past what a smaller result
            // now has, the grid moves to its last page and binds again.
            try
            {
                dgData.DataBind();
            }
            catch
            {
                this.dgData.CurrentPageIndex = this.dgData.PageCount - 1;
                dgData.DataBind();
            }
        }

        #region 使用什么WEB 窗体设计器生成的代码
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
            this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
            this.chkSel.CheckedChanged += new System.EventHandler(this.chkSel_CheckedChanged);
            this.LinkButton2.Click += new System.EventHandler(this.LinkButton2_Click);
            this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        #region 刷新
        private void cmdRefresh_Click(object sender, System.EventArgs e)
        {
            BindData();
        }
        #endregion

        #region 换页
        /// <summary>
        /// Turns the grid's zero-based index into the 1-based form kept in session; grid page 0
        /// stores 1.
        /// </summary>
        private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            this.Session["byszcdpage"] = e.NewPageIndex + 1;
            BindData();
        }
        #endregion
        #region ItemCreated
        private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            // Header, footer and pager rows have negative ItemIndex, so only data rows get the
            // hover colours.
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
            // Rows holding a LinkButton1 get a browser confirm; cancelling it stops the postback.
            System.Web.UI.WebControls.LinkButton cmdDel = (System.Web.UI.WebControls.LinkButton)e.Item.FindControl("LinkButton1");
            if (cmdDel != null) cmdDel.Attributes.Add("onclick", "return confirm('确定要删除该记录吗?')");
        }

        #endregion
        #region 排序
        /// <summary>
        /// Toggles direction: clicking xm once stores "xm", again stores "xm desc", and a third
        /// click compares "xm desc" with "xm", so it reverts to "xm".
        /// </summary>
        private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            string strpre = ts.IsNull(this.Session["byszcdsort"], "").ToString();
            if (strpre == e.SortExpression)
                this.Session["byszcdsort"] = e.SortExpression + " desc";
            else
                this.Session["byszcdsort"] = e.SortExpression;
            BindData();
        }
        #endregion

        private void Image2_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            BindData();
        }

        /// <summary>
        /// Updates every checked student inside a single transaction on one connection, then
        /// rebinds the grid.
        /// </summary>
        private void LinkButton2_Click(object sender, System.EventArgs e)
        {
            string sid = "";
            sid = GetChkID();
            // When no box is checked, Split returns one empty string, so the loop still runs once.
            string[] sid1 = sid.Split(new Char[] { ',' });
            System.Data.SqlClient.SqlConnection cnCollege = new System.Data.SqlClient.SqlConnection(GmisData.DbConfig.GetSetting());
            cnCollege.Open();
            System.Data.SqlClient.SqlTransaction ctCollege = cnCollege.BeginTransaction();
            try
            {
                for (int i = 0; i < sid1.Length; i++)
                {
                    // Each checked student gets jsxym '1', the server's current date and status
                    // '2'; status '2' no longer passes the status filter in BuildSQL.
                    GmisData.SqlData.ExecuteDataset(ctCollege, CommandType.Text, "update xj set jsxym='1',jsxyrq=getdate(),status='2' where xh='" + sid1[i] + "'");
                }
                // Commit happens only after every update succeeds; an exception rolls back all of
                // them and shows its message in an alert.
                ctCollege.Commit();
            }
            catch (System.Exception e1)
            {
                ctCollege.Rollback();
                Response.Write("<script language=javascript>alert('转入发生错误," + ts.StringToAlert(e1.Message) + "');</script>");
            }
            finally
            {
                // The connection is closed on both the success and failure paths.
                cnCollege.Close();
            }
            BindData();
        }


        /// <summary>
        /// Joins, with commas, the first-cell text of each row whose chkSel box is checked, cutting
        /// the trailing comma; returns an empty string when none is checked.
        /// </summary>
        private string GetChkID()
        {
            int i = 0;
            string id = "";
            for (i = 0; i < this.dgData.Items.Count; i++)
            {
                System.Web.UI.WebControls.DataGridItem dgRow = dgData.Items[i];
                // Each data row must contain a chkSel box, since the cast result is used without a
                // null check.
                System.Web.UI.WebControls.CheckBox cb = (System.Web.UI.WebControls.CheckBox)dgRow.FindControl("chkSel");
                if (cb.Checked)
                {
                    id += dgRow.Cells[0].Text + ",";
                }
            }
            if (id != "") id = id.Substring(0, id.Length - 1);
            return id;
        }

        #region 查询条件
        /// <summary>
        /// 查询条件控件初始化
        /// </summary>
        private void SeachSelIni()
        {
            // Fields are bound first; cookie values are then applied on top.
            SeachSel3.BindField(false);
            SeachSel4.BindField(false);
            SeachSel1.BindField(false);
            SeachSel2.BindField(false);
            System.Web.HttpCookie Seach;
            // A cookie exists only after an earlier BuildSQL; its codeindex and valueindex must
            // parse as integers.
            Seach = Request.Cookies["SeachSel3"];
            if (Seach != null)
            {
                SeachSel3.Field = Seach.Values["field"];
                SeachSel3.CodeIndex = int.Parse(Seach.Values["codeindex"]);
                SeachSel3.ValueIndex = int.Parse(Seach.Values["valueindex"]);
                SeachSel3.ValueText = Seach.Values["valuetext"];
                SeachSel3.ValueFDate = Seach.Values["valuefdate"];
                SeachSel3.ValueTDate = Seach.Values["valuetdate"];
            }
            Seach = Request.Cookies["SeachSel4"];
            if (Seach != null)
            {
                SeachSel4.Field = Seach.Values["field"];
                SeachSel4.CodeIndex = int.Parse(Seach.Values["codeindex"]);
                SeachSel4.ValueIndex = int.Parse(Seach.Values["valueindex"]);
                SeachSel4.ValueText = Seach.Values["valuetext"];
                SeachSel4.ValueFDate = Seach.Values["valuefdate"];
                SeachSel4.ValueTDate = Seach.Values["valuetdate"];
            }
            Seach = Request.Cookies["SeachSel1"];
            if (Seach != null)
            {
                SeachSel1.Field = Seach.Values["field"];
                SeachSel1.CodeIndex = int.Parse(Seach.Values["codeindex"]);
                SeachSel1.ValueIndex = int.Parse(Seach.Values["valueindex"]);
                SeachSel1.ValueText = Seach.Values["valuetext"];
                SeachSel1.ValueFDate = Seach.Values["valuefdate"];
                SeachSel1.ValueTDate = Seach.Values["valuetdate"];
            }
            Seach = Request.Cookies["SeachSel2"];
            if (Seach != null)
            {
                SeachSel2.Field = Seach.Values["field"];
                SeachSel2.CodeIndex = int.Parse(Seach.Values["codeindex"]);
                SeachSel2.ValueIndex = int.Parse(Seach.Values["valueindex"]);
                SeachSel2.ValueText = Seach.Values["valuetext"];
                SeachSel2.ValueFDate = Seach.Values["valuefdate"];
                SeachSel2.ValueTDate = Seach.Values["valuetdate"];
            }
        }
        /// <summary>
        /// Writes each control's state under the same cookie and key names that SeachSelIni reads.
        /// </summary>
        private void SaveSelCookie()
        {
            System.Web.HttpCookie Seach = new System.Web.HttpCookie("SeachSel3");
            Seach.Values.Add("field", this.SeachSel3.Field);
            Seach.Values.Add("codeindex", this.SeachSel3.CodeIndex.ToString());
            Seach.Values.Add("valueindex", this.SeachSel3.ValueIndex.ToString());
            Seach.Values.Add("valuetext", this.SeachSel3.ValueText);
            Seach.Values.Add("valuefdate", this.SeachSel3.ValueFDate);
            Seach.Values.Add("valuetdate", this.SeachSel3.ValueTDate);
            Response.AppendCookie(Seach);
            Seach = new System.Web.HttpCookie("SeachSel4");
            Seach.Values.Add("field", this.SeachSel4.Field);
            Seach.Values.Add("codeindex", this.SeachSel4.CodeIndex.ToString());
            Seach.Values.Add("valueindex", this.SeachSel4.ValueIndex.ToString());
            Seach.Values.Add("valuetext", this.SeachSel4.ValueText);
            Seach.Values.Add("valuefdate", this.SeachSel4.ValueFDate);
            Seach.Values.Add("valuetdate", this.SeachSel4.ValueTDate);
            Response.AppendCookie(Seach);
            Seach = new System.Web.HttpCookie("SeachSel1");
            Seach.Values.Add("field", this.SeachSel1.Field);
            Seach.Values.Add("codeindex", this.SeachSel1.CodeIndex.ToString());
            Seach.Values.Add("valueindex", this.SeachSel1.ValueIndex.ToString());
            Seach.Values.Add("valuetext", this.SeachSel1.ValueText);
            Seach.Values.Add("valuefdate", this.SeachSel1.ValueFDate);
            Seach.Values.Add("valuetdate", this.SeachSel1.ValueTDate);
            Response.AppendCookie(Seach);
            Seach = new System.Web.HttpCookie("SeachSel2");
            Seach.Values.Add("field", this.SeachSel2.Field);
            Seach.Values.Add("codeindex", this.SeachSel2.CodeIndex.ToString());
            Seach.Values.Add("valueindex", this.SeachSel2.ValueIndex.ToString());
            Seach.Values.Add("valuetext", this.SeachSel2.ValueText);
            Seach.Values.Add("valuefdate", this.SeachSel2.ValueFDate);
            Seach.Values.Add("valuetdate", this.SeachSel2.ValueTDate);
            Response.AppendCookie(Seach);
        }
        #endregion

        /// <summary>
        /// Returns the full select text and, as a side effect, saves the search cookies.
        /// </summary>
        public string BuildSQL()
        {
            this.SaveSelCookie();
            string wherestr = "";
            // The name is HTML-escaped for &, < and > and wrapped in a link; quotes inside the SQL
            // literal are doubled so the generated onclick receives single-quoted arguments.
            wherestr = " select xh,xb,'<a href=# onclick=javascript:window.open(''" + UrlBase + "/StudentRecords/student_info1.aspx?studentid='+xh+'&Action=view'','''',''toolbar=yes,scrollbar=yes;status=yes,resizable=yes'') >'+replace(replace(replace(xm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>' xm,nj, ";
            // Dates are converted with style 111; the second name column is a subquery on xk_dsxx
            // by dsbh, built as a link the same way.
            wherestr += " rxrq=convert(varchar,rxrq,111),bysj=convert(varchar,bysj,111),byzh,xwzh,csrq=convert(varchar,csrq,111),xslb,xslbmc=(select xslb from dm_xslb where xslbm=xj.xslb),sfzh,jg,dsbh,dsxm=(select '<a href=# onclick=javascript:window.open(''" + UrlBase + "/Enrollment/ssdsjbxx/ssdsjbxx.aspx?id='+dsbh+'&Action=view'','''',''toolbar=yes,scrollbar=yes;status=yes,resizable=yes'') >'+replace(replace(replace(dsxm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>' from xk_dsxx where dsbh=xj.dsbh), "; 
            wherestr += " yxsh=isnull(yxsh,''),zydm=isnull(zydm,'') ";
            wherestr+=" from xj";
            // A null status counts as '1', and an empty status also passes.
            wherestr += " where (isnull(status,'1')='1' or status='') ";

            // Each filter is added only when a value is selected.
            if (this.SearchYxZy1.yxValue != "") wherestr = wherestr + " and xj.yxsh='" + this.SearchYxZy1.yxValue + "'";
            if (this.SearchYxZy1.zyValue != "") wherestr = wherestr + " and xj.zydm='" + this.SearchYxZy1.zyValue + "'";

            // Fragments are appended as returned, in the order 3, 4, 1, 2.
            wherestr = wherestr + SeachSel3.QuerySql + SeachSel4.QuerySql + SeachSel1.QuerySql + SeachSel2.QuerySql;
            return wherestr;
        }

        #region 判断
        private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            BindData();
        }
        #endregion

        #region 全选
        /// <summary>
        /// Copies the page-level box's state onto each row's box; no rebind follows, so the grid
        /// keeps its rows.
        /// </summary>
        private void chkSel_CheckedChanged(object sender, System.EventArgs e)
        {

            foreach (System.Web.UI.WebControls.DataGridItem dgRow in dgData.Items)
            {
                System.Web.UI.WebControls.CheckBox cb = (System.Web.UI.WebControls.CheckBox)dgRow.FindControl("chkSel");
                if (chkSel.Checked) cb.Checked = true;
                else cb.Checked = false;
            }
        }
        #endregion

        /// <summary>
        /// Stores the pager's page number as it is, matching the 1-based value BindData expects.
        /// </summary>
        private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
        {
            this.Session["byszcdpage"] = e.NewPageIndex;
            BindData();
        }



    }
}
