/*
 * Holds one summary row as strings; xk_bsdssqb_jwnqkhz passes the whole object to DetailsRows and
 * names userid as the key column for update and lookup.
 */
using System;

namespace LogicLayer
{
	/// <summary>
	/// 博导近五年科研情况汇总(xk_bsdssqb_jwnqkhz)的一行
	/// </summary>
	public class xk_bsdssqb_jwnqkhzDetails
	{
		public string userid;
		public string hgjjj;
		public string hbsjj;
		public string fblw;
		public string cbzz;
		public string cbjc;
		public string sdjssl;
		public string jjxm;
		public string wcgjxm;
		public string wcsbxm;
		public string qtxm;
		public string cdgjjjxm;
		public string cdgjxm;
		public string cdsbxm;
		public string cdqtxm;
		public string jfdk;
		public string xyjf;
		public string pyss;
		public string xzpybs;
		public string xzbrdw;
		public string xzbrdwgz;
		public string xzbrdwzz;
	}
}
