/*
 * Inserts, updates and deletes by_dbwyhxx rows through SqlData. Add and Update share Parameters,
 * whose @id value comes from the details field xh, so Update finds the row by that value while
 * Delete takes the id directly.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using GmisData;

namespace LogicLayer
{
	/// <summary>
	/// 答辩委员会成员表 by_dbwyhxx
	/// </summary>
	public class by_dbwyhxx
	{
		public void Add(by_dbwyhxxDetails d)
		{
			// The insert names no id column, so the @id parameter goes unreferenced here.
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,
				"insert into by_dbwyhxx (bh,mc,zcry,zw,dslb,lxdh,gzdw,ssyx,sfzx,bz) values (@bh,@mc,@zcry,@zw,@dslb,@lxdh,@gzdw,@ssyx,@sfzx,@bz)", Parameters(d));
		}

		/// <summary>
		/// 按行号(d.xh)修改成员
		/// </summary>
		public void Update(by_dbwyhxxDetails d)
		{
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,
				"update by_dbwyhxx set bh=@bh,mc=@mc,zcry=@zcry,zw=@zw,dslb=@dslb,lxdh=@lxdh,gzdw=@gzdw,ssyx=@ssyx,sfzx=@sfzx,bz=@bz where id=@id", Parameters(d));
		}

		public void Delete(string id)
		{
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,
				"delete from by_dbwyhxx where id=@id", new SqlParameter("@id", id));
		}

		/// <summary>
		/// Only xh is mapped to DBNull when null; the other ten fields are passed as given.
		/// </summary>
		private static SqlParameter[] Parameters(by_dbwyhxxDetails d)
		{
			return new SqlParameter[] {
				new SqlParameter("@id", (object)d.xh ?? DBNull.Value), new SqlParameter("@bh", d.bh), new SqlParameter("@mc", d.mc),
				new SqlParameter("@zcry", d.zcry), new SqlParameter("@zw", d.zw), new SqlParameter("@dslb", d.dslb),
				new SqlParameter("@lxdh", d.lxdh), new SqlParameter("@gzdw", d.gzdw), new SqlParameter("@ssyx", d.ssyx),
				new SqlParameter("@sfzx", d.sfzx), new SqlParameter("@bz", d.bz) };
		}
	}
}
