/*
 * Writes rows of xk_ssdssqb_zjkc by passing the table name and the key column "id" to DetailsRows;
 * the class keeps no state of its own.
 */
using System;

namespace LogicLayer
{
	/// <summary>
	/// 硕导主讲课程表 xk_ssdssqb_zjkc
	/// </summary>
	public class xk_ssdssqb_zjkc
	{
		public void Add(xk_ssdssqb_zjkcDetails d)
		{
			DetailsRows.Add("xk_ssdssqb_zjkc", d, "id");
		}

		public void Update(xk_ssdssqb_zjkcDetails d)
		{
			DetailsRows.Update("xk_ssdssqb_zjkc", d, "id");
		}

		public void Delete(string id)
		{
			DetailsRows.Delete("xk_ssdssqb_zjkc", "id", id);
		}
	}
}
