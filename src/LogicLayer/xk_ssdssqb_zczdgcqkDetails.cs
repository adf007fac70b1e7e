/*
 * Holds one row of the xk_ssdssqb_zczdgcqk table as public string fields, with no logic of its
 * own.
 */
using System;

namespace LogicLayer
{
	/// <summary>
	/// 硕导主持指导工程情况(xk_ssdssqb_zczdgcqk)的一行
	/// </summary>
	public class xk_ssdssqb_zczdgcqkDetails
	{
		public string id;
		public string userid;
		public string xmmc;
		public string rwly;
		public string wcxs;
		public string jdysdw;
		public string zyjl;
		public string pm;
		public string field1;
	}
}
