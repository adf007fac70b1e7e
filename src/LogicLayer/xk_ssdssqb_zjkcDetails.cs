/*
 * Holds one xk_ssdssqb_zjkc row as plain public string fields.
 */
using System;

namespace LogicLayer
{
	/// <summary>
	/// 硕导主讲课程(xk_ssdssqb_zjkc)的一行
	/// </summary>
	public class xk_ssdssqb_zjkcDetails
	{
		public string id;
		public string userid;
		public string sj;
		public string kcmc;
		public string xs;
	}
}
