/*
 * Lets a user upload one file through an HTML file input and stores it in the StudentPhotoa folder
 * next to the page's directory. Clicking the image button takes the posted file's name, creates
 * the target folder on first use, saves the upload there under the client's own file name, and
 * then shows a success message.
 */
namespace Gmis.Admissions2
{
    using GmisData;
    using LogicLayer;
    using Nsoft.Common;
    using System;
    using System.IO;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public class zpplsc : PageBase
    {
        protected ImageButton btnInsert;
        protected LinkButton cmdExit;
        protected HtmlInputFile upFile;

        private void Page_Load(object sender, EventArgs e)
        {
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
            this.btnInsert.Click += new System.Web.UI.ImageClickEventHandler(this.btnInsert_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }

        #endregion

        #region 自定义方法

        private void btnInsert_Click(object sender, ImageClickEventArgs e)
        {

            string filename = this.upFile.PostedFile.FileName;

            // Some browsers send the full client path, so C:\pics\a.jpg becomes a.jpg here.
            filename = System.IO.Path.GetFileName(filename);

            //存放位置 
            string webpath = "../StudentPhotoa/";

            // MapPath resolves the relative folder against the current page's location on the
            // server.
            if (!System.IO.Directory.Exists(Server.MapPath(webpath))) System.IO.Directory.CreateDirectory(Server.MapPath(webpath));

            string[] mFile = new string[] { filename };//上传的文件 

            string mFileName = "";

            foreach (string s in mFile)
            {
                mFileName = "";

                // With no backslash, LastIndexOf returns -1 and Substring(0) keeps the whole name,
                // so the already stripped name passes through unchanged.
                mFileName = s.Substring(s.LastIndexOf("\\") + 1);

                //上载文件 
                this.upFile.PostedFile.SaveAs(Server.MapPath(webpath) + mFileName);
            }

            PageCtrl.ShowMessage(this, "上传成功!");
        }

        #endregion
    }
}
