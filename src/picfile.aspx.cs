/*
 * A pop-up page for putting an image into an editor in the window that opened it. On first load it
 * fills drpAlign with alignment values paired with Chinese labels. On upload it checks that the
 * posted file decodes as an image, saves it under /ycxkz/Uploadphoto/ with a timestamp name and
 * the extension from ImageExtension, then calls opener.insertimage with the path and the align and
 * border attributes and closes itself.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;

namespace Gmis
{
	/// <summary>
	/// picfile 的摘要说明。
	/// </summary>
	public class picfile : PageBase
	{
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Button cmdUpFile;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.DropDownList drpAlign;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.TextBox txtBorderWidth;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.HtmlControls.HtmlInputFile File1;
		protected int ItemIndex=0;
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!this.Page.IsPostBack)
			{
				// The value and label lists are paired by index and must keep the same count (11);
				// the first value is empty, so the default choice adds no align attribute, and
				// splitting on ',' leaves a leading space on every later value, such as " left".
				String s = ", left, right, top, texttop, middle, absmiddle, baseline, bottom, absbottom, center";
				String[] arr;
				arr = s.Split(',');
				s ="默认, 左对齐, 右对齐, 顶边对齐, 文本上方, 相对垂直居中, 绝对垂直居中, 基线, 相对底边对齐, 绝对底边对齐, 水平居中";
				String[] arr1;
				arr1=s.Split(',');
				ItemIndex=0;
				for (ItemIndex =0; ItemIndex< arr.Length; ItemIndex++)
				{
					System.Web.UI.WebControls.ListItem li = new System.Web.UI.WebControls.ListItem();
					li.Text = arr1[ItemIndex];
					li.Value=arr[ItemIndex];
					drpAlign.Items.Add(li);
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
			this.cmdUpFile.Click += new System.EventHandler(this.cmdUpFile_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion


		private void cmdUpFile_Click(object sender, System.EventArgs e)
		{
			string fileName; 
			int fileLen;
			
			string s="";
			string fileType;
           
			string virPath;
			if(File1.PostedFile.ContentLength > 0)
			{
				fileName = File1.PostedFile.FileName;
				fileLen = File1.PostedFile.ContentLength;
				fileType =File1.PostedFile.ContentType;

				string fileExt = null;
				// PadRight(10) keeps Substring(0, 5) from throwing on a short content type; only
				// content types that begin with "image" are decoded at all.
				if (fileType.PadRight(10).Substring(0,5) =="image")
					fileExt = ImageExtension(File1.PostedFile.InputStream, fileName);
				if (fileExt == null)
				{
					Response.Write("<script language=javascript>alert('所要上传的文件不是图片，请重新选取！')</script>");
				}				
				else
				{
					virPath ="/ycxkz/Uploadphoto/"+System.DateTime.Now.ToString("yyyyMMddHHmmss")+fileExt;
					if(drpAlign.SelectedValue!="")
						s=" align="+drpAlign.SelectedValue;
					s=s + " border = "+ts.IsStringEmpty(txtBorderWidth.Text,"0").ToString() ;
					File1.PostedFile.SaveAs(Server.MapPath( virPath));
					
					Response.Write("<script language=javascript>opener.insertimage('" +virPath+s+ "')</script>");					
					Response.Write("<script language=javascript>window.close()</script>");
				}
			}
            
		}

		/// <summary>
		/// Decodes the stream as an image and finds the decoder whose format matches it. If the
		/// upload's own extension is among that decoder's patterns, it is kept in its original
		/// case; otherwise the decoder's first pattern is used in lower case, so a PNG named
		/// photo.jpg gets ".png". Undecodable data makes Image.FromStream throw ArgumentException
		/// and the method returns null, as it does when no decoder matches; the finally block
		/// rewinds the stream for any later reader.
		/// </summary>
		private static string ImageExtension(System.IO.Stream input, string fileName)
		{
			try
			{
				using (System.Drawing.Image img = System.Drawing.Image.FromStream(input))
				{
					int iDot = fileName.LastIndexOf(".");
					string ext = iDot >= 0 ? fileName.Substring(iDot) : "";
					foreach (System.Drawing.Imaging.ImageCodecInfo codec in System.Drawing.Imaging.ImageCodecInfo.GetImageDecoders())
					{
						if (codec.FormatID != img.RawFormat.Guid)
							continue;
						string[] patterns = codec.FilenameExtension.Split(';');
						foreach (string pattern in patterns)
						{
							if (string.Equals(pattern.TrimStart('*'), ext, StringComparison.OrdinalIgnoreCase))
								return ext;
						}
						return patterns[0].TrimStart('*').ToLower();
					}
				}
			}
			catch (ArgumentException)
			{
			}
			finally
			{
				input.Position = 0;
			}
			return null;
		}
		
	}
}
