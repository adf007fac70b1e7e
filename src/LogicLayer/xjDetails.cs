/*
 * Carries one student record as public string fields declared in several groups, with no methods.
 * Every value is a string, so any parsing or validation falls to the code that reads or writes it.
 */
using System;

namespace LogicLayer
{
	/// <summary>
	/// 学籍(xj)的一行; 日期为 yyyy-MM-dd 文本
	/// </summary>
	public class xjDetails
	{
		public string xh, xm, xb, csrq, sfzh, jg, zzmmm, mzm, gbm, hyzkm;
		public string yxsh, zydm, dsbh, yjfx, xslb, xsfl, nj, rxrq, xwlx, pylbm, status, passwd;
		public string gzdw, ygzdw, dwdz, jtdz, jtdqm, ybyyx, ybyrq, hxszy, hxssj, whcdm, rxqxwm, rxfsm, rdrq, bz;
		public string kslym, xz, bysj;
		public string xxfsm, hxsxkmlm, ybyyxm, sxsxwdwm, hsszym, hssxwrq, sxwrq, xwzh, fpdwlb, fpdw;
		public string zyjszcm, gbzwm, gznx, gzdwtxdz, gzdwym;
		public string lxdh;
		public string xzqh, zjlx, zkzh, bkbyzh, bkxwzh, xxdd, hssyxm, hssxwzh, sfydwwp, sflxry, qfbj, xjydbj;
		public string byzh, sqxwrq, jsxym, jsxyrq, sjhm, email, lxdz, ssdh, jtdh, ah, tc, xqbh;
	}
}
