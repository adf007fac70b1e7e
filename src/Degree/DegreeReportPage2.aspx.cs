/*
 * Shows the rows that stored procedure p_xwsb_xlss_proc1 returns for the date range in two date
 * editors, and offers three exports built from the same two DateTime parameters. The photo export
 * copies each row's zjhm-named jpg into a fixed folder under out. It then zips that folder in
 * memory through dlZipDir and the recursive addZipEntry, and streams the zip as an attachment. The
 * two dBase exports write sb_xlss into a new folder and open its URL in a new window. The zip
 * stream and base directory are fields that dlZipDir sets before addZipEntry uses them.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using GmisData;

using Nsoft.Common;
using ICSharpCode.SharpZipLib.Zip; 
using System.IO;  


namespace Gmis.Degree
{
	public class DegreeReportPage2 : PageBase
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
		/// Created fresh by dlZipDir for each photo export; addZipEntry writes entries into it.
		/// </summary>
		private ZipOutputStream zos = null;

		private void Page_Load(object sender, System.EventArgs e) 
		{
			// On postbacks the grid is requeried only by the query button and the pager handlers.
			if(!this.Page.IsPostBack)
				BindData();

		}

		private void BindData()
		{
			SqlParameter[] prams = new SqlParameter[2];
			prams[0] = new SqlParameter("@qsrq", SqlDbType.DateTime);
			prams[1] = new SqlParameter("@jzrq", SqlDbType.DateTime);

			// The date text is passed unparsed; the DateTime parameter converts it when the
			// command runs. An empty box goes as NULL, which no date lies between.
			prams[0].Value = this.txtksrq.Text == "" ? (object)DBNull.Value : this.txtksrq.Text;
			prams[1].Value = this.txtjzrq.Text == "" ? (object)DBNull.Value : this.txtjzrq.Text;

			DataTable dtb = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.StoredProcedure, "p_xwsb_xlss_proc1",prams).Tables[0];
			// The count covers the whole result table, not just the grid's current page.
			lblNum.Text="共"+dtb.Rows.Count+"条信息";
			this.dgData.DataSource = dtb.DefaultView;
			// Any exception from the first bind triggers one more attempt; if the second attempt
			// fails, its exception propagates.
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.DataBind(); 
			}
			
		}

		#region Web 窗体设计器生成的代码

		override protected void OnInit(EventArgs e)
		{
			// CODEGEN:该调用是 ASP.NET Web 窗体设计器所必需的。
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
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

	
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Keeps the requested page index in Session["page"] before requerying.
			Session["page"] = e.NewPageIndex;
			BindData();
		}
    
		private void Linkbutton2_Click(object sender, System.EventArgs e)
		{
			SqlParameter[] prams = new SqlParameter[2];
			prams[0] = new SqlParameter("@qsrq", SqlDbType.DateTime);
			prams[1] = new SqlParameter("@jzrq", SqlDbType.DateTime);

			prams[0].Value = this.txtksrq.Text == "" ? (object)DBNull.Value : this.txtksrq.Text;
			prams[1].Value = this.txtjzrq.Text == "" ? (object)DBNull.Value : this.txtjzrq.Text;

			DataSet ds =GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.StoredProcedure, "p_xwsb_xlss_proc1",prams);
			// An empty result shows a message, and no folder or zip is produced.
			if (ds.Tables[0].Rows.Count == 0)
				PageCtrl.ShowMessage(this,"没有学生照片可以导出！");
			else
			{
			
				// The folder name is fixed, so clearing it first keeps photos from an earlier
				// export out of this zip.
				if (Directory.Exists(Server.MapPath("../out/") + "学历硕士学位上报照片")== true)
					Directory.Delete(Server.MapPath("../out/") + "学历硕士学位上报照片", true);
			    
				if (Directory.Exists(Server.MapPath("../out/") + "学历硕士学位上报照片")== false)
					Directory.CreateDirectory (Server.MapPath("../out/") + "学历硕士学位上报照片"); 
			    
			
                
				// A row whose photo is absent under photo is skipped, so the zip can hold fewer
				// files than there are rows.
				for (int k = 0; k < ds.Tables[0].Rows.Count; k++)
				{
						
					if (System.IO.File.Exists(Server.MapPath("../../photo/"+ds.Tables[0].Rows[k]["zjhm"].ToString()+".jpg")) == true)
					{
						// File.Delete does nothing when the target is absent, and the copy
						// overwrites in any case.
						System.IO.File.Delete(Server.MapPath("../out/") + "学历硕士学位上报照片/"+ds.Tables[0].Rows[k]["zjhm"].ToString()+".jpg");
						System.IO.File.Copy(Server.MapPath("../../photo/")+ds.Tables[0].Rows[k]["zjhm"].ToString()+".jpg", Server.MapPath("../out/") + "学历硕士学位上报照片/"+ds.Tables[0].Rows[k]["zjhm"].ToString()+".jpg",true);
					}
				} 
 
				
				string strExtension = Server.MapPath("../out/") + "学历硕士学位上报照片";
				dlZipDir(strExtension, "学历硕士学位上报照片");
				PageCtrl.ShowMessage(this,"导出成功!");
				
			}
		
		}
		/// <summary>
		/// Prefix cut from each file's full path to form its zip entry name; dlZipDir sets it
		/// before addZipEntry runs.
		/// </summary>
		private string strBaseDir = "";
		private void dlZipDir(string strPath, string strFileName)
		{
			MemoryStream ms = null;
			Response.ContentType = "application/octet-stream";
			// UrlEncode turns spaces into '+', so they are turned back into spaces for the
			// download name.
			strFileName = HttpUtility.UrlEncode(strFileName).Replace('+', ' ');
			Response.AddHeader("Content-Disposition", "attachment;   filename="+strFileName+".zip");      
			ms = new MemoryStream();  
			zos = new ZipOutputStream(ms);  
			// The trailing backslash makes entry names relative, e.g. out\学历硕士学位上报照片\123.jpg
			// becomes the entry 123.jpg.
			strBaseDir = strPath + "\\";   
			addZipEntry(strBaseDir);
			// Finish writes the zip's central directory, so ms holds a complete archive before its
			// bytes are sent.
			zos.Finish();   
			zos.Close();           
			// Clearing discards page output buffered so far, so the body holds only the zip bytes,
			// and End stops further page processing.
			Response.Clear();   
			Response.BinaryWrite(ms.ToArray());   
			Response.End();   
		}
		 
		/// <summary>
		/// 文件打包
		/// </summary>
		private void addZipEntry(string PathStr)
		{
			// Subfolders are added first by recursion, and their entries keep their relative
			// folder path inside the zip.
			DirectoryInfo PathDir = new DirectoryInfo(PathStr);
			DirectoryInfo[] directoryArray = PathDir.GetDirectories();
			foreach (DirectoryInfo directory in directoryArray)
			{
				addZipEntry(directory.FullName);
			}
			FileInfo[] files = PathDir.GetFiles();
			foreach (FileInfo file in files)
			{
				FileStream objFileStream = System.IO.File.OpenRead(file.FullName);
				// Each file is read whole into a buffer sized to its length before being written
				// as one entry.
				byte[] buffer = new byte[objFileStream.Length];
				objFileStream.Read(buffer, 0, buffer.Length);
				string tempFileStr = file.FullName.Replace(strBaseDir, "");
				ZipEntry entry = new ZipEntry(tempFileStr);
				zos.PutNextEntry(entry);
				zos.Write(buffer, 0, buffer.Length);
				objFileStream.Close();
			}
		}

		private void Linkbutton1_Click(object sender, System.EventArgs e)
		{
			// Each dBase export writes its sb_xlss file into its own new folder under out.
			string exportDir = Guid.NewGuid().ToString("N");
			Directory.CreateDirectory(Server.MapPath("../out/" + exportDir + "/"));
			// The converter is pointed at the new folder and the table name sb_xlss, which gives
			// the sb_xlss.dbf file linked below.
			LogicLayer.DbFileMapDataSet dbExcel=new LogicLayer.DbFileMapDataSet(Server.MapPath("../out/" + exportDir + "/"),"sb_xlss",LogicLayer.DbFileMapDataSet.TableType.dBaseIV);
			SqlParameter[] prams = new SqlParameter[2];
			prams[0] = new SqlParameter("@qsrq", SqlDbType.DateTime);
			prams[1] = new SqlParameter("@jzrq", SqlDbType.DateTime);

			prams[0].Value = this.txtksrq.Text == "" ? (object)DBNull.Value : this.txtksrq.Text;
			prams[1].Value = this.txtjzrq.Text == "" ? (object)DBNull.Value : this.txtjzrq.Text;

			DataSet ds =GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.StoredProcedure, "p_xwsb_xlss_proc1",prams);
			string aa = "";
			// Convert's result chooses between opening the file link and showing the failure
			// message.
			if (dbExcel.Convert(ds))
			{
				aa = PageBase.UrlBase + "/out/" + exportDir + "/sb_xlss.dbf";
				Response.Write("<script language=javascript>window.open('"+aa+"')</script>");
			}
			else
				PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");
		}

		private void cmdQuery_Click(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			string exportDir = Guid.NewGuid().ToString("N");
			Directory.CreateDirectory(Server.MapPath("../out/" + exportDir + "/"));
			// Same dBase export as Linkbutton1, except that the rows come from p_xwsb_xlss_proc
			// instead of p_xwsb_xlss_proc1.
			LogicLayer.DbFileMapDataSet dbExcel=new LogicLayer.DbFileMapDataSet(Server.MapPath("../out/" + exportDir + "/"),"sb_xlss",LogicLayer.DbFileMapDataSet.TableType.dBaseIV);
			SqlParameter[] prams = new SqlParameter[2];
			prams[0] = new SqlParameter("@qsrq", SqlDbType.DateTime);
			prams[1] = new SqlParameter("@jzrq", SqlDbType.DateTime);

			prams[0].Value = this.txtksrq.Text == "" ? (object)DBNull.Value : this.txtksrq.Text;
			prams[1].Value = this.txtjzrq.Text == "" ? (object)DBNull.Value : this.txtjzrq.Text;

			DataSet ds =GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.StoredProcedure, "p_xwsb_xlss_proc",prams);
			string aa = "";
			if (dbExcel.Convert(ds))
			{
				aa = PageBase.UrlBase + "/out/" + exportDir + "/sb_xlss.dbf";
				Response.Write("<script language=javascript>window.open('"+aa+"')</script>");
			}
			else
				PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");
		}

		private void dgData_PageIndexChanged(object sender, Infragistics.WebUI.UltraWebGrid.PageEventArgs e)
		{
			// Sets the grid's page index before the requery, so the rebound grid shows the
			// requested page.
			this.dgData.DisplayLayout.Pager.CurrentPageIndex = e.NewPageIndex;
			BindData();
		}

	}
}
