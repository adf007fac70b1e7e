/*
 * Forwards insert, update and delete for xk_ssdssqb_cghjqk to DetailsRows, with id as the key
 * column.
 */
using System;

namespace LogicLayer
{
	/// <summary>
	/// 硕导成果获奖情况表 xk_ssdssqb_cghjqk
	/// </summary>
	public class xk_ssdssqb_cghjqk
	{
		public void Add(xk_ssdssqb_cghjqkDetails d)
		{
			DetailsRows.Add("xk_ssdssqb_cghjqk", d, "id");
		}

		public void Update(xk_ssdssqb_cghjqkDetails d)
		{
			DetailsRows.Update("xk_ssdssqb_cghjqk", d, "id");
		}

		public void Delete(string id)
		{
			DetailsRows.Delete("xk_ssdssqb_cghjqk", "id", id);
		}
	}
}
