/*
 * Provides linked department and advisor drop-downs, where the advisor list is rebuilt from
 * xk_dsxx for whichever department is selected. BindDrop fills departments whose xsbh starts with
 * the Gmis_LoginUserYx session value and can restore the saved department. It then calls
 * BindDropDs to fill advisors and, when asked, restore the saved advisor. A change of department
 * on postback rebinds the advisors. Both selections share one SearchYxDs cookie under yxid and
 * dsid, and each of the four getters rewrites it when the SearchYxDsAuto flag is true.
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
    ///		SearchYxDs 的摘要说明。
    /// </summary>
    public class SearchYxDs : Nsoft.Common.PageBaseWebControl
    {
        /// <summary>
        /// Items show xsmc and carry xsbh as value; the selected value drives the advisor query.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList drpyx;
        /// <summary>
        /// Items show dsxm and carry dsbh as value, always preceded by an empty-valued placeholder.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList drpds;
       
        /// <summary>
        /// 当前院系
        /// </summary>
        public string yxValue
        {
            get
            {
                // Any getter saves both selections when the auto flag is true, because
                // SaveSelCookie writes yxid and dsid together.
                if(GetAutoCookie())
                    SaveSelCookie();
                return drpyx.SelectedValue;
            }
            set
            {   
                PageCtrl.SetDrpValue(drpyx,value);
            }
        }

        /// <summary>
        /// 当前导师
        /// </summary>
        public string dsValue
        {
            get
            {
                if(GetAutoCookie())
                    SaveSelCookie();
                return drpds.SelectedValue;
            }
            set
            {   
                PageCtrl.SetDrpValue(drpds,value);
            }
        }

        /// <summary>
        /// 当前院系
        /// </summary>
        public string yxText
        {
            get
            {
                if(GetAutoCookie())
                    SaveSelCookie();
                return drpyx.SelectedItem.Text;
            }
            set
            {   
                // Passes the value to PageCtrl.SetDrpValue, the same call the yxValue setter
                // makes.
                PageCtrl.SetDrpValue(drpyx,value);
            }
        }

        /// <summary>
        /// 当前导师
        /// </summary>
        public string dsText
        {
            get
            {
                if(GetAutoCookie())
                    SaveSelCookie();
                return drpds.SelectedItem.Text;
            }
            set
            {   
                PageCtrl.SetDrpValue(drpds,value);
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
			// The trailing % makes this a prefix match: session '03' matches xsbh '03' and '031',
			// and an empty session value matches every row. Single quotes are doubled so the value
			// stays inside the SQL literal.
			drpyx.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), 
				CommandType.Text, "select * from py_xs where xsbh like '"+Session["Gmis_LoginUserYx"].ToString().Replace("'","''")+"%' order by xsbh").Tables[0].DefaultView;
            drpyx.DataTextField = "xsmc";
            drpyx.DataValueField = "xsbh";
            drpyx.DataBind();
            
            // Only users with no department get the placeholder.
            if(Session["Gmis_LoginUserYx"].ToString()=="")
			drpyx.Items.Insert(0, new ListItem("--请选择--", ""));
            
            // The department must be settled before BindDropDs runs, since the advisor query reads
            // drpyx.SelectedValue.
            if(bAutoIni)
                AutoYxIni();
            SaveAutoCookie(bAutoIni);

			// Advisors are bound last so they belong to the department chosen above, including a
			// restored one.
			BindDropDs(bAutoIni);
        }

		//导师
		private void BindDropDs(bool bAutoIni)
		{
			// With the placeholder or an empty list, SelectedValue is '', so the query asks for
			// yxsh=''.
			drpds.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), 
				CommandType.Text, 
				"select dsbh,dsxm from xk_dsxx where yxsh ='"+drpyx.SelectedValue.Replace("'","''")+"'").Tables[0].DefaultView;
			drpds.DataTextField = "dsxm";
			drpds.DataValueField = "dsbh";
			drpds.DataBind();
            
			// Inserted after DataBind, which replaces the items.
			drpds.Items.Insert(0, new ListItem("--请选择--", ""));
            
			// The advisor is restored only after the placeholder exists. SaveAutoCookie runs here
			// as well as in BindDrop, so one BindDrop call appends the auto cookie more than once.
			if(bAutoIni)
				AutoDsIni();
			SaveAutoCookie(bAutoIni);

		}
        #endregion

        #region 自动获取或保存Cookie
        /// <summary>
        /// 读取Cookie
        /// </summary>
        private void AutoYxIni()
        {
            HttpCookie myCookie = Request.Cookies["SearchYxDs"];
            if(myCookie != null)
			{
				PageCtrl.SetDrpValue(drpyx,myCookie.Values["yxid"].ToString());
				// Rebinds advisors for the restored department with false, so no advisor is
				// restored and false is appended as the auto flag; BindDrop's own BindDropDs call
				// then binds them again with its own flag.
				BindDropDs(false);
			}
        }

		private void AutoDsIni()
		{
			// Reads dsid from the same cookie that holds yxid.
			HttpCookie myCookie = Request.Cookies["SearchYxDs"];
			if(myCookie != null)
				PageCtrl.SetDrpValue(drpds,myCookie.Values["dsid"].ToString());
		}
        /// <summary>
        /// 保存Cookie
        /// </summary>
        private void SaveSelCookie()
        {
            // Both values go into one cookie, so saving from any getter also records the other
            // list's current selection.
            HttpCookie myCookie = new HttpCookie("SearchYxDs");
            myCookie.Values.Add("yxid",drpyx.SelectedValue);
			myCookie.Values.Add("dsid",drpds.SelectedValue);
            Response.AppendCookie(myCookie);
        }

        /// <summary>
        /// 保存自动读取Cookie
        /// </summary>
        private void SaveAutoCookie(bool bAutoIni)
        {
            HttpCookie AutoCookie = new HttpCookie("SearchYxDsAuto");
            AutoCookie.Values.Add("auto",bAutoIni.ToString());
            Response.AppendCookie(AutoCookie);
        }

        /// <summary>
        /// 取出自动读取值
        /// </summary>
        private bool GetAutoCookie()
        {
            HttpCookie AutoCookie = Request.Cookies["SearchYxDsAuto"];
            if(AutoCookie != null)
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
            this.drpyx.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

		/// <summary>
		/// Runs when the selected department changes; the auto flag decides whether the saved
		/// advisor is restored into the rebuilt list, and the flag is recorded again.
		/// </summary>
		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindDropDs(GetAutoCookie());
		}
    }
}
