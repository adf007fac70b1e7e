using System;

namespace LogicLayer
{
	/// <summary>
	/// 导师信息(xk_dsxx)的一行
	/// </summary>
	public class XK_DSXXDetails
	{
		public string DSBH;
		public string DSXM;
	}
}
