/*
 * Shows one student record in a form and lists that student's entries from xj_xszcxx in a grid. On
 * first load BindDrop fills every lookup list. If the query string carries xh, the record is
 * fetched, some lists are narrowed by the first character of its xsfl, and every field is copied
 * into the controls. When droyx changes on a postback, drozy and drods are rebound to entries for
 * the chosen value. The fields xsfl and sql_zy live only for one request, because the page
 * instance is rebuilt on every request.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using LogicLayer;
using Nsoft.Common;

namespace Gmis.StudentRecords
{
	/// <summary>
	/// student_zcinfo 的摘要说明。
	/// </summary>
	public class student_zcinfo : PageBase
	{
		protected System.Web.UI.WebControls.TextBox txtxh;
		protected System.Web.UI.WebControls.Image imgPhoto;
		protected System.Web.UI.WebControls.TextBox txtxm;
		protected System.Web.UI.WebControls.DropDownList droyx;
		protected System.Web.UI.WebControls.DropDownList drozy;
		protected System.Web.UI.WebControls.TextBox txtyjfx;
		protected System.Web.UI.WebControls.DropDownList drods;
		protected System.Web.UI.WebControls.TextBox txtsfzh;
		protected System.Web.UI.WebControls.DropDownList droxb;
		protected System.Web.UI.WebControls.DropDownList drpgb;
		protected System.Web.UI.WebControls.DropDownList drpzzmm;
		protected System.Web.UI.WebControls.TextBox txtjg;
		protected System.Web.UI.WebControls.DropDownList drphyzk;
		protected System.Web.UI.WebControls.DropDownList drpmz;
		protected System.Web.UI.WebControls.DropDownList dropylb;
		protected System.Web.UI.WebControls.Label lblygzdw;
		protected System.Web.UI.WebControls.TextBox txtygzdw;
		protected System.Web.UI.WebControls.DropDownList droxslb;
		protected System.Web.UI.WebControls.DropDownList droxwlx;
		protected System.Web.UI.WebControls.Label status;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtcsrq;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtrxrq;
		/// <summary>
		/// In Page_Load this holds the whole xsfl query value, but in droyx_SelectedIndexChanged it
		/// holds only its first character.
		/// </summary>
		protected string xsfl;
		protected System.Web.UI.WebControls.DataGrid dgData;
		/// <summary>
		/// Assigned only in droyx_SelectedIndexChanged, and only when xsfl is "1", "2" or "3".
		/// </summary>
		protected string sql_zy;

		#region Web 窗体设计器生成的代码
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
			this.droyx.SelectedIndexChanged += new System.EventHandler(this.droyx_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!this.IsPostBack)
			{
				PageCtrl.EnterCtrl(this,ts.IsNull(Request.QueryString["Action"],"").ToString());
				// Must run first: the blocks below rebind lists that BindDrop has already filled,
				// and every SetDrpValue call picks from whatever items are loaded at that moment.
				BindDrop();
				xsfl=ts.IsNull(Request.QueryString["xsfl"],"").ToString();
				// The xsfl != "" test guards Substring(0,1), which throws on an empty string. For
				// example, xsfl "3A" filters dm_xslb rows to left(xsfl,1)='3'.
				if(xsfl!=""&&ts.IsNull(xsfl.Substring(0,1),"").ToString()!="")
				{
					droxslb.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select * from dm_xslb where left(xsfl,1)='"+xsfl.Substring(0,1).Replace("'","''")+"'");
					droxslb.DataTextField="xslb";
					droxslb.DataValueField="xslbm";
					droxslb.DataBind();	

					// DataBind clears the list before adding rows, so the "--请选择--" item BindDrop
					// put into droxwlx is gone after this line.
					droxwlx.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select xwlxm,xwlx from dm_xwlx ").Tables[0].DefaultView;
					droxwlx.DataTextField="xwlx";
					droxwlx.DataValueField="xwlxm";
					droxwlx.DataBind();	
				}
				if(ts.IsNull(Request.QueryString["xh"],"").ToString()!="")
				{
					xjDetails xjs=new Student2().GetDetails(ts.IsNull(Request.QueryString["xh"],"").ToString());
					// Substring(0,1) needs a non-empty xsfl on the fetched record.
					if(ts.IsNull(xjs.xsfl.Substring(0,1),"").ToString()!="")
					{
						droxslb.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select * from dm_xslb where left(xsfl,1)='"+xjs.xsfl.Substring(0,1)+"'");
						droxslb.DataTextField="xslb";
						droxslb.DataValueField="xslbm";
						droxslb.DataBind();

						droxwlx.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select xwlxm,xwlx from dm_xwlx ").Tables[0].DefaultView;
						droxwlx.DataTextField="xwlx";
						droxwlx.DataValueField="xwlxm";
						droxwlx.DataBind();	

						// Clears every Selected flag so that only the item SetDrpValue picks stays
						// selected, because a DropDownList with two selected items throws when it
						// renders.
						for(int i=0;i<droyx.Items.Count;i++)
						{
							if(droyx.Items[i].Selected) droyx.Items[i].Selected=false;
						}
						PageCtrl.SetDrpValue(droyx,xjs.yxsh);
						// A first character of "1" or "3" lists entries from py_zy linked in
						// py_xs_zy with xslb='0'. "2" lists entries from xk_sbxwzy linked with
						// xslb='1'. Any other value keeps the full v_zy list from BindDrop. Every
						// query uses the droyx value selected just above.
						if(xjs.xsfl.Substring(0,1)=="1"||xjs.xsfl.Substring(0,1)=="3")
						{
							drozy.Items.Clear();
							drozy.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select zydm,mc zymc from py_zy where zydm in(select zydm from py_xs_zy where xsbh='"+droyx.SelectedValue.Replace("'","''")+"' and xslb='0')").Tables[0].DefaultView;
							drozy.DataTextField="zymc";
							drozy.DataValueField="zydm";
							drozy.DataBind();	
							drozy.Items.Insert(0,new ListItem("--请选择--",""));
						}
						else if(xjs.xsfl.Substring(0,1)=="2")
						{
							drozy.Items.Clear();
							drozy.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select xwzydm zydm,xwzymc zymc from xk_sbxwzy where xwzydm in (select zydm from py_xs_zy where xsbh='"+droyx.SelectedValue.Replace("'","''")+"' and xslb='1')").Tables[0].DefaultView;
							drozy.DataTextField="zymc";
							drozy.DataValueField="zydm";
							drozy.DataBind();	
							drozy.Items.Insert(0,new ListItem("--请选择--",""));				
						}
					}

					// Values are set only after the lists are narrowed, so each SetDrpValue
					// searches the narrowed lists. txtxh is locked because the record is keyed by
					// xh.
					txtxh.Text=xjs.xh;
					txtxh.ReadOnly=true;
					txtxm.Text=xjs.xm;
					status.Text=xjs.status;
					PageCtrl.SetDrpValue(drozy,xjs.zydm);
					txtygzdw.Text=xjs.ygzdw;
					PageCtrl.SetDrpValue(drods,xjs.dsbh);
					PageCtrl.SetDrpValue(droxslb,xjs.xslb);
					PageCtrl.SetDrpValue(droxb,xjs.xb);
					PageCtrl.SetDrpValue(drpmz,xjs.mzm);
					PageCtrl.SetDrpValue(drpzzmm,xjs.zzmmm);
					txtsfzh.Text=xjs.sfzh;
					txtjg.Text=xjs.jg;
					txtyjfx.Text=xjs.yjfx;
					PageCtrl.SetDrpValue(droxwlx,xjs.xwlx);
					PageCtrl.SetDrpValue(dropylb,xjs.pylbm);
					PageCtrl.SetDrpValue(drphyzk,xjs.hyzkm);
					PageCtrl.SetDrpValue(drpgb,xjs.gbm);
					txtcsrq.Text=xjs.csrq;
					txtrxrq.Text=xjs.rxrq;
					// The photo is looked up on disk as ../studentphoto/{xh}.jpg, for example
					// ../studentphoto/A01.jpg for xh "A01". If no file exists, imgPhoto keeps the
					// URL set in its markup.
					if(System.IO.File.Exists(Server.MapPath("../studentphoto/"+xjs.xh+".jpg"))) imgPhoto.ImageUrl="../studentphoto/"+xjs.xh+".jpg";
				
					// The grid is bound only on this path, so it stays empty when xh is absent.
					BindGrid();
				}
			}
		}

		/// <summary>
		/// Reads xh from the query string again and doubles any quote in it. zcrq is formatted with
		/// style 120 and cut to 10 characters, giving yyyy-mm-dd. termName comes from a subquery on
		/// termcode. zclx '1' and '2' become the two labels, and any other value yields NULL
		/// because the CASE has no ELSE.
		/// </summary>
		private void BindGrid()
		{
			string sql="select convert(varchar(10),zcrq,120) zcrq,zcxq,termName=(select termName from py_tabterm where termcode=xj_xszcxx.termcode),";
			sql+="case when zclx='1' then '正常注册' when zclx='2' then '院系注册' end zclx from xj_xszcxx where xh='"+ts.IsNull(Request.QueryString["xh"],"").ToString().Replace("'","''")+"'";
			sql+="order by zcxq ";
			dgData.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,sql);
			dgData.DataBind();
		}

		/// <summary>
		/// Each list is bound from its own table. droyx, drozy, drpzzmm, drods and drpgb get a
		/// placeholder with value "" at index 0. dropylb and droxwlx get one built from text alone,
		/// so its value is the text itself. drpmz, droxslb and drphyzk get no placeholder.
		/// </summary>
		private void BindDrop()
		{
			droyx.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select * from py_xs");
			droyx.DataTextField="xsmc";
			droyx.DataValueField="xsbh";
			droyx.DataBind();
			droyx.Items.Insert(0,new ListItem("--请选择--",""));

			drozy.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select * from v_zy");
			drozy.DataTextField="zymc";
			drozy.DataValueField="zydm";
			drozy.DataBind();	
			drozy.Items.Insert(0,new ListItem("--请选择--",""));


			drpzzmm.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select * from dm_zzmm order by zzmmm").Tables[0].DefaultView;
			drpzzmm.DataTextField="zzmm";
			drpzzmm.DataValueField="zzmmm";
			drpzzmm.DataBind();	
			drpzzmm.Items.Insert(0,new ListItem("--请选择--",""));
			
			
			drods.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select * from xk_dsxx order by dsxm");
			drods.DataTextField="dsxm";
			drods.DataValueField="dsbh";
			drods.DataBind();
			drods.Items.Insert(0,new ListItem("--请选择--",""));

			drpmz.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select * from dm_mz order by mzm").Tables[0].DefaultView;
			drpmz.DataTextField="mz";
			drpmz.DataValueField="mzm";
			drpmz.DataBind();	

			droxslb.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select * from dm_xslb");
			droxslb.DataTextField="xslb";
			droxslb.DataValueField="xslbm";
			droxslb.DataBind();	

			drpgb.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select * from dm_gb order by gb").Tables[0].DefaultView;
			drpgb.DataTextField="gb";
			drpgb.DataValueField="gbm";
			drpgb.DataBind();
			drpgb.Items.Insert(0,new ListItem("--请选择--",""));

            drphyzk.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, "select * from dm_hyzk order by hyzkm").Tables[0].DefaultView;
            drphyzk.DataTextField = "hyzk";
            drphyzk.DataValueField = "hyzkm";
            drphyzk.DataBind();

			dropylb.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select * from dm_lqlb");
			dropylb.DataTextField="lqlb";
			dropylb.DataValueField="lqlbm";
			dropylb.DataBind();
			dropylb.Items.Insert(0,new ListItem("--请选择--"));

			droxwlx.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select * from dm_xwlx").Tables[0].DefaultView;
			droxwlx.DataTextField="xwlx";
			droxwlx.DataValueField="xwlxm";
			droxwlx.DataBind();
			droxwlx.Items.Insert(0,new ListItem("--请选择--"));
		}

		/// <summary>
		/// Works out xsfl from the stored record when xh is present, and otherwise from the first
		/// character of the query value. It then rebinds drozy and drods to the selected droyx
		/// value. Unlike Page_Load, it inserts no placeholder item afterwards.
		/// </summary>
		private void droyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(ts.IsNull(Request.QueryString["xh"],"").ToString()!="")
			{
				xjDetails xjs=new Student2().GetDetails(ts.IsNull(Request.QueryString["xh"],"").ToString());
				// Substring(0,1) needs the record's xsfl to be non-empty.
				xsfl=xjs.xsfl.Substring(0,1);
			}
			else
			{
				xsfl = ts.IsNull(Request.QueryString["xsfl"],"").ToString();
				// The empty check keeps Substring from throwing when the query value is missing.
				if(xsfl!="") xsfl = xsfl.Substring(0,1);
			}
			if(xsfl=="1"||xsfl=="3")
				sql_zy="select zydm,mc zymc from py_zy where zydm in(select zydm from py_xs_zy where xsbh='"+droyx.SelectedValue.Replace("'","''")+"' and xslb='0')";
			else if(xsfl=="2")
				sql_zy="select xwzydm zydm,xwzymc zymc from xk_sbxwzy where xwzydm in (select zydm from py_xs_zy where xsbh='"+droyx.SelectedValue.Replace("'","''")+"' and xslb='1')";

            drozy.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, sql_zy);
			drozy.DataTextField="zymc";
			drozy.DataValueField="zydm";
			drozy.DataBind();	
			
			// When the placeholder is selected, the value is "", so only rows with yxsh='' are
			// listed.
			drods.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select dsbh,dsxm from xk_dsxx where yxsh='"+droyx.SelectedValue.Replace("'","''")+"' order by dsxm");
			drods.DataTextField="dsxm";
			drods.DataValueField="dsbh";
			drods.DataBind();
		}
	}
}
