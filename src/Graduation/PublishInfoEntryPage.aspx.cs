/*
 * Edits the single publish-info record with type code "5", adding it if it does not exist yet.
 * Each request loads that record through PublishInfo and keeps its LXM and ID in static fields.
 * The first load fills the form from the record. cmdAdd_Click then calls Update when the record
 * exists and Add when it does not. An optional attachment is saved under UploadFiles, and only its
 * file name is stored with the record.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using LogicLayer;
using GmisData;

namespace Gmis.Graduation
{
	/// <summary>
	/// PublishInfoEntryPage 的摘要说明。
	/// </summary>
	public class PublishInfoEntryPage : System.Web.UI.Page
	{
		Belbedor.Common.Tools ts = new Belbedor.Common.Tools();
		PublishInfo _publisthinfo = new PublishInfo();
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
		protected HTMLEditor HTMLEditor1;
		/// <summary>
		/// Being static, this field belongs to the type rather than the page instance. Page_Load
		/// sets it on every request before cmdAdd_Click reads it.
		/// </summary>
		private static string sID;
		protected System.Web.UI.WebControls.HyperLink linkfj;
		protected System.Web.UI.WebControls.TextBox txtfj;
		protected System.Web.UI.WebControls.TextBox txtJZRQ;
		private static string sLXM;
		private void Page_Load(object sender, System.EventArgs e)
		{
			// This runs on postbacks too, so sLXM and sID are refreshed before the save handler
			// decides between Update and Add. The fixed code "5" matches the LXM written on save.
			LogicLayer.PublishInfoDetails lxgcxxlrdetails = _publisthinfo.GetDetailsLXM(ts.IsNull("5","").ToString());
			sLXM = lxgcxxlrdetails.LXM;
			sID = lxgcxxlrdetails.ID;

			if(!Page.IsPostBack)
			{
				// A null LXM means no record of this type exists, so the form stays empty.
				if(sLXM !=null)
				{
					txtfbdw.Text = lxgcxxlrdetails.FBDW;
					txtfbrq.Text = lxgcxxlrdetails.FBRQ;
					HTMLEditor1.Text = lxgcxxlrdetails.XXNR;
					txtJZRQ.Text = lxgcxxlrdetails.JZRQ;
					sID = lxgcxxlrdetails.ID;

					#region 显示附件
					// An empty FJ gives a link with no URL and no text.
					linkfj.NavigateUrl = lxgcxxlrdetails.FJ==""?"":"UploadFiles/"+lxgcxxlrdetails.FJ;
					linkfj.Text = lxgcxxlrdetails.FJ==""?"":"点击查看附件:"+lxgcxxlrdetails.FJ;
					txtfj.Text = lxgcxxlrdetails.FJ;		
					#endregion		
				}
						//系统时间赋值
				txtfbrq.Text = System.DateTime.Now.ToString("yyyy-MM-dd");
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
			LogicLayer.PublishInfoDetails details = new LogicLayer.PublishInfoDetails();
			// The existing-record branch keeps the loaded ID. The add branch sends an empty ID.
			if(sLXM != null)
			{
				details.ID = sID;
				details.BT = txtbt.Text;
				details.LXM = "5";
				details.FBRQ = txtfbrq.Text;
				details.FBDW = txtfbdw.Text;
				details.XXNR = this.HTMLEditor1.Text;
				string sFJ = this.UploadFile();
				// A newly uploaded file wins; otherwise the previous name held in txtfj is kept.
				details.FJ = sFJ == "" ? txtfj.Text : sFJ;
				details.JZRQ = txtJZRQ.Text;

				try
				{
					_publisthinfo.Update(details);
				}
				catch(Exception ee)
				{
					Response.Write("<script language=javascript>alert('保存出错!"+ts.StringToAlert(ee.Message)+"');</script>");
				}
			}
			else
			{
				
				details.ID = "";
				details.BT = txtbt.Text;
				details.LXM = "5";
				details.FBRQ = txtfbrq.Text;
				details.FBDW = txtfbdw.Text;
				details.XXNR = this.HTMLEditor1.Text;
				// On add there is no earlier attachment, so a rejected or missing upload stores
				// "".
				details.FJ = this.UploadFile();
				details.JZRQ = txtJZRQ.Text;

				try
				{
					_publisthinfo.Add(details);
				}
				catch(Exception ee)
				{
					Response.Write("<script language=javascript>alert('保存出错!"+ts.StringToAlert(ee.Message)+"');</script>");
				}
			}
		}
		private string UploadFile()
		{
			
			// A ContentLength of 0 means no file was chosen, and "" is returned.
			if(filefj.PostedFile.ContentLength >0)
			{ 
				// 取文件名称
				string strFileName = filefj.PostedFile.FileName;
				// Drops the client path and trailing dots and spaces, e.g. "C:\docs\a.pdf. "
				// becomes "a.pdf".
				strFileName = System.IO.Path.GetFileName(strFileName).TrimEnd('.', ' ');
				// Names containing ':' or ';', or with a listed extension, are not saved. The
				// caller treats the "" result as "no upload".
				if(strFileName.IndexOf(':') >= 0 || strFileName.IndexOf(';') >= 0 || IsExecutableType(strFileName))
				{
					return "";
				}
				int nFileLen = filefj.PostedFile.ContentLength;
				string strFileType = filefj.PostedFile.ContentType;
				string sSaveDir ;
				sSaveDir = "./UploadFiles/";

				sSaveDir = Server.MapPath(sSaveDir);
				filefj.PostedFile.SaveAs(sSaveDir+"/"+strFileName);
				return strFileName;
			}
				else
			{
				return "";
			}
		}

		private static bool IsExecutableType(string fileName)
		{
			// The extension is lowercased, so "Report.ASPX" gives ".aspx" and matches. A name
			// without an extension gives "" and does not match.
			string ext = System.IO.Path.GetExtension(fileName).ToLower();
			string[] blocked = {".aspx", ".asp", ".asa", ".asax", ".ascx", ".ashx", ".asmx", ".axd", ".cer", ".config", ".master", ".svc", ".soap", ".rem", ".shtml", ".shtm", ".stm", ".cshtml", ".vbhtml", ".php", ".jsp"};
			return Array.IndexOf(blocked, ext) >= 0;
		}
	}
}
