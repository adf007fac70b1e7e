/*
 * Holds one row as strings, keyed by id in xk_bsdssqb_xzry.
 */
using System;

namespace LogicLayer
{
	/// <summary>
	/// 博导协作人员(xk_bsdssqb_xzry)的一行
	/// </summary>
	public class xk_bsdssqb_xzryDetails
	{
		public string id;
		public string userid;
		public string xm;
		public string zc;
		public string cdgznr;
	}
}
