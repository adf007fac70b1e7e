/*
 * Inserts, updates and deletes allocation rows, each as one parameterized statement on the
 * configured connection string. Add and Update share the array built by Parameters, in which null
 * or empty text becomes SQL NULL; Delete needs only the id.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using GmisData;

namespace LogicLayer
{
	/// <summary>
	/// 奖学金学生分配记录表 xj_jxjxsfpjlb
	/// </summary>
	public class xj_jxjxsfpjlb
	{
		public void Add(xj_jxjxsfpjlbDetails d)
		{
			// id is not in the column list, so any id set on d is ignored here.
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,
				"insert into xj_jxjxsfpjlb (xh,xm,fpnd,ssyx,jxjlb,gznx,jxjje,shjg,bz) values (@xh,@xm,@fpnd,@ssyx,@jxjlb,@gznx,@jxjje,@shjg,@bz)", Parameters(d));
		}

		public void Update(xj_jxjxsfpjlbDetails d)
		{
			// Every column, xh included, is overwritten from d, and an empty field clears the
			// column instead of keeping the old value.
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,
				"update xj_jxjxsfpjlb set xh=@xh,xm=@xm,fpnd=@fpnd,ssyx=@ssyx,jxjlb=@jxjlb,gznx=@gznx,jxjje=@jxjje,shjg=@shjg,bz=@bz where id=@id", Parameters(d));
		}

		public void Delete(string id)
		{
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,
				"delete from xj_jxjxsfpjlb where id=@id", new SqlParameter("@id", id));
		}

		private static SqlParameter[] Parameters(xj_jxjxsfpjlbDetails d)
		{
			return new SqlParameter[] {
				new SqlParameter("@id", Value(d.id)),
				new SqlParameter("@xh", Value(d.xh)),
				new SqlParameter("@xm", Value(d.xm)),
				new SqlParameter("@fpnd", Value(d.fpnd)),
				new SqlParameter("@ssyx", Value(d.ssyx)),
				new SqlParameter("@jxjlb", Value(d.jxjlb)),
				new SqlParameter("@gznx", Value(d.gznx)),
				new SqlParameter("@jxjje", Value(d.jxjje)),
				new SqlParameter("@shjg", Value(d.shjg)),
				new SqlParameter("@bz", Value(d.bz)) };
		}

		// 空文本存为 null(数值列)
		private static object Value(string s)
		{
			// Only exactly "" counts as empty; text such as " " is stored as is.
			return s == null || s == "" ? (object)DBNull.Value : s;
		}
	}
}
