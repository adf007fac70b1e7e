/*
 * Adds a new published-info record with LXM "1" from the form, with an optional attachment, and
 * then goes to fbzsjzInfoalist.aspx. Page_Load fills the publish date with today's date on the
 * first request. The add button's handler stores the uploaded file first through UploadFile and
 * puts the returned name in FJ. It then passes the record to PublishInfo.Add, and an exception
 * from the save is shown to the user in a script alert.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Nsoft.Common;
using ts=Nsoft.Common.Tools;
using GmisData;
using LogicLayer;

namespace Gmis.Admissions
{
	public class PublishAdmissionInfoAdd : System.Web.UI.Page
	{
		/// <summary>
		/// This instance field named ts supplies StringToAlert, which formats the error text for
		/// the alert.
		/// </summary>
		Nsoft.Common.Tools ts=new Nsoft.Common.Tools();
		LogicLayer.PublishInfo _publisthinfo=new LogicLayer.PublishInfo();
	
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
		protected System.Web.UI.WebControls.TextBox txtjzrq;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator1;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Skipped on postback so a date the user typed is not reset.
			if(!this.Page.IsPostBack)
			txtfbrq.Text=System.DateTime.Now.ToString("yyyy-MM-dd");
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
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			LogicLayer.PublishInfoDetails info=new LogicLayer.PublishInfoDetails();
			// The ID is left empty for a new record.
			info.ID="";
			info.BT=txtbt.Text;
			// LXM "1" is the value fbzsjzInfoalist filters on with b.lxm='1'; the fbzsks pages use
			// "2".
			info.LXM="1";//招生简章1，教务公告2
			info.FBRQ=txtfbrq.Text;
            info.JZRQ = txtjzrq.Text;
			info.FBDW=txtfbdw.Text;
			info.XXNR=HTMLEditor1.Text;
			// The upload happens before Add, so a saved file remains in uploadfiles even when Add
			// throws; FJ is "" when nothing was stored.
			info.FJ=UploadFile();
			try
			{
				this._publisthinfo.Add(info);
				Response.Redirect("fbzsjzInfoalist.aspx");				
			}
			catch(Exception ex)
			{
				Response.Write("<script language=javascript>alert('保存出错!"+ts.StringToAlert(ex.Message)+"');</script>");

			}
		
		}
		
		/// <summary>
		/// Returns the stored file name, or "" when no file was posted, the cleaned name is empty,
		/// it contains a colon or its extension is in the list below.
		/// </summary>
		private string UploadFile()
		{
			if (this.filefj.PostedFile.ContentLength>0)
			{
				string path=this.filefj.PostedFile.FileName;
				// Keeps only the text after the last backslash, e.g. C:\docs\plan.pdf becomes
				// plan.pdf. GetFileName then drops any part before a slash, and TrimEnd strips
				// trailing dots and spaces, so "plan.pdf. " becomes "plan.pdf".
				path=path.Split(@"\".ToCharArray())[path.Split(@"\".ToCharArray()).Length-1];
				path=Path.GetFileName(path).TrimEnd('.',' ');
				if (path=="")
					return "";
				string ext=Path.GetExtension(path).ToLower();
				// The extension is lowercased before the lookup, so ".ASPX" is refused as well;
				// the colon test refuses names such as "a.txt:b".
				if (path.IndexOf(':')>=0 || Array.IndexOf(new string[]{".aspx",".asp",".asa",".ascx",".ashx",".asmx",".axd",".cer",".cdx",".config",".cshtml",".vbhtml",".svc",".soap",".rem",".xamlx",".shtml",".shtm",".stm",".php",".jsp",".pl",".cgi"},ext)>=0)
					return "";
				string savePath="./uploadfiles/";
				savePath=Server.MapPath(savePath);
				// A name already on disk gets a 32-hex-digit GUID and an underscore in front, e.g.
				// plan.pdf becomes <guid>_plan.pdf, so the older file is not overwritten.
				if (File.Exists(savePath+"/"+path))
					path=Guid.NewGuid().ToString("N")+"_"+path;
				this.filefj.PostedFile.SaveAs(savePath+"/"+path);
				return path;
			}
			else
			return "";
		}
	}
}
