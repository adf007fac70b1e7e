/*
 * Edits the single notice stored in dk_dkxz: a name, an attachment file name, HTML content and a
 * date. On first load the page shows the first row, if there is one. cmdAdd_Click checks the
 * content, optionally stores an uploaded attachment through UploadFile, and then replaces the
 * whole table with one new row.
 */
using System;
using System.Data;
using System.IO;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using Nsoft.Common;
using GmisData;
namespace Gmis.StudentLoan
{
	public class zxdkInfo : PageBase
	{
		#region 自动生成成员变式 窗体设计器生成的代码
		//自动生成的代码		
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.Label lblName1;		
		protected System.Web.UI.WebControls.TextBox txtName1;
		protected System.Web.UI.WebControls.TextBox txturl1;
		protected System.Web.UI.WebControls.TextBox txtgoUrlName1;
		protected System.Web.UI.HtmlControls.HtmlInputFile file1;
		protected System.Web.UI.WebControls.LinkButton btnUp1;		
		protected System.Web.UI.WebControls.LinkButton delfj1;
		protected HTMLEditor  HTMLEditor1;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit  txtfbrq;
		#endregion


		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!this.Page.IsPostBack)
				BindData();
		}

		private void BindData()
		{
			// Reads with no filter or ordering and shows only row 0; an empty table leaves every
			// control blank.
			DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text ,"select GoUrl,GoUrlName,Content,fbrq from dk_dkxz").Tables[0];
			if (dt.Rows.Count >0)
			{
				txtName1.Text = dt.Rows[0]["GoUrl"].ToString();
				txturl1.Text = dt.Rows[0]["GoUrlName"].ToString();
				txtfbrq.Text = dt.Rows[0]["fbrq"].ToString();
				HTMLEditor1.Text = dt.Rows[0]["Content"].ToString();
			}
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(System.EventArgs e)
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
			// Empty content stops the save with a browser alert that also steps back in history.
			if (HTMLEditor1.Text =="")
			{
				this.Page.RegisterStartupScript("1","<script language=javascript>alert('信息内容必须输入!');history.back()</script>");
			}
			else
			{
				try
				{
					// A posted file requires a non-empty name, and txturl1 then takes the stored
					// file name. Without a new upload, whatever txturl1 already holds is saved
					// again.
					if (file1.PostedFile != null && file1.PostedFile.ContentLength > 0)
					{
						if (txtName1.Text.ToString().Trim()=="")
						{
							PageCtrl.ShowMessage(this, "附件名称不能为空，请输入！");
							return;
						}
						txturl1.Text = UploadFile();
					}
				}
				catch
				{
					// Any upload exception, including the ArgumentException from UploadFile's name
					// checks, ends the click here before the database is touched.
					PageCtrl.ShowMessage(this, "附件上传失败！");
					return;
				}
			string strsql = "";
			// xact_abort rolls the transaction back on any error, so the delete of every row and
			// the single insert succeed or fail together. The INSERT has no column list, so
			// dk_dkxz's column order must match @name, @url, @content, @fbrq, the same
			// GoUrl/GoUrlName pairing BindData reads.
			strsql += "set xact_abort on begin tran delete from dk_dkxz insert into dk_dkxz select @name,@url,@content,@fbrq commit tran";
			SqlParameter[] parameters = new SqlParameter[]{
				new SqlParameter("@name", txtName1.Text.ToString().Trim()),
				new SqlParameter("@url", txturl1.Text.ToString()),
				new SqlParameter("@content", HTMLEditor1.Text.Replace("'","‘")),
				new SqlParameter("@fbrq", txtfbrq.Text ?? "")};
			try
			{
				SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text ,strsql,parameters);
			}
			catch
			{
				PageCtrl.ShowMessage(this, "编辑文本中不得含有非法字符！如“'”等");
			}
			}
		}

		private string UploadFile()
		{
			if (file1.PostedFile.ContentLength > 0) 
			{
				string f =  file1.PostedFile.FileName;
				string [] ss = f.Split('\\');
				f = Path.GetFileName(ss[ss.Length -1]);
				string [] s = Request.PhysicalApplicationPath.Split('\\');
				string dir = Path.GetFullPath(s[0] + @"\" + s[1] + @"\pyxx\uploadfiles\");
				string path = Path.GetFullPath(Path.Combine(dir, f));
				// Refuses an empty name, a path that resolves outside the folder or to the folder
				// itself, and any listed extension. The extension check ignores case and runs
				// after trailing dots and spaces are trimmed, so 'a.ASPX. ' counts as .aspx.
				if (f == "" || !path.StartsWith(dir, StringComparison.OrdinalIgnoreCase) || path.Length <= dir.Length || Array.IndexOf(new string[] { ".aspx", ".asp", ".asa", ".ashx", ".asmx", ".ascx", ".asax", ".axd", ".svc", ".config", ".cshtml", ".vbhtml", ".master", ".soap", ".rem", ".cer", ".cdx", ".shtml", ".shtm", ".stm", ".php" }, Path.GetExtension(f.TrimEnd('.', ' ')).ToLower()) >= 0)
				{
					throw new ArgumentException("附件文件名无效");
				}
				file1.PostedFile.SaveAs(path);
				return f;
			}
			else
			{
				return "";
			}
		}
	}
}
