/*
 * Shows a form for adding or editing one supervisor record, built from lookup lists and saved
 * through a record DAO. Page_Load runs on the first request only: it locks the three origin-major
 * lists if the logged-in user has a row in jsbh_dsbh, fills every list through BindDrop, and then
 * loads the record named by the id query value, if any. SaveInfo reverses the load: it copies the
 * controls into a details entity, adds or updates it, and then writes cszym2 with a separate
 * statement. The origin-major fields are shown as zydm codes but stored as jwzydm codes, so py_zy
 * is queried in both directions. The photo upload and the exit redirect each check their path or
 * URL before using it.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using Nsoft.Common;
using Infragistics.WebUI.UltraWebGrid;
namespace Gmis.Enrollment.dskyInfo
{
	/// <summary>
	/// Code-behind page whose protected fields are bound to the controls of the matching markup;
	/// the control names follow the entity property names they fill.
	/// </summary>
	public class dskyInfoBs1 : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.TextBox txtDSBH;
		protected System.Web.UI.WebControls.RequiredFieldValidator txtDSBHErr;
		protected System.Web.UI.WebControls.TextBox txtDSXM;
		protected System.Web.UI.WebControls.RequiredFieldValidator txtDSXMErr;
		protected System.Web.UI.WebControls.Image imgPhoto;
		protected System.Web.UI.WebControls.LinkButton LinkButton1;
		protected System.Web.UI.WebControls.DropDownList txtYXSH;
		protected System.Web.UI.WebControls.DropDownList txtXBM;
		protected System.Web.UI.WebControls.TextBox txtYDDH;
		protected System.Web.UI.WebControls.TextBox txtSFZ;
		protected System.Web.UI.WebControls.DropDownList txtGZZWM;
		protected System.Web.UI.WebControls.DropDownList txtJSZCM;
		protected System.Web.UI.WebControls.TextBox txtSGZNY;
		protected System.Web.UI.WebControls.TextBox txtJG;
		protected System.Web.UI.WebControls.TextBox txtDWDH;
		protected System.Web.UI.WebControls.TextBox txtZZDH;
		protected System.Web.UI.WebControls.TextBox txtEMAIL;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
		protected System.Web.UI.WebControls.DropDownList txtZZMMM;
		protected System.Web.UI.WebControls.DropDownList txtMZM;
		protected System.Web.UI.WebControls.TextBox txtCSRQ;
		protected System.Web.UI.WebControls.DropDownList txtCSZYM;
		protected System.Web.UI.WebControls.DropDownList txtCSZYM1;
		protected System.Web.UI.WebControls.TextBox txtHXLYX;
		protected System.Web.UI.WebControls.TextBox txtHXLSJ;
		protected System.Web.UI.WebControls.DropDownList txtSXZY;
		protected System.Web.UI.WebControls.DropDownList txtXWM;
		protected System.Web.UI.WebControls.TextBox txtHXWYX;
		protected System.Web.UI.WebControls.TextBox txtHXWSJ;
		protected System.Web.UI.WebControls.DropDownList txtDSLBM;
		protected System.Web.UI.WebControls.TextBox txtPZBDNY;
		protected System.Web.UI.WebControls.TextBox txtPZSDNY;
		protected System.Web.UI.WebControls.TextBox txtZDSSQSNY;
		protected System.Web.UI.WebControls.TextBox txtZDBSQSNY;
		protected System.Web.UI.WebControls.CheckBox txtSFCY;
		protected System.Web.UI.WebControls.DropDownList txtSFYS;
		protected System.Web.UI.WebControls.TextBox txtBZ;
		protected System.Web.UI.WebControls.ImageButton Imagebutton1;
		protected System.Web.UI.WebControls.ImageButton cmdSaveExi;
		protected System.Web.UI.WebControls.ImageButton cmdExit;
		protected System.Web.UI.WebControls.ValidationSummary valSum;
		protected System.Web.UI.WebControls.DropDownList drpyjxk;
		protected System.Web.UI.WebControls.DropDownList drpzzxx;
		protected System.Web.UI.HtmlControls.HtmlInputFile file1;
		protected HTMLEditor txtnr;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.DropDownList txtWHCDM;
		protected System.Web.UI.WebControls.DropDownList txtCSZYM2;
		protected System.Web.UI.WebControls.TextBox txtxsjz;
		protected System.Web.UI.WebControls.TextBox txtyjfx;
    
		/// <summary>
		/// Shared by BindDrop, Page_Load and SaveInfo for the lookup lists, the detail load and the
		/// add or update.
		/// </summary>
		private LogicLayer.RecordDao _xkdsxx = new LogicLayer.RecordDao();

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				// ExecuteScalar returns the dsbh of the first jsbh_dsbh row for the session user
				// id; no row and no session value both fall back to the empty default passed to
				// ts.IsNull.
				string jsbh=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select dsbh from jsbh_dsbh where jsbh=@jsbh",new SqlParameter("@jsbh",ts.IsNull(Session["Gmis_LoginUserId"],"").ToString()) ),"").ToString();
				// A matching row means the current user is tied to a supervisor number, and the
				// three origin-major lists are then shown read-only.
				if(jsbh!="")
				{
					txtCSZYM.Enabled=false;
					txtCSZYM1.Enabled =false;
                    txtCSZYM2.Enabled = false;
				}else
				{
					txtCSZYM.Enabled=true;
					txtCSZYM1.Enabled=true;
					txtCSZYM2.Enabled=true;
				}
				PageCtrl.EnterCtrl(this,ts.IsNull(Request.QueryString["Action"],"").ToString());
				// BindDrop must run before the selection loops below, because they can only select
				// items that already exist; because all of this runs only on the first request,
				// postbacks keep the items restored from page state.
				BindDrop();
				// A non-empty id means edit mode; without it the page stays empty for a new
				// record.
				if(ts.IsNull(Request.QueryString["id"],"").ToString()!="")
				{
					LogicLayer.XK_DSXXDetails  xkdsxxDetails=_xkdsxx.GetDetailsk(ts.IsNull(Request.QueryString["id"],"").ToString());
					txtDSBH.Text=xkdsxxDetails.DSBH;
					// The supervisor number identifies the row for the update and for the cszym2
					// statement in SaveInfo, so it is locked while editing.
					txtDSBH.ReadOnly=true;
					txtDSXM.Text=xkdsxxDetails.DSXM;
					// Each loop selects the item whose value equals the stored code; if none
					// matches, nothing is selected and the list shows its first item, the
					// placeholder where BindDrop inserted one.
					for (int i = 0;i<txtYXSH.Items.Count;i++)
					{
						if(txtYXSH.Items[i].Value==xkdsxxDetails.YXSH )             
						{
							txtYXSH.Items[i].Selected=true;
						}
					}
					for (int i = 0;i<txtXBM.Items.Count;i++)
					{
						if(txtXBM.Items[i].Value==xkdsxxDetails.XBM)
						{
							txtXBM.Items[i].Selected=true;
						}
					}
                  
					txtSFZ.Text=xkdsxxDetails.SFZ;
					txtYDDH.Text=xkdsxxDetails.YDDH;
					for (int i = 0;i<txtJSZCM.Items.Count;i++)
					{
						if(txtJSZCM.Items[i].Value==xkdsxxDetails.JSZCM)
						{
							txtJSZCM.Items[i].Selected=true;
						}
					}
					for (int i = 0;i<txtGZZWM.Items.Count;i++)
					{
						if(txtGZZWM.Items[i].Value==xkdsxxDetails.GZZWM)
						{
							txtGZZWM.Items[i].Selected=true;
						}
					}
                 
					txtJG.Text=xkdsxxDetails.JG;
					for (int i = 0;i<txtZZMMM.Items.Count;i++)
					{
						if(txtZZMMM.Items[i].Value==xkdsxxDetails.ZZMMM)
						{
							txtZZMMM.Items[i].Selected=true;
						}
					}
					for (int i = 0;i<txtMZM.Items.Count;i++)
					{
						if(txtMZM.Items[i].Value==xkdsxxDetails.MZM)
						{
							txtMZM.Items[i].Selected=true;
						}
					}
					txtCSRQ.Text=xkdsxxDetails.CSRQ;
					// The entity holds the jwzydm form of the major, while the list values are
					// zydm codes, so the code is mapped through py_zy before matching; for
					// example, a stored jwzydm maps to the zydm row whose jwzydm column equals it,
					// and no row gives an empty string, which selects the placeholder.
					string cszym=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select zydm from py_zy where jwzydm=@jwzydm",new SqlParameter("@jwzydm",xkdsxxDetails.CSZYM ?? "")),"").ToString();
					for (int i = 0;i<txtCSZYM.Items.Count;i++)
					{
						if(txtCSZYM.Items[i].Value==cszym)
						{
							txtCSZYM.Items[i].Selected=true;
						}
        
					}
					string cszym1=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select zydm from py_zy where jwzydm=@jwzydm",new SqlParameter("@jwzydm",xkdsxxDetails.CSZYM1 ?? "")),"").ToString();
					for (int i = 0;i<txtCSZYM1.Items.Count;i++)
					{
						if(txtCSZYM1.Items[i].Value==cszym1)
						{
							txtCSZYM1.Items[i].Selected=true;
						}
					}
					// cszym2 is not read from the details entity: the subquery reads it straight
					// from xk_dsxx by supervisor number, and the scalar takes the zydm of the
					// first matching py_zy row.
					string cszym2=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select zydm from py_zy where jwzydm in (select cszym2 from xk_dsxx where dsbh=@dsbh )",new SqlParameter("@dsbh",xkdsxxDetails.DSBH ?? "")),"").ToString();
					for (int i = 0;i<txtCSZYM2.Items.Count;i++)
					{
						if(txtCSZYM2.Items[i].Value==cszym2)
						{
							txtCSZYM2.Items[i].Selected=true;
						}
					}
					txtDWDH.Text=xkdsxxDetails.DWDH;
					txtZZDH.Text=xkdsxxDetails.ZZDH;
					txtEMAIL.Text=xkdsxxDetails.EMAIL;

					for (int i = 0;i<txtWHCDM.Items.Count;i++)
					{
						if(txtWHCDM.Items[i].Value==xkdsxxDetails.WHCDM)
						{
							txtWHCDM.Items[i].Selected=true;
						}
					}
					
					for (int i = 0;i<txtXWM.Items.Count;i++)
					{
						if(txtXWM.Items[i].Value==xkdsxxDetails.XWM)
						{
							txtXWM.Items[i].Selected=true;
						}
					}

					txtHXWYX.Text=xkdsxxDetails.HXWYX;
					txtHXWSJ.Text=xkdsxxDetails.HXWSJ;
					txtHXLYX.Text=xkdsxxDetails.HXLYX;
					txtHXLSJ.Text=xkdsxxDetails.HXLSJ;
					for (int i = 0;i<txtSXZY.Items.Count;i++)
					{
						if(txtSXZY.Items[i].Value==xkdsxxDetails.SXZY)
						{
							txtSXZY.Items[i].Selected=true;
						}
					}
					txtSGZNY.Text=xkdsxxDetails.SGZNY;
             
					for (int i = 0;i<txtDSLBM.Items.Count;i++)
					{
						if(txtDSLBM.Items[i].Value==xkdsxxDetails.DSLBM)
						{
							txtDSLBM.Items[i].Selected=true;
						}
					}

                    txtPZSDNY.Text = xkdsxxDetails.PZSDNY;
					txtPZBDNY.Text=xkdsxxDetails.PZBDNY;
					txtZDSSQSNY.Text=xkdsxxDetails.ZDSSQSNY;
					txtZDBSQSNY.Text=xkdsxxDetails.ZDBSQSNY;

					for (int i = 0;i<drpzzxx.Items.Count;i++)
					{
						if(drpzzxx.Items[i].Value==xkdsxxDetails.ZGXX)
						{
							drpzzxx.Items[i].Selected=true;
						}
					}

					for (int i = 0;i<txtSFYS.Items.Count;i++)
					{
						if(txtSFYS.Items[i].Value==xkdsxxDetails.SFYS)
						{
							txtSFYS.Items[i].Selected=true;
						}
					}

					// Only the stored text "1" checks the box; any other value, null included,
					// leaves it unchecked, matching the "1"/"0" that SaveInfo writes.
					if(xkdsxxDetails.SFCY=="1")
						txtSFCY.Checked=true;
					else
						txtSFCY.Checked=false;

					for (int i = 0;i<drpyjxk.Items.Count;i++)
					{
						if(drpyjxk.Items[i].Value==xkdsxxDetails.YJXKDM)
						{
							drpyjxk.Items[i].Selected=true;
						}
					}

					txtBZ.Text=xkdsxxDetails.BZ;
					txtnr.Text=xkdsxxDetails.dsjl;
					this.txtxsjz.Text=xkdsxxDetails.xsjz;
					txtyjfx.Text=xkdsxxDetails.yjfx;

					// The photo is looked up by supervisor number as dsphoto/<DSBH>.jpg, the same
					// name the upload handler writes; if there is no file, the image keeps its
					// markup default.
					if(System.IO.File.Exists(Server.MapPath("../../dsphoto/"+xkdsxxDetails.DSBH+".jpg")))
						imgPhoto.ImageUrl="../../dsphoto/"+xkdsxxDetails.DSBH+".jpg";

				}
				else
				{
					//新增状态下为"DSBH"赋值
					txtDSBH.CssClass="";
					// In add mode the number and name boxes become editable, and clearing CssClass
					// drops the styling set in the markup.
					txtDSBH.ReadOnly=false;

					txtDSXM.CssClass="";
					txtDSXM.ReadOnly=false;
				}
			}

		}
		/// <summary>
		/// Binds every lookup list. Most use lb as text and lbm as value, and most get an
		/// empty-valued placeholder at index 0. XBM, MZM, ZZMMM and SFYS get no placeholder, so on
		/// a new record their first data row is preselected.
		/// </summary>
		private void BindDrop()
		{
			//性别
			System.Data.DataView dv1 =_xkdsxx.GetXbList().Tables[0].DefaultView;
			txtXBM.DataSource=dv1;
			txtXBM.DataTextField="lb";
			txtXBM.DataValueField="lbm";
			txtXBM.DataBind();

			//所在院系
			System.Data.DataView dv2 =_xkdsxx.GetSzyList().Tables[0].DefaultView;
			txtYXSH.DataSource=dv2;
			txtYXSH.DataTextField="lb";
			txtYXSH.DataValueField="lbm";
			txtYXSH.DataBind();
			txtYXSH.Items.Insert(0,new ListItem("--请选择--",""));
			//职称
			System.Data.DataView dv4 =_xkdsxx.GetZcList().Tables[0].DefaultView;
			txtJSZCM.DataSource=dv4;
			txtJSZCM.DataTextField="lb";
			txtJSZCM.DataValueField="lbm";
			txtJSZCM.DataBind();
			txtJSZCM.Items.Insert(0,new ListItem("--请选择--",""));
			//职务
			System.Data.DataView dv5 =_xkdsxx.GetZwList().Tables[0].DefaultView;
			txtGZZWM.DataSource=dv5;
			txtGZZWM.DataTextField="lb";
			txtGZZWM.DataValueField="lbm";
			txtGZZWM.DataBind();
			txtGZZWM.Items.Insert(0,new ListItem("--请选择--",""));

			//民族
			System.Data.DataView dv6 =_xkdsxx.GetMzList().Tables[0].DefaultView;
			txtMZM.DataSource=dv6;
			txtMZM.DataTextField="lb";
			txtMZM.DataValueField="lbm";
			txtMZM.DataBind();
			//政治面貌
			System.Data.DataView dv7 =_xkdsxx.GetZzmmList().Tables[0].DefaultView;
			txtZZMMM.DataSource=dv7;
			txtZZMMM.DataTextField="lb";
			txtZZMMM.DataValueField="lbm";
			txtZZMMM.DataBind();

			//出身专业
			System.Data.DataView dv8 =_xkdsxx.GetCszyList().Tables[0].DefaultView;
			txtCSZYM.DataSource=dv8;
			txtCSZYM.DataTextField="lb";
			txtCSZYM.DataValueField="lbm";
			txtCSZYM.DataBind();
			txtCSZYM.Items.Insert(0,new ListItem("--请选择--",""));
			//出身专业1
			System.Data.DataView dv9 =_xkdsxx.GetCszyList().Tables[0].DefaultView;
			txtCSZYM1.DataSource=dv9;
			txtCSZYM1.DataTextField="lb";
			txtCSZYM1.DataValueField="lbm";
			txtCSZYM1.DataBind();
			txtCSZYM1.Items.Insert(0,new ListItem("--请选择--",""));
			
			//出身专业2
			System.Data.DataView dv15 =_xkdsxx.GetCszyList().Tables[0].DefaultView;
		    txtCSZYM2.DataSource=dv15;
			txtCSZYM2.DataTextField="lb";
			txtCSZYM2.DataValueField="lbm";
			txtCSZYM2.DataBind();
            txtCSZYM2.Items.Insert(0,new ListItem("--请选择--",""));
			//文化程度
			System.Data.DataView dv10 =_xkdsxx.GetXlList().Tables[0].DefaultView;
			txtWHCDM.DataSource=dv10;
			txtWHCDM.DataTextField="lb";
			txtWHCDM.DataValueField="lbm";
			txtWHCDM.DataBind();
			txtWHCDM.Items.Insert(0,new ListItem("--请选择--",""));
			//学位
			System.Data.DataView dv11 =_xkdsxx.GetXwList().Tables[0].DefaultView;
			txtXWM.DataSource=dv11;
			txtXWM.DataTextField="lb";
			txtXWM.DataValueField="lbm";
			txtXWM.DataBind();
			txtXWM.Items.Insert(0,new ListItem("--请选择--",""));
			//所学专业
			System.Data.DataView dv12 =_xkdsxx.GetzyList().Tables[0].DefaultView;
			txtSXZY.DataSource=dv12;
			// Text and value are both jwzymc, so SXZY is stored and matched by the major's name,
			// not by a code.
			txtSXZY.DataTextField="jwzymc";
			txtSXZY.DataValueField="jwzymc";
			txtSXZY.DataBind();
			txtSXZY.Items.Insert(0,new ListItem("--请选择--",""));
			//导师类别
			System.Data.DataView dv13 =_xkdsxx.GetDslbList().Tables[0].DefaultView;
			txtDSLBM.DataSource=dv13;
			txtDSLBM.DataTextField="dslb";
			txtDSLBM.DataValueField="dslbm";
			txtDSLBM.DataBind();
			txtDSLBM.Items.Insert(0,new ListItem("--请选择--",""));
			// The yes/no list has no placeholder, so a new record always submits the first row's
			// value.
			System.Data.DataView dv14 =_xkdsxx.GetYesOrNoList().Tables[0].DefaultView;
			txtSFYS.DataSource=dv14;
			txtSFYS.DataTextField="lb";
			txtSFYS.DataValueField="lbm";
			txtSFYS.DataBind();
            //一级学科
			drpyjxk.DataSource =SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, "select xkdm+' '+xkmc as xkmc,xkdm from xk_yjxk order by xkdm").Tables[0].DefaultView;
			drpyjxk.DataTextField ="xkmc";
			drpyjxk.DataValueField ="xkdm";
			drpyjxk.DataBind();
			drpyjxk.Items.Insert(0,new ListItem("--请选择--",""));

			
		}


		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs before base.OnInit so that Page_Load and the click handlers
			// are attached before the Load event fires.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.LinkButton1.Click += new System.EventHandler(this.LinkButton1_Click);
			this.Imagebutton1.Click += new System.Web.UI.ImageClickEventHandler(this.Imagebutton1_Click);
			this.cmdSaveExi.Click += new System.Web.UI.ImageClickEventHandler(this.cmdSaveExi_Click);
			this.cmdExit.Click += new System.Web.UI.ImageClickEventHandler(this.cmdExit_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
    
		private void Imagebutton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Both save buttons go through SaveInfo; the argument is the only difference between
			// them.
			SaveInfo("");
		}

		private void cmdSaveExi_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			SaveInfo("exit");
		}

		private void SaveInfo(string action)
		{
			// The required-field checks run only when xxdm() returns this exact value; they are
			// checked in order, and the first empty field shows its message and stops the save
			// without writing anything.
			if (xxdm()=="10107")
			{
				if(txtDSXM.Text=="")
				{
					PageCtrl.ShowMessage(this,"导师姓名不能为空!");
					return;
				}
				if(txtXBM.SelectedValue=="")
				{
					PageCtrl.ShowMessage(this,"导师性别不能为空!");
					return;
				}
				if(txtCSRQ.Text=="")
				{
					PageCtrl.ShowMessage(this,"导师出生日期不能为空!");
					return;
				}
				if(txtJSZCM.SelectedValue=="")
				{
					PageCtrl.ShowMessage(this,"导师职称不能为空!");
					return;
				}
				if(txtWHCDM.SelectedValue=="")
				{
					PageCtrl.ShowMessage(this,"导师最高学历不能为空!");
					return;
				}
				if(txtXWM.SelectedValue=="")
				{
					PageCtrl.ShowMessage(this,"导师最高学位不能为空!");
					return;
				}
				if(txtyjfx.Text=="")
				{
					PageCtrl.ShowMessage(this,"导师研究方向不能为空!");
					return;
				}
			}
			LogicLayer.XK_DSXXDetails  xkdsxxDetails=new LogicLayer.XK_DSXXDetails();//初始化实体
			xkdsxxDetails.DSBH=txtDSBH.Text;  // 导师编号
			xkdsxxDetails.DSXM= txtDSXM.Text;  // 导师姓名
			xkdsxxDetails.YXSH=txtYXSH.SelectedValue;  // 所在院系
			xkdsxxDetails.XBM=txtXBM.SelectedValue;  // 性别
			xkdsxxDetails.SFZ=txtSFZ.Text;  // 身份证
			xkdsxxDetails.YDDH=txtYDDH.Text;  // 移动电话
			xkdsxxDetails.JSZCM=txtJSZCM.SelectedValue;  // 技术职称
			xkdsxxDetails.GZZWM=txtGZZWM.SelectedValue;  // 工作职务
			// GBM, SFZG, XKDTR and HJQK are always saved as "0" from this form, so editing a
			// record here resets whatever those columns held.
			xkdsxxDetails.GBM="0";
			xkdsxxDetails.JG=txtJG.Text;
			xkdsxxDetails.ZZMMM=txtZZMMM.SelectedValue;
			xkdsxxDetails.MZM=txtMZM.SelectedValue;
			xkdsxxDetails.CSRQ=txtCSRQ.Text;  // 出生日期
			// These three lookups turn the selected zydm codes back into jwzydm codes, the inverse
			// of the mapping in Page_Load; the placeholder's empty value normally finds no row and
			// is stored as an empty string.
			string jwzydm=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select jwzydm from py_zy where zydm=@zydm",new SqlParameter("@zydm",txtCSZYM.SelectedValue)),"").ToString();
			string jwzydm1=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select jwzydm from py_zy where zydm=@zydm",new SqlParameter("@zydm",txtCSZYM1.SelectedValue)),"").ToString();
			string jwzydm2=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select jwzydm from py_zy where zydm=@zydm",new SqlParameter("@zydm",txtCSZYM2.SelectedValue)),"").ToString();
			xkdsxxDetails.CSZYM=jwzydm;  // 出身专业
			xkdsxxDetails.CSZYM1=jwzydm1;  // 出身专业1
			xkdsxxDetails.DWDH=txtDWDH.Text;
			xkdsxxDetails.ZZDH=txtZZDH.Text;
			xkdsxxDetails.EMAIL=txtEMAIL.Text;
			xkdsxxDetails.WHCDM=txtWHCDM.SelectedValue;
			xkdsxxDetails.XWM=txtXWM.SelectedValue;
			xkdsxxDetails.HXWYX=txtHXWYX.Text;
			xkdsxxDetails.HXWSJ=txtHXWSJ.Text;
			xkdsxxDetails.HXLYX=txtHXLYX.Text;
			xkdsxxDetails.HXLSJ=txtHXLSJ.Text;
			xkdsxxDetails.SXZY=txtSXZY.SelectedValue;
			xkdsxxDetails.SGZNY=txtSGZNY.Text;
			xkdsxxDetails.DSLBM=txtDSLBM.SelectedValue;
			xkdsxxDetails.PZSDNY=txtPZSDNY.Text;
			xkdsxxDetails.PZBDNY=txtPZBDNY.Text;
			xkdsxxDetails.ZDSSQSNY =txtZDSSQSNY.Text;
			xkdsxxDetails.ZDBSQSNY=txtZDBSQSNY.Text;
			xkdsxxDetails.ZGXX=drpzzxx.SelectedValue;
			xkdsxxDetails.SFZG="0";
			xkdsxxDetails.SFYS=txtSFYS.SelectedValue;
			// The checkbox is stored as "1" or "0", the form Page_Load reads back.
			if(txtSFCY.Checked)
				xkdsxxDetails.SFCY="1";
			else
				xkdsxxDetails.SFCY="0";

			xkdsxxDetails.XKDTR="0";
			xkdsxxDetails.YJXKDM=drpyjxk.SelectedValue;
			xkdsxxDetails.HJQK="0";
			xkdsxxDetails.BZ=txtBZ.Text;
			xkdsxxDetails.dsjl=txtnr.Text;
			xkdsxxDetails.xsjz=txtxsjz.Text;
			xkdsxxDetails.yjfx=txtyjfx.Text;


			try
			{
				// The same id query value that chose edit mode on load decides between Update and
				// Add here, because it is still in the URL on postback.
				if(ts.IsNull(Request.QueryString["id"],"").ToString()!="")
					_xkdsxx.Update(xkdsxxDetails);
				else
					_xkdsxx.Add(xkdsxxDetails);
				// cszym2 is not a field of the details entity, so it is written after Add or
				// Update, when the row for this supervisor number already exists; the key comes
				// from the text box, which is read-only in edit mode.
				string strsql=@" update xk_dsxx set cszym2=@cszym2  where dsbh=@dsbh ";
				SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,strsql,new SqlParameter("@cszym2",jwzydm2),new SqlParameter("@dsbh",txtDSBH.Text));

				PageCtrl.ShowMessage1(this,"保存成功！");
			}
			catch(Exception er)
			{
				// Any failure in the save or in the cszym2 update lands here; ts.StringToAlert
				// prepares the message for the JavaScript alert string.
				Response.Write("<script language=javascript>alert('保存出错!"+ts.StringToAlert(er.Message)+"');</script>");
			}
		
		}

		private void cmdExit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// With no returnUrl the page goes back to UrlBase; a returnUrl that fails IsLocalUrl
			// also falls back to UrlBase, so the redirect never leaves this site.
			if(Request.QueryString["returnUrl"]==null)
				Response.Redirect(UrlBase,true);
			else
			{
				string returnUrl=ts.IsNull(Request.QueryString["returnUrl"],"").ToString();
				Response.Redirect(IsLocalUrl(returnUrl)?returnUrl:UrlBase,true);
			}

		}

		private static bool IsLocalUrl(string url)
		{
			Uri uri;
			if(url==null)
				return false;
			foreach(char c in url)
			{
				// Any control character rejects the URL before trimming, so tabs or line breaks
				// hidden inside it cannot change how it is read later.
				if(c<' ')
					return false;
			}
			string u=url.Trim();
			// These prefixes can be read as a host name rather than a path, so they are rejected
			// before the root-relative check below would accept them.
			if(u.StartsWith("//") || u.StartsWith("/\\") || u.StartsWith("\\"))
				return false;
			// a rooted path is local (Mono parses it as an absolute file: URI)
			if(u.StartsWith("/"))
				return true;
			return !Uri.TryCreate(u,UriKind.Absolute,out uri);
		}

		private void LinkButton1_Click(object sender, System.EventArgs e)
		{
			// The file is named after the supervisor number, so a number is required before
			// anything is written.
			if(txtDSBH.Text.Trim()=="")
			{
				PageCtrl.ShowMessage(this,"必须先输入导师编号!");
				return;
			}
			try
			{
				string photoDir=Server.MapPath("../../dsphoto/");
				// GetFullPath resolves segments such as "..", so a number like "..\x" gives a path
				// outside dsphoto, and IsInFolder then rejects it.
				string photoPath=System.IO.Path.GetFullPath(System.IO.Path.Combine(photoDir,txtDSBH.Text.Trim()+".jpg"));
				if(!IsInFolder(photoDir,photoPath))
				{
					PageCtrl.ShowMessage(this,"上传失败!请注意上传文件类型!");
					return;
				}
				// Saving to the same name overwrites any earlier photo for this supervisor number.
				file1.PostedFile.SaveAs(photoPath);
				imgPhoto.ImageUrl="../../dsphoto/"+txtDSBH.Text+".jpg";
				Label1.Text=Server.MapPath("../../dsphoto/");
			}
			catch
			{
				// Any exception, for example while saving the file, shows the same message as the
				// folder check.
				PageCtrl.ShowMessage(this,"上传失败!请注意上传文件类型!");
			}
		}

		/// <summary>
		/// Returns true only when path resolves to a location under folder; the comparison ignores
		/// case.
		/// </summary>
		private static bool IsInFolder(string folder,string path)
		{
			string root=System.IO.Path.GetFullPath(folder);
			// The trailing separator stops a sibling folder from matching by prefix: with root
			// C:\site\dsphoto\, the path C:\site\dsphoto2\a.jpg does not start with it and is
			// rejected.
			if(!root.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
				root+=System.IO.Path.DirectorySeparatorChar;
			return System.IO.Path.GetFullPath(path).StartsWith(root,StringComparison.OrdinalIgnoreCase);
		}

		public dskyInfoBs1()
		{
		}
	}
}
