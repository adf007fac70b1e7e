/*
 * Sends a file from the site to the browser as a download. The url query value is mapped to a
 * physical path and checked. The whole file is then read into memory and written to the response
 * under a Content-Disposition attachment header that carries the URL-encoded filename value. Any
 * failure, including a rejected path, ends in the catch block, which registers a script that shows
 * an alert and closes the window.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.IO;
using Nsoft.Common;
namespace Gmis
{
	/// <summary>
	/// exportfile 的摘要說明。
	/// </summary>
	public class exportfile : System.Web.UI.Page
	{
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此處放置使用者程式碼以初始化網頁

			string filename = HttpUtility.UrlDecode(Request.QueryString["filename"]);
			string url = Server.MapPath(Request.QueryString["url"]);

			// Each of these throws inside the try and reaches the catch: a missing file, a mapped
			// path shorter than the application root, or a file of 2 GB or more, which is too
			// large for Int32.Parse.
			try
			{
				// 不接受含有上層目錄的路徑，也不送出網站本身的程式與設定 (bin、obj 目錄及網站伺服器不當作檔案送出的類型)。
				string rel = "/" + url.Substring(Request.PhysicalApplicationPath.TrimEnd('/', '\\').Length).Replace('\\', '/').TrimStart('/').ToLower();
				// The path is made relative to the application root and lower-cased before the
				// checks, so extension matching ignores case. For example, with root C:\site\, a
				// url mapping to C:\site\Upload\A.DOC gives /upload/a.doc, which passes.
				// C:\site\Web.config gives /web.config with extension .config, which is rejected.
				if (Request.QueryString["url"].IndexOf("..") >= 0 || rel.StartsWith("/bin/") || rel.StartsWith("/obj/")
					|| Array.IndexOf(new string[] {".aspx", ".ascx", ".asax", ".ashx", ".asmx", ".axd", ".config", ".cs", ".csproj"}, Path.GetExtension(rel)) >= 0)
					throw new ArgumentException();
				// 創建文件資料結構對象。   
				FileInfo fInfo=new FileInfo(url) ;   
				// 確定文件的大小字節。   

				long slen = fInfo.Length ;   
				//文件的字節數。   

				Byte[] Buffer ;   
				// 創建一個字節數組。   

				FileStream myFile=new FileStream(url, FileMode.OpenOrCreate);   
				// 打開檔案的流。   

				BinaryReader br=new BinaryReader(myFile);   
				// 打開流的文件。   
				br.BaseStream.Seek(0, SeekOrigin.Begin);   
				//開始流的開始文件。   

				Buffer=br.ReadBytes(Int32.Parse(slen.ToString()));   
				//將文件的字節讀入緩衝區。   

				//獲取文件的名稱。   
				string fname=HttpUtility.UrlEncode(System.Text.Encoding.UTF8.GetBytes(filename));   
			
				// Keeps the text after the last backslash; when there is none, the whole encoded
				// name is kept.
				string[] fn = fname.Split('\\');
				filename=fn[fn.Length-1];
				Response.Clear();                                           
				// 清空最後內容，響應頭戈件

				Response.ContentType="text/html";          
				// 設置響應標題類的應用程序的內容類型。   

				Response.AddHeader("Content-Disposition","attachment;filename="+filename+"");          
				// 添加strFileName在Response創建頭戈件對象。   

				Response.BinaryWrite(Buffer);                                  
				// 將文件寫到輸出流的內容。   

				myFile.Close();                                         
				//關閉流的文件。   	
				Response.End();
			}
			catch
			{
				this.Page.RegisterStartupScript("1","<script language=javascript>alert('未找到相关的文件！该文件可能已被移动或删除。');window.close()</script>");
				
			}
		}

		#region Web Form 設計工具產生的程式碼
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 該呼叫是 ASP.NET Web 窗體設計工具所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 設計工具支援所需的方法 - 不要使用程式碼編輯器修改
		/// 這個方法的內容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
