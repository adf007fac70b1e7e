/*
 * Holds one setting row as six strings; fpszdm is the key that xj_ptjxjfpszb matches on.
 */
using System;

namespace LogicLayer
{
	/// <summary>
	/// 普通奖学金分配设置(xj_ptjxjfpszb)的一行
	/// </summary>
	public class xj_ptjxjfpszbDetails
	{
		public string fpszdm;
		public string fpszmc;
		public string fped;
		public string gznxq;
		public string gznxz;
		public string bz;
	}
}
