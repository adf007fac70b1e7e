/*
 * Reads the unit code and unit name of the doctoral enrolment setting from zs_bszsbmsz1.
 */
using System;
using System.Data;
using GmisData;

namespace LogicLayer
{
	/// <summary>
	/// 博士招生报名设置 zs_bszsbmsz1(只有一行)
	/// </summary>
	public class Bsbmsz
	{
		/// <summary>
		/// 取设置; id 不用(表只有一行); 没有设置时各字段为 ""
		/// </summary>
		public BsbmszData GetDetails(string id)
		{
			BsbmszData d = new BsbmszData();
			// There is no where clause. If the table held several rows, whichever the server
			// returns first would be used.
			DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select dwdm,dwmc from zs_bszsbmsz1").Tables[0];
			d.dwdm = dt.Rows.Count > 0 ? dt.Rows[0]["dwdm"].ToString() : "";
			d.dwmc = dt.Rows.Count > 0 ? dt.Rows[0]["dwmc"].ToString() : "";
			return d;
		}
	}
}
