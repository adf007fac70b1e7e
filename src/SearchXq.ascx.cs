/*
 * Provides a term drop-down filled from py_tabterm with the highest term code first, preselecting
 * the term returned by the v_current_term view. When asked, BindDrop then lets a choice saved in
 * the SearchTerm cookie override that default, and it stores the auto flag in SearchTermAuto.
 * Reading termValue or termText writes the current term back to SearchTerm when the flag is true.
 * The list has no placeholder, so when py_tabterm has rows a term is selected after binding.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using GmisData;
using LogicLayer;
using Nsoft.Common;

namespace Gmis
{
    /// <summary>
    ///		searchterm 的摘要说明。
    /// </summary>
    public class searchterm : Nsoft.Common.PageBaseWebControl
    {
        /// <summary>
        /// Items show termName and carry termCode as value.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList drpxq;
    
        /// <summary>
        /// 当前学期
        /// </summary>
        public string termValue
        {
            get
            {
                // Side effect of reading: when the auto flag is true, the selected term is saved
                // to SearchTerm first.
                if(GetAutoCookie())
                    SaveSelCookie();
                return drpxq.SelectedValue;
            }
            set
            {
                // The value is passed to PageCtrl.SetDrpValue, the same helper that sets the
                // current-term default.
                PageCtrl.SetDrpValue(drpxq,value);
            }
        }

        /// <summary>
        /// 当前学期
        /// </summary>
        public string termText
        {
            get
            {
                if(GetAutoCookie())
                    SaveSelCookie();
                return drpxq.SelectedItem.Text;
            }
            set
            {

            }
        }
		
		

        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
        }

        #region BindDrop
        /// <summary>
        /// 加载下拉列表
        /// </summary>
        public void BindDrop(bool bAutoIni)
        {
            // order by termcode desc puts the highest code at index 0, which stays selected if
            // nothing else sets the choice.
            drpxq.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), 
                                                      CommandType.Text, 
                                                      "select termCode,termName from py_tabterm order by termcode desc").Tables[0].DefaultView;
            drpxq.DataTextField = "termName";
            drpxq.DataValueField = "termCode";
            drpxq.DataBind();
			
			//默认当前学期
			DataTable tb=SqlData.ExecuteDataset(DbConfig.GetSetting(), 
				CommandType.Text, 
				"select termCode,termName from v_current_term").Tables[0];

            // Only the first row of the view is used; an empty view keeps the first bound term.
            // The cookie restore below runs after this, so a saved term takes precedence over the
            // current one.
            if (tb.Rows.Count > 0)
                PageCtrl.SetDrpValue(this.drpxq,tb.Rows[0]["termcode"].ToString());



            //自动读取
            if(bAutoIni)
                AutoIni();

            //保存自动打开状态
            SaveAutoCookie(bAutoIni);
        }
        #endregion

        #region 自动获取或保存Cookie
        /// <summary>
        /// 读取Cookie
        /// </summary>
        private void AutoIni()
        {
            // Reads the term code stored under termid by SaveSelCookie.
            HttpCookie myCookie = Request.Cookies["SearchTerm"];
            if(myCookie != null)
            {
                PageCtrl.SetDrpValue(drpxq,myCookie.Values["termid"].ToString());
            }
        }

        /// <summary>
        /// 保存Cookie
        /// </summary>
        private void SaveSelCookie()
        {
            HttpCookie myCookie =new HttpCookie("SearchTerm");
            myCookie.Values.Add("termid",drpxq.SelectedValue);
    
            Response.AppendCookie(myCookie);
        }

        /// <summary>
        /// 保存自动读取Cookie
        /// </summary>
        private void SaveAutoCookie(bool bAutoIni)
        {
            HttpCookie AutoCookie =new HttpCookie("SearchTermAuto");
            AutoCookie.Values.Add("auto",bAutoIni.ToString());
            Response.AppendCookie(AutoCookie);
        }

        /// <summary>
        /// 取出自动读取值
        /// </summary>
        private bool GetAutoCookie()
        {
            HttpCookie AutoCookie =Request.Cookies["SearchTermAuto"];
            // A missing cookie counts as false; otherwise the stored text is parsed with
            // bool.Parse.
            if(AutoCookie !=null)
                return bool.Parse(AutoCookie.Values["auto"].ToString());
            else
                return false;
        }
        #endregion

        #region Web 窗体设计器生成的代码
        protected override void OnInit(EventArgs e)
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
    }
}
