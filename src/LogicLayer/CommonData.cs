using System;
using System.Data;
using System.Data.SqlClient;
using GmisData;

namespace LogicLayer
{
	/// <summary>
	/// 常用代码取名称
	/// </summary>
	public class CommonData
	{
		/// <summary>
		/// 放进 SQL 字符串常量('...')的文本: 单引号成对
		/// </summary>
		public static string CheckSqlString(string value)
		{
			return value == null ? "" : value.Replace("'", "''");
		}

		/// <summary>
		/// 院系名称(py_xs); 无此院系时为空串
		/// </summary>
		public static string GetYx(string yxsh)
		{
			return Name("select xsmc from py_xs where xsbh=@dm", yxsh);
		}

		/// <summary>
		/// 专业名称(py_zy); 无此专业时为空串
		/// </summary>
		public static string GetZy(string zydm)
		{
			return Name("select mc from py_zy where zydm=@dm", zydm);
		}

		/// <summary>
		/// 导师姓名及职称(xk_dsxx, dm_zyjszw), 如“王导师 教授”; 无此导师时为空串
		/// </summary>
		public static string GetDsxmZc(string dsbh)
		{
			return Name("select dsxm+' '+isnull((select zyjszw from dm_zyjszw where zyjszwm=a.jszcm),'') from xk_dsxx a where dsbh=@dm", dsbh);
		}

		/// <summary>
		/// 一级学科名称(xk_yjxk); 无此学科时为空串
		/// </summary>
		public static string GetYjxk(string xkdm)
		{
			return Name("select xkmc from xk_yjxk where xkdm=@dm", xkdm);
		}

		/// <summary>
		/// 门类名称(xk_ml); 无此门类时为空串
		/// </summary>
		public static string GetML(string mldm)
		{
			return Name("select mlmc from xk_ml where mldm=@dm", mldm);
		}

		/// <summary>
		/// 查询结果
		/// </summary>
		public DataTable GetDataTable(string sql)
		{
			return SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sql).Tables[0];
		}

		/// <summary>
		/// 查询结果的第 pageIndex 页(从 1 起, 每页 pageSize 行)
		/// </summary>
		public DataTable GetDataTable(string sql, int pageSize, int pageIndex)
		{
			DataTable all = GetDataTable(sql);
			DataTable page = all.Clone();
			for (int i = Math.Max(pageIndex - 1, 0) * pageSize; i < all.Rows.Count && page.Rows.Count < pageSize; i++)
				page.ImportRow(all.Rows[i]);
			return page;
		}

		/// <summary>
		/// 专业学位专业名称(xk_sbxwzy); 无此专业时为空串
		/// </summary>
		public static string GetSbxwzy(string xwzydm)
		{
			return Name("select xwzymc from xk_sbxwzy where xwzydm=@dm", xwzydm);
		}

		/// <summary>
		/// 录取(培养)类别名称(dm_lqlb); 无此类别时为空串
		/// </summary>
		public static string GetLqlb(string lqlbm)
		{
			return Name("select lqlb from dm_lqlb where lqlbm=@dm", lqlbm);
		}

		private static string Name(string sql, string dm)
		{
			object o = SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, sql, new SqlParameter("@dm", (object)dm ?? DBNull.Value));
			return o == null || o == DBNull.Value ? "" : o.ToString();
		}
	}
}
