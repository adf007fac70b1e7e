/*
 * Inserts, updates and deletes dm_yxjxjfpszb rows keyed by fpszdm. Add and Update share
 * Parameters, which sends each of the six fields through Value, so missing or empty text reaches
 * the database as null.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using GmisData;

namespace LogicLayer
{
	/// <summary>
	/// 院系奖学金分配设置表 dm_yxjxjfpszb
	/// </summary>
	public class dm_yxjxjfpszb
	{
		public void Add(dm_yxjxjfpszbDetails d)
		{
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,
				"insert into dm_yxjxjfpszb (fpszdm,fpszmc,fped,yqrs,sjdm,bz) values (@fpszdm,@fpszmc,@fped,@yqrs,@sjdm,@bz)", Parameters(d));
		}

		public void Update(dm_yxjxjfpszbDetails d)
		{
			// fpszdm only selects the row; the other five columns are rewritten.
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,
				"update dm_yxjxjfpszb set fpszmc=@fpszmc,fped=@fped,yqrs=@yqrs,sjdm=@sjdm,bz=@bz where fpszdm=@fpszdm", Parameters(d));
		}

		public void Delete(string fpszdm)
		{
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,
				"delete from dm_yxjxjfpszb where fpszdm=@fpszdm", new SqlParameter("@fpszdm", fpszdm));
		}

		private static SqlParameter[] Parameters(dm_yxjxjfpszbDetails d)
		{
			return new SqlParameter[] { new SqlParameter("@fpszdm", Value(d.fpszdm)), new SqlParameter("@fpszmc", Value(d.fpszmc)), new SqlParameter("@fped", Value(d.fped)), new SqlParameter("@yqrs", Value(d.yqrs)), new SqlParameter("@sjdm", Value(d.sjdm)), new SqlParameter("@bz", Value(d.bz)) };
		}

		// 空文本存为 null(数值列)
		private static object Value(string s)
		{
			// Only null and exactly "" map to DBNull; whitespace is kept, e.g. " " is sent as " "
			// while "" is sent as null.
			return s == null || s == "" ? (object)DBNull.Value : s;
		}
	}
}
