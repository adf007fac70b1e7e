/*
 * Reads one course-selection result from py_kkbj_xkjg by id, and inserts new ones inside a
 * caller's transaction. Add uses the transaction overload of SqlData, so the insert commits or
 * rolls back with the caller's other work. The caller also owns the connection.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using GmisData;

namespace LogicLayer
{
	/// <summary>
	/// 开课班级选课结果表 py_kkbj_xkjg
	/// </summary>
	public class ClassEnrollmentLogic
	{
		/// <summary>
		/// 按编号取选课记录; 不存在时各字段为 null
		/// </summary>
		public py_kkbj_xkjgDetails GetDetails(string id)
		{
			py_kkbj_xkjgDetails d = new py_kkbj_xkjgDetails();
			DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,
				"select xh,bjid,lb from py_kkbj_xkjg where id=@id", new SqlParameter("@id", id)).Tables[0];
			if (dt.Rows.Count > 0)
			{
				d.xh = dt.Rows[0]["xh"].ToString();
				d.bjid = dt.Rows[0]["bjid"].ToString();
				d.lb = dt.Rows[0]["lb"].ToString();
			}
			return d;
		}

		/// <summary>
		/// 在事务中加一条选课结果
		/// </summary>
		public void Add(py_kkbj_xkjgDetails d, SqlTransaction trans)
		{
			SqlData.ExecuteNonQuery(trans, CommandType.Text, "insert into py_kkbj_xkjg (xh,bjid,lb,xksj) values (@xh,@bjid,@lb,@xksj)",
				new SqlParameter("@xh", d.xh), new SqlParameter("@bjid", d.bjid), new SqlParameter("@lb", d.lb),
				new SqlParameter("@xksj", d.xksj == null ? (object)DBNull.Value : d.xksj));
		}
	}
}
