/*
 * Imports score records from an uploaded Access, DBF, Excel or XML file into table zs_rxcjjlb,
 * lists the stored rows in a grid, and can delete them. On the insert button, btnInsert_Click
 * checks the extension, UploadFile saves the file and sets sUploadPath and sFileName, then DataImp
 * reads those two fields, so UploadFile must run first. Rows are inserted inside one transaction
 * that is committed only when no row failed. BindData, filtered by the year text box and the
 * category list, runs after a successful import, after a clear, on a category change and on
 * paging.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using Nsoft.Common;
using LogicLayer;
using NsoftReport;
using Infragistics.WebUI.UltraWebGrid;

namespace Gmis.Admissions2
{
	/// <summary>
	/// dataimpcscj 的摘要说明。
	/// </summary>
	public class dataimpcscj : PageBase
	{
		/// <summary>
		/// Posted file input; a ContentLength of zero or less is treated as no file chosen.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputFile upFile;
		protected Infragistics.WebUI.UltraWebGrid.UltraWebGrid dgData1;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;

		/// <summary>
		/// Virtual folder set by UploadFile and read by DataImp; it lives only for the current
		/// request's page instance.
		/// </summary>
		protected string sUploadPath;
		protected string sFileName;
		protected System.Web.UI.WebControls.LinkButton cmdExit;
		protected System.Web.UI.WebControls.ImageButton btnInsert;
		protected System.Web.UI.WebControls.ImageButton btnClear;
		protected System.Web.UI.WebControls.TextBox nd;
		protected System.Web.UI.WebControls.DropDownList drplb;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!Page.IsPostBack) 
			{
				// Only on the first request, so a year the user typed survives postbacks; the
				// default is the current four-digit year.
				nd.Text=DateTime.Now.ToString("yyyy");
			}
		}
		/// <summary>
		/// Returns true when every row was inserted; any failure surfaces as an exception instead,
		/// so it never returns false.
		/// </summary>
		private bool DataImp()
		{
			// The type is taken from the last three characters, e.g. "scores.xls" gives "XLS"; a
			// name shorter than three characters makes Substring throw.
			string strFileName=sFileName ;
			string strnd=nd.Text;
			string strlb=this.drplb.SelectedValue;
				
			// 检查文件类型
			string Extension = strFileName.Substring( strFileName.Length - 3, 3).ToUpper();
			// Physical folder of the upload; Access gets the full file path, while the other three
			// types get the folder and file name separately.
			string SourceFile = Server.MapPath(sUploadPath);

			string ErrMessage="";

			//---------------------------------------
			//判断导入的文件类型
			DataSet oDataSet=new DataSet();
			//如果是ACCESS 文件类型
			if ( Extension == "MDB" )
			{
				DbFileMapDataSet mapData=new DbFileMapDataSet( System.IO.Path.Combine(SourceFile, strFileName), strFileName, DbFileMapDataSet.TableType.Access );
				oDataSet=mapData.Convert();
			}
				
			
			//如果是DBF 文件类型
			if ( Extension == "DBF" )
			{
				DbFileMapDataSet mapData=new DbFileMapDataSet(SourceFile, strFileName, DbFileMapDataSet.TableType.DBF );
				oDataSet=mapData.Convert();
			}
				


			//如果是Excel 文件类型
			if ( Extension == "XLS" )
			{
				DbFileMapDataSet mapData=new DbFileMapDataSet(SourceFile, strFileName, DbFileMapDataSet.TableType.Excel );
				oDataSet=mapData.Convert();
			}
				
			//如果是XML 文件类型
			if ( Extension == "XML" )
			{
				DbFileMapDataSet mapData=new DbFileMapDataSet( SourceFile, strFileName, DbFileMapDataSet.TableType.Xml );
				oDataSet=mapData.Convert();
			}

			DataSet ds=new DataSet();
			// One-based row counter used only in error text.
			int i=0;
			string filedValue="";
			//声明连接
			SqlConnection conn=new SqlConnection(DbConfig.GetSetting());

			try
			{
				
			
			// Opened inside try so the finally block closes it even if a later step throws.
			conn.Open();
			//打开事务
			SqlTransaction objTrans = conn.BeginTransaction();		
			//声明命令
			SqlCommand comm=new SqlCommand("",conn,objTrans);

			string sql;
			// Only the first table of the converted data is read; each row must contain every
			// column named below, or the indexer throws out of DataImp.
			foreach (DataRow dr in oDataSet.Tables[0].Rows)
			{
				i++;
		
				// The same command is reused for every row, so the previous row's parameters are
				// cleared first.
				comm.Parameters.Clear();
				// INSERT ... SELECT with no column list: the 22 values are positional and must
				// stay in the table's column order.
				sql="insert into zs_rxcjjlb select  ";
				sql=sql+"@ksbh,";
				comm.Parameters.Add(new SqlParameter("@ksbh",dr["ksbh"].ToString()));
				sql=sql+"@zjhm,";
				comm.Parameters.Add(new SqlParameter("@zjhm",dr["zjhm"].ToString()));
				sql=sql+"@xm,";
				comm.Parameters.Add(new SqlParameter("@xm",dr["xm"].ToString()));
				sql=sql+"@nd,";
				// Year and category come from the page, not the file, so every imported row gets
				// the chosen year and category.
				comm.Parameters.Add(new SqlParameter("@nd",strnd.ToString()));
				sql=sql+"@lqlbm,";
				comm.Parameters.Add(new SqlParameter("@lqlbm",dr["lqlbm"].ToString()));
				sql=sql+"@ksfsm,";
				comm.Parameters.Add(new SqlParameter("@ksfsm",dr["ksfsm"].ToString()));
				sql=sql+"@zydm,";
				comm.Parameters.Add(new SqlParameter("@zydm",dr["zydm"].ToString()));
				sql=sql+"@zzll,";
				comm.Parameters.Add(new SqlParameter("@zzll",dr["zzll"].ToString()));
				sql=sql+"@wgy,";
				comm.Parameters.Add(new SqlParameter("@wgy",dr["wgy"].ToString()));
				sql=sql+"@ywk1,";
				comm.Parameters.Add(new SqlParameter("@ywk1",dr["ywk1"].ToString()));
				sql=sql+"@ywk2,";
				comm.Parameters.Add(new SqlParameter("@ywk2",dr["ywk2"].ToString()));
				sql=sql+"@zf,";
				comm.Parameters.Add(new SqlParameter("@zf",dr["zf"].ToString()));
				sql=sql+"@sflq,";
				comm.Parameters.Add(new SqlParameter("@sflq",dr["sflq"].ToString()));
				sql=sql+"@fscj,";
				comm.Parameters.Add(new SqlParameter("@fscj",dr["fscj"].ToString()));
				sql=sql+"@js1mc,";
				comm.Parameters.Add(new SqlParameter("@js1mc",dr["js1mc"].ToString()));
				sql=sql+"@js1cj,";
				comm.Parameters.Add(new SqlParameter("@js1cj",dr["js1cj"].ToString()));
				sql=sql+"@js2mc,";
				comm.Parameters.Add(new SqlParameter("@js2mc",dr["js2mc"].ToString()));
				sql=sql+"@js2cj,";
				comm.Parameters.Add(new SqlParameter("@js2cj",dr["js2cj"].ToString()));
				sql=sql+"@zypm,";
				comm.Parameters.Add(new SqlParameter("@zypm",dr["zypm"].ToString()));
				sql=sql+"@bmrs,";
				comm.Parameters.Add(new SqlParameter("@bmrs",dr["bmrs"].ToString()));
				sql=sql+"@cjlb,";
				comm.Parameters.Add(new SqlParameter("@cjlb",strlb.ToString()));
				sql=sql+"@tzjsdz,";
				comm.Parameters.Add(new SqlParameter("@tzjsdz",dr["tzjsdz"].ToString()));

				// Drops the trailing comma left by the last appended parameter.
				sql=sql.Substring(0,sql.Length-1);

				comm.CommandText=sql;

				
				
				// Errors are caught per row so every row is attempted and all failures are
				// reported together.
				try
				{

					comm.ExecuteNonQuery();
				}
				catch(System.Exception err)
				{

					ErrMessage= ErrMessage + ts.StringToAlert(err.Message)+" 错误在第"+i.ToString()+"行,关键字："+filedValue+"'<br>";
				}

				
			}

			

			// All-or-nothing: commit only when no row failed; otherwise roll back and throw the
			// collected text, which btnInsert_Click shows.
			if (ErrMessage.Length==0)
			{
				objTrans.Commit();
				this.Page.RegisterStartupScript("1","<script language=javascript>alert('导入成功');</script>");
			}
			else
			{
				objTrans.Rollback();
				throw new Exception(ErrMessage);
			}
			}
			finally
			{
				

			// Runs on success and on the rethrown error alike.
			conn.Close();
			
			}
			

			return true;
			
			

		}
		/// <summary>
		/// Saves the posted file under ./uploadfiles/&lt;year&gt;/ and returns its bare name, or ""
		/// when nothing was posted; sUploadPath is set as a side effect.
		/// </summary>
		private string UploadFile()
		{
			if ( upFile.PostedFile.ContentLength  <= 0 )
				return "" ;
			
			string strFileName = upFile.PostedFile.FileName ;
			string str=strFileName;
			// Strips any client-side folder part from the posted name.
			strFileName=System.IO.Path.GetFileName(str);
			int    intContentLength = upFile.PostedFile.ContentLength  ;
			string strContentType = upFile.PostedFile.ContentType ;
			string path="./uploadfiles/"+nd.Text+"/";
			sUploadPath=path;
			// The year folder is created on first use.
			if(!System.IO.Directory.Exists(Server.MapPath(path)))
				System.IO.Directory.CreateDirectory(Server.MapPath(path)); 
			path=Server.MapPath(path);

			upFile.PostedFile.SaveAs( path + "/" + strFileName );
		
			return strFileName;
		}
		
		/// <summary>
		/// Loads rows filtered by year and category, then replaces known column names with display
		/// captions before binding the grid.
		/// </summary>
		private void BindData()
		{
		
			
			/////*******************构造列信息*/////////////////////////
			string strSql=" select  * from zs_rxcjjlb where 1=1";
			SqlCommand cmd=new SqlCommand();
			// "where 1=1" lets each optional filter be appended with "and"; an empty filter adds
			// no condition.
			if (this.nd.Text.Trim()!="")
			{
				strSql+=" and nd=@nd";
				cmd.Parameters.Add(new SqlParameter("@nd",nd.Text));
			}
			if (this.drplb.SelectedValue!="")
			{
				strSql+=" and cjlb=@cjlb";
				cmd.Parameters.Add(new SqlParameter("@cjlb",drplb.SelectedValue));
			}

			DataSet dsTemp=new DataSet();
			using (SqlConnection conn=new SqlConnection(DbConfig.GetSetting()))
			{
				cmd.CommandText=strSql;
				cmd.Connection=conn;
				// Fill opens and closes the connection itself, so no explicit Open is needed.
				new SqlDataAdapter(cmd).Fill(dsTemp);
			}
			// A union of constant rows maps field names to captions; tzjsdz has no entry and keeps
			// its raw name.
			strSql="select 'ksbh' sfield,'考生编号' [desc]";
			strSql+=" union select 'zjhm' sfield,'证件号码' [desc]";
			strSql+=" union select 'xm' sfield,'姓名' [desc]";
			strSql+=" union select 'nd' sfield,'年度' [desc]";
			strSql+=" union select 'lqlbm' sfield,'录取类别' [desc]";
			strSql+=" union select 'ksfsm' sfield,'考试方式' [desc]";
			strSql+=" union select 'zydm' sfield,'专业代码' [desc]";
			strSql+=" union select 'zzll' sfield,'政治理论成绩' [desc]";
			strSql+=" union select 'wgy' sfield,'外国语言成绩' [desc]";
			strSql+=" union select 'ywk1' sfield,'业务课1成绩' [desc]";
			strSql+=" union select 'ywk2' sfield,'业务课2成绩' [desc]";
			strSql+=" union select 'zf' sfield,'总分' [desc]";
			strSql+=" union select 'sflq' sfield,'是否录取' [desc]";
			strSql+=" union select 'fscj' sfield,'复试成绩' [desc]";
			strSql+=" union select 'js1mc' sfield,'加试课程1名称' [desc]";
			strSql+=" union select 'js1cj' sfield,'加试课程1成绩' [desc]";
			strSql+=" union select 'js2mc' sfield,'加试课程2名称' [desc]";
			strSql+=" union select 'js2cj' sfield,'加试课程2成绩' [desc]";
			strSql+=" union select 'zypm' sfield,'专业排名' [desc]";
			strSql+=" union select 'bmrs' sfield,'报名人数' [desc]";
			strSql+=" union select 'cjlb' sfield,'成绩类别' [desc]";

			DataSet dsTemp1=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strSql);

			// Case-insensitive match, so a column read back as "XM" still matches 'xm'.
			foreach(DataColumn dc in dsTemp.Tables[0].Columns)
				foreach (DataRow dr in dsTemp1.Tables[0].Rows)
					if (dc.ColumnName.ToLower()==dr["sfield"].ToString().ToLower())
						dc.ColumnName=dr["desc"].ToString();
			
			
			dgData1.DataSource =dsTemp.Tables[0].DefaultView;
			dgData1.DataBind();
		}

		private void dgData1_PageIndexChanged(object sender, Infragistics.WebUI.UltraWebGrid.PageEventArgs e)
		{
			// The grid needs its data source again after the page index changes, hence the rebind.
			dgData1.DisplayLayout.Pager.CurrentPageIndex = e.NewPageIndex;
			this.BindData();
		}

		private void cmdExit_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("../index.aspx");
		}

		private void btnInsert_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Stops when any validator on the page failed.
			if (!Page.IsValid)
				return;
			if ( upFile.PostedFile.ContentLength  <= 0 )
				PageCtrl.ShowMessage(this,"请选择上传的数据文件!");
			else
			{
			

				// 检查文件类型
				string Extension = upFile.PostedFile.FileName.Substring( upFile.PostedFile.FileName.Length - 3, 3).ToUpper();
				// Only these four extensions pass, which guarantees one of the conversion branches
				// in DataImp runs.
				if ( Extension != "DBF" & Extension !="XLS" & Extension!="MDB" & Extension!="XML")
					PageCtrl.ShowMessage(this,"请选择正确的ACCESS/EXCEL/DBF/XML文件!");
				else
				{
					// Must come before DataImp, which depends on sFileName and sUploadPath.
					sFileName=UploadFile();
				//写文件到数据库
					try
					{
						// The grid is refreshed only after a successful import; any exception is
						// shown as a message.
						if (DataImp()==true)
							this.BindData();
					}
					catch(Exception err)
					{
						PageCtrl.ShowMessage(this,"导入失败："+err.Message);
					}
				}
			}
			
		}

		private void btnClear_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string sql="";
			string strnd=this.nd.Text;
			string strlb=this.drplb.SelectedValue;
			SqlCommand cmd=new SqlCommand();

			// With both filters empty the delete has no condition and removes every row in the
			// table.
			sql="delete from zs_rxcjjlb where 1=1";
			if (strnd.Trim()!="")
			{
				sql+=" and nd=@nd";
				cmd.Parameters.Add(new SqlParameter("@nd",strnd));
			}
			if (strlb!="")
			{
				sql+=" and cjlb=@cjlb";
				cmd.Parameters.Add(new SqlParameter("@cjlb",strlb));
			}

			using (SqlConnection conn=new SqlConnection(DbConfig.GetSetting()))
			{
				cmd.CommandText=sql;
				cmd.Connection=conn;
				conn.Open();
				cmd.ExecuteNonQuery();
			}
			// Rebinds so the grid reflects the deletion.
			BindData();
		}
		private void drplb_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Refreshes the grid for the newly chosen category.
			this.BindData();
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			InitializeComponent();
			// Event handlers are wired in InitializeComponent before the base init runs.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{   
			this.drplb.SelectedIndexChanged += new System.EventHandler(this.drplb_SelectedIndexChanged);
			this.btnInsert.Click += new System.Web.UI.ImageClickEventHandler(this.btnInsert_Click);
			this.btnClear.Click += new System.Web.UI.ImageClickEventHandler(this.btnClear_Click);
			this.cmdExit.Click += new System.EventHandler(this.cmdExit_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	
	}
}
