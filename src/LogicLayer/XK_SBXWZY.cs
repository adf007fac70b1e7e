using System;
using System.Data;
using System.Data.SqlClient;
using GmisData;

namespace LogicLayer
{
	/// <summary>
	/// 专业学位专业表 xk_sbxwzy
	/// </summary>
	public class XK_SBXWZY
	{
		public void Delete(string xwzydm)
		{
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,
				"delete from xk_sbxwzy where xwzydm=@xwzydm", new SqlParameter("@xwzydm", xwzydm));
		}
	}
}
