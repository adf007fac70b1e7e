/*
 * Holds one row as strings; xk_bsdssqb_zyxlyjl uses id as its key column.
 */
using System;

namespace LogicLayer
{
	/// <summary>
	/// 博导主要学历与工作经历(xk_bsdssqb_zyxlyjl)的一行
	/// </summary>
	public class xk_bsdssqb_zyxlyjlDetails
	{
		public string id;
		public string userid;
		public string qsny;
		public string jzny;
		public string gzbm;
		public string rz;
	}
}
