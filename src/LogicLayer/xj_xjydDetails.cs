using System;

namespace LogicLayer
{
	/// <summary>
	/// 学籍异动记录(xj_xjyd)的一行; 日期为 yyyy-MM-dd 文本
	/// </summary>
	public class xj_xjydDetails
	{
		public string id, xh, ydm, ydyy, ydwh, ydrq, tfrq, bz;
	}
}
