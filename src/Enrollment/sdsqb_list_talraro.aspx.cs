/*
 * Offers the reduced print selection that sdsqb_list redirects to for one syspara value. Five sd
 * boxes and seven bd boxes build a comma-terminated token string, which is stored in session under
 * "prnt" before print_talraro.aspx opens in a new window. Group checkboxes either tick and lock
 * their whole group, or clear and unlock it. Page_Load does nothing, so all behaviour comes from
 * the postback handlers wired in InitializeComponent.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using Gmis; 
using Belbedor.Common;
using LogicLayer ;

namespace Gmis.Enrollment
{
    /// <summary>
    /// Derives from System.Web.UI.Page directly, not from PageBase as the sibling list page does.
    /// </summary>
    public  class sdsqb_list_talraro : System.Web.UI.Page
	{
        protected System.Web.UI.WebControls.LinkButton linkPrint;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.CheckBox cksdsqbprint1;
        protected System.Web.UI.WebControls.CheckBox ckbdsqbprint1;
        protected System.Web.UI.WebControls.CheckBox AllsdCheckbox;
        protected System.Web.UI.WebControls.CheckBox cksdsqbprint2;
        protected System.Web.UI.WebControls.CheckBox cksdsqbprint3;
        protected System.Web.UI.WebControls.CheckBox cksdsqbprint4;
        protected System.Web.UI.WebControls.CheckBox cksdsqbprint5;
        protected System.Web.UI.WebControls.CheckBox ckbdsqbprint2;
        protected System.Web.UI.WebControls.CheckBox ckbdsqbprint3;
        protected System.Web.UI.WebControls.CheckBox ckbdsqbprint4;
        protected System.Web.UI.WebControls.CheckBox ckbdsqbprint5;
        protected System.Web.UI.WebControls.CheckBox ckbdsqbprint6;
        protected System.Web.UI.WebControls.CheckBox ckbdsqbprint7;
        protected System.Web.UI.WebControls.CheckBox AllbdCheckbox;
        private void Page_Load(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Tokens follow numeric order, sd1 to sd5 and then bd1 to bd7, and each ticked box adds
        /// its own entry with a trailing comma. For example, ticking sd2, bd1 and bd7 gives
        /// "sd2,bd1,bd7,".
        /// </summary>
        private void linkPrint_Click(object sender, System.EventArgs e)
        {

            string PrintString = "";
            if (cksdsqbprint1.Checked == true)
            {
                PrintString = PrintString + "sd1,";
            }
            if (cksdsqbprint2.Checked == true)
            {
                PrintString = PrintString + "sd2,";
            }
            if (cksdsqbprint3.Checked == true)
            {
                PrintString = PrintString + "sd3,";
            }
            if (cksdsqbprint4.Checked == true)
            {
                PrintString = PrintString + "sd4,";
            }
            if (cksdsqbprint5.Checked == true)
            {
                PrintString = PrintString + "sd5,";
            }

            if (ckbdsqbprint1.Checked == true)
            {
                PrintString = PrintString + "bd1,";
            }
            if (ckbdsqbprint2.Checked == true)
            {
                PrintString = PrintString + "bd2,";
            }
            if (ckbdsqbprint3.Checked == true)
            {
                PrintString = PrintString + "bd3,";
            }

            if (ckbdsqbprint4.Checked == true)
            {
                PrintString = PrintString + "bd4,";
            }
            if (ckbdsqbprint5.Checked == true)
            {
                PrintString = PrintString + "bd5,";
            }
            if (ckbdsqbprint6.Checked == true)
            {
                PrintString = PrintString + "bd6,";
            }
            if (ckbdsqbprint7.Checked == true)
            {
                PrintString = PrintString + "bd7,";
            }
            // An empty string means no box was ticked. Only a message is shown, and any earlier
            // session value is left as it was.
            if (PrintString == "")

                PageCtrl.ShowMessage(this, "请选择打印的项目！");
            else
            {
                // A relative path, so the browser opens the print page from this page's own
                // folder.
                string FilePath = "print_talraro.aspx";
                // Same key that sdsqb_list writes, so whichever page printed last in the session
                // determines the stored value.
                Session["prnt"] = PrintString;
                // Written straight into the response, so the window opens when the browser renders
                // this postback's reply.
                Response.Write("<script language=javascript>window.open('" + FilePath + "')</script>");
            }

        }

        /// <summary>
        /// Ticking checks and disables all five sd boxes; unticking clears and re-enables them,
        /// which drops any individual picks. When both arrive in one postback, ASP.NET raises this
        /// before linkPrint's Click, so the group state is already applied when the string is
        /// built.
        /// </summary>
        private void AllsdCheckbox_CheckedChanged(object sender, System.EventArgs e)
        {
            if (AllsdCheckbox.Checked == true)
            {
                cksdsqbprint1.Checked = true;
                cksdsqbprint2.Checked = true;
                cksdsqbprint3.Checked = true;
                cksdsqbprint4.Checked = true;
                cksdsqbprint5.Checked = true;
                
                cksdsqbprint1.Enabled = false;
                cksdsqbprint2.Enabled = false;
                cksdsqbprint3.Enabled = false;
                cksdsqbprint4.Enabled = false;
                cksdsqbprint5.Enabled = false;
          

            }
            else
            {
                cksdsqbprint1.Checked = false;
                cksdsqbprint2.Checked = false;
                cksdsqbprint3.Checked = false;
                cksdsqbprint4.Checked = false;
                cksdsqbprint5.Checked = false;
               
                cksdsqbprint1.Enabled = true;
                cksdsqbprint2.Enabled = true;
                cksdsqbprint3.Enabled = true;
                cksdsqbprint4.Enabled = true;
                cksdsqbprint5.Enabled = true;
              
            }
        }

        /// <summary>
        /// Same scheme for bd boxes one to seven, the same set that linkPrint_Click reads.
        /// </summary>
        private void AllbdCheckbox_CheckedChanged(object sender, System.EventArgs e)
        {
            if (AllbdCheckbox.Checked == true)
            {
                ckbdsqbprint1.Checked = true;
                ckbdsqbprint2.Checked = true;
                ckbdsqbprint3.Checked = true;
                ckbdsqbprint4.Checked = true;
                ckbdsqbprint5.Checked = true;
                ckbdsqbprint6.Checked = true;
                ckbdsqbprint7.Checked = true;
              

                // Locked boxes stay ticked, and linkPrint_Click reads only Checked, so their
                // sections are still printed.
                ckbdsqbprint1.Enabled = false;
                ckbdsqbprint2.Enabled = false;
                ckbdsqbprint3.Enabled = false;
                ckbdsqbprint4.Enabled = false;
                ckbdsqbprint5.Enabled = false;
                ckbdsqbprint6.Enabled = false;
                ckbdsqbprint7.Enabled = false;
                
            }
            else
            {
                ckbdsqbprint1.Checked = false;
                ckbdsqbprint2.Checked = false;
                ckbdsqbprint3.Checked = false;
                ckbdsqbprint4.Checked = false;
                ckbdsqbprint5.Checked = false;
                ckbdsqbprint6.Checked = false;
                ckbdsqbprint7.Checked = false;
               


                ckbdsqbprint1.Enabled = true;
                ckbdsqbprint2.Enabled = true;
                ckbdsqbprint3.Enabled = true;
                ckbdsqbprint4.Enabled = true;
                ckbdsqbprint5.Enabled = true;
                ckbdsqbprint6.Enabled = true;
                ckbdsqbprint7.Enabled = true;
               
            }
        }



        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent attaches the Load, Click and CheckedChanged handlers before
        /// base.OnInit, so they are in place for the later page events of this request.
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
            this.linkPrint.Click += new System.EventHandler(this.linkPrint_Click);
            this.AllsdCheckbox.CheckedChanged += new System.EventHandler(this.AllsdCheckbox_CheckedChanged);
            this.AllbdCheckbox.CheckedChanged += new System.EventHandler(this.AllbdCheckbox_CheckedChanged);
            this.Load += new System.EventHandler(this.Page_Load);

        }
		#endregion
	}
}
