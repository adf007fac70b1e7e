/*
 * Forwards insert, update and delete for xk_bsdssqb_zdyxsslw to DetailsRows, with id as the key
 * column.
 */
using System;

namespace LogicLayer
{
	/// <summary>
	/// 博导指导优秀硕士论文情况 xk_bsdssqb_zdyxsslw
	/// </summary>
	public class xk_bsdssqb_zdyxsslw
	{
		public void Add(xk_bsdssqb_zdyxsslwDetails d)
		{
			DetailsRows.Add("xk_bsdssqb_zdyxsslw", d, "id");
		}

		public void Update(xk_bsdssqb_zdyxsslwDetails d)
		{
			DetailsRows.Update("xk_bsdssqb_zdyxsslw", d, "id");
		}

		public void Delete(string id)
		{
			DetailsRows.Delete("xk_bsdssqb_zdyxsslw", "id", id);
		}
	}
}
