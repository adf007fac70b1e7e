/*
 * Maps xk_dsxx rows to XK_DSXXDetails. The Columns array drives the full reader, the insert, the
 * update and the parameter builder. Each column name is matched by reflection, ignoring case, to
 * the details field of the same name, so the SQL text and the parameters list the same columns. A
 * lighter reader fills only dsbh and dsxm. A set of lookup methods return code and label DataSets
 * for form lists.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using GmisData;

namespace LogicLayer
{
	/// <summary>
	/// 导师信息表 xk_dsxx
	/// </summary>
	public class RecordDao
	{
		// xk_dsxx 中由 XK_DSXXDetails 同名字段(不分大小写)读写的列
		private static readonly string[] Columns = {
			"dsbh","dsxm","yxsh","xbm","sfz","yddh","jszcm","gzzwm","gbm","jg","zzmmm","mzm","csrq","cszym","cszym1",
			"dwdh","zzdh","email","whcdm","xwm","hxwyx","hxwsj","hxlyx","hxlsj","sxzy","sgzny","dslbm","pzsdny","pzbdny",
			"zdssqsny","zdbsqsny","zgxx","sfzg","sfys","sxm","zdssss","ssyhxws","zdbsss","bsyhxws","zxsss","zxbss","sfcy",
			"xkdtr","yjxkdm","hjqk","bz","yjfx","xsjz","dsjl","zydm" };

		/// <summary>
		/// 按导师编号取导师; 不存在时各字段为 null
		/// </summary>
		public XK_DSXXDetails GetDetails(string dsbh)
		{
			// Only dsbh and dsxm are selected, so every other field stays null even when the row
			// exists; GetDetailsk loads the full record.
			XK_DSXXDetails d = new XK_DSXXDetails();
			// A null dsbh is sent as SQL null.
			DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,
				"select dsbh,dsxm from xk_dsxx where dsbh=@dsbh",
				new SqlParameter("@dsbh", (object)dsbh ?? DBNull.Value)).Tables[0];
			if (dt.Rows.Count > 0)
			{
				d.DSBH = dt.Rows[0]["dsbh"].ToString();
				d.DSXM = dt.Rows[0]["dsxm"].ToString();
			}
			return d;
		}

		/// <summary>
		/// 按导师编号取导师的全部信息; 不存在时各字段为 null
		/// </summary>
		public XK_DSXXDetails GetDetailsk(string dsbh)
		{
			XK_DSXXDetails d = new XK_DSXXDetails();
			DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,
				"select " + string.Join(",", Columns) + " from xk_dsxx where dsbh=@dsbh",
				new SqlParameter("@dsbh", (object)dsbh ?? DBNull.Value)).Tables[0];
			// Each listed column is copied into its field. DateTime values become yyyy-MM-dd text
			// with the time dropped, DBNull becomes "", and anything else becomes its ToString().
			// With no row every field stays null.
			if (dt.Rows.Count > 0)
				foreach (string c in Columns)
				{
					object v = dt.Rows[0][c];
					// Field(c) would be null for a column without a matching field, and SetValue
					// would then throw; each entry of Columns has a same-named field in
					// XK_DSXXDetails.
					Field(c).SetValue(d, v is DateTime ? ((DateTime)v).ToString("yyyy-MM-dd") : v.ToString());
				}
			return d;
		}

		public void Add(XK_DSXXDetails d)
		{
			// The column list and the value list come from the same array, giving "insert into
			// xk_dsxx (dsbh,dsxm,...) values (@dsbh,@dsxm,...)" with one parameter per column.
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,
				"insert into xk_dsxx (" + string.Join(",", Columns) + ") values (@" + string.Join(",@", Columns) + ")", Parameters(d));
		}

		public void Update(XK_DSXXDetails d)
		{
			// Builds "dsxm=@dsxm,yxsh=@yxsh,..." from every column except the key. A comma is
			// added only once set is non-empty, so there is no leading comma.
			string set = "";
			foreach (string c in Columns)
				if (c != "dsbh")
					set += (set == "" ? "" : ",") + c + "=@" + c;
			// Parameters still supplies @dsbh, and only the where clause uses it, so an update
			// never changes the key.
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,
				"update xk_dsxx set " + set + " where dsbh=@dsbh", Parameters(d));
		}

		public void Delete(string dsbh)
		{
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,
				"delete from xk_dsxx where dsbh=@dsbh", new SqlParameter("@dsbh", dsbh));
		}

		// 下拉列表: 文本列 lb, 值列 lbm(另注明者除外)
		public DataSet GetXbList() { return List("select '1' lbm,N'男' lb union all select '2',N'女'"); }
		/// <summary>
		/// Like the list above it, this is a constant two-row result built in SQL with union all;
		/// no table is read and the codes are text literals.
		/// </summary>
		public DataSet GetYesOrNoList() { return List("select '1' lbm,N'是' lb union all select '0',N'否'"); }
		/// <summary>
		/// From here on each list reads a code table ordered by its code column, aliased to lbm and
		/// lb like the fixed lists.
		/// </summary>
		public DataSet GetSzyList() { return List("select xsbh lbm,xsmc lb from py_xs order by xsbh"); }
		public DataSet GetZcList() { return List("select zyjszwm lbm,zyjszw lb from dm_zyjszw order by zyjszwm"); }
		public DataSet GetZwList() { return List("select gbzwm lbm,gbzw lb from dm_gbzwmc order by gbzwm"); }
		public DataSet GetMzList() { return List("select mzm lbm,mz lb from dm_mz order by mzm"); }
		public DataSet GetZzmmList() { return List("select zzmmm lbm,zzmm lb from dm_zzmm order by zzmmm"); }
		public DataSet GetCszyList() { return List("select zydm lbm,mc lb from py_zy order by zydm"); }
		public DataSet GetXlList() { return List("select whcdm lbm,whcd lb from dm_whcd order by whcdm"); }
		public DataSet GetXwList() { return List("select xwm lbm,xw lb from dm_zgxw order by xwm"); }
		/// <summary>文化程度: 列 whcdm, whcd</summary>
		public DataSet GetWhcd() { return List("select whcdm,whcd from dm_whcd order by whcdm"); }
		/// <summary>学位授予专业: 列 jwzydm, jwzymc</summary>
		public DataSet GetzyList() { return List("select jwzydm,jwzymc from xk_xwzydm order by jwzydm"); }
		/// <summary>导师类别: 列 dslbm, dslb</summary>
		public DataSet GetDslbList() { return List("select dslbm,dslb from dm_dslb order by dslbm"); }

		/// <summary>
		/// Runs fixed SQL with no parameters against the DbConfig connection string and returns the
		/// whole DataSet.
		/// </summary>
		private static DataSet List(string sql)
		{
			return SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sql);
		}

		private static FieldInfo Field(string column)
		{
			// Looks up a public instance field ignoring case, so column "dsbh" finds DSBH and
			// "yjfx" finds yjfx; GetField returns null when none matches.
			return typeof(XK_DSXXDetails).GetField(column, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
		}

		// 空文本存为 null(日期、人数列不收空串)
		private static SqlParameter[] Parameters(XK_DSXXDetails d)
		{
			// Builds one parameter per column, in Columns order, named "@" plus the column. Null
			// or "" becomes DBNull, but whitespace-only text such as " " is sent as is.
			SqlParameter[] ps = new SqlParameter[Columns.Length];
			for (int i = 0; i < Columns.Length; i++)
			{
				// The cast requires every mapped field to be a string, which holds for all fields
				// of XK_DSXXDetails.
				string v = (string)Field(Columns[i]).GetValue(d);
				ps[i] = new SqlParameter("@" + Columns[i], v == null || v == "" ? (object)DBNull.Value : v);
			}
			return ps;
		}
	}
}
