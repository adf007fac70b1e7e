/*
 * Carries one xw_fwhxx row between pages and the data layer as public string fields. It has no
 * methods, so every conversion, check or default for these values is left to the code that fills
 * and saves it, and a field left null stays distinct from an empty string.
 */
using System;

namespace LogicLayer
{
	/// <summary>
	/// 分委员会讨论(学位)信息(xw_fwhxx)的一行; 未赋值(null)的字段保存时不写
	/// </summary>
	public class xw_fwhxxDetails
	{
		public string xh;
		public string xm;
		public string xwhdm;
		public string xwlxm;
		public string xwlx;
		public string dsbh;
		public string dsxm;
		public string zydm;
		public string zymc;
		public string lwtm;
		public string wjccqk;
		public string sxwyytkcj;
		public string wkjsjdjzs;
		public string yxxf;
		public string yxxf1;
		public string zgf;
		public string zdf;
		public string pjf;
		public string jsrs;
		public string bdrs;
		public string fjsrs;
		public string yjyrs;
		public string qtrs;
		public string cjtprs;
		public string lwdbcj;
		public string xwsyyf;
		public string xwsyyf1;
		public string cxrs;
		public string tyrs;
		public string btyrs;
		public string qqrs;
		public string synd;
		public string pc;
		public string shjg;
		public string bz;
	}
}
