/*
 * Shows one student's record read-only on first load, keyed by the xh query-string value. BindDrop
 * runs first and fills every lookup list. Page_Load then copies fields of the xjDetails returned
 * by Student2.GetDetails into labels, text boxes and drop-downs, using PageCtrl.SetDrpValue for
 * the drop-downs. Further queries add the school code and name from syspara, the supervisor row
 * from xk_dsxx matched on dsbh, credit totals from the third result set of p_xscjcx_proc, and
 * thesis and publication counts from p_xwlwinfo_proc.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using GmisData;
using LogicLayer;

namespace Gmis.Degree
{
	/// <summary>
	/// Derives from Nsoft.Common.PageBase, whose static ts helper supplies the null defaults used
	/// below. The page has no save handler; the exit link is its only action.
	/// </summary>
	public class xwsb_xlssView : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.Label lbltitle;
		protected System.Web.UI.WebControls.Label lblxh;
		protected System.Web.UI.WebControls.Label lblxm;
		protected System.Web.UI.WebControls.Label lblsfzhm;
		/// <summary>
		/// The drop-downs here show coded values: BindDrop fills them from lookup tables and
		/// Page_Load selects the stored code, so the visible text is the lookup name, not the raw
		/// code.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList drpmzm;
		protected System.Web.UI.WebControls.DropDownList drpgb;
		protected System.Web.UI.WebControls.Label lblcsnyr;
		protected System.Web.UI.WebControls.Label lbljg;
		protected System.Web.UI.WebControls.DropDownList drplqlb;
		protected System.Web.UI.WebControls.DropDownList drpxxfs;
		protected System.Web.UI.WebControls.Label lblrxny;
		protected System.Web.UI.WebControls.Label lblbyny;
		protected System.Web.UI.WebControls.Label lblsspydwdm;
		protected System.Web.UI.WebControls.Label lblsspydwmc;
		protected System.Web.UI.WebControls.Label lblssxwzsbh;
		protected System.Web.UI.WebControls.Label lblhsrq;
		protected System.Web.UI.WebControls.Label lblhdzxf;
		protected System.Web.UI.WebControls.Label lblxwkxf;
		protected System.Web.UI.WebControls.Label lbldbrq;
		protected System.Web.UI.WebControls.Label lbllwztc;
		protected System.Web.UI.WebControls.Label lbllwtm;
		protected System.Web.UI.WebControls.Label lblgnkw;
		protected System.Web.UI.WebControls.Label lblgwkw;
		protected System.Web.UI.WebControls.Label lblgnhy;
		protected System.Web.UI.WebControls.Label lblgjhy;
		protected System.Web.UI.WebControls.Label lblsci;
		protected System.Web.UI.WebControls.Label lblei;
		protected System.Web.UI.WebControls.Label lblistp;
		protected System.Web.UI.WebControls.Label lblgjydj;
		protected System.Web.UI.WebControls.Label lblgjedj;
		protected System.Web.UI.WebControls.Label lblgjsdj;
		protected System.Web.UI.WebControls.Label lblgj4;
		protected System.Web.UI.WebControls.Label lblsb3;
		protected System.Web.UI.WebControls.Label lblsb2;
		protected System.Web.UI.WebControls.Label lblsb1;
		protected System.Web.UI.WebControls.DropDownList drpzzmm;
		protected System.Web.UI.WebControls.DropDownList drpwhcd;
		protected System.Web.UI.WebControls.DropDownList drphxsxwxkml;
		protected System.Web.UI.WebControls.DropDownList drpsxsxwdw;
		protected System.Web.UI.WebControls.TextBox txtdxbyzy;
		protected System.Web.UI.WebControls.Label lbldsnl;
		protected System.Web.UI.WebControls.Label lbldsxm;
		protected System.Web.UI.WebControls.Label lbldszc;
		protected System.Web.UI.WebControls.Label lbldsxb;
		protected System.Web.UI.WebControls.DropDownList drphszymc;
		protected System.Web.UI.WebControls.TextBox txtfpdwmc;
		protected System.Web.UI.WebControls.Label lblxb;
		protected System.Web.UI.WebControls.Label lblbz;
		protected System.Web.UI.WebControls.DropDownList drplwlx;
		protected System.Web.UI.WebControls.DropDownList drpxtly;
		protected System.Web.UI.WebControls.DropDownList drpdwlb;
		protected System.Web.UI.WebControls.LinkButton linkExit;
		protected System.Web.UI.WebControls.ValidationSummary valSum;
	
		/// <summary>
		/// Runs only on the first request, and in a fixed order, because the SetDrpValue calls need
		/// the lists that BindDrop binds.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!this.Page.IsPostBack)
			{
				// Must come before any SetDrpValue call, because an unbound list has no item whose
				// value matches the code.
				BindDrop();
				Student2 sinfo=new Student2();
                // The xh value goes through PageBase.ts.IsNull with an empty-string default before
                // the lookup.
                xjDetails xd = sinfo.GetDetails(PageBase.ts.IsNull(Request.QueryString["xh"],"").ToString());
				lblxh.Text=xd.xh;
				lblxm.Text=xd.xm;
				lblsfzhm.Text=xd.sfzh;
				PageCtrl.SetDrpValue(drpmzm,xd.mzm);
				PageCtrl.SetDrpValue(drpgb,xd.gbm);
				lblxb.Text=xd.xb;
				PageCtrl.SetDrpValue(drpzzmm,xd.zzmmm);
				// Each date parse sits in its own try block with an empty catch. A null or
				// unparseable date therefore leaves only that label blank while loading continues,
				// and a value with a time part is cut to yyyy-MM-dd.
				try
				{
					lblcsnyr.Text=DateTime.Parse(xd.csrq).ToString("yyyy-MM-dd");
				}
				catch{}
				lbljg.Text=xd.jg;   
				PageCtrl.SetDrpValue(drplqlb,xd.pylbm);         
				PageCtrl.SetDrpValue(drpxxfs,xd.xxfsm); 
				try
				{
					lblrxny.Text=DateTime.Parse(xd.rxrq).ToString("yyyy-MM-dd");
				}
				catch{}
				PageCtrl.SetDrpValue(drpwhcd,xd.whcdm);
				try
				{
					lblbyny.Text=DateTime.Parse(xd.ybyrq).ToString("yyyy-MM-dd");
				}
				catch{}
				PageCtrl.SetDrpValue(drphxsxwxkml,xd.hxsxkmlm);
				txtdxbyzy.Text=xd.hxszy;   
				PageCtrl.SetDrpValue(drpsxsxwdw,xd.sxsxwdwm);     
				PageCtrl.SetDrpValue(drphszymc,xd.zydm);
				// School code and name come from two separate scalar queries on syspara, each
				// given an empty-string default through IsNull.
				lblsspydwdm.Text=PageBase.ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xxdm from syspara"),"").ToString();
				lblsspydwmc.Text=PageBase.ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xxmc from syspara"),"").ToString();
				try
				{
					lblhsrq.Text=DateTime.Parse(xd.sxwrq).ToString("yyyy-MM-dd");
				}
				catch{}
				lblssxwzsbh.Text=xd.xwzh;
				PageCtrl.SetDrpValue(drpdwlb,xd.fpdwlb); 
				txtfpdwmc.Text=xd.fpdw;
				lblbz.Text=xd.bz;

				// zc comes from a correlated subquery on dm_zyjszw by jszcm. xb maps xbm '1' and
				// '2' to the two gender labels, and any other code gives NULL. dsnl is DATEDIFF in
				// years, which counts year boundaries crossed: someone born in December and
				// checked the next January counts as 1.
				string sql="select dsxm,zc=(select zyjszw from dm_zyjszw where zyjszwm=xk_dsxx.jszcm),";
				sql+="case when xbm='1' then '男' when xbm='2' then '女' end xb,xbm,dsnl=(select datediff(year,csrq,getdate())) from xk_dsxx where dsbh=@dsbh";
				SqlParameter[] pds = new SqlParameter[1];
				pds[0] = new SqlParameter("@dsbh", SqlDbType.NVarChar);
				// A null dsbh is sent as DBNull, and the equality test then matches no row, so the
				// four supervisor labels are left unset.
				pds[0].Value = (object)xd.dsbh ?? DBNull.Value;
				DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sql,pds).Tables[0];
				// If several rows share a dsbh, only the first is shown.
				if(dt.Rows.Count>0)
				{ 
					lbldsxm.Text=dt.Rows[0]["dsxm"].ToString();
					lbldszc.Text=dt.Rows[0]["zc"].ToString();
					lbldsxb.Text=dt.Rows[0]["xb"].ToString();
					lbldsnl.Text=dt.Rows[0]["dsnl"].ToString();
				}
                // Only @xh is given a value below; @lb is created without one.
                SqlParameter[] parm  = new SqlParameter[2];
                parm[0] = new SqlParameter("@xh", SqlDbType.NVarChar);
                parm[1] = new SqlParameter("@lb", SqlDbType.NVarChar);
                parm[0].Value = xd.xh;
                // Credit totals are read from the third result set (index 2) of the procedure,
                // using the yxzxf and yxxwxf columns of its first row.
                DataTable dt1 = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.StoredProcedure, "p_xscjcx_proc", parm).Tables[2];
                if (dt1.Rows.Count > 0)
                {
                    lblhdzxf.Text = dt1.Rows[0]["yxzxf"].ToString();
                    lblxwkxf.Text = dt1.Rows[0]["yxxwxf"].ToString();
                }


                SqlParameter[] p1  = new SqlParameter[1];
                p1[0] = new SqlParameter("@xh", SqlDbType.NVarChar);
                p1[0].Value = xd.xh;
                // Thesis data is the first row of the procedure's first table. With no row, every
                // thesis label and the two thesis drop-downs keep what binding gave them.
                DataTable dt2 = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.StoredProcedure, "p_xwlwinfo_proc", p1).Tables[0];
                if (dt2.Rows.Count > 0)
                {
                    try 
                    {
                        // The column is converted to a string first, so DBNull becomes an empty
                        // string, Parse throws, and the defence-date label stays blank.
                        lbldbrq.Text = DateTime.Parse(dt2.Rows[0]["lwdbrq"].ToString()).ToString("yyyy-MM-dd");
                    }
                    catch
                    {
                    }
                    PageCtrl.SetDrpValue(drplwlx, dt2.Rows[0]["lwlx"].ToString());
                    PageCtrl.SetDrpValue(drpxtly, dt2.Rows[0]["lwxtly"].ToString());
                    lbllwztc.Text = dt2.Rows[0]["lwztc"].ToString();
                    lbllwtm.Text = dt2.Rows[0]["lwtm"].ToString();
                    // The remaining columns are copied as plain text with no formatting, and a
                    // DBNull shows as an empty label.
                    lblgnkw.Text = dt2.Rows[0]["gnkwfblws"].ToString();
                    lblgwkw.Text = dt2.Rows[0]["gwkwfblws"].ToString();
                    lblgnhy.Text = dt2.Rows[0]["gnhylws"].ToString();
                    lblgjhy.Text = dt2.Rows[0]["gjhylws"].ToString();
                    lblsci.Text = dt2.Rows[0]["scisls"].ToString();
                    lblei.Text = dt2.Rows[0]["eisls"].ToString();
                    lblistp.Text = dt2.Rows[0]["istpsls"].ToString();
                    lblgjydj.Text = dt2.Rows[0]["gj1djcs"].ToString();
                    lblgjedj.Text = dt2.Rows[0]["gj2djcs"].ToString();
                    lblgjsdj.Text = dt2.Rows[0]["gj3djcs"].ToString();
                    lblgj4.Text = dt2.Rows[0]["gj4djcs"].ToString();
                    lblsb1.Text = dt2.Rows[0]["sb1djcs"].ToString();
                    lblsb2.Text = dt2.Rows[0]["sb2djcs"].ToString();
                    lblsb3.Text = dt2.Rows[0]["sb3djcs"].ToString();
                }

			}
		}
		/// <summary>
		/// Each list is loaded by its own query, with text and value fields named for its table.
		/// The first nine lists get a placeholder at index 0 with an empty value, inserted after
		/// DataBind because binding replaces the existing items. drpxtly, drplwlx and drpdwlb get
		/// no placeholder.
		/// </summary>
		private void BindDrop()
		{
			drpgb.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select gb,gbm from dm_gb").Tables[0].DefaultView;
			drpgb.DataTextField="gb";
			drpgb.DataValueField="gbm";
			drpgb.DataBind();
			drpgb.Items.Insert(0,new ListItem("--请选择--",""));

			drpmzm.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select mz,mzm from dm_mz").Tables[0].DefaultView;
			drpmzm.DataTextField="mz";
			drpmzm.DataValueField="mzm";
			drpmzm.DataBind();
			drpmzm.Items.Insert(0,new ListItem("--请选择--",""));
								
			drpzzmm.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select zzmm,zzmmm from dm_zzmm").Tables[0].DefaultView;
			drpzzmm.DataTextField="zzmm";
			drpzzmm.DataValueField="zzmmm";
			drpzzmm.DataBind();
			drpzzmm.Items.Insert(0,new ListItem("--请选择--",""));

			drplqlb.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select lqlb,lqlbm from dm_lqlb").Tables[0].DefaultView;
			drplqlb.DataTextField="lqlb";
			drplqlb.DataValueField="lqlbm";
			drplqlb.DataBind();
			drplqlb.Items.Insert(0,new ListItem("--请选择--",""));

			drpxxfs.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select xxfs,xxfsm from dm_xxfs").Tables[0].DefaultView;
			drpxxfs.DataTextField="xxfs";
			drpxxfs.DataValueField="xxfsm";
			drpxxfs.DataBind();
			drpxxfs.Items.Insert(0,new ListItem("--请选择--",""));
			
			drpwhcd.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select whcd,whcdm from dm_whcd").Tables[0].DefaultView;
			drpwhcd.DataTextField="whcd";
			drpwhcd.DataValueField="whcdm";
			drpwhcd.DataBind();
			drpwhcd.Items.Insert(0,new ListItem("--请选择--",""));

			drphxsxwxkml.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select mlmc,mldm from xk_ml").Tables[0].DefaultView;
			drphxsxwxkml.DataTextField="mlmc";
			drphxsxwxkml.DataValueField="mldm";
			drphxsxwxkml.DataBind();
			drphxsxwxkml.Items.Insert(0,new ListItem("--请选择--",""));
			
			// drpsxsxwdw is ordered by name and drphszymc by code. The other queries have no ORDER
			// BY, so their item order is whatever the database returns.
			drpsxsxwdw.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select yxmc,yxdm from dm_gdyxdw order by yxmc").Tables[0].DefaultView;
			drpsxsxwdw.DataTextField="yxmc";
			drpsxsxwdw.DataValueField="yxdm";
			drpsxsxwdw.DataBind();
			drpsxsxwdw.Items.Insert(0,new ListItem("--请选择--",""));
			
			drphszymc.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select mc,zydm from py_zy order by zydm").Tables[0].DefaultView;
			drphszymc.DataTextField="mc";
			drphszymc.DataValueField="zydm";
			drphszymc.DataBind();
			drphszymc.Items.Insert(0,new ListItem("--请选择--",""));
			
			// The columns are aliased to dm and mc, so the text and value fields name the aliases,
			// not the table's columns.
			drpxtly.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select lwxtlym dm,lwxtly mc from dm_lwxtly order by lwxtlym").Tables[0].DefaultView;
			drpxtly.DataTextField="mc";
			drpxtly.DataValueField="dm";
			drpxtly.DataBind();
				
			drplwlx.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select lwlx,lwlxm from dm_lwlx").Tables[0].DefaultView;
			drplwlx.DataTextField="lwlx";
			drplwlx.DataValueField="lwlxm";
			drplwlx.DataBind();
			
			drpdwlb.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select dwlb,dwlbm from dm_dwlb").Tables[0].DefaultView;
			drpdwlb.DataTextField="dwlb";
			drpdwlb.DataValueField="dwlbm";
			drpdwlb.DataBind();
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit so that Page_Load is attached before the
		/// Load event fires.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.linkExit.Click += new System.EventHandler(this.linkExit_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Sends a script that closes the browser window; it is written ahead of the page's normal
		/// markup.
		/// </summary>
		private void linkExit_Click(object sender, System.EventArgs e)
		{
			Response.Write("<script>window.close();</script>");
	 
		}
	}
}
