using System;

namespace Nsoft.Common
{
	/// <summary>
	/// 系统工具类
	/// </summary>
	public class Tools
	{
		/// <summary>
		/// 值为 null 或 DBNull 时返回缺省值
		/// </summary>
		public object IsNull(object value, object defaultValue)
		{
			return (value == null || value == DBNull.Value) ? defaultValue : value;
		}

		/// <summary>
		/// 字符串是否为空(null 或去空格后为空)
		/// </summary>
		public bool IsStringEmpty(string str)
		{
			return str == null || str.Trim() == "";
		}

		/// <summary>
		/// 字符串为空时返回缺省值, 否则返回原串
		/// </summary>
		public string IsStringEmpty(string str, string defaultValue)
		{
			return IsStringEmpty(str) ? defaultValue : str;
		}

		/// <summary>
		/// 转为可放入 javascript alert('...') 的字符串
		/// </summary>
		public string StringToAlert(string str)
		{
			if (str == null) return "";
			return str.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", "").Replace("\n", "\\n");
		}
	}
}
