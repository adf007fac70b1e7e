/*
 * Holds one xk_sbxwzy row as strings; XK_SBXWZY reads and writes all nine fields.
 */
using System;

namespace LogicLayer
{
	/// <summary>
	/// 专业学位专业(xk_sbxwzy)的一行
	/// </summary>
	public class XK_SBXWZYDetails
	{
		public string XWZYDM;
		public string XWZYMC;
		public string JWZYDM;
		public string jc;
		public string ywmc;
		public string lbdm;
		public string xz;
		public string zxf;
		public string xwxf;
	}
}
