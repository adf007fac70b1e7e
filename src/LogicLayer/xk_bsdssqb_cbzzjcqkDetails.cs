/*
 * Holds one row as strings; its table class names id as the key column.
 */
using System;

namespace LogicLayer
{
	/// <summary>
	/// 博导出版著作教材情况(xk_bsdssqb_cbzzjcqk)的一行
	/// </summary>
	public class xk_bsdssqb_cbzzjcqkDetails
	{
		public string id;
		public string userid;
		public string mc;
		public string lb;
		public string cbdw;
		public string rq;
		public string pm;
	}
}
