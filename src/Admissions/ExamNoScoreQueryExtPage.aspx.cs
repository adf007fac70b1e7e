/*
 * Looks up one row in an uploaded data file by the ksbh and zjhm values the user types, and copies
 * that row's fields into labels. Page_Load hides the result panel and both message labels on every
 * request. The image button's click handler then loads the file named cscj through
 * DbFileMapDataSet, scans its first table and fills the labels when a row matches. The panel's
 * Visible value doubles as the found flag, so it must be reset in Page_Load before the click event
 * runs; the page lifecycle runs Load before postback events.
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
using GmisData;

namespace Gmis.Admissions
{
    public class ExamNoScoreQueryExtPage : Nsoft.Common.PageBase 
    {
        protected HtmlInputImage Image2;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected TextBox txtzkzh;
        protected RequiredFieldValidator RequiredFieldValidator2;
        /// <summary>
        /// Shown only after a match; the click handler also reads its Visible value to tell whether
        /// any row matched.
        /// </summary>
        protected HtmlGenericControl span1;
        protected Label lblzkzh;
        protected Label Label2;
        protected Label Label3;
        protected Label Label4;
        protected RegularExpressionValidator RegularExpressionValidator1;
        protected Label lblresult1;
        protected TextBox txtksbh;
        protected Label lblksbh;
        protected TextBox txtzjhm;
        protected Label Labelxm;
        protected Label Label5;
        protected Label Label7;
        protected Label Label9;
        protected Label Label1;
        protected Label Label6;
        protected Label Label8;
        protected Label Label10;
        protected Label Label11;
        protected Label Label12;
        protected Label Label14;
        protected Label Label18;
        protected Label lblresult;
        protected Label LabelTitle;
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
        /// InitializeComponent runs before base.OnInit, so the click and Load handlers are attached
        /// before the Load stage fires.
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
            string dbstr = "cscj";

            try
            {
                // Server.MapPath resolves ./uploadfiles/ against this page's own folder, so moving
                // the page changes which folder is read.
                DbFileMapDataSet dbfile = new DbFileMapDataSet(Server.MapPath("./uploadfiles/"), dbstr, DbFileMapDataSet.TableType.CustomTable);
                DataTable dt = dbfile.Convert().Tables[0];
                // The loop has no break: if several rows match, each one overwrites the labels and
                // the last match is what the user sees.
                foreach (DataRow dr in dt.Rows)
                {
                    // Both sides are trimmed and then compared ordinally with case, so " 123 "
                    // matches "123" but "ab" does not match "AB"; the labels still show the
                    // untrimmed cell text.
                    if (dr["ksbh"].ToString().Trim() == txtksbh.Text.Trim() && dr["zjhm"].ToString().Trim() == txtzjhm.Text.Trim())
                    {
                        span1.Visible = true;
                        lblksbh.Text = dr["ksbh"].ToString();
                        Labelxm.Text = dr["xm"].ToString();
                        Label1.Text = dr["zzllm"].ToString();
                        Label2.Text = dr["zzllmc"].ToString();
                        Label3.Text = dr["zzll"].ToString();
                        Label4.Text = dr["wgym"].ToString();
                        Label5.Text = dr["wgymc"].ToString();
                        Label6.Text = dr["wgy"].ToString();
                        Label7.Text = dr["ywk1m"].ToString();
                        Label8.Text = dr["ywk1mc"].ToString();
                        Label9.Text = dr["ywk1"].ToString();
                        Label10.Text = dr["ywk2m"].ToString();
                        Label11.Text = dr["ywk2mc"].ToString();
                        Label12.Text = dr["ywk2"].ToString();
                        Label14.Text = dr["zf"].ToString();
                    }
                }
                // Still hidden here only when no row matched during this click, because Page_Load
                // hid it earlier in the same request.
                if (span1.Visible == false)
                    lblresult.Visible = true;

            }
            catch
            {
                // Any exception lands here, such as a missing file or a row without one of the
                // named columns; labels filled before the failure keep their values.
                lblresult1.Visible = true;
            }
        }
    }
}
