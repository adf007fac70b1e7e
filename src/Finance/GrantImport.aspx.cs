/*
 * Takes an uploaded Access, dBase, Excel or XML file, turns it into a DataSet and inserts each row
 * of its first table into xj_zxjj, then shows that table in the grid. btnInsert_Click checks the
 * extension and calls UploadFile, which saves the file under a yearly folder and sets sUploadPath.
 * Its return value is stored in sFileName, and DataImp reads both fields, so UploadFile must run
 * first. The clear button deletes every row in the table and rebinds the grid.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using LogicLayer;
namespace Gmis.Finance
{
	public class GrantImport : Nsoft.Common.PageBase
	{
		protected System.Web.UI.HtmlControls.HtmlInputFile upFile;
		protected Infragistics.WebUI.UltraWebGrid.UltraWebGrid dgData1;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		/// <summary>
		/// Virtual folder set by UploadFile, such as "./uploadfiles/" plus a four-digit year;
		/// DataImp maps it to a physical path.
		/// </summary>
		protected string sUploadPath;
		protected string sFileName;
		protected System.Web.UI.WebControls.LinkButton cmdExit;
		protected System.Web.UI.WebControls.ImageButton btnInsert;
		protected System.Web.UI.WebControls.ImageButton btnClear;

		private void Page_Load(object sender, System.EventArgs e)
		{
			
		}

		private bool DataImp()
		{
			
			string fileName = sFileName;
			// The type is the last three characters upper-cased, so "grants.xls" gives "XLS".
			string fileType=fileName.Substring(fileName.Length-3,3).ToUpper();
			string uploadPath=Server.MapPath(sUploadPath);
			string slog="";
			DataSet dstImp=new DataSet();
			if(fileType=="MDB")
			{
				// Access gets the full file path, while the other three types get the folder and
				// the file name separately.
				DbFileMapDataSet dbFileMap=new DbFileMapDataSet(System.IO.Path.Combine(uploadPath,fileName),fileName,DbFileMapDataSet.TableType.AccessDb);
				dstImp=dbFileMap.Convert();
			}
			if(fileType=="DBF")
			{
				DbFileMapDataSet dbFileMap=new DbFileMapDataSet(uploadPath,fileName,DbFileMapDataSet.TableType.DBase);
				dstImp=dbFileMap.Convert();
			}
			if(fileType=="XLS")
			{
				DbFileMapDataSet dbFileMap=new DbFileMapDataSet(uploadPath,fileName,DbFileMapDataSet.TableType.Excel);
				dstImp=dbFileMap.Convert();
			}
			if(fileType=="XML")
			{
				DbFileMapDataSet dbFileMap=new DbFileMapDataSet(uploadPath,fileName,DbFileMapDataSet.TableType.XML);				
				dstImp=dbFileMap.Convert();
			}
			int iSucc=0;
			string skey="";
			System.Data.SqlClient.SqlConnection cn=new System.Data.SqlClient.SqlConnection(GmisData.DbConfig.GetSetting());
			try
			{
			cn.Open();
			// Every insert runs on this one transaction and reuses one command, with its
			// parameters cleared for each row.
			System.Data.SqlClient.SqlTransaction tran=cn.BeginTransaction();
			System.Data.SqlClient.SqlCommand cmd=new System.Data.SqlClient.SqlCommand("",cn,tran);
			foreach(DataRow dr in dstImp.Tables[0].Rows)
			{
				// Counts rows from 1, so a failure on the third row is reported as row 3.
				iSucc++;
				// Values go in by column position in the order xh, xm, je, sj, each passed as a
				// string.
				string insertSql="insert into xj_zxjj select @xh,@xm,@je,@sj";
				cmd.Parameters.Clear();
				cmd.Parameters.AddWithValue("@xh",dr["xh"].ToString());
				cmd.Parameters.AddWithValue("@xm",dr["xm"].ToString());
				cmd.Parameters.AddWithValue("@je",dr["je"].ToString());
				cmd.Parameters.AddWithValue("@sj",dr["sj"].ToString());
				cmd.CommandText=insertSql;
				try
				{
					cmd.ExecuteNonQuery();
				}
				catch(Exception ex)
				{
					// A failed row does not stop the loop; its message is appended so that all
					// failing rows are reported together.
					slog+=ts.StringToAlert(ex.Message)+" 错误在第"+iSucc.ToString()+"行,关键字："+skey+"'<br>";
				}			
			}		
			// Commits only when no row failed; otherwise it rolls back so none of the rows are
			// kept, and throws the log for btnInsert_Click to show.
			if(slog.Length==0)
			{
				tran.Commit();
				this.Page.RegisterStartupScript("1","<script language=javascript>alert('导入成功');</script>");
			}
			else
			{
				tran.Rollback();
				throw new Exception(slog);
			}
			}
			finally
			{
				// Closes the connection even when the exception above is thrown.
				cn.Close();
			}
			// Failure reaches the caller as an exception, never as false.
			return true;
		}

		private string UploadFile()    //文件上传目录
		{
			if (upFile.PostedFile.ContentLength>0)
			{      
				string sFileName=upFile.PostedFile.FileName;  //读取所上传文件的文件路径
				// Splits on both slash kinds because the posted name may carry a client path.
				string [] dirs=sFileName.Split(new char[]{'\\','/'});
				sFileName=dirs[dirs.Length-1];			  //获取文件名
				string sDir="./uploadfiles/"+System.DateTime.Now.ToString("yyyy")+"/";
                
				sUploadPath=sDir;
				// Creates the year folder on the first upload of that year.
				if( !System.IO.Directory.Exists( Server.MapPath(sDir) ) )
					System.IO.Directory.CreateDirectory( Server.MapPath(sDir) );
				sDir=Server.MapPath(sDir);
				upFile.PostedFile.SaveAs(sDir+"/"+sFileName);
				return sFileName;
			}
			else
				return "";
		}
		private void BindData()
		{
			string sql=" select  * from xj_zxjj where 1=1";
			DataSet ds;
			ds=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,sql);

			// A union of constants forms a lookup of field codes to display captions.
			sql="select 'xh' sfield,'学号' [desc]";
			sql+=" union select 'xm' sfield,'姓名' [desc]"; 
			sql+=" union select 'je' sfield,'金额' [desc]";
			sql+=" union select 'sj' sfield,'时间' [desc]";
			DataSet dsXml=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,sql);
			foreach ( DataColumn drApp in ds.Tables[0].Columns )
			{
				foreach  (DataRow dr in  dsXml.Tables[0].Rows)
				{
					// Columns matching a code, ignoring case, are renamed to its caption; other
					// columns keep their names.
					if(drApp.ColumnName.ToLower()==dr["sfield"].ToString().ToLower())
						drApp.ColumnName=dr["desc"].ToString();      
				}
			}
			dgData1.DataSource = ds.Tables[0].DefaultView;
			dgData1.DataBind();
		}

		private void dgData1_PageIndexChanged(object sender, Infragistics.WebUI.UltraWebGrid.PageEventArgs e)
		{
			// Sets the new page before rebinding so the grid shows that page.
			dgData1.DisplayLayout.Pager.CurrentPageIndex = e.NewPageIndex;
			BindData();
		}

		private void cmdExit_Click(object sender, System.EventArgs e) 
		{
			Response.Redirect("../index.aspx");
		}
		private void btnInsert_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//上传文件操作 1(选择上传文件)
			if(upFile.PostedFile.ContentLength > 0)
			{
				//文件上传类型指定
				string sFileType=upFile.PostedFile.FileName.Substring(upFile.PostedFile.FileName.Length-3,3).ToUpper(); 
				// The check uses the posted name, so a rejected file is never saved.
				if(sFileType!="DBF" && sFileType!="XLS" && sFileType!="MDB" && sFileType!="XML" )
				{
					PageCtrl.ShowMessage(this,"请选择正确的ACCESS/EXCEL/DBF/XML文件!");
					return ;
				}
				sFileName=UploadFile();
				try
				{
					if(DataImp())
						BindData();
				}
				catch(Exception err)
				{
					PageCtrl.ShowMessage(this,"导入失败："+err.Message);
				}
			}
			else
			{
				PageCtrl.ShowMessage(this,"请选择上传的数据文件!");
			}
		}

		private void btnClear_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string sql="";
			sql="delete from xj_zxjj";
			// Removes every row without asking for confirmation; the rebind then shows an empty
			// grid.
			GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,sql);
			BindData();
		}



		#region Web Form Designer generated code
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
            // InitializeComponent runs before base.OnInit, so the handlers are attached before
            // Load fires.
            base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.btnInsert.Click += new System.Web.UI.ImageClickEventHandler(this.btnInsert_Click);
			this.btnClear.Click += new System.Web.UI.ImageClickEventHandler(this.btnClear_Click);
			this.cmdExit.Click += new System.EventHandler(this.cmdExit_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void drplb_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}


	}
}
