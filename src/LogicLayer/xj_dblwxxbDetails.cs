/*
 * Holds one row as ten strings, filled by xj_dblwxxb.GetDetails.
 */
using System;

namespace LogicLayer
{
	/// <summary>
	/// 学历生答辩论文信息(xj_dblwxxb)的一行
	/// </summary>
	public class xj_dblwxxbDetails
	{
		public string xh, lwtm, lwztc, lwzy, lwksrq, lwjsrq, lwdbrq, ywlwtm, ywztc, ywzy;
	}
}
