/*
 * Holds one xk_bsdssqb_zczdgcqk row as strings; ProjectService passes id to DetailsRows as its key
 * column.
 */
using System;

namespace LogicLayer
{
	/// <summary>
	/// 博导主持指导工程情况(xk_bsdssqb_zczdgcqk)的一行
	/// </summary>
	public class ProjectDetails2
	{
		public string id;
		public string userid;
		public string xmmc;
		public string rwly;
		public string wcxs;
		public string field1;
		public string jdysdw;
		public string zyjl;
		public string pm;
	}
}
