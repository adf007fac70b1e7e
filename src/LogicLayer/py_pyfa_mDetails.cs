/*
 * Holds one row as strings; py_pyfa_m.Update matches on the first four fields and writes the other
 * six.
 */
using System;

namespace LogicLayer
{
	/// <summary>
	/// 培养方案(py_pyfa_m)的一行: 专业、学生分类、年度、院系与方案的文字部分
	/// </summary>
	public class py_pyfa_mDetails
	{
		public string zydm;
		public string xsfl;
		public string nd;
		public string yxsh;
		public string yjfx;
		public string ZYNR;
		public string ZSY;
		public string PYMB;
		public string FABZ;
		public string bdsm;
	}
}
