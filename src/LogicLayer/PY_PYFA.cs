/*
 * Reads, inserts, updates and deletes py_pyfa rows through SqlData, using the connection string
 * from DbConfig.GetSetting(). Add and Update share one parameter builder, Parameters, which turns
 * blank numeric fields into SQL null through Num and passes text fields unchanged. GetDetails
 * copies the first matching row, column by column, into a PY_PYFADetails.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using GmisData;

namespace LogicLayer
{
	/// <summary>
	/// 培养方案课程表 py_pyfa
	/// </summary>
	public class PY_PYFA
	{
		/// <summary>
		/// Used only by GetDetails' select; the insert and update statements list their columns
		/// separately, so a new column has to be added in all three places and in Parameters.
		/// </summary>
		private const string Columns = "id,zydm,xsfl,nd,yxsh,kcbh,kcxf,kcxs,xwk,kksj,kkfs,ksfs,zu,zunum1,zunum2,sm,bz,kclx";

		/// <summary>
		/// 按编号取一行; 不存在时各字段为 null
		/// </summary>
		public PY_PYFADetails GetDetails(string id)
		{
			PY_PYFADetails d = new PY_PYFADetails();
			DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,
				"select " + Columns + " from py_pyfa where id=@id", new SqlParameter("@id", id)).Tables[0];
			// With no match every field stays null; a matching row with a NULL column yields "",
			// since DBNull.ToString() returns an empty string.
			if (dt.Rows.Count > 0)
			{
				DataRow dr = dt.Rows[0];
				// Columns are read by name, so their order in Columns does not matter here.
				d.ID = dr["id"].ToString();
				d.ZYDM = dr["zydm"].ToString();
				d.xsfl = dr["xsfl"].ToString();
				d.nd = dr["nd"].ToString();
				d.yxsh = dr["yxsh"].ToString();
				d.kcbh = dr["kcbh"].ToString();
				d.KCXF = dr["kcxf"].ToString();
				d.KCXS = dr["kcxs"].ToString();
				d.xwk = dr["xwk"].ToString();
				d.KKSJ = dr["kksj"].ToString();
				d.KKFS = dr["kkfs"].ToString();
				d.KSFS = dr["ksfs"].ToString();
				d.ZU = dr["zu"].ToString();
				d.ZUNUM1 = dr["zunum1"].ToString();
				d.zunum2 = dr["zunum2"].ToString();
				d.sm = dr["sm"].ToString();
				d.BZ = dr["bz"].ToString();
				d.kclx = dr["kclx"].ToString();
			}
			return d;
		}

		public void Add(PY_PYFADetails d)
		{
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,
				"insert into py_pyfa (zydm,xsfl,nd,yxsh,kcbh,kcxf,kcxs,xwk,kksj,kkfs,ksfs,zu,zunum1,zunum2,sm,bz,kclx) values (@zydm,@xsfl,@nd,@yxsh,@kcbh,@kcxf,@kcxs,@xwk,@kksj,@kkfs,@ksfs,@zu,@zunum1,@zunum2,@sm,@bz,@kclx)", Parameters(d));
		}

		public void Update(PY_PYFADetails d)
		{
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,
				"update py_pyfa set zydm=@zydm,xsfl=@xsfl,nd=@nd,yxsh=@yxsh,kcbh=@kcbh,kcxf=@kcxf,kcxs=@kcxs,xwk=@xwk,kksj=@kksj,kkfs=@kkfs,ksfs=@ksfs,zu=@zu,zunum1=@zunum1,zunum2=@zunum2,sm=@sm,bz=@bz,kclx=@kclx where id=@id", Parameters(d));
		}

		public void Delete(string id)
		{
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,
				"delete from py_pyfa where id=@id", new SqlParameter("@id", id));
		}

		/// <summary>
		/// Only ID, KCXF, KCXS, ZUNUM1 and zunum2 go through Num; every other field is passed
		/// exactly as it stands.
		/// </summary>
		private static SqlParameter[] Parameters(PY_PYFADetails d)
		{
			return new SqlParameter[] {
				new SqlParameter("@id", Num(d.ID)), new SqlParameter("@zydm", d.ZYDM), new SqlParameter("@xsfl", d.xsfl),
				new SqlParameter("@nd", d.nd), new SqlParameter("@yxsh", d.yxsh), new SqlParameter("@kcbh", d.kcbh),
				new SqlParameter("@kcxf", Num(d.KCXF)), new SqlParameter("@kcxs", Num(d.KCXS)), new SqlParameter("@xwk", d.xwk),
				new SqlParameter("@kksj", d.KKSJ), new SqlParameter("@kkfs", d.KKFS), new SqlParameter("@ksfs", d.KSFS),
				new SqlParameter("@zu", d.ZU), new SqlParameter("@zunum1", Num(d.ZUNUM1)), new SqlParameter("@zunum2", Num(d.zunum2)),
				new SqlParameter("@sm", d.sm), new SqlParameter("@bz", d.BZ), new SqlParameter("@kclx", d.kclx) };
		}

		// 空的数值列存为 null
		private static object Num(string v)
		{
			// Only null, empty or all-whitespace text becomes DBNull; anything else is returned
			// untrimmed, e.g. " 2.5" stays " 2.5", and its conversion to a number is left to the
			// database.
			return v == null || v.Trim() == "" ? (object)DBNull.Value : v;
		}
	}
}
