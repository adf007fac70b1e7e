/*
 * Runs the SQL text that bdsqxwbjp left in Session["bdsqxwbjpPrint"], fills ds with the result and
 * stamps the print date. The key is removed right after the query. A reload therefore finds it
 * empty, skips the query and leaves ds as the empty DataSet it was created with.
 */
namespace Gmis.DeclarationPages
{
    using System;
    using System.Data;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using Nsoft.Common;
	using GmisData;

    public partial class bdsqxwbjp1 : Nsoft.Common.PageBase
    {

        protected System.Web.UI.WebControls.Label lblTitle;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Data.DataSet ds = new DataSet();
        protected System.Web.UI.WebControls.Label lblprinttime;
        protected System.Web.UI.WebControls.Label Label3;

        private void Page_Load(object sender, System.EventArgs e)
        {
            if (ts.IsNull(Session["bdsqxwbjpPrint"], "").ToString() != "")
            {
                ds = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, Session["bdsqxwbjpPrint"].ToString());
                Session.Remove("bdsqxwbjpPrint");
				// The date comes from the server clock in yyyy-MM-dd format.
				lblprinttime.Text=DateTime.Now.ToString("yyyy-MM-dd");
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
        ///		设计器支持所需的方法 - 不要使用代码编辑器修改
        ///		此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
    }
}
