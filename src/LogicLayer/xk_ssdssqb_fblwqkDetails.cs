/*
 * Holds one row as public string fields: id first, then userid and nine text values.
 */
using System;

namespace LogicLayer
{
	/// <summary>
	/// 硕导发表论文情况(xk_ssdssqb_fblwqk)的一行
	/// </summary>
	public class xk_ssdssqb_fblwqkDetails
	{
		public string id;
		public string userid;
		public string lwtm;
		public string kwmc;
		public string gnw;
		public string ei;
		public string sci;
		public string istp;
		public string jq;
		public string pm;
		public string field1;
	}
}
