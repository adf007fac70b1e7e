using System;

namespace LogicLayer
{
	/// <summary>
	/// 课程(py_kc)的读写; 调用者用到哪些方法再加哪些
	/// </summary>
	public class CourseRepository
	{
	}
}
