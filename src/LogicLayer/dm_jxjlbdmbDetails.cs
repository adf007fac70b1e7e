/*
 * Holds one dm_jxjlbdmb row as three strings.
 */
using System;

namespace LogicLayer
{
	/// <summary>
	/// 奖学金类别代码(dm_jxjlbdmb)的一行
	/// </summary>
	public class dm_jxjlbdmbDetails
	{
		public string lbdm;
		public string lbmc;
		public string bz;
	}
}
