/*
 * Holds one row as strings, keyed by id for update and delete.
 */
using System;

namespace LogicLayer
{
	/// <summary>
	/// 博导代表性论文与成果(xk_bsdssqb_dblw)的一行
	/// </summary>
	public class xk_bsdssqb_dblwDetails
	{
		public string id;
		public string userid;
		public string cgmc;
		public string cgbz;
		public string pm;
	}
}
