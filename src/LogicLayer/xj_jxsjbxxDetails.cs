/*
 * Holds one row as strings; xj_jxsjbxx maps each field to the same-named column by reflection, so
 * adding, renaming or removing a field changes the generated SQL.
 */
using System;

namespace LogicLayer
{
	/// <summary>
	/// 进修生基本信息(xj_jxsjbxx)的一行
	/// </summary>
	public class xj_jxsjbxxDetails
	{
		public string xh;
		public string bjbh;
		public string xm;
		public string passwd;
		public string xb;
		public string sfzh;
		public string rxrq;
		public string yxsh;
		public string zydm;
		public string csrq;
		public string jg;
		public string lxdh;
		public string gzdw;
		public string txdz;
		public string yzbm;
		public string sqqxl;
		public string dxbyyx;
		public string dxbyzy;
		public string dxbysj;
		public string hxsxwsj;
		public string jf1;
		public string jf2;
		public string jxhqx;
		public string jyzsh;
		public string bz;
	}
}
