/*
 * Holds one row as strings; xk_bsdssqb_zdyxsslw uses id as its key column.
 */
using System;

namespace LogicLayer
{
	/// <summary>
	/// 博导指导优秀硕士论文情况(xk_bsdssqb_zdyxsslw)的一行
	/// </summary>
	public class xk_bsdssqb_zdyxsslwDetails
	{
		public string id;
		public string userid;
		public string yjsxm;
		public string lwtm;
		public string dwkwsj;
		public string shpj;
	}
}
