/*
 * Adds, updates and deletes xk_ssdssqb_zyxlyjl rows by passing HistoryDetails to DetailsRows with
 * "id" as the key, so the insert leaves id out.
 */
using System;

namespace LogicLayer
{
	/// <summary>
	/// 硕导主要学历与工作经历表 xk_ssdssqb_zyxlyjl
	/// </summary>
	public class HistoryDao
	{
		public void Add(HistoryDetails d)
		{
			DetailsRows.Add("xk_ssdssqb_zyxlyjl", d, "id");
		}

		public void Update(HistoryDetails d)
		{
			DetailsRows.Update("xk_ssdssqb_zyxlyjl", d, "id");
		}

		public void Delete(string id)
		{
			DetailsRows.Delete("xk_ssdssqb_zyxlyjl", "id", id);
		}
	}
}
