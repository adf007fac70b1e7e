/*
 * A user control that, on a page's first load, checks whether the current user may open the page
 * and then writes an activity log entry. It takes the last URL segment without its query string;
 * if any module's target contains that name, it redirects to noright.htm unless one of the
 * matching modules belongs to a group of the user in Session "Gmis_LoginUserId". It then looks the
 * module up by folder/page and passes the user name, Title, module code and description, client IP
 * and user ID to the stored procedure ssActLogAdd, and any error in this logging step is
 * swallowed.
 */
using System;
using System.Data;
using Nsoft.Common;
using GmisData;
using System.Data.SqlClient;
namespace Gmis.WebControl
{
	/// <summary>
	/// PageTitle 的摘要说明
	/// </summary>
	public class PageTitle : PageBaseWebControl
	{
		#region 继承PageBaseWebControl的属性、事件和方法
		/// <summary>
		/// Title is logged as the action text, so the hosting page must set it before this
		/// control's Load runs.
		/// </summary>
		protected string _title = "";
		/// <summary>
		/// 右侧功能菜单
		/// </summary>
		public string Title
		{
			get
			{
				return _title;
			}
			set
			{
				_title = value;
			}
		}
        #endregion

        #region 装载记录操作日志
        private void Page_Load(object sender, System.EventArgs e)
        {

            if (!this.Page.IsPostBack)
            {
                String s = Request.RawUrl;
                string[] arr;
                arr = s.Split('/');
                string[] arr1;
                string target;
                target = arr[arr.Length - 1];
                if (target.IndexOf("?") > 0)
                    target = target.Substring(0, target.IndexOf("?"));
                //判断页面是否有权限访问开始
                string strSql = "";
                strSql += "select modulecode from t_comm_module ";
                // PATINDEX with %target% is a substring match, so "list.aspx" also matches a
                // module whose target is "stu/list.aspx" or "oldlist.aspx".
                strSql = strSql + "  where PATINDEX('%' + @target + '%',target)>0  ";
                string sModlue = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, strSql, new SqlParameter("@target", target)), "").ToString();
                // Pages not registered as any module are open to every user; only registered pages
                // get the group check.
                if (sModlue != "")
                {
                    // Adds a condition to the same query so that it returns a module only when the
                    // module is granted to a group that contains the user.
                    strSql = strSql + " and modulecode in (select modulecode from t_comm_groupmodule where groupcode in (select groupcode from t_comm_useringroup where userid=@userid))";
                    sModlue = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, strSql, new SqlParameter("@target", target), new SqlParameter("@userid", ts.IsNull(Session["Gmis_LoginUserId"], "").ToString())), "").ToString();
                    if (sModlue == "")
                        Response.Redirect(UrlBase + "/noright.htm");
                }
                //判断页面是否有权限访问结束

                try
                {
                    if (arr.Length >= 2)
                    {
                        // For /Gmis/stu/list.aspx?id=1 the split gives "", "Gmis", "stu" and
                        // "list.aspx?id=1", so target becomes "stu/list.aspx", which must equal a
                        // module's target exactly, unlike the substring match above.
                        target = arr[arr.Length - 2] + "/";
                        arr1 = arr[arr.Length - 1].Split('?');
                        target = target + arr1[0];
                    }
                    target = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select modulecode from t_comm_module where target=@target", new SqlParameter("@target", target)), "").ToString();

                    SqlParameter[] param = new SqlParameter[6];
                    param[0] = new SqlParameter("@EmpName", SqlDbType.VarChar);
                    param[1] = new SqlParameter("@Action", SqlDbType.VarChar);
                    param[2] = new SqlParameter("@LogTable", SqlDbType.VarChar);
                    param[3] = new SqlParameter("@LogTarget", SqlDbType.VarChar);
                    param[4] = new SqlParameter("@IP", SqlDbType.VarChar);
                    param[5] = new SqlParameter("@LoginID", SqlDbType.VarChar);
                    // Session values are read with ToString, so a missing login throws here and
                    // the empty catch skips the log entry without affecting the page.
                    param[0].Value = Session["Gmis_LoginUserName"].ToString();                        
                    param[1].Value = this._title; //操作内容
                    param[2].Value = target;//模块标识
                    param[3].Value = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select moduledesc from t_comm_module where modulecode=@modulecode", new SqlParameter("@modulecode", target)), "").ToString();
                    param[4].Value = Request.UserHostAddress;
                    param[5].Value = Session["Gmis_LoginUserId"].ToString();
                    SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.StoredProcedure, "ssActLogAdd", param);
                }
                catch
                {
                }
            }
        }
        #endregion
		

		#region Web 窗体设计器生成的代码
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
