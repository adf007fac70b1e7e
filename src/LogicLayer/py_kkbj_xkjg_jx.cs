/*
 * Inserts one student row into py_kkbj_xkjg_jxs on the caller's transaction, so the insert commits
 * or rolls back with the rest of that transaction's work.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using GmisData;

namespace LogicLayer
{
	/// <summary>
	/// 进修生开课班级的学生表 py_kkbj_xkjg_jxs
	/// </summary>
	public class py_kkbj_xkjg_jx
	{
		/// <summary>
		/// 在事务中加一个学生
		/// </summary>
		public void Add(py_kkbj_xkjg_jxDetails d, SqlTransaction trans)
		{
			SqlData.ExecuteNonQuery(trans, CommandType.Text, "insert into py_kkbj_xkjg_jxs (xh,bjid,lb,xksj) values (@xh,@bjid,@lb,@xksj)",
				new SqlParameter("@xh", d.xh), new SqlParameter("@bjid", d.bjid), new SqlParameter("@lb", d.lb), new SqlParameter("@xksj", d.xksj));
		}
	}
}
