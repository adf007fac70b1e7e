/*
 * Holds one row as public string fields: id, userid and four text values.
 */
using System;

namespace LogicLayer
{
	/// <summary>
	/// 博导主讲课程(xk_bsdssqb_zjkc)的一行
	/// </summary>
	public class xk_bsdssqb_zjkcDetails
	{
		public string id;
		public string userid;
		public string sj;
		public string kcmc;
		public string ks;
		public string skdx;
	}
}
