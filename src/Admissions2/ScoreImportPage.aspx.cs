/*
 * Imports an uploaded score file into a database table for the term chosen in the dropdown, then
 * shows that term's imported rows in the grid. btnInsert_Click checks the upload, and UploadFile
 * saves it and sets sUploadPath and sFileName. DataImp reads both fields, converts the file into a
 * DataSet through DbFileMapDataSet, and builds one INSERT ... SELECT per source row from the
 * mapping rows stored in dataimpexp under the action key. All rows run in one transaction, which
 * is committed only if no row failed. Otherwise the collected errors go to a daily log page that
 * is opened in a new window, and on success BindData refreshes the grid.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.IO;

using Infragistics.WebUI.UltraWebGrid;

using LogicLayer;
using GmisData;
using Nsoft.Common;

namespace Gmis.Admissions2
{
	/// <summary>
	/// 数据导入
	/// </summary>
	public class ScoreImportPage : Nsoft.Common.PageBase
	{
		protected System.Web.UI.HtmlControls.HtmlInputFile upFile;
		protected Infragistics.WebUI.UltraWebGrid.UltraWebGrid dgData1;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		/// <summary>
		/// Both are set only by UploadFile during the same postback and must be set before DataImp
		/// runs, because a new page instance is created for each request.
		/// </summary>
		protected string sUploadPath,sFileName;
		protected System.Web.UI.WebControls.DropDownList tabterm;
		protected System.Web.UI.WebControls.LinkButton cmdExit;
		protected System.Web.UI.WebControls.ImageButton btnInsert;

        /// <summary>
        /// Key that selects the column-mapping rows in dataimpexp, shared by DataImp and BindData.
        /// </summary>
        private string action = "impssyyrxcj";

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!this.Page.IsPostBack) BindDrop();
		}

		private void BindDrop(){
			//学期
			tabterm.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text," select * from py_tabterm  order by termCode ");
			tabterm.DataTextField="termName";
			tabterm.DataValueField="termCode";
			tabterm.DataBind();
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
            this.cmdExit.Click += new System.EventHandler(this.cmdExit_Click);
            this.btnInsert.Click += new System.Web.UI.ImageClickEventHandler(this.btnInsert_Click);
            this.Load += new System.EventHandler(this.Page_Load);
			
		}
		#endregion

		private void Button1_Click(object sender, System.EventArgs e)
		{
		}

		/// 添加SQL参数,返回参数名
		private string AddParam(SqlCommand cmd, object value)
		{
			// The name comes from the current parameter count, so after Parameters.Clear the
			// values become @p0, @p1, @p2 in order. A null value is sent as an empty string, and
			// every value is passed as text.
			string name="@p"+cmd.Parameters.Count.ToString();
			cmd.Parameters.AddWithValue(name, value==null ? "" : value.ToString());
			return name;
		}

		/// 数据导入程序
		private bool DataImp()
		{
			string k=sFileName;
			string xq=tabterm.SelectedValue;		
			// The type is the last three characters in upper case, so "cj.xls" gives "XLS" and no
			// other case is matched.
			string kz=k.Substring(k.Length-3,3).ToUpper();

			string m_Path=base.Server.MapPath(sUploadPath);
			string returnRow="";
			DataSet	dsmdb=new DataSet();
			if (kz=="MDB")
			{
				// Only the Access source gets the full path; the other types take the folder and
				// the file name separately.
				DbFileMapDataSet f00=new DbFileMapDataSet(Path.Combine(m_Path,k),k,DbFileMapDataSet.TableType.ACCESS);
				dsmdb=f00.Convert();
			}
			if (kz=="DBF")
			{
				DbFileMapDataSet f00=new DbFileMapDataSet(m_Path,k,DbFileMapDataSet.TableType.DBF);
				dsmdb=f00.Convert();
			}
			if (kz=="XLS")
			{
				DbFileMapDataSet f00=new DbFileMapDataSet(m_Path,k,DbFileMapDataSet.TableType.Excel);
				dsmdb=f00.Convert();
			}
			if (kz=="XML")
			{
				DbFileMapDataSet f00=new DbFileMapDataSet(m_Path,k,DbFileMapDataSet.TableType.XML);
				dsmdb=f00.Convert();
			}

			DataSet dsTable=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from dataimpexp where actionid='"+action+"'");
			string tableName="";
			DataSet ds=new DataSet();
			// With no mapping rows the method returns false before any connection opens, and the
			// grid is not rebound.
			if (dsTable.Tables[0].Rows.Count<=0)
			return false;
			// The target table comes from the first mapping row, and each mapping row supplies one
			// target column in tfield.
			tableName=dsTable.Tables[0].Rows[0]["ttablename"].ToString();
			int i=0;
			string a="";	//存储关键字域
			string sql="";//拼写SQL
			string titleSql="";
			string contentSql="";
			string insHead="insert into "+ tableName +"( ";
			string selHead=" select ";
			SqlConnection conn=new SqlConnection(DbConfig.GetSetting());
			conn.Open();
			SqlTransaction tran=conn.BeginTransaction();
			System.Data.SqlClient.SqlCommand cs=new System.Data.SqlClient.SqlCommand("",conn,tran);
			try
			{
				foreach (DataRow dr in dsmdb.Tables[0].Rows)
				{
					i=i+1;
					contentSql="";
					@titleSql="";
					cs.Parameters.Clear();
					// The first source column is kept only to identify the row in an error
					// message.
					a=dr[0].ToString();
					foreach (DataRow de in dsTable.Tables[0].Rows)
					{
						titleSql=	titleSql+de["tfield"].ToString()+",";
						// Mapping rows marked "导入时选择" take their value from source field sfield,
						// converted by tfieldtype. Any other row supplies a constant, where "@xq"
						// becomes the selected term and anything else is quoted as a literal.
						switch (de["stablename"].ToString())
						{
							case "导入时选择":
							{
								switch (de["tfieldtype"].ToString().ToLower())
								{
									case "字符型": 
									{
										string pn=AddParam(cs,dr[de["sfield"].ToString()]);
										// A non-empty sformat is an expression in which the
										// lower-cased field name is replaced by the parameter, so
										// sformat "ltrim(cj)" with sfield "cj" becomes
										// "(ltrim(@p0))".
										if (de["sformat"].ToString()=="")
											contentSql=contentSql+pn+",";
										else
											contentSql=contentSql+ "("+de["sformat"].ToString().ToLower().Replace(de["sfield"].ToString().ToLower(),pn) +"),";
										break;
									}
									case "日期型": 
									{
										// sformat is used as the convert style, so 120 yields
										// "convert(datetime,@p1,120)".
										contentSql=contentSql+" convert(datetime,"+AddParam(cs,dr[de["sfield"].ToString()]) +","+de["sformat"]+"),";
										
										break;
									}
									case "数值型": 
									{
										contentSql=contentSql+ AddParam(cs,dr[de["sfield"].ToString()])+",";
										break;
									}
									default: 
										break;
								}
								break;
							}
							default: 
							{
								switch (de["sfield"].ToString().ToLower())
								{
									case "@xq": 
									{
										contentSql=contentSql+AddParam(cs,xq)+",";  
										
										break;
									}
									default: 
									{
										contentSql=contentSql+"'"+de["sfield"].ToString()+"',";  
										break;
									}
								}
								break;
							}
						}
					}
					// Drops the trailing commas, giving for example "insert into T( a,b) select
					// @p0,@p1 ".
					titleSql = titleSql.Substring(0,titleSql.Length-1);
					contentSql = contentSql.Substring(0,contentSql.Length-1);
					sql=insHead + titleSql +")"+selHead + contentSql +" ";
					cs.CommandText=sql;
					// A failed row is recorded instead of stopping the loop, so every bad row is
					// reported at once.
					try
					{
						cs.ExecuteNonQuery();
					}
					catch(Exception ex)
					{
						// i counts source rows from 1.
						returnRow=returnRow	+ HttpUtility.HtmlEncode(ts.StringToAlert(ex.Message)) +" 错误在第"+i.ToString()+"行,关键字："+HttpUtility.HtmlEncode(a)+"'<br>";
					}
				}

				// Any recorded failure rolls back every row, and the throw reuses the logging
				// branch below.
				if (returnRow.Length==0)
				{
					tran.Commit();
					this.Page.RegisterStartupScript("1","<script language=javascript>alert('导入成功');</script>");
				}
				else
				{
					tran.Rollback();
					throw new Exception(returnRow);
				}
				return true;
			}
			catch (Exception e)
			{
				HttpContext context = HttpContext.Current;
				string logFileName = context.Server.MapPath("dataimp"
					+ System.DateTime.Now.ToString("yyMMdd") + ".htm");
				// The log is named by day and recreated, so it holds only the latest failure text.
				if (File.Exists(logFileName))
					File.Delete(logFileName);
				FileStream fsLog = File.Create(logFileName);
				fsLog.Close();
				//定义一个StreaWrite SW。
				try
				{
					StreamWriter SW = new StreamWriter(logFileName, true);
					SW.WriteLine("## "+ System.DateTime.Now.ToString() + "  "	+ e.Message + "  ");
					SW.Close();
				}
				catch(Exception ee)
				{
					this.Page.RegisterStartupScript("1","<script language=javascript>alert('"+ts.StringToAlert(ee.Message) +"');</script>");
				}
				finally
				{
				}
				//log
				this.Page.RegisterStartupScript("1","<script language=javascript>window.open('dataimp"+ System.DateTime.Now.ToString("yyMMdd") +".htm','','');</script>");
				return false;
			}
			finally
			{
				// The connection is closed on every path, including the early rollback.
				conn.Close();
			}
			
		}
		
		/// 上传文件处理
		private string UploadFile()
		{
			// An empty upload returns "", which the caller has already ruled out.
			if (upFile.PostedFile.ContentLength>0)
			{
				//文件名
				string k = Path.GetFileName(upFile.PostedFile.FileName.Replace('\\','/'));
				//文件大小
				int FileSize = upFile.PostedFile.ContentLength;
				//文件类型
				string FileType = upFile.PostedFile.ContentType;
				//文件路径
				string UploadPath = "./uploadfiles/" + System.DateTime.Now.ToString("yyyy") + "/" ;
				// The virtual year folder is kept for DataImp, which maps it again to find the
				// saved file.
				sUploadPath=UploadPath;
				//判断文件夹是否存在，如果不存在则创建一个新的文件夹
				if (!Directory.Exists(base.Server.MapPath(UploadPath)))
				{
					Directory.CreateDirectory(base.Server.MapPath(UploadPath));
				}
				//获取文件上传路径物理路径
				UploadPath=Server.MapPath(UploadPath);

				//上传文件
				upFile.PostedFile.SaveAs(UploadPath+ "/" + k);

				//返回上传的文件名
				return  k;
			}
			else
			{
				return "";
			}

		}

		/// 绑定数据
		
		private void BindData()
		{
			string CurrentPage;
			// Reads back only the rows for the selected term.
			CurrentPage = " select * from py_ssrxyycj where    xqbh=@xqbh";
			SqlDataAdapter da=new SqlDataAdapter(CurrentPage,DbConfig.GetSetting());
			da.SelectCommand.Parameters.AddWithValue("@xqbh",tabterm.SelectedValue);
			DataSet ds=new DataSet();
			da.Fill(ds);
			DataSet dsTable=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from dataimpexp where actionid='"+action+"'");
			foreach(DataColumn dc in ds.Tables[0].Columns)
			{
				foreach(DataRow dr in dsTable.Tables[0].Rows)
				{
					// Grid headings replace column names that match a mapping tfield, compared
					// without case, with its desc text.
					if (dc.ColumnName.ToLower()==dr["tfield"].ToString().ToLower()) 
						dc.ColumnName=dr["desc"].ToString();
				}
			}
			dgData1.DataSource = ds.Tables[0].DefaultView;
			dgData1.DataBind();
		}
		/// 分页函数
		private void dgData1_PageIndexChanged(object sender, PageEventArgs e)
		{
			// The new page index must be set before rebinding, because the grid is filled again
			// from the database.
			dgData1.DisplayLayout.Pager.CurrentPageIndex = e.NewPageIndex;
			BindData();
		}
		private void cmdExit_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("../index.aspx");
		}
		private void btnInsert_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if (upFile.PostedFile.ContentLength<=0) 
			{
				PageCtrl.ShowMessage(this,"请选择上传的数据文件!");
				return ;
			}
			// Uses the same three-character test as DataImp, but on the client file name before
			// anything is saved.
			string kz=upFile.PostedFile.FileName.Substring(upFile.PostedFile.FileName.Length-3,3).ToUpper();

			if (kz != "DBF"&  kz != "XLS"&  kz != "MDB" & kz != "XML")
			{
				PageCtrl.ShowMessage(this,"请选择正确的ACCESS/EXCEL/DBF/XML文件!");
				return ;
			}
			// UploadFile has to run first because DataImp depends on the file name and folder it
			// sets.
			sFileName =UploadFile();
			//导入数据
			bool b=DataImp();
			//显示数据
			if (b) BindData();
		}
	}
}
