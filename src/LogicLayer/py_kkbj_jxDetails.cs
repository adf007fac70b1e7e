/*
 * Field names feed the SQL that py_kkbj_jx generates, so renaming a field renames the column it
 * targets.
 */
using System;

namespace LogicLayer
{
	/// <summary>
	/// 进修生开课班级(py_kkbj_jxs)的一行
	/// </summary>
	public class py_kkbj_jxDetails
	{
		public string id, termcode, bjmc, kcbh, kcmc, yx, kccs, kcxf, kczxs, zjjsbh, fjjs, jsbh, kkfs, rnrs, rnbxrs, rnxxrs, xkrs, sksj, bz;
	}
}
