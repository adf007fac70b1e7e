/*
 * Passes xk_bsdssqb_jwnqkhz and the userid key column to DetailsRows for insert and update;
 * GetDetails builds an empty object, has DetailsRows.Fill it, and returns that same object.
 */
using System;

namespace LogicLayer
{
	/// <summary>
	/// 博导近五年科研情况汇总表 xk_bsdssqb_jwnqkhz
	/// </summary>
	public class xk_bsdssqb_jwnqkhz
	{
		public void Add(xk_bsdssqb_jwnqkhzDetails d)
		{
			DetailsRows.Add("xk_bsdssqb_jwnqkhz", d, "userid");
		}

		public void Update(xk_bsdssqb_jwnqkhzDetails d)
		{
			DetailsRows.Update("xk_bsdssqb_jwnqkhz", d, "userid");
		}

		/// <summary>
		/// 取导师的一行; 没有时各字段为 null
		/// </summary>
		public xk_bsdssqb_jwnqkhzDetails GetDetails(string userid)
		{
			xk_bsdssqb_jwnqkhzDetails d = new xk_bsdssqb_jwnqkhzDetails();
			DetailsRows.Fill("xk_bsdssqb_jwnqkhz", d, "userid", userid);
			return d;
		}
	}
}
