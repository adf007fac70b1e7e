/*
 * Holds one user row as six strings, filled by sys_user.GetDetails.
 */
using System;

namespace LogicLayer
{
	/// <summary>
	/// 系统用户(sys_user)的一行
	/// </summary>
	public class sys_userDetails
	{
		public string userid;
		public string username;
		public string passwd;
		public string ssyx;
		public string role;
		public string status;
	}
}
