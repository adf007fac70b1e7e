using System;
using System.Data;
using System.Data.SqlClient;
using GmisData;

namespace LogicLayer
{
	/// <summary>
	/// 培养专业表 py_zy
	/// </summary>
	public class CultivationMajor
	{
		public void Delete(string zydm)
		{
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,
				"delete from py_zy where zydm=@zydm", new SqlParameter("@zydm", zydm));
		}
	}
}
