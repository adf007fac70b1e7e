/*
 * Reads, inserts and updates xj_jxsjbxx rows by reflecting over xj_jxsjbxxDetails, so every field
 * name must match a column. GetDetails fills fields from the first matching row, Add writes every
 * field including xh, and Update writes every other field and uses xh as the key. Parameters
 * serves both writes and turns blank text into SQL NULL.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using GmisData;

namespace LogicLayer
{
	/// <summary>
	/// 进修生基本信息表 xj_jxsjbxx
	/// </summary>
	public class xj_jxsjbxx
	{
		/// <summary>
		/// 按学号取进修生; 没有时各字段为 null(新增时用)
		/// </summary>
		public xj_jxsjbxxDetails GetDetails(string xh)
		{
			xj_jxsjbxxDetails d = new xj_jxsjbxxDetails();
			DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from xj_jxsjbxx where xh=@xh",
				new SqlParameter("@xh", xh)).Tables[0];
			if (dt.Rows.Count > 0)
				foreach (FieldInfo f in typeof(xj_jxsjbxxDetails).GetFields())
				{
					object v = dt.Rows[0][f.Name];
					// DateTime values become yyyy-MM-dd, so reading a row and then updating it
					// drops any time of day.
					f.SetValue(d, v is DateTime ? ((DateTime)v).ToString("yyyy-MM-dd") : v.ToString());
				}
			return d;
		}

		public void Add(xj_jxsjbxxDetails d)
		{
			string cols = "", vals = "";
			foreach (FieldInfo f in typeof(xj_jxsjbxxDetails).GetFields())
			{
				cols += (cols == "" ? "" : ",") + f.Name;
				vals += (vals == "" ? "@" : ",@") + f.Name;
			}
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "insert into xj_jxsjbxx (" + cols + ") values (" + vals + ")", Parameters(d));
		}

		/// <summary>
		/// 按 d.xh 修改
		/// </summary>
		public void Update(xj_jxsjbxxDetails d)
		{
			string sets = "";
			foreach (FieldInfo f in typeof(xj_jxsjbxxDetails).GetFields())
				if (f.Name != "xh")
					sets += (sets == "" ? "" : ",") + f.Name + "=@" + f.Name;
			// d.xh only selects the row; the @xh parameter never appears in the SET list.
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "update xj_jxsjbxx set " + sets + " where xh=@xh", Parameters(d));
		}

		// 空串存为 null(日期列)
		private static SqlParameter[] Parameters(xj_jxsjbxxDetails d)
		{
			FieldInfo[] fs = typeof(xj_jxsjbxxDetails).GetFields();
			SqlParameter[] ps = new SqlParameter[fs.Length];
			for (int i = 0; i < fs.Length; i++)
			{
				string v = (string)fs[i].GetValue(d);
				// Because of Trim, whitespace-only text such as " " also becomes NULL.
				ps[i] = new SqlParameter("@" + fs[i].Name, v == null || v.Trim() == "" ? (object)DBNull.Value : v);
			}
			return ps;
		}
	}
}
