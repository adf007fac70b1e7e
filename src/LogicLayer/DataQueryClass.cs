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
		/// 按学号取学生的学籍信息(列名 → 值); 不存在时为空表
		/// </summary>
		public static Hashtable GetaStudentForAll(string xh)
		{
			Hashtable ht = new Hashtable();
			DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,
				"select * from xj where xh=@xh", new SqlParameter("@xh", xh)).Tables[0];
			if (dt.Rows.Count > 0)
				foreach (DataColumn dc in dt.Columns)
					ht[dc.ColumnName] = dt.Rows[0][dc];
			return ht;
		}
	}
}
