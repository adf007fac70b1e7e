/*
 * Holds one award row as strings; xk_ssdssqb_cghjqk uses id as its key column.
 */
using System;

namespace LogicLayer
{
	/// <summary>
	/// 硕导成果获奖情况(xk_ssdssqb_cghjqk)的一行
	/// </summary>
	public class xk_ssdssqb_cghjqkDetails
	{
		public string id;
		public string userid;
		public string cgmc;
		public string bjbm;
		public string dj;
		public string field1;
		public string rq;
		public string zsh;
		public string pm;
	}
}
