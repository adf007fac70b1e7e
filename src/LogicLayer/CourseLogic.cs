/*
 * Adds, updates and deletes rows of xk_bsdssqb_zjkc by passing DetailsRows the table name, the row
 * object and the key column id.
 */
using System;

namespace LogicLayer
{
	/// <summary>
	/// 博导主讲课程表 xk_bsdssqb_zjkc
	/// </summary>
	public class CourseLogic
	{
		public void Add(xk_bsdssqb_zjkcDetails d)
		{
			DetailsRows.Add("xk_bsdssqb_zjkc", d, "id");
		}

		public void Update(xk_bsdssqb_zjkcDetails d)
		{
			DetailsRows.Update("xk_bsdssqb_zjkc", d, "id");
		}

		public void Delete(string id)
		{
			DetailsRows.Delete("xk_bsdssqb_zjkc", "id", id);
		}
	}
}
