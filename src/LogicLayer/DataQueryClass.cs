using System;

namespace LogicLayer
{
	/// <summary>
	/// 查询公用方法
	/// </summary>
	public class DataQueryClass
	{
		/// <summary>
		/// 值为 null 或 DBNull 时返回缺省值
		/// </summary>
		public static object IsNull(object value, object defaultValue)
		{
			return (value == null || value == DBNull.Value) ? defaultValue : value;
		}
	}
}
