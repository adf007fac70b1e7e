/*
 * Holds one row as public string fields and has no methods of its own.
 */
using System;

namespace LogicLayer
{
	/// <summary>
	/// 开课班级(py_kkbj)的一行
	/// </summary>
	public class py_kkbjDetails
	{
		public string kcbh;
		public string kcxf;
		public string id, termcode, bjmc, kcmc, yx, kccs, kczxs, zjjsbh, fjjs, jsbh, kkfs, rnrs, rnbxrs, rnxxrs, xkrs, sksj, bz, sfjzpk;
	}
}
