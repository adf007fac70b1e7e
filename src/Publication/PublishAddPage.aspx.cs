/*
 * Creates a publication record from the form. On first load the publish date box is filled with
 * today's date. Clicking add builds a PublishInfoDetails from the text boxes and the HTML editor,
 * stores any posted attachment under UploadFiles, and passes the record to PublishInfo.Add. On
 * success the browser goes to the list page; if Add throws, its message is written out as a script
 * alert instead.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using LogicLayer;
using Nsoft.Common;
namespace Gmis.Publication
{
	public class PublishAddPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.TextBox TitleBox;
		protected System.Web.UI.WebControls.RequiredFieldValidator ReqName;
		protected System.Web.UI.WebControls.TextBox txtid;
		protected System.Web.UI.WebControls.TextBox PublisherBox;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator4;
		protected System.Web.UI.WebControls.TextBox PublishDateBox;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator2;
		protected System.Web.UI.WebControls.ValidationSummary valSum;
		protected System.Web.UI.HtmlControls.HtmlInputFile filefj;
		protected HTMLEditor HTMLEditor1;
		protected System.Web.UI.WebControls.TextBox DeadlineBox;
		PublishInfo _publisthinfo=new PublishInfo();
		Tools ts=new Tools();
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!this.Page.IsPostBack)
				PublishDateBox.Text=System.DateTime.Now.ToString("yyyy-MM-dd");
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

		#region 增加
		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			//保存发布的内容
			PublishInfoDetails Details=new PublishInfoDetails();
			// ID is left empty for a new record.
			Details.ID="";
			Details.BT=this.TitleBox.Text;
			// This is the same fixed LXM value that the list page filters on (b.lxm='6'), so
			// records added here show up there.
			Details.LXM="6";
			Details.FBRQ=this.PublishDateBox.Text;
			Details.JZRQ=this.DeadlineBox.Text;
			Details.FBDW=this.PublisherBox.Text;
			Details.XXNR=HTMLEditor1.Text;
			// UploadFile returns an empty string when nothing was posted or the file was refused,
			// so FJ is empty in those cases.
			Details.FJ=this.UploadFile();
			try 
			{ 
				_publisthinfo.Add(Details); 
				Response.Redirect("PublishListPage.aspx");
			}
			catch (Exception exp) 
			{ 
				// The exception message goes through ts.StringToAlert before being placed inside
				// the quoted alert string.
				Response.Write("<script language=javascript>alert('保存出错!"+ts.StringToAlert(exp.Message)+"');</script>"); 
			}
		}
		
		/// <summary>
		/// Saves the posted file into the UploadFiles folder under this page and returns the stored
		/// file name. It returns an empty string when no file was posted, the name is empty, the
		/// path resolves outside the folder, or the extension is on the blocked list.
		/// </summary>
		private string UploadFile()
		{
			if(this.filefj.PostedFile.ContentLength>0)
			{
				string filename=System.IO.Path.GetFileName(filefj.PostedFile.FileName);
				//上传文档
				string serverPath="./UploadFiles/";
				serverPath=this.Server.MapPath(serverPath);
				
				// basePath is normalised to end with exactly one separator, so the prefix check
				// below cannot match a sibling folder such as UploadFilesX.
				string basePath=System.IO.Path.GetFullPath(serverPath).TrimEnd('\\','/')+System.IO.Path.DirectorySeparatorChar;
				string fullPath=System.IO.Path.GetFullPath(System.IO.Path.Combine(basePath,filename));
				if(filename==""||!fullPath.StartsWith(basePath,StringComparison.OrdinalIgnoreCase))
					return "";
				// Trailing dots and spaces are stripped before the extension is read, so a name
				// like x.aspx. is still seen as .aspx; the comparison is lowercase.
				string ext=System.IO.Path.GetExtension(filename.TrimEnd('.',' ')).ToLowerInvariant();
				if(Array.IndexOf(new string[]{".aspx",".asp",".ashx",".asmx",".ascx",".asax",".asa",".cer",".cdx",".config",".cs",".vb",".cshtml",".vbhtml",".svc",".axd",".rem",".soap",".shtml",".shtm",".stm",".php",".jsp",".exe",".dll",".bat",".cmd",".ps1",".pl",".cgi",".py"},ext)>=0)
					return "";
				// On a name clash a 32-hex-digit GUID and an underscore are prefixed instead of
				// overwriting, so a.doc becomes <guid>_a.doc; the returned name includes the
				// prefix.
				if(System.IO.File.Exists(fullPath))
				{
					filename=Guid.NewGuid().ToString("N")+"_"+filename;
					fullPath=System.IO.Path.Combine(basePath,filename);
				}
				this.filefj.PostedFile.SaveAs(fullPath);
				return filename;
			}
			else
				return "";
		}
		#endregion
	}
}
