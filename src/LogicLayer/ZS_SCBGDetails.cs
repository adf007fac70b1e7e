/*
 * Holds one ZS_SCBG row as six strings; SJ must be parseable as a date for ZS_SCBG.Add.
 */
using System;

namespace LogicLayer
{
	/// <summary>
	/// 招生上传的表格文件(ZS_SCBG)的一行
	/// </summary>
	public class ZS_SCBGDetails
	{
		public string ID, MC, LX, SJ, LJ, BZ;
	}
}
