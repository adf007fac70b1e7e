/*
 * Handles the upload form. On cmdAdd it screens the chosen file's name and saves the file under an
 * uploadfiles folder beside the page. It then records the title, type "2", time, stored name and
 * notes through ZS_SCBG.Add and returns to the list page.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using LogicLayer;
using NsoftReport;
using Nsoft.Common;
using Infragistics.WebUI.WebDataInput;
using Infragistics.WebUI.UltraWebGrid;
using Microsoft.Web.UI.WebControls;

namespace Gmis.Admissions
{
	/// <summary>
	/// sczgscbinfoadd 的摘要说明。
	/// </summary>
	public class sczgscbinfoadd : System.Web.UI.Page
	{
		Nsoft.Common.Tools ts=new Nsoft.Common.Tools();
		LogicLayer.ZS_SCBG _scbginfo=new LogicLayer.ZS_SCBG();

		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.TextBox txtMC;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator1;
		protected System.Web.UI.WebControls.TextBox txtBZ;
		protected System.Web.UI.HtmlControls.HtmlInputFile myFile;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator2;


		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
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

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
		}

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			//读上传文件
			LogicLayer.ZS_SCBGDetails _detail=new ZS_SCBGDetails();
			if(myFile.PostedFile!=null){

				string fn = myFile.PostedFile.FileName;
				string fileName=System.IO.Path.GetFileName(fn);
				// Trailing dots and spaces are trimmed and the result is lowercased, so "x.ASPX. "
				// yields ".aspx" and matches the list below.
				string ext=System.IO.Path.GetExtension(fileName.TrimEnd('.',' ')).ToLower();
				string[] denied=new string[]{".aspx",".asp",".ashx",".asmx",".ascx",".asax",".asa",".cer",".cdx",".config",".axd",".rem",".soap",".svc",".cshtml",".vbhtml",".shtml",".shtm",".stm",".php",".jsp",".htr",".idc"};
				// A semicolon or colon in the name is refused as well as a listed extension. In
				// that case the alert is written out and nothing is saved.
				if(fileName.IndexOf(';')>=0 || fileName.IndexOf(':')>=0 || Array.IndexOf(denied,ext)>=0)
				{
					Response.Write("<script language=javascript>alert('不允许上传该类型的文件!');</script>");
					return;
				}
				if(System.IO.File.Exists(Request.MapPath(".")+"\\uploadfiles\\"+fileName))
					fileName=Guid.NewGuid().ToString("N")+"_"+fileName;
				string temp = myFile.PostedFile.ContentLength.ToString();
				string filePath=Request.MapPath(".")+"\\uploadfiles\\"+fileName;

				// The file is on disk before Add runs. If Add throws, the user sees the alert and
				// the saved file remains.
				myFile.PostedFile.SaveAs(filePath);
				_detail.MC=txtMC.Text;
				_detail.LX="2";
				_detail.SJ=DateTime.Now.ToString();
				_detail.LJ=fileName;
				_detail.BZ=txtBZ.Text;
				try
				{
					_scbginfo.Add(_detail);
                	Response.Redirect("sczgscbInfo.aspx");
				}
				catch (System.Exception error)
				{
					// StringToAlert is applied to the exception text before it is placed inside
					// the quoted alert string.
					Response.Write("<script language=javascript>alert('保存出错!" + ts.StringToAlert(error.Message) + "');</script>");
				}
			}

		}
	}
}
