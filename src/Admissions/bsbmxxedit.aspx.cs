namespace Gmis.Admissions
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Nsoft.Common;
	using GmisData;
    using LogicLayer;

	public class bsbmxxedit : PageBase
	{
		protected System.Web.UI.WebControls.TextBox txtxm;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.TextBox txtxmpy;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		protected System.Web.UI.WebControls.DropDownList txtxbm;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtcsrq;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
		protected System.Web.UI.WebControls.DropDownList txtzjlx;
		protected System.Web.UI.WebControls.TextBox txtsfzh;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator4;
		protected System.Web.UI.WebControls.DropDownList txtmzm;
		protected System.Web.UI.WebControls.DropDownList txthfm;
		protected System.Web.UI.WebControls.DropDownList txtzzmmm;
		protected System.Web.UI.WebControls.DropDownList txtxyjrm;
		protected System.Web.UI.WebControls.DropDownList txtxwm;
		protected System.Web.UI.WebControls.DropDownList txtxwfsm;
		protected System.Web.UI.WebControls.DropDownList txtxwdwm;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator7;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtxwnd;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator8;
		protected System.Web.UI.WebControls.DropDownList txtkslym;
		protected System.Web.UI.WebControls.DropDownList txthkszssm;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator5;
		protected System.Web.UI.WebControls.TextBox txtksdw;
		protected System.Web.UI.WebControls.DropDownList txtdwszssm;
		protected System.Web.UI.WebControls.TextBox txtksdwdz;
		protected System.Web.UI.WebControls.TextBox txtksdwyb;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator3;
		protected System.Web.UI.WebControls.TextBox txtdwdm;
		protected System.Web.UI.WebControls.TextBox txtdwmc;
		protected System.Web.UI.WebControls.DropDownList txtyxsm;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator16;
		protected System.Web.UI.WebControls.DropDownList txtzydm;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator17;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator21;
		protected System.Web.UI.WebControls.DropDownList txtksfsm;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator23;
		protected System.Web.UI.WebControls.DropDownList txtbklbm;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator18;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator6;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator9;
		protected System.Web.UI.WebControls.TextBox txttxdz;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator14;
		protected System.Web.UI.WebControls.TextBox txtyzbm;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator13;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator2;
		protected System.Web.UI.WebControls.TextBox txtlxdh;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator15;
		protected System.Web.UI.WebControls.TextBox txtlxsj;
		protected System.Web.UI.WebControls.TextBox txtdzxx;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
		protected System.Web.UI.WebControls.TextBox txtbyxx;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.Label lblmsg;
		protected System.Web.UI.HtmlControls.HtmlTable tab2;
		protected System.Web.UI.HtmlControls.HtmlTableRow Tr1;
		protected System.Web.UI.HtmlControls.HtmlTableCell Td1;
		protected System.Web.UI.HtmlControls.HtmlTable tab1;
		protected System.Web.UI.WebControls.DropDownList drpdsxx;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator10;
		protected System.Web.UI.WebControls.DropDownList drpyjfx;
		protected System.Web.UI.WebControls.DropDownList drpywk1;
		protected System.Web.UI.WebControls.DropDownList drpywk2;
		protected System.Web.UI.WebControls.DropDownList drpywk3;
		protected System.Web.UI.WebControls.TextBox txtxwzh;
		protected System.Web.UI.WebControls.DropDownList drpzhxl;
		protected System.Web.UI.WebControls.TextBox txtxlzs;
		#region Web 窗体设计器生成的代码
		LogicLayer.Bsbmxx comm=new LogicLayer.Bsbmxx();
		private void Page_Load(object sender, System.EventArgs e)
		{
			// The response is sent with no-cache settings and an expiry in the past, so the
			// browser does not show a stale copy of the record.
			Response.Buffer=true;
			Response.ExpiresAbsolute=DateTime.Now.AddDays(-1);
			Response.Expires=0;
			Response.CacheControl="no-cache";
			if (!Page.IsPostBack) 
			{	
				// On the first load the unit code comes from syspara. A null result becomes empty,
				// and the value is then overwritten by BindDrop and BindData.
				txtdwdm.Text=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xxdm from syspara"),"").ToString();
				BindDrop();
				BindData();
			}
		}
		private void BindData()
		{
			// Loads the applicant named by the "id" query string; the page cannot render without
			// it. Every narrowed list below is filled in a fixed order, because each query reads
			// the selection made on the list before it.
			BsbmxxData  data=new Bsbmxx().GetDetails(Request.QueryString["id"].ToString());
			txtdwdm.Text=data.dwdm;
			txtdwmc.Text=data.dwmc;
			PageCtrl.SetDrpValue(this.txtzydm,data.zydm);
			txtxm.Text=data.xm;
			txtxmpy.Text=data.xmpy;
			PageCtrl.SetDrpValue(this.txtzjlx,data.zjlx);
			this.txtsfzh.Text=data.sfzh;
			// The stored birth date is an eight-character yyyyMMdd string; for example 19850312 is
			// shown as 1985-03-12. A shorter value makes Substring throw.
			this.txtcsrq.Text=data.csrq.Substring(0,4)+"-"+data.csrq.Substring(4,2)+"-"+data.csrq.Substring(6,2);
			PageCtrl.SetDrpValue(this.txtmzm,data.mzm);
			PageCtrl.SetDrpValue(this.txtxbm,data.xbm);
			PageCtrl.SetDrpValue(txthfm,data.hfm);
			PageCtrl.SetDrpValue(txtzzmmm,data.zzmmm);
			PageCtrl.SetDrpValue(txtxwm,data.xwm);
			PageCtrl.SetDrpValue(txtxwfsm,data.xwfsm);
			PageCtrl.SetDrpValue(txtxwdwm,data.xwdwm);
			// The degree date is stored as yyyyMM and shown as the first of that month; for
			// example 200706 becomes 2007-06-01.
			this.txtxwnd.Text=data.xwnd.Substring(0,4)+"-"+data.xwnd.Substring(4,2)+"-01";
			PageCtrl.SetDrpValue(txtkslym,data.kslym);
			PageCtrl.SetDrpValue(txtksfsm,data.ksfsm);
			PageCtrl.SetDrpValue(txtbklbm,data.bklbm);
			// The department must be selected before the major list is filled, since the major
			// query filters on it.
			PageCtrl.SetDrpValue(txtyxsm,data.yxsm);
			// Majors are limited to those linked to the selected department and flagged with
			// sfbszy='1' in py_zy. The blank item is inserted after DataBind, because binding
			// replaces the items.
			txtzydm.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select jwzydm zydm,jwzymc mc from xk_xwzydm where jwzydm in (select zydm from  py_xs_zy where xsbh=@xsbh) and jwzydm in(select jwzydm from py_zy where sfbszy='1') order by zydm ",new SqlParameter("@xsbh",txtyxsm.SelectedValue)).Tables[0].DefaultView;
			txtzydm.DataTextField="mc";
			txtzydm.DataValueField="zydm";
			txtzydm.DataBind();
			txtzydm.Items.Insert(0,new ListItem("",""));
			// The major is set a second time because the earlier call ran before this list was
			// filled.
			PageCtrl.SetDrpValue(txtzydm,data.zydm);
			// Supervisors are those with a research direction under the selected major and
			// department. This list has no '000000' entry, unlike the one built when the major
			// changes.
			drpdsxx.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select dsxm,dsbh from xk_dsxx where dsbh in(select dsbh from py_yjfx where zydm=@zydm and xsbh=@xsbh)  order by dsxm",new SqlParameter("@zydm",txtzydm.SelectedValue),new SqlParameter("@xsbh",txtyxsm.SelectedValue)).Tables[0].DefaultView;
			drpdsxx.DataTextField="dsxm";
			drpdsxx.DataValueField="dsbh";
			drpdsxx.DataBind();
			drpdsxx.Items.Insert(0,new ListItem("",""));
			PageCtrl.SetDrpValue(drpdsxx,data.bkbdbh);
			// Research directions depend on the major and department only, not on the supervisor
			// loaded above.
			drpyjfx.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select yjfx,yjfxm from py_yjfx where zydm=@zydm and xsbh=@xsbh order by yjfxm",new SqlParameter("@zydm",this.txtzydm.SelectedValue),new SqlParameter("@xsbh",txtyxsm.SelectedValue)).Tables[0].DefaultView;
			drpyjfx.DataTextField="yjfx";
			drpyjfx.DataValueField="yjfxm";
			drpyjfx.DataBind();
			drpyjfx.Items.Insert(0,new ListItem("",""));
			// The research direction must be set before the subject lists are filled, because all
			// three subject queries read it.
			PageCtrl.SetDrpValue(drpyjfx,data.yjfxm);
			// Each subject list accepts either of two columns of zs_yjfx_kskm: km1 or km11 for the
			// first, km2 or km21 for the second, and km3 or km4 for the third.
			drpywk1.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select kmmc,kmdm from zs_kskm where kmdm in(select km1 from zs_yjfx_kskm where yjfxm=@yjfxm and zydm=@zydm and xsbh=@xsbh) or kmdm in(select km11 from zs_yjfx_kskm where yjfxm=@yjfxm and zydm=@zydm and xsbh=@xsbh)",new SqlParameter("@yjfxm",this.drpyjfx.SelectedValue),new SqlParameter("@zydm",this.txtzydm.SelectedValue),new SqlParameter("@xsbh",txtyxsm.SelectedValue)).Tables[0].DefaultView;
			drpywk1.DataTextField="kmmc";
			drpywk1.DataValueField="kmdm";
			drpywk1.DataBind();
			drpywk1.Items.Insert(0,new ListItem("",""));
			drpywk2.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select kmmc,kmdm from zs_kskm where (kmdm in(select km2 from zs_yjfx_kskm where yjfxm=@yjfxm and zydm=@zydm and xsbh=@xsbh) or kmdm in(select km21 from zs_yjfx_kskm where yjfxm=@yjfxm and zydm=@zydm and xsbh=@xsbh))",new SqlParameter("@yjfxm",this.drpyjfx.SelectedValue),new SqlParameter("@zydm",this.txtzydm.SelectedValue),new SqlParameter("@xsbh",txtyxsm.SelectedValue)).Tables[0].DefaultView;
			drpywk2.DataTextField="kmmc";
			drpywk2.DataValueField="kmdm";
			drpywk2.DataBind();
			drpywk2.Items.Insert(0,new ListItem("",""));
			drpywk3.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select kmmc,kmdm from zs_kskm where kmdm in(select km3 from zs_yjfx_kskm where yjfxm=@yjfxm and zydm=@zydm and xsbh=@xsbh) or kmdm in(select km4 from zs_yjfx_kskm where yjfxm=@yjfxm and zydm=@zydm and xsbh=@xsbh)",new SqlParameter("@yjfxm",this.drpyjfx.SelectedValue),new SqlParameter("@zydm",this.txtzydm.SelectedValue),new SqlParameter("@xsbh",txtyxsm.SelectedValue)).Tables[0].DefaultView;
			drpywk3.DataTextField="kmmc";
			drpywk3.DataValueField="kmdm";
			drpywk3.DataBind();
			drpywk3.Items.Insert(0,new ListItem("",""));
			// Subjects are set only after all three lists are bound. The first list holds wgym,
			// the second ywk1m and the third ywk2m.
			PageCtrl.SetDrpValue(drpywk1,data.wgym);
			PageCtrl.SetDrpValue(drpywk2,data.ywk1m);
			PageCtrl.SetDrpValue(drpywk3,data.ywk2m);
			PageCtrl.SetDrpValue(txthkszssm,data.hkszssm);
			PageCtrl.SetDrpValue(txtxyjrm,data.xyjrm);
			txtksdw.Text=data.ksdw;
			PageCtrl.SetDrpValue(txtdwszssm,data.dwszssm);
			txtksdwdz.Text=data.ksdwdz;
			txtksdwyb.Text=data.ksdwyb;
			txttxdz.Text=data.txdz;
			txtyzbm.Text=data.yzbm;
			txtlxdh.Text=data.lxdh;
			txtlxsj.Text=data.lxsj;
			txtdzxx.Text=data.dzxx;
			txtbyxx.Text=data.byxx;
			txtxwzh.Text=data.xwzsbh;
			PageCtrl.SetDrpValue(drpzhxl,data.xlm);
            txtxlzs.Text = data.xlzsbh;
        }

		/// <summary>
		/// Fills the lists that do not depend on other selections. It runs before BindData so that
		/// the stored codes can be matched against the items.
		/// </summary>
		private void BindDrop()
		{
			txtmzm.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select * from dm_mz order by mzm").Tables[0].DefaultView;
			txtmzm.DataTextField="mz";
			txtmzm.DataValueField="mzm";
			txtmzm.DataBind();
			txtzzmmm.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select * from dm_ZZMM order by ZZMMm").Tables[0].DefaultView;
			txtzzmmm.DataTextField="ZZMM";
			txtzzmmm.DataValueField="ZZMMM";
			txtzzmmm.DataBind();
			txtxwdwm.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select * from dm_gdyxdw order by YXMC").Tables[0].DefaultView;
			txtxwdwm.DataTextField="YXMC";
			txtxwdwm.DataValueField="YXDM";
			txtxwdwm.DataBind();
			// The blank entry here has the text 其他 as its value, not an empty string.
			txtxwdwm.Items.Insert(0,new ListItem("","其他"));
			txthkszssm.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select * from dm_xzqh order by xzqh").Tables[0].DefaultView;
			txthkszssm.DataTextField="dqmc";
			txthkszssm.DataValueField="xzqh";
			txthkszssm.DataBind();
			txtdwszssm.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select * from dm_xzqh order by xzqh").Tables[0].DefaultView;
			txtdwszssm.DataTextField="dqmc";
			txtdwszssm.DataValueField="xzqh";
			txtdwszssm.DataBind();
			txtdwszssm.Items.Insert(0,new ListItem("",""));
			txtyxsm.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select * from py_xs order by xsbh").Tables[0].DefaultView;
			txtyxsm.DataTextField="xsmc";
			txtyxsm.DataValueField="xsbh";
			txtyxsm.DataBind();
			txtyxsm.Items.Insert(0,new ListItem("",""));
			// These unit values are overwritten later by the applicant's own dwdm and dwmc in
			// BindData.
			BsbmszData data=new Bsbmsz().GetDetails("");
			txtdwdm.Text=data.dwdm;
			txtdwmc.Text=data.dwmc;
		}

		/// <summary>
		/// Rebuilds the major list for the new department. The supervisor, research direction and
		/// subject lists are left as they were.
		/// </summary>
		private void txtyxsm_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			txtzydm.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select jwzydm zydm,jwzymc mc from xk_xwzydm where jwzydm in (select zydm from  py_xs_zy where xsbh=@xsbh) and jwzydm in(select jwzydm from py_zy where sfbszy='1') order by zydm ",new SqlParameter("@xsbh",txtyxsm.SelectedValue)).Tables[0].DefaultView;
			txtzydm.DataTextField="mc";
			txtzydm.DataValueField="zydm";
			txtzydm.DataBind();
			txtzydm.Items.Insert(0,new ListItem("",""));
		}

		private void txtzydm_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The list is cleared before binding. The union adds a '待定' row with the value
			// '000000', and that row is sorted by name together with the real supervisors.
			drpdsxx.Items.Clear();
			drpdsxx.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select dsxm,dsbh from xk_dsxx where dsbh in(select dsbh from py_yjfx where zydm=@zydm and xsbh=@xsbh) union select '待定' dsxm,'000000' dsbh  order by dsxm",new SqlParameter("@zydm",txtzydm.SelectedValue),new SqlParameter("@xsbh",txtyxsm.SelectedValue)).Tables[0].DefaultView;
			drpdsxx.DataTextField="dsxm";
			drpdsxx.DataValueField="dsbh";
			drpdsxx.DataBind();
			drpdsxx.Items.Insert(0,new ListItem("",""));
			// Changing the major refills the research directions for every supervisor. The subject
			// lists are not refilled until a research direction is picked.
			drpyjfx.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select yjfx,yjfxm from py_yjfx where zydm=@zydm and xsbh=@xsbh order by yjfxm",new SqlParameter("@zydm",txtzydm.SelectedValue),new SqlParameter("@xsbh",txtyxsm.SelectedValue)).Tables[0].DefaultView;
			drpyjfx.DataTextField="yjfx";
			drpyjfx.DataValueField="yjfxm";
			drpyjfx.DataBind();
			drpyjfx.Items.Insert(0,new ListItem("",""));
		}
		private void Button1_Click(object sender, System.EventArgs e)
		{
			// The page goes back to the list only after a successful save; on failure it stays and
			// shows the message.
			if(SaveData())
				Response.Redirect("bsbmxxlist.aspx");
		}
		private bool SaveData()
		{
			// The record is reloaded and its fields overwritten, so any column not set below keeps
			// its stored value.
			BsbmxxData info=new Bsbmxx().GetDetails(Request.QueryString["id"].ToString());
			info.dwdm=this.txtdwdm.Text;
			info.dwmc=this.txtdwmc.Text;
			info.zydm=this.txtzydm.SelectedValue;
			// Each SelectedItem.Text read here depends on its list having a selected item. The
			// blank first entry saves an empty name.
			info.zymc=this.txtzydm.SelectedItem.Text;
			info.bkbdbh= this.drpdsxx.SelectedValue;
			info.bkbdxm=this.drpdsxx.SelectedItem.Text;
			info.xm=txtxm.Text;
			info.xmpy=txtxmpy.Text;
			info.zjlx=txtzjlx.SelectedValue;
			info.sfzh=txtsfzh.Text;
			// The dates are written back in the same string layouts that BindData parses: yyyyMMdd
			// and yyyyMM.
			info.csrq=txtcsrq.Date.ToString("yyyyMMdd");
			info.mzm=txtmzm.SelectedValue;
			info.xbm=txtxbm.SelectedValue;
			info.hfm=txthfm.SelectedValue;
			info.zzmmm=txtzzmmm.SelectedValue;
			info.xwm=txtxwm.SelectedValue;
			info.xwfsm=txtxwfsm.SelectedValue;
			info.xwdwm=txtxwdwm.SelectedValue;
			// When the blank entry is chosen, the value saved is 其他 and the name saved is empty.
			info.xwdwmc=txtxwdwm.SelectedItem.Text;
			info.xwnd=txtxwnd.Date.ToString("yyyyMM");
			info.kslym=txtkslym.SelectedValue;
			info.ksfsm=txtksfsm.SelectedValue;
			info.bklbm=txtbklbm.SelectedValue;
			info.yxsm=txtyxsm.SelectedValue;
			info.yjfxm=drpyjfx.SelectedValue;
			info.wgym=drpywk1.SelectedValue;
			info.wgymc=drpywk1.SelectedItem.Text;
			info.ywk1m=this.drpywk2.SelectedValue;
			info.ywk1mc=this.drpywk2.SelectedItem.Text;
			info.ywk2m = this.drpywk3.SelectedValue;
			info.ywk2mc=this.drpywk3.SelectedItem.Text;
			info.hkszssm=txthkszssm.SelectedValue;
			info.xyjrm=txtxyjrm.SelectedValue;
			info.ksdw=txtksdw.Text;
			info.dwszssm=txtdwszssm.SelectedValue;
			info.ksdwdz=txtksdwdz.Text;
			info.ksdwyb=txtksdwyb.Text;
			info.txdz=txttxdz.Text;
			info.yzbm=txtyzbm.Text;
			info.lxdh=txtlxdh.Text;
			info.lxsj=txtlxsj.Text;
			info.dzxx=txtdzxx.Text;
			info.byxx=txtbyxx.Text;
			info.xwzsbh=txtxwzh.Text;
            info.xlm = drpzhxl.SelectedValue;
            info.xlzsbh = txtxlzs.Text;
			Bsbmxx comm=new Bsbmxx();
			try
			{
				// An exception raised by Update is shown to the user through an alert-escaped
				// message instead of being rethrown.
				comm.Update(info);
				return true;
			}
			catch(Exception ex)
			{
				PageCtrl.ShowMessage(this,"保存时发生错误,错误信息:"+ts.StringToAlert(ex.Message));
				return false;
			}
		}

		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// Handlers must be attached before base.OnInit runs.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.drpdsxx.SelectedIndexChanged += new System.EventHandler(this.drpdsxx_SelectedIndexChanged);
			this.drpyjfx.SelectedIndexChanged += new System.EventHandler(this.drpyjfx_SelectedIndexChanged);
			this.txtksfsm.SelectedIndexChanged += new System.EventHandler(this.txtksfsm_SelectedIndexChanged);
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Button2_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("bsbmxxlist.aspx");
		}

		/// <summary>
		/// Rebuilds the three subject lists for the chosen research direction, major and
		/// department. Any earlier subject choice is lost.
		/// </summary>
		private void drpyjfx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			drpywk1.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select kmmc,kmdm from zs_kskm where kmdm in(select km1 from zs_yjfx_kskm where yjfxm=@yjfxm and zydm=@zydm and xsbh=@xsbh) or kmdm in(select km11 from zs_yjfx_kskm where yjfxm=@yjfxm and zydm=@zydm and xsbh=@xsbh)",new SqlParameter("@yjfxm",this.drpyjfx.SelectedValue),new SqlParameter("@zydm",this.txtzydm.SelectedValue),new SqlParameter("@xsbh",txtyxsm.SelectedValue)).Tables[0].DefaultView;
			drpywk1.DataTextField="kmmc";
			drpywk1.DataValueField="kmdm";
			drpywk1.DataBind();
			drpywk1.Items.Insert(0,new ListItem("",""));
			drpywk2.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select kmmc,kmdm from zs_kskm where (kmdm in(select km2 from zs_yjfx_kskm where yjfxm=@yjfxm and zydm=@zydm and xsbh=@xsbh) or kmdm in(select km21 from zs_yjfx_kskm where yjfxm=@yjfxm and zydm=@zydm and xsbh=@xsbh))",new SqlParameter("@yjfxm",this.drpyjfx.SelectedValue),new SqlParameter("@zydm",this.txtzydm.SelectedValue),new SqlParameter("@xsbh",txtyxsm.SelectedValue)).Tables[0].DefaultView;
			drpywk2.DataTextField="kmmc";
			drpywk2.DataValueField="kmdm";
			drpywk2.DataBind();
			drpywk2.Items.Insert(0,new ListItem("",""));
			drpywk3.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select kmmc,kmdm from zs_kskm where kmdm in(select km3 from zs_yjfx_kskm where yjfxm=@yjfxm and zydm=@zydm and xsbh=@xsbh) or kmdm in(select km4 from zs_yjfx_kskm where yjfxm=@yjfxm and zydm=@zydm and xsbh=@xsbh)",new SqlParameter("@yjfxm",this.drpyjfx.SelectedValue),new SqlParameter("@zydm",this.txtzydm.SelectedValue),new SqlParameter("@xsbh",txtyxsm.SelectedValue)).Tables[0].DefaultView;
			drpywk3.DataTextField="kmmc";
			drpywk3.DataValueField="kmdm";
			drpywk3.DataBind();
			drpywk3.Items.Insert(0,new ListItem("",""));
		}

		private void txtksfsm_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// For exam mode "23" these three required-field validators are turned off, and for any
			// other mode they are turned back on. The setting is not saved in the view state, so a
			// postback from another control re-enables them.
			if (this.txtksfsm.SelectedValue=="23")
			{
				RequiredFieldValidator18.Enabled=false;
				RequiredFieldValidator6.Enabled=false;
				RequiredFieldValidator9.Enabled=false;
			}
			else
			{
				RequiredFieldValidator18.Enabled=true;
				RequiredFieldValidator6.Enabled=true;
				RequiredFieldValidator9.Enabled=true;
			}
		}

		private void drpdsxx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Picking the '000000' entry leaves the research directions as they were; any other
			// supervisor narrows them to that supervisor's directions.
			if (drpdsxx.SelectedValue!="000000")
			{
				// The subject lists are not refilled here, so they still reflect the previous
				// research direction until that list changes.
				drpyjfx.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select yjfx,yjfxm from py_yjfx where dsbh=@dsbh and zydm=@zydm and xsbh=@xsbh order by yjfxm",new SqlParameter("@dsbh",this.drpdsxx.SelectedValue),new SqlParameter("@zydm",this.txtzydm.SelectedValue),new SqlParameter("@xsbh",txtyxsm.SelectedValue)).Tables[0].DefaultView;
				drpyjfx.DataTextField="yjfx";
				drpyjfx.DataValueField="yjfxm";
				drpyjfx.DataBind();
				drpyjfx.Items.Insert(0,new ListItem("",""));
			}
		}
	}
}
