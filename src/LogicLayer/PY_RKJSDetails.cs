using System;

namespace LogicLayer
{
	/// <summary>
	/// 任课教师(py_rkjs)的一行
	/// </summary>
	public class PY_RKJSDetails
	{
		public string JSBH;
		public string JSXM;
	}
}
