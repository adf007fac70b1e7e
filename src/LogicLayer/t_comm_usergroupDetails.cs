/*
 * Holds one group row: groupcode as the key, groupdesc as its text.
 */
using System;

namespace LogicLayer
{
	/// <summary>
	/// 用户组(t_comm_usergroup)的一行
	/// </summary>
	public class t_comm_usergroupDetails
	{
		public string groupcode;
		public string groupdesc;
	}
}
