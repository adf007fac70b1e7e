using System;

namespace Nsoft.Common
{
	/// <summary>
	/// 系统用户控件基类
	/// </summary>
	public class PageBaseWebControl : System.Web.UI.UserControl
	{
		/// <summary>
		/// 系统工具类
		/// </summary>
		public static Tools ts = new Tools();

		/// <summary>
		/// 应用程序根路径(同 PageBase.UrlBase)
		/// </summary>
		public static string UrlBase
		{
			get { return PageBase.UrlBase; }
		}
	}
}
