/*
 * Loads and saves one doctoral applicant row of zs_bswbxxb under the field names of BsbmxxData.
 * Columns aliases each table column to a field name. GetDetails sets every public field by
 * reflection from the column of the same name. Update builds one parameter per field, and its SQL
 * text maps those parameters back to the table columns. Columns, the BsbmxxData fields and the
 * update text must therefore stay in step.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using GmisData;

namespace LogicLayer
{
	/// <summary>
	/// 博士报名信息: 网上报名表 zs_bswbxxb 的一个考生(按报名号 userid), 字段名为报名页所用的名称
	/// </summary>
	public class Bsbmxx
	{
		/// <summary>
		/// Each alias must equal a BsbmxxData field name, or the column lookup in GetDetails throws
		/// when a row is found. csrq comes back as yyyymmdd text through style 112; for example, 3
		/// May 1990 becomes 19900503.
		/// </summary>
		private const string Columns = "convert(varchar(20),userid) userid,dwdm,dwmc,bkzydm zydm,bkzymc zymc,bkbdbh,bkbdxm,xm,xmpy,zjlx,zjhm sfzh,convert(varchar(8),csrq,112) csrq,mzm,xbm,hfm,zzmmm,xwm,ssxwfs xwfsm,ssxwdwm xwdwm,ssxwdw xwdwmc,ssxwny xwnd,kslym,ksfsm,bklbm,bkyxsm yxsm,bkyjfxm yjfxm,wgym,wgymc,ywk1m,ywk1mc,ywk2m,ywk2mc,hkszdm hkszssm,xyjrm,xxgzdw ksdw,daszdm dwszssm,daszdwdz ksdwdz,daszdwyzbm ksdwyb,txdz,yzbm,lxdh,yddh lxsj,dzxx,byxx,ssxwzsbh xwzsbh,xlm,ssbyzsbh xlzsbh";

		/// <summary>
		/// 按报名号取考生; 不存在时各字段为 ""
		/// </summary>
		public BsbmxxData GetDetails(string id)
		{
			BsbmxxData d = new BsbmxxData();
			DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select " + Columns + " from zs_bswbxxb where userid=@id",
				new SqlParameter("@id", id)).Tables[0];
			foreach (FieldInfo f in typeof(BsbmxxData).GetFields())
				f.SetValue(d, dt.Rows.Count > 0 ? dt.Rows[0][f.Name].ToString() : "");
			return d;
		}

		/// <summary>
		/// 按 d.userid 修改; 空的出生日期存为 null
		/// </summary>
		public void Update(BsbmxxData d)
		{
			FieldInfo[] fs = typeof(BsbmxxData).GetFields();
			SqlParameter[] ps = new SqlParameter[fs.Length];
			for (int i = 0; i < fs.Length; i++)
			{
				string v = (string)fs[i].GetValue(d);
				// An empty or null csrq, and any other null field, become DBNull. Other empty
				// strings are stored as empty strings.
				ps[i] = new SqlParameter("@" + fs[i].Name, fs[i].Name == "csrq" && (v == null || v == "") ? DBNull.Value : (object)v ?? DBNull.Value);
			}
			// userid only selects the row and is not itself changed.
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "update zs_bswbxxb set dwdm=@dwdm,dwmc=@dwmc,bkzydm=@zydm,bkzymc=@zymc,bkbdbh=@bkbdbh,bkbdxm=@bkbdxm,xm=@xm,xmpy=@xmpy,zjlx=@zjlx,zjhm=@sfzh,csrq=@csrq,mzm=@mzm,xbm=@xbm,hfm=@hfm,zzmmm=@zzmmm,xwm=@xwm,ssxwfs=@xwfsm,ssxwdwm=@xwdwm,ssxwdw=@xwdwmc,ssxwny=@xwnd,kslym=@kslym,ksfsm=@ksfsm,bklbm=@bklbm,bkyxsm=@yxsm,bkyjfxm=@yjfxm,wgym=@wgym,wgymc=@wgymc,ywk1m=@ywk1m,ywk1mc=@ywk1mc,ywk2m=@ywk2m,ywk2mc=@ywk2mc,hkszdm=@hkszssm,xyjrm=@xyjrm,xxgzdw=@ksdw,daszdm=@dwszssm,daszdwdz=@ksdwdz,daszdwyzbm=@ksdwyb,txdz=@txdz,yzbm=@yzbm,lxdh=@lxdh,yddh=@lxsj,dzxx=@dzxx,byxx=@byxx,ssxwzsbh=@xwzsbh,xlm=@xlm,ssbyzsbh=@xlzsbh where userid=@userid", ps);
		}
	}
}
