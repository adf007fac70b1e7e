/*
 * Takes one posted file and saves it under the fixed path ../zs/uploadfiles/bscscj.dbf beside this
 * page, replacing the previous upload whatever its real format. Page_Load does nothing; all work
 * happens in UploadButton_Click.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using ICSharpCode.SharpZipLib.Zip;
using Belbedor.Common;

namespace Gmis.Admissions
{
	public class ScoreUploadBsPage : PageBase
	{
		protected System.Web.UI.HtmlControls.HtmlInputFile file1;
		protected System.Web.UI.WebControls.Button UploadButton;
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面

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
			this.UploadButton.Click += new System.EventHandler(this.UploadButton_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		
		private void UploadButton_Click(object sender, System.EventArgs e)
		{
			if(file1.PostedFile.ContentLength<=0)
				PageCtrl.ShowMessage(this,"请选择上传的数据文件!");
			else
			{
				// Takes the last three characters of the client file name, uppercased, for example
				// scores.xls gives XLS; a name under three characters makes Substring throw.
				string filetype=file1.PostedFile.FileName.Substring(file1.PostedFile.FileName.Length-3,3).ToUpper();				
				// The file is rejected only when the content type isn't application/msaccess and
				// the extension is none of the four, so a.txt passes only if it is sent as
				// application/msaccess.
				if(file1.PostedFile.ContentType!="application/msaccess"&filetype!="DBF"&filetype!="XLS"&filetype!="MDB"&filetype!="XML")
					PageCtrl.ShowMessage(this,"请选择正确的ACCESS/EXCEL/DBF/XML文件!");
				else
				{
					try
					{						
						file1.PostedFile.SaveAs(Server.MapPath("../zs/uploadfiles/bscscj.dbf"));
						PageCtrl.ShowMessage(this," 上传成功！");						
					}
					catch
					{
						PageCtrl.ShowMessage(this,"上传失败!请注意上传文件类型!");
					}					
				}
			}
		}
		
	}
}
