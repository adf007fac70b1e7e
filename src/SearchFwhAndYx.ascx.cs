/*
 * Fills two linked drop-down lists, where the second list's options depend on the first list's
 * selection. BindDropFwh loads the first from xk_xwh and then calls BindDropYx, which loads py_xs
 * rows whose xwhbh matches. A change in the first list rebinds the second on postback. Reading
 * either value property saves both selections to a cookie when the auto cookie is True, and a bind
 * with bAutoIni true restores them.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Nsoft.Common;
using System.Data.SqlClient;
using GmisData;


namespace Gmis
{
    /// <summary>
    /// SearchFwhAndYx 的摘要说明。
    /// </summary>
    public class SearchFwhAndYx : PageBaseWebControl
    {
        protected System.Web.UI.WebControls.DropDownList drpfwh;
        protected System.Web.UI.WebControls.DropDownList drpyx;

        private void Page_Load(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Reading either value property saves both current selections when the request's auto
        /// cookie is True.
        /// </summary>
        public string  yxValue
        {
            get
            {
                if (GetAutoCookie())
                    SaveSelCookie();
                return drpyx.SelectedValue;
            }
            set
            {
                PageCtrl.SetDrpValue(drpyx, value);
            }
        }

        public string fwhValue
        {
            get
            {
                if (GetAutoCookie())
                    SaveSelCookie();
                return drpfwh.SelectedValue;
            }
            set
            {
                PageCtrl.SetDrpValue(drpfwh, value);
            }
        }
        /// <summary>
        /// With bAutoIni true, AutoIni runs here and again inside BindDropYx(true). Each run
        /// reselects the first list, rebinds the second for it and then reselects the second.
        /// </summary>
        public void BindDropFwh(bool bAutoIni)
        {
            this.drpfwh.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from   xk_xwh order by xwhbh").Tables[0].DefaultView;
            this.drpfwh.DataTextField = "xwhmc";
            this.drpfwh.DataValueField = "xwhbh";
            drpfwh.DataBind();
            // The placeholder at index 0 has an empty value; with it selected, BindDropYx queries
            // py_xs for xwhbh=''.
            drpfwh.Items.Insert(0, new ListItem("--请选择--", ""));
            if (bAutoIni)
                AutoIni();
            BindDropYx(bAutoIni);
            SaveAutoCookie(bAutoIni);
        }
        public void BindDropYx(bool bAutoIni)
        {
            this.drpyx.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from py_xs where xwhbh='" + DbConfig.SafeSql(drpfwh.SelectedValue) + "' order by xsbh").Tables[0].DefaultView;
            this.drpyx.DataTextField = "xsmc";
            this.drpyx.DataValueField = "xsbh";
            drpyx.DataBind();
            drpyx.Items.Insert(0, new ListItem("--请选择--", ""));
            if (bAutoIni)
                AutoIni();
            SaveAutoCookie(bAutoIni);
        }
        /// <summary>
        /// The second list is rebound between the two selections, so the saved second id is looked
        /// up among the options for the restored first id.
        /// </summary>
        private void AutoIni()
        {
            HttpCookie cookie;
            cookie = Request.Cookies["SearchFwhAndYx"];
            if (cookie != null)
            {
                PageCtrl.SetDrpValue(drpfwh, cookie.Values["fwhid"].ToString());
                BindDropYx(false);
                PageCtrl.SetDrpValue(drpyx, cookie.Values["yxid"].ToString());
            }
        }

        private void SaveSelCookie()
        {
            HttpCookie cookie = new HttpCookie("SearchFwhAndYx");
            cookie.Values.Add("yxid", drpyx.SelectedValue);
            cookie.Values.Add("fwhid", drpfwh.SelectedValue);

            Response.AppendCookie(cookie);
        }
        private void SaveAutoCookie(bool bAutoIni)
        {
            HttpCookie cookie = new HttpCookie("SearchFwhAndYxAuto");
            cookie.Values.Add("auto", bAutoIni.ToString());
            Response.AppendCookie(cookie);
        }
        private bool GetAutoCookie()
        {
            HttpCookie cookie;
            cookie = Request.Cookies["SearchFwhAndYxAuto"];
            if (cookie != null)
                return bool.Parse(cookie.Values["auto"].ToString());
            return false;
        }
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
            this.drpfwh.SelectedIndexChanged += new System.EventHandler(this.drpfwh_SelectedIndexChanged);
            this.Load += new System.EventHandler(this.Page_Load);

        }

        /// <summary>
        /// Rebinds without restoring, so the cookie's saved second value is not applied to a newly
        /// chosen first value.
        /// </summary>
        private void drpfwh_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.BindDropYx(false);
        }

    }
}
