/*
 * Uploads an Access, Excel, dBase or XML file into a folder named after the entered year, reads it
 * into a DataSet, and inserts every row into a target table inside one transaction. The column
 * mappings come from the dataimpexp rows whose actionid equals the action field. Button1_Click
 * runs UploadFile first, which sets sUploadPath and returns sFileName. DataImp then reads both
 * values, so this order is required. After a successful import, one follow-up update runs and
 * BindData shows the matching rows. btnClear_Click deletes rows that match the year, the date and
 * fixed codes.
 */
using System;
using System.Web;
using System.Data;
using Nsoft.Common;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using LogicLayer;
using GmisData;
using System.Data.SqlClient;
using System.IO;

namespace Gmis.Admissions2
{
	public class UploadImportPage : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.HtmlControls.HtmlInputFile upFile;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
		protected System.Web.UI.WebControls.TextBox Year;
		protected System.Web.UI.WebControls.TextBox EnrollDate;
		protected Infragistics.WebUI.UltraWebGrid.UltraWebGrid dgData1;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		/// <summary>
		/// Relative folder ./uploadfiles/&lt;year&gt;/ set by UploadFile in the current request;
		/// DataImp maps it to locate the saved file.
		/// </summary>
		protected string sUploadPath;
		/// <summary>
		/// Bare name of the saved file; DataImp takes its last three characters as the format.
		/// </summary>
		protected string sFileName;
		protected System.Web.UI.WebControls.LinkButton cmdExit;
		protected System.Web.UI.WebControls.Button btnClear;
				
		//声明变量
		private string action="imptdxlbs";

		//重载方法
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Defaults are set only on the first load, so values typed before a postback are kept.
			if(!this.Page.IsPostBack)
			{
				EnrollDate.Text=System.DateTime.Now.ToString("yyyy-MM-dd");
				Year.Text=System.DateTime.Now.ToString("yyyy");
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
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.cmdExit.Click += new System.EventHandler(this.cmdExit_Click);
			this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		//上传文件并插入到相应数据表中
		private void Button1_Click(object sender, System.EventArgs e)
		{
			if(upFile.PostedFile.ContentLength>0)
			{
				//上传文件
				string FileName=upFile.PostedFile.FileName.Substring(upFile.PostedFile.FileName.Length-3,3).ToUpper();
				if(FileName!="DBF"&FileName!="XLS"&FileName!="MDB"&FileName!="XML")
					PageCtrl.ShowMessage(this,"请选择正确的ACCESS/EXCEL/DBF/XML文件!");
					
					else
				{
					// UploadFile must run before DataImp because it fills sUploadPath, which
					// DataImp reads.
					sFileName=UploadFile();
					try
					{
						// DataImp returns false when no mapping rows exist and throws when any row
						// failed, so the update and refresh below run only after a commit.
						if(DataImp())
						{
							//导入成功后处理的语句
							string strsql="update xj set zydm=left(zydm,2)+'2' where rxfsm='17' and xsfl='11' and nj=@nj";
							SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,strsql,new SqlParameter[]{new SqlParameter("@nj",Year.Text.Trim())});
							BindData();
						}
					}
					catch(Exception err)
					{
						// Catches upload errors, file-reading errors and the combined per-row
						// messages from DataImp.
						PageCtrl.ShowMessage(this,"导入失败："+err.Message);
					}
				}
			}
			else
				PageCtrl.ShowMessage(this,"请选择上传的数据文件!");
		}

		//执行更新
		private bool DataImp()		
		{
			//获取将要执行的SQL语句
			string sFileName1=sFileName;
			string nj=Year.Text;
			string rxrq1=EnrollDate.Text;
			string ExtName=sFileName1.Substring(sFileName1.Length-3,3).ToUpper();
			string sUploadPath1=Server.MapPath(sUploadPath);
			string result="";
			DataSet sourceTable=new DataSet();
			if(ExtName=="MDB")
			{
				// The Access reader gets the full mapped file path, while the other formats get
				// the folder and the file name separately.
				DbFileMapDataSet dfMDB=new DbFileMapDataSet(Server.MapPath(sUploadPath + sFileName1),sFileName1,DbFileMapDataSet.TableType.Access);
				sourceTable=dfMDB.Convert();
			}

			if(ExtName=="DBF")
			{
				DbFileMapDataSet dfDBF=new DbFileMapDataSet(sUploadPath1,sFileName1,DbFileMapDataSet.TableType.Dbase);
				sourceTable=dfDBF.Convert();
			}
			if(ExtName=="XLS")
			{
				DbFileMapDataSet dfXLS=new DbFileMapDataSet(sUploadPath1,sFileName1,DbFileMapDataSet.TableType.Excel);
				sourceTable=dfXLS.Convert();
			}
			if(ExtName=="XML")
			{
				DbFileMapDataSet dfXML=new DbFileMapDataSet(sUploadPath1,sFileName1,DbFileMapDataSet.TableType.XML);
				sourceTable=dfXML.Convert();
			}			
			//以上代码已可以保证将各种类型文件全部读到DataSet中
			//以下是将DataSet中的数据导入到相应的数据表中
			//整个导入要么全部成功，要么全部不成功
			//dataimpexp中，记录的关联sql表达式，可以运算也可以不只运算，但必须是可以在数据库中直接运行
			//关联的运算式直接生成sql insert语句后进行执行

			//第一次查询
			SqlParameter[] parameter={
										 new SqlParameter("@actionid",action)
									 };
			DataSet excresult=new DataSet(); 

			// Each returned row maps one target column; the table name is read from the first row
			// only.
			excresult=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from dataimpexp where actionid=@actionid",parameter);
			string tablename="";//获取将要新插入的表名称
			if(excresult.Tables[0].Rows.Count<=0) 				
				return false;
			else
			{
				tablename=excresult.Tables[0].Rows[0]["ttablename"].ToString();
				
				//开始执行导入
				//使用上面的查询结果和下面的源DataSet，遍历他们按规则执行操作

				int Index=0;
				//声明变量
				string ColumnString=""
					,rowKeyword=""
					,rowBuffer="";
				// Each source row gets its own statement of the form insert into table(cols)
				// select values.
				string sql="insert into "+tablename+"( ";
				string sql1=" select ";
				SqlConnection conn=new SqlConnection(DbConfig.GetSetting());
				conn.Open();
				// One transaction covers all rows, so either every row is committed or none is.
				SqlTransaction trans=conn.BeginTransaction();
				SqlCommand cmd = new SqlCommand("",conn,trans);   
				int paramIndex;
				string paramName;
				
				try
				{
				//遍历链表中铆行数据
				foreach(DataRow dr1 in sourceTable.Tables[0].Rows)
				{	
					Index++;
					ColumnString="";
					rowBuffer="";
					// The first source column is used only to identify the row in error messages.
					rowKeyword=dr1[0].ToString();//取第一列作为主键
					// Parameters are rebuilt for each row, and @nj and @rxrq are always added
					// whether or not a mapping uses them.
					cmd.Parameters.Clear();
					cmd.Parameters.AddWithValue("@nj",nj);
					cmd.Parameters.AddWithValue("@rxrq",rxrq1);
					paramIndex=0;
					//开始执行,遍历初始化的链表中数据，按照规则插入数据到相应的数据表中
					foreach(DataRow dr in excresult.Tables[0].Rows)
					{
						//目标字段串
						ColumnString=ColumnString+dr["tfield"].ToString()+",";
						//第一种情况
						if(dr["stablename"].ToString()=="导入时选择")	
						{
							// Parameter names count up within one row, so the third file-sourced
							// column becomes @p2.
							paramName="@p"+paramIndex;
							paramIndex++;
							//目标数据类型
							switch(dr["tfieldtype"].ToString().ToLower())
							{
								// For text, a non-empty sformat is an SQL expression in which the
								// lower-cased field name is replaced by the parameter; for
								// example, sformat LEFT(XM,4) with sfield xm gives (left(@p0,4)).
								case "字符型":
									cmd.Parameters.AddWithValue(paramName,dr1[dr["sfield"].ToString()].ToString());
									if(dr["sformat"].ToString()=="")
										rowBuffer=rowBuffer+paramName+",";
									else
										rowBuffer=rowBuffer+"("
											+dr["sformat"].ToString().ToLower().Replace(dr["sfield"].ToString().ToLower(),paramName)
											+")"+",";
									break;
								// The date string is converted on the server, with sformat passed
								// as the convert style argument.
								case "日期型":
									cmd.Parameters.AddWithValue(paramName,dr1[dr["sfield"].ToString()].ToString());
									rowBuffer=rowBuffer+" convert(datetime,"+paramName+","+dr["sformat"].ToString()+"),";
									break;
								case "数值型":
									cmd.Parameters.AddWithValue(paramName,dr1[dr["sfield"].ToString()].ToString());
									rowBuffer=rowBuffer+paramName+",";
									break;
								default:
									break;
							}
						}
						else//第二种情况
						{
							// Matched case-insensitively against the placeholder names; any other
							// value is inserted as a quoted literal, so sfield 01 becomes '01'.
							switch(dr["sfield"].ToString().ToLower())
							{
								case "@nj":
									//年级
									rowBuffer=rowBuffer+"@nj,";
									break;
								case "@rxrq":
									//入学日期
									rowBuffer=rowBuffer+"@rxrq,";
									break;
								case "@xsfl":
									//将县分类设置为30,在校生不包含毕业在校的
									rowBuffer=rowBuffer+"'30',";
									break;
								case "@xslb":
									rowBuffer=rowBuffer+"'92',";
									break;
								case "@xwlx":
									rowBuffer=rowBuffer+"'3',";
									break;
								default:
									rowBuffer=rowBuffer+"'"+dr["sfield"].ToString()+"',";
									break;
							}
						}
					}//接以for循环，处理欲导入表中的每一列
					//取消最后一个逗号
					ColumnString=ColumnString.Substring(0,ColumnString.Length-1);
					rowBuffer=rowBuffer.Substring(0,rowBuffer.Length-1);
					ColumnString=sql+ColumnString+")"+sql1+rowBuffer;
					//执行sql，导入数据
					cmd.CommandText = ColumnString;   
					
					// A failing row is recorded with its 1-based position and key, and the loop
					// continues, so every bad row is reported together.
					try
					{
						cmd.ExecuteNonQuery();
				
					}
					catch(Exception ex)
					{
						result=result+PageBase.ts.StringToAlert(ex.Message)+" 错误在第"+Index
							+"行,关键字："+rowKeyword+"'<br>";
					}
				}//dr1上面为主循环，用于遍历DataSet中的每一行
				// The transaction is committed only when no row produced an error message.
				if(result.Length==0)
				{
					trans.Commit();
					this.Page.RegisterStartupScript("1","<script language=javascript>alert('导入成功');</script>");
				}
				else
				{
					trans.Rollback();
					conn.Close();
					// The message lists every failed row and is shown by the catch in
					// Button1_Click.
					throw new Exception(result);
				}
				conn.Close();
				return true;
				}
				finally
				{
					conn.Close();
				}
			}
		}

		//上传
		private string UploadFile()
		{
			if(upFile.PostedFile.ContentLength>0)
			{
				string fnm = upFile.PostedFile.FileName;		
				string Filename=fnm;
				//从全路径中提取文件名
				string [] str = Filename.Split('\\');  //用split截取字符串，str存储截字符
				// Keeps only the last segment of a client-side full path, so C:\data\a.xls gives
				// a.xls.
				Filename=str[str.Length-1];  //提取第index+1截取字符在字符数组中的值
				Filename=Path.GetFileName(Filename);
				//创建按年份分类的文件夹并判断是否存在
				string sCheckPath;
				sCheckPath="./uploadfiles/"+Year.Text+"/";
				sUploadPath=sCheckPath;
				string sBasePath=Server.MapPath("./uploadfiles/");
				// Rejects a year value that would resolve outside uploadfiles, for example one
				// containing ../.
				if(!IsUnderFolder(sBasePath,Server.MapPath(sCheckPath)))
					throw new HttpException(400,"年份不正确!");
				//判断目录是否存在
				if(Directory.Exists(Server.MapPath(sCheckPath))== false)
				{
					Directory.CreateDirectory(Server.MapPath(sCheckPath));
				}
				

				sCheckPath=Server.MapPath(sCheckPath);

				// A second check keeps the file name inside the year folder and rejects an empty
				// name.
				if(Filename.Length==0 || !IsUnderFolder(sCheckPath,sCheckPath+"/"+Filename))
					throw new HttpException(400,"文件名不正确!");
				upFile.PostedFile.SaveAs(sCheckPath+"/"+Filename);
				return Filename;
			}
			else return "";
		}

		//判断路径是否位于指定文件夹内
		private static bool IsUnderFolder(string baseFolder,string path)
		{
			// Both paths are normalized and given exactly one trailing separator, so a base of
			// uploadfiles does not match uploadfiles2.
			string b=Path.GetFullPath(baseFolder).TrimEnd(Path.DirectorySeparatorChar,Path.AltDirectorySeparatorChar)+Path.DirectorySeparatorChar;
			string p=Path.GetFullPath(path).TrimEnd(Path.DirectorySeparatorChar,Path.AltDirectorySeparatorChar)+Path.DirectorySeparatorChar;
			return p.StartsWith(b,StringComparison.OrdinalIgnoreCase);
		}
		//执行查找
		private void BindData()
		{
			string sql=" select * from xj where xslb='92' and nj=@nj and rxrq=@rxrq order by xh ";
			DataSet colection=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sql,new SqlParameter[]{new SqlParameter("@nj",Year.Text),new SqlParameter("@rxrq",EnrollDate.Text)});

			DataSet excresult=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from dataimpexp where actionid=@actionid",new SqlParameter[]{new SqlParameter("@actionid",action)});
			// Renames each grid column to the desc of the mapping row whose tfield matches,
			// compared case-insensitively; unmatched columns keep their names.
			foreach(DataColumn dc in colection.Tables[0].Columns)
				foreach(DataRow dr in excresult.Tables[0].Rows)
					if(dc.ColumnName.ToLower()==dr["tfield"].ToString().ToLower())
						dc.ColumnName=dr["desc"].ToString();
			this.dgData1.DataSource=colection.Tables[0].DefaultView;
			this.dgData1.DataBind();
		}
		
		//翻页
		private void dgData1_PageIndexChanged(object sender, Infragistics.WebUI.UltraWebGrid.PageEventArgs e)
		{
			// Stores the new page index, then rebinds from the database.
			dgData1.DisplayLayout.Pager.CurrentPageIndex=e.NewPageIndex;
			BindData();
		}

		private void cmdExit_Click(object sender, System.EventArgs e)
		{
			// Leaves the page for the parent folder's index page.
			Response.Redirect("../index.aspx");			
		}

		private void btnClear_Click(object sender, System.EventArgs e)
		{
			string sTablename="";
			string sql="";
			string nj=Year.Text;
			string rxrq1=EnrollDate.Text;
			DataSet excresult=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from dataimpexp where actionid=@actionid",new SqlParameter[]{new SqlParameter("@actionid",action)});
			if(excresult.Tables[0].Rows.Count<=0) 
				return;
			sTablename=excresult.Tables[0].Rows[0]["ttablename"].ToString();	
			// The 1=1 term lets each optional filter be appended with and; an empty year or date
			// drops that filter.
			sql="delete from "+sTablename+" where 1=1";
			if(nj.Trim()!="") sql=sql+" and nj=@nj";
			if(rxrq1.Trim()!="") sql=sql+" and rxrq=@rxrq";
			sql=sql+" and xsfl='30' and xslb='92'";
			sql=sql+" and xwlx='3'";

			// Both parameters are always passed, even when the text above leaves one of them out.
			SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sql,new SqlParameter[]{new SqlParameter("@nj",nj),new SqlParameter("@rxrq",rxrq1)});
			BindData();
		}
	}
}
