/*
 * Provides a department drop-down whose rows depend on the Gmis_LoginUserYx session value. An
 * empty value lists every py_xs row behind a placeholder. A value equal to the xwhbh stored for
 * that department lists the departments sharing that xwhbh, except 990; any other value lists just
 * that department. BindDrop then optionally restores the choice from the SearchYx cookie and
 * records the auto flag in SearchYxAuto. Reading yxValue or yxText saves the selection back when
 * that flag is true. SearchYx1 uses the same cookie names.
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
    ///		SearchYx 的摘要说明。
    /// </summary>
    public class SearchYx : Nsoft.Common.PageBaseWebControl
    {
        /// <summary>
        /// Items show xsmc and carry xsbh as value.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList drpyx;
       
        /// <summary>
        /// 当前院系
        /// </summary>
        public string yxValue
        {
            get
            {
                // When the auto flag is true, reading saves the current department to SearchYx
                // before returning it.
                if(GetAutoCookie())
                    SaveSelCookie();
                return drpyx.SelectedValue;
            }
            set
            {   
                SetYxValue(value);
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
                // Unlike yxValue, this setter hands the value to PageCtrl.SetDrpValue instead of
                // SetYxValue.
                PageCtrl.SetDrpValue(drpyx,value);
            }
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
        }

				//设置院系
			    private void SetYxValue(string id)
				{
					// Stops at the first item whose value equals id by setting i to Count; if
					// nothing matches, the selection is left as it was.
					for(int i=0;i<drpyx.Items.Count;i++)
						if(drpyx.Items[i].Value == id)
						{
							drpyx.ClearSelection();
							drpyx.Items[i].Selected = true;
							i = drpyx.Items.Count;//for break
						}
				}

		#region BindDrop
		/// <summary>
		/// 加载下拉列表
		/// </summary>
		public void BindDrop(bool bAutoIni)
		{
			// The empty catch discards any exception raised while querying or binding, including
			// from the session lookups, and the cookie steps after the block still run.
			try
			{
				//判断是否是学位点中的部员
				string strxwh = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),  CommandType.Text, "select xwhbh from py_xs where xsbh='"+Session["Gmis_LoginUserYx"].ToString().Replace("'","''")+"'"), "").ToString();

				// Single quotes in the session value are doubled so it stays inside the SQL string
				// literal. Example: for session '05' whose own xwhbh is '05', every department
				// with xwhbh '05' except 990 is listed; if its xwhbh is '01', only department 05
				// is listed.
				if(Session["Gmis_LoginUserYx"].ToString()!="")
				{
					//判断是否是学位点负责人
					if(Session["Gmis_LoginUserYx"].ToString()!=strxwh)
					{
						//只能查本院系
						drpyx.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from py_xs where xsbh like '"+Session["Gmis_LoginUserYx"].ToString().Replace("'","''")+"' order by xsbh").Tables[0].DefaultView;
					}
					else
					{
						//查本校内其他院系,'990'定义为研究生处
						drpyx.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from py_xs where xsbh in (select xsbh from py_xs where xwhbh='"+Session["Gmis_LoginUserYx"].ToString().Replace("'","''")+"' and xsbh<>'990')").Tables[0].DefaultView;
					}
				}
				else
				{	//学校所有
					// Only users with an empty department value reach this branch, which lists
					// every department ordered by xsbh.
					drpyx.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from py_xs order by xsbh").Tables[0].DefaultView;
				}

				drpyx.DataTextField = "xsmc";
				drpyx.DataValueField = "xsbh";
				drpyx.DataBind();

				

				// The placeholder is offered only to users with no department, so a restricted
				// user gets a real department selected whenever rows exist.
				if (Session["Gmis_LoginUserYx"].ToString() == "")
					drpyx.Items.Insert(0, new ListItem("--请选择--", ""));
			}
			catch{}

			// The restore happens after binding, outside the try, and the flag is saved whether or
			// not a restore was asked for.
			if(bAutoIni)
				AutoIni();
			SaveAutoCookie(bAutoIni);
		}
		#endregion

        #region 自动获取或保存Cookie
        /// <summary>
        /// 读取Cookie
        /// </summary>
        private void AutoIni()
        {
            // Reads the department stored under yxid; the cookie may also have been written by
            // SearchYx1.
            HttpCookie myCookie = Request.Cookies["SearchYx"];
            if(myCookie != null)
                SetYxValue(myCookie.Values["yxid"].ToString());
        }

        /// <summary>
        /// 保存Cookie
        /// </summary>
        private void SaveSelCookie()
        {
            HttpCookie myCookie = new HttpCookie("SearchYx");
            myCookie.Values.Add("yxid",drpyx.SelectedValue);
            Response.AppendCookie(myCookie);
        }

        /// <summary>
        /// 保存自动读取Cookie
        /// </summary>
        private void SaveAutoCookie(bool bAutoIni)
        {
            HttpCookie AutoCookie = new HttpCookie("SearchYxAuto");
            AutoCookie.Values.Add("auto",bAutoIni.ToString());
            Response.AppendCookie(AutoCookie);
        }

        /// <summary>
        /// 取出自动读取值
        /// </summary>
        private bool GetAutoCookie()
        {
            HttpCookie AutoCookie = Request.Cookies["SearchYxAuto"];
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
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
    }
}
