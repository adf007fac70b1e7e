/*
 * Forwards insert, update and delete for xk_ssdssqb_cbzzjcqk to DetailsRows, with id as the key
 * column.
 */
using System;

namespace LogicLayer
{
	/// <summary>
	/// 硕导出版著作教材情况表 xk_ssdssqb_cbzzjcqk
	/// </summary>
	public class xk_ssdssqb_cbzzjcqk
	{
		public void Add(xk_ssdssqb_cbzzjcqkDetails d)
		{
			DetailsRows.Add("xk_ssdssqb_cbzzjcqk", d, "id");
		}

		public void Update(xk_ssdssqb_cbzzjcqkDetails d)
		{
			DetailsRows.Update("xk_ssdssqb_cbzzjcqk", d, "id");
		}

		public void Delete(string id)
		{
			DetailsRows.Delete("xk_ssdssqb_cbzzjcqk", "id", id);
		}
	}
}
