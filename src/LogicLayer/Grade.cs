using System;

namespace LogicLayer
{
	/// <summary>
	/// 课程成绩表 py_cj
	/// </summary>
	public class Grade
	{
	}
}
