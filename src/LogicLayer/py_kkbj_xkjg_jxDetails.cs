/*
 * Holds one row; py_kkbj_xkjg_jx.Add passes all four fields as parameters.
 */
using System;

namespace LogicLayer
{
	/// <summary>
	/// 进修生开课班级的学生(py_kkbj_xkjg_jxs)的一行
	/// </summary>
	public class py_kkbj_xkjg_jxDetails
	{
		public string xh;
		public string bjid;
		public string lb;
		public string xksj;
	}
}
