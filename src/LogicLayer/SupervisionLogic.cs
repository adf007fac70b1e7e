/*
 * Adds, updates and deletes xk_bsdssqb_xzzdbsqk rows, keyed by id, by handing the table name, key
 * column and value or details object to DetailsRows.
 */
using System;

namespace LogicLayer
{
	/// <summary>
	/// 博导协助指导博士生情况表 xk_bsdssqb_xzzdbsqk
	/// </summary>
	public class SupervisionLogic
	{
		public void Add(SupervisionDetails d)
		{
			DetailsRows.Add("xk_bsdssqb_xzzdbsqk", d, "id");
		}

		public void Update(SupervisionDetails d)
		{
			DetailsRows.Update("xk_bsdssqb_xzzdbsqk", d, "id");
		}

		public void Delete(string id)
		{
			DetailsRows.Delete("xk_bsdssqb_xzzdbsqk", "id", id);
		}
	}
}
