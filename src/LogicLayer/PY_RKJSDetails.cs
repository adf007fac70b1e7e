/*
 * Holds one py_rkjs row as string fields only, several declared per line, with no behavior.
 */
using System;

namespace LogicLayer
{
	/// <summary>
	/// 任课教师(py_rkjs)的一行
	/// </summary>
	public class PY_RKJSDetails
	{
		public string JSBH;
		public string JSXM;
		public string XBM, CSRQ, YXSH, ZWBM, ZCBM, GRJJ, EMAIL, BYZY, BYXX, BYRQ, MZM, XLBM, XWBM, ZZMMM;
		public string jg, gzdw, sxwdw, sxwsj, gzdh, fgzdh, sfzh, sjhm, hzcsj, sfjzjs;
	}
}
