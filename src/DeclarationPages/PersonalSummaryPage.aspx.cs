/*
 * Loads and saves the applicant's summary form, a single xk_bsdssqb_jwnqkhz record of 21 text
 * fields, through the LogicLayer xk_bsdssqb_jwnqkhz class. On the first request, Page_Load picks a
 * user id from the id query value, or else from session key bsdssqbuserid, and copies the stored
 * fields into the boxes. Both save buttons go through SaveInfo. It builds a details object from
 * the boxes and adds or updates depending on whether a row exists for the session id. With Type
 * "Exit" it also clears the session id and returns to the index page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Gmis.DeclarationPages
{
	/// <summary>
	/// PersonalSummaryPage 的摘要说明。
	/// </summary>
	public class PersonalSummaryPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.ImageButton cmdSaveExi;
		protected System.Web.UI.WebControls.ImageButton cmdExit;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.ImageButton Imagebutton1;
		/// <summary>
		/// This page inherits System.Web.UI.Page directly, unlike the other pages here, so it keeps
		/// its own Tools instance for IsNull and StringToAlert.
		/// </summary>
		Belbedor.Common.Tools ts = new Belbedor.Common.Tools();
		protected System.Web.UI.WebControls.TextBox HbsjjBox;
		protected bsdssqbTab SsdssqbTab1;
		protected System.Web.UI.WebControls.TextBox txtHGJJJ;
		protected System.Web.UI.WebControls.TextBox txtFBLW;
		protected System.Web.UI.WebControls.TextBox txtSDJSSL;
		protected System.Web.UI.WebControls.TextBox txtCBJC;
		protected System.Web.UI.WebControls.TextBox txtJJXM;
		protected System.Web.UI.WebControls.TextBox txtWCGJXM;
		protected System.Web.UI.WebControls.TextBox txtWCSBXM;
		protected System.Web.UI.WebControls.TextBox txtQTXM;
		protected System.Web.UI.WebControls.TextBox txtCDGJJJXM;
		protected System.Web.UI.WebControls.TextBox txtCDGJXM;
		protected System.Web.UI.WebControls.TextBox txtCDSBXM;
		protected System.Web.UI.WebControls.TextBox txtCDQTXM;
		protected System.Web.UI.WebControls.TextBox txtJFDK;
		protected System.Web.UI.WebControls.TextBox txtXYJF;
		protected System.Web.UI.WebControls.TextBox txtPYSS;
		protected System.Web.UI.WebControls.TextBox txtXZPYBS;
		protected System.Web.UI.WebControls.TextBox txtXZBRDW;
		protected System.Web.UI.WebControls.TextBox txtXZBRDWGZ;
		protected System.Web.UI.WebControls.TextBox txtXZBRDWZZ;
		protected System.Web.UI.WebControls.TextBox txtCBZZ;
		

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			// 申报人基本信息登录判断
			PageCtrl.EnterCtrl(this, ts.IsNull(Request.QueryString["Action"],"").ToString());

		
			// This page passes 4 to the tab strip; the list page passes 5 and the research page
			// passes 3.
			SsdssqbTab1.SetHotTab(4);
			
			if (!this.Page.IsPostBack)
			{
				this.ViewState["sid"] = ts.IsNull(Session["bsdssqbuserid"],"").ToString();
				this.ViewState["sid"]=(String)GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(),
					System.Data.CommandType.Text, "select userid from xk_bsdssqb_jwnqkhz where userid='" + this.ViewState["sid"].ToString().Replace("'", "''") + "'");
				// The nested ifs decide the id that is finally loaded: a non-empty id query value
				// wins, then a non-empty session id, and otherwise an empty string, which skips
				// loading. For example, no id query value and session id A1 gives A1.
				if  (ts.IsNull(Request.QueryString["id"],"").ToString() == "")
					if  (ts.IsNull(Session["bsdssqbuserid"],"").ToString() == "")
					this.ViewState["sid"]="";
				else
					this.ViewState["sid"]=ts.IsNull(Session["bsdssqbuserid"],"").ToString();
				else
					this.ViewState["sid"]=ts.IsNull(Request.QueryString["id"],"").ToString();
					
				if  (ts.IsNull(this.ViewState["sid"],"").ToString() != "")
				{
					// Each stored field goes to the box named after it, except hbsjj, which goes
					// to HbsjjBox.
					LogicLayer.xk_bsdssqb_jwnqkhzDetails m_xk_bsdssqb_jwnqkhzDetails = new LogicLayer.xk_bsdssqb_jwnqkhz().GetDetails(this.ViewState["sid"].ToString());
					this.txtHGJJJ.Text=m_xk_bsdssqb_jwnqkhzDetails.hgjjj;
					this.txtFBLW.Text=m_xk_bsdssqb_jwnqkhzDetails.fblw;
					this.txtSDJSSL.Text=m_xk_bsdssqb_jwnqkhzDetails.sdjssl;
					this.txtCBZZ.Text=m_xk_bsdssqb_jwnqkhzDetails.cbzz;
					this.txtCBJC.Text=m_xk_bsdssqb_jwnqkhzDetails.cbjc;
					this.txtJJXM.Text=m_xk_bsdssqb_jwnqkhzDetails.jjxm;
					this.txtWCGJXM.Text=m_xk_bsdssqb_jwnqkhzDetails.wcgjxm;
					this.txtWCSBXM.Text=m_xk_bsdssqb_jwnqkhzDetails.wcsbxm;
					this.txtQTXM.Text=m_xk_bsdssqb_jwnqkhzDetails.qtxm;
					this.txtCDGJJJXM.Text=m_xk_bsdssqb_jwnqkhzDetails.cdgjjjxm;
					this.txtCDGJXM.Text=m_xk_bsdssqb_jwnqkhzDetails.cdgjxm;
					this.txtCDSBXM.Text=m_xk_bsdssqb_jwnqkhzDetails.cdsbxm;
					this.txtCDQTXM.Text=m_xk_bsdssqb_jwnqkhzDetails.cdqtxm;
					this.txtJFDK.Text=m_xk_bsdssqb_jwnqkhzDetails.jfdk;
					this.txtXYJF.Text=m_xk_bsdssqb_jwnqkhzDetails.xyjf;
					this.txtPYSS.Text=m_xk_bsdssqb_jwnqkhzDetails.pyss;
					this.txtXZPYBS.Text=m_xk_bsdssqb_jwnqkhzDetails.xzpybs;
					this.txtXZBRDW.Text=m_xk_bsdssqb_jwnqkhzDetails.xzbrdw;
					this.txtXZBRDWGZ.Text=m_xk_bsdssqb_jwnqkhzDetails.xzbrdwgz;
					this.txtXZBRDWZZ.Text=m_xk_bsdssqb_jwnqkhzDetails.xzbrdwzz;
					this.HbsjjBox.Text=m_xk_bsdssqb_jwnqkhzDetails.hbsjj;

																
				}

			}

		}

		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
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
			this.Imagebutton1.Click += new System.Web.UI.ImageClickEventHandler(this.Imagebutton1_Click);
			this.cmdSaveExi.Click += new System.Web.UI.ImageClickEventHandler(this.cmdSaveExi_Click);
			this.cmdExit.Click += new System.Web.UI.ImageClickEventHandler(this.cmdExit_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Imagebutton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
				// An empty Type saves and keeps the user on the page.
				SaveInfo("");						
		}

		private void SaveInfo(string Type)
		{
			LogicLayer.xk_bsdssqb_jwnqkhzDetails m_xk_bsdssqb_jwnqkhzDetails=new LogicLayer.xk_bsdssqb_jwnqkhzDetails();
			// The session id, not the id used when loading, becomes the saved userid, so a record
			// opened through the id query value is written under the session's user.
			m_xk_bsdssqb_jwnqkhzDetails.userid=ts.IsNull(Session["bsdssqbuserid"],"").ToString();
			m_xk_bsdssqb_jwnqkhzDetails.hgjjj=this.txtHGJJJ.Text;
			m_xk_bsdssqb_jwnqkhzDetails.fblw=this.txtFBLW.Text;
			m_xk_bsdssqb_jwnqkhzDetails.sdjssl=this.txtSDJSSL.Text;
			m_xk_bsdssqb_jwnqkhzDetails.cbzz=this.txtCBZZ.Text;
			m_xk_bsdssqb_jwnqkhzDetails.cbjc=this.txtCBJC.Text;
			m_xk_bsdssqb_jwnqkhzDetails.jjxm=this.txtJJXM.Text;
			m_xk_bsdssqb_jwnqkhzDetails.wcgjxm=this.txtWCGJXM.Text;
			m_xk_bsdssqb_jwnqkhzDetails.wcsbxm=this.txtWCSBXM.Text;
			m_xk_bsdssqb_jwnqkhzDetails.qtxm=this.txtQTXM.Text;
			m_xk_bsdssqb_jwnqkhzDetails.cdgjjjxm=this.txtCDGJJJXM.Text;
			m_xk_bsdssqb_jwnqkhzDetails.cdgjxm=this.txtCDGJXM.Text;
			m_xk_bsdssqb_jwnqkhzDetails.cdsbxm=this.txtCDSBXM.Text;
			m_xk_bsdssqb_jwnqkhzDetails.cdqtxm=this.txtCDQTXM.Text;
			// Blank jfdk and xyjf are stored as "0", not as empty: an empty txtJFDK saves "0",
			// while "12" saves "12". The other fields are saved as typed.
			if  (this.txtJFDK.Text!="")
				m_xk_bsdssqb_jwnqkhzDetails.jfdk=this.txtJFDK.Text;
			else
				m_xk_bsdssqb_jwnqkhzDetails.jfdk="0";
			if  (this.txtXYJF.Text!="")
				m_xk_bsdssqb_jwnqkhzDetails.xyjf=this.txtXYJF.Text;
			else
				m_xk_bsdssqb_jwnqkhzDetails.xyjf="0";
			m_xk_bsdssqb_jwnqkhzDetails.pyss=this.txtPYSS.Text;
			m_xk_bsdssqb_jwnqkhzDetails.xzpybs=this.txtXZPYBS.Text;
			m_xk_bsdssqb_jwnqkhzDetails.xzbrdw=this.txtXZBRDW.Text;
			m_xk_bsdssqb_jwnqkhzDetails.xzbrdwgz=this.txtXZBRDWGZ.Text;
			m_xk_bsdssqb_jwnqkhzDetails.xzbrdwzz=this.txtXZBRDWZZ.Text;
			m_xk_bsdssqb_jwnqkhzDetails.hbsjj=this.HbsjjBox.Text;

			try
			{
				// With a session id, an existence query picks Add when it returns no userid
				// (IsNull turns null into an empty string) and Update otherwise. Without a session
				// id, the code calls Update.
				if  (ts.IsNull(Session["bsdssqbuserid"],"").ToString() != "")
				{

					String sSqlUserID="select userid from xk_bsdssqb_jwnqkhz where userid='"+ ts.IsNull(Session["bsdssqbuserid"],"").ToString().Replace("'", "''") + "' ";
					String sUserID=(String)GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(),
						System.Data.CommandType.Text, sSqlUserID);
					if  (ts.IsNull(sUserID,"").ToString() == "")
						this.jwnqkhz.Add(m_xk_bsdssqb_jwnqkhzDetails);
					else
						this.jwnqkhz.Update(m_xk_bsdssqb_jwnqkhzDetails);
				}
				else
					this.jwnqkhz.Update(m_xk_bsdssqb_jwnqkhzDetails);

				// Only the save-and-exit button passes "Exit", so only that path clears the
				// session and redirects.
				if (Type=="Exit")
				{
                    Session.Remove("bsdssqbuserid");
					Response.Redirect("../../index.aspx");
				}
			}
			catch(Exception ex)
			{

				// Any exception from the save is shown in a script alert. StringToAlert is applied
				// to the message before it goes inside the quoted alert text.
				Response.Write("<script language=javascript>alert('保存出错!" + ts.StringToAlert(ex.Message) + "');</script>");
			}
		}

		private void cmdExit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
            // Leaves without saving anything typed since the last save.
            Session.Remove("bsdssqbuserid");
			Response.Redirect("../../index.aspx");
		}

		private void cmdSaveExi_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			SaveInfo("Exit");
		}

		/// <summary>
		/// A single logic-layer instance for each page object, used by both the Add and the Update
		/// calls in SaveInfo.
		/// </summary>
		LogicLayer.xk_bsdssqb_jwnqkhz jwnqkhz = new LogicLayer.xk_bsdssqb_jwnqkhz();




	}
}
