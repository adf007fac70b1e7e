/*
 * Loads one xw_lwktbgsqb record, chosen by the xh query string, into a form and writes the edited
 * values back with a single UPDATE. On first load, Page_Load fills ThesisTypeList, selects the
 * stored values and shows the revision controls only for two xsfl codes read from xj. cmdAdd_Click
 * checks the numeric boxes, reads the xsfl code again and builds the UPDATE keyed on StudentIdBox.
 * ProposalReviewQueryPage redirects here from its edit command unless syspara.xxdm equals the code
 * that selects ktbgsh_edit1.
 */
namespace Gmis.Degree
{
    using System;
    using System.Data;
    using System.Web;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using Nsoft.Common;
    using GmisData;

    public class ktbgsh_edit : PageBase
    {
        protected System.Web.UI.WebControls.LinkButton cmdAdd;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.TextBox ThesisTitleBox;
        protected System.Web.UI.WebControls.DropDownList ThesisTypeList;
        protected System.Web.UI.WebControls.DropDownList drplwly;
        protected System.Web.UI.WebControls.DropDownList ContractStatusList;
        protected System.Web.UI.WebControls.TextBox txtksrq;
        protected System.Web.UI.WebControls.TextBox txtjzrq;
        protected System.Web.UI.WebControls.TextBox txtjf;
        protected System.Web.UI.WebControls.TextBox txtbtyrs;
        protected System.Web.UI.WebControls.TextBox txtzz;
        protected System.Web.UI.WebControls.TextBox txtzcry;
        protected System.Web.UI.WebControls.TextBox StudentIdBox;
        protected System.Web.UI.WebControls.Label lbltitle;
        protected System.Web.UI.WebControls.TextBox txttyrs;
        protected System.Web.UI.WebControls.TextBox txtcxrs;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected System.Web.UI.WebControls.ValidationSummary valSum;
        protected System.Web.UI.WebControls.RegularExpressionValidator Regularexpressionvalidator1;
        protected System.Web.UI.WebControls.RegularExpressionValidator Regularexpressionvalidator2;
        protected System.Web.UI.WebControls.RegularExpressionValidator Regularexpressionvalidator3;
        protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator2;
        protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator3;
        protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator4;
        protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator5;
        protected System.Web.UI.WebControls.TextBox txtktdd;
        protected System.Web.UI.WebControls.TextBox txtsqktrq;
        protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator7;
        protected System.Web.UI.WebControls.Label lblcxbg;
        protected System.Web.UI.WebControls.DropDownList RevisionList;
        protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator6;

        #region Web 窗体设计器生成的代码 {
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        ///		设计器支持所需的方法 - 不要使用代码编辑器修改
        ///		此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        /// <summary>
        /// Each request creates a new page instance with this set to "". Because of that,
        /// cmdAdd_Click queries it again instead of relying on the value set in Page_Load.
        /// </summary>
        protected string StudentTypeCode = "";

        /// <summary>
        /// Doubles single quotes for use inside '...' SQL literals; for example, a'b becomes a''b.
        /// Null gives an empty string.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            // Runs on every request, including postbacks. It needs a control with id Form1 and
            // checks only that control's direct children, so TextBoxes inside other containers are
            // not touched.
            foreach (System.Web.UI.Control ct in this.Page.FindControl("Form1").Controls)
            {
                // Comparing the full type name matches TextBox exactly and skips any subclass.
                if (ct.GetType().ToString() == "System.Web.UI.WebControls.TextBox")
                {
                    TextBox txt = (TextBox)(ct);
                    // Multi-line boxes keep Enter for new lines. Every other box gets a handler
                    // that rewrites keyCode 13 (Enter) to 9 (Tab).
                    if (txt.TextMode != TextBoxMode.MultiLine)
                        txt.Attributes.Add("Onkeydown", "if(event.keyCode==13){ event.keyCode=9}");
                }
            }

            if (!Page.IsPostBack)
            {

                StudentTypeCode = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select xsfl from xj where xh='" + SqlText(ts.IsNull(base.Request.QueryString["xh"], "").ToString()) + "'"), "").ToString();
                // Only codes 11 and 31 show the revision label and list; any other value hides
                // them.
                if (StudentTypeCode == "11" || StudentTypeCode == "31")
                {
                    this.lblcxbg.Visible = true;
                    this.RevisionList.Visible = true;
                }
                else
                {
                    this.lblcxbg.Visible = false;
                    this.RevisionList.Visible = false;
                }

                // BindDrop runs before the record is read, so ThesisTypeList already holds its
                // items when the stored lwlx is selected.
                this.BindDrop();
                DataTable dt;
                dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from xw_lwktbgsqb where xh='" + SqlText(ts.IsNull(base.Request.QueryString["xh"], "").ToString()) + "'").Tables[0];
                // With no matching row the form stays blank. StudentIdBox then stays empty, which
                // makes cmdAdd_Click skip the update.
                if (dt.Rows.Count != 0)
                {
                    StudentIdBox.Text = dt.Rows[0]["xh"].ToString();
                    ThesisTitleBox.Text = dt.Rows[0]["lwtm"].ToString();
                    PageCtrl.SetDrpValue(this.ThesisTypeList, dt.Rows[0]["lwlx"].ToString());
                    PageCtrl.SetDrpValue(this.drplwly, dt.Rows[0]["tmly"].ToString());
                    PageCtrl.SetDrpValue(this.ContractStatusList, dt.Rows[0]["ywht"].ToString());
                    this.txtksrq.Text = dt.Rows[0]["lwksny"].ToString();
                    this.txtjzrq.Text = dt.Rows[0]["lwjzny"].ToString();
                    this.txtjf.Text = dt.Rows[0]["jfs"].ToString();
                    this.txtcxrs.Text = dt.Rows[0]["cxrs"].ToString();
                    this.txttyrs.Text = dt.Rows[0]["tgrs"].ToString();
                    this.txtbtyrs.Text = dt.Rows[0]["btgrs"].ToString();
                    this.txtzz.Text = dt.Rows[0]["zzxm"].ToString();
                    this.txtzcry.Text = dt.Rows[0]["xzzcry"].ToString();
                    // txtktdd is filled from bz, the column the query page lists as ktdd.
                    this.txtktdd.Text = dt.Rows[0]["bz"].ToString();
                    // sqrq must hold a parsable date, or DateTime.Parse throws. The date is shown
                    // as yyyy-MM-dd, and that text is what the UPDATE writes back.
                    this.txtsqktrq.Text = DateTime.Parse(dt.Rows[0]["sqrq"].ToString()).ToString("yyyy-MM-dd");

                    // RevisionList is filled even when it is hidden, but cmdAdd_Click saves its
                    // value only for the two type codes.
                    PageCtrl.SetDrpValue(this.RevisionList, dt.Rows[0]["ktcxbg"].ToString());
                }
            }
        }

        /// <summary>
        /// Binds only ThesisTypeList. The text comes from lwlx and the value from lwlxm, which is
        /// what is read from and written to xw_lwktbgsqb.lwlx.
        /// </summary>
        private void BindDrop()
        {
            DataSet objD;
            DataView objDv;
            objD = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from dm_lwlx");
            objDv = objD.Tables[0].DefaultView;
            ThesisTypeList.DataSource = objDv;
            ThesisTypeList.DataTextField = "lwlx";
            ThesisTypeList.DataValueField = "lwlxm";
            ThesisTypeList.DataBind();
        }


        /// <summary>
        /// All checks run before any database call. The UPDATE writes the text of each box, not a
        /// parsed number.
        /// </summary>
        private void cmdAdd_Click(object sender, System.EventArgs e)
        {
            int int1;
            int int2;
            int int3;
            try
            {
                // int.Parse rejects empty text, non-digits and values beyond the Int32 range, such
                // as "", "12a" or "3000000000". Any failure shows one message and stops the
                // handler.
                int1 = int.Parse(this.txtcxrs.Text);
                int2 = int.Parse(this.txttyrs.Text);
                int3 = int.Parse(this.txtbtyrs.Text);
            }
            catch
            {
                PageCtrl.ShowMessage(this, "出席人数 、同意人数、不同意人数输入正确的数值!");
                return;
            }
            try
            {
                // A blank txtjf is set to "0" before the UPDATE, so jfs is written as '0' rather
                // than ''. Otherwise the text must parse as a decimal, such as 12.5.
                if (this.txtjf.Text.Trim() != "")
                    Decimal.Parse(this.txtjf.Text);
                else
                    this.txtjf.Text = "0";
            }
            catch
            {
                PageCtrl.ShowMessage(this, "经费请输入正确的数值!");
                return;
            }
            string strSql;
            strSql = "";
            // Queried again because the value from Page_Load does not survive the postback. This
            // lookup uses the query-string xh, while the UPDATE is keyed on StudentIdBox.
            StudentTypeCode = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select xsfl from xj where xh='" + SqlText(ts.IsNull(base.Request.QueryString["xh"], "").ToString()) + "'"), "").ToString();

            // When StudentIdBox is blank, meaning no record was loaded, nothing is written and no
            // message is shown.
            if (StudentIdBox.Text.Trim() != "")
            {
                strSql = strSql + " update xw_lwktbgsqb set lwtm='" + SqlText(this.ThesisTitleBox.Text) + "',";
                strSql = strSql + " tmly='" + SqlText(this.drplwly.SelectedValue) + "',";
                strSql = strSql + " lwksny='" + SqlText(this.txtksrq.Text) + "',";
                strSql = strSql + " lwjzny='" + SqlText(this.txtjzrq.Text) + "',";
                strSql = strSql + " ywht='" + SqlText(this.ContractStatusList.SelectedValue) + "',";
                strSql = strSql + " jfs='" + SqlText(this.txtjf.Text) + "',";
                strSql = strSql + " lwlx='" + SqlText(this.ThesisTypeList.SelectedValue) + "',";
                strSql = strSql + " cxrs='" + SqlText(this.txtcxrs.Text) + "',";
                strSql = strSql + " tgrs='" + SqlText(this.txttyrs.Text) + "',";
                strSql = strSql + " btgrs='" + SqlText(this.txtbtyrs.Text) + "',";
                strSql = strSql + " zzxm='" + SqlText(this.txtzz.Text) + "',";
                strSql = strSql + " xzzcry='" + SqlText(this.txtzcry.Text) + "',";
                strSql = strSql + " bz='" + SqlText(this.txtktdd.Text) + "',";
                strSql = strSql + " sqrq='" + SqlText(this.txtsqktrq.Text) + "',";
                // For other type codes ktcxbg is cleared to an empty string, so the value of a
                // hidden RevisionList is never saved.
                if (StudentTypeCode == "11" || StudentTypeCode == "31")
                    strSql = strSql + "ktcxbg='" + SqlText(this.RevisionList.SelectedValue) + "'";
                else
                    strSql = strSql + "ktcxbg=''";

                // Every listed column is overwritten on all rows with this xh.
                strSql = strSql + " where xh='" + SqlText(this.StudentIdBox.Text) + "'";
                SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, strSql);
                // Shown once ExecuteNonQuery returns; the affected row count is not checked.
                PageCtrl.ShowMessage(this, "提交成功!");
            }
        }
    }
}
