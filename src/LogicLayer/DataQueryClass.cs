using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using GmisData;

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

		/// <summary>
		/// 学生的学籍信息(xj 的各列, 列名为键); 没有该学生时为空表
		/// </summary>
		public static Hashtable GetaStudentForAll(string xh)
		{
			Hashtable ht = new Hashtable();
			DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,
				"select * from xj where xh=@xh", new SqlParameter("@xh", xh)).Tables[0];
			if (dt.Rows.Count > 0)
				foreach (DataColumn c in dt.Columns)
					ht[c.ColumnName] = dt.Rows[0][c];
			return ht;
		}
	}
}
