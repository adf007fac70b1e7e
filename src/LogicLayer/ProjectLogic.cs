/*
 * Adds, updates and deletes xk_bsdssqb_mqcdxm rows by passing the table name, the key column id
 * and the value or object to DetailsRows.
 */
using System;

namespace LogicLayer
{
	/// <summary>
	/// 博导目前承担项目表 xk_bsdssqb_mqcdxm
	/// </summary>
	public class ProjectLogic
	{
		public void Add(ProjectDetails d)
		{
			DetailsRows.Add("xk_bsdssqb_mqcdxm", d, "id");
		}

		public void Update(ProjectDetails d)
		{
			DetailsRows.Update("xk_bsdssqb_mqcdxm", d, "id");
		}

		public void Delete(string id)
		{
			DetailsRows.Delete("xk_bsdssqb_mqcdxm", "id", id);
		}
	}
}
