/*
 * Reads, inserts, updates and deletes rows of the py_zy table, keyed by zydm. Each call runs one
 * parameterized SQL statement through SqlData, using the connection setting from
 * DbConfig.GetSetting(). Add and Update both bind their values through Parameters, so the insert
 * and the update get the same ten named values from a PY_ZYDetails.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using GmisData;

namespace LogicLayer
{
	/// <summary>
	/// 培养专业表 py_zy
	/// </summary>
	public class CultivationMajor
	{
		/// <summary>
		/// 按专业代码取专业; 不存在时各字段为 null
		/// </summary>
		public PY_ZYDetails GetDetails(string zydm)
		{
			PY_ZYDetails d = new PY_ZYDetails();
			DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,
				"select zydm,mc,jwzydm,jc,ywmc,xz,zxf,xwxf,xzb,sfbszy from py_zy where zydm=@zydm",
				new SqlParameter("@zydm", zydm)).Tables[0];
			// Only the first row is copied. When there is no row, every field keeps its initial
			// null.
			if (dt.Rows.Count > 0)
			{
				DataRow dr = dt.Rows[0];
				// ToString on a DBNull column gives an empty string. A found row with null columns
				// therefore yields "" rather than null.
				d.ZYDM = dr["zydm"].ToString();
				d.MC = dr["mc"].ToString();
				d.JWZYDM = dr["jwzydm"].ToString();
				d.JC = dr["jc"].ToString();
				d.YWMC = dr["ywmc"].ToString();
				d.XZ = dr["xz"].ToString();
				d.ZXF = dr["zxf"].ToString();
				d.XWXF = dr["xwxf"].ToString();
				d.xzb = dr["xzb"].ToString();
				d.sfbszy = dr["sfbszy"].ToString();
			}
			return d;
		}

		public void Add(PY_ZYDetails d)
		{
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,
				"insert into py_zy (zydm,mc,jwzydm,jc,ywmc,xz,zxf,xwxf,xzb,sfbszy) values (@zydm,@mc,@jwzydm,@jc,@ywmc,@xz,@zxf,@xwxf,@xzb,@sfbszy)", Parameters(d));
		}

		public void Update(PY_ZYDetails d)
		{
			// zydm appears only in the where clause, so this cannot change a major's code. An
			// unknown zydm updates no row.
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,
				"update py_zy set mc=@mc,jwzydm=@jwzydm,jc=@jc,ywmc=@ywmc,xz=@xz,zxf=@zxf,xwxf=@xwxf,xzb=@xzb,sfbszy=@sfbszy where zydm=@zydm", Parameters(d));
		}

		private static SqlParameter[] Parameters(PY_ZYDetails d)
		{
			// Values are bound exactly as the details object holds them, with no trimming or
			// conversion of empty strings.
			return new SqlParameter[] {
				new SqlParameter("@zydm", d.ZYDM), new SqlParameter("@mc", d.MC), new SqlParameter("@jwzydm", d.JWZYDM),
				new SqlParameter("@jc", d.JC), new SqlParameter("@ywmc", d.YWMC), new SqlParameter("@xz", d.XZ),
				new SqlParameter("@zxf", d.ZXF), new SqlParameter("@xwxf", d.XWXF), new SqlParameter("@xzb", d.xzb),
				new SqlParameter("@sfbszy", d.sfbszy) };
		}

		public void Delete(string zydm)
		{
			// Removes the row whose code equals zydm exactly.
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,
				"delete from py_zy where zydm=@zydm", new SqlParameter("@zydm", zydm));
		}
	}
}
