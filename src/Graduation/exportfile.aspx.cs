/*
 * Streams a file from the UploadFiles folder as a download. The url query value is mapped to a
 * disk path and checked to lie under that folder. The file is then read whole into memory and
 * written out under the name given in the filename query. Any failure, including a path outside
 * the folder, ends in an alert that closes the window.
 */
namespace Gmis.Graduation
{
	using System.IO;
	using System;
	
	public class exportfile : System.Web.UI.Page
	{
		private void Page_Load(object sender, System.EventArgs e)
		{
			string newFileName = System.Web.HttpUtility.UrlDecode(Request.QueryString["filename"]);
			string filepath = Server.MapPath(Request.QueryString["url"]);
			try
			{
				string baseDir = Path.GetFullPath(Server.MapPath("./UploadFiles/"));
				// The trailing separator keeps a sibling such as UploadFilesOld from passing the
				// prefix test.
				if(!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
					baseDir += Path.DirectorySeparatorChar;
				// Normalising resolves "..", so the prefix test sees the real target.
				filepath = Path.GetFullPath(filepath);
				if(!filepath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
					throw new FileNotFoundException();

				long lenFile;
				lenFile = new FileInfo(filepath).Length;
				

				Byte[] newFile;
				
				System.IO.FileStream myFile;
				System.IO.BinaryReader reader;
				
				myFile = new System.IO.FileStream(filepath, System.IO.FileMode.OpenOrCreate);
				reader = new System.IO.BinaryReader(myFile);
				
				reader.BaseStream.Seek(0,SeekOrigin.Begin);
				// A length above int.MaxValue makes int.Parse throw, which lands in the catch.
				newFile = reader.ReadBytes(int.Parse(lenFile.ToString()));

				// The name is UTF-8 URL-encoded for the header, then only the text after any
				// backslash is kept.
				string stest=System.Web.HttpUtility.UrlEncode(System.Text.Encoding.UTF8.GetBytes(newFileName));
				string [] s;
				s=stest.Split('\\');
				newFileName=s[s.Length-1];

				Response.Clear();

				Response.ContentType="text/html";
				Response.AddHeader("Content-Disposition","attachment;filename="+newFileName);
				Response.BinaryWrite(newFile);
				myFile.Close();
				Response.End();						
			}
			catch
			{
				this.Page.RegisterStartupScript("1","<script language=javascript>alert('未找到相关的文件！该文件可能已被移动或删除。');window.close()</script>");
			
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
