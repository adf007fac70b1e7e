/*
 * Forwards insert, update and delete for xk_bsdssqb_dblw to DetailsRows, with id as the key
 * column.
 */
using System;

namespace LogicLayer
{
	/// <summary>
	/// 博导代表性论文与成果表 xk_bsdssqb_dblw
	/// </summary>
	public class xk_bsdssqb_dblw
	{
		public void Add(xk_bsdssqb_dblwDetails d)
		{
			DetailsRows.Add("xk_bsdssqb_dblw", d, "id");
		}

		public void Update(xk_bsdssqb_dblwDetails d)
		{
			DetailsRows.Update("xk_bsdssqb_dblw", d, "id");
		}

		public void Delete(string id)
		{
			DetailsRows.Delete("xk_bsdssqb_dblw", "id", id);
		}
	}
}
