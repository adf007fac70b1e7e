using System;

namespace Belbedor.Common
{
	/// <summary>
	/// 系统页面基类(沿用 Nsoft.Common.PageBase)
	/// </summary>
	public class PageBase : Nsoft.Common.PageBase
	{
	}
}
