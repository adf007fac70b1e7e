/*
 * Edits one student record. On first load it fills each drop-down from a lookup table. When a
 * studentid query value is present, it loads that record through Student2.GetDetails, copies its
 * fields into the controls, and narrows the category, degree-type and major lists by the first
 * character of the record's xsfl. Save reads the controls back into an xjDetails and adds a new
 * record when studentid is absent, or updates the existing one otherwise. Both save buttons then
 * run the same xw_fwhxx update. Exit and the two status buttons redirect to returnPage when
 * IsLocalUrl accepts it, and otherwise close the window by script.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using LogicLayer;
using Nsoft.Common;

namespace Gmis.Student
{
	/// <summary>
	/// studentinfo 的摘要说明。
	/// </summary>
	public class student_info1 : PageBase
	{
		#region PageCtrl
		protected System.Web.UI.WebControls.TextBox txtxh;
		protected System.Web.UI.WebControls.TextBox txtxm;
		protected System.Web.UI.WebControls.TextBox txtsfzh;
		protected System.Web.UI.WebControls.TextBox txtjg;
		protected System.Web.UI.WebControls.ImageButton cmdExit;
		protected System.Web.UI.WebControls.Image imgPhoto;
		protected System.Web.UI.WebControls.LinkButton LinkButton1;
		protected System.Web.UI.HtmlControls.HtmlInputFile file1;
		protected System.Web.UI.WebControls.ImageButton Imagebutton1;
		protected System.Web.UI.WebControls.ImageButton cmdSaveExi;
		protected System.Web.UI.WebControls.DropDownList drpzzmm;
		protected System.Web.UI.WebControls.DropDownList drpmz;
		protected System.Web.UI.WebControls.DropDownList drphyzk;
		protected System.Web.UI.WebControls.DropDownList drpgb;
		protected System.Web.UI.WebControls.ValidationSummary valSum;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.TextBox txtBZ;
		protected System.Web.UI.WebControls.DropDownList droyx;
		protected System.Web.UI.WebControls.DropDownList drozy;
		protected System.Web.UI.WebControls.DropDownList dropylb;
		protected System.Web.UI.WebControls.DropDownList droxwlx;
		protected System.Web.UI.WebControls.DropDownList droxb;
		protected student_infotab student_infotab1;
		/// <summary>
		/// Major query chosen by droyx_SelectedIndexChanged from the first character of xsfl; it
		/// stays null when that character is none of 1, 2 or 3, and then the major list is not
		/// rebound.
		/// </summary>
		protected string sql_zy;
		/// <summary>
		/// Plain instance field, so it is not kept across postbacks; each handler that needs it
		/// reads it again from the query string or from the stored record.
		/// </summary>
		protected string xsfl;
		/// <summary>
		/// Set by Save on a duplicate student number or an unparsable birth date; both save buttons
		/// check it afterwards and then skip the xw_fwhxx update and the navigation.
		/// </summary>
		private bool saveRejected;
		protected System.Web.UI.WebControls.Label status;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator2;
		protected System.Web.UI.WebControls.Label lblygzdw;
		protected System.Web.UI.WebControls.DropDownList droxzqh;
		protected System.Web.UI.WebControls.DropDownList droxslb;
		protected System.Web.UI.WebControls.TextBox txtygzdw;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtcsrq;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtrdrq;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtrxrq;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator6;
		protected System.Web.UI.WebControls.TextBox txtygzdwdz;
		protected System.Web.UI.WebControls.TextBox txtnj;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator4;
		protected System.Web.UI.WebControls.LinkButton Lbzcd1;
		protected System.Web.UI.WebControls.LinkButton LBzzx1;
		protected System.Web.UI.WebControls.ImageButton LBzzx;
		protected System.Web.UI.WebControls.ImageButton Lbzcd;
		protected System.Web.UI.WebControls.DropDownList drpzjlx;
		protected System.Web.UI.WebControls.DropDownList drods;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator5;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator3;
		protected System.Web.UI.WebControls.TextBox txtyjfx;
		protected System.Web.UI.WebControls.TextBox txtdsxm;
		protected System.Web.UI.WebControls.TextBox txtdsbh;
		protected System.Web.UI.HtmlControls.HtmlTableRow xkml;
		protected System.Web.UI.WebControls.TextBox lblml;
		protected System.Web.UI.WebControls.TextBox lblyjxk;
		protected static string xsbh;
		#endregion


		private void Page_Load(object sender, System.EventArgs e)
		{
            // Runs on every request, postbacks included, so the tab highlight is kept.
            student_infotab1.SetHotTab(1);
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
			{
				// A missing Action query value is passed as an empty string.
				PageCtrl.EnterCtrl(this,ts.IsNull(Request.QueryString["Action"],"").ToString());
				//绑定下拉列表
				BindDrop();
				// Hidden on first load, but Save still copies its Text into rdrq.
				this.txtrdrq.Visible=false;			
				xsfl=ts.IsNull(Request.QueryString["xsfl"],"").ToString();
				// The && stops evaluation on an empty xsfl before Substring(0,1) is reached; only
				// the first character takes part in the filter, e.g. "2x" filters on '2'.
				if (xsfl!="" &&(ts.IsNull(xsfl.Substring(0,1),"").ToString())!="")
				{
					//学生类别
					this.droxslb.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from dm_xslb where left(xsfl,1)='"+xsfl.Substring(0,1).Replace("'","''")+"'");
					// Replaces the full list that BindDrop bound.
					this.droxslb.DataTextField="xslb";
					this.droxslb.DataValueField="xslbm";
					this.droxslb.DataBind();
				
					// Rebound without the "--未选择--" placeholder that BindDrop inserts, so the
					// first real degree type becomes the default selection.
					this.droxwlx.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select xwlxm,xwlx from dm_xwlx ").Tables[0].DefaultView;
					this.droxwlx.DataTextField="xwlx";
					this.droxwlx.DataValueField="xwlxm";
					this.droxwlx.DataBind();
				}
				// A studentid value switches the page to editing; the stored record fills the form
				// and the number field is locked.
				if(ts.IsNull(Request.QueryString["studentid"],"").ToString()!="")
				{
					//显示详细内容
					LogicLayer.xjDetails xjlist=new LogicLayer.Student2().GetDetails(ts.IsNull(Request.QueryString["studentid"],"").ToString());


					// Expects the stored xsfl to have at least one character; here the record's
					// own xsfl, not the query value, drives the narrowing.
					if((ts.IsNull(xjlist.xsfl.Substring(0,1),"")).ToString()!="")
					{
						this.droxslb.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from dm_xslb where left(xsfl,1)='"+xjlist.xsfl.Substring(0,1)+"'");
						this.droxslb.DataTextField="xslb";
						this.droxslb.DataValueField="xslbm";
						this.droxslb.DataBind();

						this.droxwlx.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select xwlxm,xwlx from dm_xwlx ").Tables[0].DefaultView;
						this.droxwlx.DataTextField="xwlx";
						this.droxwlx.DataValueField="xwlxm";
						this.droxwlx.DataBind();

						// Clearing every selection first lets SetDrpValue leave exactly one item
						// selected; a DropDownList throws when more than one item is marked
						// selected.
						for(int i=0; i<droyx.Items.Count; i++)
						{
							if(droyx.Items[i].Selected)
								droyx.Items[i].Selected=false;
						}
						PageCtrl.SetDrpValue(droyx,xjlist.yxsh);
							
						// Both branches filter majors by the faculty selected just above, so droyx
						// must be set first. For '1' or '3' the majors come from py_zy with xslb
						// '0', for '2' from xk_sbxwzy with xslb '1', and any other first character
						// keeps the full v_zy list from BindDrop.
						if(xjlist.xsfl.Substring(0,1)=="1" ||xjlist.xsfl.Substring(0,1)=="3" )
						{
							drozy.Items.Clear();
							drozy.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select zydm,zydm+' '+mc zymc from py_zy where zydm in(select zydm from py_xs_zy where xsbh='"+droyx.SelectedValue+"' and xslb='0')").Tables[0].DefaultView;
						
							drozy.DataTextField="zymc";
							drozy.DataValueField="zydm";
							drozy.DataBind();

							// DataBind replaces the items, so the empty placeholder is inserted
							// again at index 0.
							this.drozy.Items.Insert(0,new ListItem("--未选择--",""));
						}
						else if (xjlist.xsfl.Substring(0,1)=="2")
						{
							this.drozy.Items.Clear();
							drozy.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select xwzydm zydm,xwzydm+' '+xwzymc zymc from xk_sbxwzy where xwzydm in (select zydm from py_xs_zy where xsbh='"+droyx.SelectedValue+"' and xslb='1')").Tables[0].DefaultView;
							drozy.DataTextField="zymc";
							drozy.DataValueField="zydm";
							drozy.DataBind();
							this.drozy.Items.Insert(0,new ListItem("--未选择--",""));

						}
					}
					// The number is locked while editing because it is the key that the status
					// buttons and the photo file name use.
					txtxh.Text = xjlist.xh;
					txtxh.ReadOnly=true;
				    txtnj.Text = xjlist.nj;
				    txtxm.Text = xjlist.xm;
					// Kept in a label so that Save can write the stored status back unchanged
					// during an edit.
					status.Text = xjlist.status;
					//对下拉列表赋值
					PageCtrl.SetDrpValue(drozy,xjlist.zydm);
					// The row is shown only when the first two characters of the major code match
					// an mldm in xk_ml; Substring(0,2) needs a code of at least two characters.
					if(drozy.SelectedValue!="")
						if(PageCtrl.ExecuteScalar("select count(*) from xk_ml where mldm='"+drozy.SelectedValue.Substring(0,2)+"'").ToString()=="0")
							xkml.Visible=false;
						else
						{
							xkml.Visible=true;
							// The labels come from the major's jwzydm in py_zy: its first 2
							// characters pick the xk_ml row and its first 4 pick the xk_yjxk row.
							lblml.Text = PageCtrl.ExecuteScalar("select mldm+'  '+mlmc mlmc from xk_ml where mldm in ( select left(jwzydm,2) from py_zy where zydm='"+drozy.SelectedValue +"' )");
							lblyjxk.Text = PageCtrl.ExecuteScalar("select xkdm+'  '+xkmc yjxkmc from xk_yjxk where xkdm in ( select left(jwzydm,4) from py_zy where zydm='"+drozy.SelectedValue +"' ) ");

						}

					PageCtrl.SetDrpValue(droxzqh,xjlist.xzqh);
					txtygzdw.Text = xjlist.ygzdw;
					txtygzdwdz.Text = xjlist.dwdz;
					txtdsbh.Text = xjlist.dsbh;
					// Appending "" turns a null dsbh into an empty string; when no xk_dsxx row
					// matches, IsNull gives an empty name.
					txtdsxm.Text = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select dsxm from xk_dsxx where dsbh='"+(xjlist.dsbh+"").Replace("'","''")+"' "),"").ToString();
					// Set after droxslb was narrowed above, so the stored value must be among the
					// filtered categories to be selected.
					PageCtrl.SetDrpValue(droxslb,xjlist.xslb);
					PageCtrl.SetDrpValue(droxb,xjlist.xb);
					PageCtrl.SetDrpValue(drpmz,xjlist.mzm);
					PageCtrl.SetDrpValue(drpzzmm,xjlist.zzmmm);
					txtsfzh.Text = xjlist.sfzh;
					txtjg.Text = xjlist.jg;
					txtyjfx.Text = xjlist.yjfx;
					PageCtrl.SetDrpValue(droxwlx,xjlist.xwlx);
					PageCtrl.SetDrpValue(dropylb,xjlist.pylbm);
					PageCtrl.SetDrpValue(drphyzk,xjlist.hyzkm);
					PageCtrl.SetDrpValue(drpgb,xjlist.gbm);
					PageCtrl.SetDrpValue(drpzjlx,xjlist.zjlx);
					// The stored dates are given to the date editors as text.
					txtrdrq.Text = xjlist.rdrq;
					txtcsrq.Text = xjlist.csrq;
					txtrxrq.Text = xjlist.rxrq;
					txtBZ.Text = xjlist.bz;

					//显示照片
					if(File.Exists(Server.MapPath("../studentphoto/"+xjlist.xh+".jpg")))
						imgPhoto.ImageUrl="../studentphoto/"+xjlist.xh+".jpg";
					else if(File.Exists(Server.MapPath("../studentphoto/"+xjlist.sfzh+".jpg")))
						imgPhoto.ImageUrl="../studentphoto/"+xjlist.sfzh+".jpg";

					//按钮显示
					if(xjlist.status=="1")
						LBzzx.Visible=false;
					else
						Lbzcd.Visible =false;


				}
							
			}

		}
	    #region BindDrop绑定下拉列表
		/// <summary>
		/// Runs only on first load; the bound items then survive postbacks through view state. Most
		/// lists get "--未选择--" with an empty value at index 0, so SelectedValue is "" until the
		/// user chooses. drpmz, droxslb and drphyzk get no placeholder, so their first row is
		/// selected by default.
		/// </summary>
		private void BindDrop()
		{
			//绑定学院下拉列表
			this.droyx.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from py_xs");
			this.droyx.DataTextField="xsmc";
			this.droyx.DataValueField="xsbh";
			this.droyx.DataBind();
			this.droyx.Items.Insert(0,new ListItem("--未选择--",""));

			//绑定专业下拉列表
			this.drozy.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select zydm+' '+zymc as zymc,zydm  from v_zy");
			this.drozy.DataTextField="zymc";
			this.drozy.DataValueField="zydm";
			this.drozy.DataBind();
			this.drozy.Items.Insert(0,new ListItem("--未选择--",""));
			
			//绑定政治面貌下拉列表
			this.drpzzmm.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from dm_zzmm order by zzmmm").Tables[0].DefaultView;
			this.drpzzmm.DataTextField="zzmm";
			this.drpzzmm.DataValueField="zzmmm";
			this.drpzzmm.DataBind();
			this.drpzzmm.Items.Insert(0,new ListItem("--未选择--",""));

			//绑定导师下拉列表
			this.drods.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select dsbh+' '+dsxm as dsxm,dsbh from xk_dsxx order by dsxm");
			// Every supervisor here; droyx_SelectedIndexChanged later limits the list to the
			// chosen faculty.
			this.drods.DataTextField="dsxm";
			this.drods.DataValueField="dsbh";
			this.drods.DataBind();
			this.drods.Items.Insert(0,new ListItem("--未选择--",""));

			//绑定民族下拉列表
			this.drpmz.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from dm_mz order by mzm").Tables[0].DefaultView;
			this.drpmz.DataTextField="mz";
			this.drpmz.DataValueField="mzm";
			this.drpmz.DataBind();

			//绑定性质类别
			this.droxslb.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from dm_xslb");
			this.droxslb.DataTextField="xslb";
			this.droxslb.DataValueField="xslbm";
			this.droxslb.DataBind();

			//绑定行政区划
			this.droxzqh.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from dm_xzqh");
			this.droxzqh.DataTextField="dqmc";
			this.droxzqh.DataValueField="xzqh";
			this.droxzqh.DataBind();
			this.droxzqh.Items.Insert(0,new ListItem("--未选择--",""));

			//绑定国别下拉列表
			this.drpgb.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from dm_gb order by gb").Tables[0].DefaultView;
			this.drpgb.DataTextField="gb";
			this.drpgb.DataValueField="gbm";
			this.drpgb.DataBind();
			this.drpgb.Items.Insert(0,new ListItem("--未选择--",""));

			//绑定婚姻状况下拉列表
			this.drphyzk.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from dm_hyzk order by hyzkm").Tables[0].DefaultView;
			this.drphyzk.DataTextField="hyzk";
			this.drphyzk.DataValueField="hyzkm";
			this.drphyzk.DataBind();

			//绑定入学来源
			this.dropylb.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from dm_lqlb");
			this.dropylb.DataTextField="lqlb";
			this.dropylb.DataValueField="lqlbm";
			this.dropylb.DataBind();
			this.dropylb.Items.Insert(0,new ListItem("--未选择--",""));

			//绑定学位类型
			this.droxwlx.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from dm_xwlx").Tables[0].DefaultView;
			this.droxwlx.DataTextField="xwlx";
			this.droxwlx.DataValueField="xwlxm";
			this.droxwlx.DataBind();
			this.droxwlx.Items.Insert(0,new ListItem("--未选择--",""));

			//绑定证件类型
			this.drpzjlx.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from dm_zjlxm");
			this.drpzjlx.DataTextField="zjlx";
			this.drpzjlx.DataValueField="zjlxm";
			this.drpzjlx.DataBind();
            this.drpzjlx.Items.Insert(0, new ListItem("--未选择--", ""));
		}
		#endregion

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent must run before base.OnInit so that Page_Load and the click handlers
		/// are attached before the page raises those events.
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
			this.LinkButton1.Click += new System.EventHandler(this.LinkButton1_Click);
			this.droyx.SelectedIndexChanged += new System.EventHandler(this.droyx_SelectedIndexChanged);
			this.drozy.SelectedIndexChanged += new System.EventHandler(this.drozy_SelectedIndexChanged);
			this.droxslb.SelectedIndexChanged += new System.EventHandler(this.droxslb_SelectedIndexChanged);
			this.Lbzcd.Click += new System.Web.UI.ImageClickEventHandler(this.Lbzcd_Click);
			this.LBzzx.Click += new System.Web.UI.ImageClickEventHandler(this.LBzzx_Click);
			this.Imagebutton1.Click += new System.Web.UI.ImageClickEventHandler(this.Imagebutton1_Click);
			this.cmdSaveExi.Click += new System.Web.UI.ImageClickEventHandler(this.cmdSaveExi_Click);
			this.cmdExit.Click += new System.Web.UI.ImageClickEventHandler(this.cmdExit_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		#region 事件
		/// <summary>
		/// Redirects only when returnPage passes IsLocalUrl; Redirect with true ends the response.
		/// Otherwise the script closes the browser window.
		/// </summary>
		private void cmdExit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(Request.QueryString["returnPage"]!=null && IsLocalUrl(Request.QueryString["returnPage"]))
			{
				string backUrl=Request.QueryString["returnPage"].ToString();
				Response.Redirect(backUrl,true);
			}
			else
				Response.Write("<script language=javascript>window.close();</script>");

					}
		private void LinkButton1_Click(object sender, System.EventArgs e)
		{
			// The photo is named after the student number, so a number is needed first.
			if(this.txtxh.Text.Trim()=="")
				PageCtrl.ShowMessage(this,"必须先输入学号!");
			else
			{
				try
				{
					string photoName=this.txtxh.Text.Trim()+".jpg";
					// Rejects numbers that would change the target path, e.g. "2020/01" gives
					// "2020/01.jpg", where '/' is an invalid file-name character and GetFileName
					// would return "01.jpg".
					if(photoName.IndexOfAny(Path.GetInvalidFileNameChars())>=0 || photoName!=Path.GetFileName(photoName))
					{
						PageCtrl.ShowMessage(this,"上传失败!请注意上传文件类型!");
						return;
					}
					// Overwrites any photo already stored under that number; the upload is saved
					// as .jpg whatever its content, and any exception ends in the catch below.
					this.file1.PostedFile.SaveAs(Server.MapPath("../studentphoto/"+photoName));
					this.imgPhoto.ImageUrl="../studentphoto/"+this.txtxh.Text+".jpg";
				}
				catch
				{
					PageCtrl.ShowMessage(this,"上传失败!请注意上传文件类型!");
				}
			}
		}
		//保存并退出
		private void cmdSaveExi_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// If Save rejected the input, nothing further runs. Otherwise the update copies xwlx
			// from xj into xw_fwhxx for every row whose xh matches, not only this student, and
			// then the page leaves as on exit.
			Save();
			if(saveRejected) return;
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"update xw_fwhxx set xwlxm=b.xwlx,xwlx=(select xwlx from dm_xwlx where xwlxm=b.xwlx) from xw_fwhxx a,xj b where a.xh=b.xh");
			cmdExit_Click(sender,e);
		}

		/// <summary>
		/// 保存个人信息
		/// </summary>
		private void Save()
		{
			// Starting from the stored record when editing keeps fields the form does not show; a
			// new student starts from an empty xjDetails.
			LogicLayer.xjDetails xjlist;
			if(ts.IsNull(Request.QueryString["studentid"],"").ToString()=="")
				xjlist=new LogicLayer.xjDetails();
			else
				xjlist=new LogicLayer.Student2().GetDetails(ts.IsNull(Request.QueryString["studentid"],"").ToString());

			//学号
			xjlist.xh=this.txtxh.Text;
			xjlist.nj=this.txtnj.Text;
			xjlist.xm=this.txtxm.Text;

			//院系
			xjlist.yxsh=droyx.SelectedValue;
			//专业
			if(ts.IsNull(drozy.SelectedValue,"").ToString()!="")
			{
				// Only a chosen major is written, so an empty selection leaves the stored zydm
				// unchanged during an edit.
				xjlist.zydm=drozy.SelectedValue;
			}
			//导师
			xjlist.dsbh=this.txtdsbh.Text;
			xjlist.xzqh=this.droxzqh.SelectedValue;
			xjlist.ygzdw=this.txtygzdw.Text;
			xjlist.dwdz=this.txtygzdwdz.Text;
			xjlist.rxrq=this.txtrxrq.Text;
			xjlist.yjfx=this.txtyjfx.Text;
			xjlist.rdrq=this.txtrdrq.Text;
			xjlist.xb=droxb.SelectedValue;
			xjlist.pylbm=this.dropylb.SelectedValue;
			xjlist.xwlx=this.droxwlx.SelectedValue;
			xjlist.zzmmm=this.drpzzmm.SelectedValue;
			xjlist.mzm=this.drpmz.SelectedValue;
			xjlist.hyzkm=this.drphyzk.SelectedValue;
			xjlist.sfzh=this.txtsfzh.Text;
			xjlist.gbm=this.drpgb.SelectedValue;
			xjlist.jg=this.txtjg.Text;
			xjlist.csrq=this.txtcsrq.Text;
			xjlist.zjlx=this.drpzjlx.SelectedValue;
			// xsfl is looked up from the chosen category in dm_xslb and becomes an empty string
			// when no row matches.
			xjlist.xsfl=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xsfl from dm_xslb where xslbm = '"+droxslb.SelectedValue+"'"),"").ToString();
			xjlist.xslb=this.droxslb.SelectedValue;
			xjlist.bz=this.txtBZ.Text;

			if(ts.IsNull(Request.QueryString["studentid"],"").ToString()=="")
			{//新增
				// GetDetails on the typed number returning a non-null xh means the number is
				// taken; nothing is written and the save buttons stop.
				if(new LogicLayer.Student2().GetDetails(xjlist.xh).xh!=null)
				{
					PageCtrl.ShowMessage(this,"已存在该学号,请重新输入!");
					saveRejected=true;
				}
				else
				{
					// A new record starts with status "1", the value the 在校 button sets.
					xjlist.status="1";
					try
					{
					// The initial password is the birth date as yyyyMMdd, e.g. "1990-05-03" gives
					// "19900503"; a date that cannot be parsed rejects the save before Add is
					// called.
					xjlist.passwd = DateTime.Parse(xjlist.csrq).ToString("yyyyMMdd");
					}
					catch
					{
						PageCtrl.ShowMessage(this,"请输入正确的出生日期!");
						saveRejected=true;
						return;
					}
 					new LogicLayer.Student2().Add(xjlist);
				}

			}
			else
			{//修改
				// Writes back the status loaded into the label, so an edit does not change it.
				xjlist.status=status.Text;
				xjlist.xsfl=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xsfl from dm_xslb where xslbm = '"+droxslb.SelectedValue+"'"),"").ToString();
				new LogicLayer.Student2().Update(xjlist);
			}

		}

		/// <summary>
		/// Saves and stays on the page: it runs the same xw_fwhxx update as cmdSaveExi, and after
		/// adding a new student it reloads the page in edit mode for the new number, using the
		/// query values that commons.getUrlAppData builds.
		/// </summary>
		private void Imagebutton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Save();
			if(saveRejected) return;
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"update xw_fwhxx set xwlxm=b.xwlx,xwlx=(select xwlx from dm_xwlx where xwlxm=b.xwlx) from xw_fwhxx a,xj b where a.xh=b.xh");

			if(ts.IsNull(Request.QueryString["studentid"],"").ToString()=="")
				Response.Redirect("student_info1.aspx?studentid="+this.txtxh.Text+"&"+commons.getUrlAppData(Request,"studentid"));
		}
		//切换专业并显示相应的学科
		#endregion

		private void droyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// When editing, the stored record decides xsfl; otherwise the query value does, and
			// its length is checked before Substring is called.
			if(ts.IsNull(Request.QueryString["studentid"],"").ToString()!="")
			{
				LogicLayer.xjDetails xjlist=new LogicLayer.Student2().GetDetails(ts.IsNull(Request.QueryString["studentid"],"").ToString());
				xsfl=xjlist.xsfl.Substring(0,1);
			}
			else
				xsfl=ts.IsNull(Request.QueryString["xsfl"],"").ToString().Length>0 ? Request.QueryString["xsfl"].Substring(0,1) : "";
			// Same split as in Page_Load, but no placeholder is inserted after binding, so the
			// first major is selected and drives the label lookup below.
			if(xsfl=="1" || xsfl=="3")//学士与硕士
				sql_zy="select zydm,zydm+' '+mc zymc from py_zy where zydm in(select zydm from py_xs_zy where xsbh='"+droyx.SelectedValue+"' and xslb='0')";
			else if (xsfl=="2")//博士
				sql_zy="select xwzydm zydm,xwzydm+' '+xwzymc zymc from xk_sbxwzy where xwzydm in (select zydm from py_xs_zy where xsbh='"+droyx.SelectedValue+"' and xslb='1')";
	
			if(sql_zy!=null)
			{
				drozy.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sql_zy);
				drozy.DataTextField="zymc";
				drozy.DataValueField="zydm";
				drozy.DataBind();
			}

			// Supervisors are limited to the chosen faculty and headed by an empty placeholder.
			drods.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select dsbh,dsbh+' '+dsxm dsxm from xk_dsxx where yxsh='"+droyx.SelectedValue+"' order by dsxm");
			drods.DataTextField="dsxm";
			drods.DataValueField="dsbh";
			drods.DataBind();
			drods.Items.Insert(0,new ListItem("--未选择--",""));


			
			// Unlike Page_Load and drozy_SelectedIndexChanged, the labels here use prefixes of the
			// selected code itself, e.g. "081200" looks up mldm '08' and xkdm '0812'.
			if(drozy.SelectedValue!="")
				if(PageCtrl.ExecuteScalar("select count(*) from xk_ml where mldm='"+drozy.SelectedValue.Substring(0,2)+"'").ToString()=="0")
					xkml.Visible=false;
				else
				{
					xkml.Visible=true;
					lblml.Text = PageCtrl.ExecuteScalar("select mldm+'  '+mlmc mlmc from xk_ml where mldm='"+drozy.SelectedValue.Substring(0,2)+"'");
					lblyjxk.Text = PageCtrl.ExecuteScalar("select xkdm+'  '+xkmc yjxkmc from xk_yjxk where xkdm='"+drozy.SelectedValue.Substring(0,4) +"'");
				}
		}
		private static bool IsLocalUrl(string url)
		{
			string u=url.TrimStart();
			if(u.StartsWith("//") || u.StartsWith("/\\") || u.StartsWith("\\"))
				return false;
			int colon=u.IndexOf(':');
			int sep=u.IndexOfAny(new char[]{'/','?','#'});
			return colon<0 || (sep>=0 && sep<colon);
		}
		/// <summary>
		/// Attached in InitializeComponent, but a category change runs no server code.
		/// </summary>
		private void droxslb_SelectedIndexChanged(object sender, System.EventArgs e)
		{

		}

		private void LinkButton2_Click(object sender, System.EventArgs e)
		{

		}

		private void LBzcx_Click(object sender, System.EventArgs e)
		{

		}

		//离校
		private void Lbzcd_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Sets status '2' and deletes the student's py_kkbj_xkjg rows in one batch, doubling
			// quotes in the number; ExecuteDataset runs the batch even though no rows come back.
			SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"update xj set status='2' where xh='"+txtxh.Text.Replace("'","''") +"' Delete from py_kkbj_xkjg where xh='"+txtxh.Text.Trim().Replace("'","''")+"'");
			if(Request.QueryString["returnPage"]!=null && IsLocalUrl(Request.QueryString["returnPage"]))
			{
				string backUrl=Request.QueryString["returnPage"].ToString();
				Response.Redirect(backUrl,true);
			}
			else
				Response.Write("<script language=javascript>window.close();</script>");

		}

		//在校
		private void LBzzx_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Only sets status back to '1'; rows deleted by the 离校 button are not restored. It
			// then navigates the same way as exit.
			SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"update xj set status='1' where xh='"+txtxh.Text.Replace("'","''")+"'");
			if(Request.QueryString["returnPage"]!=null && IsLocalUrl(Request.QueryString["returnPage"]))
			{
				string backUrl=Request.QueryString["returnPage"].ToString();
				Response.Redirect(backUrl,true);
			}
			else
				Response.Write("<script language=javascript>window.close();</script>");
		}

		private void drozy_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Shows or hides the xkml row as Page_Load does, whenever the user picks a major.
			if(drozy.SelectedValue!="")
				if(PageCtrl.ExecuteScalar("select count(*) from xk_ml where mldm='"+drozy.SelectedValue.Substring(0,2)+"'").ToString()=="0")
					xkml.Visible=false;
				else
				{
					xkml.Visible=true;

					// Both labels come from the major's jwzydm prefixes, 2 and 4 characters long.
					lblml.Text = PageCtrl.ExecuteScalar("select mldm+'  '+mlmc mlmc from xk_ml where mldm in ( select left(jwzydm,2) from py_zy where zydm='"+drozy.SelectedValue+"' )");
					lblyjxk.Text = PageCtrl.ExecuteScalar("select xkdm+'  '+xkmc yjxkmc from xk_yjxk where xkdm in ( select left(jwzydm,4) from py_zy where zydm='"+drozy.SelectedValue +"' ) ");
				}
		}

    }
}
