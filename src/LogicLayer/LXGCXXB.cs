using System;
using System.Data;
using System.Data.SqlClient;
using GmisData;

namespace LogicLayer
{
	/// <summary>
	/// 留学(进修)过程信息表 LXGCXXB(一个学号一行)
	/// </summary>
	public class LXGCXXB
	{
		/// <summary>
		/// 按调用者给出的查询取列表
		/// </summary>
		public DataSet GetList(string sql)
		{
			return SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sql);
		}

		public void Delete(string xh)
		{
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,
				"delete from LXGCXXB where XH=@xh", new SqlParameter("@xh", xh));
		}
	}
}
