/*
 * Holds one xk_bsdssqb_mqcdxm row as strings; ProjectLogic passes id to DetailsRows as its key
 * column.
 */
using System;

namespace LogicLayer
{
	/// <summary>
	/// 博导目前承担项目(xk_bsdssqb_mqcdxm)的一行
	/// </summary>
	public class ProjectDetails
	{
		public string id;
		public string userid;
		public string xmmc;
		public string xmly;
		public string field1;
		public string field2;
		public string qzsj;
		public string kyjf;
		public string brcdrw;
	}
}
