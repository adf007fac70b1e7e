/*
 * Lists students whose xsfl starts with '3' and who appear in xw_lwktbgsqb, showing their thesis
 * proposal date and a status label, and lets staff record, change or delete that date. BuildSQL
 * turns the search controls into one SQL string, and BindData runs it and pages the result through
 * both the DataGrid and the AspNetPager, using the page number kept in the "tdxls_ktbgpage"
 * session key. The batch insert, row delete and row update handlers each write to py_ktbg and then
 * call BindData, so the grid always shows the new status. The grid is filled only after a query,
 * paging or edit, because the first load binds just the dropdowns.
 */
namespace Gmis.Grades
{
    using GmisData;
    using Nsoft.Common;
    using System;
    using System.Data;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using Wuqi.Webdiyer;

    public class tdxls_ktbg : PageBase
    {
        #region Code

        #region properties

        protected System.Web.UI.WebControls.LinkButton btnkt;
        protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
        protected System.Web.UI.WebControls.LinkButton cmdRefresh;
        protected System.Web.UI.WebControls.DataGrid dgData;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.Label lblNum;
        /// <summary>
        /// Its page size, record count, current page and info text are all reset by BindData on
        /// every bind.
        /// </summary>
        protected Wuqi.Webdiyer.AspNetPager pager;
        protected SearchNj SearchNj1;
        protected SearchYxZy SearchYxZy1;
        protected System.Web.UI.WebControls.TextBox txtxh;

        #endregion properties

        #region voids

        /// <summary>
        /// Doubles each single quote so the value stays inside a quoted SQL literal, for example
        /// O'Neil becomes O''Neil; null becomes an empty string.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Runs the query from BuildSQL, fills the count label, and syncs the pager and grid to the
        /// page number stored in session. The page size is fixed at 10, so 23 rows give the pager 3
        /// pages.
        /// </summary>
        private void BindData()
        {
            DataView defaultView = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, BuildSQL()).Tables[0].DefaultView;
            this.lblNum.Text = "(共:" + defaultView.Table.Rows.Count.ToString() + "人)";
            this.pager.PageSize = 10;
            this.pager.RecordCount = defaultView.Count;
            // The session value is read as a one-based page number, with "1" used when nothing has
            // been stored yet.
            this.pager.CurrentPageIndex = int.Parse(PageBase.ts.IsNull(base.Session["tdxls_ktbgpage"], "1").ToString());
            this.pager.CustomInfoText = "记录总数：<font color='blue'><b>" + this.pager.RecordCount.ToString() + "</b></font>";
            this.pager.CustomInfoText = this.pager.CustomInfoText + " 总页数：<font color='blue'><b>" + this.pager.PageCount.ToString() + "</b></font>";
            this.pager.CustomInfoText = this.pager.CustomInfoText + " 当前页：<font color='red'><b>" + this.pager.CurrentPageIndex.ToString() + "</b></font>";
            this.pager.CustomInfoText = this.pager.CustomInfoText + " 每页：<font color='blue'><b>" + this.pager.PageSize.ToString() + "</b></font>条记录";
            // The grid index is zero-based, so a stored page 3 becomes grid index 2.
            this.dgData.CurrentPageIndex = int.Parse(PageBase.ts.IsNull(base.Session["tdxls_ktbgpage"], "1").ToString()) - 1;
            this.dgData.DataSource = defaultView;
            try
            {
                this.dgData.DataBind();
            }
            catch
            {
                this.dgData.CurrentPageIndex = this.dgData.PageCount - 1;
                this.dgData.DataBind();
            }
        }

        private void BindDrop()
        {
            this.SearchYxZy1.BindDrop(false);
            this.SearchNj1.BindDrop(false);
        }

        /// <summary>
        /// Inserts one py_ktbg row with today's date for each checked student in the current grid
        /// page.
        /// </summary>
        private void btnkt_Click(object sender, EventArgs e)
        {
            string str = "";
            str = this.GetChkID();
            string[] strArray = str.Split(new char[] { ',' });
            System.Data.SqlClient.SqlConnection connection = new System.Data.SqlClient.SqlConnection(DbConfig.GetSetting());
            connection.Open();
            System.Data.SqlClient.SqlTransaction transaction = connection.BeginTransaction();
            // The connection and transaction are already open here, so this branch closes the
            // connection itself before returning.
            if (str == "")
            {
                base.Response.Write("<SCRIPT>alert('请选择学生!')</SCRIPT>");
                connection.Close();
            }
            else
            {
                try
                {
                    // All inserts share one transaction, so either every selected student gets a
                    // row or none does.
                    for (int i = 0; i < strArray.Length; i++)
                    {
                        SqlData.ExecuteNonQuery(transaction, CommandType.Text, "insert into py_ktbg values('" + SqlText(strArray[i]) + "','" + DateTime.Now.ToString("yyyy-MM-dd") + "')");
                    }
                    transaction.Commit();
                    // Rebinding after the commit refreshes the status column, which also disables
                    // the checkboxes of the students just added.
                    this.BindData();
                }
                catch (Exception exception)
                {
                    // Any failed insert undoes the earlier ones, and the error text goes to a
                    // browser alert after StringToAlert.
                    transaction.Rollback();
                    base.Response.Write("<script language=javascript>alert('发生错误," + PageBase.ts.StringToAlert(exception.Message) + "');</script>");
                }
                finally
                {
                    connection.Close();
                }
            }
        }

        private void cmdQuery_ServerClick(object sender, ImageClickEventArgs e)
        {
            this.BindData();
        }

        /// <summary>
        /// Builds the list query; the search filters are appended only when their controls have a
        /// value, and each value passes through SqlText.
        /// </summary>
        public string BuildSQL()
        {
            // Students without a py_ktbg row get a null ktrq from the left join, so they receive
            // the first label, just like rows with an empty date.
            string str = "select a.xh,a.xm,b.xsmc,c.zymc zymc,d.ktrq, case when (d.ktrq ='' or d.ktrq is null) then '未开题' else '己开题' end sfkt from";
            str = str + " xj a left join py_xs b on a.yxsh=xsbh left join v_zy c";
            str = str + " on left(a.xsfl,1) +a.zydm=c.id left join py_ktbg d on a.xh=d.xh where 1=1 and left(a.xsfl,1)='3'";
            if (this.SearchYxZy1.yxValue != "")
            {
                str = str + " and a.yxsh='" + SqlText(this.SearchYxZy1.yxValue) + "'";
            }
            if (this.SearchYxZy1.zyValue != "")
            {
                str = str + " and a.zydm='" + SqlText(this.SearchYxZy1.zyValue) + "'";
            }
            if (this.SearchNj1.njValue != "")
            {
                str = str + " and a.nj='" + SqlText(this.SearchNj1.njValue) + "'";
            }
            if (this.txtxh.Text.Trim() != "")
            {
                str = str + " and a.xh='" + SqlText(this.txtxh.Text) + "'";
            }
            // Only students listed in xw_lwktbgsqb are kept, ordered by xh.
            return (str + " and a.xh in(select xh from xw_lwktbgsqb)" + " order by a.xh");
        }

        /// <summary>
        /// Deletes every py_ktbg row for the xh taken from the fourth cell of the clicked row, then
        /// rebinds.
        /// </summary>
        private void dgData_DeleteCommand(object source, DataGridCommandEventArgs e)
        {
            string text = e.Item.Cells[3].Text;
            SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "delete from py_ktbg where xh='" + SqlText(text) + "'");
            this.BindData();
        }

        private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            // Header and footer items have a negative ItemIndex, so only data rows get the hover
            // colors.
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
            LinkButton control = (LinkButton)e.Item.FindControl("LinkButton1");
            if (control != null)
            {
                // The client-side confirm returns false on cancel, which stops the postback, so no
                // delete runs.
                control.Attributes.Add("onclick", "return confirm('确定要删除该记录吗?')");
            }
        }

        /// <summary>
        /// Stores the grid's new page index in the session key that BindData reads.
        /// </summary>
        private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
        {
            base.Session["tdxls_ktbgpage"] = e.NewPageIndex;
            this.BindData();
        }

        /// <summary>
        /// Saves the date typed in the row's txtktrq box to py_ktbg for the xh in the fourth cell,
        /// after checking the text.
        /// </summary>
        private void dgData_UpdateCommand(object source, DataGridCommandEventArgs e)
        {
            TextBox control;
            control = (TextBox)e.Item.FindControl("txtktrq");
            if (control != null)
            {
                if (control.Text.Trim() != "")
                {
                    try
                    {
                        // Only checks that the text parses as a date; the formatted result is
                        // thrown away.
                        DateTime.Parse(control.Text.Trim()).ToString("yyyy-MM-dd");
                        // Text that parses but contains 年 or 日 after its first character is
                        // rejected, so only dash-style dates such as 2005-01-01 get through.
                        if (control.Text.IndexOf("年") > 0)
                        {
                            throw new Exception();
                        }
                        if (control.Text.IndexOf("日") > 0)
                        {
                            throw new Exception();
                        }
                    }
                    catch
                    {
                        base.Response.Write("<script>alert('请输入正确的日期格式,如(2005-01-01)');</script>");
                        return;
                    }
                    // Stores the trimmed text as typed, not a reformatted date, so "2005-1-1" is
                    // saved as "2005-1-1".
                    SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "update py_ktbg set ktrq='" + SqlText(control.Text.Trim()) + "' where xh='" + SqlText(e.Item.Cells[3].Text) + "'");
                    this.BindData();
                    base.Response.Write("<script>alert('修改成功!');</script>");
                }
                else
                {
                    PageCtrl.ShowMessage(this, "开题日期不可以为空!");
                }
            }
        }

        /// <summary>
        /// Returns the fourth-cell values of the checked rows on the current grid page, joined by
        /// commas; for example, checked rows A and B give "A,B", and no checked row gives "".
        /// </summary>
        private string GetChkID()
        {
            CheckBox box;
            DataGridItem item;
            string str;
            int i;
            i = 0;
            str = "";
            for (i = 0; i < this.dgData.Items.Count; i++)
            {
                item = this.dgData.Items[i];
                box = (CheckBox)item.FindControl("chkSel");
                if (box.Checked)
                {
                    str = str + item.Cells[3].Text + ",";
                }
            }
            if (str != "")
            {
                // Removes the trailing comma left by the loop.
                str = str.Substring(0, str.Length - 1);
            }
            return str;
        }

        /// <summary>
        /// Connects each control event to its handler; OnInit calls it before the base init, so the
        /// Load handler is already attached when Load fires.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnkt.Click += new System.EventHandler(this.btnkt_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
            this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
            this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
            this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
            this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
            this.Load += new System.EventHandler(this.Page_Load);
        }

        #endregion voids

        #region overrides

        protected override void OnInit(EventArgs e)
        {
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            this.InitializeComponent();
            base.OnInit(e);
        }

        #endregion overrides

        /// <summary>
        /// Disables the row checkbox when the sixth cell holds the started label from the BuildSQL
        /// CASE, so students who already have a date cannot be inserted again.
        /// </summary>
        private void dgData_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
            int i;
            CheckBox control;
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                control = (CheckBox)e.Item.FindControl("chkSel");
                if (control != null)
                {
                    for (i = 0; i <= this.dgData.Items.Count; i++)
                    {
                        if (e.Item.Cells[5].Text == "己开题")
                        {
                            control.Enabled = false;
                        }
                        else
                        {
                            control.Enabled = true;
                        }
                    }
                }
            }
        }

        #region eventhandlers

        /// <summary>
        /// Only the first request fills the search dropdowns; after that the controls keep their
        /// selections through postback state.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            if (!Page.IsPostBack)
                BindDrop();
        }

        /// <summary>
        /// Stores the pager's new page number for BindData and rebinds.
        /// </summary>
        private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
        {
            this.Session["tdxls_ktbgpage"] = e.NewPageIndex;
            BindData();
        }
        #endregion eventhandlers

        #endregion Code
    }
}
