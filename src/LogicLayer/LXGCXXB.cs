/*
 * Handles the LXGCXXB table, keyed by XH: a query list from caller SQL, deletion, and reading,
 * adding and updating one row. GetDetails returns SJ and JZRQ as yyyy-mm-dd text. Parameters,
 * shared by Add and Update, turns blank dates back into null.
 */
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
			// The SQL text from the caller is run exactly as given, with no parameters.
			return SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sql);
		}

		public void Delete(string xh)
		{
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,
				"delete from LXGCXXB where XH=@xh", new SqlParameter("@xh", xh));
		}

		/// <summary>
		/// 按编号取一行; 不存在时各字段为 null
		/// </summary>
		public LXGCXXBDetails GetDetails(string xh)
		{
			LXGCXXBDetails d = new LXGCXXBDetails();
			DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,
				"select XH,XM,DW,KTMC,LXLB,FJ,convert(varchar(10),SJ,120) SJ,convert(varchar(10),JZRQ,120) JZRQ from LXGCXXB where XH=@xh",
				new SqlParameter("@xh", xh)).Tables[0];
			if (dt.Rows.Count > 0)
			{
				DataRow dr = dt.Rows[0];
				d.XH = dr["XH"].ToString();
				d.XM = dr["XM"].ToString();
				d.DW = dr["DW"].ToString();
				d.KTMC = dr["KTMC"].ToString();
				d.LXLB = dr["LXLB"].ToString();
				d.FJ = dr["FJ"].ToString();
				d.SJ = dr["SJ"].ToString();
				d.JZRQ = dr["JZRQ"].ToString();
			}
			return d;
		}

		public void Add(LXGCXXBDetails d)
		{
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,
				"insert into LXGCXXB (XH,XM,DW,KTMC,LXLB,FJ,SJ,JZRQ) values (@xh,@xm,@dw,@ktmc,@lxlb,@fj,@sj,@jzrq)", Parameters(d));
		}

		/// <summary>
		/// 按 d.XH 修改
		/// </summary>
		public void Update(LXGCXXBDetails d)
		{
			// XH is only the where key, so Update cannot change a student's number.
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,
				"update LXGCXXB set XM=@xm,DW=@dw,KTMC=@ktmc,LXLB=@lxlb,FJ=@fj,SJ=@sj,JZRQ=@jzrq where XH=@xh", Parameters(d));
		}

		// 空串存为 null(日期列)
		private static object V(string s)
		{
			// Trims the value. Blank text becomes DBNull: " " is stored as null, and " 2001-09-01
			// " as "2001-09-01".
			return s == null || s.Trim() == "" ? (object)DBNull.Value : s.Trim();
		}

		private static SqlParameter[] Parameters(LXGCXXBDetails d)
		{
			// Null text fields become DBNull, but "" is kept. FJ is sent as "" instead of null,
			// and XH is bound as given.
			return new SqlParameter[] {
				new SqlParameter("@xh", d.XH), new SqlParameter("@xm", (object)d.XM ?? DBNull.Value), new SqlParameter("@dw", (object)d.DW ?? DBNull.Value),
				new SqlParameter("@ktmc", (object)d.KTMC ?? DBNull.Value), new SqlParameter("@lxlb", (object)d.LXLB ?? DBNull.Value),
				new SqlParameter("@fj", d.FJ ?? ""), new SqlParameter("@sj", V(d.SJ)), new SqlParameter("@jzrq", V(d.JZRQ)) };
		}
	}
}
