/*
 * Provides a student-category drop-down that the host page fills by calling BindDrop and then
 * reads through xslbValue or xslbText. BindDrop loads the DM_XSLB rows whose xsfl begins with 1 or
 * 3 and puts an empty-valued placeholder first. It can then restore the last choice from the
 * SearchFZyxwsXslb cookie, and it records the auto flag in the SearchFZyxwsXslbAuto cookie. Each
 * read of the value or text checks that flag; when it is true, the read first writes the current
 * selection back to the selection cookie, so a later BindDrop(true) can restore it.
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
    ///		SearchFZyxwsXslb 的摘要说明。
    /// </summary>
    public class SearchFZyxwsXslb : Nsoft.Common.PageBaseWebControl
    {
        /// <summary>
        /// Holds the categories, with XSLBM as each item's value and XSLB as its text; it stays
        /// empty until BindDrop runs.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList drpxslb;
       
        /// <summary>
        /// Attached to Load but does nothing; the list is filled only when the host calls BindDrop.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
        }

        /// <summary>
        /// 当前学生类别
        /// </summary>
        public string xslbValue
        {
            get
            {
                // Reading has a side effect: when the auto cookie holds true, the current
                // selection is saved to the selection cookie before it is returned.
                if(GetAutoCookie())
                    SaveSelCookie();
                return drpxslb.SelectedValue;
            }
            set
            {   
                // Goes through SetXslbValue, so an id that matches no item leaves the current
                // selection as it was.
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

        #region xslbvalue
        //设置学生类别
        private void SetXslbValue(string id)
        {
            // Selects the first item whose value equals id. With items '', 'A', 'B' and id 'B',
            // item 2 is selected and i is set to 3, which ends the loop.
            for(int i=0;i<drpxslb.Items.Count;i++)
                if(drpxslb.Items[i].Value == id)
                {
                    // ClearSelection comes first so that only one item is left selected.
                    drpxslb.ClearSelection();
                    drpxslb.Items[i].Selected = true;
                    i = drpxslb.Items.Count;//for break
                }
        }
        #endregion

        #region 自动获取或保存Cookie
        /// <summary>
        /// 读取Cookie
        /// </summary>
        private void AutoIni()
        {
            // Reads the id stored under fzyxwsxslbid by SaveSelCookie; with no cookie the bound
            // default stays selected.
            HttpCookie myCookie = Request.Cookies["SearchFZyxwsXslb"];
            if(myCookie != null)
                SetXslbValue(myCookie.Values["fzyxwsxslbid"].ToString());
        }

        /// <summary>
        /// 保存Cookie
        /// </summary>
        private void SaveSelCookie()
        {
            HttpCookie myCookie = new HttpCookie("SearchFZyxwsXslb");
            myCookie.Values.Add("fzyxwsxslbid",drpxslb.SelectedValue);
            Response.AppendCookie(myCookie);
        }

        /// <summary>
        /// 保存自动读取Cookie
        /// </summary>
        private void SaveAutoCookie(bool bAutoIni)
        {
            HttpCookie AutoCookie = new HttpCookie("SearchFZyxwsXslbAuto");
            AutoCookie.Values.Add("auto",bAutoIni.ToString());
            Response.AppendCookie(AutoCookie);
        }

        /// <summary>
        /// 取出自动读取值
        /// </summary>
        private bool GetAutoCookie()
        {
            // A missing cookie counts as false; otherwise the stored text, as written by
            // SaveAutoCookie, goes through bool.Parse.
            HttpCookie AutoCookie = Request.Cookies["SearchFZyxwsXslbAuto"];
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
            string sql = "select * from DM_XSLB where left(xsfl,1) in ('1','3')";
            
            drpxslb.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sql).Tables[0].DefaultView;
            drpxslb.DataTextField = "XSLB";
            drpxslb.DataValueField = "XSLBM";
            // DataBind replaces all items, which is why the placeholder is inserted only
            // afterwards, at index 0.
            drpxslb.DataBind();
            
            //设置默认
            drpxslb.Items.Insert(0, new ListItem("--请选择--", ""));
            
            // The restore runs after the placeholder exists, so a saved empty id can still match
            // it. The flag is recorded whether or not a restore was asked for.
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
