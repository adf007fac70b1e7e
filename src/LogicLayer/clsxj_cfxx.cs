using System;

namespace LogicLayer
{
	/// <summary>
	/// 学生处分记录(xj_cfxx)的一行; 日期为 yyyy-MM-dd 文本
	/// </summary>
	public class clsxj_cfxx
	{
		public string id, xh, cfm, cfyy, cfwh, cfrq, bz, cxrq, cxwh, zfbz;
	}
}
