/*
 * Inserts, updates and deletes allocation settings keyed by fpszdm, each as one parameterized
 * statement on the configured connection string; Add and Update share the parameter array from
 * Parameters.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using GmisData;

namespace LogicLayer
{
	/// <summary>
	/// 普通奖学金分配设置表 xj_ptjxjfpszb
	/// </summary>
	public class xj_ptjxjfpszb
	{
		public void Add(xj_ptjxjfpszbDetails d)
		{
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,
				"insert into xj_ptjxjfpszb (fpszdm,fpszmc,fped,gznxq,gznxz,bz) values (@fpszdm,@fpszmc,@fped,@gznxq,@gznxz,@bz)", Parameters(d));
		}

		public void Update(xj_ptjxjfpszbDetails d)
		{
			// fpszdm selects the row and stays unchanged; the other five columns are overwritten,
			// and empty text clears them to NULL.
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,
				"update xj_ptjxjfpszb set fpszmc=@fpszmc,fped=@fped,gznxq=@gznxq,gznxz=@gznxz,bz=@bz where fpszdm=@fpszdm", Parameters(d));
		}

		public void Delete(string fpszdm)
		{
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,
				"delete from xj_ptjxjfpszb where fpszdm=@fpszdm", new SqlParameter("@fpszdm", fpszdm));
		}

		private static SqlParameter[] Parameters(xj_ptjxjfpszbDetails d)
		{
			return new SqlParameter[] { new SqlParameter("@fpszdm", Value(d.fpszdm)), new SqlParameter("@fpszmc", Value(d.fpszmc)), new SqlParameter("@fped", Value(d.fped)), new SqlParameter("@gznxq", Value(d.gznxq)), new SqlParameter("@gznxz", Value(d.gznxz)), new SqlParameter("@bz", Value(d.bz)) };
		}

		// 空文本存为 null(数值列)
		private static object Value(string s)
		{
			// Only null and exactly "" count as empty; whitespace is kept.
			return s == null || s == "" ? (object)DBNull.Value : s;
		}
	}
}
