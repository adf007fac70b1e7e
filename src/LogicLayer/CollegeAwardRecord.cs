/*
 * Writes rows of dm_zxjxjyxfpjlb, the per-college scholarship allocation, keyed by the id column.
 * Add and Update share the thirteen parameters from Parameters. The insert leaves id out, so it
 * never writes that column. Update and Delete pick the row by id, and Update rewrites every other
 * column.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using GmisData;

namespace LogicLayer
{
	/// <summary>
	/// 专项奖学金院系分配表 dm_zxjxjyxfpjlb
	/// </summary>
	public class CollegeAwardRecord
	{
		public void Add(CollegeAwardRecordDetails d)
		{
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,
				"insert into dm_zxjxjyxfpjlb (nd,jxjlbdm,jxjlbmc,yxsh,yxmc,ssrs,bsrs,sbrs,ssed,bsed,sbed,yxzed) values (@nd,@jxjlbdm,@jxjlbmc,@yxsh,@yxmc,@ssrs,@bsrs,@sbrs,@ssed,@bsed,@sbed,@yxzed)", Parameters(d));
		}

		public void Update(CollegeAwardRecordDetails d)
		{
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,
				"update dm_zxjxjyxfpjlb set nd=@nd,jxjlbdm=@jxjlbdm,jxjlbmc=@jxjlbmc,yxsh=@yxsh,yxmc=@yxmc,ssrs=@ssrs,bsrs=@bsrs,sbrs=@sbrs,ssed=@ssed,bsed=@bsed,sbed=@sbed,yxzed=@yxzed where id=@id", Parameters(d));
		}

		/// <summary>
		/// Removes the row with this id. An unknown id changes nothing.
		/// </summary>
		public void Delete(string id)
		{
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,
				"delete from dm_zxjxjyxfpjlb where id=@id", new SqlParameter("@id", id));
		}

		private static SqlParameter[] Parameters(CollegeAwardRecordDetails d)
		{
			return new SqlParameter[] {
				new SqlParameter("@id", Value(d.id)),
				new SqlParameter("@nd", Value(d.nd)),
				new SqlParameter("@jxjlbdm", Value(d.jxjlbdm)),
				new SqlParameter("@jxjlbmc", Value(d.jxjlbmc)),
				new SqlParameter("@yxsh", Value(d.yxsh)),
				new SqlParameter("@yxmc", Value(d.yxmc)),
				new SqlParameter("@ssrs", Value(d.ssrs)),
				new SqlParameter("@bsrs", Value(d.bsrs)),
				new SqlParameter("@sbrs", Value(d.sbrs)),
				new SqlParameter("@ssed", Value(d.ssed)),
				new SqlParameter("@bsed", Value(d.bsed)),
				new SqlParameter("@sbed", Value(d.sbed)),
				new SqlParameter("@yxzed", Value(d.yxzed)) };
		}

		// 空文本存为 null(数值列)
		private static object Value(string s)
		{
			// Example: "" and null become DBNull, while "0" is sent as "0".
			return s == null || s == "" ? (object)DBNull.Value : s;
		}
	}
}
