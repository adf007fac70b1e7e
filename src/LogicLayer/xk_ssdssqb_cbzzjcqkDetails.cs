/*
 * Holds one row as strings; xk_ssdssqb_cbzzjcqk uses id as its key column.
 */
using System;

namespace LogicLayer
{
	/// <summary>
	/// 硕导出版著作教材情况(xk_ssdssqb_cbzzjcqk)的一行
	/// </summary>
	public class xk_ssdssqb_cbzzjcqkDetails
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
