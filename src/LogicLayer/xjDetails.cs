using System;

namespace LogicLayer
{
	/// <summary>
	/// 学籍(xj)的一行
	/// </summary>
	public class xjDetails
	{
		public string xh;
		public string xm;
		public string sfzh;
		public string yxsh;
		public string zydm;
		public string xsfl;
		public string rxfsm;
		public string kslym;
		public string xb;
		public string nj;
		public string xz;
		public string yjfx;
		public string dsbh;
		public string rxrq;
		public string bysj;
		public string passwd;
		public string pylbm;
	}
}
