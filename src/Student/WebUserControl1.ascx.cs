/*
 * Renders a nine-tab strip for the student detail pages. A hosting page calls SetHotTab with its
 * own tab number. That call fills the image and link arrays from the declared controls, resets
 * every TabStates entry to "1", and gives the chosen tab its left and right images, an empty state
 * and white bold text. The chosen number is kept in ViewState["tabindex"] so a later click can
 * compare against it. Clicking a tab link posts back to ReUrl, which redirects to the page named
 * for that tab unless it is already the current one. When studentid is absent from the query
 * string, all nine links are disabled.
 */
using System;
using System.Data.SqlClient;
using System.Drawing;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using LogicLayer;
using GmisData;

namespace Gmis.Student
{
    /// <summary>
    /// student_infotab 的摘要说明。
    /// </summary>
    public class student_infotab : PageBaseWebControl
    {
        /// <summary>
        /// Each tab uses two images: tab n uses the images at 2(n-1) and 2(n-1)+1, so IMG16 and
        /// IMG17 belong to tab 9. SetImg copies them into img.
        /// </summary>
        protected HtmlImage IMG0;
        protected HtmlImage IMG1;
        protected HtmlImage IMG2;
        protected HtmlImage IMG3;
        protected HtmlImage IMG4;
        protected HtmlImage IMG5;
        protected HtmlImage IMG6;
        protected HtmlImage IMG7;
        protected HtmlImage IMG8;
        protected HtmlImage IMG9;
        protected HtmlImage IMG10;
        protected HtmlImage IMG11;
        protected HtmlImage IMG12;
        protected HtmlImage IMG13;
        protected HtmlImage IMG14;
        protected HtmlImage IMG15;
        protected HtmlImage IMG16;
        /// <summary>
        /// Links for tabs 1 to 9; SetCmd stores cmdMrN at cmd[N] and leaves cmd[0] unset.
        /// </summary>
        protected System.Web.UI.WebControls.LinkButton cmdMr1;
        protected System.Web.UI.WebControls.LinkButton cmdMr2;
        protected System.Web.UI.WebControls.LinkButton cmdMr3;
        protected System.Web.UI.WebControls.LinkButton cmdMr4;
        protected System.Web.UI.WebControls.LinkButton cmdMr5;
        protected System.Web.UI.WebControls.LinkButton cmdMr6;
        protected System.Web.UI.WebControls.LinkButton cmdMr7;
        protected System.Web.UI.WebControls.LinkButton cmdMr8;
        protected System.Web.UI.WebControls.LinkButton cmdMr9;
        protected HtmlImage IMG17;

        /// <summary>
        /// Filled only by SetImg, so it holds nulls until SetHotTab runs.
        /// </summary>
        private HtmlImage[] img = new HtmlImage[18];
        /// <summary>
        /// Indexed directly by tab number 1 to 9; slot 0 is never assigned.
        /// </summary>
        private System.Web.UI.WebControls.LinkButton[] cmd = new System.Web.UI.WebControls.LinkButton[10];
        private string[] strValue = new string[40];
        /// <summary>
        /// One entry per tab number. BackImg sets every entry to "1", and SetHotTab clears the
        /// selected tab's entry to an empty string. SetHotTab only ever selects indexes 1 to 9.
        /// </summary>
        protected string[] TabStates = new string[15];

        private void Page_Load(object sender, System.EventArgs e)
        {
            // Runs on every request, postbacks included, so the links stay disabled for as long as
            // studentid is missing or empty.
            if (ts.IsNull(Request.QueryString["studentid"], "").ToString() == "")
            {
                cmdMr1.Enabled = false;
                cmdMr2.Enabled = false;
                cmdMr3.Enabled = false;
                cmdMr4.Enabled = false;
                cmdMr5.Enabled = false;
                cmdMr6.Enabled = false;
                cmdMr7.Enabled=false;
                cmdMr8.Enabled=false;
                cmdMr9.Enabled=false;
            }			
            if (!Page.IsPostBack)
            {
                // The host page's Load runs before this control's. So a page that has already
                // called SetHotTab has stored tabindex, and the tab is applied again here.
                // Otherwise all states are reset to "1" and no tab is highlighted.
                if (ts.IsNull(ViewState["tabindex"], "").ToString() != "")
                    SetHotTab(int.Parse(ViewState["tabindex"].ToString()));
                else
                {
                    this.BackImg();
                }
            }
        }

        /// <summary>
        /// index must be 1 to 9. For index 6, images img[10] and img[11] and link cmd[6] change; 0
        /// or values above 9 fall outside img or cmd and throw. SetImg and SetCmd must run first
        /// because the arrays are empty until then. BackImg must run before TabStates[index] is
        /// cleared so that only one tab ends up selected.
        /// </summary>
        public void SetHotTab(int index)
		{
            SetImg();
            SetCmd();
            BackImg();
            // Stored so that ReUrl, on a later postback, can tell which tab is current.
            ViewState["tabindex"] = index;

            img[2 * (index - 1)].Src = "../images/tab_left.gif";
            img[2 * (index - 1) + 1].Src = "../images/tab_right.gif";
            TabStates[index]="";
            this.cmd[index].ForeColor = System.Drawing.Color.White;
            this.cmd[index].Font.Bold = true;    
		}
        private void SetImg()
        {
            img[0] = IMG0;
            img[1] = IMG1;
            img[2] = IMG2;
            img[3] = IMG3;
            img[4] = IMG4;
            img[5] = IMG5;
            img[6] = IMG6;
            img[7] = IMG7;
            img[8] = IMG8;
            img[9] = IMG9;
            img[10] = IMG10;
            img[11] = IMG11;
            img[12] = IMG12;
            img[13] = IMG13;
            img[14] = IMG14;
            img[15] = IMG15;
            img[16] = IMG16;
            img[17] = IMG17;
        }
        private void SetCmd()
        {
            cmd[1] = cmdMr1;
            cmd[2] = cmdMr2;
            cmd[3] = cmdMr3;
            cmd[4] = cmdMr4;
            cmd[5] = cmdMr5;
            cmd[6] = cmdMr6;
            cmd[7] = cmdMr7;
            cmd[8] = cmdMr8;
            cmd[9] = cmdMr9;
        }
        private void BackImg()
        {
            for (int i = 0; i < TabStates.Length; i++)
                TabStates[i] = "1";
        }
        /// <summary>
        /// Compares as strings. With tabindex 8 and i 8 nothing happens, while i 3 redirects to
        /// student_info3.aspx followed by the query text that getUrlAppData builds from the current
        /// request.
        /// </summary>
        private void ReUrl(int i)
        {
            if (ts.IsNull(ViewState["tabindex"], "").ToString() == i.ToString())
                return;
            Response.Redirect("student_info" + i.ToString() + ".aspx?" + new Commons().getUrlAppData(Request,"XX"));
        }
		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.cmdMr1.Click += new System.EventHandler(this.cmdMr1_Click);
            this.cmdMr2.Click += new System.EventHandler(this.cmdMr2_Click);
            this.cmdMr3.Click += new System.EventHandler(this.cmdMr3_Click);
            this.cmdMr4.Click += new System.EventHandler(this.cmdMr4_Click);
            this.cmdMr5.Click += new System.EventHandler(this.cmdMr5_Click);
            this.cmdMr6.Click += new System.EventHandler(this.cmdMr6_Click);
            this.cmdMr7.Click += new System.EventHandler(this.cmdMr7_Click);
            this.cmdMr8.Click += new System.EventHandler(this.cmdMr8_Click);
            this.cmdMr9.Click += new System.EventHandler(this.cmdMr9_Click);
            this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
        /// <summary>
        /// Each click handler passes its own tab number to ReUrl.
        /// </summary>
        private void cmdMr1_Click(object sender, System.EventArgs e)
        {
            ReUrl(1);
        }

        private void cmdMr2_Click(object sender, System.EventArgs e)
        {
            ReUrl(2);
        }

        private void cmdMr3_Click(object sender, System.EventArgs e)
        {
            ReUrl(3);
        }

        private void cmdMr4_Click(object sender, System.EventArgs e)
        {
            ReUrl(4);
        }

        private void cmdMr5_Click(object sender, System.EventArgs e)
        {
            ReUrl(5);
        }

        private void cmdMr6_Click(object sender, System.EventArgs e)
        {
            ReUrl(6);
        }

        private void cmdMr7_Click(object sender, System.EventArgs e)
        {
            ReUrl(7);
        }

        private void cmdMr8_Click(object sender, System.EventArgs e)
        {
            ReUrl(8);
        }

        private void cmdMr9_Click(object sender, System.EventArgs e)
        {
            ReUrl(9);
        }
    }
}
