using System;

namespace LogicLayer
{
	/// <summary>
	/// 开课班级(py_kkbj)的一行
	/// </summary>
	public class py_kkbjDetails
	{
		public string id;
		public string kcbh;
		public string kcxf;
		public string termcode;
		public string bjmc;
		public string yx;
		public string kcmc;
		public string kccs;
		public string kczxs;
		public string zjjsbh;
		public string fjjs;
		public string jsbh;
		public string kkfs;
		public string rnrs;
		public string rnbxrs;
		public string rnxxrs;
		public string xkrs;
		public string sksj;
		public string bz;
	}
}
