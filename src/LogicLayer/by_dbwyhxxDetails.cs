/*
 * Holds one by_dbwyhxx row as strings; by_dbwyhxx sends xh as @id when it updates.
 */
using System;

namespace LogicLayer
{
	/// <summary>
	/// 答辩委员会成员(by_dbwyhxx)的一行; xh 为行号 id
	/// </summary>
	public class by_dbwyhxxDetails
	{
		public string xh;
		public string bh;
		public string mc;
		public string zcry;
		public string zw;
		public string dslb;
		public string lxdh;
		public string gzdw;
		public string ssyx;
		public string sfzx;
		public string bz;
	}
}
