/*
 * Fetches one record by id and copies each column into the same-named public field of clsxj_cfxx
 * by reflection.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using GmisData;

namespace LogicLayer
{
	/// <summary>
	/// 学生处分记录表 xj_cfxx
	/// </summary>
	public class xj_cfxx
	{
		/// <summary>
		/// 按 id 取处分记录; 没有时为 null
		/// </summary>
		public clsxj_cfxx GetDetails(string id)
		{
			DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from xj_cfxx where id=@id",
				new SqlParameter("@id", id)).Tables[0];
			if (dt.Rows.Count == 0)
				return null;
			clsxj_cfxx d = new clsxj_cfxx();
			foreach (FieldInfo f in typeof(clsxj_cfxx).GetFields())
			{
				object v = dt.Rows[0][f.Name];
				// DateTime values lose their time of day, and SQL NULL becomes "". A field without
				// a matching column makes the row indexer throw.
				f.SetValue(d, v is DateTime ? ((DateTime)v).ToString("yyyy-MM-dd") : v.ToString());
			}
			return d;
		}
	}
}
