/*
 * Adds, updates and deletes xk_ssdssqb_xzry rows by handing the table name, the details object and
 * the key column id to DetailsRows.
 */
using System;

namespace LogicLayer
{
	/// <summary>
	/// 硕导协作人员表 xk_ssdssqb_xzry
	/// </summary>
	public class MemberDao
	{
		public void Add(xk_ssdssqb_xzryDetails d)
		{
			DetailsRows.Add("xk_ssdssqb_xzry", d, "id");
		}

		public void Update(xk_ssdssqb_xzryDetails d)
		{
			DetailsRows.Update("xk_ssdssqb_xzry", d, "id");
		}

		public void Delete(string id)
		{
			DetailsRows.Delete("xk_ssdssqb_xzry", "id", id);
		}
	}
}
