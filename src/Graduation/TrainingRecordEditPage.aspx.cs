/*
 * Edits an existing LXGCXXB record chosen by the "id" query-string value. The first load copies
 * the record into the form and shows a link to its attachment. Saving builds a fresh details
 * object from the form and passes it to Update. A new upload replaces the attachment name, and the
 * earlier name in txtfj is kept otherwise. On success the user returns to RecordListPage.aspx.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using LogicLayer;
namespace Gmis.Graduation
{
	/// <summary>
	/// TrainingRecordEditPage 的摘要说明。
	/// </summary>
	public class TrainingRecordEditPage : System.Web.UI.Page
	{
		Belbedor.Common.Tools ts = new Belbedor.Common.Tools();		// 常用工具
		LXGCXXB lxgcxxb = new LXGCXXB();
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.TextBox txtbt;
		protected System.Web.UI.WebControls.RequiredFieldValidator ReqName;
		protected System.Web.UI.WebControls.TextBox txtid;
		protected System.Web.UI.WebControls.TextBox txtfbdw;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator4;
		protected System.Web.UI.WebControls.TextBox txtfbrq;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator2;
		protected System.Web.UI.WebControls.ValidationSummary valSum;
		protected System.Web.UI.HtmlControls.HtmlInputFile filefj;
		protected System.Web.UI.WebControls.TextBox txtBH;
		protected System.Web.UI.WebControls.TextBox txtXM;
		protected System.Web.UI.WebControls.TextBox txtDW;
		protected System.Web.UI.WebControls.TextBox txtKTMC;
		protected System.Web.UI.WebControls.TextBox txtLXLB;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator1;
		protected System.Web.UI.WebControls.HyperLink linkfj;
		protected System.Web.UI.WebControls.TextBox txtfj;
		protected System.Web.UI.WebControls.TextBox txtJZRQ;
		private void Page_Load(object sender, System.EventArgs e)
		{
			// The fields are filled only on the first request, so postbacks keep the user's edits.
			if(!Page.IsPostBack)
			{ 
				// A missing id is passed on as an empty string.
				LogicLayer.LXGCXXBDetails details = lxgcxxb.GetDetails(ts.IsNull(Request.QueryString["id"],"").ToString());

				txtBH.Text = details.XH;
				txtXM.Text = details.XM;
				txtDW.Text = details.DW;
				txtKTMC.Text = details.KTMC;
				txtLXLB.Text = details.LXLB;

				#region 显示附件
				// An empty FJ leaves the link without a URL or text.
				linkfj.NavigateUrl = details.FJ==""?"":"UploadFiles/"+details.FJ;
				linkfj.Text = details.FJ==""?"":"点击查看附件:"+details.FJ;
				// The stored file name is kept in txtfj so a save without a new upload can write
				// it back.
				txtfj.Text = details.FJ;		
				#endregion	

				txtfbrq.Text = details.SJ;	
				txtJZRQ.Text = details.JZRQ;
					
			}
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// 初始化设计器支持所需的
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{

				// Every field is taken from the form, so the record is rewritten with the current
				// values of all these boxes.
				LogicLayer.LXGCXXBDetails details = new LogicLayer.LXGCXXBDetails();

				details.XH = txtBH.Text;
				details.XM = txtXM.Text;
				details.DW = txtDW.Text;
				details.KTMC = txtKTMC.Text;
				details.LXLB = txtLXLB.Text;

				details.SJ = txtfbrq.Text;	
				details.JZRQ=txtJZRQ.Text;
				
				string fj=UploadFile();		
				// UploadFile returns "" for no file or a rejected name, and in that case the
				// earlier attachment name is kept.
				if(fj!="")
					details.FJ=fj;
				else
					details.FJ=txtfj.Text;


				try
				{
					// The redirect runs only if Update does not throw; otherwise the user stays on
					// the page with an alert.
					lxgcxxb.Update(details);
					Response.Redirect("RecordListPage.aspx");
				}
				catch(Exception ee)
				{
					Response.Write("<script language=javascript>alert('保存出错!"+ts.StringToAlert(ee.Message)+"');</script>");
				}
		
		}

		private string UploadFile()
		{
			
			if(filefj.PostedFile.ContentLength >0)
			{ 
				// 取文件名称
				string strFileName = filefj.PostedFile.FileName;
				// Strips the client path and trailing dots and spaces before the extension is
				// read.
				strFileName = System.IO.Path.GetFileName(strFileName).TrimEnd('.', ' ');
				string strExt = System.IO.Path.GetExtension(strFileName).ToLower();
				// An empty name or a listed extension returns "", so the earlier attachment is
				// kept.
				if(strFileName == "" || System.Array.IndexOf(new string[]{".aspx",".asp",".asa",".ascx",".ashx",".asmx",".axd",".asax",".cer",".cdx",".config",".cshtml",".vbhtml",".svc",".soap",".rem",".xamlx",".shtml",".shtm",".stm",".php",".jsp",".pl",".cgi"}, strExt) >= 0)
				{
					return "";
				}
				int nFileLen = filefj.PostedFile.ContentLength;
				string strFileType = filefj.PostedFile.ContentType;
				string sSaveDir ;
				sSaveDir = "./UploadFiles/";

				sSaveDir = Server.MapPath(sSaveDir);
				// An existing file of the same name is not reused; a 32-character hex GUID prefix
				// makes the stored name unique.
				if(System.IO.File.Exists(sSaveDir+"/"+strFileName))
					strFileName = System.Guid.NewGuid().ToString("N") + "_" + strFileName;
				filefj.PostedFile.SaveAs(sSaveDir+"/"+strFileName);
				return strFileName;
			}
				else
			{
				return "";
			}
		}
	}
}
