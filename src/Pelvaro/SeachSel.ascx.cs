using System;

namespace Pelvaro
{
	/// <summary>
	/// 查询条件控件(沿用 Gmis.SeachSel)
	/// </summary>
	public class SeachSel : Gmis.SeachSel
	{
	}
}
