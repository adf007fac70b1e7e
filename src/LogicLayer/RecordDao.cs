using System;
using System.Data;
using System.Data.SqlClient;
using GmisData;

namespace LogicLayer
{
	/// <summary>
	/// 导师信息表 xk_dsxx
	/// </summary>
	public class RecordDao
	{
		/// <summary>
		/// 按导师编号取导师; 不存在时各字段为 null
		/// </summary>
		public XK_DSXXDetails GetDetails(string dsbh)
		{
			XK_DSXXDetails d = new XK_DSXXDetails();
			DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,
				"select dsbh,dsxm from xk_dsxx where dsbh=@dsbh",
				new SqlParameter("@dsbh", (object)dsbh ?? DBNull.Value)).Tables[0];
			if (dt.Rows.Count > 0)
			{
				d.DSBH = dt.Rows[0]["dsbh"].ToString();
				d.DSXM = dt.Rows[0]["dsxm"].ToString();
			}
			return d;
		}
	}
}
