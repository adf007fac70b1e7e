/*
 * Holds one allocation row as strings; any null or empty field is sent to the database as NULL.
 */
using System;

namespace LogicLayer
{
	/// <summary>
	/// 奖学金学生分配记录(xj_jxjxsfpjlb)的一行
	/// </summary>
	public class xj_jxjxsfpjlbDetails
	{
		public string id;
		public string xh;
		public string xm;
		public string fpnd;
		public string ssyx;
		public string jxjlb;
		public string gznx;
		public string jxjje;
		public string shjg;
		public string bz;
	}
}
