/*
 * Passes xk_bsdssqb_jbxx and the userid key column to DetailsRows for insert, update and lookup;
 * GetDetails returns the new object that Fill was given, so a returned value is never null.
 */
using System;

namespace LogicLayer
{
	/// <summary>
	/// 博士生指导教师申请表 基本信息 xk_bsdssqb_jbxx
	/// </summary>
	public class xk_bsdssqb_jbxx
	{
		public void Add(xk_bsdssqb_jbxxDetails d)
		{
			DetailsRows.Add("xk_bsdssqb_jbxx", d, "userid");
		}

		public void Update(xk_bsdssqb_jbxxDetails d)
		{
			DetailsRows.Update("xk_bsdssqb_jbxx", d, "userid");
		}

		public xk_bsdssqb_jbxxDetails GetDetails(string userid)
		{
			xk_bsdssqb_jbxxDetails d = new xk_bsdssqb_jbxxDetails();
			DetailsRows.Fill("xk_bsdssqb_jbxx", d, "userid", userid);
			return d;
		}
	}
}
