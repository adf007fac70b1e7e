/*
 * Reads and writes fbxx rows through SqlData. The two single-row readers share Details, which runs
 * a query with one parameter @p and copies the first row into a PublishInfoDetails; dates arrive
 * already cut to yyyy-mm-dd text by SQL Server style 120. GetList returns a DataSet filtered by
 * caller-built SQL. Add and Update share Parameters, which maps blank dates to null.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using GmisData;

namespace LogicLayer
{
	/// <summary>
	/// 发布信息表 fbxx(通知、要求等, 按类型码 lxm 分)
	/// </summary>
	public class PublishInfo
	{
		/// <summary>
		/// 取某类型最新的一条信息; 不存在时各字段为 null
		/// </summary>
		public PublishInfoDetails GetDetailsLXM(string lxm)
		{
			// top 1 with order by id desc returns the row of this type with the highest id. lxm is
			// passed as given, not through V.
			return Details("select top 1 id,bt,lxm,convert(varchar(10),fbrq,120) fbrq,convert(varchar(10),jzrq,120) jzrq,fbdw,xxnr,fj from fbxx where lxm=@p order by id desc", lxm);
		}

		/// <summary>
		/// 按编号取一条信息; 不存在时各字段为 null
		/// </summary>
		public PublishInfoDetails GetDetails(string id)
		{
			// The id goes through V, so a blank id becomes SQL null and a padded one such as " 12
			// " is sent as "12".
			return Details("select id,bt,lxm,convert(varchar(10),fbrq,120) fbrq,convert(varchar(10),jzrq,120) jzrq,fbdw,xxnr,fj from fbxx where id=@p", V(id));
		}

		// 查询结果的第一行; 没有行时各字段为 null
		private static PublishInfoDetails Details(string sql, object p)
		{
			PublishInfoDetails d = new PublishInfoDetails();
			DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sql, new SqlParameter("@p", p)).Tables[0];
			// With no row the returned object keeps all fields null; a NULL column in a found row
			// becomes "".
			if (dt.Rows.Count > 0)
			{
				DataRow dr = dt.Rows[0];
				d.ID = dr["id"].ToString();
				d.BT = dr["bt"].ToString();
				d.LXM = dr["lxm"].ToString();
				d.FBRQ = dr["fbrq"].ToString();
				d.JZRQ = dr["jzrq"].ToString();
				d.FBDW = dr["fbdw"].ToString();
				d.XXNR = dr["xxnr"].ToString();
				d.FJ = dr["fj"].ToString();
			}
			return d;
		}

		/// <summary>
		/// 信息列表; where 为调用者拼好的 " and ..." 条件, 表的别名为 b
		/// </summary>
		public DataSet GetList(string where)
		{
			// The condition is appended right after "where 1=1 ", so it must start with " and" and
			// refer to the alias b. An empty string lists every row, highest id first. xxnr is not
			// selected here.
			return SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,
				"select b.id,b.bt,b.lxm,convert(varchar(10),b.fbrq,120) fbrq,convert(varchar(10),b.jzrq,120) jzrq,b.fbdw,b.fj from fbxx b where 1=1 " + where + " order by b.id desc");
		}

		public void Delete(string id)
		{
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "delete from fbxx where id=@id", new SqlParameter("@id", id));
		}

		public void Add(PublishInfoDetails d)
		{
			// The insert names no id column, so the @id value from Parameters goes unreferenced
			// here.
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,
				"insert into fbxx (bt,lxm,fbrq,jzrq,fbdw,xxnr,fj) values (@bt,@lxm,@fbrq,@jzrq,@fbdw,@xxnr,@fj)", Parameters(d));
		}

		/// <summary>
		/// 按 d.ID 修改
		/// </summary>
		public void Update(PublishInfoDetails d)
		{
			// d.ID picks the row after V has trimmed it, so an id with surrounding spaces still
			// matches.
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,
				"update fbxx set bt=@bt,lxm=@lxm,fbrq=@fbrq,jzrq=@jzrq,fbdw=@fbdw,xxnr=@xxnr,fj=@fj where id=@id", Parameters(d));
		}

		// 空串存为 null(日期列)
		private static object V(string s)
		{
			// Trims before testing and returns the trimmed text, e.g. " 12 " becomes "12" and "
			// " becomes DBNull.
			return s == null || s.Trim() == "" ? (object)DBNull.Value : s.Trim();
		}

		private static SqlParameter[] Parameters(PublishInfoDetails d)
		{
			// Null handling differs per column. bt, fbdw and xxnr become DBNull when null, fj
			// becomes "", lxm is passed as is, and id and both dates go through V.
			return new SqlParameter[] {
				new SqlParameter("@id", V(d.ID)), new SqlParameter("@bt", (object)d.BT ?? DBNull.Value), new SqlParameter("@lxm", d.LXM),
				new SqlParameter("@fbrq", V(d.FBRQ)), new SqlParameter("@jzrq", V(d.JZRQ)), new SqlParameter("@fbdw", (object)d.FBDW ?? DBNull.Value),
				new SqlParameter("@xxnr", (object)d.XXNR ?? DBNull.Value), new SqlParameter("@fj", d.FJ ?? "") };
		}
	}
}
