using System;
using System.Data;
using System.Data.SqlClient;
using GmisData;

namespace LogicLayer
{
	/// <summary>
	/// 开课班级表 py_kkbj
	/// </summary>
	public class ClassOfferingLogic
	{
		/// <summary>
		/// 按编号取开课班级; 不存在时各字段为 null
		/// </summary>
		public py_kkbjDetails GetDetails(string id)
		{
			py_kkbjDetails d = new py_kkbjDetails();
			DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,
				"select kcbh,kcxf from py_kkbj where id=@id", new SqlParameter("@id", id)).Tables[0];
			if (dt.Rows.Count > 0)
			{
				d.kcbh = dt.Rows[0]["kcbh"].ToString();
				d.kcxf = dt.Rows[0]["kcxf"].ToString();
			}
			return d;
		}

		/// <summary>
		/// 按编号删除开课班级
		/// </summary>
		public void Delete(string id)
		{
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,
				"delete from py_kkbj where id=@id", new SqlParameter("@id", id));
		}
	}
}
