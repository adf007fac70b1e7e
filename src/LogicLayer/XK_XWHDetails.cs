/*
 * Holds one xk_xwh row as sixteen string fields, numeric and year columns included. It has no
 * methods, so any conversion of values falls to its callers.
 */
using System;

namespace LogicLayer
{
	/// <summary>
	/// 学位(分)委员会(xk_xwh)的一行
	/// </summary>
	public class XK_XWHDetails
	{
		public string XWHBH;
		public string XWHMC;
		public string ZXXM;
		public string FZXXM1;
		public string FZXXM2;
		public string FZXXM3;
		public string MSXM1;
		public string MSXM1DH;
		public string MSXM2;
		public string MSXM2DH;
		public string zcry;
		public string BZ;
		public string qsnf;
		public string jznf;
		public string zrs;
		public string qybz;
	}
}
