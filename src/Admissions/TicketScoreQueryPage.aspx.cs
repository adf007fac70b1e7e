/*
 * Finds one row by ksbh and zjhm in the uploaded file bscscj and shows its subject codes, names,
 * scores, zf and lqqk. On every request Page_Load hides the result panel and both message labels.
 * It also reads xxdm from syspara and shows or hides ten table cells and the title to match. The
 * image button's handler loads the file through DbFileMapDataSet from the zs folder's uploadfiles
 * and fills the labels on a match. span1's Visible value is the found flag and relies on the reset
 * that Page_Load performs before postback events.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using LogicLayer;
using GmisData;

namespace Gmis.Admissions
{
    public class TicketScoreQueryPage : Nsoft.Common.PageBase 
    {
        protected HtmlInputImage Image2;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected TextBox txtzkzh;
        protected RequiredFieldValidator RequiredFieldValidator2;
        protected Label lblresult;
        protected HtmlGenericControl span1;
        protected Label lblzkzh;
        protected Label Label1;
        protected Label Label2;
        protected Label Label3;
        protected Label Label4;
        protected Label Label5;
        protected Label Label8;
        protected RegularExpressionValidator RegularExpressionValidator1;
        protected Label lblresult1;
        protected TextBox txtksbh;
        protected Label lblksbh;
        protected TextBox txtzjhm;
        protected Label Labelxm;
        protected Label Label6;
        protected Label Label7;
        protected Label Label9;
        protected Label Label10;
        protected Label Label11;
        protected Label Label12;
        protected Label Label14;
        protected Label Label15;
        protected Label LabelTitle;
        /// <summary>
        /// The zz, wgy, ywk1, ywk2 and lqqk cell pairs and LabelTitle are shown or hidden together
        /// by Page_Load, based on xxdm.
        /// </summary>
        protected HtmlTableCell zztd1;
        protected HtmlTableCell zztd2;
        protected HtmlTableCell wgytd1;
        protected HtmlTableCell wgytd2;
        protected HtmlTableCell ywk1td1;
        protected HtmlTableCell ywk1td2;
        protected HtmlTableCell ywk2td1;
        protected HtmlTableCell ywk2td2;
        protected HtmlTableCell lqqktd1;
        protected HtmlTableCell lqqktd2;
        protected ValidationSummary ValidationSummary1;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            span1.Visible = false;
            lblresult.Visible = false;
            lblresult1.Visible = false;
            // Runs on every request, postbacks included. syspara needs at least one row, because
            // Rows[0] throws on an empty table and no try block surrounds this call.
            if (SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,"select xxdm from syspara").Tables[0].Rows[0]["xxdm"].ToString() == "10530")
            {
                // Reached only when xxdm is exactly "10530" after ToString; all ten cells and the
                // title become visible.
                zztd1.Visible = true; zztd2.Visible = true; wgytd1.Visible = true; wgytd2.Visible = true;
                ywk1td1.Visible = true; ywk1td2.Visible = true; ywk2td1.Visible = true; ywk2td2.Visible = true;
                lqqktd1.Visible = true; lqqktd2.Visible = true; LabelTitle.Visible = true;
            }
            else
            {
                // For every other value these cells are hidden. The click handler still fills
                // their labels; they just are not rendered.
                zztd1.Visible = false; zztd2.Visible = false; wgytd1.Visible = false; wgytd2.Visible = false;
                ywk1td1.Visible = false; ywk1td2.Visible = false; ywk2td1.Visible = false; ywk2td2.Visible = false;
                lqqktd1.Visible = false; lqqktd2.Visible = false; LabelTitle.Visible = false;
            }
        }

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // Handlers are wired before base.OnInit, so they exist before the Load and postback
            // stages.
            base.OnInit(e);
        }
        
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Image2.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image2_ServerClick);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        private void Image2_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            string dbstr = "bscscj";

            try
            {
                // Server.MapPath resolves ../zs/uploadfiles/ against this page's folder, so the
                // file comes from the zs folder beside the page's parent.
                DbFileMapDataSet dbfile = new DbFileMapDataSet(Server.MapPath("../zs/uploadfiles/"), dbstr, DbFileMapDataSet.TableType.CustomTable);
                DataTable dt = dbfile.Convert().Tables[0];
                // No break inside the loop: if several rows match, the labels keep the last match.
                foreach (DataRow dr in dt.Rows)
                {
                    // Both sides are trimmed before an ordinal, case-sensitive compare: " 07 "
                    // matches "07", but "ab" does not match "AB". The labels show untrimmed cell
                    // text.
                    if (dr["ksbh"].ToString().Trim() == txtksbh.Text.Trim() && dr["zjhm"].ToString().Trim() == txtzjhm.Text.Trim())
                    {
                        span1.Visible = true;
                        lblksbh.Text = dr["ksbh"].ToString();
                        Labelxm.Text = dr["xm"].ToString();
                        Label1.Text = dr["zzllm"].ToString();
                        Label3.Text = dr["zzll"].ToString();
                        Label4.Text = dr["wgym"].ToString();
                        Label6.Text = dr["wgy"].ToString();
                        Label7.Text = dr["ywk1m"].ToString();
                        Label9.Text = dr["ywk1"].ToString();
                        Label10.Text = dr["ywk2m"].ToString();
                        Label12.Text = dr["ywk2"].ToString();
                        Label14.Text = dr["zf"].ToString();
                        Label2.Text = dr["zzllmc"].ToString();
                        Label5.Text = dr["wgymc"].ToString();
                        Label8.Text = dr["ywk1mc"].ToString();
                        Label11.Text = dr["ywk2mc"].ToString();
                        // lqqk is always copied, but it only renders when Page_Load kept the lqqk
                        // cells visible, which happens when xxdm is "10530".
                        Label15.Text = dr["lqqk"].ToString();
                    }
                }
                // Still hidden only if no row matched during this click, since Page_Load hid it at
                // the start of the request.
                if (span1.Visible == false)
                    lblresult.Visible = true;

            }
            catch
            {
                // Any failure in loading or reading, such as a missing file or an absent column,
                // ends here; labels set before the failure keep their values.
                lblresult1.Visible = true;
            }
        }
    }
}
