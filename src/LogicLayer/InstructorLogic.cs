using System;
using System.Data;
using System.Data.SqlClient;
using GmisData;

namespace LogicLayer
{
	/// <summary>
	/// 任课教师表 py_rkjs
	/// </summary>
	public class InstructorLogic
	{
		/// <summary>
		/// 按教师编号取教师; 不存在时各字段为 null
		/// </summary>
		public PY_RKJSDetails GetDetails(string jsbh)
		{
			PY_RKJSDetails d = new PY_RKJSDetails();
			DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,
				"select jsbh,jsxm from py_rkjs where jsbh=@jsbh", new SqlParameter("@jsbh", jsbh)).Tables[0];
			if (dt.Rows.Count > 0)
			{
				d.JSBH = dt.Rows[0]["jsbh"].ToString();
				d.JSXM = dt.Rows[0]["jsxm"].ToString();
			}
			return d;
		}

		/// <summary>
		/// 删除一个教师
		/// </summary>
		public void Delete(string jsbh)
		{
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,
				"delete from py_rkjs where jsbh=@jsbh", new SqlParameter("@jsbh", jsbh));
		}
	}
}
