/*
 * Adds, updates and deletes rows of xk_bsdssqb_cghjqk by passing DetailsRows the table name, the
 * row object and the key column id.
 */
using System;

namespace LogicLayer
{
	/// <summary>
	/// 博导成果获奖情况表 xk_bsdssqb_cghjqk
	/// </summary>
	public class AchievementService
	{
		public void Add(AchievementDetails d)
		{
			DetailsRows.Add("xk_bsdssqb_cghjqk", d, "id");
		}

		public void Update(AchievementDetails d)
		{
			DetailsRows.Update("xk_bsdssqb_cghjqk", d, "id");
		}

		public void Delete(string id)
		{
			DetailsRows.Delete("xk_bsdssqb_cghjqk", "id", id);
		}
	}
}
