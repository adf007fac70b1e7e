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
		/// 取得数据库连接串(web.config 的 appSettings: ConnectionString; 环境变量 GMIS_SQL_PORT 改其端口)
		/// </summary>
		public static string GetSetting()
		{
			string cs = ConfigurationSettings.AppSettings["ConnectionString"];
			string port = Environment.GetEnvironmentVariable("GMIS_SQL_PORT");
			return port == null || port == "" ? cs : System.Text.RegularExpressions.Regex.Replace(cs, @"(Data Source=[^;,]+),\d+", "$1," + port);
		}

		/// <summary>
		/// 拼入 SQL 字符串常量前的转义: ' 变为 ''
		/// </summary>
		public static string SafeSql(string str)
		{
			return str == null ? "" : str.Replace("'", "''");
		}

		/// <summary>
		/// 上传文件名的整理: 去掉开头的盘符(如 F: 或全角 Ｆ：)和其余的全角冒号
		/// </summary>
		public static string FormatString(string str)
		{
			return str == null ? "" : System.Text.RegularExpressions.Regex.Replace(str, @"^[A-Za-zＡ-Ｚａ-ｚ][:：]", "").Replace("：", "");
		}
	}
}
