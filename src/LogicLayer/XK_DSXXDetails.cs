/*
 * Holds one xk_dsxx row as fifty string fields. RecordDao matches each field to the column of the
 * same name, ignoring case, so renaming or removing a field breaks its reflection lookup, and a
 * new field is read or written only once its column is added to RecordDao.Columns.
 */
using System;

namespace LogicLayer
{
	/// <summary>
	/// 导师信息(xk_dsxx)的一行
	/// </summary>
	public class XK_DSXXDetails
	{
		/// <summary>
		/// This is the key: Update and Delete find the row by this value, and Update never changes
		/// it.
		/// </summary>
		public string DSBH;
		/// <summary>
		/// Besides DSBH, this is the only field that RecordDao.GetDetails fills.
		/// </summary>
		public string DSXM;
		public string YXSH;		// 所在院系
		public string XBM;
		public string SFZ;
		public string YDDH;
		public string JSZCM;	// 技术职称
		public string GZZWM;	// 工作职务
		public string GBM;
		public string JG;
		public string ZZMMM;
		public string MZM;
		public string CSRQ;
		public string CSZYM;	// 从事专业(教委专业代码)
		public string CSZYM1;
		public string DWDH;
		public string ZZDH;
		public string EMAIL;
		public string WHCDM;
		public string XWM;
		public string HXWYX;
		public string HXWSJ;
		public string HXLYX;
		public string HXLSJ;
		public string SXZY;
		public string SGZNY;
		public string DSLBM;
		public string PZSDNY;
		public string PZBDNY;
		public string ZDSSQSNY;
		public string ZDBSQSNY;
		public string ZGXX;
		public string SFZG;
		public string SFYS;
		public string SXM;
		public string ZDSSSS;
		public string SSYHXWS;
		public string ZDBSSS;
		public string BSYHXWS;
		public string ZXSSS;
		public string ZXBSS;
		public string SFCY;
		public string XKDTR;
		public string YJXKDM;	// 研究学科代码
		public string HJQK;
		public string BZ;
		public string yjfx;		// 研究方向
		public string xsjz;		// 学术兼职
		public string dsjl;		// 导师简历
		public string zydm;
	}
}
