/*
 * Provides linked department and course drop-downs. Departments come from py_xs by prefix of the
 * Gmis_LoginUserYx session value, and courses from py_kc rows with pybj '1' for the selected
 * department, ordered by kcbh. BindDrop fills departments, can restore the saved one, then calls
 * BindDropKc; a department change on postback calls BindDropKc again. The SearchYxKc cookie holds
 * yxid and kcid together, and SearchYxKcAuto holds the flag that makes each getter save both.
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
    ///		SearchYxKc 的摘要说明。
    /// </summary>
    public class SearchYxKc : Nsoft.Common.PageBaseWebControl
    {
        /// <summary>
        /// Items show xsmc and carry xsbh as value; the selection drives the course query.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList drpyx;
        /// <summary>
        /// Items show kcmc and carry kcbh as value, bound by BindDropKc for the selected
        /// department.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList drpkc;
       
        /// <summary>
        /// 当前院系
        /// </summary>
        public string yxValue
        {
            get
            {
                // When the auto flag is true, reading saves both the department and the course to
                // SearchYxKc first.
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
        /// 当前课程
        /// </summary>
        public string kcValue
        {
            get
            {
                if(GetAutoCookie())
                    SaveSelCookie();
                // When the department has no courses, nothing is selected and SelectedValue is an
                // empty string.
                return drpkc.SelectedValue;
            }
            set
            {   
                PageCtrl.SetDrpValue(drpkc,value);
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
                
            }
        }

        /// <summary>
        /// 当前课程
        /// </summary>
        public string kcText
        {
            get
            {
                if(GetAutoCookie())
                    SaveSelCookie();
                // The course list has no placeholder, so a department with no courses leaves
                // SelectedItem null and an empty text is returned.
                if(drpkc.SelectedItem == null)
                    return "";
                return drpkc.SelectedItem.Text;
            }
            set
            {   
                PageCtrl.SetDrpValue(drpkc,value);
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
            // and an empty value matches every row. Quotes are doubled so the value stays inside
            // the SQL literal.
            drpyx.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,
                "select * from py_xs where xsbh like '"+Session["Gmis_LoginUserYx"].ToString().Replace("'","''")+"%' order by xsbh").Tables[0].DefaultView;
            drpyx.DataTextField = "xsmc";
            drpyx.DataValueField = "xsbh";
            drpyx.DataBind();
            
            
			// The placeholder is added after binding and only for users with no department.
			if(Session["Gmis_LoginUserYx"].ToString()=="")
			 drpyx.Items.Insert(0, new ListItem("--请选择--", ""));
			 
            // The department is settled before BindDropKc, whose query reads drpyx.SelectedValue.
            if(bAutoIni)
                AutoYxIni();
            SaveAutoCookie(bAutoIni);

			// Courses are bound last so they match the department selected above.
			BindDropKc(bAutoIni);
        }

        //课程
		private void BindDropKc(bool bAutoIni)
		{
			// A placeholder or an empty department list gives SelectedValue '', so the query asks
			// for yxsh=''. When courses exist, the one with the lowest kcbh is selected by
			// default.
			drpkc.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), 
				CommandType.Text, 
				"select kcbh,kcmc from py_kc where pybj='1' and yxsh='"+drpyx.SelectedValue.Replace("'","''")+"'  order by kcbh").Tables[0].DefaultView;
			drpkc.DataTextField = "kcmc";
			drpkc.DataValueField = "kcbh";
			drpkc.DataBind();
			
			// A saved course is restored only on request; SaveAutoCookie runs here too, so one
			// BindDrop appends the auto cookie more than once.
			if(bAutoIni)
				AutoKcIni();
			SaveAutoCookie(bAutoIni);
		}
        #endregion

        #region 自动获取或保存Cookie
        /// <summary>
        /// 读取Cookie
        /// </summary>
        private void AutoYxIni()
        {
            HttpCookie myCookie = Request.Cookies["SearchYxKc"];
            if(myCookie != null)
			{
				PageCtrl.SetDrpValue(drpyx,myCookie.Values["yxid"].ToString());
				// Rebinds courses for the restored department with false, so no course is restored
				// here and false is appended as the flag; BindDrop's later BindDropKc call binds
				// them again with its own flag.
				BindDropKc(false);
			}
        }

		private void AutoKcIni()
		{
			HttpCookie myCookie = Request.Cookies["SearchYxKc"];
			// Reads kcid from the same cookie that holds yxid.
			if(myCookie != null)
				PageCtrl.SetDrpValue(drpkc,myCookie.Values["kcid"].ToString());
		}
        /// <summary>
        /// 保存Cookie
        /// </summary>
        private void SaveSelCookie()
        {
            // Both selections are written in one cookie, so any getter's save also records the
            // other list.
            HttpCookie myCookie = new HttpCookie("SearchYxKc");
            myCookie.Values.Add("yxid",drpyx.SelectedValue);
			myCookie.Values.Add("kcid",drpkc.SelectedValue);
            Response.AppendCookie(myCookie);
        }

        /// <summary>
        /// 保存自动读取Cookie
        /// </summary>
        private void SaveAutoCookie(bool bAutoIni)
        {
            HttpCookie AutoCookie = new HttpCookie("SearchYxKcAuto");
            AutoCookie.Values.Add("auto",bAutoIni.ToString());
            Response.AppendCookie(AutoCookie);
        }

        /// <summary>
        /// 取出自动读取值
        /// </summary>
        private bool GetAutoCookie()
        {
            HttpCookie AutoCookie = Request.Cookies["SearchYxKcAuto"];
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

		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Runs on a department change; the auto flag decides whether the saved course is
			// restored into the rebuilt list.
			BindDropKc(GetAutoCookie());			
		}
    }
}
