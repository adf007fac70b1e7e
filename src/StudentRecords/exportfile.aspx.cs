/*
 * Sends the file xj.dbf as an attachment, taking it from the folder named by the "url" query value
 * and naming the download after the "filename" query value. The folder's full path must begin with
 * the application's physical path. Any failure, including that check, a missing file or a read
 * error, ends in the catch block, which shows an alert and closes the window.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;



namespace Gmis.StudentRecords
{
	/// <summary>
	/// Summary description for exportfile.
	/// </summary>
	public class exportfile : System.Web.UI.Page
	{
		private void Page_Load(object sender, System.EventArgs e)
		{
            string sFileName=HttpUtility.UrlDecode(Request.QueryString["filename"]);
            string spath=Server.MapPath(Request.QueryString["url"]);

            try
            {
                // GetFullPath resolves ".." segments before the prefix test. A path that resolves
                // outside the application root throws the same exception as a missing file, so
                // both cases reach the same catch.
                if (!System.IO.Path.GetFullPath(spath).StartsWith(Request.PhysicalApplicationPath, StringComparison.OrdinalIgnoreCase))
                {
                    throw new System.IO.FileNotFoundException();
                }
                // Reading FileInfo.Length throws when xj.dbf does not exist, before any stream is
                // opened.
                System.IO.FileInfo fi=new System.IO.FileInfo(spath+"/xj.dbf");
                long fl=fi.Length;//判断文件大小；根据文件大小获取该文件内容信息
                
                byte[] fcontent;
	            System.IO.FileStream fs=new System.IO.FileStream (spath+"/xj.dbf",System.IO.FileMode.OpenOrCreate);
	            System.IO.BinaryReader br=new System.IO.BinaryReader(fs);//根据二进制的方式读文件内容
	            br.BaseStream.Seek(0, System.IO.SeekOrigin.Begin);
	            // Exactly fl bytes are read; a length beyond int range makes int.Parse throw,
	            // which also lands in the catch.
	            fcontent=br.ReadBytes(int.Parse(fl.ToString()));

	            string fileName="";
	            // The name is URL-encoded from its UTF-8 bytes so that non-ASCII characters
	            // survive in the header, and then only the part after the last backslash is kept.
	            fileName=HttpUtility.UrlEncode(System.Text.Encoding.UTF8.GetBytes(sFileName))  ;
	            string[] sFile=fileName.Split(new char[]{'\\'});
	            fileName=sFile[sFile.Length-1];

	            Response.Clear()  ;
	            Response.ContentType = "text/html";
	            Response.AddHeader("Content-Disposition","attachment;filename="+fileName);//以附件的方式保存文件
	            Response.BinaryWrite(fcontent);//输出文件内容

	            fs.Close();

	            Response.End();
            }
            catch
            {
                Page.RegisterStartupScript("1","<script language=javascript>alert('未找到相关的文件！该文件可能已被移动或删除。');window.close()</script>");
            }

		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
