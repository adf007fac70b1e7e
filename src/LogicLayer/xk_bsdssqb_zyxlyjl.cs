/*
 * Forwards insert, update and delete for xk_bsdssqb_zyxlyjl to DetailsRows, with id as the key
 * column.
 */
using System;

namespace LogicLayer
{
	/// <summary>
	/// 博导主要学历与工作经历表 xk_bsdssqb_zyxlyjl
	/// </summary>
	public class xk_bsdssqb_zyxlyjl
	{
		public void Add(xk_bsdssqb_zyxlyjlDetails d)
		{
			DetailsRows.Add("xk_bsdssqb_zyxlyjl", d, "id");
		}

		public void Update(xk_bsdssqb_zyxlyjlDetails d)
		{
			DetailsRows.Update("xk_bsdssqb_zyxlyjl", d, "id");
		}

		public void Delete(string id)
		{
			DetailsRows.Delete("xk_bsdssqb_zyxlyjl", "id", id);
		}
	}
}
