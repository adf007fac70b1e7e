/*
 * Reads, inserts, updates and deletes user groups keyed by groupcode, each call running one
 * parameterized statement on the configured connection string. groupcode is only ever matched on
 * and never changed, so Update touches groupdesc alone.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using GmisData;

namespace LogicLayer
{
	/// <summary>
	/// 用户组表 t_comm_usergroup
	/// </summary>
	public class t_comm_usergroup
	{
		/// <summary>
		/// 按组代码取用户组; 不存在时各字段为 null
		/// </summary>
		public t_comm_usergroupDetails GetDetails(string groupcode)
		{
			t_comm_usergroupDetails d = new t_comm_usergroupDetails();
			// A found row turns SQL NULL into "" through ToString; the object is returned even
			// when no row matches.
			DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,
				"select groupcode,groupdesc from t_comm_usergroup where groupcode=@groupcode",
				new SqlParameter("@groupcode", groupcode)).Tables[0];
			if (dt.Rows.Count > 0)
			{
				d.groupcode = dt.Rows[0]["groupcode"].ToString();
				d.groupdesc = dt.Rows[0]["groupdesc"].ToString();
			}
			return d;
		}

		public void Add(t_comm_usergroupDetails d)
		{
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,
				"insert into t_comm_usergroup (groupcode,groupdesc) values (@groupcode,@groupdesc)",
				new SqlParameter("@groupcode", d.groupcode), new SqlParameter("@groupdesc", d.groupdesc));
		}

		public void Update(t_comm_usergroupDetails d)
		{
			// When groupcode matches nothing, zero rows change and no row is added.
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,
				"update t_comm_usergroup set groupdesc=@groupdesc where groupcode=@groupcode",
				new SqlParameter("@groupcode", d.groupcode), new SqlParameter("@groupdesc", d.groupdesc));
		}

		public void Delete(string groupcode)
		{
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,
				"delete from t_comm_usergroup where groupcode=@groupcode", new SqlParameter("@groupcode", groupcode));
		}
	}
}
