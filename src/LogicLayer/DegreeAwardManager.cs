/*
 * Inserts or updates the single xw_fwhxx row of a student, keyed by xh. Parameters turns each
 * non-null field of the details object into a named parameter. Add then derives the column and
 * value lists from those names, and Update derives the set clause from them. In both, the @xh
 * parameter is appended last, and it is bound by name, not by position.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using GmisData;

namespace LogicLayer
{
	/// <summary>
	/// 分委员会讨论(学位)信息表 xw_fwhxx(一个学生一行)的保存
	/// </summary>
	public class DegreeAwardManager
	{
		// 数值列: 空串存为 null
		private const string NumberColumns = ",sxwyytkcj,yxxf,yxxf1,zgf,zdf,pjf,jsrs,bdrs,fjsrs,yjyrs,qtrs,cjtprs,cxrs,tyrs,btyrs,qqrs,";

		public void Add(xw_fwhxxDetails d)
		{
			ArrayList parms = Parameters(d);
			// xh is placed first in the lists, even though its parameter is added after the loop.
			string cols = "xh", vals = "@xh";
			foreach (SqlParameter p in parms)
			{
				cols += "," + p.ParameterName.Substring(1);
				vals += "," + p.ParameterName;
			}
			parms.Add(new SqlParameter("@xh", d.xh));
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,
				"insert into xw_fwhxx (" + cols + ") values (" + vals + ")", (SqlParameter[])parms.ToArray(typeof(SqlParameter)));
		}

		public void Update(xw_fwhxxDetails d)
		{
			ArrayList parms = Parameters(d);
			string sets = "";
			foreach (SqlParameter p in parms)
				sets += (sets == "" ? "" : ",") + p.ParameterName.Substring(1) + "=" + p.ParameterName;
			parms.Add(new SqlParameter("@xh", d.xh));
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,
				"update xw_fwhxx set " + sets + " where xh=@xh", (SqlParameter[])parms.ToArray(typeof(SqlParameter)));
		}

		// 赋了值的字段(xh 除外)各一个参数
		private static ArrayList Parameters(xw_fwhxxDetails d)
		{
			string[] names = { "xm", "xwhdm", "xwlxm", "xwlx", "dsbh", "dsxm", "zydm", "zymc", "lwtm", "wjccqk", "sxwyytkcj", "wkjsjdjzs",
				"yxxf", "yxxf1", "zgf", "zdf", "pjf", "jsrs", "bdrs", "fjsrs", "yjyrs", "qtrs", "cjtprs", "lwdbcj", "xwsyyf", "xwsyyf1",
				"cxrs", "tyrs", "btyrs", "qqrs", "synd", "pc", "shjg", "bz" };
			string[] values = { d.xm, d.xwhdm, d.xwlxm, d.xwlx, d.dsbh, d.dsxm, d.zydm, d.zymc, d.lwtm, d.wjccqk, d.sxwyytkcj, d.wkjsjdjzs,
				d.yxxf, d.yxxf1, d.zgf, d.zdf, d.pjf, d.jsrs, d.bdrs, d.fjsrs, d.yjyrs, d.qtrs, d.cjtprs, d.lwdbcj, d.xwsyyf, d.xwsyyf1,
				d.cxrs, d.tyrs, d.btyrs, d.qqrs, d.synd, d.pc, d.shjg, d.bz };
			ArrayList parms = new ArrayList();
			for (int i = 0; i < names.Length; i++)
			{
				// A null field produces no parameter, so its column is neither inserted nor
				// updated.
				if (values[i] == null)
					continue;
				object v = values[i];
				// The surrounding commas keep names from matching inside longer ones: ",yxxf,"
				// does not match ",yxxf1,". For numeric columns, blank or whitespace-only text
				// becomes DBNull; text columns keep "".
				if (NumberColumns.IndexOf("," + names[i] + ",") >= 0 && values[i].Trim() == "")
					v = DBNull.Value;
				parms.Add(new SqlParameter("@" + names[i], v));
			}
			return parms;
		}
	}
}
