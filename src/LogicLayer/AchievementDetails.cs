/*
 * Holds one award row as strings, one public field per column, which AchievementService hands to
 * DetailsRows.
 */
using System;

namespace LogicLayer
{
	/// <summary>
	/// 博导成果获奖情况(xk_bsdssqb_cghjqk)的一行
	/// </summary>
	public class AchievementDetails
	{
		public string id;
		public string userid;
		public string cgmc;
		public string bjbm;
		public string dj;
		public string field1;
		public string zsh;
		public string pm;
	}
}
