using System;

namespace PelvaroData
{
	/// <summary>
	/// 数据库连接设置(沿用 GmisData.DbConfig)
	/// </summary>
	public class DbConfig : GmisData.DbConfig
	{
	}
}
