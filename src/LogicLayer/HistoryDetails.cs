/*
 * Holds one row as public string fields, whose names DetailsRows uses as column names.
 */
using System;

namespace LogicLayer
{
	/// <summary>
	/// 硕导主要学历与工作经历(xk_ssdssqb_zyxlyjl)的一行
	/// </summary>
	public class HistoryDetails
	{
		public string id;
		public string userid;
		public string qsny;
		public string jzny;
		public string gzbm;
		public string rz;
	}
}
