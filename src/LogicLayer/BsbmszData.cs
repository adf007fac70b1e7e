using System;

namespace LogicLayer
{
	/// <summary>
	/// 博士招生报名设置(zs_bszsbmsz1)的单位
	/// </summary>
	public class BsbmszData
	{
		public string dwdm, dwmc;
	}
}
