/*
 * Forwards insert, update and delete for xk_ssdssqb_mqcdxm to DetailsRows, with id as the key
 * column.
 */
using System;

namespace LogicLayer
{
	/// <summary>
	/// 硕导目前承担项目表 xk_ssdssqb_mqcdxm
	/// </summary>
	public class xk_ssdssqb_mqcdxm
	{
		public void Add(xk_ssdssqb_mqcdxmDetails d)
		{
			DetailsRows.Add("xk_ssdssqb_mqcdxm", d, "id");
		}

		public void Update(xk_ssdssqb_mqcdxmDetails d)
		{
			DetailsRows.Update("xk_ssdssqb_mqcdxm", d, "id");
		}

		public void Delete(string id)
		{
			DetailsRows.Delete("xk_ssdssqb_mqcdxm", "id", id);
		}
	}
}
