/*
 * Looks up one row in an uploaded data file by ksbh and zjhm and shows its fields, including lqqk,
 * in labels. On every request Page_Load hides the result panel and both message labels. It then
 * reads xxdm from the syspara table and shows or hides a fixed set of table cells and the title to
 * match. The image button's click handler loads the file named cscj through DbFileMapDataSet,
 * scans its first table and fills the labels on a match. span1's Visible value serves as the found
 * flag, so the reset in Page_Load must come before the click event, which the page lifecycle
 * ensures.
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
    public class ExamNoScoreQueryPage : Nsoft.Common.PageBase 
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
        protected Label Label6;
        protected Label Label8;
        protected RegularExpressionValidator RegularExpressionValidator1;
        protected Label lblresult1;
        protected TextBox txtksbh;
        protected Label lblksbh;
        protected TextBox txtzjhm;
        protected Label LabelTitle;
        protected Label Labelxm;
        protected Label Label7;
        protected Label Label9;
        protected Label Label10;
        protected Label Label11;
        protected Label Label12;
        protected Label Label14;
        protected Label Label15;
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
            // Runs on every request, postbacks included, with no try block. syspara must hold at
            // least one row: Rows[0] throws on an empty table, and that exception leaves Page_Load
            // unhandled.
            if (SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select xxdm from syspara").Tables[0].Rows[0]["xxdm"].ToString() == "10530")
            {
                // xxdm equals "10530": all ten cells and the title are shown.
                zztd1.Visible = true; zztd2.Visible = true; wgytd1.Visible = true; wgytd2.Visible = true;
                ywk1td1.Visible = true; ywk1td2.Visible = true; ywk2td1.Visible = true; ywk2td2.Visible = true;
                lqqktd1.Visible = true; lqqktd2.Visible = true; LabelTitle.Visible = true;
            }
            else
            {
                // Any other xxdm value hides the same ten cells and the title; the labels inside
                // them are still filled by the click handler.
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
                // ./uploadfiles/ is resolved relative to this page's folder by Server.MapPath.
                DbFileMapDataSet dbfile = new DbFileMapDataSet(Server.MapPath("./uploadfiles/"), dbstr, DbFileMapDataSet.TableType.CustomTable);
                DataTable dt = dbfile.Convert().Tables[0];
                // No break, so when several rows match, the last matching row's values stay on the
                // labels.
                foreach (DataRow dr in dt.Rows)
                {
                    // Trimmed, case-sensitive ordinal comparison: " A1 " matches "A1" but "a1"
                    // does not; the displayed values are not trimmed.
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
                        // Filled even when Page_Load has hidden the lqqk cells, so this value only
                        // shows when xxdm is "10530".
                        Label15.Text = dr["lqqk"].ToString();
                    }
                }
                // Hidden here only if no row matched during this click, since Page_Load reset it
                // at the start of the request.
                if (span1.Visible == false)
                    lblresult.Visible = true;

            }
            catch
            {
                // Catches any failure, such as a missing file or a missing column; labels set
                // before the failure keep their values.
                lblresult1.Visible = true;
            }
        }
    }
}
