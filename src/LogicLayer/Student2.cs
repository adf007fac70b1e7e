/*
 * Reads and writes xj rows by reflecting over the public fields of xjDetails, so the field list
 * serves as the column list. GetDetails copies the select * result field by field. The insert, the
 * update and the parameter list are built from the field names. Every field therefore has to be a
 * string and have a same-named column in xj.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using GmisData;

namespace LogicLayer
{
	/// <summary>
	/// 学籍表 xj: 按 xjDetails 的字段取、增、改
	/// </summary>
	public class Student2
	{
		private static FieldInfo[] Fields
		{
			// Recomputed by reflection on every access. Field order is not relied on, because
			// parameters are bound by name.
			get { return typeof(xjDetails).GetFields(); }
		}

		/// <summary>
		/// 按学号取学生; 不存在时各字段为 null
		/// </summary>
		public xjDetails GetDetails(string xh)
		{
			xjDetails d = new xjDetails();
			DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from xj where xh=@xh",
				new SqlParameter("@xh", xh)).Tables[0];
			if (dt.Rows.Count > 0)
				foreach (FieldInfo f in Fields)
				{
					// A field with no same-named column makes the row indexer throw. Dates become
					// yyyy-MM-dd text and NULL becomes "".
					object v = dt.Rows[0][f.Name];
					f.SetValue(d, v is DateTime ? ((DateTime)v).ToString("yyyy-MM-dd") : v.ToString());
				}
			return d;
		}

		public void Add(xjDetails d)
		{
			string cols = "", vals = "";
			foreach (FieldInfo f in Fields)
			{
				// For two fields xh and bz this yields insert into xj (xh,bz) values (@xh,@bz);
				// the empty-string checks keep the first entry free of a comma.
				cols += (cols == "" ? "" : ",") + f.Name;
				vals += (vals == "" ? "@" : ",@") + f.Name;
			}
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "insert into xj (" + cols + ") values (" + vals + ")", Parms(d));
		}

		public void Update(xjDetails d)
		{
			string sets = "";
			foreach (FieldInfo f in Fields)
				if (f.Name != "xh") sets += (sets == "" ? "" : ",") + f.Name + "=@" + f.Name;
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "update xj set " + sets + " where xh=@xh", Parms(d));
		}

		/// <summary>
		/// 按学号删除学生
		/// </summary>
		public void Delete(string xh)
		{
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "delete from xj where xh=@xh", new SqlParameter("@xh", xh));
		}

		// 空值存为 null
		private static SqlParameter[] Parms(xjDetails d)
		{
			FieldInfo[] fs = Fields;
			SqlParameter[] ps = new SqlParameter[fs.Length];
			for (int i = 0; i < fs.Length; i++)
			{
				string v = (string)fs[i].GetValue(d);
				// Only null or "" become DBNull, and the cast needs every field to be a string.
				ps[i] = new SqlParameter("@" + fs[i].Name, v == null || v == "" ? (object)DBNull.Value : v);
			}
			return ps;
		}
	}
}
