/*
 * Inserts, updates and deletes dm_jxjlbdmb rows keyed by lbdm through SqlData; Add and Update
 * share one three-parameter builder.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using GmisData;

namespace LogicLayer
{
	/// <summary>
	/// 奖学金类别代码表 dm_jxjlbdmb
	/// </summary>
	public class dm_jxjlbdmb
	{
		public void Add(dm_jxjlbdmbDetails d)
		{
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,
				"insert into dm_jxjlbdmb (lbdm,lbmc,bz) values (@lbdm,@lbmc,@bz)", Parameters(d));
		}

		public void Update(dm_jxjlbdmbDetails d)
		{
			// lbdm only selects the row; Update rewrites lbmc and bz and cannot change the code.
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,
				"update dm_jxjlbdmb set lbmc=@lbmc,bz=@bz where lbdm=@lbdm", Parameters(d));
		}

		private static SqlParameter[] Parameters(dm_jxjlbdmbDetails d)
		{
			// Values are passed as given, with no blank-to-null mapping.
			return new SqlParameter[] { new SqlParameter("@lbdm", d.lbdm), new SqlParameter("@lbmc", d.lbmc), new SqlParameter("@bz", d.bz) };
		}

		public void Delete(string lbdm)
		{
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,
				"delete from dm_jxjlbdmb where lbdm=@lbdm", new SqlParameter("@lbdm", lbdm));
		}
	}
}
