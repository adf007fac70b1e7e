using System;

namespace LogicLayer
{
	/// <summary>
	/// 课程(py_kc)的一行
	/// </summary>
	public class PY_KCDetails
	{
		public string KCBH;
		public string JSBH;
	}
}
