/*
 * Reads, inserts, updates and deletes py_kkbj_jxs rows by reflecting over py_kkbj_jxDetails, so
 * each field name is also a column name and a parameter name. The cached Fields array drives the
 * row mapping, both generated column lists and the parameter set from Parms. Add and Update run on
 * the caller's transaction, while GetDetails and Delete use the configured connection string.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using GmisData;

namespace LogicLayer
{
	/// <summary>
	/// 进修生开课班级表 py_kkbj_jxs
	/// </summary>
	public class py_kkbj_jx
	{
		// py_kkbj_jxDetails 的字段与 py_kkbj_jxs 的列同名; id 为标识列
		static readonly FieldInfo[] Fields = typeof(py_kkbj_jxDetails).GetFields();

		/// <summary>
		/// 按编号取开课班级; 不存在时各字段为 null
		/// </summary>
		public py_kkbj_jxDetails GetDetails(string id)
		{
			py_kkbj_jxDetails d = new py_kkbj_jxDetails();
			// A found row turns SQL NULL into "" through ToString, so only a missing row leaves
			// fields null.
			DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,
				"select * from py_kkbj_jxs where id=@id", new SqlParameter("@id", id)).Tables[0];
			if (dt.Rows.Count > 0)
				foreach (FieldInfo f in Fields)
					f.SetValue(d, dt.Rows[0][f.Name].ToString());
			return d;
		}

		/// <summary>
		/// 在事务中加一个开课班级, 返回其编号
		/// </summary>
		public string Add(py_kkbj_jxDetails d, SqlTransaction trans)
		{
			// Fields id, kcbh and kcmc would give (kcbh,kcmc) and (@kcbh,@kcmc), with id skipped.
			string cols = "", vals = "";
			foreach (FieldInfo f in Fields)
				if (f.Name != "id")
				{
					cols += (cols == "" ? "" : ",") + f.Name;
					vals += (vals == "" ? "@" : ",@") + f.Name;
				}
			// The trailing select @@identity returns the new id, turned into text by ToString.
			return SqlData.ExecuteScalar(trans, CommandType.Text,
				"insert into py_kkbj_jxs (" + cols + ") values (" + vals + ") select @@identity", Parms(d)).ToString();
		}

		/// <summary>
		/// 在事务中按编号保存开课班级
		/// </summary>
		public void Update(py_kkbj_jxDetails d, SqlTransaction trans)
		{
			string sets = "";
			foreach (FieldInfo f in Fields)
				if (f.Name != "id") sets += (sets == "" ? "" : ",") + f.Name + "=@" + f.Name;
			// Every non-id column is overwritten, so a null or empty field clears that column to
			// NULL.
			SqlData.ExecuteNonQuery(trans, CommandType.Text, "update py_kkbj_jxs set " + sets + " where id=@id", Parms(d));
		}

		public void Delete(string id)
		{
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,
				"delete from py_kkbj_jxs where id=@id", new SqlParameter("@id", id));
		}

		// 空串的数字列存为 null
		static SqlParameter[] Parms(py_kkbj_jxDetails d)
		{
			SqlParameter[] p = new SqlParameter[Fields.Length];
			for (int i = 0; i < Fields.Length; i++)
			{
				object v = Fields[i].GetValue(d);
				// The cast assumes every field is a string.
				p[i] = new SqlParameter("@" + Fields[i].Name, v == null || (string)v == "" ? DBNull.Value : v);
			}
			return p;
		}
	}
}
