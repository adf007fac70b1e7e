using System;
using System.Data;
using System.Data.SqlClient;
using GmisData;

namespace LogicLayer
{
	/// <summary>
	/// 学籍表 xj
	/// </summary>
	public class Student2
	{
		/// <summary>
		/// 按学号取学生; 不存在时各字段为 null
		/// </summary>
		public xjDetails GetDetails(string xh)
		{
			xjDetails d = new xjDetails();
			DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,
				"select xh,xm,sfzh,xb,yxsh,zydm,xsfl,rxfsm,kslym,nj,xz,yjfx,dsbh,rxrq,bysj,passwd,pylbm from xj where xh=@xh",
				new SqlParameter("@xh", xh)).Tables[0];
			if (dt.Rows.Count > 0)
			{
				DataRow dr = dt.Rows[0];
				d.xh = dr["xh"].ToString();
				d.xm = dr["xm"].ToString();
				d.sfzh = dr["sfzh"].ToString();
				d.yxsh = dr["yxsh"].ToString();
				d.zydm = dr["zydm"].ToString();
				d.xsfl = dr["xsfl"].ToString();
				d.rxfsm = dr["rxfsm"].ToString();
				d.kslym = dr["kslym"].ToString();
				d.xb = dr["xb"].ToString();
				d.nj = dr["nj"].ToString();
				d.xz = dr["xz"].ToString();
				d.yjfx = dr["yjfx"].ToString();
				d.dsbh = dr["dsbh"].ToString();
				d.rxrq = dr["rxrq"].ToString();
				d.bysj = dr["bysj"].ToString();
				d.passwd = dr["passwd"].ToString();
				d.pylbm = dr["pylbm"].ToString();
			}
			return d;
		}
	}
}
