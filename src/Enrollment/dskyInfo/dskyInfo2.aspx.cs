/*
 * Shows one summary record in xk_ssdssqb_jsnqkhz, keyed by the userid from the id query-string
 * value, as eleven text boxes. On the first request it loads the record through
 * PersonalSummaryLogic when an id is present, and postbacks keep what the user typed. Both save
 * buttons call SaveInfo, which copies the boxes into a PersonalSummaryDetails and then adds or
 * updates depending on whether a row with that userid already exists. The exit button redirects to
 * the index page two folders up.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Belbedor.Common;
using LogicLayer;
using GmisData;
using System.Data.SqlClient;


namespace Gmis.Enrollment.dskyInfo
{
	/// <summary>
	/// dskyInfo2 的摘要说明。
	/// </summary>
	public class dskyInfo2 : System.Web.UI.Page
	{

		protected System.Web.UI.WebControls.ImageButton cmdSaveExi;
		protected System.Web.UI.WebControls.ImageButton cmdExit;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.ImageButton Imagebutton1;
		protected System.Web.UI.WebControls.TextBox txtHGJJJ;
		protected System.Web.UI.WebControls.TextBox txtHBSJJ;
		protected System.Web.UI.WebControls.TextBox txtFBZW;
		protected System.Web.UI.WebControls.TextBox txtCBZZ;
		protected System.Web.UI.WebControls.TextBox txtCBJC;
		protected System.Web.UI.WebControls.TextBox txtWCGJXM;
		protected System.Web.UI.WebControls.TextBox txtWCSBXM;
		protected System.Web.UI.WebControls.TextBox txtJFDK;
		protected System.Web.UI.WebControls.TextBox txtCDGJXM;
		protected System.Web.UI.WebControls.TextBox txtCDSBXM;
		protected System.Web.UI.WebControls.TextBox txtXYJF;
		/// <summary>
		/// Used by SaveInfo for both add and update; Page_Load creates its own PersonalSummaryLogic
		/// instance for loading.
		/// </summary>
		private LogicLayer.PersonalSummaryLogic jsnqkhz = new PersonalSummaryLogic();
		Belbedor.Common.Tools ts = new Tools();
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			//在此处放置用户代码以初始化页面
            if(!IsPostBack)
            {
                // Unlike the grid pages, this page calls EnterCtrl only on the first request.
                PageCtrl.EnterCtrl(this, ts.IsNull(Request.QueryString["Action"], "").ToString());
                if (ts.IsNull(Request.QueryString["id"], "").ToString() != "")
                {
                    // The boxes are filled field by field; txtFBZW is paired with fblw here and
                    // again in SaveInfo.
                    PersonalSummaryDetails jdetails = new PersonalSummaryLogic().GetDetails(Request.QueryString["id"].ToString());

                    txtHGJJJ.Text = jdetails.hgjjj;
                    txtHBSJJ.Text = jdetails.hbsjj;
                    txtFBZW.Text = jdetails.fblw;
                    txtCBZZ.Text = jdetails.cbzz;
                    txtCBJC.Text = jdetails.cbjc;
                    txtWCGJXM.Text = jdetails.wcgjxm;
                    txtWCSBXM.Text = jdetails.wcsbxm;
                    txtJFDK.Text = jdetails.jfdk;
                    txtCDGJXM.Text = jdetails.cdgjxm;
                    txtCDSBXM.Text = jdetails.cdsbxm;
                    txtXYJF.Text = jdetails.xyjf;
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
			//保存按钮
			SaveInfo("");
		}
		private void SaveInfo(string Type)
		{
			//保存按钮调用的保存函数
			PersonalSummaryDetails jdetails=new PersonalSummaryDetails();
			jdetails.userid=ts.IsNull(Request.QueryString["id"],"").ToString();
			jdetails.hgjjj=txtHGJJJ.Text;
			jdetails.hbsjj=txtHBSJJ.Text;
			jdetails.cbjc=txtCBJC.Text;
			jdetails.fblw=txtFBZW.Text;
			jdetails.cbzz=txtCBZZ.Text;
			jdetails.wcgjxm=txtWCGJXM.Text;
			jdetails.wcsbxm=txtWCSBXM.Text;
			// An empty jfdk or xyjf is stored as "0" rather than as an empty string. A blank
			// txtJFDK saves jfdk as "0", while "12" is saved as typed. Every other box is saved
			// exactly as typed, including when it is empty.
			if(txtJFDK.Text!="")
				jdetails.jfdk=txtJFDK.Text;
			else
				jdetails.jfdk="0";
			jdetails.cdgjxm=txtCDGJXM.Text;
			jdetails.cdsbxm=txtCDSBXM.Text;
			if(txtXYJF.Text!="")
				jdetails.xyjf=txtXYJF.Text;
			else
				jdetails.xyjf="0";

			//进行添加或修改操作
			try
			{
				//判断此记录是否已经存在，是则是修改，不是则是添加。
				string str=(string)SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select userid from xk_ssdssqb_jsnqkhz where userid=@userid ",new SqlParameter("@userid",ts.IsNull(Request.QueryString["id"],"").ToString()));
				if(ts.IsNull(str,"").ToString()=="")
					jsnqkhz.Add(jdetails);
				else
					jsnqkhz.Update(jdetails);
			}
			catch (Exception ee)
			{
				// Any exception from the lookup or the save is shown as a browser alert, and the
				// page keeps its current input.
				Response.Write("<script language=javascript>alert('保存出错!"+ts.StringToAlert(ee.Message)+"');</script>");	
			}
		}

		private void cmdExit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//返回按钮;
			Response.Redirect("../../index.aspx");	
		}

		private void cmdSaveExi_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//保存并退出按钮
			SaveInfo("Exit");
		
		}
	}
}
