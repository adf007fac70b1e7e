/*
 * Passes xk_bsdssqb_zyyjfx and the userid key column to DetailsRows for insert and update;
 * GetDetails gives DetailsRows.Fill a fresh object to fill and then returns it.
 */
using System;

namespace LogicLayer
{
	/// <summary>
	/// 博导主要研究方向表 xk_bsdssqb_zyyjfx
	/// </summary>
	public class xk_bsdssqb_zyyjfx
	{
		public void Add(xk_bsdssqb_zyyjfxDetails d)
		{
			DetailsRows.Add("xk_bsdssqb_zyyjfx", d, "userid");
		}

		public void Update(xk_bsdssqb_zyyjfxDetails d)
		{
			DetailsRows.Update("xk_bsdssqb_zyyjfx", d, "userid");
		}

		/// <summary>
		/// 取导师的一行; 没有时各字段为 null
		/// </summary>
		public xk_bsdssqb_zyyjfxDetails GetDetails(string userid)
		{
			xk_bsdssqb_zyyjfxDetails d = new xk_bsdssqb_zyyjfxDetails();
			DetailsRows.Fill("xk_bsdssqb_zyyjfx", d, "userid", userid);
			return d;
		}
	}
}
