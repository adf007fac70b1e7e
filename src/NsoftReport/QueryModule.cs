/*
 * Flattens a report's result sets into the string grid that doPrint prints, one row per DataRow,
 * across all tables in order.
 */
using System;
using System.Collections;
using System.Data;

namespace NsoftReport
{
	/// <summary>
	/// 报表数据处理
	/// </summary>
	public class QueryModule
	{
		/// <summary>
		/// 把结果集(DataTable)按可见的数据项取成字符串数组
		/// </summary>
		public QueryDefBean dataToArray(QueryDefBean bean)
		{
			ArrayList rows = new ArrayList();
			foreach (DataTable dt in bean.getResultSets())
				foreach (DataRow dr in dt.Rows)
				{
					ArrayList row = new ArrayList();
					// Cells follow data-item order and skip hidden items, so each row lines up
					// with doPrint's headers; a missing column or DBNull gives "".
					foreach (QueryDataItemBean item in bean.getDataItems())
						if (item.getVisible())
							row.Add(dt.Columns.Contains(item.getItemName()) ? Convert.ToString(dr[item.getItemName()]) : "");
					rows.Add((string[])row.ToArray(typeof(string)));
				}
			bean.setData((string[][])rows.ToArray(typeof(string[])));
			return bean;
		}
	}
}
