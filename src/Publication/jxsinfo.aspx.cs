/*
 * Adds, edits or shows one record of xj_jxsjbxx, keyed by the "xh" query-string value. On the
 * first request BindDrop fills the lists. If xh is given, the record is read and copied into the
 * controls, with the zy and bj lists rebound for the record's yx. "Action=view" then disables
 * every input. Saving rejects an xh already in xj, copies the form into the object from
 * LogicLayer's GetDetails, then adds or updates it and returns to jxslist.aspx. Changing yx
 * rebinds the dependent lists, and for a new record xh is prefilled from the selected bj.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using LogicLayer;
using Nsoft.Common;
namespace Gmis.Publication
{
	/// <summary>
	/// jxsinfo 的摘要说明。
	/// </summary>
	public class jxsinfo : PageBase
	{
		protected System.Web.UI.WebControls.Label lbltitle;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txthxsxwsj;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtdxbysj;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtrxrq;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtcsrq;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;

		protected System.Web.UI.WebControls.TextBox txtxm;
		protected System.Web.UI.WebControls.DropDownList drpyx;
		protected System.Web.UI.WebControls.DropDownList drpzy;
		protected System.Web.UI.WebControls.DropDownList drpxb;
		protected System.Web.UI.WebControls.TextBox txtsfzh;
		protected System.Web.UI.WebControls.TextBox txtjg;
		protected System.Web.UI.WebControls.TextBox txtyzbm;

		protected System.Web.UI.WebControls.DropDownList drpwhcd;
		protected System.Web.UI.WebControls.TextBox txtgzdw;

		protected System.Web.UI.WebControls.TextBox txtybyrq;
		protected System.Web.UI.WebControls.TextBox txtxh;
		protected System.Web.UI.WebControls.TextBox txtlxdh;
		protected System.Web.UI.WebControls.TextBox txtdxbyzy;
		protected System.Web.UI.WebControls.CheckBox chksfjf1;
		protected System.Web.UI.WebControls.CheckBox chksfjf2;
		protected System.Web.UI.WebControls.DropDownList drpjxhqx;
		protected System.Web.UI.WebControls.TextBox txtjyzsh;
		protected System.Web.UI.WebControls.TextBox txttxdz;
		protected System.Web.UI.WebControls.TextBox txtdxbyyx;
		protected System.Web.UI.WebControls.TextBox txtbz;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator4;
		protected System.Web.UI.WebControls.ValidationSummary valSum;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator2;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator3;
		protected System.Web.UI.WebControls.DropDownList drpbj;
		protected System.Web.UI.WebControls.LinkButton lnkExit;
		

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面

			if(Page.IsPostBack==false)
			{			
				this.BindDrop();
				// A non-empty xh means edit or view of an existing record; an empty one means a
				// new record.
				if(ts.IsNull(Request.QueryString["xh"],"").ToString()!="")
				{
					DataTable dt_1=new DataTable();
					// The xh must match a row, since Rows[0] is read without a check. Style 120
					// with varchar(10) gives dates such as "2001-05-03".
					dt_1=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select bjbh,xh,xm,xb,sfzh,jg,convert(varchar(10),csrq,120) csrq,yxsh,zydm,convert(varchar(10),rxrq,120) rxrq,gzdw,lxdh,txdz,yzbm,sqqxl,dxbyyx,dxbyzy,dxbysj,hxsxwsj,jf1,jf2,jxhqx,jyzsh,bz from xj_jxsjbxx where xh=@xh",new SqlParameter[]{new SqlParameter("@xh",ts.IsNull(Request.QueryString["xh"],"").ToString())}).Tables[0];
					this.txtxh.Text=dt_1.Rows[0]["xh"].ToString();
					this.txtxm.Text=dt_1.Rows[0]["xm"].ToString();
					PageCtrl.ClearDrpSelect(this.drpxb);
					// In edit mode xh is locked because it identifies the record being updated.
					this.txtxh.Enabled=false;
					PageCtrl.SetDrpValue(this.drpxb,dt_1.Rows[0]["xb"].ToString());
					this.txtsfzh.Text=dt_1.Rows[0]["sfzh"].ToString();
					this.txtrxrq.Text=dt_1.Rows[0]["rxrq"].ToString();
					PageCtrl.ClearDrpSelect(this.drpyx);
					// drpyx must be set before the queries below, which read its SelectedValue.
					// BindDrop bound zy and bj for the default yx, so they are rebound for the
					// record's yx before their stored values are selected.
					PageCtrl.SetDrpValue(this.drpyx,dt_1.Rows[0]["yxsh"].ToString());
					PageCtrl.ClearDrpSelect(this.drpzy);
					this.drpzy.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select zydm,zymc zymc from jxs_zyxx where ssyx=@ssyx",new SqlParameter[]{new SqlParameter("@ssyx",this.drpyx.SelectedValue)});
					this.drpzy.DataTextField="zymc";
					this.drpzy.DataValueField="zydm";
					this.drpzy.DataBind();
					PageCtrl.SetDrpValue(this.drpzy,dt_1.Rows[0]["zydm"].ToString());
					PageCtrl.ClearDrpSelect(this.drpbj);
					this.drpbj.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select bjbh,bjbh+' '+bjmc bjmc from jxs_bjxx where ssyx=@ssyx order by bjmc",new SqlParameter[]{new SqlParameter("@ssyx",this.drpyx.SelectedValue)});
					this.drpbj.DataTextField="bjmc";
					this.drpbj.DataValueField="bjbh";
					this.drpbj.DataBind();
					PageCtrl.SetDrpValue(this.drpbj,dt_1.Rows[0]["bjbh"].ToString());
					this.txtcsrq.Text=dt_1.Rows[0]["csrq"].ToString();
					this.txtjg.Text=dt_1.Rows[0]["jg"].ToString();
					this.txtlxdh.Text=dt_1.Rows[0]["lxdh"].ToString();
					this.txtgzdw.Text=dt_1.Rows[0]["gzdw"].ToString();
					this.txttxdz.Text=dt_1.Rows[0]["txdz"].ToString();
					this.txtyzbm.Text=dt_1.Rows[0]["yzbm"].ToString();
					PageCtrl.ClearDrpSelect(this.drpwhcd);
					// The stored sqqxl value is selected in the drpwhcd list.
					PageCtrl.SetDrpValue(this.drpwhcd,dt_1.Rows[0]["sqqxl"].ToString());
					this.txtdxbyyx.Text=dt_1.Rows[0]["dxbyyx"].ToString();
					this.txtdxbyzy.Text=dt_1.Rows[0]["dxbyzy"].ToString();
					this.txtdxbysj.Text=dt_1.Rows[0]["dxbysj"].ToString();
					this.txthxsxwsj.Text=dt_1.Rows[0]["hxsxwsj"].ToString();
					// Only the stored text "1" checks the box; any other value, including empty,
					// leaves it unchecked.
					if(dt_1.Rows[0]["jf1"].ToString()=="1") 
						this.chksfjf1.Checked=true; 
					else 
						this.chksfjf1.Checked=false;
					if(dt_1.Rows[0]["jf2"].ToString()=="1") 
						this.chksfjf2.Checked=true; 
					else 
						this.chksfjf2.Checked=false;
					PageCtrl.ClearDrpSelect(this.drpjxhqx);
					PageCtrl.SetDrpValue(this.drpjxhqx,dt_1.Rows[0]["jxhqx"].ToString());
					this.txtjyzsh.Text=dt_1.Rows[0]["jyzsh"].ToString();
					this.txtbz.Text=dt_1.Rows[0]["bz"].ToString();
				
				}
				// View mode is checked separately from xh and also hides the save and exit links,
				// so the page is read-only.
				if(ts.IsNull(Request.QueryString["Action"],"").ToString()=="view")
				{
					this.drpbj.Enabled=false;
					this.txtxh.Enabled=false;
					this.txtxm.Enabled=false;
					this.drpxb.Enabled=false;
					this.drpxb.Enabled=false;
					this.txtsfzh.Enabled=false;
					
					this.txtrxrq.Enabled=false;
					this.drpyx.Enabled=false;
					this.drpyx.Enabled=false;
					this.drpzy.Enabled=false;
					this.drpzy.Enabled=false;
					this.txtcsrq.Enabled=false;
					this.txtjg.Enabled=false;
					this.txtlxdh.Enabled=false;
					this.txtgzdw.Enabled=false;
					this.txttxdz.Enabled=false;
					this.txtyzbm.Enabled=false;
					this.drpwhcd.Enabled=false;
					this.drpwhcd.Enabled=false;
					this.txtdxbyyx.Enabled=false;
					this.txtdxbyzy.Enabled=false;
					this.txtdxbysj.Enabled=false;
					this.txthxsxwsj.Enabled=false;
					this.chksfjf1.Enabled=false;
					this.chksfjf2.Enabled=false;
					this.drpjxhqx.Enabled=false;
					this.drpjxhqx.Enabled=false;
					this.txtjyzsh.Enabled=false;					
					
					this.txtbz.Enabled=false;
					this.cmdAdd.Visible=false;
					this.lnkExit.Visible=false;
				
				}
		
			}
		}
		/// <summary>
		/// Fills drpyx according to the session value "GMIS_LoginUserYx", which must be present
		/// because ToString is called on it. The bj and zy lists depend on the yx selected
		/// afterwards.
		/// </summary>
		private void BindDrop()
		{
			string yxkz;

			// yxkz is the xwhbh of the py_xs row whose xsbh equals the user's value, or empty if
			// there is no such row.
			yxkz=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xwhbh from py_xs where xsbh=@xsbh",new SqlParameter[]{new SqlParameter("@xsbh",this.Session["GMIS_LoginUserYx"].ToString())}),"").ToString();
			
			// There are three cases. An empty user value lists every py_xs row except xsbh '990'.
			// A value different from yxkz lists rows whose xsbh is LIKE that value. A value equal
			// to yxkz lists rows whose xwhbh is that value, again without '990'.
			if(this.Session["GMIS_LoginUserYx"].ToString()!="")
			{
				if(this.Session["GMIS_LoginUserYx"].ToString()!=yxkz )
				{
					
					this.drpyx.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from py_xs where xsbh like @xsbh order by xsbh",new SqlParameter[]{new SqlParameter("@xsbh",Session["GMIS_LoginUserYx"].ToString())}).Tables[0].DefaultView;
					this.drpyx.DataTextField = "xsmc";
					this.drpyx.DataValueField = "xsbh";
					this.drpyx.DataBind();
				}
				else
				{
					this.drpyx.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from py_xs where xsbh in (select xsbh from py_xs where xwhbh=@xwhbh and xsbh<>'990')",new SqlParameter[]{new SqlParameter("@xwhbh",Session["GMIS_LoginUserYx"].ToString())}).Tables[0].DefaultView;
					this.drpyx.DataTextField = "xsmc";
					this.drpyx.DataValueField = "xsbh";
					this.drpyx.DataBind();
				}
			}
			else
			{
				this.drpyx.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from py_xs where xsbh<>'990' order by xsbh").Tables[0].DefaultView;
				this.drpyx.DataTextField = "xsmc";
				this.drpyx.DataValueField = "xsbh";
				this.drpyx.DataBind();
			}

			// Both lists are bound after drpyx because they filter on its SelectedValue, which is
			// the first listed yx at this point.
			this.drpbj.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select bjbh,bjbh+' '+bjmc bjmc from jxs_bjxx where ssyx=@ssyx order by bjmc",new SqlParameter[]{new SqlParameter("@ssyx",this.drpyx.SelectedValue)});
			this.drpbj.DataTextField="bjmc";
			this.drpbj.DataValueField="bjbh";
			this.drpbj.DataBind();
			
            this.drpzy.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select zydm,zymc zymc from jxs_zyxx where ssyx=@ssyx",new SqlParameter[]{new SqlParameter("@ssyx",this.drpyx.SelectedValue)});
			this.drpzy.DataTextField="zymc";
			this.drpzy.DataValueField="zydm";
			this.drpzy.DataBind();
			// A blank first item leaves no zy chosen by default. drpbj gets no blank item, so its
			// first class stays selected.
			this.drpzy.Items.Insert(0,new ListItem("",""));


			this.drpwhcd.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select whcd,whcdm from dm_whcd");
			this.drpwhcd.DataTextField = "whcd";
			this.drpwhcd.DataValueField = "whcdm";
			this.drpwhcd.DataBind();
			this.drpwhcd.Items.Insert(0,new ListItem("",""));
			// The fixed index counts the blank item inserted at position 0.
			this.drpwhcd.SelectedIndex=13;
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit so that the handlers, including Page_Load,
		/// are attached before those events fire.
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
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.lnkExit.Click += new System.EventHandler(this.lnkExit_Click);
			this.drpyx.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.drpbj.SelectedIndexChanged += new System.EventHandler(this.drpbj_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void lnkExit_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("jxslist.aspx");
		}

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			// This check runs for both add and update. Any xh already present in the xj table
			// blocks the save.
			if(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select count(xh) from xj where xh=@xh",new SqlParameter[]{new SqlParameter("@xh",this.txtxh.Text.Trim())}).ToString()!="0")
			{
				PageCtrl.ShowMessage(this,"该学号与学籍表中的学号重复，请更换学号!");
				return;
			}
			


			LogicLayer.xj_jxsjbxxDetails myDeatils;
			// GetDetails is called with the query-string xh, an empty string for a new record.
			// Every form field is then copied over the returned object.
			myDeatils=new LogicLayer.xj_jxsjbxx().GetDetails(ts.IsNull(Request.QueryString["xh"],"").ToString());
		
			myDeatils.bjbh=drpbj.SelectedValue;
			myDeatils.xm=txtxm.Text;
			// The password is the birth date as yyyyMMdd, so 1980-07-15 gives "19800715". Empty or
			// unparseable text makes Convert.ToDateTime throw.
			myDeatils.passwd=Convert.ToDateTime(txtcsrq.Text).ToString("yyyyMMdd");
			myDeatils.xb=drpxb.SelectedValue;
			myDeatils.sfzh=txtsfzh.Text;
			myDeatils.rxrq=txtrxrq.Text;
			myDeatils.yxsh=drpyx.SelectedValue;
			myDeatils.zydm=drpzy.SelectedValue;
			myDeatils.csrq=txtcsrq.Text;
			myDeatils.jg=txtjg.Text;
			myDeatils.lxdh=txtlxdh.Text;
			myDeatils.gzdw=txtgzdw.Text;
			myDeatils.txdz=txttxdz.Text;
			myDeatils.yzbm=txtyzbm.Text;
			myDeatils.sqqxl=drpwhcd.SelectedValue;
			myDeatils.dxbyyx=txtdxbyyx.Text;
			myDeatils.dxbyzy=txtdxbyzy.Text;
			myDeatils.dxbysj=txtdxbysj.Text;
			myDeatils.hxsxwsj=txthxsxwsj.Text;
			// The checkboxes are saved back as "1" or "0", matching how they are read on load.
			myDeatils.jf1=chksfjf1.Checked?"1":"0";
			myDeatils.jf2=chksfjf2.Checked?"1":"0";
			myDeatils.jxhqx=drpjxhqx.SelectedValue;
			myDeatils.jyzsh=txtjyzsh.Text;
			myDeatils.bz=txtbz.Text;


			// Only a new record checks for a duplicate in xj_jxsjbxx and takes xh from the
			// textbox. An update keeps the xh held by the loaded details.
			if(ts.IsNull(Request.QueryString["xh"],"").ToString()=="")
			{
				if(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select count(*) from xj_jxsjbxx where xh=@xh",new SqlParameter[]{new SqlParameter("@xh",this.txtxh.Text)}).ToString()!="0")
				{
					PageCtrl.ShowMessage(this,"该学号已经存在，请重新输入!");
					return;
				}
				myDeatils.xh=txtxh.Text;
				new LogicLayer.xj_jxsjbxx().Add(myDeatils);
		
			}		
			else
			{
				new LogicLayer.xj_jxsjbxx().Update(myDeatils);
			}

	         // The redirect is reached only after a successful add or update. Both duplicate
	         // checks return earlier and leave their message on the page.
	         Response.Redirect("jxslist.aspx");		
		}

		/// <summary>
		/// Rebinds bj and zy for the new yx in the same order as BindDrop. The first class after
		/// the rebind, or empty if there is none, becomes the prefilled xh.
		/// </summary>
		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.drpbj.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select bjbh,bjbh+' '+bjmc bjmc from jxs_bjxx where ssyx=@ssyx order by bjmc",new SqlParameter[]{new SqlParameter("@ssyx",this.drpyx.SelectedValue)});
			this.drpbj.DataTextField="bjmc";
			this.drpbj.DataValueField="bjbh";
			this.drpbj.DataBind();

			if(ts.IsNull(Request.QueryString["xh"],"").ToString()=="")
			{
				// Only a new record gets its xh prefilled with the class code; an existing record
				// keeps its locked xh.
				this.txtxh.Text=this.drpbj.SelectedValue;
			}
			
			this.drpzy.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select zydm,zymc zymc from jxs_zyxx where ssyx=@ssyx",new SqlParameter[]{new SqlParameter("@ssyx",this.drpyx.SelectedValue)});
			this.drpzy.DataTextField="zymc";
			this.drpzy.DataValueField="zydm";
			this.drpzy.DataBind();
			this.drpzy.Items.Insert(0,new ListItem("",""));
		}

		/// <summary>
		/// Picking another class refreshes the prefilled xh, but only when no record xh is in the
		/// query string.
		/// </summary>
		private void drpbj_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(ts.IsNull(Request.QueryString["xh"],"").ToString()=="")
			{
				this.txtxh.Text=this.drpbj.SelectedValue;
			}
		}
	}
}
