namespace Gmis.SysMsg {
    /// <summary>
    /// Web page that runs SQL typed into its text boxes against the configured database and shows
    /// the result in a paged, sortable grid. It can also run a non-query statement and export the
    /// query result to a DBF file. The query and statement panels stay hidden until the unlock code
    /// is entered. Current page and sort order persist across postbacks in two Session keys, which
    /// BindData reads and the paging and sort handlers write.
    /// </summary>
    public class SqlZx : Belbedor.Common.PageBase {
        protected System.Web.UI.WebControls.DataGrid dgData;
        protected System.Web.UI.WebControls.Label lblNum;
        protected System.Web.UI.WebControls.LinkButton cmdRefresh;
        /// <summary>
        /// Field names from txtbszf through txttlzf are only declared in the code shown; nothing
        /// here reads them.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtbszf;
        protected System.Web.UI.WebControls.TextBox txtbsxs;
        protected System.Web.UI.WebControls.TextBox txtmszf;
        protected System.Web.UI.WebControls.TextBox txtmsxs;
        protected System.Web.UI.WebControls.TextBox txtzsfs;
        protected System.Web.UI.WebControls.TextBox txtkyzff;
        protected System.Web.UI.WebControls.TextBox txtkyxss;
        protected System.Web.UI.WebControls.TextBox txtkyzf;
        protected System.Web.UI.WebControls.TextBox txtkyxs;
        protected System.Web.UI.WebControls.TextBox txttlxss;
        protected System.Web.UI.WebControls.TextBox txtbzz;
        protected System.Web.UI.WebControls.TextBox txttlxs;
        protected System.Web.UI.WebControls.TextBox txtbz;
        protected System.Web.UI.WebControls.Button btnGx;
        protected System.Web.UI.WebControls.TextBox txttlzf;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.HyperLink cmdExit;
        protected System.Web.UI.HtmlControls.HtmlInputImage Image1;
        protected System.Web.UI.WebControls.TextBox TextBox1;
        protected System.Web.UI.WebControls.CheckBox chkSel;
        protected System.Web.UI.WebControls.ImageButton btnqdfs;
        /// <summary>
        /// Holds the statement that btnqdfs_Click runs with ExecuteNonQuery.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtsqlyj;
        /// <summary>
        /// Holds the query text that BuildSql returns, so every BindData call re-runs whatever is
        /// typed here.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtSqlCxyj;
        protected System.Web.UI.WebControls.LinkButton lnkToExcel;
        protected System.Web.UI.WebControls.Button btnycgxk;
        protected System.Web.UI.WebControls.Button btnxsgxk;
        /// <summary>
        /// Table4 and trcxk are the two panels that the show/hide buttons and the unlock code
        /// control.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlTable Table4;
        protected System.Web.UI.WebControls.Button btnyccxk;
        protected System.Web.UI.WebControls.Button btnxscxk;
        protected System.Web.UI.HtmlControls.HtmlTableRow trcxk;
        protected System.Web.UI.WebControls.Button btn;
        protected System.Web.UI.WebControls.TextBox txtyzm;
        protected System.Web.UI.WebControls.Button btnsd;
        protected Wuqi.Webdiyer.AspNetPager pager;
        /// <summary>
        /// Marks the response as already expired and not cacheable, so the browser re-requests the
        /// page instead of showing stale query results.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e) {
            this.Response.Buffer = true;
            this.Response.ExpiresAbsolute = System.DateTime.Now.AddDays(-1);
            this.Response.Expires = 0;
            this.Response.CacheControl = "no-cache";
            // Only the first request hides the panels and binds; on postbacks the event handlers
            // decide when to rebind.
            if (!this.Page.IsPostBack) {
                this.Table4.Visible = false;
                this.btnycgxk.Visible = false;
                this.btnxsgxk.Visible = false;
                this.trcxk.Visible = false;
                this.btnyccxk.Visible = false;
                this.btnxscxk.Visible = false;
                this.BindData();
            }
        }
        /// <summary>
        /// Runs the current query, rebuilds the grid columns from the result, then applies the
        /// paging and sort state kept in Session before binding.
        /// </summary>
        private void BindData() {
            // Each call executes the query anew; no result is cached between postbacks.
            System.Data.DataSet ds = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), System.Data.CommandType.Text, this.BuildSql());
            this.setDataGrid(ds);
            // The count label uses the full row count, not the rows on the visible page.
            this.lblNum.Text = "共:" + ds.Tables[0].Rows.Count + "人";
            // Runs after setDataGrid, so this size of 10 replaces the 15 set there.
            this.dgData.PageSize = 10;
            this.pager.PageSize = 10;
            this.pager.RecordCount = ds.Tables[0].Rows.Count;
            // Session holds a 1-based page number, defaulting to "1"; a stored 3 gives pager page
            // 3 and, below, grid index 2.
            this.pager.CurrentPageIndex = int.Parse(ts.IsNull(this.Session["Pagewstjyxsh_ss"], "1").ToString());
            this.pager.CustomInfoText = "记录总数：<font color='blue'><b>" + this.pager.RecordCount.ToString() + "</b></font>";
            this.pager.CustomInfoText += " 总页数：<font color='blue'><b>" + this.pager.PageCount.ToString() + "</b></font>";
            this.pager.CustomInfoText += " 当前页：<font color='red'><b>" + this.pager.CurrentPageIndex.ToString() + "</b></font>";
            this.pager.CustomInfoText += " 每页：<font color='blue'><b>" + this.pager.PageSize.ToString() + "</b></font>条记录";
            // The sort string is a column name, optionally followed by " desc"; an empty string
            // leaves rows in the query's order.
            ds.Tables[0].DefaultView.Sort = ts.IsNull(this.Session["Sortwstjyxsh_ss"], "").ToString();
            this.dgData.CurrentPageIndex = int.Parse(ts.IsNull(this.Session["Pagewstjyxsh_ss"], "1").ToString()) - 1;
            this.dgData.DataSource = ds.Tables[0].DefaultView;
            // If the stored page lies beyond the new result's page count, DataBind throws; the
            // retry binds the last page instead.
            try {
                this.dgData.DataBind();
            } catch {
                this.dgData.CurrentPageIndex = this.dgData.PageCount - 1;
                this.dgData.DataBind();
            }
        }
        /// <summary>
        /// Replaces all grid columns with one BoundColumn per result column, with header, data
        /// field and sort expression all set to the column name.
        /// </summary>
        private void setDataGrid(System.Data.DataSet ds) {
            string newCol = "";
            string oldCol = "";
            this.dgData.Columns.Clear();
            this.dgData.AllowPaging = true;
            this.dgData.PageSize = 15;
            this.dgData.AllowSorting = true;
            this.dgData.AutoGenerateColumns = false;
            // Builds two identical comma-joined name lists, so myStr[i] and myOld[i] always match
            // and each header equals its field name.
            foreach (System.Data.DataColumn dc in ds.Tables[0].Columns) {
                newCol = newCol + dc.ColumnName + ",";
                oldCol = oldCol + dc.ColumnName + ",";
            }
            string[] myStr = newCol.ToString().Split(',');
            string[] myOld = oldCol.ToString().Split(',');
            // Any exception while adding columns is swallowed, leaving the columns added before
            // it.
            try {
                for (int i = 0; i < myOld.Length; i++) {
                    System.Web.UI.WebControls.BoundColumn bc = new System.Web.UI.WebControls.BoundColumn();
                    bc.DataField = myOld[i];
                    bc.HeaderText = myStr[i];
                    bc.HeaderStyle.Wrap = false;
                    bc.ItemStyle.Wrap = true;
                    bc.SortExpression = myOld[i];
                    this.dgData.Columns.Add(bc);
                }
            } catch {
            }
        }
        /// <summary>
        /// Returns the typed query unchanged; when the box is empty it returns "select 1", so the
        /// first load binds a single one-row result.
        /// </summary>
        private string BuildSql() {
            string sqlstr = "";
            if (this.txtSqlCxyj.Text != "")
                sqlstr += this.txtSqlCxyj.Text;
            else
                sqlstr += "select 1";
            return sqlstr;
        }
        private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e) {
            // ItemIndex is -1 for header, footer and pager rows, so only data rows get the hover
            // highlight.
            if (e.Item.ItemIndex >= 0) {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#CBD5FF';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
        }
        /// <summary>
        /// Handlers are attached before base.OnInit, so Page_Load is subscribed before the Load
        /// event fires.
        /// </summary>
        override protected void OnInit(System.EventArgs e) {
            InitializeComponent();
            base.OnInit(e);
        }
        /// <summary>
        /// ItemDataBound is also routed to dgData_ItemCreated, so bound rows receive the same hover
        /// attributes a second time with identical values.
        /// </summary>
        private void InitializeComponent() {
            this.btnycgxk.Click += new System.EventHandler(this.btnycgxk_Click);
            this.btnxsgxk.Click += new System.EventHandler(this.btnxsgxk_Click);
            this.btnyccxk.Click += new System.EventHandler(this.btnyccxk_Click);
            this.btnxscxk.Click += new System.EventHandler(this.btnxscxk_Click);
            this.btn.Click += new System.EventHandler(this.btn_Click);
            this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
            this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
            this.btnqdfs.Click += new System.Web.UI.ImageClickEventHandler(this.btnqdfs_Click);
            this.Image1.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image1_ServerClick);
            this.btnsd.Click += new System.EventHandler(this.btnsd_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e) {
            // The grid's NewPageIndex is 0-based; adding 1 stores the same 1-based form the pager
            // uses, e.g. index 0 is stored as 1.
            this.Session["Pagewstjyxsh_ss"] = e.NewPageIndex + 1;
            this.BindData();
        }
        private void cmdRefresh_Click(object sender, System.EventArgs e) {
            // Reloads the page by its path through script, dropping the query string and all
            // postback state.
            this.Response.Write("<script>location.href='" + this.Request.CurrentExecutionFilePath + "'</script>");
        }
        private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e) {
            this.BindData();
        }
        private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e) {
            this.BindData();
        }
        private void drpzy_SelectedIndexChanged(object sender, System.EventArgs e) {
            this.BindData();
        }
        private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e) {
            // Passes the text of cells 0 and 6 of the clicked row as query-string values.
            this.Response.Redirect("Lrtjks_Edit.aspx?ksbh=" + e.Item.Cells[0].Text + "&nd=" + e.Item.Cells[6].Text);
        }
        private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e) {
            // The pager's NewPageIndex is already 1-based, so it is stored as is.
            this.Session["Pagewstjyxsh_ss"] = e.NewPageIndex;
            this.BindData();
        }
        /// <summary>
        /// Toggles the sort between ascending and descending for the clicked column and marks its
        /// header with an arrow image.
        /// </summary>
        private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e) {
            for (int i = 0; i < this.dgData.Columns.Count; i++) {
                // First removes any arrow image from every header, so only the clicked column can
                // carry one.
                this.dgData.Columns[i].HeaderText = this.dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>", "").Replace("<img src='../images/up_arrow.gif' border=0>", "");
            }
            // Clicking "name" twice gives "name" and then "name desc"; a third click compares
            // "name desc" with "name", finds no match and returns to "name".
            if (ts.IsNull(this.Session["Sortwstjyxsh_ss"], "").ToString() == e.SortExpression) {
                this.Session["Sortwstjyxsh_ss"] = this.Session["Sortwstjyxsh_ss"] + " desc";
                for (int i = 0; i < this.dgData.Columns.Count; i++) {
                    if (this.dgData.Columns[i].SortExpression == e.SortExpression) {
                        this.dgData.Columns[i].HeaderText += "<img src='../images/down_arrow.gif' border=0>";
                        break;
                    }
                }
            } else {
                this.Session["Sortwstjyxsh_ss"] = e.SortExpression;
                for (int i = 0; i < this.dgData.Columns.Count; i++) {
                    if (this.dgData.Columns[i].SortExpression == e.SortExpression) {
                        this.dgData.Columns[i].HeaderText += "<img src='../images/up_arrow.gif' border=0>";
                        break;
                    }
                }
            }
            this.BindData();
        }
        /// <summary>
        /// Returns the text of cell 1 for each row whose chkSel box is checked, joined by commas,
        /// e.g. "3,7"; with none checked it returns an empty string.
        /// </summary>
        private string GetChkID() {
            int i = 0;
            string sTmp = "";
            // This local chkSel hides the page field of the same name inside this method.
            System.Web.UI.WebControls.CheckBox chkSel;
            System.Web.UI.WebControls.DataGridItem aItem;
            for (i = 0; i < this.dgData.Items.Count; i++) {
                aItem = this.dgData.Items[i];
                chkSel = (System.Web.UI.WebControls.CheckBox)aItem.FindControl("chkSel");
                if (chkSel.Checked)
                    sTmp += aItem.Cells[1].Text + ",";
            }
            // Drops the trailing comma left by the loop.
            if (sTmp != "")
                sTmp = sTmp.Substring(0, sTmp.Length - 1);
            return sTmp;
        }
        private void Image1_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e) {
            this.BindData();
        }
        private void rdoN_CheckedChanged(object sender, System.EventArgs e) {
            this.BindData();
        }
        private void rdoY_CheckedChanged(object sender, System.EventArgs e) {
            this.BindData();
        }
        /// <summary>
        /// Executes the typed statement with ExecuteNonQuery and reports success; an empty box only
        /// shows a message.
        /// </summary>
        private void btnqdfs_Click(object sender, System.Web.UI.ImageClickEventArgs e) {
            string sqlstr = "";
            if (this.txtsqlyj.Text != "") {
                sqlstr = this.txtsqlyj.Text;
                GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(), System.Data.CommandType.Text, sqlstr);
                PageCtrl.ShowMessage(this, "执行成功!");
            } else {
                PageCtrl.ShowMessage(this, "没有可执行的sql语句！");
            }
        }
        private void rdo2_CheckedChanged(object sender, System.EventArgs e) {
            this.BindData();
        }
        private void rdoysh_CheckedChanged(object sender, System.EventArgs e) {
            this.BindData();
        }
        private void rdo3_CheckedChanged(object sender, System.EventArgs e) {
            this.BindData();
        }
        private void lnkToExcel_Click(object sender, System.EventArgs e) {
            string newname = "";
            // The export file name is the dwdm value read from zs_dwxx with "sjb" appended.
            newname = GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(), System.Data.CommandType.Text, "select dwdm from zs_dwxx").ToString();
            newname += "sjb";
            // The query runs twice here: once to refresh the grid and again to fill the dataset
            // passed to the converter.
            this.BindData();
            // The converter writes a DBF file into the site's dbf folder under the computed name.
            LogicLayer.DbFileMapDataSet dbf = new LogicLayer.DbFileMapDataSet(this.Server.MapPath("../dbf/"), newname, LogicLayer.DbFileMapDataSet.TableType.DBF);
            System.Data.DataSet ds = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), System.Data.CommandType.Text, this.BuildSql());
            string filename = "";
            if (dbf.Convert(ds)) {
                filename = "../dbf/" + newname + ".dbf";
                // On success a script opens the new file in a browser window.
                this.Response.Write("<script language=javascript>window.open('" + filename + "')</script>");
            } else {
                PageCtrl.ShowMessage(this, "导出失败，请联系管理员!");
            }
        }
        /// <summary>
        /// Table4 and its show/hide button pair switch together; the query is re-run so the grid
        /// stays current after the postback.
        /// </summary>
        private void btnycgxk_Click(object sender, System.EventArgs e) {
            this.Table4.Visible = false;
            this.btnycgxk.Visible = false;
            this.btnxsgxk.Visible = true;
            this.BindData();
        }
        private void btnxsgxk_Click(object sender, System.EventArgs e) {
            this.Table4.Visible = true;
            this.btnycgxk.Visible = true;
            this.btnxsgxk.Visible = false;
            this.BindData();
        }
        /// <summary>
        /// Same pattern as above, for the trcxk row and its own button pair.
        /// </summary>
        private void btnyccxk_Click(object sender, System.EventArgs e) {
            this.trcxk.Visible = false;
            this.btnyccxk.Visible = false;
            this.btnxscxk.Visible = true;
            this.BindData();
        }
        private void btnxscxk_Click(object sender, System.EventArgs e) {
            this.trcxk.Visible = true;
            this.btnyccxk.Visible = true;
            this.btnxscxk.Visible = false;
            this.BindData();
        }
        private void btn_Click(object sender, System.EventArgs e) {
            // Compares the trimmed input with a fixed string; on a match both panels and their
            // hide buttons appear, with no rebind.
            if (this.txtyzm.Text.Trim() == "UNLOCK_CODE_PLACEHOLDER") {
                this.Table4.Visible = true;
                this.btnycgxk.Visible = true;
                this.btnxsgxk.Visible = false;
                this.trcxk.Visible = true;
                this.btnyccxk.Visible = true;
                this.btnxscxk.Visible = false;
            } else {
                PageCtrl.ShowMessage(this, "解锁码错误！");
            }
        }
        /// <summary>
        /// Hides both panels and all four buttons, so only the unlock code can show them again.
        /// </summary>
        private void btnsd_Click(object sender, System.EventArgs e) {
            this.Table4.Visible = false;
            this.btnycgxk.Visible = false;
            this.btnxsgxk.Visible = false;
            this.trcxk.Visible = false;
            this.btnyccxk.Visible = false;
            this.btnxscxk.Visible = false;
            // Clearing both boxes means the next BindData falls back to "select 1".
            this.txtSqlCxyj.Text = "";
            this.txtsqlyj.Text = "";
            PageCtrl.ShowMessage(this, "已加锁！");
        }
    }
}
