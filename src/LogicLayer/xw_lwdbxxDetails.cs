/*
 * Carries one xw_lwdbxx row as strings; GetDetails fills dbrq as yyyy-mm-dd text, and saving turns
 * blank fields into NULL.
 */
using System;

namespace LogicLayer
{
	/// <summary>
	/// 论文答辩信息(xw_lwdbxx)的一行
	/// </summary>
	public class xw_lwdbxxDetails
	{
		public string xh;
		public string dbrq;
		public string dbjss;
		public string dbbds;
		public string dbfjss;
		public string dbqts;
		public string dbggs;
		public string dbcj;
		public string cjbjs;
		public string tys;
		public string fds;
		public string qqs;
		public string dbjl;
		public string dbwyhbh;
	}
}
