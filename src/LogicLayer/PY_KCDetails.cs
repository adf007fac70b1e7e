/*
 * Holds one py_kc row with every column as a string field, numeric ones such as credits and hours
 * included. It has no methods, so any parsing or validation of those values is left to the code
 * that fills or reads it.
 */
using System;

namespace LogicLayer
{
	/// <summary>
	/// 课程(py_kc)的一行; 数值列(学分、学时等)也以文本存取
	/// </summary>
	public class PY_KCDetails
	{
		public string KCBH;
		public string KCMC;
		public string KCYWMC;
		public string YXSH;
		public string KCJBM;
		public string KCLBM;
		public string KCXF;
		public string KCZXS;
		public string JSBH;
		public string JSML;
		public string KKFS;
		public string KKJJ;
		public string JLCS;
		public string PYBJ;
		public string KCJJ;
		public string KCYQ;
		public string QXKC;
		public string JSLXBM;
		public string ckwx;
		public string BZ;
		public string syzxs;
		public string skyy;
		public string kjdz;
		public string sj;
		public string xwkjgcj;
		public string fxwkjgcj;
		public string ssyjxk;
		public string zy;
	}
}
