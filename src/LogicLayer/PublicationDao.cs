/*
 * Adds, updates and deletes xk_ssdssqb_fblwqk rows, keyed by id, by handing the table name, key
 * column and value or details object to DetailsRows.
 */
using System;

namespace LogicLayer
{
	/// <summary>
	/// 硕导发表论文情况表 xk_ssdssqb_fblwqk
	/// </summary>
	public class PublicationDao
	{
		public void Add(xk_ssdssqb_fblwqkDetails d)
		{
			DetailsRows.Add("xk_ssdssqb_fblwqk", d, "id");
		}

		public void Update(xk_ssdssqb_fblwqkDetails d)
		{
			DetailsRows.Update("xk_ssdssqb_fblwqk", d, "id");
		}

		public void Delete(string id)
		{
			DetailsRows.Delete("xk_ssdssqb_fblwqk", "id", id);
		}
	}
}
