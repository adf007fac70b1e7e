using System;

namespace Belbedor.Common
{
	/// <summary>
	/// 页面控制(沿用 Gmis.PageCtrl)
	/// </summary>
	public class PageCtrl : Gmis.PageCtrl
	{
	}
}
