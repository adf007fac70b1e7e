/*
 * Holds one basic-information row as strings; xk_bsdssqb_jbxx names userid as the key column and
 * hands the whole object to DetailsRows together with the table name.
 */
using System;

namespace LogicLayer
{
	/// <summary>
	/// 博士生指导教师申请表 基本信息(xk_bsdssqb_jbxx)的一行
	/// </summary>
	public class xk_bsdssqb_jbxxDetails
	{
		public string userid;
		public string xm;
		public string dw;
		public string yjxk;
		public string ejxk;
		public string sqxkzydm;
		public string sqxkzymc;
		public string xbm;
		public string sfsh;
		public string csrq;
		public string mzm;
		public string zzmmm;
		public string jg;
		public string dwdh;
		public string zzdh;
		public string zyjszw;
		public string dzsj;
		public string xzzw;
		public string zgxw;
		public string hdsj;
		public string sydw;
		public string zhxl;
		public string email;
		public string zyyjfx;
		public string cjxstt;
		public string field1;
		public string sqrq;
		public string status;
	}
}
