/*
 * Holds one LXGCXXB row as eight string fields; it has no methods and does no conversion of its
 * own.
 */
using System;

namespace LogicLayer
{
	/// <summary>
	/// 留学(进修)过程信息(LXGCXXB)的一行
	/// </summary>
	public class LXGCXXBDetails
	{
		public string XH;
		public string XM;
		public string DW;
		public string KTMC;
		public string LXLB;
		public string FJ;
		public string SJ;
		public string JZRQ;
	}
}
