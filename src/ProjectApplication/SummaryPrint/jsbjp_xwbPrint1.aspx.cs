/*
 * Prints the summary for the query that jsbjp_xwbPrint left in Session. It runs that SQL once into
 * ds, titles the page with the chosen year, stamps today's date and then drops the query from
 * Session.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;

namespace Gmis.ProjectApplication.SummaryPrint
{
    public class jsbjp_xwbPrint1 : Nsoft.Common.PageBase
    {
        protected System.Web.UI.WebControls.Label lblTitle;
        protected System.Data.DataSet ds = new DataSet();
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.Label lblprinttime;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            if (ts.IsNull(Session["dsbjp_xwbPrint"], "").ToString() != "")
            {
                this.lblTitle.Text = ts.IsNull(Session["dsbjp_xwbNd"], "").ToString() + "年度硕导申请专家表决汇总表";

                ds = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, Session["dsbjp_xwbPrint"].ToString());
                // Once the query is removed, a reload finds no SQL, leaving ds empty and the
                // labels as the markup sets them.
                Session.Remove("dsbjp_xwbPrint");
                Session.Remove("dsdbjp_xwbPrint");
                // Print date only, formatted year-month-day.
                lblprinttime.Text = System.DateTime.Now.ToString("yyyy-MM-dd");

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
            this.Load += new System.EventHandler(this.Page_Load);
        }

        #endregion
    }
}
