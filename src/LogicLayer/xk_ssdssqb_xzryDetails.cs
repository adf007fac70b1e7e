/*
 * Holds one row as public string fields: id, userid and three text values.
 */
using System;

namespace LogicLayer
{
	/// <summary>
	/// 硕导协作人员(xk_ssdssqb_xzry)的一行
	/// </summary>
	public class xk_ssdssqb_xzryDetails
	{
		public string id;
		public string userid;
		public string xm;
		public string zc;
		public string cdgznr;
	}
}
