/*
 * Forwards insert, update and delete for xk_ssdssqb_zczdgcqk to DetailsRows, with id as the key
 * column.
 */
using System;

namespace LogicLayer
{
	/// <summary>
	/// 硕导主持指导工程情况表 xk_ssdssqb_zczdgcqk
	/// </summary>
	public class xk_ssdssqb_zczdgcqk
	{
		public void Add(xk_ssdssqb_zczdgcqkDetails d)
		{
			DetailsRows.Add("xk_ssdssqb_zczdgcqk", d, "id");
		}

		public void Update(xk_ssdssqb_zczdgcqkDetails d)
		{
			DetailsRows.Update("xk_ssdssqb_zczdgcqk", d, "id");
		}

		public void Delete(string id)
		{
			DetailsRows.Delete("xk_ssdssqb_zczdgcqk", "id", id);
		}
	}
}
