/*
 * Drives a ten-tab strip for a multi-section form: each LinkButton click maps its tab number
 * through the pages table and redirects to that section's page, appending the query data built by
 * Commons.getUrlAppData. SetHotTab marks the current tab. It fills the img and cmd arrays from the
 * designer fields, resets every TabFlags entry to "1", then clears the flag, swaps the two edge
 * images and bolds the button for the chosen tab. The chosen index is kept in ViewState so that
 * ReUrl can skip a redirect to the tab already shown. The applicant id is carried between sections
 * in Session["ssdssqbuserid"].
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using GmisData;
using Nsoft.Common;
namespace Gmis.ProjectApplication.SummaryPrint
{
	public class ssdssqbTab : Nsoft.Common.PageBaseWebControl
	{
		protected System.Web.UI.WebControls.LinkButton cmdMr3;
		protected System.Web.UI.WebControls.LinkButton cmdMr31;
		protected System.Web.UI.WebControls.LinkButton cmdMr32;
		protected System.Web.UI.WebControls.LinkButton cmdMr33;
		protected System.Web.UI.WebControls.LinkButton cmdMr34;
		protected System.Web.UI.WebControls.LinkButton cmdMr35;
		protected System.Web.UI.WebControls.LinkButton cmdMr36;
		protected System.Web.UI.WebControls.LinkButton cmdMr37;
		protected System.Web.UI.WebControls.LinkButton cmdMr38;
		protected System.Web.UI.WebControls.LinkButton cmdMr39;
		///	<summary>
		///	变量的定义
		///	</summary>	

		protected System.Web.UI.HtmlControls.HtmlImage   IMG0;
		protected System.Web.UI.HtmlControls.HtmlImage   IMG1;
		protected System.Web.UI.HtmlControls.HtmlImage   IMG2;
		protected System.Web.UI.HtmlControls.HtmlImage   IMG3;
		protected System.Web.UI.HtmlControls.HtmlImage   IMG4;
		protected System.Web.UI.HtmlControls.HtmlImage   IMG5;
		protected System.Web.UI.HtmlControls.HtmlImage   IMG6;
		protected System.Web.UI.HtmlControls.HtmlImage   IMG7;
		protected System.Web.UI.HtmlControls.HtmlImage   IMG8;
		protected System.Web.UI.HtmlControls.HtmlImage   IMG9;
		protected System.Web.UI.HtmlControls.HtmlImage   IMG10;
		protected System.Web.UI.HtmlControls.HtmlImage   IMG11;
		protected System.Web.UI.HtmlControls.HtmlImage   IMG12;
		protected System.Web.UI.HtmlControls.HtmlImage   IMG13;
		protected System.Web.UI.HtmlControls.HtmlImage   IMG14;
		protected System.Web.UI.HtmlControls.HtmlImage   IMG15;
		protected System.Web.UI.HtmlControls.HtmlImage   IMG16;
		protected System.Web.UI.HtmlControls.HtmlImage   IMG17;
		protected System.Web.UI.HtmlControls.HtmlImage   IMG18;
		protected System.Web.UI.HtmlControls.HtmlImage   IMG19;
		/// <summary>
		/// Two images per tab, left edge then right edge: tab n uses slots 2(n-1) and 2(n-1)+1.
		/// </summary>
		private System.Web.UI.HtmlControls.HtmlImage[] img=new HtmlImage[20];
		/// <summary>
		/// Indexed by tab number 1 to 10, so slot 0 is never filled.
		/// </summary>
		private System.Web.UI.WebControls.LinkButton[] cmd=new System.Web.UI.WebControls.LinkButton[11];
		/// <summary>
		/// Per-tab flag, also indexed 1 to 10 and protected so the page markup can read it; "1"
		/// means a tab is not current and "" marks the current one.
		/// </summary>
		protected string[] TabFlags=new string[11];
	
		private string[] strValue = new string[40];
		///	<summary>
		///	页面初始化事件
		///	</summary>	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// When no applicant id comes from the session, and on a first request none comes from
			// the query string either, cmdMr31 through cmdMr39 are disabled, leaving cmdMr3 as the
			// only enabled section button.
			if(ts.IsNull(Session["ssdssqbuserid"],"").ToString()=="" && (Page.IsPostBack || ts.IsNull(Request.QueryString["id"],"").ToString()==""))
			{
				cmdMr31.Enabled = false;
				cmdMr31.Enabled = false;
				cmdMr32.Enabled = false;
				cmdMr33.Enabled = false;
				cmdMr34.Enabled = false;
				cmdMr35.Enabled = false;
				cmdMr36.Enabled = false;
				cmdMr37.Enabled = false;
				cmdMr38.Enabled = false;
				cmdMr39.Enabled = false;
			}
			if(!Page.IsPostBack)
			{
				// This runs on every first request, so a missing id query value overwrites the
				// session with an empty string.
				Session["ssdssqbuserid"] = ts.IsNull(Request.QueryString["id"],"").ToString();

				// A tab index already in ViewState comes from an earlier SetHotTab call, so it is
				// reapplied; otherwise every tab starts unmarked.
				if(ts.IsNull(ViewState["tabindex"],"").ToString()!="")
					SetHotTab(int.Parse(ViewState["tabindex"].ToString())) ;
				else
					BackImg();
			}
		}
		//设置当前tab页
		public void SetHotTab(int index)
		{
			// The arrays start empty, so both must be filled before they are indexed below;
			// BackImg clears any earlier current tab before the new one is marked.
			SetImg();
			SetCmd();
			BackImg();
			ViewState["tabindex"] = index;
			// The valid index range is 1 to 10: index 3 sets img[4] and img[5], while 0 or 11
			// throws IndexOutOfRangeException here or on cmd.
			img[2*(index-1)].Src="../../images/tab_left.gif";
			img[2*(index-1)+1].Src="../../images/tab_right.gif";
			TabFlags[index] = "";
			cmd[index].ForeColor=System.Drawing.Color.White;
			cmd[index].Font.Bold=true;
		}
		//初始化数组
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
			img[18] = IMG18;
			img[19] = IMG19;
		}
		//初始化数组
		private void SetCmd()
		{
			cmd[1] = cmdMr3;
			cmd[2] = cmdMr31;
			cmd[3] = cmdMr32;
			cmd[4] = cmdMr33;
			cmd[5] = cmdMr34;
			cmd[6] = cmdMr35;
			cmd[7] = cmdMr36;
			cmd[8] = cmdMr37;
			cmd[9] = cmdMr38;
			cmd[10] = cmdMr39;
		}
		//tab背景图设为初始值
		private void BackImg()
		{
			for(int i=0;i<TabFlags.Length;i++)
				TabFlags[i]="1";
		}
		/// <summary>
		/// Slot 0 is blank so that tab number n indexes the table directly, the same numbering cmd
		/// and TabFlags use.
		/// </summary>
		private static string[] pages = {"", "SupervisorApplicationPage", "PersonalSummaryPage", "WorkExperiencePage", "PublicationsPage", "PublicationsPage2", "AwardsPage", "ResultRecordPage", "ProjectRecordPage", "TeachingCoursePage", "CurrentMembersPage"};
		//跳转页面
		private void ReUrl(int i)
		{
			// Clicking the tab that is already current does nothing; the check compares the number
			// as a string with the ViewState value.
			if(ts.IsNull(ViewState["tabindex"],"").ToString() == i.ToString()) return;
			// Section n maps to page pages[n].
			Response.Redirect(pages[i]+".aspx?"+new Commons().getUrlAppData(Request,"X"));
		}
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit so the click and Load handlers are attached
		/// before Load is raised.
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			//
			// 设计器支持所必需的
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		///	<summary>
		///	设计器支持所需的方法 - 不要使用代码编辑器修改
		///	此方法的内容。
		///	</summary>
		private void InitializeComponent()
		{    
			this.cmdMr3.Click += new System.EventHandler(this.cmdMr3_Click);
			this.cmdMr31.Click += new System.EventHandler(this.cmdMr31_Click);
			this.cmdMr32.Click += new System.EventHandler(this.cmdMr32_Click);
			this.cmdMr33.Click += new System.EventHandler(this.cmdMr33_Click);
			this.cmdMr34.Click += new System.EventHandler(this.cmdMr34_Click);
			this.cmdMr35.Click += new System.EventHandler(this.cmdMr35_Click);
			this.cmdMr36.Click += new System.EventHandler(this.cmdMr36_Click);
			this.cmdMr37.Click += new System.EventHandler(this.cmdMr37_Click);
			this.cmdMr38.Click += new System.EventHandler(this.cmdMr38_Click);
			this.cmdMr39.Click += new System.EventHandler(this.cmdMr39_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		private void cmdMr3_Click(object sender, System.EventArgs e)
		{
			// Response.Redirect with one argument ends the request, so the next line runs only
			// when tab 1 was already current and ReUrl returned early.
			ReUrl(1);
			Session["ssdssqbuserid"] = ts.IsNull(Session["ssdssqbuserid"],"").ToString();
		}
		private void cmdMr31_Click(object sender, System.EventArgs e) { ReUrl(2); }
		private void cmdMr32_Click(object sender, System.EventArgs e){ ReUrl(3); }
		private void cmdMr33_Click(object sender, System.EventArgs e) { ReUrl(4); }
		private void cmdMr34_Click(object sender, System.EventArgs e) { ReUrl(5); }
		private void cmdMr35_Click(object sender, System.EventArgs e) { ReUrl(6); }
		private void cmdMr36_Click(object sender, System.EventArgs e) { ReUrl(7); }
		private void cmdMr37_Click(object sender, System.EventArgs e) { ReUrl(8); }
		private void cmdMr38_Click(object sender, System.EventArgs e) { ReUrl(9); }
		private void cmdMr39_Click(object sender, System.EventArgs e) { ReUrl(10); }
	}
}
