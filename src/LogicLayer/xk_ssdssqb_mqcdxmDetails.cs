/*
 * Holds one project row as strings; xk_ssdssqb_mqcdxm uses id as its key column.
 */
using System;

namespace LogicLayer
{
	/// <summary>
	/// 硕导目前承担项目(xk_ssdssqb_mqcdxm)的一行
	/// </summary>
	public class xk_ssdssqb_mqcdxmDetails
	{
		public string id;
		public string userid;
		public string xmmc;
		public string xmly;
		public string field1;
		public string qzsj;
		public string kyjf;
		public string brcdrw;
	}
}
