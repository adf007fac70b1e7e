/*
 * Rebuilds the current query string minus one parameter, for links that carry the remaining values
 * on to another page.
 */
using System;
using System.Web;

namespace Nsoft.Common
{
	/// <summary>
	/// 页面间传递参数的公用方法
	/// </summary>
	public class Commons
	{
		/// <summary>
		/// 本页的查询串, 去掉名为 except 的参数, 供转到下一页时带上
		/// </summary>
		public string getUrlAppData(HttpRequest request, string except)
		{
			string s = "";
			foreach (string key in request.QueryString.AllKeys)
			{
				// Matching ignores case, so except "page" also drops "Page"; null keys are
				// skipped. Example: ?a=1&b=x y gives "a=1&b=x+y".
				if (key == null || string.Compare(key, except, true) == 0)
					continue;
				s += (s == "" ? "" : "&") + HttpUtility.UrlEncode(key) + "=" + HttpUtility.UrlEncode(request.QueryString[key]);
			}
			return s;
		}
	}
}
