/*
 * Adds, updates and deletes xk_bsdssqb_jsnzsssqk rows, keyed by id, by handing DetailsRows the
 * table name, the key column and either the value or the details object.
 */
using System;

namespace LogicLayer
{
	/// <summary>
	/// 博导近三年招收硕士生情况表 xk_bsdssqb_jsnzsssqk
	/// </summary>
	public class YearlyAchievementLogic
	{
		public void Add(YearlyAchievementDetails d)
		{
			DetailsRows.Add("xk_bsdssqb_jsnzsssqk", d, "id");
		}

		public void Update(YearlyAchievementDetails d)
		{
			DetailsRows.Update("xk_bsdssqb_jsnzsssqk", d, "id");
		}

		public void Delete(string id)
		{
			DetailsRows.Delete("xk_bsdssqb_jsnzsssqk", "id", id);
		}
	}
}
