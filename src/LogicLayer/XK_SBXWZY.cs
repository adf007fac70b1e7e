/*
 * Reads, inserts, updates and deletes xk_sbxwzy rows keyed by xwzydm, through SqlData. GetDetails
 * copies the first matching row into an XK_SBXWZYDetails. Add and Update share Parameters, which
 * passes each field's value as given, with no blank-to-null mapping.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using GmisData;

namespace LogicLayer
{
	/// <summary>
	/// 专业学位专业表 xk_sbxwzy
	/// </summary>
	public class XK_SBXWZY
	{
		/// <summary>
		/// 按专业代码取专业; 不存在时各字段为 null
		/// </summary>
		public XK_SBXWZYDetails GetDetails(string xwzydm)
		{
			XK_SBXWZYDetails d = new XK_SBXWZYDetails();
			DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,
				"select xwzydm,xwzymc,jwzydm,jc,ywmc,lbdm,xz,zxf,xwxf from xk_sbxwzy where xwzydm=@xwzydm",
				new SqlParameter("@xwzydm", xwzydm)).Tables[0];
			// With no match every field stays null; NULL columns in a found row become "".
			if (dt.Rows.Count > 0)
			{
				DataRow dr = dt.Rows[0];
				d.XWZYDM = dr["xwzydm"].ToString();
				d.XWZYMC = dr["xwzymc"].ToString();
				d.JWZYDM = dr["jwzydm"].ToString();
				d.jc = dr["jc"].ToString();
				d.ywmc = dr["ywmc"].ToString();
				d.lbdm = dr["lbdm"].ToString();
				d.xz = dr["xz"].ToString();
				d.zxf = dr["zxf"].ToString();
				d.xwxf = dr["xwxf"].ToString();
			}
			return d;
		}

		public void Add(XK_SBXWZYDetails d)
		{
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,
				"insert into xk_sbxwzy (xwzydm,xwzymc,jwzydm,jc,ywmc,lbdm,xz,zxf,xwxf) values (@xwzydm,@xwzymc,@jwzydm,@jc,@ywmc,@lbdm,@xz,@zxf,@xwxf)", Parameters(d));
		}

		public void Update(XK_SBXWZYDetails d)
		{
			// Every column except xwzydm is rewritten. xwzydm only picks the row, so Update cannot
			// change a code.
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,
				"update xk_sbxwzy set xwzymc=@xwzymc,jwzydm=@jwzydm,jc=@jc,ywmc=@ywmc,lbdm=@lbdm,xz=@xz,zxf=@zxf,xwxf=@xwxf where xwzydm=@xwzydm", Parameters(d));
		}

		/// <summary>
		/// The same nine parameters, named after the columns, serve both insert and update; blank
		/// text is not turned into null here.
		/// </summary>
		private static SqlParameter[] Parameters(XK_SBXWZYDetails d)
		{
			return new SqlParameter[] {
				new SqlParameter("@xwzydm", d.XWZYDM), new SqlParameter("@xwzymc", d.XWZYMC), new SqlParameter("@jwzydm", d.JWZYDM),
				new SqlParameter("@jc", d.jc), new SqlParameter("@ywmc", d.ywmc), new SqlParameter("@lbdm", d.lbdm),
				new SqlParameter("@xz", d.xz), new SqlParameter("@zxf", d.zxf), new SqlParameter("@xwxf", d.xwxf) };
		}

		public void Delete(string xwzydm)
		{
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,
				"delete from xk_sbxwzy where xwzydm=@xwzydm", new SqlParameter("@xwzydm", xwzydm));
		}
	}
}
