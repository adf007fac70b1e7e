/*
 * Provides a year drop-down built from the distinct nj values of table xj, highest first, for a
 * host page that calls BindDrop and then reads njValue. Unlike the sibling controls it derives
 * from UserControl, and it hands every selection change to PageCtrl.SetDrpValue. The selection is
 * kept in the SearchNj cookie under njid and the auto flag in SearchNjAuto. Reading njValue
 * rewrites the selection cookie only when that flag is true.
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
    ///		SearchNj 的摘要说明。
    /// </summary>
    public class SearchNj :System.Web.UI.UserControl
    {
        /// <summary>
        /// Each item's text and value are both the nj column.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList drpnj;
       
        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
        }

        /// <summary>
        /// 当前年级
        /// </summary>
        public string njValue
        {
            get
            {
                // Side effect of reading: when the auto flag is true, the current year is saved to
                // the SearchNj cookie first.
                if(GetAutoCookie())
                    SaveSelCookie();
                return drpnj.SelectedValue;
            }
            set
            {
                // The value and the list are passed to PageCtrl.SetDrpValue, the same call AutoIni
                // uses.
                PageCtrl.SetDrpValue(drpnj,value);
            }
        }

        #region 自动获取或保存Cookie
        /// <summary>
        /// 读取Cookie
        /// </summary>
        private void AutoIni()
        {
            // Restores the year stored under njid; with no cookie the bound default is kept.
            HttpCookie myCookie = Request.Cookies["SearchNj"];
            if(myCookie != null)
                PageCtrl.SetDrpValue(drpnj,myCookie.Values["njid"].ToString());
        }

        /// <summary>
        /// 保存Cookie
        /// </summary>
        private void SaveSelCookie()
        {
            HttpCookie myCookie = new HttpCookie("SearchNj");
            myCookie.Values.Add("njid",drpnj.SelectedValue);
            Response.AppendCookie(myCookie);
        }

        /// <summary>
        /// 保存自动读取Cookie
        /// </summary>
        private void SaveAutoCookie(bool bAutoIni)
        {
            HttpCookie AutoCookie = new HttpCookie("SearchNjAuto");
            AutoCookie.Values.Add("auto",bAutoIni.ToString());
            Response.AppendCookie(AutoCookie);
        }

        /// <summary>
        /// 取出自动读取值
        /// </summary>
        private bool GetAutoCookie()
        {
            HttpCookie AutoCookie = Request.Cookies["SearchNjAuto"];
            // A missing cookie means false; otherwise the stored text is parsed with bool.Parse.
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
            string sql = "select distinct nj from xj order by nj desc";
            
            drpnj.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sql).Tables[0].DefaultView;
            drpnj.DataTextField = "nj";
            drpnj.DataValueField = "nj";
            // The placeholder is inserted after DataBind because binding replaces the items; with
            // desc order the largest nj follows it.
            drpnj.DataBind();
            
            //设置默认
            drpnj.Items.Insert(0, new ListItem("--请选择--", ""));
            
            // A restore happens only on request, after the list and placeholder exist; the flag is
            // saved either way.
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
