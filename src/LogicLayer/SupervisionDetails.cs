/*
 * Holds one xk_bsdssqb_xzzdbsqk row as strings; SupervisionLogic uses id as its key.
 */
using System;

namespace LogicLayer
{
	/// <summary>
	/// 博导协助指导博士生情况(xk_bsdssqb_xzzdbsqk)的一行
	/// </summary>
	public class SupervisionDetails
	{
		public string id;
		public string userid;
		public string sj;
		public string dsxm;
		public string bssxxm;
		public string brcdgz;
	}
}
