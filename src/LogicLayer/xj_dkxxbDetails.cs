using System;

namespace LogicLayer
{
	/// <summary>
	/// 学生贷款记录(xj_dkxxb)的一行; 日期为 yyyy-MM-dd 文本
	/// </summary>
	public class xj_dkxxbDetails
	{
		public string id, xh, dklx, dkyy, dkksrq, dkjzrq, bz, dkje, nd1, nd1je, nd2, nd2je, nd3, nd3je;
	}
}
