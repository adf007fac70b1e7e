/*
 * Finds a candidate's row by zkzh and name in an uploaded data file whose name is built from a
 * query-string value and the typed number, then shows the row's name, category, sflq text and five
 * subject name and score pairs. Page_Load hides the result panel and both message labels on every
 * request. The click handler first builds and checks the file name, then loads it through
 * DbFileMapDataSet and scans the first table. As in the rest of the page, span1's Visible value
 * serves as the found flag, so it depends on the reset done in Page_Load.
 */
using System;
using System.Data;
using System.IO;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using LogicLayer;
using Nsoft.Common;

namespace Gmis.Admissions
{
    public class ExtraScoreQueryPage : PageBase
    {
        protected TextBox txtname;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected TextBox txtzkzh;
        protected RequiredFieldValidator RequiredFieldValidator2;
        protected RegularExpressionValidator RegularExpressionValidator1;
        protected Label lblresult;
        protected Label lblresult1;
        protected Label lblzkzh;
        protected Label lblsflq;
        protected Label lblkcmc1;
        protected Label lblkccj1;
        protected Label lblkcmc2;
        protected Label lblkccj2;
        protected Label lblkcmc3;
        protected Label lblkccj3;
        protected Label lblkcmc4;
        protected Label lblkccj4;
        protected Label lblkcmc5;
        protected Label lblkccj5;
        protected ValidationSummary ValidationSummary1;
        protected HtmlInputImage Image2;
        protected Label lblxm;
        protected Label lblssxwlbmc;
        /// <summary>
        /// Made visible only when a row matches; the click handler reads it afterwards to decide
        /// whether to show lblresult.
        /// </summary>
        protected HtmlGenericControl span1;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            span1.Visible = false;
            lblresult.Visible = false;
            lblresult1.Visible = false;
        }

        #region Web 窗体设计器生成的代码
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
            // The id query-string value passes through ts.IsNull with "qts" before it becomes part
            // of the file name.
            string dbstr = ts.IsNull(Request.QueryString["id"], "qts").ToString();   //考生类别短名
            // The name is "cj_", then that value, then the first two characters of the typed
            // number: with "abc" and "2301..." it becomes "cj_abc23". The typed number needs at
            // least two characters, or Substring throws; this step sits outside the try block.
            dbstr = "cj_"+dbstr+txtzkzh.Text.Substring(0,2);
            // Because the name mixes query-string and typed text, any character in
            // Path.GetInvalidFileNameChars (for example '/' or '\\') stops the lookup before any
            // file is opened and shows the error label instead.
            if (dbstr.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            {
                lblresult1.Visible = true;
                return;
            }

            try
            {
                // Server.MapPath resolves ./uploadfiles/ against this page's folder; dbstr picks
                // the file inside it.
                DbFileMapDataSet dbfile = new DbFileMapDataSet(Server.MapPath("./uploadfiles/"), dbstr, DbFileMapDataSet.TableType.CustomTable);
                DataTable dt = dbfile.Convert().Tables[0];
                foreach (DataRow dr in dt.Rows)
                {
                    // Trimmed, case-sensitive ordinal match on both zkzh and xm; with no break,
                    // the last matching row wins.
                    if (dr["zkzh"].ToString().Trim() == txtzkzh.Text.Trim() && dr["xm"].ToString().Trim() == txtname.Text.Trim())
                    {
                        span1.Visible = true;
                        lblssxwlbmc.Text = dr["ssxwlbmc"].ToString();
                        lblzkzh.Text = dr["zkzh"].ToString();
                        lblxm.Text = dr["xm"].ToString();
                        // The inner catch keeps a row without an sflq column from reaching the
                        // outer catch: the DataRow indexer throws for an unknown column, and the
                        // fixed message is shown instead.
                        try
                        {
                            lblsflq.Text = ts.IsStringEmpty(dr["sflq"].ToString().Trim(), "录取工作尚未开始");
                        }
                        catch
                        {
                            lblsflq.Text = "录取工作尚未开始";
                        }
                        lblkcmc1.Text = dr["kc1mc"].ToString();
                        lblkcmc2.Text = dr["kc2mc"].ToString();
                        lblkcmc3.Text = dr["kc3mc"].ToString();
                        lblkcmc4.Text = dr["kc4mc"].ToString();
                        // The fifth display slot takes kc7mc and kc7zcj, not kc5, so columns kc5
                        // and kc6 are never shown.
                        lblkcmc5.Text = dr["kc7mc"].ToString();
                        lblkccj1.Text = dr["kc1zcj"].ToString();
                        lblkccj2.Text = dr["kc2zcj"].ToString();
                        lblkccj3.Text = dr["kc3zcj"].ToString();
                        lblkccj4.Text = dr["kc4zcj"].ToString();
                        lblkccj5.Text = dr["kc7zcj"].ToString();
                    }
                }
                // Still hidden only when no row matched in this click, because Page_Load hid it at
                // the start of the request.
                if (span1.Visible == false)
                    lblresult.Visible = true;

            }
            catch
            {
                // Any other failure, including a missing file or a missing column, shows the error
                // label.
                lblresult1.Visible = true;
            }
        }
    }
}
