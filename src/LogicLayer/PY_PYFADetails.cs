/*
 * Holds one py_pyfa row as strings for PY_PYFA. Its fields ID, KCXF, KCXS, ZUNUM1 and zunum2 are
 * sent as SQL null when blank; the others are sent as given.
 */
using System;

namespace LogicLayer
{
	/// <summary>
	/// 培养方案课程(py_pyfa)的一行; 数值列也以文本存取
	/// </summary>
	public class PY_PYFADetails
	{
		public string ID;
		public string ZYDM;
		public string xsfl;
		public string nd;
		public string yxsh;
		public string kcbh;
		public string KCXF;
		public string KCXS;
		public string xwk;
		public string KKSJ;
		public string KKFS;
		public string KSFS;
		public string ZU;
		public string ZUNUM1;
		public string zunum2;
		public string sm;
		public string BZ;
		public string kclx;
	}
}
