/*
 * Imports yytk_bxcj results from an uploaded DBF, XLS, MDB or XML file. Button1_Click checks the
 * extension, saves the file under ./Uploadfiles/ through UploadFile and converts it into a DataSet
 * with DbFileMapDataSet. It then updates each matching yytk_bxcj row by kqbh and xh. The imported
 * table is shown in the grid and kept in Session "Gmis_DataSortTable" so that paging can rebind it
 * without re-reading the file.
 */
namespace Gmis.Scheduling
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using LogicLayer;
	using GmisData;

	public class englishMarkImp : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.Button Button2;
		protected System.Web.UI.WebControls.Button Button3;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputFile upFile;
		/// <summary>
		/// Holds the physical upload folder set by UploadFile. The DBF, XLS and XML conversions
		/// read it, so UploadFile must run before them.
		/// </summary>
		protected string sUploadPath;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		/// <summary>
		/// Holds the bare uploaded file name. The XLS conversion uses it as its table argument.
		/// </summary>
		protected string sName;
		/// <summary>
		/// Does nothing, so the grid stays empty until a file is imported.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			// "InitializeComponent" 添加任何初始化
			// 请勿使用代码编辑器修改它。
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
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion


		/// <summary>
		/// Keeps only the last backslash-separated segment of the posted name, in case the browser
		/// sends a client path. Returns the relative path of the saved file, or "" when nothing was
		/// posted.
		/// </summary>
		private string UploadFile()
		{
			if (upFile.PostedFile.ContentLength > 0)
			{
				this.sName=upFile.PostedFile.FileName;
				string[] strtmp=this.sName.Split('\\');
				this.sName=System.IO.Path.GetFileName(strtmp[strtmp.Length -1]);
				int imagelen = upFile.PostedFile.ContentLength;
				string imagetype = upFile.PostedFile.ContentType;
			
				//设置上传路径
				sUploadPath="./Uploadfiles/";
				sUploadPath=Server.MapPath(sUploadPath)  ;
				upFile.PostedFile.SaveAs(sUploadPath+"/"+this.sName);	// 使用SaveAs方法供用户直接将上传文件保存到磁盘上	 								 
				
				string path="./Uploadfiles/"+this.sName;
				
				return path;
			}
			return "";
		}

		private void Button1_Click(object sender, System.EventArgs e)
		{
			string sFileType="";
			//检测是否有文件被上传
			if (upFile.PostedFile.ContentLength <= 0 )
			{
				Response.Write("<script language=javascript>alert('请选择上传的ACCESS/EXCEL/DBF/XML文件');</script>"); 
			}
			 else
			{    
				//判断文件类型
				sFileType=upFile.PostedFile.FileName.Substring(upFile.PostedFile.FileName.Length-3,3).ToUpper();
				if(sFileType!="DBF" &&sFileType!="XLS"&&sFileType!="MDB"&&sFileType!="XML")
				{
					Response.Write("<script language=javascript>alert('请选择正确的ACCESS/EXCEL/DBF/XML文件');</script>"); 
				}
				else
				{	
					
					//上传文件
					string filename=UploadFile();
					DataSet myDataSet=new DataSet();
					// MDB passes the full mapped file path. DBF and XML pass the folder with the
					// fixed name "PY_YYTK_BXCJ". XLS passes the folder with the uploaded file
					// name.
					if(sFileType=="MDB")
					{
						DbFileMapDataSet myHelp = new DbFileMapDataSet(Server.MapPath(filename),"PY_YYTK_BXCJ",DbFileMapDataSet.TableType.Elseself);
						myDataSet= myHelp.Convert();
					}
					if(sFileType=="DBF")
					{
						DbFileMapDataSet myHelp = new DbFileMapDataSet(sUploadPath,"PY_YYTK_BXCJ",DbFileMapDataSet.TableType.Dbf);
						myDataSet= myHelp.Convert();
					}
					if(sFileType=="XLS")
					{
						DbFileMapDataSet myHelp = new DbFileMapDataSet(sUploadPath,sName,DbFileMapDataSet.TableType.Excel);
						myDataSet= myHelp.Convert();
					}
					if(sFileType=="XML")
					{
						DbFileMapDataSet myHelp = new DbFileMapDataSet(sUploadPath,"PY_YYTK_BXCJ",DbFileMapDataSet.TableType.Xml);
						myDataSet= myHelp.Convert();
						
					}						
					int i=0;
					//更新学生成绩
					string kqbh=myDataSet.Tables[0].Rows[0]["KQBH"].ToString();
					string sql="";
					// Runs one UPDATE per row. A row whose kqbh and xh have no yytk_bxcj record
					// matches nothing and is skipped without error.
					foreach(DataRow rowitem in myDataSet.Tables[0].Rows)
					{
						i++;
						sql="update yytk_bxcj set kscj=@kscj,ptcj=@ptcj,cxcj=@cxcj,dwpm=@dwpm,qspm=@qspm,flag=@flag,bz=@bz where kqbh=@kqbh and xh=@xh";
						SqlParameter[] prams={
							new SqlParameter("@kscj",rowitem["kscj"].ToString()),
							new SqlParameter("@ptcj",rowitem["ptcj"].ToString()),
							new SqlParameter("@cxcj",rowitem["cxcj"].ToString()),
							new SqlParameter("@dwpm",rowitem["dwpm"].ToString()),
							new SqlParameter("@qspm",rowitem["qspm"].ToString()),
							new SqlParameter("@flag",rowitem["flag"].ToString()),
							new SqlParameter("@bz",rowitem["bz"].ToString()),
							new SqlParameter("@kqbh",kqbh),
							new SqlParameter("@xh",rowitem["xh"].ToString())};
						SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,sql,prams);
					}
		
					// Rounds the page count up at 20 rows per page: 45 rows give 2 + 1 = 3 pages,
					// and 40 rows give exactly 2.
					int rowcount=0;
					if(myDataSet.Tables[0].Rows.Count%20==0)
						rowcount=myDataSet.Tables[0].Rows.Count/20;
					else
						rowcount=myDataSet.Tables[0].Rows.Count/20+1;
						// Each new import starts on the first page, so the footer reads page 1.
						dgData.CurrentPageIndex=0;
						dgData.Columns[1].FooterText="合计："+myDataSet.Tables[0].Rows.Count+"条";
						dgData.Columns[2].FooterText="共有："+rowcount.ToString()+"页"+"当前页："+Convert.ToString(dgData.CurrentPageIndex+1);
						dgData.DataSource=myDataSet.Tables[0];
						dgData.DataBind();
						Session["Gmis_DataSortTable"]=myDataSet;
					Response.Write("<script language=javascript>alert('上传成功！');</script>"); 
				}
			}
		}

		/// <summary>
		/// Depends on Session "Gmis_DataSortTable" having been set by an import earlier in the same
		/// session. It recomputes the same footers for the new page.
		/// </summary>
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			this.dgData.CurrentPageIndex=e.NewPageIndex;	
			DataSet myDataSet =(DataSet)Session["Gmis_DataSortTable"];
			int rowcount=0;
			if(myDataSet.Tables[0].Rows.Count%20==0)
				rowcount=myDataSet.Tables[0].Rows.Count/20;
			else
				rowcount=myDataSet.Tables[0].Rows.Count/20+1;
			dgData.Columns[1].FooterText="合计："+myDataSet.Tables[0].Rows.Count+"条";
			this.dgData.Columns[2].FooterText="共有："+rowcount.ToString()+"页"+"当前页："+Convert.ToString(dgData.CurrentPageIndex+1);
			dgData.DataSource=myDataSet.Tables[0];
			dgData.DataBind();
			Session["Gmis_DataSortTable"]=myDataSet;
		}
	}
}
