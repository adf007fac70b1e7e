/*
 * Lists the rows returned by p_xwsb_zyxwss_proc1 for the date range in txtksrq and txtjzrq, and
 * offers three exports of that range. The photo export copies each row's zjhm.jpg into a fixed out
 * folder, then zips that folder in memory and streams it as a download through dlZipDir and its
 * recursive helper addZipEntry, which share the zos and strBaseDir fields. The two DBF exports
 * write the result set into a new GUID-named out folder through DbFileMapDataSet and open the file
 * in a new window: Linkbutton1 uses p_xwsb_zyxwss_proc1 and lnkToExcel uses p_xwsb_zyxwss_proc.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using Infragistics.WebUI.UltraWebGrid;
using Infragistics.WebUI.WebDataInput;
using GmisData;
using LogicLayer;
using System.Data.SqlClient;
using ICSharpCode.SharpZipLib.Zip;
using System.IO;

namespace Gmis.Degree
{
	public class xwsb_zyxw : Nsoft.Common.PageBase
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
		/// dlZipDir sets both fields before calling addZipEntry, and every recursion reads them, so
		/// addZipEntry must not be called on its own.
		/// </summary>
		ZipOutputStream zos=null;
		string strBaseDir="";

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!this.Page.IsPostBack)
			{
				BindData();
			}
		}
		/// <summary>
		/// Re-queries on each call with the raw text of both date editors. The row-count label and
		/// the grid are filled from the same table.
		/// </summary>
		private void BindData()
		{
            SqlParameter[] parms = new SqlParameter[2];
            parms[0] = new SqlParameter("@qsrq", SqlDbType.NVarChar);
            parms[1] = new SqlParameter("@jzrq", SqlDbType.NVarChar);
            parms[0].Value = this.txtksrq.Text;
            parms[1].Value = this.txtjzrq.Text;
            DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.StoredProcedure, "p_xwsb_zyxwss_proc1", parms).Tables[0];
			this.lblNum.Text="共"+dt.Rows.Count+"条信息";
			dgData.DataSource = dt.DefaultView;  
			// A failed DataBind is retried once without any change, and a second failure
			// propagates.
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
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["page"]=e.NewPageIndex;
			BindData();
		}

		private void Linkbutton2_Click(object sender, System.EventArgs e)
		{
            SqlParameter[] parms = new SqlParameter[2];
            parms[0] = new SqlParameter("@qsrq", SqlDbType.NVarChar);
            parms[1] = new SqlParameter("@jzrq", SqlDbType.NVarChar);
            parms[0].Value = this.txtksrq.Text;
            parms[1].Value = this.txtjzrq.Text;
            DataSet ds = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.StoredProcedure, "p_xwsb_zyxwss_proc1", parms);
			if(ds.Tables[0].Rows.Count==0)
				PageCtrl.ShowMessage(this,"没有学生照片可以导出！");
			else
			{
				// The fixed folder is deleted with its contents and then recreated, so the archive
				// holds only this run's photos.
				if(Directory.Exists(Server.MapPath("../out/")+"专业学位上报照片"))
					Directory.Delete(Server.MapPath("../out/")+"专业学位上报照片",true);
				if(!Directory.Exists(Server.MapPath("../out/")+"专业学位上报照片"))
					Directory.CreateDirectory(Server.MapPath("../out/")+"专业学位上报照片");
				for(int i=0;i<ds.Tables[0].Rows.Count;i++)
				{
					// Rows with no photo file for their zjhm are skipped, so the archive can hold
					// fewer files than there are rows. The copy overwrites any existing file.
					if(File.Exists(Server.MapPath("../../photo/"+ds.Tables[0].Rows[i]["zjhm"].ToString()+".jpg")))
					{
						File.Delete(Server.MapPath("../out/")+"专业学位上报照片/"+ds.Tables[0].Rows[i]["zjhm"].ToString()+".jpg");
						File.Copy(Server.MapPath("../../photo/")+ds.Tables[0].Rows[i]["zjhm"].ToString()+".jpg",Server.MapPath("../out/")+"专业学位上报照片/"+ds.Tables[0].Rows[i]["zjhm"].ToString()+".jpg",true);
					}
				}
				string url=Server.MapPath("../out/")+"专业学位上报照片";
				dlZipDir(url,"专业学位上报照片");
				PageCtrl.ShowMessage(this,"导出成功!");
			}
		}
		private void dlZipDir(string strPath,string strFileName)
		{
			MemoryStream ms=null;
			Response.ContentType="application/octet-stream";
			// The name is URL-encoded for the header and its '+' signs are turned back into
			// spaces, so a space in the name stays a space.
			strFileName = System.Web.HttpUtility.UrlEncode(strFileName).Replace('+', ' ');

			Response.AddHeader("Content-Disposition",   "attachment;   filename="+ strFileName + ".zip");   
			ms=new MemoryStream();
			zos = new ZipOutputStream(ms);
			// The trailing backslash lets the Replace in addZipEntry strip both the folder and its
			// separator, leaving relative entry names such as sub\a.jpg.
			strBaseDir=strPath+"\\";
			addZipEntry(strBaseDir);		
			// Finish writes the zip's central directory, and it must run before ms is read or the
			// archive is incomplete.
			zos.Finish();
			zos.Close();                          
			// Clear drops any buffered page output so that only the zip bytes are sent.
			Response.Clear();
			Response.BinaryWrite(ms.ToArray());     
			Response.End();
		}
		/// <summary>
		/// Recurses into subfolders before adding this folder's files. Each file is read whole into
		/// a buffer the size of its length.
		/// </summary>
		private void addZipEntry(string PathStr)
		{
			DirectoryInfo Folder = new DirectoryInfo(PathStr); 
			
			foreach(DirectoryInfo tempDir in Folder.GetDirectories())  
			{   
				addZipEntry(tempDir.FullName);  
			}   
			foreach(FileInfo tempFile in Folder.GetFiles())  
			{ 
				FileStream sourceStream = File.OpenRead(tempFile.FullName);
				byte[] buffer = new byte[sourceStream.Length]; 
				sourceStream.Read(buffer,0,buffer.Length); 
               
				// Entry names are paths relative to strBaseDir, so subfolders are kept inside the
				// archive.
				string entryName = tempFile.FullName.Replace(strBaseDir,""); 
				ZipEntry  entry = new ZipEntry(entryName);  
				zos.PutNextEntry(entry); 
				zos.Write(buffer, 0,buffer.Length); 
				sourceStream.Close();    
			}
		}
	
		private void Linkbutton1_Click(object sender, System.EventArgs e)
		{
			// Each export gets a new folder named with 32 hex digits, so one request's DBF file is
			// kept apart from another's.
			string exportDir = Guid.NewGuid().ToString("N");
			Directory.CreateDirectory(Server.MapPath("../out/" + exportDir + "/"));
			DbFileMapDataSet Convert=new DbFileMapDataSet(Server.MapPath("../out/" + exportDir + "/"),"sb_zyxw",DbFileMapDataSet.TableType.DBF);
            SqlParameter[] parms = new SqlParameter[2];
            parms[0] = new SqlParameter("@qsrq", SqlDbType.NVarChar);
            parms[1] = new SqlParameter("@jzrq", SqlDbType.NVarChar);
            parms[0].Value = this.txtksrq.Text;
            parms[1].Value = this.txtjzrq.Text;
            DataSet dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.StoredProcedure, "p_xwsb_zyxwss_proc1", parms);
			string url="";
			// When Convert returns false, an error message is shown instead of opening the file.
			if(Convert.Convert(dt))
			{
				// The URL is built from UrlBase and mirrors the physical folder created above.
				url=UrlBase+"/out/" + exportDir + "/sb_zyxw.dbf";
				Response.Write("<script language=javascript>window.open('"+url+"')</script>");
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
			DbFileMapDataSet Convert=new DbFileMapDataSet(Server.MapPath("../out/" + exportDir + "/"),"sb_zyxw",DbFileMapDataSet.TableType.DBF);
            SqlParameter[] parms = new SqlParameter[2];
            parms[0] = new SqlParameter("@qsrq", SqlDbType.NVarChar);
            parms[1] = new SqlParameter("@jzrq", SqlDbType.NVarChar);
            parms[0].Value = this.txtksrq.Text;
            parms[1].Value = this.txtjzrq.Text;
            // Unlike BindData and Linkbutton1, this export calls p_xwsb_zyxwss_proc rather than
            // p_xwsb_zyxwss_proc1, but it still writes sb_zyxw.dbf.
            DataSet dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.StoredProcedure, "p_xwsb_zyxwss_proc", parms);
			string url="";
			if(Convert.Convert(dt))
			{
				url=UrlBase+"/out/" + exportDir + "/sb_zyxw.dbf";
				Response.Write("<script language=javascript>window.open('"+url+"')</script>");
			}
			else
				PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");
		}

		private void dgData_PageIndexChanged(object sender, PageEventArgs e)
		{
			// Stores the new page index on the grid's pager and rebinds so the grid shows that
			// page.
			dgData.DisplayLayout.Pager.CurrentPageIndex = e.NewPageIndex;
			BindData();
		}
	}
}
