/*
 * Lists student category codes from dm_xslb in a paged DataGrid and lets the user edit, add and
 * delete them. Every change ends in BindData, which re-queries, recounts, rebinds at the page kept
 * in Session["page"] and then runs ChkData to hide the delete link for a fixed set of codes.
 * During binding, ItemDataBound fills the xwlx drop-down lists from dm_xwlx; EditCommand then
 * preselects those lists and the other edit controls from labels in the row. UpdateCommand updates
 * the edited row by xslbm or inserts a new one after checking that the code is unused. The public
 * Return* methods map stored codes to display text.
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
    /// Code-behind for the student category list page; it follows the same bind-after-every-change
    /// flow as the term list page.
    /// </summary>
    public class dmwh_xslb : PageBase
    {
        protected System.Web.UI.WebControls.Label lblNum;
        protected System.Web.UI.WebControls.LinkButton cmdRefresh;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.DataGrid dgData;

        private void Page_Load(Object sender, EventArgs e)
        {
            // Later requests reuse the grid's view state, so the query runs here only on the first
            // request.
            if (!this.Page.IsPostBack)
                this.BindData();


        }


        private void BindData()//绑定查询结果到datagrid
        {

            string strSql;
            // Ordering by xslbm keeps row positions stable between rebinds, which paging relies
            // on.
            strSql = "select xslbm,xslb,xwlx,[by],xsfl,byzh from dm_xslb order by xslbm";
            DataView dv = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, strSql).Tables[0].DefaultView;
            lblNum.Text = "学生类别信息共有：(" + GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(), CommandType.Text, "select count(*) from dm_xslb") + ")条";
            //设置当前页
            dgData.CurrentPageIndex = int.Parse(ts.IsNull(this.Session["page"], "0").ToString());
            dgData.DataSource = dv;
            // DataBind throws when the saved page index is beyond the last page; the catch rebinds
            // at PageCount - 1.
            try
            {
                this.dgData.DataBind();
            }
            catch
            {
                dgData.CurrentPageIndex = dgData.PageCount - 1;
                this.dgData.DataBind();
            }
            //检查该记录可否删除
            ChkData();


        }



        /// <summary>
        /// Hides the delete link for rows whose code is "2", "21", "9" or "91"; this only affects
        /// what is shown and does not change DeleteCommand.
        /// </summary>
        private void ChkData()
        {
            for (int i = 0; i < dgData.Items.Count; i++)
            {
                Label lbldm = (Label)dgData.Items[i].FindControl("lbldm");
                LinkButton btndelete = (LinkButton)dgData.Items[i].FindControl("LinkButton1");
                // Codes are compared as exact strings, so a code with surrounding spaces would
                // keep its delete link.
                if (lbldm != null && btndelete != null)
                    if (lbldm.Text == "2" || lbldm.Text == "21" || lbldm.Text == "9" || lbldm.Text == "91")
                        btndelete.Visible = false;
            }
        }


        private void dgData_CancelCommand(object source, DataGridCommandEventArgs e)
        {
            dgData.EditItemIndex = -1;//将当前行设置为非编辑状态
            this.BindData();
        }

        private void dgData_EditCommand(object source, DataGridCommandEventArgs e)
        {
            dgData.EditItemIndex = e.Item.ItemIndex;//将选中行设置为编辑状态
            // Rebinding first creates the edit row and, through ItemDataBound, fills droxwlx1, so
            // the loop below has items to select.
            this.BindData();
            //导入DropDownList值

            foreach (DataGridItem dgi in this.dgData.Items) //获取编辑行
            {
                DropDownList droxwlx1; //定义列中控件
                Label lblxwlx1;

                RadioButtonList rdoby1; //定义列中控件
                Label lblby1;

                DropDownList droxslx1; //定义列中控件
                Label lblxslx1;

                droxwlx1 = (DropDownList)dgi.FindControl("droxwlx1"); //获取控件
                lblxwlx1 = (Label)dgi.FindControl("lblxwlx1");
                if (droxwlx1 != null && lblxwlx1 != null)
                {
                    // This list is matched on item Text, unlike the two below which match on
                    // Value, so lblxwlx1 must hold the displayed name for a match.
                    for (int i = 0; i < droxwlx1.Items.Count; i++)
                        if (droxwlx1.Items[i].Text.Trim() == lblxwlx1.Text.Trim())
                            droxwlx1.Items[i].Selected = true;
                }

                rdoby1 = (RadioButtonList)dgi.FindControl("rdoby1"); //获取控件
                lblby1 = (Label)dgi.FindControl("lblby1");
                if (rdoby1 != null && lblby1 != null)
                {
                    for (int i = 0; i < rdoby1.Items.Count; i++)
                        if (rdoby1.Items[i].Value.Trim() == lblby1.Text.Trim())
                            rdoby1.Items[i].Selected = true;
                }

                droxslx1 = (DropDownList)dgi.FindControl("droxslx1"); //获取控件
                lblxslx1 = (Label)dgi.FindControl("lblxslx1");
                if (droxslx1 != null && lblxslx1 != null)
                {
                    // Stops at the first match, so only one item is selected even if values
                    // repeat.
                    for (int i = 0; i < droxslx1.Items.Count; i++)
                        if (droxslx1.Items[i].Value.Trim() == lblxslx1.Text.Trim())
                        {
                            droxslx1.Items[i].Selected = true;
                            break;
                        }
                }



            }

        }



        /// <summary>
        /// Serves two paths: update of the row in edit mode, or insert from the controls without
        /// the "1" suffix.
        /// </summary>
        private void dgData_UpdateCommand(object source, DataGridCommandEventArgs e)
        {
            Label lbldm;
            TextBox txtmc, txtdm, txtbyzh; //定义列中控件
            DropDownList droxwlx, droxslx;
            RadioButtonList rdoby;

            if (dgData.EditItemIndex >= 0 && e.Item.ItemIndex >= 0) //选中行编辑状态时
            {
                // Returns without a message for an index beyond the current item count.
                if (e.Item.ItemIndex < 0 || e.Item.ItemIndex >= this.dgData.Items.Count)
                    return;//索引出界
                lbldm = (Label)e.Item.FindControl("lbldm1");
                txtdm = (TextBox)e.Item.FindControl("txtdm");
                txtmc = (TextBox)e.Item.FindControl("txtmc1"); //获取控件
                droxwlx = (DropDownList)e.Item.FindControl("droxwlx1");
                rdoby = (RadioButtonList)e.Item.FindControl("rdoby1");
                droxslx = (DropDownList)e.Item.FindControl("droxslx1");
                txtbyzh = (TextBox)e.Item.FindControl("txtbyzh1");
            }
            else//未编辑状态时
            {
                // Insert path; here the code text box is required because it supplies the new key.
                lbldm = (Label)e.Item.FindControl("lbldm1");
                txtdm = (TextBox)e.Item.FindControl("txtdm");
                txtmc = (TextBox)e.Item.FindControl("txtmc");
                droxwlx = (DropDownList)e.Item.FindControl("droxwlx");
                rdoby = (RadioButtonList)e.Item.FindControl("rdoby");
                droxslx = (DropDownList)e.Item.FindControl("droxslx");
                txtbyzh = (TextBox)e.Item.FindControl("txtbyzh");
                if (txtdm.Text == "")
                {
                    PageCtrl.ShowMessage(this, "学生类别编码不可为空!");
                    return;
                }
            }
            // Name is required on both paths; returning keeps the entered text on screen.
            if (txtmc.Text == "")
            {
                PageCtrl.ShowMessage(this, "类别名称不可为空!");
                return;
            }

            try
            {
                if (dgData.EditItemIndex >= 0 && e.Item.ItemIndex >= 0)
                {
                    // xslbm is the key taken from the label, so the code itself cannot be changed
                    // by an update.
                    string strMC = "update dm_xslb set xslb=@xslb,xwlx=@xwlx,[by]=@by,xsfl=@xsfl,byzh=@byzh where xslbm=@xslbm";
                    GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(), CommandType.Text, strMC,
                        new SqlParameter("@xslb", txtmc.Text),
                        new SqlParameter("@xwlx", droxwlx.SelectedValue),
                        new SqlParameter("@by", rdoby.SelectedValue),
                        new SqlParameter("@xsfl", droxslx.SelectedValue),
                        new SqlParameter("@byzh", txtbyzh.Text),
                        new SqlParameter("@xslbm", lbldm.Text));
                    this.BindData();
                }
                else//添加操作
                {
                    //编码重复检查
                    DataTable tb = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, "SELECT xslbm FROM dm_xslb Where xslbm=@xslbm", new SqlParameter("@xslbm", txtdm.Text)).Tables[0];
                    if (tb.Rows.Count > 0)
                    {
                        PageCtrl.ShowMessage(this, "学生类别编码不可重复，请确定后输入!");
                        return;
                    }

                    // Here xslbm is written from the text box, unlike the update, which only uses
                    // it in the WHERE clause.
                    string strMC = "Insert dm_xslb(xslbm,xslb,xwlx,[by],xsfl,byzh) Values(@xslbm,@xslb,@xwlx,@by,@xsfl,@byzh)";
                    GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(), CommandType.Text, strMC,
                        new SqlParameter("@xslbm", txtdm.Text),
                        new SqlParameter("@xslb", txtmc.Text),
                        new SqlParameter("@xwlx", droxwlx.SelectedValue),
                        new SqlParameter("@by", rdoby.SelectedValue),
                        new SqlParameter("@xsfl", droxslx.SelectedValue),
                        new SqlParameter("@byzh", txtbyzh.Text));
                    this.BindData();
                }
            }
            catch (Exception ex)
            {
                // Returning keeps the row in edit mode so the user can correct the input and
                // resubmit.
                PageCtrl.ShowMessage(this, ex.Message);
                return;
            }

            // Edit mode is cleared only after a write that did not throw.
            dgData.EditItemIndex = -1;
            this.BindData();
        }

        private void dgData_DeleteCommand(object source, DataGridCommandEventArgs e)
        {

            Label lbldm = (Label)e.Item.FindControl("lbldm");
            string strSql = "delete dm_xslb where xslbm=@xslbm";
            // Deletes by the code in the row's label; the rows hidden by ChkData show no link to
            // trigger this.
            GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(), CommandType.Text, strSql, new SqlParameter("@xslbm", lbldm.Text));
            this.BindData();

        }




        /// <summary>
        /// Runs for items rebuilt from view state as well as for bound items, so hover colours and
        /// the delete prompt are present on every request.
        /// </summary>
        private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            //鼠标经过时，行颜色变化
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }

            //删除确认
            LinkButton btndelete = (LinkButton)e.Item.FindControl("LinkButton1");
            // When the user declines the confirm, the click does not post back and the row stays.
            if (btndelete != null)
                btndelete.Attributes.Add("onclick", "return confirm('确定要删除该记录吗?')");

        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// Attaches every handler, including ItemDataBound and Page_Load; without it the grid
        /// events would not reach this class.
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
            this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
        private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            // Stored under the same key the term list page uses, so either page's saved index
            // affects the other grid.
            this.Session["page"] = e.NewPageIndex; //在session中保存所显示的当前页
            BindData();
        }

        /// <summary>
        /// Runs once per bound item, so each item containing one of these lists issues its own
        /// dm_xwlx query.
        /// </summary>
        private void dgData_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
            //绑定下拉式文本框

            DropDownList dl;

            // droxwlx1 sits in the edit row and droxwlx in the other template; both show xwlx and
            // post back xwlxm.
            dl = (DropDownList)(e.Item.FindControl("droxwlx1"));//获取控件
            if (dl != null)
            {
                //数据源
                string strSql = "SELECT * FROM dm_xwlx";
                dl.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, strSql).Tables[0].DefaultView;
                dl.DataTextField = "xwlx";
                dl.DataValueField = "xwlxm";
                dl.DataBind();
            }

            dl = (DropDownList)(e.Item.FindControl("droxwlx"));//获取控件
            if (dl != null)
            {
                //数据源
                string strSql = "SELECT * FROM dm_xwlx";
                dl.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, strSql).Tables[0].DefaultView;
                dl.DataTextField = "xwlx";
                dl.DataValueField = "xwlxm";
                dl.DataBind();
            }
        }

        /// <summary>
        /// Builds a throwaway DropDownList from dm_xwlx only to look up the name for a code; every
        /// call queries the table again.
        /// </summary>
        public string ReturnXWLX(string strValue)
        {
            string sRet = "";
            DropDownList dl = new DropDownList();
            string strSql = "SELECT * FROM dm_xwlx";
            dl.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, strSql).Tables[0].DefaultView;
            dl.DataTextField = "xwlx";
            dl.DataValueField = "xwlxm";
            dl.DataBind();
            // Returns the text of the first item whose value equals strValue, or an empty string
            // when none matches.
            for (int i = 0; i < dl.Items.Count; i++)
            {
                if (ts.IsNull(strValue, "").ToString() == dl.Items[i].Value)
                {
                    sRet = dl.Items[i].Text;
                    break;
                }
            }
            return sRet;

        }

        /// <summary>
        /// Maps "0" and "1" to two fixed labels; any other value, including null, gives an empty
        /// string.
        /// </summary>
        public string ReturnBY(string strValue)
        {
            string sRet = "";
            if (strValue == "0")
                sRet = "否";
            else if (strValue == "1")
                sRet = "是";
            return sRet;
        }

        /// <summary>
        /// Covers ten fixed codes; anything else gives an empty string, so a new code needs a case
        /// added here to show a label.
        /// </summary>
        public string ReturnXSLX(string strValue)
        {
            string sRet = "";
            switch (strValue)
            {
                case "10": sRet = "学历硕士"; break;
                case "11": sRet = "学历博士"; break;
                case "12": sRet = "硕博连读(硕)"; break;
                case "13": sRet = "硕博连读(博)"; break;
                case "20": sRet = "专业学位生"; break;
                case "30": sRet = "同等学力硕士"; break;
                case "31": sRet = "同等学力博士"; break;
                case "40": sRet = "旁听生"; break;
                case "50": sRet = "进修生"; break;
                case "60": sRet = "其它"; break;
            }
            return sRet;
        }






        private void cmdRefresh_Click(object sender, EventArgs e)
        {
            // Reloads the page with a plain GET to its own path, so the next request is not a
            // postback and the grid is queried again.
            Response.Write("<script>location.href='" + this.Request.CurrentExecutionFilePath + "'</script>");
        }
    }
}
