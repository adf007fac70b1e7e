using System;
using System.Configuration;

namespace GmisData
{
	/// <summary>
	/// 数据库连接设置
	/// </summary>
	public class DbConfig
	{
		/// <summary>
		/// 取得数据库连接串(web.config 的 appSettings: ConnectionString)
		/// </summary>
		public static string GetSetting()
		{
			return ConfigurationSettings.AppSettings["ConnectionString"];
		}

		/// <summary>
		/// 拼入 SQL 字符串常量前的转义: ' 变为 ''
		/// </summary>
		public static string SafeSql(string str)
		{
			return str == null ? "" : str.Replace("'", "''");
		}
	}
}
