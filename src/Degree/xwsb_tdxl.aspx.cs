/*
 * Shows the rows that p_xwsb_tdxlss_proc1 returns for an optional date range in a paged grid, and
 * offers three exports: two DBF files and a zip of student photos. The DBF exports each create a
 * uniquely named folder under ../out/ and open the resulting file in a new browser window. The
 * photo export rebuilds one fixed folder under ../out/, copies the jpg named after each row's zjhm
 * from ../../photo/, and then dlZipDir streams that folder to the browser as a zip. dlZipDir and
 * the recursive addZipEntry communicate through the zos and strBaseDir fields, so both must be set
 * before addZipEntry runs.
 */
using System;
using System.Data;
using System.IO;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Infragistics.WebUI.UltraWebGrid;
using System.Data.SqlClient;
using ICSharpCode.SharpZipLib.Zip;
using Nsoft.Common;
using GmisData;
using LogicLayer;
namespace Gmis.Degree
{
	public class xwsb_tdxl : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdQuery;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtksrq;
        protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtjzrq;
        protected Infragistics.WebUI.UltraWebGrid.UltraWebGrid dgData;
		protected System.Web.UI.WebControls.LinkButton Linkbutton1;
		protected System.Web.UI.WebControls.LinkButton Linkbutton2;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
	
		/// <summary>
		/// Zip stream that addZipEntry writes into; it is null until dlZipDir creates it for the
		/// current request.
		/// </summary>
		ZipOutputStream zos = null;
		/// <summary>
		/// Folder path ending in a backslash; addZipEntry removes it from each file's full path to
		/// form the entry name.
		/// </summary>
		string strBaseDir = "";
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!IsPostBack)
			{
				BindData();
			}
		}
		private void BindData()
		{
			DataTable dt = new DataTable();
            SqlParameter[] parm = new SqlParameter[]
			{
				new SqlParameter("@qsrq", SqlDbType.DateTime),
				new SqlParameter("@jzrq", SqlDbType.DateTime)
			};
            parm[0].Value = txtksrq.Text == "" ? (object)DBNull.Value : txtksrq.Text;
            parm[1].Value = txtjzrq.Text == "" ? (object)DBNull.Value : txtjzrq.Text;
           

            dt = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.StoredProcedure, "p_xwsb_tdxlss_proc1", parm).Tables[0];
			// Counts all returned rows, not only those on the visible page.
			lblNum.Text = "共" + dt.Rows.Count + "条信息";
			this.dgData.DataSource = dt.DefaultView;
			// A failed first DataBind is retried once; a second failure is not caught.
			try 
			{
				this.dgData.DataBind();
			}
			catch 
			{
				this.dgData.DataBind();
			}
		}
		#region Web窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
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
			this.cmdQuery.Click += new System.EventHandler(this.cmdQuery_Click);
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.Linkbutton1.Click += new System.EventHandler(this.Linkbutton1_Click);
			this.Linkbutton2.Click += new System.EventHandler(this.Linkbutton2_Click);
			this.dgData.PageIndexChanged += new Infragistics.WebUI.UltraWebGrid.PageIndexChangedEventHandler(this.dgData_PageIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	
		private void cmdQuery_Click(object sender, System.EventArgs e)
		{
			BindData();
		}
		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			string exportDir = Guid.NewGuid().ToString("N");
			Directory.CreateDirectory(Server.MapPath("../out/" + exportDir + "/"));
			// The base name sb_tdxls and the DBF type must match the sb_tdxls.dbf file named in
			// the URL below, or the link points to a file that was not written.
			DbFileMapDataSet dsd = new DbFileMapDataSet(Server.MapPath("../out/" + exportDir + "/"), "sb_tdxls", DbFileMapDataSet.TableType.DBF);
            SqlParameter[] parm = new SqlParameter[]
			{
				new SqlParameter("@qsrq", SqlDbType.DateTime),
				new SqlParameter("@jzrq", SqlDbType.DateTime)
			};
            parm[0].Value = txtksrq.Text == "" ? (object)DBNull.Value : txtksrq.Text;
            parm[1].Value = txtjzrq.Text == "" ? (object)DBNull.Value : txtjzrq.Text;

			// This export uses p_xwsb_tdxlss_proc. Linkbutton1 and the grid use
			// p_xwsb_tdxlss_proc1. Both write an sb_tdxls.dbf, each run into its own new folder.
			DataSet ds = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting() , CommandType.StoredProcedure , "p_xwsb_tdxlss_proc" , parm);
			string url="";
			if(dsd.Convert(ds))
			{
				url=PageBase.UrlBase + "/out/" + exportDir + "/sb_tdxls.dbf";
				Response.Write("<script language=javascript>window.open('"+url+"')</script>");

			}

			else
				PageCtrl.ShowMessage(this , "导出失败，请联系管理员!");
		}
		private void dgData_PageIndexChanged(object sender, Infragistics.WebUI.UltraWebGrid.PageEventArgs e)
		{
			dgData.DisplayLayout.Pager.CurrentPageIndex = e.NewPageIndex;
			BindData();
		}

		/// <summary>
		/// Exports the same procedure the grid shows, so the DBF holds exactly the listed rows.
		/// </summary>
		private void Linkbutton1_Click(object sender, System.EventArgs e)
		{
			string exportDir = Guid.NewGuid().ToString("N");
			Directory.CreateDirectory(Server.MapPath("../out/" + exportDir + "/"));
			DbFileMapDataSet dsd = new DbFileMapDataSet(Server.MapPath("../out/" + exportDir + "/"), "sb_tdxls", DbFileMapDataSet.TableType.DBF);
            SqlParameter[] parm = new SqlParameter[]
			{
				new SqlParameter("@qsrq", SqlDbType.DateTime),
				new SqlParameter("@jzrq", SqlDbType.DateTime)
			};
            parm[0].Value = txtksrq.Text == "" ? (object)DBNull.Value : txtksrq.Text;
            parm[1].Value = txtjzrq.Text == "" ? (object)DBNull.Value : txtjzrq.Text;

			DataSet ds = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting() , CommandType.StoredProcedure , "p_xwsb_tdxlss_proc1" , parm);
			string url="";
			if(dsd.Convert(ds))
			{
				url=PageBase.UrlBase + "/out/" + exportDir + "/sb_tdxls.dbf";
				Response.Write("<script language=javascript>window.open('"+url+"')</script>");

			}

			else
				PageCtrl.ShowMessage(this , "导出失败，请联系管理员!");
		}

		private void Linkbutton2_Click(object sender, System.EventArgs e)
		{
			SqlParameter[] parm = new SqlParameter[]
			{
				new SqlParameter("@qsrq", SqlDbType.DateTime),
				new SqlParameter("@jzrq", SqlDbType.DateTime)
			};
            parm[0].Value = txtksrq.Text == "" ? (object)DBNull.Value : txtksrq.Text;
            parm[1].Value = txtjzrq.Text == "" ? (object)DBNull.Value : txtjzrq.Text;
			DataSet ds=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.StoredProcedure, "p_xwsb_tdxlss_proc1", parm);
			// With no rows, only a message is shown and the photo folder is left untouched.
			if(ds.Tables[0].Rows.Count==0)
			{
				PageCtrl.ShowMessage(this, "没有学生照片可以导出！");
			}
			else
			{
				// The folder is deleted with its contents and then recreated, so the zip holds
				// only photos copied in this run; after the delete it never exists, so the create
				// always runs.
				if(System.IO.Directory.Exists(Server.MapPath("../out/")+"同等学历上报照片"))
				{
					System.IO.Directory.Delete(Server.MapPath("../out/")+"同等学历上报照片" , true);
				}
				if(!System.IO.Directory.Exists(Server.MapPath("../out/")+"同等学历上报照片"))
				{
					System.IO.Directory.CreateDirectory(Server.MapPath("../out/")+"同等学历上报照片");
				}

				for(int i=0;i<ds.Tables[0].Rows.Count;i++)
				{
					// Rows without a matching photo are skipped silently: with 3 rows and 2 photos
					// present, the zip holds 2 jpgs.
					if(System.IO.File.Exists(Server.MapPath("../../photo/"+ds.Tables[0].Rows[i]["zjhm"].ToString()+".jpg")))
					{
						// File.Delete does not throw when the file is absent, and Copy also
						// overwrites, so a zjhm repeated across rows just copies the same photo
						// again.
						System.IO.File.Delete(Server.MapPath("../out/")+"同等学历上报照片/"+ds.Tables[0].Rows[i]["zjhm"].ToString()+".jpg");
						System.IO.File.Copy(Server.MapPath("../../photo/")+ds.Tables[0].Rows[i]["zjhm"].ToString()+".jpg",Server.MapPath("../out/")+"同等学历上报照片/"+ds.Tables[0].Rows[i]["zjhm"].ToString()+".jpg",true);
					}
				}
				string strPath=Server.MapPath("../out/")+"同等学历上报照片";
				// The download is named 同等学历上报照片.zip.
				dlZipDir(strPath,"同等学历上报照片");
				PageCtrl.ShowMessage(this,"导出成功!");
			}
		}

		// 压缩文件并下载
		private void dlZipDir(string strPath, string strFileName)
		{
			MemoryStream ms = null;

			Response.ContentType="application/octet-stream";
			// HttpUtility类的UrlEncode方法将空格编码为加号，此处还原为空格
			strFileName = HttpUtility.UrlEncode(strFileName).Replace('+', ' ');
			Response.AddHeader("Content-Disposition", "attachment;   filename=" + strFileName + ".zip");

			ms = new MemoryStream();
			zos = new ZipOutputStream(ms);
			// With a base of D:\out\X\ and a file D:\out\X\123.jpg, the Replace in addZipEntry
			// leaves the entry name 123.jpg.
			strBaseDir = strPath + "\\";
			addZipEntry(strBaseDir);
			// Finish writes the zip's closing directory before Close; ToArray still works on the
			// MemoryStream after it has been closed.
			zos.Finish();
			zos.Close();

			// Clear drops any page output already buffered but keeps the headers set above, so the
			// response body is only the zip bytes.
			Response.Clear();
			Response.BinaryWrite(ms.ToArray());
			Response.End();
		}
		/// <summary>
		/// 将文件夹中的文件条目加入到压缩流中去
		/// </summary>
		/// <param name="PathStr">文件夹路径</param>
		private void addZipEntry(string PathStr)
		{
			DirectoryInfo di = new DirectoryInfo(PathStr);
			// Subfolders are added first by recursion, and their entry names keep the relative
			// subfolder path.
			foreach (DirectoryInfo sdi in di.GetDirectories())
			{
				addZipEntry(sdi.FullName);
			}
			foreach (FileInfo fi in di.GetFiles())
			{
				FileStream fs = System.IO.File.OpenRead(fi.FullName);       
				// Each file is read whole into a buffer of its full length with a single Read
				// call.
				byte[] buffer = new byte[fs.Length];      
				//读入要压缩的文件      
				fs.Read(buffer, 0, buffer.Length);      
				string strEntryName = fi.FullName.Replace(strBaseDir, "");
				ZipEntry entry = new ZipEntry(strEntryName);
				zos.PutNextEntry(entry);
				zos.Write(buffer, 0, buffer.Length);
				fs.Close();
			}
		}
}
}
