/*
 * Reads the row for one student number and copies ten named columns into an xj_dblwxxbDetails.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using GmisData;

namespace LogicLayer
{
	/// <summary>
	/// 学历生答辩论文信息表 xj_dblwxxb(一个学号一行)
	/// </summary>
	public class xj_dblwxxb
	{
		/// <summary>
		/// 按学号取一行; 不存在时各字段为 null
		/// </summary>
		public xj_dblwxxbDetails GetDetails(string xh)
		{
			xj_dblwxxbDetails d = new xj_dblwxxbDetails();
			// If several rows share xh, only Rows[0] is read. A found row turns SQL NULL into "",
			// so only a missing row leaves fields null.
			DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,
				"select * from xj_dblwxxb where xh=@xh", new SqlParameter("@xh", xh)).Tables[0];
			if (dt.Rows.Count > 0)
			{
				DataRow dr = dt.Rows[0];
				d.xh = dr["xh"].ToString();
				d.lwtm = dr["lwtm"].ToString();
				d.lwztc = dr["lwztc"].ToString();
				d.lwzy = dr["lwzy"].ToString();
				d.lwksrq = dr["lwksrq"].ToString();
				d.lwjsrq = dr["lwjsrq"].ToString();
				d.lwdbrq = dr["lwdbrq"].ToString();
				d.ywlwtm = dr["ywlwtm"].ToString();
				d.ywztc = dr["ywztc"].ToString();
				d.ywzy = dr["ywzy"].ToString();
			}
			return d;
		}
	}
}
