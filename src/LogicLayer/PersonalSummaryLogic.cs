/*
 * Adds, updates and loads the xk_ssdssqb_jsnqkhz row for a userid. Each call hands DetailsRows the
 * table name, the key column userid and the details object. Unlike the id-keyed tables, this class
 * offers no Delete.
 */
using System;

namespace LogicLayer
{
	/// <summary>
	/// 硕导近三年科研情况汇总表 xk_ssdssqb_jsnqkhz
	/// </summary>
	public class PersonalSummaryLogic
	{
		public void Add(PersonalSummaryDetails d)
		{
			DetailsRows.Add("xk_ssdssqb_jsnqkhz", d, "userid");
		}

		public void Update(PersonalSummaryDetails d)
		{
			DetailsRows.Update("xk_ssdssqb_jsnqkhz", d, "userid");
		}

		/// <summary>
		/// 取导师的汇总; 没有时各字段为 null
		/// </summary>
		public PersonalSummaryDetails GetDetails(string userid)
		{
			PersonalSummaryDetails d = new PersonalSummaryDetails();
			DetailsRows.Fill("xk_ssdssqb_jsnqkhz", d, "userid", userid);
			return d;
		}
	}
}
