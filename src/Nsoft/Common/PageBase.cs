using System;
using System.Configuration;

namespace Nsoft.Common
{
	/// <summary>
	/// 系统页面基类
	/// </summary>
	public class PageBase : System.Web.UI.Page
	{
		/// <summary>
		/// 系统工具类
		/// </summary>
		public static Tools ts = new Tools();

		/// <summary>
		/// 页面间传递参数的公用方法
		/// </summary>
		public static Commons commons = new Commons();

		/// <summary>
		/// 系统名称(web.config 的 appSettings: ApplicationTitle)
		/// </summary>
		public static string ApplicationTitle
		{
			get { return ts.IsNull(ConfigurationSettings.AppSettings["ApplicationTitle"], "").ToString(); }
		}

		/// <summary>
		/// 列表每页行数
		/// </summary>
		public static string sPageSize = "14";

		/// <summary>
		/// 小列表每页行数
		/// </summary>
		public static string sPageSmallSize = "10";

		/// <summary>
		/// 下拉列表的空白首项(不限), 由调用者插入
		/// </summary>
		public static System.Web.UI.WebControls.ListItem newitem(System.Web.UI.WebControls.DropDownList drp)
		{
			return new System.Web.UI.WebControls.ListItem("", "");
		}

		/// <summary>
		/// 应用程序根路径(不带末尾的 /)
		/// </summary>
		public static string UrlBase
		{
			get { return System.Web.HttpContext.Current.Request.ApplicationPath.TrimEnd('/'); }
		}

		/// <summary>
		/// 学校代码(syspara.xxdm)
		/// </summary>
		public static string xxdm()
		{
			return Gmis.PageCtrl.xxdm();
		}
	}
}
