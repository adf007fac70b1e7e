/*
 * Forwards insert, update and delete to the shared DetailsRows helper, passing the table name and
 * id as the key column.
 */
using System;

namespace LogicLayer
{
	/// <summary>
	/// 博导出版著作教材情况表 xk_bsdssqb_cbzzjcqk
	/// </summary>
	public class xk_bsdssqb_cbzzjcqk
	{
		public void Add(xk_bsdssqb_cbzzjcqkDetails d)
		{
			DetailsRows.Add("xk_bsdssqb_cbzzjcqk", d, "id");
		}

		public void Update(xk_bsdssqb_cbzzjcqkDetails d)
		{
			DetailsRows.Update("xk_bsdssqb_cbzzjcqk", d, "id");
		}

		public void Delete(string id)
		{
			DetailsRows.Delete("xk_bsdssqb_cbzzjcqk", "id", id);
		}
	}
}
