using System;
using System.Web;

namespace Nsoft.Common
{
	/// <summary>
	/// 公用方法
	/// </summary>
	public class Commons
	{
		/// <summary>
		/// 当前请求的查询串, 去掉参数 exceptKey(不分大小写), 供转到同组的其他页面时带上
		/// </summary>
		public string getUrlAppData(HttpRequest request, string exceptKey)
		{
			string data = "";
			foreach (string key in request.QueryString.AllKeys)
			{
				if (key == null || string.Compare(key, exceptKey, true) == 0) continue;
				data += (data == "" ? "" : "&") + HttpUtility.UrlEncode(key) + "=" + HttpUtility.UrlEncode(request.QueryString[key]);
			}
			return data;
		}
	}
}
