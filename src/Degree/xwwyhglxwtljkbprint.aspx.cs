/*
 * Print view for the discussion summary. It takes the table and title that xwwyhglxwtljkb stored
 * in session and stamps the print time.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;

using System.Collections.Generic;

using Nsoft.Common;
using GmisData;

namespace Gmis.Degree
{
    public class xwwyhglxwtljkbprint : Nsoft.Common.PageBase
    {
        protected System.Web.UI.WebControls.Label Label1;

        /// <summary>
        /// Protected, so the page markup can reach the rows.
        /// </summary>
        protected System.Data.DataTable dt = new DataTable();

        protected System.Web.UI.WebControls.Label lblprinttime;
        protected System.Web.UI.WebControls.Label lblTitle;

        protected System.Web.UI.WebControls.Label Label3;


        #region 代码

        private void Page_Load(object sender, System.EventArgs e)
        {
            dt = (DataTable)this.Session["fwhlwjkb"];
            lblTitle.Text = PageBase.ts.IsNull(this.Session["fwhlwjkbTitle"], "").ToString();

            // Only the table key is removed, so a refresh leaves dt null while the title stays.
            this.Session.Remove("fwhlwjkb");
            this.lblprinttime.Text = System.DateTime.Now.ToString();

        }

        #region web 窗体设计器生成的代码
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
        #endregion

    }
}
