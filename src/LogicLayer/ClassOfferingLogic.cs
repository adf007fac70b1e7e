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
		/// 按编号删除开课班级
		/// </summary>
		public void Delete(string id)
		{
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,
				"delete from py_kkbj where id=@id", new SqlParameter("@id", id));
		}
	}
}
