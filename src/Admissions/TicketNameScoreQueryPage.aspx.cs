/*
 * Finds a row in an uploaded data file by zjhm and name and shows its name, subject codes, scores
 * and zf in labels. Page_Load hides the result panel and both message labels on every request. The
 * image button's handler then loads the file named bscscj through DbFileMapDataSet and scans the
 * first table. span1's Visible value doubles as the found flag, which only works because Page_Load
 * resets it before the click event runs.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using GmisData;
using LogicLayer;

namespace Gmis.Admissions
{
    public class TicketNameScoreQueryPage : Nsoft.Common.PageBase 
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
        protected Label lblresult1;
        protected Label Label4;
        protected Label Label5;
        protected Label Label6;
        protected Label Label7;
        protected Label Label8;
        protected Label Label9;
        protected Label Label10;
        protected ValidationSummary ValidationSummary1;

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
            // InitializeComponent comes before base.OnInit so the Load and click handlers are
            // attached ahead of those stages.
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
                // The folder is ../zs/uploadfiles/, which Server.MapPath resolves against this
                // page's folder: the zs folder beside the page's parent, not a folder under this
                // page.
                DbFileMapDataSet dbfile = new DbFileMapDataSet(Server.MapPath("../zs/uploadfiles/"),dbstr, DbFileMapDataSet.TableType.CustomTable);
                DataTable dt = dbfile.Convert().Tables[0];
                // No break: with several matching rows, the labels end up holding the last one.
                foreach (DataRow dr in dt.Rows)
                {
                    // The text typed into txtzkzh is compared with the zjhm column, not a zkzh
                    // column. Both sides are trimmed and compared case-sensitively, so " X1 "
                    // matches "X1" but "x1" does not.
                    if (dr["zjhm"].ToString().Trim() == txtzkzh.Text.Trim() && dr["xm"].ToString().Trim() == txtname.Text.Trim())
                    {
                        span1.Visible = true;
                        // The label shows the stored zjhm cell as is, without the trim used for
                        // matching.
                        lblzkzh.Text = dr["zjhm"].ToString();
                        Label1.Text = dr["xm"].ToString();
                        Label2.Text = dr["zzllm"].ToString();
                        Label3.Text = dr["zzll"].ToString();
                        Label4.Text = dr["wgym"].ToString();
                        Label5.Text = dr["wgy"].ToString();
                        Label6.Text = dr["ywk1m"].ToString();
                        Label7.Text = dr["ywk1"].ToString();
                        Label8.Text = dr["ywk2m"].ToString();
                        Label9.Text = dr["ywk2"].ToString();
                        Label10.Text = dr["zf"].ToString();
                    }
                }
                // Hidden here only when no row matched during this click, because Page_Load hid it
                // at the start of the request.
                if(span1.Visible==false)
                    lblresult.Visible=true;

            }
            catch
            {
                // Any exception during loading or reading, such as a missing file or a row without
                // one of the named columns, shows this label; labels already filled keep their
                // values.
                lblresult1.Visible = true;
            }
        }
    }
}
