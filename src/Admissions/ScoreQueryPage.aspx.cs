/*
 * Finds a candidate's row by zkzh and name in an uploaded file and shows the row's wy, sx, zyk, ms
 * and bz values. Page_Load hides the result panel and both message labels on every request. The
 * click handler then chooses the file from a fixed prefix plus the first two characters of the
 * typed number, loads it through DbFileMapDataSet and scans its first table. span1's Visible value
 * marks whether a row matched.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using LogicLayer;

namespace Gmis.Admissions
{
    public class ScoreQueryPage : Nsoft.Common.PageBase
    {
        protected HtmlInputImage Image2;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected TextBox txtname;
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
        protected Label Label6;
        protected Label Label8;
        protected RegularExpressionValidator RegularExpressionValidator1;
        protected Label lblresult1;
        protected ValidationSummary ValidationSummary1;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            span1.Visible = false;
            lblresult.Visible = false;
            lblresult1.Visible = false;
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// The handlers are attached in InitializeComponent before base.OnInit, so they are in
        /// place for the Load and postback stages.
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
            this.Image2.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image2_ServerClick);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        private void Image2_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            string dbstr = "cj_rjgc";
            // With "2301..." typed, the file name becomes "cj_rjgc23". The text must have at least
            // two characters or Substring throws; this call sits outside the try block.
            dbstr = dbstr + txtzkzh.Text.Substring(0, 2);

            try
            {
                // Server.MapPath resolves ./uploadfiles/ relative to this page's folder.
                DbFileMapDataSet dbfile = new DbFileMapDataSet(Server.MapPath("./uploadfiles/"), dbstr, DbFileMapDataSet.TableType.CustomTable);
                DataTable dt = dbfile.Convert().Tables[0];
                foreach (DataRow dr in dt.Rows)
                {
                    // Trimmed, case-sensitive ordinal compare on zkzh and xm; without a break, a
                    // later matching row overwrites an earlier one.
                    if (dr["zkzh"].ToString().Trim() == txtzkzh.Text.Trim() && dr["xm"].ToString().Trim() == txtname.Text.Trim())
                    {
                        span1.Visible = true;
                        lblzkzh.Text = dr["zkzh"].ToString();
                        Label1.Text = dr["xm"].ToString();
                        // Always set to the fixed message text; no column of the row feeds this
                        // label.
                        Label2.Text = "录取工作尚未开始";
                        Label3.Text = dr["wy"].ToString();
                        Label4.Text = dr["sx"].ToString();
                        Label5.Text = dr["zyk"].ToString();
                        Label6.Text = dr["ms"].ToString();
                        Label8.Text = dr["bz"].ToString();
                    }

                }
                // Still hidden only if nothing matched, since Page_Load reset it earlier in this
                // request.
                if (span1.Visible == false)
                    lblresult.Visible = true;

            }
            catch
            {
                // A missing file, a missing column or any other exception in the lookup shows this
                // label.
                lblresult1.Visible = true;
            }
        }
    }
}
