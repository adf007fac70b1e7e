/*
 * Writes rows of dm_zxjxjfpbzszb keyed by fpszdm. Add and Update send the same nine parameters
 * from Parameters, so both statements see identical values. Update never changes fpszdm itself; it
 * only uses it to pick the row.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using GmisData;

namespace LogicLayer
{
	/// <summary>
	/// 专项奖学金分配标准表 dm_zxjxjfpbzszb
	/// </summary>
	public class AllocationStandard
	{
		public void Add(AllocationStandardDetails d)
		{
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,
				"insert into dm_zxjxjfpbzszb (fpszdm,fpszmc,slz,yqrs,fpzed,ssbzed,bsbzed,sbbzed,bz) values (@fpszdm,@fpszmc,@slz,@yqrs,@fpzed,@ssbzed,@bsbzed,@sbbzed,@bz)", Parameters(d));
		}

		public void Update(AllocationStandardDetails d)
		{
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,
				"update dm_zxjxjfpbzszb set fpszmc=@fpszmc,slz=@slz,yqrs=@yqrs,fpzed=@fpzed,ssbzed=@ssbzed,bsbzed=@bsbzed,sbbzed=@sbbzed,bz=@bz where fpszdm=@fpszdm", Parameters(d));
		}

		/// <summary>
		/// Removes the rows whose fpszdm matches. A code not in the table changes nothing.
		/// </summary>
		public void Delete(string fpszdm)
		{
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,
				"delete from dm_zxjxjfpbzszb where fpszdm=@fpszdm", new SqlParameter("@fpszdm", fpszdm));
		}

		/// <summary>
		/// Parameter names must match the placeholders in both SQL texts, so a new column needs an
		/// entry here and in the insert and update statements.
		/// </summary>
		private static SqlParameter[] Parameters(AllocationStandardDetails d)
		{
			return new SqlParameter[] {
				new SqlParameter("@fpszdm", Value(d.fpszdm)),
				new SqlParameter("@fpszmc", Value(d.fpszmc)),
				new SqlParameter("@slz", Value(d.slz)),
				new SqlParameter("@yqrs", Value(d.yqrs)),
				new SqlParameter("@fpzed", Value(d.fpzed)),
				new SqlParameter("@ssbzed", Value(d.ssbzed)),
				new SqlParameter("@bsbzed", Value(d.bsbzed)),
				new SqlParameter("@sbbzed", Value(d.sbbzed)),
				new SqlParameter("@bz", Value(d.bz)) };
		}

		// 空文本存为 null(数值列)
		private static object Value(string s)
		{
			// Only null and "" become DBNull. Example: " " is not empty and is sent unchanged, so
			// a numeric column would still refuse it.
			return s == null || s == "" ? (object)DBNull.Value : s;
		}
	}
}
