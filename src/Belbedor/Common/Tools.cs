using System;

namespace Belbedor.Common
{
	/// <summary>
	/// 系统工具类(沿用 Nsoft.Common.Tools)
	/// </summary>
	public class Tools : Nsoft.Common.Tools
	{
	}
}
