/*
 * Reads, inserts, updates and deletes py_rkjs rows, keyed by jsbh. The shared Fields array of
 * PY_RKJSDetails drives the column list in GetDetails, Update and Add, so every public field must
 * match a column name. GetDetails formats DateTime values as yyyy-MM-dd, and the writers store an
 * empty CSRQ as null.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using GmisData;

namespace LogicLayer
{
	/// <summary>
	/// 任课教师表 py_rkjs
	/// </summary>
	public class InstructorLogic
	{
		// PY_RKJSDetails 的字段与 py_rkjs 的列同名(不分大小写)
		static readonly System.Reflection.FieldInfo[] Fields = typeof(PY_RKJSDetails).GetFields();

		/// <summary>
		/// 按教师编号取教师; 不存在时各字段为 null
		/// </summary>
		public PY_RKJSDetails GetDetails(string jsbh)
		{
			PY_RKJSDetails d = new PY_RKJSDetails();
			DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,
				"select * from py_rkjs where jsbh=@jsbh", new SqlParameter("@jsbh", jsbh)).Tables[0];
			// With no row, every field stays null. For a found row, DBNull becomes "".
			if (dt.Rows.Count > 0)
				foreach (System.Reflection.FieldInfo f in Fields)
				{
					object v = dt.Rows[0][f.Name];
					f.SetValue(d, v is DateTime ? ((DateTime)v).ToString("yyyy-MM-dd") : v.ToString());
				}
			return d;
		}

		/// <summary>
		/// 按教师编号保存教师的各字段; 空串的日期存为 null
		/// </summary>
		public void Update(PY_RKJSDetails d)
		{
			string sets = "";
			SqlParameter[] parms = new SqlParameter[Fields.Length];
			for (int i = 0; i < Fields.Length; i++)
			{
				object v = Fields[i].GetValue(d);
				// && binds tighter than ||, so any null field becomes DBNull, but only CSRQ also
				// turns "" into DBNull. Other fields keep "".
				if (v == null || Fields[i].Name == "CSRQ" && (string)v == "") v = DBNull.Value;
				// The check uses the exact name "JSBH". Its parameter is still bound and is used
				// by the where clause.
				if (Fields[i].Name != "JSBH") sets += (sets == "" ? "" : ",") + Fields[i].Name + "=@" + Fields[i].Name;
				parms[i] = new SqlParameter("@" + Fields[i].Name, v);
			}
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "update py_rkjs set " + sets + " where jsbh=@JSBH", parms);
		}

		/// <summary>
		/// 添加一个教师; 空串的日期存为 null
		/// </summary>
		public void Add(PY_RKJSDetails d)
		{
			string cols = "", vals = "";
			SqlParameter[] parms = new SqlParameter[Fields.Length];
			for (int i = 0; i < Fields.Length; i++)
			{
				object v = Fields[i].GetValue(d);
				if (v == null || Fields[i].Name == "CSRQ" && (string)v == "") v = DBNull.Value;
				// The insert lists every field, including JSBH.
				cols += (cols == "" ? "" : ",") + Fields[i].Name;
				vals += (vals == "" ? "" : ",") + "@" + Fields[i].Name;
				parms[i] = new SqlParameter("@" + Fields[i].Name, v);
			}
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "insert into py_rkjs (" + cols + ") values (" + vals + ")", parms);
		}

		/// <summary>
		/// 删除一个教师
		/// </summary>
		public void Delete(string jsbh)
		{
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,
				"delete from py_rkjs where jsbh=@jsbh", new SqlParameter("@jsbh", jsbh));
		}
	}
}
