using System;

namespace PelvaroData
{
	/// <summary>
	/// SQL Server 数据访问(沿用 GmisData.SqlData)
	/// </summary>
	public class SqlData : GmisData.SqlData
	{
	}
}
