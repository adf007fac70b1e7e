/*
 * Reads, inserts and updates rows of the xk_xwh committee table, keyed by xwhbh. GetDetails copies
 * one row into an XK_XWHDetails. Add and Update share Parameters, which binds blank text as null
 * for every column except the key.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using GmisData;

namespace LogicLayer
{
	/// <summary>
	/// 学位(分)委员会表 xk_xwh
	/// </summary>
	public class DegreeUnitLogic
	{
		/// <summary>
		/// 按编号取委员会; 不存在时各字段为 null
		/// </summary>
		public XK_XWHDetails GetDetails(string xwhbh)
		{
			XK_XWHDetails d = new XK_XWHDetails();
			// qybz is read here, but Add and Update do not write it.
			DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,
				"select xwhbh,xwhmc,zxxm,fzxxm1,fzxxm2,fzxxm3,msxm1,msxm1dh,msxm2,msxm2dh,zcry,bz,qsnf,jznf,zrs,qybz from xk_xwh where xwhbh=@xwhbh",
				new SqlParameter("@xwhbh", xwhbh)).Tables[0];
			// If there is no row, every field stays null. For a found row, DBNull columns become
			// "".
			if (dt.Rows.Count > 0)
			{
				DataRow dr = dt.Rows[0];
				d.XWHBH = dr["xwhbh"].ToString();
				d.XWHMC = dr["xwhmc"].ToString();
				d.ZXXM = dr["zxxm"].ToString();
				d.FZXXM1 = dr["fzxxm1"].ToString();
				d.FZXXM2 = dr["fzxxm2"].ToString();
				d.FZXXM3 = dr["fzxxm3"].ToString();
				d.MSXM1 = dr["msxm1"].ToString();
				d.MSXM1DH = dr["msxm1dh"].ToString();
				d.MSXM2 = dr["msxm2"].ToString();
				d.MSXM2DH = dr["msxm2dh"].ToString();
				d.zcry = dr["zcry"].ToString();
				d.BZ = dr["bz"].ToString();
				d.qsnf = dr["qsnf"].ToString();
				d.jznf = dr["jznf"].ToString();
				d.zrs = dr["zrs"].ToString();
				d.qybz = dr["qybz"].ToString();
			}
			return d;
		}

		public void Add(XK_XWHDetails d)
		{
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,
				"insert into xk_xwh (xwhbh,xwhmc,zxxm,fzxxm1,fzxxm2,fzxxm3,msxm1,msxm1dh,msxm2,msxm2dh,zcry,bz,qsnf,jznf,zrs) values (@xwhbh,@xwhmc,@zxxm,@fzxxm1,@fzxxm2,@fzxxm3,@msxm1,@msxm1dh,@msxm2,@msxm2dh,@zcry,@bz,@qsnf,@jznf,@zrs)", Parameters(d));
		}

		public void Update(XK_XWHDetails d)
		{
			// xwhbh serves only as the where key, so a committee's number cannot be changed
			// through Update.
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,
				"update xk_xwh set xwhmc=@xwhmc,zxxm=@zxxm,fzxxm1=@fzxxm1,fzxxm2=@fzxxm2,fzxxm3=@fzxxm3,msxm1=@msxm1,msxm1dh=@msxm1dh,msxm2=@msxm2,msxm2dh=@msxm2dh,zcry=@zcry,bz=@bz,qsnf=@qsnf,jznf=@jznf,zrs=@zrs where xwhbh=@xwhbh", Parameters(d));
		}

		// 空串存为 null
		private static object V(string s)
		{
			// Whitespace-only text becomes null, while other text is stored untrimmed: " 2 " stays
			// " 2 ".
			return s == null || s.Trim() == "" ? (object)DBNull.Value : s;
		}

		private static SqlParameter[] Parameters(XK_XWHDetails d)
		{
			return new SqlParameter[] {
				new SqlParameter("@xwhbh", d.XWHBH), new SqlParameter("@xwhmc", V(d.XWHMC)), new SqlParameter("@zxxm", V(d.ZXXM)),
				new SqlParameter("@fzxxm1", V(d.FZXXM1)), new SqlParameter("@fzxxm2", V(d.FZXXM2)), new SqlParameter("@fzxxm3", V(d.FZXXM3)),
				new SqlParameter("@msxm1", V(d.MSXM1)), new SqlParameter("@msxm1dh", V(d.MSXM1DH)), new SqlParameter("@msxm2", V(d.MSXM2)),
				new SqlParameter("@msxm2dh", V(d.MSXM2DH)), new SqlParameter("@zcry", V(d.zcry)), new SqlParameter("@bz", V(d.BZ)),
				new SqlParameter("@qsnf", V(d.qsnf)), new SqlParameter("@jznf", V(d.jznf)), new SqlParameter("@zrs", V(d.zrs)) };
		}
	}
}
