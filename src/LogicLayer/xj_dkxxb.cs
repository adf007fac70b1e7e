/*
 * Fetches one loan record by id and copies each column into the same-named field of
 * xj_dkxxbDetails by reflection.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using GmisData;

namespace LogicLayer
{
	/// <summary>
	/// 学生贷款记录表 xj_dkxxb
	/// </summary>
	public class xj_dkxxb
	{
		/// <summary>
		/// 按 id 取贷款记录; 没有时为 null
		/// </summary>
		public xj_dkxxbDetails GetDetails(string id)
		{
			DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from xj_dkxxb where id=@id",
				new SqlParameter("@id", id)).Tables[0];
			if (dt.Rows.Count == 0)
				return null;
			xj_dkxxbDetails d = new xj_dkxxbDetails();
			foreach (FieldInfo f in typeof(xj_dkxxbDetails).GetFields())
			{
				object v = dt.Rows[0][f.Name];
				// DateTime values are cut to the date, and SQL NULL becomes "". A field with no
				// matching column throws.
				f.SetValue(d, v is DateTime ? ((DateTime)v).ToString("yyyy-MM-dd") : v.ToString());
			}
			return d;
		}
	}
}
