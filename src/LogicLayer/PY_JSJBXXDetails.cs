/*
 * Holds one py_jsjbxx row as three strings, filled by TeacherInfoLogic.GetDetails.
 */
using System;

namespace LogicLayer
{
	/// <summary>
	/// 教室基本信息(py_jsjbxx)的一行
	/// </summary>
	public class PY_JSJBXXDetails
	{
		public string JSLBH;
		public string DZ;
		public string SKRL;
	}
}
