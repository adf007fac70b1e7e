/*
 * Writes the six text columns of one training-plan row, found by the four-part key zydm, xsfl, nd
 * and yxsh.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using GmisData;

namespace LogicLayer
{
	/// <summary>
	/// 培养方案表 py_pyfa_m
	/// </summary>
	public class py_pyfa_m
	{
		/// <summary>
		/// 保存方案(专业、学生分类、年度、院系所定的一行)的文字部分
		/// </summary>
		public void Update(py_pyfa_mDetails d)
		{
			// All four key fields must match together; with no match zero rows change and nothing
			// is inserted.
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,
				"update py_pyfa_m set yjfx=@yjfx,zynr=@zynr,zsy=@zsy,pymb=@pymb,fabz=@fabz,bdsm=@bdsm where zydm=@zydm and xsfl=@xsfl and nd=@nd and yxsh=@yxsh",
				new SqlParameter("@yjfx", d.yjfx), new SqlParameter("@zynr", d.ZYNR), new SqlParameter("@zsy", d.ZSY),
				new SqlParameter("@pymb", d.PYMB), new SqlParameter("@fabz", d.FABZ), new SqlParameter("@bdsm", d.bdsm),
				new SqlParameter("@zydm", d.zydm), new SqlParameter("@xsfl", d.xsfl), new SqlParameter("@nd", d.nd), new SqlParameter("@yxsh", d.yxsh));
		}
	}
}
