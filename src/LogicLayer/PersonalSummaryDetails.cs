/*
 * Holds one xk_ssdssqb_jsnqkhz row as strings; userid is the key column that PersonalSummaryLogic
 * passes to DetailsRows for add, update and fill.
 */
using System;

namespace LogicLayer
{
	/// <summary>
	/// 硕导近三年科研情况汇总(xk_ssdssqb_jsnqkhz)的一行
	/// </summary>
	public class PersonalSummaryDetails
	{
		public string userid;
		public string hgjjj;
		public string hbsjj;
		public string fblw;
		public string cbzz;
		public string cbjc;
		public string wcgjxm;
		public string wcsbxm;
		public string jfdk;
		public string cdgjxm;
		public string cdsbxm;
		public string xyjf;
	}
}
