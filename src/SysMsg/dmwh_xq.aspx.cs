/*
 * Lists the rows of py_tabterm in a paged DataGrid and lets the user edit, add and delete them.
 * Every data-changing handler ends by calling BindData, which re-queries the whole table, recounts
 * its rows into lblNum and rebinds the grid at the page index kept in Session["page"]. EditCommand
 * rebinds first so that the edit templates exist, then preselects the two drop-down lists from
 * labels in the row. UpdateCommand either updates the row being edited, keyed by termCode, or
 * inserts a new row from the other set of controls. Event handlers are attached in
 * InitializeComponent, which OnInit calls.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Nsoft.Common;
using System.Web.UI.HtmlControls;
using Microsoft.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;

namespace Gmis.SysMsg
{
    /// <summary>
    /// Code-behind for the term list page; all grid events route back through BindData.
    /// </summary>
    public class dmwh_xq : PageBase
    {
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.LinkButton cmdRefresh;
        /// <summary>
        /// Grid whose templates hold the controls looked up by id below; ids ending in "1" belong
        /// to the edit row.
        /// </summary>
        protected System.Web.UI.WebControls.DataGrid dgData;
        /// <summary>
        /// Shows the row count of py_tabterm, queried separately from the grid data.
        /// </summary>
        protected System.Web.UI.WebControls.Label lblNum;

        private void Page_Load(Object sender, EventArgs e)
        {
            // Postbacks rely on the grid's view state, so data is loaded here only on the first
            // request.
            if (!this.Page.IsPostBack)
                this.BindData();
        }


        /// <summary>
        /// Called after every change, so the grid always shows the full table as it is after the
        /// last statement run.
        /// </summary>
        private void BindData()//绑定查询结果到datagrid
        {

            string strSql;
            // The CASE columns give display text (term1, xqjj1) while the raw term and xqjj stay
            // in the result for the edit lists; a term other than '1' or '2' shows as empty, and
            // an xqjj other than '0' or '1' becomes NULL because that CASE has no ELSE.
            strSql = "select termCode,termName,year,term,case term when '1' then '上半学期' when '2' then '下半学期' else '' end term1,";
            strSql += "case when xqjj='0' then '春学期' when xqjj='1' then '秋学期' end xqjj1,xqjj,weeks,";
            // convert with style 120 into varchar(10) keeps only the date part of the canonical
            // date-time text, dropping the time.
            strSql += "convert(varchar(10),beginTime1,120) beginTime1,convert(varchar(10),endTime1,120) endTime1,";
            strSql += "convert(varchar(10),beginTime2,120) beginTime2,convert(varchar(10),endTime2,120) endTime2,";
            strSql += "convert(varchar(10),BeginDate,120) BeginDate,convert(varchar(10),EndDate,120) EndDate from py_tabterm";
            DataView dv = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, strSql).Tables[0].DefaultView;
            lblNum.Text = "学期信息共有：(" + GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(), CommandType.Text, "select count(*) from py_tabterm") + ")条";
            //设置当前页
            dgData.CurrentPageIndex = int.Parse(ts.IsNull(this.Session["page"], "0").ToString());
            // The page index is set before binding because DataGrid checks it against the page
            // count during DataBind.
            dgData.DataSource = dv;
            // DataBind throws when the saved index is past the last page, which happens after
            // deletions shrink the table.
            try
            {
                this.dgData.DataBind();
            }
            catch
            {
                // PageCount already reflects the new source, so the retry lands on the last page;
                // with 3 pages and a saved index of 5 the grid shows index 2.
                dgData.CurrentPageIndex = dgData.PageCount - 1;
                this.dgData.DataBind();
            }

        }


        /// <summary>
        /// Leaving edit mode discards unsaved input, since the rebind replaces the edit row with
        /// the item template.
        /// </summary>
        private void dgData_CancelCommand(object source, DataGridCommandEventArgs e)
        {
            dgData.EditItemIndex = -1;//将当前行设置为非编辑状态
            this.BindData();
        }

        private void dgData_EditCommand(object source, DataGridCommandEventArgs e)
        {
            dgData.EditItemIndex = e.Item.ItemIndex;//将选中行设置为编辑状态
            // The rebind must come before the lookups below; the edit row's drop-down lists exist
            // only after binding with EditItemIndex set.
            this.BindData();
            //导入DropDownList值

            foreach (DataGridItem dgi in this.dgData.Items) //获取编辑行
            {
                DropDownList droXQ1; //定义列中控件
                Label lblXQ1;

                DropDownList drpxxxq1; //定义列中控件
                Label lblxxxq1;

                droXQ1 = (DropDownList)dgi.FindControl("droXQ1"); //获取控件
                lblXQ1 = (Label)dgi.FindControl("lblXQ1");
                // Rows not in edit mode lack these controls, so the null check limits the work to
                // the edit row.
                if (droXQ1 != null && lblXQ1 != null)
                {
                    // Items are matched by trimmed Value against the label's trimmed text; a label
                    // value absent from the list leaves the selection unchanged.
                    for (int i = 0; i < droXQ1.Items.Count; i++)
                        if (droXQ1.Items[i].Value.Trim() == lblXQ1.Text.Trim())
                            droXQ1.Items[i].Selected = true;
                }

                drpxxxq1 = (DropDownList)dgi.FindControl("drpxxxq1"); //获取控件
                lblxxxq1 = (Label)dgi.FindControl("lblxxxq1");
                if (drpxxxq1 != null && lblxxxq1 != null)
                {
                    for (int i = 0; i < drpxxxq1.Items.Count; i++)
                        if (drpxxxq1.Items[i].Value.Trim() == lblxxxq1.Text.Trim())
                            drpxxxq1.Items[i].Selected = true;
                }
            }

        }



        /// <summary>
        /// Serves two paths: a row in edit mode is updated, anything else is inserted as a new
        /// term.
        /// </summary>
        private void dgData_UpdateCommand(object source, DataGridCommandEventArgs e)
        {
            TextBox txtmc, txtyear, txtweeks, txtbeginTime1, txtendTime1, txtbeginTime2, txtendTime2, txtBeginDate, txtendDate, txtbz; //定义列中控件
            DropDownList droXQ, drpxxxq;

            // Both conditions must hold for an update; header and footer items have ItemIndex -1
            // and so fall to the insert path.
            if (dgData.EditItemIndex >= 0 && e.Item.ItemIndex >= 0) //选中行编辑状态时
            {
                if (e.Item.ItemIndex < 0 || e.Item.ItemIndex >= this.dgData.Items.Count)
                    return;//索引出界
                txtmc = (TextBox)e.Item.FindControl("txtmc1"); //获取控件
                txtyear = (TextBox)e.Item.FindControl("txtyear1");
                droXQ = (DropDownList)e.Item.FindControl("droXQ1");
                txtweeks = (TextBox)e.Item.FindControl("txtweeks1");
                txtbeginTime1 = (TextBox)e.Item.FindControl("txtbeginTime11");
                txtendTime1 = (TextBox)e.Item.FindControl("txtendTime11");
                txtbeginTime2 = (TextBox)e.Item.FindControl("txtbeginTime22");
                txtendTime2 = (TextBox)e.Item.FindControl("txtendTime22");
                txtBeginDate = (TextBox)e.Item.FindControl("txtBeginDate1");
                txtendDate = (TextBox)e.Item.FindControl("txtendDate1");
                txtbz = (TextBox)e.Item.FindControl("txtbz1");
                drpxxxq = (DropDownList)e.Item.FindControl("drpxxxq1");
            }
            else//未编辑状态时
            {

                // Insert path: the same fields are read from controls without the "1" suffix.
                txtmc = (TextBox)e.Item.FindControl("txtmc");
                txtyear = (TextBox)e.Item.FindControl("txtyear");
                droXQ = (DropDownList)e.Item.FindControl("droXQ");
                txtweeks = (TextBox)e.Item.FindControl("txtweeks");
                txtbeginTime1 = (TextBox)e.Item.FindControl("txtbeginTime1");
                txtendTime1 = (TextBox)e.Item.FindControl("txtendTime1");
                txtbeginTime2 = (TextBox)e.Item.FindControl("txtbeginTime2");
                txtendTime2 = (TextBox)e.Item.FindControl("txtendTime2");
                txtBeginDate = (TextBox)e.Item.FindControl("txtBeginDate");
                txtendDate = (TextBox)e.Item.FindControl("txtendDate");
                txtbz = (TextBox)e.Item.FindControl("txtbz");
                drpxxxq = (DropDownList)e.Item.FindControl("drpxxxq");

            }

            // The name is the only field checked; returning here keeps the current edit state and
            // entered text.
            if (txtmc.Text == "")
            {
                PageCtrl.ShowMessage(this, "学期名称不可为空!");
                return;
            }

            try
            {
                // Repeats the test from above so the update uses the edit-row controls chosen
                // there.
                if (dgData.EditItemIndex >= 0 && e.Item.ItemIndex >= 0)
                {
                    // termCode is shown in a label, not a text box, so the key cannot be changed
                    // while editing.
                    Label lbldm = (Label)e.Item.FindControl("lbldm1");
                    string strOne = "update py_tabterm set termName=@termName,year=@year,term=@term,weeks=@weeks,beginTime1=@beginTime1,endTime1=@endTime1,beginTime2=@beginTime2,endTime2=@endTime2,beginDate=@beginDate,endDate=@endDate,xqjj=@xqjj where termCode=@termCode";
                    GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(), CommandType.Text, strOne,
                        new SqlParameter("@termName", txtmc.Text),
                        new SqlParameter("@year", txtyear.Text),
                        new SqlParameter("@term", droXQ.SelectedValue),
                        new SqlParameter("@weeks", txtweeks.Text),
                        new SqlParameter("@beginTime1", txtbeginTime1.Text),
                        new SqlParameter("@endTime1", txtendTime1.Text),
                        new SqlParameter("@beginTime2", txtbeginTime2.Text),
                        new SqlParameter("@endTime2", txtendTime2.Text),
                        new SqlParameter("@beginDate", txtBeginDate.Text),
                        new SqlParameter("@endDate", txtendDate.Text),
                        new SqlParameter("@xqjj", drpxxxq.SelectedValue),
                        new SqlParameter("@termCode", lbldm.Text));

                }
                else
                {

                    string strMCHead = GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(), CommandType.Text, "select max(termCode)+1 from py_tabterm").ToString();
                    // termCode is not in the column list, so its value is left to the table's
                    // definition. All values are sent as text and converted by the server; an
                    // unparsable date raises an error caught below.
                    string strTwo = "Insert py_tabterm(termName,year,term,weeks,beginTime1,endTime1,beginTime2,endTime2,beginDate,endDate,xqjj) values(@termName,@year,@term,@weeks,@beginTime1,@endTime1,@beginTime2,@endTime2,@beginDate,@endDate,@xqjj)";
                    GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(), CommandType.Text, strTwo,
                        new SqlParameter("@termName", txtmc.Text),
                        new SqlParameter("@year", txtyear.Text),
                        new SqlParameter("@term", droXQ.SelectedValue),
                        new SqlParameter("@weeks", txtweeks.Text),
                        new SqlParameter("@beginTime1", txtbeginTime1.Text),
                        new SqlParameter("@endTime1", txtendTime1.Text),
                        new SqlParameter("@beginTime2", txtbeginTime2.Text),
                        new SqlParameter("@endTime2", txtendTime2.Text),
                        new SqlParameter("@beginDate", txtBeginDate.Text),
                        new SqlParameter("@endDate", txtendDate.Text),
                        new SqlParameter("@xqjj", drpxxxq.SelectedValue));
                }
            }
            catch (Exception ex)
            {
                // Returning without resetting EditItemIndex leaves the row in edit mode with the
                // user's input still in place.
                PageCtrl.ShowMessage(this, ex.Message);
                return;
            }

            // Leaves edit mode only after a successful write.
            dgData.EditItemIndex = -1;
            this.BindData();
        }

        /// <summary>
        /// The key comes from the clicked row's lbldm label; if this removes the only row on the
        /// last page, BindData's catch moves back one page.
        /// </summary>
        private void dgData_DeleteCommand(object source, DataGridCommandEventArgs e)
        {
            Label lbldm = (Label)e.Item.FindControl("lbldm");
            string strSql = "delete py_tabterm where termCode=@termCode";
            GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(), CommandType.Text, strSql, new SqlParameter("@termCode", lbldm.Text));
            this.BindData();
        }




        /// <summary>
        /// ItemCreated fires both when binding and when items are rebuilt from view state, so these
        /// attributes are present on every request.
        /// </summary>
        private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            //鼠标经过时，行颜色变化
            if (e.Item.ItemIndex >= 0)
            {
                // Only data items (index 0 or higher) get the hover colours; header, footer and
                // pager rows are left as they are.
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }

            //删除确认
            LinkButton btndelete = (LinkButton)e.Item.FindControl("LinkButton1");
            // A false result from confirm stops the click from posting back, so DeleteCommand
            // never runs when the user declines.
            if (btndelete != null)
                btndelete.Attributes.Add("onclick", "return confirm('确定要删除该记录吗?')");

        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// Handlers, including Page_Load, are attached here; without this call no grid event would
        /// reach the methods above.
        /// </summary>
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
            this.cmdRefresh.Click += new EventHandler(this.cmdRefresh_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_CancelCommand);
            this.dgData.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_EditCommand);
            this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
            this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
        private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            // Both list pages read and write the same session key, so a page index saved here is
            // also applied to the other grid.
            this.Session["page"] = e.NewPageIndex; //在session中保存所显示的当前页
            BindData();
        }

        private void cmdRefresh_Click(object sender, System.EventArgs e)
        {
            // Reloads the page with a plain GET to its own path, without query string, so
            // IsPostBack is false and any edit state is dropped.
            Response.Write("<script>location.href='" + this.Request.CurrentExecutionFilePath + "'</script>");
        }
    }
}
