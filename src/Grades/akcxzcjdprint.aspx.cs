/*
 * A menu page of six link buttons. Each button sets all six session flags so that its own is "1"
 * and the rest are "0". It then registers a startup script that opens akcxzcjdprint1.aspx and
 * closes the current window. Page_Load does nothing, so the page only acts when a button posts
 * back.
 */
using System;
using System.ComponentModel;

using System.Web.UI;
using System.Web.UI.WebControls;
using Belbedor.Common;
using BelbedorReport;
using GmisData;

namespace Gmis.Grades
{
	public class akcxzcjdprint :Belbedor.Common.PageBase
	{ 
		protected System.Web.UI.WebControls.LinkButton ssxwk;
		protected System.Web.UI.WebControls.LinkButton ssbxk;
		protected System.Web.UI.WebControls.LinkButton ssxxk;
		protected System.Web.UI.WebControls.LinkButton bsxwk;
		protected System.Web.UI.WebControls.LinkButton ssbuxk;
		protected System.Web.UI.WebControls.LinkButton bsxxk;
		private void Page_Load(object sender, System.EventArgs e)
		{
			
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
			this.ssxwk.Click += new System.EventHandler(this.ssxwk_Click);
			this.ssbxk.Click += new System.EventHandler(this.ssbxk_Click);
			this.ssxxk.Click += new System.EventHandler(this.ssxxk_Click);
			this.bsxwk.Click += new System.EventHandler(this.bsxwk_Click);
			this.bsxxk.Click += new System.EventHandler(this.bsxxk_Click);
			this.ssbuxk.Click += new System.EventHandler(this.ssbuxk_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void ssxwk_Click(object sender, System.EventArgs e)
		{
			// All six flags are written on every click, so a "1" left from an earlier choice is
			// always cleared.
			this.Session["ssxwk"]="1";
			this.Session["ssbxk"]="0";
			this.Session["ssxxk"]="0";
			this.Session["ssbuxk"]="0";
			this.Session["bsxwk"]="0";
			this.Session["bsxxk"]="0";
			// The same script key "1" is used by every handler, and only one handler runs per
			// postback. The comma runs window.open and then window.close, and close ignores its
			// argument.
			this.Page.RegisterStartupScript("1","<script language=javascript>window.open('akcxzcjdprint1.aspx'),window.close('akcxzcjdprint.aspx')</script>");
		}

		private void ssbxk_Click(object sender, System.EventArgs e)
		{
			this.Session["ssxwk"]="0";
			// Same pattern as ssxwk_Click, with only ssbxk set to "1".
			this.Session["ssbxk"]="1";
			this.Session["ssxxk"]="0";
			this.Session["ssbuxk"]="0";
			this.Session["bsxwk"]="0";
			this.Session["bsxxk"]="0";
			this.Page.RegisterStartupScript("1","<script language=javascript>window.open('akcxzcjdprint1.aspx'),window.close('akcxzcjdprint.aspx')</script>");
		}

		private void ssxxk_Click(object sender, System.EventArgs e)
		{
			this.Session["ssxwk"]="0";
			this.Session["ssbxk"]="0";
			// Same pattern, with only ssxxk set to "1".
			this.Session["ssxxk"]="1";
			this.Session["ssbuxk"]="0";
			this.Session["bsxwk"]="0";
			this.Session["bsxxk"]="0";
			this.Page.RegisterStartupScript("1","<script language=javascript>window.open('akcxzcjdprint1.aspx'),window.close('akcxzcjdprint.aspx')</script>");
		}

		private void bsxwk_Click(object sender, System.EventArgs e)
		{
			this.Session["ssxwk"]="0";
			this.Session["ssbxk"]="0";
			this.Session["ssxxk"]="0";
			this.Session["ssbuxk"]="0";
			// Same pattern, with only bsxwk set to "1".
			this.Session["bsxwk"]="1";
			this.Session["bsxxk"]="0";
			this.Page.RegisterStartupScript("1","<script language=javascript>window.open('akcxzcjdprint1.aspx'),window.close('akcxzcjdprint.aspx')</script>");
		}

		private void bsxxk_Click(object sender, System.EventArgs e)
		{
			this.Session["ssxwk"]="0";
			this.Session["ssbxk"]="0";
			this.Session["ssxxk"]="0";
			this.Session["ssbuxk"]="0";
			this.Session["bsxwk"]="0";
			// Same pattern, with only bsxxk set to "1".
			this.Session["bsxxk"]="1";
			this.Page.RegisterStartupScript("1","<script language=javascript>window.open('akcxzcjdprint1.aspx'),window.close('akcxzcjdprint.aspx')</script>");
		}

		private void ssbuxk_Click(object sender, System.EventArgs e)
		{
			this.Session["ssxwk"]="0";
			this.Session["ssbxk"]="0";
			this.Session["ssxxk"]="0";
			// Same pattern, with only ssbuxk set to "1"; the flag order matches the other
			// handlers.
			this.Session["ssbuxk"]="1";
			this.Session["bsxwk"]="0";
			this.Session["bsxxk"]="0";
			this.Page.RegisterStartupScript("1","<script language=javascript>window.open('akcxzcjdprint1.aspx'),window.close('akcxzcjdprint.aspx')</script>");
		}
	}
}
