/*
 * Renders a strip of ten tab links for a tutor record and sends the browser to the page behind
 * each tab, carrying data from the current request along. Host pages call SetHotTab with their own
 * tab number. It fills the image and link arrays, resets every tab to unselected, highlights the
 * chosen one and stores its number in ViewState. ReUrl later reads that number so that a click on
 * the active tab does nothing. Without an id query value, every tab but the first is disabled;
 * with one, the matching record is loaded through RecordDao.
 */
using System;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using LogicLayer;


namespace Gmis.DisciplineBuild.TutorInfo
{
	public class BasicInfoTab : Nsoft.Common.PageBaseWebControl
	{
        protected LinkButton BasicInfoTabLink;
        protected LinkButton SupervisedStudentsTabLink;
        protected LinkButton EnrolledStudentsTabLink;
        protected LinkButton ApplicationForm3TabLink;
        protected LinkButton ApplicationForm4TabLink;
        protected LinkButton ApplicationForm5TabLink;
        protected LinkButton ApplicationForm6TabLink;
        protected LinkButton ApplicationForm7TabLink;
        protected LinkButton ApplicationForm8TabLink;
        protected LinkButton ApplicationForm9TabLink;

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
        protected HtmlImage IMG17;
        protected HtmlImage IMG18;
        protected HtmlImage IMG19;

        /// <summary>
        /// Holds the twenty tab edge images in page order, two per tab. SetImg fills it, so it
        /// stays empty until SetHotTab runs.
        /// </summary>
        private HtmlImage[] img = new HtmlImage[20];

        /// <summary>
        /// Tab links indexed 1 to 10 to match tab numbers; slot 0 is never filled.
        /// </summary>
        private LinkButton[] cmd = new LinkButton[11];

        /// <summary>
        /// Per-tab state indexed like cmd: "1" marks a tab that is not selected and an empty string
        /// marks the selected one.
        /// </summary>
        protected string[] tabStates = new string[11];


        string[] strValue = new string[40];

        /// <summary>
        /// Replaced in Page_Load by the record for the id query value; stays a blank instance when
        /// no id is given.
        /// </summary>
        XK_DSXXDetails detail = new XK_DSXXDetails();


        private void Page_Load(object sender, System.EventArgs e)
        {
            // An absent or empty id means no record is chosen yet, so only the basic info tab
            // stays clickable.
            if (ts.IsNull(Request.QueryString["id"], "").ToString() == "")
            {
                SupervisedStudentsTabLink.Enabled = false;
                SupervisedStudentsTabLink.Enabled = false;
                EnrolledStudentsTabLink.Enabled = false;
                ApplicationForm3TabLink.Enabled = false;
                ApplicationForm4TabLink.Enabled = false;
                ApplicationForm5TabLink.Enabled = false;
                ApplicationForm6TabLink.Enabled = false;
                ApplicationForm7TabLink.Enabled = false;
                ApplicationForm8TabLink.Enabled = false;
                ApplicationForm9TabLink.Enabled = false;

            }
            else
                detail = new RecordDao().GetDetails(ts.IsNull(Request.QueryString["id"], "").ToString());

            // In Web Forms the host page's Load runs before this control's Load. When the host has
            // already called SetHotTab, the stored index is applied again here; otherwise every
            // tab starts unselected.
            if (!this.Page.IsPostBack)
            {
                if (ts.IsNull(ViewState["tabindex"], "").ToString() != "")
                    SetHotTab(int.Parse(ViewState["tabindex"].ToString()));
                else
                    BackImg();
            }

        }

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: “图像”标记处为必需的调用。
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

            this.BasicInfoTabLink.Click += new System.EventHandler(this.cmdMr3_Click);
            this.SupervisedStudentsTabLink.Click += new System.EventHandler(this.cmdMr31_Click);
            this.EnrolledStudentsTabLink.Click += new System.EventHandler(this.cmdMr32_Click);
            this.ApplicationForm3TabLink.Click += new System.EventHandler(this.cmdMr33_Click);
            this.ApplicationForm4TabLink.Click += new System.EventHandler(this.cmdMr34_Click);
            this.ApplicationForm5TabLink.Click += new System.EventHandler(this.cmdMr35_Click);
            this.ApplicationForm6TabLink.Click += new System.EventHandler(this.cmdMr36_Click);
            this.ApplicationForm7TabLink.Click += new System.EventHandler(this.cmdMr37_Click);
            this.ApplicationForm8TabLink.Click += new System.EventHandler(this.cmdMr38_Click);
            this.ApplicationForm9TabLink.Click += new System.EventHandler(this.cmdMr39_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
        #region 页首链接
        /// <summary>
        /// Each click handler passes its target page and tab number to ReUrl. The number must equal
        /// the index the target page gives SetHotTab (yzdxs uses 2, zxxs uses 3), or the active-tab
        /// check in ReUrl never matches.
        /// </summary>
        private void cmdMr3_Click(object sender, System.EventArgs e)
        {
            ReUrl(UrlBase+"/DisciplineBuild/TutorInfo/ssdsjbxx.aspx", 1);
        }

        private void cmdMr31_Click(object sender, System.EventArgs e)
        {
            ReUrl(UrlBase+"/DisciplineBuild/TutorInfo/yzdxs.aspx", 2);
        }

        private void cmdMr32_Click(object sender, System.EventArgs e)
        {
            ReUrl(UrlBase+"/DisciplineBuild/TutorInfo/zxxs.aspx", 3);
        }

        private void cmdMr33_Click(object sender, System.EventArgs e)
        {
            ReUrl(UrlBase+"/ProjectApplication/SummaryPrint/WorkExperiencePage.aspx",
                4);
        }

        private void cmdMr34_Click(object sender, System.EventArgs e)
        {
            ReUrl(UrlBase+"/ProjectApplication/SummaryPrint/PublicationsPage.aspx",
                5);
        }

        private void cmdMr35_Click(object sender, System.EventArgs e)
        {
            ReUrl(UrlBase+"/ProjectApplication/SummaryPrint/PublicationsPage2.aspx",
                6);
        }

        private void cmdMr36_Click(object sender, System.EventArgs e)
        {
            ReUrl(UrlBase+"/ProjectApplication/SummaryPrint/AwardsPage.aspx",
                7);
        }

        private void cmdMr37_Click(object sender, System.EventArgs e)
        {
            ReUrl(UrlBase+"/ProjectApplication/SummaryPrint/ResultRecordPage.aspx",
                8);
        }

        private void cmdMr38_Click(object sender, System.EventArgs e)
        {
            ReUrl(UrlBase+"/ProjectApplication/SummaryPrint/ProjectRecordPage.aspx",
                9);
        }

        private void cmdMr39_Click(object sender, System.EventArgs e)
        {
            ReUrl(UrlBase+"/ProjectApplication/SummaryPrint/TeachingCoursePage.aspx",
                10);
        }

        #endregion

        #region 选中
        /// <summary>
        /// Valid indexes are 1 to 10. Tab n owns images 2(n-1) and 2(n-1)+1, so SetHotTab(3) sets
        /// the left and right edge images on img[4] and img[5], clears tabStates[3] and makes
        /// cmd[3] white and bold. An index of 0 would address img[-2] and throw.
        /// </summary>
        public void SetHotTab(int index)
        {
            this.SetImg();//设置图片标签数组
            SetCmd();//设置链接标签数组
            // BackImg must run before the selected entry is cleared, otherwise the new tab would
            // be reset to "1" along with the rest.
            BackImg();
            // Stored so that ReUrl and this control's own Load know which tab is active.
            ViewState["tabindex"] = index;
            img[2 * (index - 1)].Src = "../../images/tab_left.gif";
            img[2 * (index - 1) + 1].Src = "../../images/tab_right.gif";
            tabStates[index] = "";
            cmd[index].ForeColor = Color.White;
            cmd[index].Font.Bold = true;
        }


        /// <summary>
        /// 设置图片标签数组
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
        }

        /// <summary>
        /// 设置链接按钮标签数组
        /// </summary>
        private void SetCmd()
        {
            cmd[1] = BasicInfoTabLink;
            cmd[2] = SupervisedStudentsTabLink;
            cmd[3] = EnrolledStudentsTabLink;
            cmd[4] = ApplicationForm3TabLink;
            cmd[5] = ApplicationForm4TabLink;
            cmd[6] = ApplicationForm5TabLink;
            cmd[7] = ApplicationForm6TabLink;
            cmd[8] = ApplicationForm7TabLink;
            cmd[9] = ApplicationForm8TabLink;
            cmd[10] = ApplicationForm9TabLink;
        }

        /// <summary>
        /// 将所有背景置“1”，没选中的标志
        /// </summary>
        private void BackImg()
        {
            for (int i = 0; i < tabStates.Length; i++)
                tabStates[i] = "1";

        }

        /// <summary>
        /// Compares the requested tab number with the one in ViewState as strings, and a click on
        /// the tab already shown returns without redirecting. Otherwise the browser goes to url
        /// with a query string built by getUrlAppData from the current request.
        /// </summary>
        private void ReUrl(string url, int i)
        {
            if (ts.IsNull(ViewState["tabindex"], "").ToString() == i.ToString())
                return;
            Response.Redirect(url + "?" + new Nsoft.Common.Commons().getUrlAppData(Request, "X"));
        }

        #endregion
    }
}
