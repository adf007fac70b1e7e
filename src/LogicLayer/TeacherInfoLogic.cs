/*
 * Loads one py_jsjbxx row by jslbh into a PY_JSJBXXDetails through SqlData; the class only reads.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using GmisData;

namespace LogicLayer
{
	/// <summary>
	/// 教室基本信息表 py_jsjbxx
	/// </summary>
	public class TeacherInfoLogic
	{
		/// <summary>
		/// 按教室编号取教室; 不存在时各字段为 null
		/// </summary>
		public PY_JSJBXXDetails GetDetails(string jslbh)
		{
			PY_JSJBXXDetails d = new PY_JSJBXXDetails();
			DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,
				"select jslbh,dz,skrl from py_jsjbxx where jslbh=@jslbh", new SqlParameter("@jslbh", jslbh)).Tables[0];
			// With no match all three fields stay null; a NULL column in a found row becomes "".
			if (dt.Rows.Count > 0)
			{
				d.JSLBH = dt.Rows[0]["jslbh"].ToString();
				d.DZ = dt.Rows[0]["dz"].ToString();
				d.SKRL = dt.Rows[0]["skrl"].ToString();
			}
			return d;
		}
	}
}
