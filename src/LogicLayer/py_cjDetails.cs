using System;

namespace LogicLayer
{
	/// <summary>
	/// 课程成绩(py_cj)的一行
	/// </summary>
	public class py_cjDetails
	{
	}
}
