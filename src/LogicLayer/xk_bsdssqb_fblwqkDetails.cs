/*
 * Holds one row as ten strings; xk_bsdssqb_fblwqk passes the whole object to DetailsRows with id
 * as the key.
 */
using System;

namespace LogicLayer
{
	/// <summary>
	/// 博导发表论文情况(xk_bsdssqb_fblwqk)的一行
	/// </summary>
	public class xk_bsdssqb_fblwqkDetails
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
	}
}
