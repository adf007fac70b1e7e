/*
 * Renders a row of fifteen tab links and highlights one of them. The selected tab gets the
 * tab_left/tab_right images on its image pair, plus bold white link text. Clicking a tab redirects
 * to the page mapped to that tab's number, unless that tab is already the one recorded in
 * ViewState. An id from the query string is kept in Session on the first request, and when it is
 * empty every tab link is disabled. SetHotTab fills the image and link arrays before using them,
 * so it is the entry point for highlighting.
 */
using System;
using System.Data.SqlClient;
using GmisData;
using Nsoft.Common;
using System.Drawing;
using System.Drawing.Drawing2D;
using Microsoft.Web.UI.WebControls;
namespace Gmis.DeclarationPages
{
	public class bsdssqbTab : Nsoft.Common.PageBaseWebControl
	{
		protected System.Web.UI.HtmlControls.HtmlImage IMG0;
		protected System.Web.UI.HtmlControls.HtmlImage IMG1;
		protected System.Web.UI.HtmlControls.HtmlImage IMG2;
		protected System.Web.UI.HtmlControls.HtmlImage IMG3;
		protected System.Web.UI.HtmlControls.HtmlImage IMG4;
		protected System.Web.UI.HtmlControls.HtmlImage IMG5;
		protected System.Web.UI.HtmlControls.HtmlImage IMG6;
		protected System.Web.UI.HtmlControls.HtmlImage IMG7;
		protected System.Web.UI.HtmlControls.HtmlImage IMG8;
		protected System.Web.UI.HtmlControls.HtmlImage IMG9;
		protected System.Web.UI.HtmlControls.HtmlImage IMG10;
		protected System.Web.UI.HtmlControls.HtmlImage IMG11;
		protected System.Web.UI.HtmlControls.HtmlImage IMG12;
		protected System.Web.UI.HtmlControls.HtmlImage IMG13;
		protected System.Web.UI.HtmlControls.HtmlImage IMG14;
		protected System.Web.UI.HtmlControls.HtmlImage IMG15;
		protected System.Web.UI.HtmlControls.HtmlImage IMG16;
		protected System.Web.UI.HtmlControls.HtmlImage IMG17;
		protected System.Web.UI.HtmlControls.HtmlImage IMG18;
		protected System.Web.UI.HtmlControls.HtmlImage IMG19;
		protected System.Web.UI.HtmlControls.HtmlImage IMG20;
		protected System.Web.UI.HtmlControls.HtmlImage IMG21;
		
		protected System.Web.UI.HtmlControls.HtmlImage IMG23;
		
		protected System.Web.UI.HtmlControls.HtmlImage IMG24;
		protected System.Web.UI.HtmlControls.HtmlImage IMG25;
		protected System.Web.UI.HtmlControls.HtmlImage IMG26;
		protected System.Web.UI.HtmlControls.HtmlImage IMG27;
		protected System.Web.UI.HtmlControls.HtmlImage IMG28;
		
		protected System.Web.UI.WebControls.LinkButton cmdMr1;
		protected System.Web.UI.WebControls.LinkButton cmdMr2;
		protected System.Web.UI.WebControls.LinkButton cmdMr3;
		protected System.Web.UI.WebControls.LinkButton cmdMr4;
		protected System.Web.UI.WebControls.LinkButton cmdMr5;
		protected System.Web.UI.WebControls.LinkButton cmdMr6;
		protected System.Web.UI.WebControls.LinkButton cmdMr7;
		
		protected System.Web.UI.WebControls.LinkButton cmdMr8;
		protected System.Web.UI.WebControls.LinkButton cmdMr9;
		protected System.Web.UI.WebControls.LinkButton cmdMr10;
		
		protected System.Web.UI.WebControls.LinkButton cmdMr11;
		protected System.Web.UI.WebControls.LinkButton cmdMr12;
		protected System.Web.UI.WebControls.LinkButton cmdMr13;
		protected System.Web.UI.WebControls.LinkButton cmdMr14;
		
		/// <summary>
		/// Slots pair up per tab: tab n uses img[2(n-1)] for its left edge and img[2(n-1)+1] for
		/// its right, so 30 slots cover tabs 1 to 15.
		/// </summary>
		private System.Web.UI.HtmlControls.HtmlImage[] img = new System.Web.UI.HtmlControls.HtmlImage[30];
		/// <summary>
		/// Indexed by tab number 1 to 15 to match the cmdMr names and the pages table; slot 0 is
		/// never assigned.
		/// </summary>
		private System.Web.UI.WebControls.LinkButton[] cmd = new System.Web.UI.WebControls.LinkButton[16];
		/// <summary>
		/// One flag per tab index: BackImg sets every entry to "1", then SetHotTab sets the
		/// selected tab's entry to an empty string.
		/// </summary>
		protected String[] b = new String[16];

		protected System.Web.UI.HtmlControls.HtmlImage IMG22;

		protected System.Web.UI.WebControls.LinkButton cmdMr15;

		protected System.Web.UI.HtmlControls.HtmlImage IMG29;
		
		private String[] strValue=new String[41];

		#region Page_Load

		private void Page_Load(object sender, System.EventArgs e)
		{
			// On the first request only, the id from the query string is stored in Session;
			// postbacks reuse that stored value.
			if (!Page.IsPostBack)
				this.Session["bsdssqbuserid"] = ts.IsNull(Request.QueryString["id"],"").ToString();
			// With no stored id, every tab link is disabled, so none of the click handlers can
			// reach ReUrl.
			if( ts.IsNull(Session["bsdssqbuserid"],"").ToString() == "")
			{
				cmdMr1.Enabled = false ;
				cmdMr2.Enabled = false ;
				cmdMr3.Enabled = false ;
				cmdMr4.Enabled = false ;
				cmdMr5.Enabled = false ;
				cmdMr6.Enabled = false ;
				cmdMr7.Enabled = false ;
				cmdMr8.Enabled = false ;
				cmdMr9.Enabled = false ;
				cmdMr10.Enabled = false ;
				cmdMr11.Enabled = false ;
				cmdMr12.Enabled = false ;
				cmdMr13.Enabled = false ;
				cmdMr14.Enabled = false ;
				cmdMr15.Enabled = false ;

			}
            if (!Page.IsPostBack)
            {	
				
				this.Session["bsdssqbuserid"] = ts.IsNull(Request.QueryString["id"],"").ToString();

				// A stored tab index restores the highlight; otherwise only the flags in b are
				// reset and no tab is highlighted.
				if( ts.IsNull(ViewState["tabindex"],"").ToString() != "" )
					{
					SetHotTab(Int32.Parse(ViewState["tabindex"].ToString()));
					}else
					{
					BackImg();
					}
			}
		}

		#endregion

		/// <summary>  
		/// 页面打开时候初始化Tab
		/// </summary>
		public void SetHotTab(int index)
		{
			// SetImg and SetCmd must run first because img and cmd start with null slots. index
			// must be 1 to 15: for index 3 the images are img[4] and img[5], and cmd[3] turns bold
			// white.
			SetImg();
			SetCmd();
			BackImg();
			// Stored so that ReUrl can tell which tab is current and skip redirecting to it.
			ViewState["tabindex"]=index;
            img[2 * (index - 1)].Src = "../../images/tab_left.gif";
			img[2*(index-1)+1].Src="../../images/tab_right.gif";
			// Only the chosen tab's flag is cleared; the BackImg call just above set all the
			// others to "1".
			b[index]="";
			cmd[index].ForeColor=Color.White;
			cmd[index].Font.Bold=true;
		}

		/// <summary>
		/// Copies the IMG fields into img in numeric order so SetHotTab can reach a tab's two
		/// images by arithmetic on its number.
		/// </summary>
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
			img[20] = IMG20;
			img[21] = IMG21;

			img[22] = IMG22;

			img[23] = IMG23;
			img[24] = IMG24;
			img[25] = IMG25;
			img[26] = IMG26;
			img[27] = IMG27;
			img[28] = IMG28; 
			img[29] = IMG29;
		    
		}

		/// <summary>
		/// Fills cmd[1] to cmd[15] so that the tab number is also the array index; cmd[0] stays
		/// null.
		/// </summary>
		private void SetCmd()
		{
			cmd[1]  = cmdMr1 ;
			cmd[2]  = cmdMr2 ;
			cmd[3]  = cmdMr3 ;
			cmd[4]  = cmdMr4 ;
			cmd[5]  = cmdMr5 ;
			cmd[6]  = cmdMr6 ;
			cmd[7]  = cmdMr7 ;
			cmd[8]  = cmdMr8 ;
			cmd[9]  = cmdMr9 ;
			cmd[10] = cmdMr10 ;
			cmd[11] = cmdMr11 ;
			cmd[12] = cmdMr12 ;
			cmd[13] = cmdMr13 ;
			cmd[14] = cmdMr14 ;
			cmd[15] = cmdMr15 ;			
		}

		/// <summary>
		/// Marks every tab as not selected by setting all 16 flags, including the unused slot 0, to
		/// "1".
		/// </summary>
		private void BackImg()
		{
			for(int i=0;i<b.Length;i++)
			{
				b[i]="1";
			}

		}

		// 各页(bsdssqb1..15)现在的文件名
		private static string[] pages = {"", "bsdssqb1", "WorkHistoryPage", "ResearchAnalysisPage", "PersonalSummaryPage", "PaperListPage", "PaperPage", "BookPage", "AchievementPage", "ProjectPage", "ProjectDeclarationPage", "AnnualAchievementPage", "DoctoralSupervisionPage", "CoursePage", "StaffPage", "ThesisGuidancePage"};

		/// <summary>
		/// pages[0] is empty so that button n maps to pages[n]. For example, button 2 redirects to
		/// WorkHistoryPage.aspx followed by the query string from Commons.getUrlAppData.
		/// </summary>
		private void ReUrl(int i)
		{

			// Clicking the tab already recorded in ViewState does nothing, so there is no redirect
			// to the page whose tab is current.
			if(ts.IsNull(ViewState["tabindex"],"").ToString()==i.ToString())
			{
				return;
			}
			Response.Redirect(pages[i] + ".aspx?" + new Commons().getUrlAppData(Request,"X"));
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit so the Click and Load handlers are attached
		/// before the Load event fires.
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
			this.cmdMr1.Click += new System.EventHandler(this.cmdMr1_Click);
			this.cmdMr2.Click += new System.EventHandler(this.cmdMr2_Click);
			this.cmdMr3.Click += new System.EventHandler(this.cmdMr3_Click);
			this.cmdMr4.Click += new System.EventHandler(this.cmdMr4_Click);
			this.cmdMr5.Click += new System.EventHandler(this.cmdMr5_Click);
			this.cmdMr6.Click += new System.EventHandler(this.cmdMr6_Click);
			this.cmdMr7.Click += new System.EventHandler(this.cmdMr7_Click);
			this.cmdMr15.Click += new System.EventHandler(this.cmdMr15_Click);
			this.cmdMr8.Click += new System.EventHandler(this.cmdMr8_Click);
			this.cmdMr9.Click += new System.EventHandler(this.cmdMr9_Click);
			this.cmdMr10.Click += new System.EventHandler(this.cmdMr10_Click);
			this.cmdMr11.Click += new System.EventHandler(this.cmdMr11_Click);
			this.cmdMr12.Click += new System.EventHandler(this.cmdMr12_Click);
			this.cmdMr13.Click += new System.EventHandler(this.cmdMr13_Click);
			this.cmdMr14.Click += new System.EventHandler(this.cmdMr14_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Each cmdMrN handler passes its own number N to ReUrl, so these numbers must stay aligned
		/// with the pages table.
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

		private void cmdMr10_Click(object sender, System.EventArgs e)
		{
			ReUrl(10);
		}

		private void cmdMr11_Click(object sender, System.EventArgs e)
		{
			ReUrl(11);
		}

		private void cmdMr12_Click(object sender, System.EventArgs e)
		{
			ReUrl(12);
		}

		private void cmdMr13_Click(object sender, System.EventArgs e)
		{
			ReUrl(13);
		}

		private void cmdMr14_Click(object sender, System.EventArgs e)
		{
			ReUrl(14);
		}

		private void cmdMr15_Click(object sender, System.EventArgs e)
		{
			ReUrl(15);
		}
	}
}
