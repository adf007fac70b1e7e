/*
 * Holds one row as three strings, keyed by userid.
 */
using System;

namespace LogicLayer
{
	/// <summary>
	/// 博导主要研究方向(xk_bsdssqb_zyyjfx)的一行
	/// </summary>
	public class xk_bsdssqb_zyyjfxDetails
	{
		public string userid;
		public string yjfx;
		public string wcjjxm;
	}
}
