/*
 * Carries one dm_zxjxjfpbzszb row as strings, numeric columns included, for AllocationStandard to
 * write.
 */
using System;

namespace LogicLayer
{
	/// <summary>
	/// 专项奖学金分配标准(dm_zxjxjfpbzszb)的一行
	/// </summary>
	public class AllocationStandardDetails
	{
		public string fpszdm;
		public string fpszmc;
		public string slz;
		public string yqrs;
		public string fpzed;
		public string ssbzed;
		public string bsbzed;
		public string sbbzed;
		public string bz;
	}
}
