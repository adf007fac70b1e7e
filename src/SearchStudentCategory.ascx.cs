/*
 * Provides a student-category drop-down limited to DM_XSLB rows whose xsfl starts with 1, without
 * code D. The host calls BindDrop to fill it and optionally restore a saved choice, then reads
 * xslbValue or xslbText. Either read saves the selection when the auto flag cookie is true. Its
 * cookies are named SearchXlsXslb and SearchXlsXslbAuto, which differ from the other category
 * control's cookies, so each control remembers its choice separately.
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
    ///		SearchStudentCategory 的摘要说明。
    /// </summary>
    public class SearchStudentCategory : Nsoft.Common.PageBaseWebControl
    {
        /// <summary>
        /// Holds the categories, XSLBM as value and XSLB as text; empty until BindDrop runs.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList drpxslb;
       
        /// <summary>
        /// 当前学生类别
        /// </summary>
        public string xslbValue
        {
            get
            {
                // When the auto flag is true, reading saves the current selection to the
                // SearchXlsXslb cookie before returning it.
                if(GetAutoCookie())
                    SaveSelCookie();
                return drpxslb.SelectedValue;
            }
            set
            {   
                // An id that matches no item leaves the selection unchanged, because SetXslbValue
                // only acts on a match.
                SetXslbValue(value);
            }
        }

        /// <summary>
        /// 当前学生类别
        /// </summary>
        public string xslbText
        {
            get
            {
                if(GetAutoCookie())
                    SaveSelCookie();
                return drpxslb.SelectedItem.Text;
            }
            set
            {   
                
            }
        }

        /// <summary>
        /// Registered for Load but empty; the host must call BindDrop to fill the list.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
        }

        //设置学生类别
        private void SetXslbValue(string id)
        {
            // With items '', '1', '2' and id '2', item 2 is selected and i becomes 3, ending the
            // loop; an unknown id selects nothing new.
            for(int i=0;i<drpxslb.Items.Count;i++)
                if(drpxslb.Items[i].Value == id)
                {
                    drpxslb.ClearSelection();
                    drpxslb.Items[i].Selected = true;
                    i = drpxslb.Items.Count;//for break
                }
        }

        #region 自动获取或保存Cookie
        /// <summary>
        /// 读取Cookie
        /// </summary>
        private void AutoIni()
        {
            // Reads the id stored under xlsxslbid; no cookie leaves the bound default.
            HttpCookie myCookie = Request.Cookies["SearchXlsXslb"];
            if(myCookie != null)
                SetXslbValue(myCookie.Values["xlsxslbid"].ToString());
        }

        /// <summary>
        /// 保存Cookie
        /// </summary>
        private void SaveSelCookie()
        {
            HttpCookie myCookie = new HttpCookie("SearchXlsXslb");
            myCookie.Values.Add("xlsxslbid",drpxslb.SelectedValue);
            Response.AppendCookie(myCookie);
        }

        /// <summary>
        /// 保存自动读取Cookie
        /// </summary>
        private void SaveAutoCookie(bool bAutoIni)
        {
            HttpCookie AutoCookie = new HttpCookie("SearchXlsXslbAuto");
            AutoCookie.Values.Add("auto",bAutoIni.ToString());
            Response.AppendCookie(AutoCookie);
        }

        /// <summary>
        /// 取出自动读取值
        /// </summary>
        private bool GetAutoCookie()
        {
            // A missing cookie counts as false; a present one is parsed with bool.Parse.
            HttpCookie AutoCookie = Request.Cookies["SearchXlsXslbAuto"];
            if(AutoCookie != null)
                return bool.Parse(AutoCookie.Values["auto"].ToString());
            else
                return false;
        }
        #endregion

        #region BindDrop
        /// <summary>
        /// 加载下拉列表
        /// </summary>
        public void BindDrop(bool bAutoIni)
        {
            //获取sql
            string sql = "select * from DM_XSLB where xsfl like '1%' and xslbm<>'D'";
            
            // like '1%' keeps rows whose xsfl starts with 1, and xslbm<>'D' drops that single
            // code.
            drpxslb.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sql).Tables[0].DefaultView;
            drpxslb.DataTextField = "XSLB";
            drpxslb.DataValueField = "XSLBM";
            // Binding replaces every item, so the placeholder is added after this call.
            drpxslb.DataBind();
            
            //设置默认
            drpxslb.Items.Insert(0, new ListItem("--请选择--", ""));
            
            // The saved choice is restored after the placeholder is in place; the flag is always
            // recorded.
            if(bAutoIni)
                AutoIni();
            SaveAutoCookie(bAutoIni);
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
