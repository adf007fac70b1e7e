/*
 * Builds insert, update, delete and select statements for any table from the public instance
 * fields of a details object, whose field names must equal the column names. The table and key
 * names are placed into the SQL text, and the values are bound as parameters. Parameters converts
 * the fields for writing, and Fill copies a selected row back into those same fields.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using GmisData;

namespace LogicLayer
{
	/// <summary>
	/// 按 ...Details 的公有字段(字段名即列名)增改删一个表的行; 表的键为 key 列(自增 id 或 userid)
	/// </summary>
	public class DetailsRows
	{
		public static void Add(string table, object d, string key)
		{
			string cols = "", vals = "";
			// Only a key named "id" is left out of the insert, so that the table can assign it.
			// Other keys, such as userid, are inserted.
			SqlParameter[] ps = Parameters(d, key, key == "id");
			foreach (SqlParameter p in ps)
			{
				cols += (cols == "" ? "" : ",") + p.ParameterName.Substring(1);
				vals += (vals == "" ? "" : ",") + p.ParameterName;
			}
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,
				"insert into " + table + " (" + cols + ") values (" + vals + ")", ps);
		}

		public static void Update(string table, object d, string key)
		{
			string set = "";
			SqlParameter[] ps = Parameters(d, key, false);
			foreach (SqlParameter p in ps)
				if (p.ParameterName != "@" + key)
					set += (set == "" ? "" : ",") + p.ParameterName.Substring(1) + "=" + p.ParameterName;
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,
				"update " + table + " set " + set + " where " + key + "=@" + key, ps);
		}

		public static void Delete(string table, string key, string value)
		{
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,
				"delete from " + table + " where " + key + "=@" + key, new SqlParameter("@" + key, value));
		}

		/// <summary>
		/// 以键取一行填入 d 的同名字段; 没有时各字段不变
		/// </summary>
		public static void Fill(string table, object d, string key, string value)
		{
			DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,
				"select * from " + table + " where " + key + "=@" + key, new SqlParameter("@" + key, value)).Tables[0];
			if (dt.Rows.Count > 0)
				foreach (FieldInfo f in d.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
					f.SetValue(d, dt.Rows[0][f.Name].ToString());
		}

		// 空文本存为 null(日期、数值列不收空串); 自增键不插入
		private static SqlParameter[] Parameters(object d, string key, bool skipKey)
		{
			System.Collections.ArrayList ps = new System.Collections.ArrayList();
			foreach (FieldInfo f in d.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				if (skipKey && f.Name == key)
					continue;
				// The cast requires every public field to be a string. Only "" becomes DBNull;
				// whitespace text is stored as it is.
				string v = (string)f.GetValue(d);
				ps.Add(new SqlParameter("@" + f.Name, v == null || v == "" ? (object)DBNull.Value : v));
			}
			return (SqlParameter[])ps.ToArray(typeof(SqlParameter));
		}
	}
}
