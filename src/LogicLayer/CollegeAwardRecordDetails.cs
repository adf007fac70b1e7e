/*
 * Holds one dm_zxjxjyxfpjlb row as strings. id selects the row in CollegeAwardRecord.Update and is
 * not written by Add.
 */
using System;

namespace LogicLayer
{
	/// <summary>
	/// 专项奖学金院系分配(dm_zxjxjyxfpjlb)的一行
	/// </summary>
	public class CollegeAwardRecordDetails
	{
		public string id;
		public string nd;
		public string jxjlbdm;
		public string jxjlbmc;
		public string yxsh;
		public string yxmc;
		public string ssrs;
		public string bsrs;
		public string sbrs;
		public string ssed;
		public string bsed;
		public string sbed;
		public string yxzed;
	}
}
