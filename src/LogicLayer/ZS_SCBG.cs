/*
 * Lists, adds and deletes ZS_SCBG rows, grouped by the type LX, through SqlData.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using GmisData;

namespace LogicLayer
{
	/// <summary>
	/// 招生上传的表格文件 ZS_SCBG(按类型 LX 分)
	/// </summary>
	public class ZS_SCBG
	{
		/// <summary>
		/// 某类型的文件列表
		/// </summary>
		public DataSet GetList(string lx)
		{
			// Returns the rows of one type, highest ID first. SJ comes back as yyyy-mm-dd hh:mi:ss
			// text through style 120 cut to 19 characters.
			return SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,
				"select ID,MC,LX,convert(varchar(19),SJ,120) SJ,LJ,BZ from ZS_SCBG where LX=@lx order by ID desc", new SqlParameter("@lx", lx));
		}

		public void Add(ZS_SCBGDetails d)
		{
			// SJ is parsed with DateTime.Parse under the current culture, so null or unparseable
			// text throws before the insert runs. A null BZ becomes SQL null, and ID is not
			// written.
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,
				"insert into ZS_SCBG (MC,LX,SJ,LJ,BZ) values (@mc,@lx,@sj,@lj,@bz)",
				new SqlParameter("@mc", d.MC), new SqlParameter("@lx", d.LX), new SqlParameter("@sj", DateTime.Parse(d.SJ)),
				new SqlParameter("@lj", d.LJ), new SqlParameter("@bz", (object)d.BZ ?? DBNull.Value));
		}

		public void Delete(string id)
		{
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "delete from ZS_SCBG where ID=@id", new SqlParameter("@id", id));
		}
	}
}
