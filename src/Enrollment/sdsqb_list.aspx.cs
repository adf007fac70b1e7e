/*
 * Collects the printable sections the user ticks, from an sd group and a bd group of checkboxes,
 * into one comma-terminated token string such as "sd1,bd3,". The string is stored in session under
 * "prnt", and a script then opens sdsqb_print.aspx in a new window. Two group checkboxes either
 * tick and lock every box of their group, or clear and unlock them. Page_Load only reads xxdm from
 * syspara and may redirect, so all other work happens in postback handlers. ASP.NET raises
 * CheckedChanged events before the LinkButton Click, so a group toggle posted together with a
 * print request is applied before the string is built.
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
    /// Derives from PageBase, unlike the talraro variant, which derives from Page directly.
    /// </summary>
    public class sdsqb_list :PageBase
    {
        protected System.Web.UI.WebControls.LinkButton cmdAdd;
        /// <summary>
        /// The sd group: in linkPrint_Click, each ticked cksdsqbprintN adds the token sdN.
        /// </summary>
        protected System.Web.UI.WebControls.CheckBox cksdsqbprint1;
        protected System.Web.UI.WebControls.CheckBox cksdsqbprint2;
        protected System.Web.UI.WebControls.LinkButton linkPrint;
        protected System.Web.UI.WebControls.CheckBox cksdsqbprint3;
        protected System.Web.UI.WebControls.CheckBox cksdsqbprint4;
        /// <summary>
        /// AllsdCheckbox and AllbdCheckbox drive the group handlers below; their own state never
        /// enters the print string.
        /// </summary>
        protected System.Web.UI.WebControls.CheckBox AllsdCheckbox;
        protected System.Web.UI.WebControls.CheckBox AllbdCheckbox;
        protected System.Web.UI.WebControls.CheckBox cksdsqbprint5;
        protected System.Web.UI.WebControls.CheckBox cksdsqbprint7;
        protected System.Web.UI.WebControls.CheckBox cksdsqbprint6;
        protected System.Web.UI.WebControls.CheckBox ckbdsqbprint1;
        protected System.Web.UI.WebControls.CheckBox ckbdsqbprint2;
        protected System.Web.UI.WebControls.CheckBox ckbdsqbprint3;
        protected System.Web.UI.WebControls.CheckBox ckbdsqbprint4;
        protected System.Web.UI.WebControls.CheckBox ckbdsqbprint5;
        protected System.Web.UI.WebControls.CheckBox ckbdsqbprint6;
        protected System.Web.UI.WebControls.CheckBox ckbdsqbprint10;
        protected System.Web.UI.WebControls.CheckBox ckbdsqbprint7;
        protected System.Web.UI.WebControls.CheckBox ckbdsqbprint8;
        protected System.Web.UI.WebControls.CheckBox ckbdsqbprint9;
        protected System.Web.UI.WebControls.CheckBox cksdsqbprint8;
        protected System.Web.UI.WebControls.CheckBox cksdsqbprint9;
        protected System.Web.UI.WebControls.CheckBox cksdsqbprint10;
        protected System.Web.UI.WebControls.CheckBox cksdsqbprint11;
        protected System.Web.UI.WebControls.CheckBox ckbdsqbprint11;
        protected System.Web.UI.WebControls.CheckBox ckbdsqbprint12;
        protected System.Web.UI.WebControls.CheckBox ckbdsqbprint13;
        protected System.Web.UI.WebControls.CheckBox ckbdsqbprint14;
        protected System.Web.UI.WebControls.CheckBox ckbdsqbprint15;
        protected System.Web.UI.WebControls.CheckBox ckbdsqbprint16;
        protected System.Web.UI.WebControls.Label AnalysisLabel;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
      

        private void Page_Load(object sender, System.EventArgs e)
        {
            // When syspara reports school code 10058, this page hands over to the talraro variant
            // before anything else runs, and the 'true' argument ends the current response.
            if (PageCtrl.ExecuteScalar(" select xxdm from syspara ") == "10058")
                Response.Redirect("sdsqb_list_talraro.aspx",true);




        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent attaches the handlers before base.OnInit, so they are in place when
        /// Load and the postback events fire.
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
            this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
            this.AllsdCheckbox.CheckedChanged += new System.EventHandler(this.AllsdCheckbox_CheckedChanged);
            this.AllbdCheckbox.CheckedChanged += new System.EventHandler(this.AllbdCheckbox_CheckedChanged);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        /// <summary>
        /// Appends one token per ticked box, in the fixed order of the checks below: sd1–sd4,
        /// sd8–sd11, sd5–sd7, then bd1–bd3, bd11–bd16, bd4, bd7–bd10. The string follows that order
        /// rather than numeric order; for example, ticking sd5 and sd9 gives "sd9,sd5,". Each token
        /// carries its own trailing comma, so any non-empty result ends with a comma.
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
            // sd8 to sd11 are checked before sd5 to sd7, so their tokens come earlier in the
            // string.
            if (cksdsqbprint8.Checked == true)
            {
                PrintString = PrintString + "sd8,";
            }
            if (cksdsqbprint9.Checked == true)
            {
                PrintString = PrintString + "sd9,";
            }
            if (cksdsqbprint10.Checked == true)
            {
                PrintString = PrintString + "sd10,";
            }
            if (cksdsqbprint11.Checked == true)
            {
                PrintString = PrintString + "sd11,";
            }
            if (cksdsqbprint5.Checked == true)
            {
                PrintString = PrintString + "sd5,";
            }
            if (cksdsqbprint6.Checked == true)
            {
                PrintString = PrintString + "sd6,";
            }
            if (cksdsqbprint7.Checked == true)
            {
                PrintString = PrintString + "sd7,";
            }

            // The bd tokens always follow every sd token, whatever was ticked.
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

            // bd11 to bd16 come directly after bd3 and before bd4 in the string.
            if (ckbdsqbprint11.Checked == true)
            {
                PrintString = PrintString + "bd11,";
            }
            if (ckbdsqbprint12.Checked == true)
            {
                PrintString = PrintString + "bd12,";
            }
            if (ckbdsqbprint13.Checked == true)
            {
                PrintString = PrintString + "bd13,";
            }
            if (ckbdsqbprint14.Checked == true)
            {
                PrintString = PrintString + "bd14,";
            }
            if (ckbdsqbprint15.Checked == true)
            {
                PrintString = PrintString + "bd15,";
            }
            if (ckbdsqbprint16.Checked == true)
            {
                PrintString = PrintString + "bd16,";
            }

            if (ckbdsqbprint4.Checked == true)
            {
                PrintString = PrintString + "bd4,";
            }
            if (ckbdsqbprint7.Checked == true)
            {
                PrintString = PrintString + "bd7,";
            }
            if (ckbdsqbprint8.Checked == true)
            {
                PrintString = PrintString + "bd8,";
            }
            if (ckbdsqbprint9.Checked == true)
            {
                PrintString = PrintString + "bd9,";
            }
            if (ckbdsqbprint10.Checked == true)
            {
                PrintString = PrintString + "bd10,";
            }
            // Nothing ticked: a message is shown, and neither the session value nor the print
            // window is touched, so an earlier "prnt" value stays in session.
            if (PrintString == "")
                
             PageCtrl.ShowMessage(this, "请选择打印的项目！");
            else
            {
                // The browser resolves this against the current page's URL: one folder up, then
                // into xkjsb.
                string FilePath = "../xkjsb/sdsqb_print.aspx";
                // The selection is handed over under this session key rather than in the URL. The
                // talraro page writes the same key, so whichever page prints last in a session
                // sets the value.
                Session["prnt"] = PrintString;
                // The script is written straight into the response output, so the window opens
                // when the browser renders this postback's reply.
                Response.Write("<script language=javascript>window.open('" + FilePath + "')</script>");
            }
        
        }

        /// <summary>
        /// Ticking sets all eleven sd boxes checked and disabled, so they cannot be unticked one by
        /// one. Unticking clears all eleven and re-enables them, so individual picks made before
        /// ticking are lost rather than restored. The handler runs on the first postback after the
        /// group box changes state.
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
                cksdsqbprint6.Checked = true;
                cksdsqbprint7.Checked = true;
                cksdsqbprint8.Checked = true;
                cksdsqbprint9.Checked = true;
                cksdsqbprint10.Checked = true;
                cksdsqbprint11.Checked = true;
                // Locked boxes still count as ticked for linkPrint_Click, because it reads only
                // Checked.
                cksdsqbprint1.Enabled = false;
                cksdsqbprint2.Enabled = false;
                cksdsqbprint3.Enabled = false;
                cksdsqbprint4.Enabled = false;
                cksdsqbprint5.Enabled = false;
                cksdsqbprint6.Enabled = false;
                cksdsqbprint7.Enabled = false;
                cksdsqbprint8.Enabled = false;
                cksdsqbprint9.Enabled = false;
                cksdsqbprint10.Enabled = false;
                cksdsqbprint11.Enabled = false;

            }
            else
            {
                cksdsqbprint1.Checked = false;
                cksdsqbprint2.Checked = false;
                cksdsqbprint3.Checked = false;
                cksdsqbprint4.Checked = false;
                cksdsqbprint5.Checked = false;
                cksdsqbprint6.Checked = false;
                cksdsqbprint7.Checked = false;
                cksdsqbprint8.Checked = false;
                cksdsqbprint9.Checked = false;
                cksdsqbprint10.Checked = false;
                cksdsqbprint11.Checked = false;
                cksdsqbprint1.Enabled = true;
                cksdsqbprint2.Enabled = true;
                cksdsqbprint3.Enabled = true;
                cksdsqbprint4.Enabled = true;
                cksdsqbprint5.Enabled = true;
                cksdsqbprint6.Enabled = true;
                cksdsqbprint7.Enabled = true;
                cksdsqbprint8.Enabled = true;
                cksdsqbprint9.Enabled = true;
                cksdsqbprint10.Enabled = true;
                cksdsqbprint11.Enabled = true;
            }
        }

        /// <summary>
        /// Same scheme for the sixteen bd boxes, ckbdsqbprint1 to ckbdsqbprint16.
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
                ckbdsqbprint8.Checked = true;
                ckbdsqbprint9.Checked = true;
                ckbdsqbprint10.Checked = true;
                ckbdsqbprint11.Checked = true;
                ckbdsqbprint12.Checked = true;
                ckbdsqbprint13.Checked = true;
                ckbdsqbprint14.Checked = true;
                ckbdsqbprint15.Checked = true;
                ckbdsqbprint16.Checked = true;

                // Disabling happens after checking, which leaves every bd box ticked and locked
                // until the group box is cleared.
                ckbdsqbprint1.Enabled = false;
                ckbdsqbprint2.Enabled = false;
                ckbdsqbprint3.Enabled = false;
                ckbdsqbprint4.Enabled = false;
                ckbdsqbprint5.Enabled = false;
                ckbdsqbprint6.Enabled = false;
                ckbdsqbprint7.Enabled = false;
                ckbdsqbprint8.Enabled = false;
                ckbdsqbprint9.Enabled = false;
                ckbdsqbprint10.Enabled = false;
                ckbdsqbprint11.Enabled = false;
                ckbdsqbprint12.Enabled = false;
                ckbdsqbprint13.Enabled = false;
                ckbdsqbprint14.Enabled = false;
                ckbdsqbprint15.Enabled = false;
                ckbdsqbprint16.Enabled = false;
            }
            else
            {
                // Clearing is not a restore: every bd box ends unticked, even if it was ticked
                // before the group box was.
                ckbdsqbprint1.Checked = false;
                ckbdsqbprint2.Checked = false;
                ckbdsqbprint3.Checked = false;
                ckbdsqbprint4.Checked = false;
                ckbdsqbprint5.Checked = false;
                ckbdsqbprint6.Checked = false;
                ckbdsqbprint7.Checked = false;
                ckbdsqbprint8.Checked = false;
                ckbdsqbprint9.Checked = false;
                ckbdsqbprint10.Checked = false;
                ckbdsqbprint11.Checked = false;
                ckbdsqbprint12.Checked = false;
                ckbdsqbprint13.Checked = false;
                ckbdsqbprint14.Checked = false;
                ckbdsqbprint15.Checked = false;
                ckbdsqbprint16.Checked = false;


                ckbdsqbprint1.Enabled = true;
                ckbdsqbprint2.Enabled = true;
                ckbdsqbprint3.Enabled = true;
                ckbdsqbprint4.Enabled = true;
                ckbdsqbprint5.Enabled = true;
                ckbdsqbprint6.Enabled = true;
                ckbdsqbprint7.Enabled = true;
                ckbdsqbprint8.Enabled = true;
                ckbdsqbprint9.Enabled = true;
                ckbdsqbprint10.Enabled = true;
                ckbdsqbprint11.Enabled = true;
                ckbdsqbprint12.Enabled = true;
                ckbdsqbprint13.Enabled = true;
                ckbdsqbprint14.Enabled = true;
                ckbdsqbprint15.Enabled = true;
                ckbdsqbprint16.Enabled = true;
            }
        }

        private void cmdAdd_Click(object sender, System.EventArgs e)
        {
        }

      

        
    }
}
