/*
 * Holds one py_kkbj_xkjg row as four public string fields.
 */
using System;

namespace LogicLayer
{
	/// <summary>
	/// 开课班级选课结果(py_kkbj_xkjg)的一行
	/// </summary>
	public class py_kkbj_xkjgDetails
	{
		public string xh;
		public string bjid;
		public string lb;
		public string xksj;
	}
}
