using System;

namespace Pelvaro
{
	/// <summary>
	/// 院系、专业学位专业选择控件(沿用 Gmis.SearchYxZy1)
	/// </summary>
	public class SearchYxZy1 : Gmis.SearchYxZy1
	{
	}
}
