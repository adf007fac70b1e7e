/*
 * Looks up one user by userid and copies six named columns into a new sys_userDetails.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using GmisData;

namespace LogicLayer
{
	/// <summary>
	/// 系统用户表 sys_user
	/// </summary>
	public class sys_user
	{
		/// <summary>
		/// 按用户号取用户信息; 用户不存在时各字段为 null
		/// </summary>
		public sys_userDetails GetDetails(string userid)
		{
			sys_userDetails d = new sys_userDetails();
			// The result is never null, so check a field such as userid to detect a missing user;
			// a found row turns SQL NULL into "".
			DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,
				"select userid,username,passwd,ssyx,role,status from sys_user where userid=@userid",
				new SqlParameter("@userid", userid)).Tables[0];
			if (dt.Rows.Count > 0)
			{
				DataRow dr = dt.Rows[0];
				d.userid = dr["userid"].ToString();
				d.username = dr["username"].ToString();
				d.passwd = dr["passwd"].ToString();
				d.ssyx = dr["ssyx"].ToString();
				d.role = dr["role"].ToString();
				d.status = dr["status"].ToString();
			}
			return d;
		}
	}
}
