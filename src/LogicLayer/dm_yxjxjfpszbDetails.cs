/*
 * Holds one row as six public string fields; it has no methods.
 */
using System;

namespace LogicLayer
{
	/// <summary>
	/// 院系奖学金分配设置(dm_yxjxjfpszb)的一行
	/// </summary>
	public class dm_yxjxjfpszbDetails
	{
		public string fpszdm;
		public string fpszmc;
		public string fped;
		public string yqrs;
		public string sjdm;
		public string bz;
	}
}
