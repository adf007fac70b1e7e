/*
 * Shows the rows of xk_xkxx in a paged grid, imports funding rows from an uploaded Access, dBase,
 * Excel or XML file into xk_xkxx_xkjf, and exports a one-row dBase template. An import runs
 * btnInsert_Click, then UploadFile, then DataImp. UploadFile sets sUploadPath and DataImp reads it
 * together with sFileName, so the upload has to happen first. The page index is kept in session,
 * so the pager and BindData share state across requests.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Microsoft.Web.UI.WebControls;
using System.Data.SqlClient;
using GmisData;
using Nsoft.Common;
using LogicLayer;

namespace Gmis.DesignatedCourses
{
	public class zdxkjbxx_xkjfdr : PageBase
	{
		#region 页面初始化
		protected System.Web.UI.WebControls.ImageButton btnInsert;
		protected System.Web.UI.WebControls.ImageButton btnClear;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdExit;
		protected System.Web.UI.WebControls.DataGrid dgData;

		protected Wuqi.Webdiyer.AspNetPager pager;//分页控件
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		#endregion

		protected System.Web.UI.HtmlControls.HtmlInputFile upFile;		
		protected string sUploadPath;
		protected string sFileName;

		private void Page_Load(object sender, System.EventArgs e)
		{			
			BindData();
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
			this.btnInsert.Click += new System.Web.UI.ImageClickEventHandler(this.btnInsert_Click);
			this.lnkToExcel.Click+=new System.EventHandler(this.lnkToExcel_Click);
			this.cmdExit.Click+=new System.EventHandler(this.cmdExit_Click);
			this.pager.PageChanged+=new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Load += new System.EventHandler(this.Page_Load);		
		}
		#endregion

		#region 功能函数

		private void BindData()
		{
			DataView tdata =SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select id,xkmc from xk_xkxx order by id").Tables[0].DefaultView;
			lblNum.Text ="(共:"+tdata.Table.Rows.Count.ToString()+"条记录)";
			//分页
			pager.PageSize=15;
			pager.RecordCount=tdata.Count;
			// The session value is a 1-based page number and falls back to "1" when it is missing.
			pager.CurrentPageIndex=int.Parse(ts.IsNull(Session["zdxkjbxx_xkddqk_page"],"1").ToString());
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText=pager.CustomInfoText+" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText=pager.CustomInfoText+" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText=pager.CustomInfoText+" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";
			// The grid index is 0-based, so stored page 3 becomes index 2.
			dgData.CurrentPageIndex =int.Parse(ts.IsNull(Session["zdxkjbxx_xkddqk_page"],"1").ToString())-1;
			// An empty sort string keeps the query's order by id.
			tdata.Sort=ts.IsNull(Session["zdxkjbxx_xkddqk_sort"],"").ToString();
			dgData.DataSource=tdata;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// If binding fails, for example because the stored page is past the last page
				// after rows were removed, the grid falls back to its last page and binds again.
				dgData.CurrentPageIndex =dgData.PageCount-1;
				dgData.DataBind();	
			}
		}
		
		private bool DataImp()
		{			
			//转换Excel to dataset
			string tmpstr=sFileName;
			// The type comes from the last three characters of the name, so "data.xls" gives
			// "XLS". A name like "book.xlsx" gives "LSX", which btnInsert_Click has already
			// rejected.
			string filetype=tmpstr.Substring(tmpstr.Length-3,3).ToUpper();
			string tmppath=Server.MapPath(sUploadPath);
			string attach=""; //echo msg
			DataSet ds=new DataSet();

			//---------文件影射数据集-------------
			if (filetype=="MDB")
			{
				// For Access the first argument is the full file path, while the other types pass
				// only the directory.
				DbFileMapDataSet TableOnMdb=new DbFileMapDataSet(tmppath+tmpstr,tmpstr,DbFileMapDataSet.TableType.ACCESS); 
				 ds=TableOnMdb.Convert();
			}

			if (filetype=="DBF")
			{
				DbFileMapDataSet TableOnMdb=new DbFileMapDataSet(tmppath,tmpstr,DbFileMapDataSet.TableType.DBASE); 
				 ds=TableOnMdb.Convert();
			}

			if (filetype=="XLS")
			{
				DbFileMapDataSet TableOnMdb=new DbFileMapDataSet(tmppath,tmpstr,DbFileMapDataSet.TableType.EXCEL); 
				 ds=TableOnMdb.Convert();
			}

			if (filetype=="XML")
			{
				DbFileMapDataSet TableOnMdb=new DbFileMapDataSet(tmppath,tmpstr,DbFileMapDataSet.TableType.XML); 
				 ds=TableOnMdb.Convert();
			}

			//------------数据入库----------------
			SqlConnection conn = new SqlConnection(DbConfig.GetSetting());
			
			try
			{
			conn.Open();
			SqlTransaction td=conn.BeginTransaction();
			SqlCommand cmd = new SqlCommand("",conn,td);
		
			int i=0;
			// Only the first table of the converted set is read. Each row becomes one INSERT ...
			// SELECT that reads the columns xkdm, dwjf, bkrq, jfly, nd, jbr and bz by name, with
			// single quotes doubled. SQL Server converts bkrq to datetime.
			foreach( DataRow TableRow in ds.Tables[0].Rows )
			{
				string strKeyValue="";
				string strcmd="insert into xk_xkxx_xkjf ( ";
				string strlist=" select ";
				i++;
				string strvalues="";
				// The first column is used only to identify the row in error messages, and i is
				// the 1-based row number.
				strKeyValue=TableRow[0].ToString (); //关键字
				strcmd=strcmd+"xkdm,dwjf,bkrq,jfly,nd,jbr,bz)";
				strlist=strlist+" '"+TableRow["xkdm"].ToString ().Replace("'","''")+"','"+TableRow["dwjf"].ToString ().Replace("'","''")+"',convert(datetime,'";
				strlist=strlist+TableRow["bkrq"].ToString ().Replace("'","''")+"'),'"+TableRow["jfly"].ToString ().Replace("'","''")+"','"+TableRow["nd"].ToString ().Replace("'","''");
				strlist=strlist+"','"+TableRow["jbr"].ToString ().Replace("'","''")+"','"+TableRow["bz"].ToString ().Replace("'","''")+"'";
				strvalues=strcmd+strlist;
				cmd.CommandText=strvalues;
				try
				{
					cmd.ExecuteNonQuery();				
				}
				catch (Exception err)
				{
					// A failing row is recorded and the loop goes on, so every bad row is reported
					// together.
					attach=attach+ts.StringToAlert(err.Message)+" 错误在第"+i.ToString()+"行,关键字："+strKeyValue+"'<br>";
				}

			}	
					
			// The transaction is committed only if no row failed. Otherwise it is rolled back and
			// the collected messages are thrown for btnInsert_Click to display, and finally still
			// disposes the connection.
			if (attach.Length==0)
			{
				td.Commit();
				this.Page.RegisterStartupScript("1","<script language=javascript>alert('导入成功');</script>");
			}
			else 
			{
				td.Rollback();
				throw new Exception(attach); 
			}
			
			conn.Close();
			return true;
			}
			finally
			{
				conn.Dispose();
			}
			
		}

		private String UploadFile()
		{

			if (upFile.PostedFile.ContentLength > 0) 
			{
				string FileName = upFile.PostedFile.FileName;
				// Splitting on backslashes drops a full client path if the browser sent one,
				// leaving only the bare file name.
				string[] NameElements = FileName.Split('\\');
				FileName = System.IO.Path.GetFileName(NameElements[NameElements.Length-1]);
				int ContentLength;
				string ContentType;
				string UploadPath;
				ContentLength=upFile.PostedFile.ContentLength;
				ContentType=upFile.PostedFile.ContentType;
			
				UploadPath="./uploadfiles/";
				// The virtual path is kept here because DataImp maps it again with Server.MapPath.
				sUploadPath=UploadPath;
				if (!System.IO.Directory.Exists(Server.MapPath(UploadPath)))
					System.IO.Directory.CreateDirectory(Server.MapPath(UploadPath));
				UploadPath =Server.MapPath(UploadPath);
				upFile.PostedFile.SaveAs(UploadPath+ "/" + FileName); 
				return FileName ;
			} 
			else 
			{
				// An empty post returns an empty name.
				return "";
			}
		}
		#endregion

  
		#region 按钮事件处理
		private void cmdExit_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("../index.aspx");
		}

		/// <summary>
		/// 导入指定的excel模板文件数据
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnInsert_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//上传相应的文件到指定的位置
			if (upFile.PostedFile.ContentLength<=0)
			{
				PageCtrl.ShowMessage(this,"请选择上传的数据文件!");
			}
			else
			{
				// The extension is checked before anything is saved, so only the four handled
				// types reach UploadFile.
				string FilePostfix=upFile.PostedFile.FileName.Substring(upFile.PostedFile.FileName.Length-3,3).ToUpper();				
				if (FilePostfix!="DBF"&&FilePostfix!="XLS"&&FilePostfix!="MDB"&&FilePostfix!="XML")
				{
					PageCtrl.ShowMessage(this,"请选择正确的ACCESS/EXCEL/DBF/XML文件!");
				}
				else
				{
					sFileName=UploadFile();

					try
					{
						DataImp();
					}
					catch(Exception err)
					{
						PageCtrl.ShowMessage(this,"导入失败："+err.Message);
					}
				}
			}
		}

		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			// The constant captions are aliased to the import column names, which gives a
			// single-row set whose fields match what DataImp expects.
			string strcmd = "select '重点学科代码' xkdm,'到位经费' dwjf,'拨款日期' bkrq,'经费来源' jfly,'经费所属年度' nd,'经办人' jbr,'备注' bz";
            DbFileMapDataSet TableOnXML = null;			
			// A fresh 32-digit GUID folder per export keeps concurrent exports from overwriting
			// one another's xkjf.dbf.
			string exportDir = Guid.NewGuid().ToString("N");
			System.IO.Directory.CreateDirectory(Server.MapPath("../out/" + exportDir + "/"));
			TableOnXML=new DbFileMapDataSet(Server.MapPath("../out/" + exportDir + "/"), "xkjf",DbFileMapDataSet.TableType.DBASE); 
			DataSet ds= SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strcmd);
			string path="";
			if (TableOnXML.Convert(ds))
			{
				path = PageBase.UrlBase + "/out/" + exportDir + "/xkjf.dbf";
				// The script written to the response opens the generated file in a new browser
				// window.
				Response.Write("<script language=javascript>window.open('"+path+"')</script>");
			}
			else
				PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");
		}

		#endregion

		#region 分页事件处理
		private void pager_PageChanged(Object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// Page_Load has already bound the old page, so storing the new index and binding again
			// is what shows the chosen page.
			Session["zdxkjbxx_xkddqk_page"]=e.NewPageIndex;
			BindData();
		}
		#endregion
	}
}
