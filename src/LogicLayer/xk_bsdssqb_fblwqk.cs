/*
 * Forwards insert, update and delete for xk_bsdssqb_fblwqk to DetailsRows, with id as the key
 * column.
 */
using System;

namespace LogicLayer
{
	/// <summary>
	/// 博导发表论文情况 xk_bsdssqb_fblwqk
	/// </summary>
	public class xk_bsdssqb_fblwqk
	{
		public void Add(xk_bsdssqb_fblwqkDetails d)
		{
			DetailsRows.Add("xk_bsdssqb_fblwqk", d, "id");
		}

		public void Update(xk_bsdssqb_fblwqkDetails d)
		{
			DetailsRows.Update("xk_bsdssqb_fblwqk", d, "id");
		}

		public void Delete(string id)
		{
			DetailsRows.Delete("xk_bsdssqb_fblwqk", "id", id);
		}
	}
}
