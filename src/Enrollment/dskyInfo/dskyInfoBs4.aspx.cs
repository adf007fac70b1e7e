/*
 * Shows and saves one summary record per user in xk_bsdssqb_jwnqkhz, made of twenty-one text boxes
 * that map one to one onto fields of xk_bsdssqb_jwnqkhzDetails. Page_Load fills the boxes from
 * jwnqkhz.GetDetails on the first request, and SaveInfo copies them back. Both save buttons call
 * SaveInfo. Saving first looks the userid up to choose between Add and Update, and any exception
 * during the save is shown as an alert instead of ending the request.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using GmisData;
using LogicLayer;


namespace Gmis.Enrollment.dskyInfo
{
	/// <summary>
	///		dskyInfoBs4 的摘要说明。
	/// </summary>
	public class dskyInfoBs4 : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.ImageButton cmdSaveExi;
		protected System.Web.UI.WebControls.ImageButton cmdExit;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.ImageButton Imagebutton1;

		/// <summary>
		/// This single instance does both the GetDetails call on load and the Add or Update on
		/// save.
		/// </summary>
		LogicLayer.xk_bsdssqb_jwnqkhz jwnqkhz=new LogicLayer.xk_bsdssqb_jwnqkhz();
		/// <summary>
		/// This class derives from Page rather than PageBase, so it declares its own ts field for
		/// the helper calls below.
		/// </summary>
		Tools ts=new Tools();
		protected System.Web.UI.WebControls.TextBox txtHBSJJ;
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
			// Runs on every request with the Action query-string value, before the first-load
			// check.
			PageCtrl.EnterCtrl(this,((ts.IsNull(Request.QueryString["Action"],""))).ToString());
			//判断是否第一次载入本页
			if (!this.IsPostBack ) {
				// Only a non-empty id triggers loading; otherwise the boxes keep whatever the
				// markup gives them.
				if(ts.IsNull(Request.QueryString["id"],"").ToString() !="")
				{//如果ID不为空，则进行查询，并绑定data
					// Each Details field goes to the box with the same name in upper case. A field
					// added to the Details class needs a line here and one in SaveInfo to be shown
					// and saved.
					LogicLayer.xk_bsdssqb_jwnqkhzDetails jwnqkhzDt=jwnqkhz.GetDetails(ts.IsNull(Request.QueryString["id"],"").ToString());
					txtHGJJJ.Text=jwnqkhzDt.hgjjj;
					txtFBLW.Text=jwnqkhzDt.fblw;
					txtSDJSSL.Text=jwnqkhzDt.sdjssl;
					txtCBZZ.Text=jwnqkhzDt.cbzz;
					txtCBJC.Text=jwnqkhzDt.cbjc;
					txtJJXM.Text=jwnqkhzDt.jjxm;
					txtWCGJXM.Text=jwnqkhzDt.wcgjxm;
					txtWCSBXM.Text=jwnqkhzDt.wcsbxm;
					txtQTXM.Text=jwnqkhzDt.qtxm;
					txtCDGJJJXM.Text=jwnqkhzDt.cdgjjjxm;
					txtCDGJXM.Text=jwnqkhzDt.cdgjxm;
					txtCDSBXM.Text=jwnqkhzDt.cdsbxm;
					txtCDQTXM.Text=jwnqkhzDt.cdqtxm;
					txtJFDK.Text=jwnqkhzDt.jfdk;
					txtXYJF.Text=jwnqkhzDt.xyjf;
					txtPYSS.Text=jwnqkhzDt.pyss;
					txtXZPYBS.Text=jwnqkhzDt.xzpybs;
					txtXZBRDW.Text=jwnqkhzDt.xzbrdw;
					txtXZBRDWGZ.Text=jwnqkhzDt.xzbrdwgz;
					txtXZBRDWZZ.Text=jwnqkhzDt.xzbrdwzz;
					txtHBSJJ.Text=jwnqkhzDt.hbsjj;
				}
				
			}
		}

		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// Handlers are wired before base.OnInit, so Page_Load is attached before Load is
			// raised.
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
		private void Imagebutton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			SaveInfo("");
		}
		/// <summary>
		/// Builds a Details object from every box, then stores it with Add or Update.
		/// </summary>
		private void SaveInfo(string Type)
		{
			//初始化xk_bsdssqb_jwnqkhzDetails类
			LogicLayer.xk_bsdssqb_jwnqkhzDetails jwnqkhzDt=new LogicLayer.xk_bsdssqb_jwnqkhzDetails();

			// userid is the query-string id, which is also what the existence lookup below
			// searches for, so the lookup and the saved record refer to the same user.
			jwnqkhzDt.userid=ts.IsNull(Request.QueryString["id"],"").ToString();
			jwnqkhzDt.hgjjj=txtHGJJJ.Text;
			jwnqkhzDt.fblw=txtFBLW.Text;
			jwnqkhzDt.sdjssl=txtSDJSSL.Text;
			jwnqkhzDt.cbzz=txtCBZZ.Text;
			jwnqkhzDt.cbjc=txtCBJC.Text;
			jwnqkhzDt.jjxm=txtJJXM.Text;
			jwnqkhzDt.wcgjxm=txtWCGJXM.Text;
			jwnqkhzDt.wcsbxm=txtWCSBXM.Text;
			jwnqkhzDt.qtxm=txtQTXM.Text;
			jwnqkhzDt.cdgjjjxm=txtCDGJJJXM.Text;
			jwnqkhzDt.cdgjxm=txtCDGJXM.Text;
			jwnqkhzDt.cdsbxm=txtCDSBXM.Text;
			jwnqkhzDt.cdqtxm=txtCDQTXM.Text;
			// jfdk and xyjf are the only fields with a default. Only an exactly empty box becomes
			// "0"; a box holding a single space is stored as " ", since no trim happens.
			if(txtJFDK.Text !="")
				jwnqkhzDt.jfdk=txtJFDK.Text;
			else
				jwnqkhzDt.jfdk="0";
			if(txtXYJF.Text !="")
				jwnqkhzDt.xyjf=txtXYJF.Text;
			else
				jwnqkhzDt.xyjf="0";
			jwnqkhzDt.pyss=txtPYSS.Text;
			jwnqkhzDt.xzpybs=txtXZPYBS.Text;
			jwnqkhzDt.xzbrdw=txtXZBRDW.Text;
			jwnqkhzDt.xzbrdwgz=txtXZBRDWGZ.Text;
			jwnqkhzDt.xzbrdwzz=txtXZBRDWZZ.Text;
			jwnqkhzDt.hbsjj=txtHBSJJ.Text;
			
			try
			{//判断是增加还是编辑数据
				// The lookup sits inside the try, so a database error here is also shown as an
				// alert, and neither Add nor Update runs. On a first save nothing is found and Add
				// runs; later saves find the userid and Update runs.
				string id1 = (string)SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text, "select userid from xk_bsdssqb_jwnqkhz where userid='" + ts.IsNull(Request.QueryString["id"],"").ToString().Replace("'","''")+ "' ");
				if(ts.IsNull(id1,"").ToString()=="")
					jwnqkhz.Add(jwnqkhzDt);
				else
					jwnqkhz.Update(jwnqkhzDt);
			}
			catch(Exception ex)
			{
				//显示错误信息
				Response.Write("<script language=javascript>alert('保存出错!" + ts.StringToAlert(ex.Message) +"');</script>");
			}
		}

		private void cmdExit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Leaves the page without saving.
			Response.Redirect("../../index.aspx");
		}

		private void cmdSaveExi_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Runs the same save as Imagebutton1_Click.
			SaveInfo("Exit");
		}
	}
}
