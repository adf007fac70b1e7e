/*
 * Adds or edits one row of xk_xkxx_xkxm: with no id query value the save inserts, and with one the
 * page loads that row into the form and the save updates it. Page_Load fills the discipline
 * dropdown and loads the row. For the same school code and group 'js' as on the list page, it then
 * disables every input and hides the save button. txtxmzjf_TextChanged validates the total funding
 * before cmdAdd_Click runs in the same postback and passes its verdict through xmzjfInvalid. A
 * successful save returns the browser to the list page; a database error is shown and the form
 * stays.
 */
using System;
using System.Data; 
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using Nsoft.Common;
using GmisData;

namespace Gmis.DesignatedCourses
{
	/// <summary>
	/// 重点学科项目编辑
	/// </summary>
	public class zdxkjbxx_xkxm_edit : PageBase
	{
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.RequiredFieldValidator ReqName;
		protected System.Web.UI.WebControls.TextBox txtywmc;
		protected System.Web.UI.WebControls.TextBox txtxwxf;
		protected System.Web.UI.WebControls.ValidationSummary valSum;
		protected System.Web.UI.WebControls.LinkButton LinkButton2;
		protected System.Web.UI.WebControls.LinkButton linkPrv;
		protected System.Web.UI.WebControls.TextBox txtyjfx;
		protected System.Web.UI.WebControls.TextBox txtgoUrlName2;
		protected System.Web.UI.WebControls.TextBox txtgoUrlName1;
		protected System.Web.UI.WebControls.TextBox txtxkfzr;
		protected System.Web.UI.WebControls.TextBox txtgoUrlName3;
		protected System.Web.UI.WebControls.TextBox txtxm;
		protected System.Web.UI.WebControls.TextBox txtxlxw;
		protected System.Web.UI.WebControls.TextBox txtzc;
		protected System.Web.UI.WebControls.TextBox txtemail;
		protected System.Web.UI.WebControls.TextBox txtlxdh;
		protected System.Web.UI.WebControls.TextBox txtys;
		protected System.Web.UI.WebControls.TextBox txtbd;
		protected System.Web.UI.WebControls.TextBox txtfxfzr;
		protected System.Web.UI.WebControls.TextBox txtxkzjz;
		protected System.Web.UI.WebControls.TextBox txtbz;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtcsrq;
		protected System.Web.UI.WebControls.DropDownList drpzdxk;
		protected System.Web.UI.WebControls.TextBox txtxmpzh;
		protected System.Web.UI.WebControls.TextBox txtxmmc;
		protected System.Web.UI.WebControls.TextBox txtxmfzr;
		protected System.Web.UI.WebControls.TextBox txtfzrszdw;
		protected System.Web.UI.WebControls.TextBox txtqsn;
		protected System.Web.UI.WebControls.DropDownList drpqsy;
		protected System.Web.UI.WebControls.TextBox txtzzn;
		protected System.Web.UI.WebControls.DropDownList drpzzy;
		protected System.Web.UI.WebControls.TextBox txtxmzjf;
		protected System.Web.UI.WebControls.DropDownList drpsfjt;
		protected System.Web.UI.WebControls.TextBox txtjtn;
		protected System.Web.UI.WebControls.DropDownList drpjty;
		protected System.Web.UI.WebControls.TextBox txtxmdkqk;
		protected System.Web.UI.WebControls.TextBox txtxmzcy;
		protected System.Web.UI.WebControls.TextBox txtsd;
		/// <summary>
		/// Starts false on every request because each request builds a new page object; ASP.NET
		/// raises change events before the button click, so the check in cmdAdd_Click sees this
		/// request's verdict.
		/// </summary>
		private bool xmzjfInvalid=false;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!this.Page.IsPostBack)
			{
				// The placeholder is inserted after DataBind because binding clears existing
				// items.
				drpzdxk.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select id,xkmc from xk_xkxx order by id");
				drpzdxk.DataTextField="xkmc";
				drpzdxk.DataValueField="id";
				drpzdxk.DataBind();
				drpzdxk.Items.Insert(0,new ListItem("--请选择--",""));
				// An empty or missing id means add mode, and nothing is loaded.
				if(ts.IsNull(Request.QueryString["id"],"").ToString()!="")
				{
					PageCtrl.EnterCtrl(this,ts.IsNull(Request.QueryString["Action"],"").ToString());
					string sql = "select * from xk_xkxx_xkxm where id=@id";
					DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sql,new SqlParameter("@id",Request.QueryString["id"].ToString())).Tables[0];
					// If no row has that id, the controls keep their empty defaults.
					if(dt.Rows.Count>0)
					{ 						
						PageCtrl.SetDrpValue(this.drpzdxk,dt.Rows[0]["xkdm"].ToString());
						this.txtxmpzh.Text=dt.Rows[0]["xmpzh"].ToString();
						this.txtxmmc.Text=dt.Rows[0]["xmmc"].ToString();
						this.txtxmfzr.Text=dt.Rows[0]["xmfzr"].ToString();
						this.txtfzrszdw.Text=dt.Rows[0]["fzrszdw"].ToString();
						this.txtqsn.Text=dt.Rows[0]["qsn"].ToString();
						PageCtrl.SetDrpValue(this.drpqsy,dt.Rows[0]["qsy"].ToString());
						this.txtzzn.Text=dt.Rows[0]["zzn"].ToString();
						PageCtrl.SetDrpValue(this.drpzzy,dt.Rows[0]["zzy"].ToString());
						this.txtxmzjf.Text=dt.Rows[0]["xmzjf"].ToString();
						PageCtrl.SetDrpValue(this.drpsfjt,dt.Rows[0]["sfjt"].ToString());
						this.txtjtn.Text=dt.Rows[0]["jtn"].ToString();
						PageCtrl.SetDrpValue(this.drpjty,dt.Rows[0]["jty"].ToString());
						this.txtxmdkqk.Text=dt.Rows[0]["xmdkqk"].ToString();
						this.txtxmzcy.Text=dt.Rows[0]["xmzcy"].ToString();
						// bz is not in the list page's query, so select * is what brings it in
						// here.
						this.txtbz.Text=dt.Rows[0]["bz"].ToString();
					}
				}
				if(ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xxdm from syspara"),"").ToString()=="10340" && 
					SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select count(*) from t_comm_useringroup where groupcode='js' and userid=@userid",
						new SqlParameter("@userid",ts.IsNull(Session["Gmis_LoginUserId"],"").ToString())).ToString()!="0" )
				{
					// Disabling comes after loading, so restricted users still see the values but
					// cannot change or save them.
					this.cmdAdd.Visible=false;
					this.drpzdxk.Enabled=false;
					this.txtxmpzh.Enabled=false;
					this.txtxmmc.Enabled=false;
					this.txtxmfzr.Enabled=false;
					this.txtfzrszdw.Enabled=false;
					this.txtqsn.Enabled=false;
					this.drpqsy.Enabled=false;
					this.txtzzn.Enabled=false;
					this.drpzzy.Enabled=false;
					this.txtxmzjf.Enabled=false;
					this.drpsfjt.Enabled=false;
					this.txtjtn.Enabled=false;
					this.drpjty.Enabled=false;
					this.txtxmdkqk.Enabled=false;
					this.txtxmzcy.Enabled=false;
					this.txtbz.Enabled=false;
				}
			}
		}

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
		/// 设计器支持所需的方法 - 不要使用代码编辑器 
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.txtxmzjf.TextChanged += new System.EventHandler(this.txtxmzjf_TextChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			// Blocks the save when the funding text failed to parse; the box has already been
			// cleared, so the user must enter it again.
			if(xmzjfInvalid) return;
			string strSql="";
		    // A list whose selected value is the prompt text is stored as an empty string instead
		    // of the prompt.
		    string qsy=(drpqsy.SelectedValue=="--请选择--"?"":drpqsy.SelectedValue);
			string zzy=(drpzzy.SelectedValue=="--请选择--"?"":drpzzy.SelectedValue);
			string sfjt=(drpsfjt.SelectedValue=="--请选择--"?"":drpsfjt.SelectedValue);
			string jty=(drpjty.SelectedValue=="--请选择--"?"":drpjty.SelectedValue);
			// Blank funding is saved as 0; for example "  " becomes "0" and " 12.5 " becomes
			// "12.5".
			string xmzjf=(this.txtxmzjf.Text.Trim()==""?"0":this.txtxmzjf.Text.Trim().ToString());
			if(ts.IsNull(Request.QueryString["id"],"").ToString()=="")
			{
				//insert
				strSql+=" insert into xk_xkxx_xkxm select @xkdm,@xmpzh,";//xkdm,xmpzh
				strSql+="@xmmc,@xmfzr,@fzrszdw,@qsn,@qsy,";//xmmc,xmfzr,fzrszdw,qsn,qsy
				strSql+="@zzn,@zzy,@xmzjf,@sfjt,";//zzn,zzy,xmzjf,sfjt
				strSql+="@jtn,@jty,@xmdkqk,@xmzcy,";//jtn,jty,xmdkqk,xmzcy
				strSql+="@bz";								      	
			}
			else
			{
				//update
				strSql+="update xk_xkxx_xkxm set xkdm=@xkdm";//xkdm
				strSql+=",xmpzh=@xmpzh,xmmc=@xmmc,";//xmpzh,xmmc
				strSql+="xmfzr=@xmfzr,fzrszdw=@fzrszdw,qsn=@qsn,qsy=@qsy,";//xmfzr,fzrszdw,qsn,qsy
				strSql+="zzn=@zzn,zzy=@zzy,xmzjf=@xmzjf,sfjt=@sfjt,";//zzn,zzy,xmzjf,sfjt
				strSql+="jtn=@jtn,jty=@jty,xmdkqk=@xmdkqk,xmzcy=@xmzcy,";//jtn,jty,xmdkqk,xmzcy
				strSql+="bz=@bz";								      	
				strSql+=" where id=@id";
			}
			// Every value is sent as a string. @id is passed in both modes, but only the update
			// text refers to it.
			SqlParameter[] parms=new SqlParameter[]
			{
				new SqlParameter("@xkdm",this.drpzdxk.SelectedValue),
				new SqlParameter("@xmpzh",this.txtxmpzh.Text),
				new SqlParameter("@xmmc",this.txtxmmc.Text),
				new SqlParameter("@xmfzr",this.txtxmfzr.Text),
				new SqlParameter("@fzrszdw",this.txtfzrszdw.Text),
				new SqlParameter("@qsn",this.txtqsn.Text),
				new SqlParameter("@qsy",qsy),
				new SqlParameter("@zzn",this.txtzzn.Text),
				new SqlParameter("@zzy",zzy),
				new SqlParameter("@xmzjf",xmzjf),
				new SqlParameter("@sfjt",sfjt),
				new SqlParameter("@jtn",this.txtjtn.Text),
				new SqlParameter("@jty",jty),
				new SqlParameter("@xmdkqk",this.txtxmdkqk.Text),
				new SqlParameter("@xmzcy",this.txtxmzcy.Text),
				new SqlParameter("@bz",this.txtbz.Text),
				new SqlParameter("@id",ts.IsNull(Request.QueryString["id"],"").ToString())
			};
			// On failure the message is shown and the method returns, so the user stays on the
			// form with the entered values.
			try
			{
				SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,strSql,parms);
			}
			catch(Exception ex)
			{
			   PageCtrl.ShowMessage(this,"保存出错！错误信息："+ex.Message);
			   return;
			}		
			// Reached only after a successful save.
			Response.Redirect("zdxkjbxx_xkxm.aspx");
		}

		private void txtxmzjf_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				// The parsed value is discarded; the call only tests whether the trimmed text is a
				// valid decimal.
				decimal money=decimal.Parse(this.txtxmzjf.Text.Trim().ToString());
			}
			catch
			{
				PageCtrl.ShowMessage(this,"项目总经费栏，请输入数值！");
				// An empty box also fails to parse and shows the message, but leaves the flag
				// false, so the save proceeds with 0; "12a" sets the flag true and blocks the
				// save.
				xmzjfInvalid=this.txtxmzjf.Text.Trim()!="";
				this.txtxmzjf.Text="";
			}
		}
	}
}
