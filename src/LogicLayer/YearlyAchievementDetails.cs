/*
 * Holds one xk_bsdssqb_jsnzsssqk row as strings; YearlyAchievementLogic uses id as its key.
 */
using System;

namespace LogicLayer
{
	/// <summary>
	/// 博导近三年招收硕士生情况(xk_bsdssqb_jsnzsssqk)的一行
	/// </summary>
	public class YearlyAchievementDetails
	{
		public string id;
		public string userid;
		public string nd;
		public string zsssxm;
		public string sxwxm;
	}
}
