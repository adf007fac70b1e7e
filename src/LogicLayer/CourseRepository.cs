using System;
using System.Data;
using System.Data.SqlClient;
using GmisData;

namespace LogicLayer
{
	/// <summary>
	/// 课程表 py_kc
	/// </summary>
	public class CourseRepository
	{
		/// <summary>
		/// 按课程编号取课程; 不存在时各字段为 null
		/// </summary>
		public PY_KCDetails GetDetails(string kcbh)
		{
			PY_KCDetails d = new PY_KCDetails();
			DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,
				"select kcbh,jsbh from py_kc where kcbh=@kcbh", new SqlParameter("@kcbh", kcbh)).Tables[0];
			if (dt.Rows.Count > 0)
			{
				d.KCBH = dt.Rows[0]["kcbh"].ToString();
				d.JSBH = dt.Rows[0]["jsbh"].ToString();
			}
			return d;
		}

		public void Update(PY_KCDetails d)
		{
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,
				"update py_kc set jsbh=@jsbh where kcbh=@kcbh",
				new SqlParameter("@jsbh", d.JSBH), new SqlParameter("@kcbh", d.KCBH));
		}
	}
}
