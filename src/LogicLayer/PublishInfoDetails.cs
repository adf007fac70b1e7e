/*
 * Holds one fbxx row as strings; FBRQ and JZRQ hold the yyyy-mm-dd text that PublishInfo reads.
 */
using System;

namespace LogicLayer
{
	/// <summary>
	/// 发布信息(fbxx)的一行
	/// </summary>
	public class PublishInfoDetails
	{
		public string ID;
		public string BT;
		public string LXM;
		public string FBRQ;
		public string JZRQ;
		public string FBDW;
		public string XXNR;
		public string FJ;
	}
}
