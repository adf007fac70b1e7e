/*
 * Forwards insert, update and delete for xk_bsdssqb_xzry to DetailsRows, with id as the key
 * column.
 */
using System;

namespace LogicLayer
{
	/// <summary>
	/// 博导协作人员表 xk_bsdssqb_xzry
	/// </summary>
	public class xk_bsdssqb_xzry
	{
		public void Add(xk_bsdssqb_xzryDetails d)
		{
			DetailsRows.Add("xk_bsdssqb_xzry", d, "id");
		}

		public void Update(xk_bsdssqb_xzryDetails d)
		{
			DetailsRows.Update("xk_bsdssqb_xzry", d, "id");
		}

		public void Delete(string id)
		{
			DetailsRows.Delete("xk_bsdssqb_xzry", "id", id);
		}
	}
}
