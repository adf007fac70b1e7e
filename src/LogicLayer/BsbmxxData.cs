/*
 * Holds one applicant's registration record as public string fields, with no methods or
 * validation, so codes and dates stay unparsed text until callers convert them.
 */
using System;

namespace LogicLayer
{
	/// <summary>
	/// 博士报名信息(zs_bswbxxb)的一个考生; csrq 为 yyyyMMdd, xwnd 为 yyyyMM
	/// </summary>
	public class BsbmxxData
	{
		public string userid;
		public string dwdm, dwmc, zydm, zymc, bkbdbh, bkbdxm, xm, xmpy, zjlx, sfzh, csrq, mzm, xbm, hfm, zzmmm, xwm, xwfsm, xwdwm, xwdwmc, xwnd, kslym, ksfsm, bklbm, yxsm, yjfxm, wgym, wgymc, ywk1m, ywk1mc, ywk2m, ywk2mc, hkszssm, xyjrm, ksdw, dwszssm, ksdwdz, ksdwyb, txdz, yzbm, lxdh, lxsj, dzxx, byxx, xwzsbh, xlm, xlzsbh;
	}
}
