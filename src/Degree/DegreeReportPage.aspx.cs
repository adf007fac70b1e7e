/*
 * Shows the rows that stored procedure p_xwsb_xlbs_proc1 returns for the date range in
 * StartDateEdit and EndDateEdit in a grid, and offers three exports of the same range. Every query
 * builds the same two VarChar parameters from the editors' text. The photo export copies each
 * row's zjhm-named jpg into one folder under ../out/. It then calls dlZipDir, which sets the
 * shared fields zos and strBaseDir before addZipEntry reads them, and streams the zip as a
 * download. The two table exports convert a DataSet with DbFileMapDataSet into a new GUID-named
 * folder and open sb_xlbs.dbf in a new window.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;
using Nsoft.Common;
using Infragistics.WebUI.UltraWebGrid;
using System.Data.SqlClient;
using GmisData;
using ICSharpCode.SharpZipLib.Zip;
using System.Text;
using Gmis;
namespace Gmis.Degree 
{
	public class DegreeReportPage : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;

		/// <summary>
		/// Set by dlZipDir to the zipped folder plus a backslash. addZipEntry removes it from each
		/// full path to get the entry name, so folder C:\site\out\X gives C:\site\out\X\ and file
		/// C:\site\out\X\a.jpg becomes entry a.jpg.
		/// </summary>
		private string strBaseDir = "";
		/// <summary>
		/// Zip stream for the current download; created in dlZipDir and written to by addZipEntry.
		/// </summary>
		private ZipOutputStream zos = null;
		protected System.Web.UI.WebControls.LinkButton cmdQuery;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit StartDateEdit;
        protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit EndDateEdit;
        protected Infragistics.WebUI.UltraWebGrid.UltraWebGrid dgData;
		protected System.Web.UI.WebControls.LinkButton Linkbutton1;
		protected System.Web.UI.WebControls.LinkButton Linkbutton2;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Binds only on the first request; on postbacks the click and paging handlers, which
			// run after Load, query again.
			if (!IsPostBack)
			{
				BindData();
			}
		}
		private void BindData()
		{
			#region 绑定查询条件
			System.Data.SqlClient.SqlParameter[] parms = new SqlParameter[2];
			parms[0]=new SqlParameter("@qsrq",SqlDbType.VarChar);
			parms[1]=new SqlParameter("@jzrq",SqlDbType.VarChar);
			
			// The editors' text is passed exactly as typed; the procedure receives strings, not
			// dates.
			parms[0].Value = StartDateEdit.Text;
			parms[1].Value = EndDateEdit.Text;
			#endregion

			DataSet ds = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.StoredProcedure, "p_xwsb_xlbs_proc1",parms);
			DataTable dt = ds.Tables[0];
			
			lblNum.Text = "共"+dt.Rows.Count+"条信息";

			dgData.DataSource = dt.DefaultView;

			// If the first DataBind throws, it is tried once more; an exception from the second
			// attempt propagates.
			try
			{
				this.dgData.DataBind();
			}
			catch
			{
				this.dgData.DataBind();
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
			this.Linkbutton2.Click += new System.EventHandler(this.Linkbutton2_Click);
            this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.Linkbutton1.Click += new System.EventHandler(this.Linkbutton1_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			// Stores the new page index in session, then queries again.
			Session["page"]=e.NewPageIndex;
			BindData();
		}

		private void Linkbutton2_Click(object sender, System.EventArgs e)
		{
			#region 绑定查询条件
			System.Data.SqlClient.SqlParameter[] parms = new SqlParameter[2];
			parms[0]=new SqlParameter("@qsrq",SqlDbType.VarChar);
			parms[1]=new SqlParameter("@jzrq",SqlDbType.VarChar);
			
			parms[0].Value = StartDateEdit.Text;
			parms[1].Value = EndDateEdit.Text;
			#endregion

			DataSet ds = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.StoredProcedure, "p_xwsb_xlbs_proc1",parms);
			if (ds.Tables[0].Rows.Count==0)
				PageCtrl.ShowMessage(this, "没有学生照片可以导出！");
			else
			{
				// Removing the folder recursively and creating it again keeps photos from an
				// earlier export out of this zip.
				if (System.IO.Directory.Exists(Server.MapPath("../out/")+"学历博士学位上报照片"))
					System.IO.Directory.Delete(Server.MapPath("../out/")+"学历博士学位上报照片",true);
				if (!System.IO.Directory.Exists(Server.MapPath("../out/")+"学历博士学位上报照片"))
					System.IO.Directory.CreateDirectory(Server.MapPath("../out/")+"学历博士学位上报照片");
				
				// Rows with no matching photo are skipped; File.Delete does not throw when the
				// target is absent, and Copy overwrites anyway.
				for(int i=0;i<ds.Tables[0].Rows.Count;i++)
					if (System.IO.File.Exists(Server.MapPath("../../photo/"+ds.Tables[0].Rows[i]["zjhm"].ToString()+".jpg")))
					{
						System.IO.File.Delete(Server.MapPath("../out/")+"学历博士学位上报照片/"+ds.Tables[0].Rows[i]["zjhm"].ToString()+".jpg");
						System.IO.File.Copy(Server.MapPath("../../photo/")+ds.Tables[0].Rows[i]["zjhm"].ToString()+".jpg",Server.MapPath("../out/")+"学历博士学位上报照片/"+ds.Tables[0].Rows[i]["zjhm"].ToString()+".jpg",true);
					}
				string path = Server.MapPath("../out/")+"学历博士学位上报照片";
				
				// The zip is built from the folder's contents, not from the row list.
				dlZipDir(path,"学历博士学位上报照片");
				PageCtrl.ShowMessage(this,"导出成功!");
			}
		}

		private void dlZipDir(string strPath,string strFileName)
		{
			MemoryStream Stream = null;
			this.Response.ContentType = "application/octet-stream";
			// UrlEncode turns spaces into '+', so they are changed back to spaces for the download
			// name.
			strFileName = HttpUtility.UrlEncode( strFileName ).Replace('+', ' ');
			this.Response.AddHeader("Content-Disposition", "attachment;   filename=" + strFileName+ ".zip");

			Stream = new MemoryStream();
			zos = new ZipOutputStream(Stream);
			// The trailing backslash keeps a leading separator out of the entry names.
			strBaseDir = strPath+"\\";
			addZipEntry(strBaseDir);
			zos.Finish();
			zos.Close();
			// Clear discards buffered page output but keeps the headers set above, so the body
			// holds only the zip bytes.
			Response.Clear();
			Response.BinaryWrite(Stream.ToArray());
			// End stops processing of the page once the zip has been written.
			Response.End(); 
		}

		/// <summary>
		/// Recurses into subfolders before the files of the current folder; entries keep their path
		/// relative to strBaseDir, and each file is read whole into memory.
		/// </summary>
		private void addZipEntry(string PathStr)
		{    
			DirectoryInfo dirinfo = new DirectoryInfo(PathStr);
			foreach(DirectoryInfo subdir in dirinfo.GetDirectories())
				addZipEntry(subdir.FullName);
			foreach(FileInfo filee in dirinfo.GetFiles())
			{ 
				FileStream objFileStream = System.IO.File.OpenRead(filee.FullName); 
				byte[] bInput = new Byte[objFileStream.Length]; 
				objFileStream.Read(bInput,0,bInput.Length); 
				String strTpath = filee.FullName.Replace(strBaseDir,"");
				ZipEntry objZipEntry = new ZipEntry(strTpath);
				zos.PutNextEntry(objZipEntry);
				zos.Write(bInput,0,bInput.Length);
				objFileStream.Close();  
			}
		}

		private void Linkbutton1_Click(object sender, System.EventArgs e)
		{
			// The "N" format gives 32 hex digits without hyphens, so each export writes into its
			// own folder.
			string exportDir = Guid.NewGuid().ToString("N");
			Directory.CreateDirectory(Server.MapPath("../out/" + exportDir + "/"));
			LogicLayer.DbFileMapDataSet dbOut=new LogicLayer.DbFileMapDataSet(Server.MapPath("../out/" + exportDir + "/")
								,"sb_xlbs" ,LogicLayer.DbFileMapDataSet.TableType.MDB);
			System.Data.SqlClient.SqlParameter[] parms = new SqlParameter[2];
			parms[0]=new SqlParameter("@qsrq",SqlDbType.VarChar);
			parms[1]=new SqlParameter("@jzrq",SqlDbType.VarChar);
			
			parms[0].Value = StartDateEdit.Text;
			parms[1].Value = EndDateEdit.Text;

			DataSet ds = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.StoredProcedure, "p_xwsb_xlbs_proc1",parms);
			string urlTemp="";
			// Convert reports success as a bool; only then is the file URL opened, built from
			// UrlBase plus the same folder name.
			if(dbOut.Convert(ds)==true)
			{
				urlTemp=UrlBase+ "/out/" + exportDir + "/sb_xlbs.dbf"; 
                Response.Write("<script language=javascript>window.open('"+urlTemp+"')</script>");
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
			// Same steps as Linkbutton1_Click apart from the procedure called.
			string exportDir = Guid.NewGuid().ToString("N");
			Directory.CreateDirectory(Server.MapPath("../out/" + exportDir + "/"));
			LogicLayer.DbFileMapDataSet dbOut=new LogicLayer.DbFileMapDataSet(Server.MapPath("../out/" + exportDir + "/")
								,"sb_xlbs" ,LogicLayer.DbFileMapDataSet.TableType.MDB);
			System.Data.SqlClient.SqlParameter[] parms = new SqlParameter[2];
			parms[0]=new SqlParameter("@qsrq",SqlDbType.VarChar);
			parms[1]=new SqlParameter("@jzrq",SqlDbType.VarChar);
			
			parms[0].Value = StartDateEdit.Text;
			parms[1].Value = EndDateEdit.Text;

			// This export uses p_xwsb_xlbs_proc, while the grid, the photo zip and Linkbutton1 use
			// p_xwsb_xlbs_proc1. Both write an sb_xlbs file, each run into its own new folder under
			// out.
			DataSet ds = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.StoredProcedure, "p_xwsb_xlbs_proc",parms);
			string urlTemp="";
			if(dbOut.Convert(ds)==true)
			{
				urlTemp=UrlBase+ "/out/" + exportDir + "/sb_xlbs.dbf"; 
                Response.Write("<script language=javascript>window.open('"+urlTemp+"')</script>");
			}
			else
				PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");
		}

		private void dgData_PageIndexChanged(object sender, Infragistics.WebUI.UltraWebGrid.PageEventArgs e)
		{
			// Sets the grid pager to the requested page before rebinding, so the new data shows
			// that page.
			this.dgData.DisplayLayout.Pager.CurrentPageIndex = e.NewPageIndex;
			this.BindData();
		}
	}
}
