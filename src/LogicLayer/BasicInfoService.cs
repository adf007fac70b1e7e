/*
 * Reads and writes one application row per userid by passing DetailsRows the table name, a
 * BasicInfoDetails object and the key column userid.
 */
using System;

namespace LogicLayer
{
	/// <summary>
	/// 硕导申请基本信息 xk_ssdssqb_jbxx(以 userid 为键)
	/// </summary>
	public class BasicInfoService
	{
		public BasicInfoDetails GetDetails(string userid)
		{
			BasicInfoDetails d = new BasicInfoDetails();
			DetailsRows.Fill("xk_ssdssqb_jbxx", d, "userid", userid);
			return d;
		}

		public void Add(BasicInfoDetails d)
		{
			DetailsRows.Add("xk_ssdssqb_jbxx", d, "userid");
		}

		public void Update(BasicInfoDetails d)
		{
			DetailsRows.Update("xk_ssdssqb_jbxx", d, "userid");
		}
	}
}
