/*
 * Reads, inserts and updates the xw_lwdbxx row keyed by xh. Add and Update share Parameters, which
 * turns each blank field into a database NULL. A new column must go into Columns, the update text,
 * Parameters, GetDetails and the details class together.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using GmisData;

namespace LogicLayer
{
	/// <summary>
	/// 论文答辩信息表 xw_lwdbxx(一个学生一行)
	/// </summary>
	public class xw_lwdbxx
	{
		/// <summary>
		/// GetDetails relies on this list starting with "dbrq,": Substring(5) cuts exactly those
		/// five characters, so the date column is selected only once, in its converted form.
		/// </summary>
		private const string Columns = "dbrq,dbjss,dbbds,dbfjss,dbqts,dbggs,dbcj,cjbjs,tys,fds,qqs,dbjl,dbwyhbh";

		/// <summary>
		/// 按学号取答辩信息; 不存在时各字段为 null
		/// </summary>
		public xw_lwdbxxDetails GetDetails(string xh)
		{
			xw_lwdbxxDetails d = new xw_lwdbxxDetails();
			// Style 120 gives yyyy-mm-dd hh:mi:ss and varchar(10) keeps the first ten characters,
			// so dbrq comes back as the yyyy-mm-dd part with no time.
			DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,
				"select xh,convert(varchar(10),dbrq,120) dbrq," + Columns.Substring(5) + " from xw_lwdbxx where xh=@xh",
				new SqlParameter("@xh", xh)).Tables[0];
			if (dt.Rows.Count > 0)
			{
				DataRow dr = dt.Rows[0];
				d.xh = dr["xh"].ToString();
				d.dbrq = dr["dbrq"].ToString();
				d.dbjss = dr["dbjss"].ToString();
				d.dbbds = dr["dbbds"].ToString();
				d.dbfjss = dr["dbfjss"].ToString();
				d.dbqts = dr["dbqts"].ToString();
				d.dbggs = dr["dbggs"].ToString();
				d.dbcj = dr["dbcj"].ToString();
				d.cjbjs = dr["cjbjs"].ToString();
				d.tys = dr["tys"].ToString();
				d.fds = dr["fds"].ToString();
				d.qqs = dr["qqs"].ToString();
				d.dbjl = dr["dbjl"].ToString();
				d.dbwyhbh = dr["dbwyhbh"].ToString();
			}
			return d;
		}

		public void Add(xw_lwdbxxDetails d)
		{
			// Replace turns "dbrq,dbjss,..." into "dbrq,@dbjss,..." and the literal "@" before it
			// supplies the first prefix, giving "@dbrq,@dbjss,..." to match Parameters.
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,
				"insert into xw_lwdbxx (xh," + Columns + ") values (@xh,@" + Columns.Replace(",", ",@") + ")", Parameters(d));
		}

		public void Update(xw_lwdbxxDetails d)
		{
			// Every column is overwritten, so a field left null or blank clears that column to
			// NULL instead of keeping its stored value.
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,
				"update xw_lwdbxx set dbrq=@dbrq,dbjss=@dbjss,dbbds=@dbbds,dbfjss=@dbfjss,dbqts=@dbqts,dbggs=@dbggs,dbcj=@dbcj,cjbjs=@cjbjs,tys=@tys,fds=@fds,qqs=@qqs,dbjl=@dbjl,dbwyhbh=@dbwyhbh where xh=@xh", Parameters(d));
		}

		// 空串存为 null(数值、日期列)
		private static object V(string s)
		{
			// Example: "  3 " is saved as "3", while null, "" or "   " become DBNull.
			return s == null || s.Trim() == "" ? (object)DBNull.Value : s.Trim();
		}

		private static SqlParameter[] Parameters(xw_lwdbxxDetails d)
		{
			// xh alone is passed without V, so it is neither trimmed nor turned into NULL.
			return new SqlParameter[] {
				new SqlParameter("@xh", d.xh), new SqlParameter("@dbrq", V(d.dbrq)), new SqlParameter("@dbjss", V(d.dbjss)),
				new SqlParameter("@dbbds", V(d.dbbds)), new SqlParameter("@dbfjss", V(d.dbfjss)), new SqlParameter("@dbqts", V(d.dbqts)),
				new SqlParameter("@dbggs", V(d.dbggs)), new SqlParameter("@dbcj", V(d.dbcj)), new SqlParameter("@cjbjs", V(d.cjbjs)),
				new SqlParameter("@tys", V(d.tys)), new SqlParameter("@fds", V(d.fds)), new SqlParameter("@qqs", V(d.qqs)),
				new SqlParameter("@dbjl", V(d.dbjl)), new SqlParameter("@dbwyhbh", V(d.dbwyhbh)) };
		}
	}
}
