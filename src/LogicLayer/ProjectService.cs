/*
 * Adds, updates and deletes xk_bsdssqb_zczdgcqk rows, keyed by id, by handing the table name, key
 * column and value or details object to DetailsRows.
 */
using System;

namespace LogicLayer
{
	/// <summary>
	/// 博导主持指导工程情况表 xk_bsdssqb_zczdgcqk
	/// </summary>
	public class ProjectService
	{
		public void Add(ProjectDetails2 d)
		{
			DetailsRows.Add("xk_bsdssqb_zczdgcqk", d, "id");
		}

		public void Update(ProjectDetails2 d)
		{
			DetailsRows.Update("xk_bsdssqb_zczdgcqk", d, "id");
		}

		public void Delete(string id)
		{
			DetailsRows.Delete("xk_bsdssqb_zczdgcqk", "id", id);
		}
	}
}
