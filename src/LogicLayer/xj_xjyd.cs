/*
 * Fetches one status-change record by id and lets SQL Server format both dates as text.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using GmisData;

namespace LogicLayer
{
	/// <summary>
	/// 学籍异动记录表 xj_xjyd
	/// </summary>
	public class xj_xjyd
	{
		/// <summary>
		/// 按 id 取异动记录; 没有时为 null
		/// </summary>
		public xj_xjydDetails GetDetails(string id)
		{
			// Convert style 120 gives yyyy-mm-dd hh:mi:ss, and varchar(10) keeps only the date
			// part; a NULL date ends up as "".
			DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,
				"select id,xh,ydm,ydyy,ydwh,ydrq=convert(varchar(10),ydrq,120),tfrq=convert(varchar(10),tfrq,120),bz from xj_xjyd where id=@id",
				new SqlParameter("@id", id)).Tables[0];
			// No row gives null, not an empty object.
			if (dt.Rows.Count == 0)
				return null;
			DataRow dr = dt.Rows[0];
			xj_xjydDetails d = new xj_xjydDetails();
			d.id = dr["id"].ToString();
			d.xh = dr["xh"].ToString();
			d.ydm = dr["ydm"].ToString();
			d.ydyy = dr["ydyy"].ToString();
			d.ydwh = dr["ydwh"].ToString();
			d.ydrq = dr["ydrq"].ToString();
			d.tfrq = dr["tfrq"].ToString();
			d.bz = dr["bz"].ToString();
			return d;
		}
	}
}
