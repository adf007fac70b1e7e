/*
 * Imports rows from an uploaded Access, dBase, Excel or XML file into a database table, then shows
 * the matching xj rows in a grid. The target table and the column mapping come from the dataimpexp
 * rows whose actionid is 'imptdxlss'. Button1_Click checks the upload, then UploadFile saves it
 * under ./uploadfiles/<year>/ and sets sUploadPath and sFileName. DataImp reads those fields and
 * runs one INSERT ... SELECT per source row inside a single transaction. The YearTextBox,
 * EnrollDateTextBox and StudentTypeDropDown values feed the insert parameters, the BindData filter
 * and the btnClear_Click delete, so imported rows show only while all three stay the same.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.IO;
using Infragistics.WebUI.UltraWebGrid;
using Infragistics.WebUI.WebDataInput;
using System.Data.SqlClient;
using Nsoft.Common;
using GmisData;
using LogicLayer;

namespace Gmis.Admissions2
{
	public class TdxlssDataImportPage : Nsoft.Common.PageBase
	{
		/// <summary>
		/// Key for the dataimpexp mapping rows; DataImp, BindData and btnClear_Click all look up
		/// the same rows with it.
		/// </summary>
		private string action="imptdxlss";
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
		protected System.Web.UI.WebControls.TextBox YearTextBox;
		protected System.Web.UI.WebControls.TextBox EnrollDateTextBox;
		protected Infragistics.WebUI.UltraWebGrid.UltraWebGrid dgData1;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		/// <summary>
		/// Virtual folder set by UploadFile and mapped again by DataImp; page fields start empty on
		/// each request, so both calls must run in the same postback.
		/// </summary>
		protected string sUploadPath;
		protected String sFileName;
		protected System.Web.UI.WebControls.DropDownList StudentTypeDropDown;
		protected System.Web.UI.HtmlControls.HtmlInputFile upFile;
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Defaults are set only on first load, so values the user types survive later
			// postbacks.
			if(!Page.IsPostBack)
			{
				YearTextBox.Text=DateTime.Now.ToString("yyyy");
				EnrollDateTextBox.Text=DateTime.Now.ToString("yyyy-MM-dd");
				BindDrop();
			}
		}
		private void BindDrop()
		{
			string sqlstr="select * from dm_xwlx  where xwlxm<>'1'and xwlxm<>'2'  order by xwlxm ";
			StudentTypeDropDown.DataSource = GmisData.SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sqlstr);
			StudentTypeDropDown.DataTextField = "xwlx";
			StudentTypeDropDown.DataValueField = "xwlxm";
			StudentTypeDropDown.DataBind();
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
			this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
			this.cmdExit.Click += new System.EventHandler(this.cmdExit_Click);
			this.dgData1.PageIndexChanged += new Infragistics.WebUI.UltraWebGrid.PageIndexChangedEventHandler(this.dgData1_PageIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		protected System.Web.UI.WebControls.LinkButton cmdExit;

		/// <summary>
		/// Checks that a file was posted and has an accepted ending, saves it, imports it, and
		/// rebinds the grid only if the import ran.
		/// </summary>
		private void Button1_Click(object sender, System.EventArgs e)
		{
			if(this.upFile.PostedFile.ContentLength <= 0)
			{
				PageCtrl.ShowMessage(this,"请选择上传的数据文件!");
				return;
			}
			// Takes the last three characters, uppercased: "data.xls" gives "XLS", while
			// "data.xlsx" gives "LSX" and is rejected. A name shorter than three characters makes
			// Substring throw.
			string FileExtend = this.upFile.PostedFile.FileName.Substring(this.upFile.PostedFile.FileName.Length - 3, 3).ToUpper();
			if(FileExtend != "DBF" && FileExtend != "XLS" && FileExtend != "MDB" && FileExtend != "XML")
			{
				PageCtrl.ShowMessage(this,"请选择正确的ACCESS/EXCEL/DBF/XML文件!");
				return;
			}
			// UploadFile runs before the try, so its ArgumentException for a path outside
			// ./uploadfiles/ does not reach the failure message below.
			this.sFileName = UploadFile();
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
		/// <summary>
		/// Reads the saved file into a DataSet, builds an insert for each row of its first table
		/// from the dataimpexp mapping, and commits only if every insert succeeds. Returns false
		/// when no mapping rows exist; throws with the collected row errors otherwise.
		/// </summary>
		private bool DataImp()
		{
			string FileName = sFileName;
			string nd=YearTextBox.Text;
			string rxrq=EnrollDateTextBox.Text;
			string xwlxm=StudentTypeDropDown.SelectedValue;

			// The ending chooses the reader; MDB gets the full file path as its first argument,
			// while the other types get the folder.
			string FileExtend = FileName.Substring(FileName.Length - 3, 3).ToUpper();
			string sUploadPath = Server.MapPath(this.sUploadPath);
			string errmess="";
			DataSet dsAccess = new DataSet();
			if(FileExtend == "MDB")
			{
				dsAccess = (new DbFileMapDataSet(sUploadPath + FileName,FileName, DbFileMapDataSet.TableType.AccessTableType )).Convert();
			}
			if(FileExtend == "DBF")
			{
				dsAccess = (new DbFileMapDataSet(sUploadPath, FileName, DbFileMapDataSet.TableType.DbaseTableType)).Convert();
			}
			if(FileExtend == "XLS")
			{
				dsAccess = (new DbFileMapDataSet(sUploadPath ,FileName, DbFileMapDataSet.TableType.ExcelTableType)).Convert();
			}
			if(FileExtend == "XML")
			{
				dsAccess = (new DbFileMapDataSet(sUploadPath ,FileName, DbFileMapDataSet.TableType.xmlTableType)).Convert();
			}
			// Each mapping row gives one target column (tfield) and how to fill it; the table name
			// is read from the first row only.
			DataSet ds0=GmisData.SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from dataimpexp where actionid='"+action+"'");
			string sTableName="";
			DataSet ds;
			if(ds0.Tables[0].Rows.Count<=0)
			{
				return false;
			}
			else
			{
				sTableName=ds0.Tables[0].Rows[0]["ttablename"].ToString();

				int ii=0;
				string key="";
				string sqlfield ="";
				string sqlvalue ="";
				string paramName="";
				// Each command has the form "insert into T( c1,c2) select v1,v2", which inserts
				// one row with no FROM clause.
				string sqlstr="insert into "+sTableName+"( ";
				string sqlstr2=" select ";
				SqlConnection xscn=new SqlConnection(GmisData.DbConfig.GetSetting());
				xscn.Open();

				try
				{
				// One transaction spans all rows, so a failure in any row lets the whole file be
				// rolled back.
				SqlTransaction myTransaction = xscn.BeginTransaction();
				SqlCommand cmd = new SqlCommand("", xscn,myTransaction);
				foreach(DataRow row in dsAccess.Tables[0].Rows)
				{
					ii++;
					sqlfield="";
					sqlvalue="";
					// Parameters are rebuilt for each row; @nj, @rxrq and @xwlx take the first
					// three slots.
					cmd.Parameters.Clear();
					cmd.Parameters.Add(new SqlParameter("@nj",nd));
					cmd.Parameters.Add(new SqlParameter("@rxrq",rxrq));
					cmd.Parameters.Add(new SqlParameter("@xwlx",xwlxm));

					key=row[0].ToString();
					foreach(DataRow row0 in ds0.Tables[0].Rows)
					{
						sqlfield=sqlfield+row0["tfield"].ToString()+",";
						// For stablename "导入时选择" the value comes from the source column named by
						// sfield; otherwise sfield holds a token or literal text.
						switch (row0["stablename"].ToString())
						{
							case "导入时选择":
								// The name follows the parameter count: with the three fixed
								// parameters, the first mapped column becomes @p3 and the next
								// @p4.
								paramName="@p"+cmd.Parameters.Count.ToString();
								switch (row0["tfieldtype"].ToString().ToLower())
								{
									case "字符型":
										cmd.Parameters.Add(new SqlParameter(paramName,row[row0["sfield"].ToString()].ToString()));
										// A non-empty sformat is an SQL expression template. The
										// whole template is lowercased, then the sfield name is
										// replaced by the parameter: sformat "RTRIM(xm)" with
										// sfield "xm" gives "(rtrim(@p3))".
										if (row0["sformat"].ToString() == "")
											sqlvalue = sqlvalue + paramName+",";
										else
											sqlvalue = sqlvalue + "("+row0["sformat"].ToString().ToLower().Replace(row0["sfield"].ToString().ToLower(),paramName)+"),";
										break;
									case "日期型":
										cmd.Parameters.Add(new SqlParameter(paramName,row[row0["sfield"].ToString()].ToString()));
										// sformat supplies the CONVERT style argument, so sformat
										// "120" yields "convert(datetime,@p4,120)".
										sqlvalue = sqlvalue +" convert(datetime,"+paramName+","+row0["sformat"].ToString()+"),";
										break;
									case "数值型":
										// The raw cell object is passed, so the parameter type
										// follows the source value rather than a string.
										cmd.Parameters.Add(new SqlParameter(paramName,row[row0["sfield"].ToString()]));
										sqlvalue = sqlvalue + paramName+",";
										break;
									default:
										break;
								}
								break;
							default:								
								// Tokens map to the shared parameters or the constants '30' and
								// '5'; any other text is inserted as a quoted literal, so sfield
								// "abc" gives 'abc'.
								switch (row0["sfield"].ToString().ToLower())
								{
									case "@nj":
										sqlvalue = sqlvalue + "@nj,";
										break;
									case "@rxrq":
										sqlvalue = sqlvalue + "@rxrq,";
										break;
									case "@xsfl":
										sqlvalue = sqlvalue +"'30',";
										break;
									case "@xslb":
										sqlvalue = sqlvalue +"'5',";
										break;
									case "@xwlx":
										sqlvalue = sqlvalue +"@xwlx,";
										break;
									default:
										sqlvalue = sqlvalue + "'" + row0["sfield"].ToString()+"',";
										break;
								}
								break;
						}		
					}
					// Drops the trailing comma; a mapping row always exists here because of the
					// count check above.
					sqlfield=sqlfield.Substring(0,sqlfield.Length-1);
					sqlvalue=sqlvalue.Substring(0,sqlvalue.Length-1);					
					sqlfield=sqlstr+sqlfield+")"+sqlstr2+sqlvalue;
					cmd.CommandText=sqlfield;
					try
					{
						// A failing insert does not stop the loop. Its message, the 1-based row
						// number ii and the first-column key are collected so all bad rows are
						// reported together.
						cmd.ExecuteNonQuery();
					}
					catch (Exception ee)
					{
						errmess = errmess + PageBase.ts.StringToAlert(ee.Message)+ " 错误在第"+ii.ToString()+"行,关键字："+key+"'<br>";
					}
				}
				// Commits only when no row failed; otherwise it rolls back and throws the
				// collected text, which Button1_Click shows.
				if(errmess.Length==0)
				{
					myTransaction.Commit();	
					Page.RegisterStartupScript("1","<script language=javascript>alert('导入成功');</script>");
				}
				else
				{
					myTransaction.Rollback();
					throw new Exception(errmess);
				}
				return true;
				}
				finally
				{
					xscn.Close();
				}
			}
		}
		/// <summary>
		/// Keeps only the part of the client file name after the last backslash, saves it under
		/// ./uploadfiles/&lt;YearTextBox&gt;/, and returns that name, or "" when nothing was
		/// posted.
		/// </summary>
		private string UploadFile()
		{
			if (upFile.PostedFile.ContentLength > 0)
			{
				string sFileName = upFile.PostedFile.FileName;
				string[] aryStrPath = sFileName.Split('\\');
				sFileName = aryStrPath[aryStrPath.Length - 1];
				int iFileSize = upFile.PostedFile.ContentLength;
				string sContentType = upFile.PostedFile.ContentType;

				string sUploadPath = "./uploadfiles/"+YearTextBox.Text+"/";
				// Checked before any folder is created or file written, so a year text such as
				// "..\x" that would leave ./uploadfiles/ throws instead.
				if (!IsUnderFolder(Server.MapPath("./uploadfiles/"), Path.Combine(Server.MapPath(sUploadPath), sFileName)))
				{
					throw new ArgumentException("上传路径无效");
				}
				// Stored for DataImp, which maps it again to a physical folder.
				this.sUploadPath=sUploadPath;
				if (!System.IO.Directory.Exists(Server.MapPath(sUploadPath)))
				{
					System.IO.Directory.CreateDirectory(Server.MapPath(sUploadPath));
				}
				sUploadPath = Server.MapPath(sUploadPath);
				upFile.PostedFile.SaveAs(sUploadPath + @"/" + sFileName);
				return sFileName;
			}
			else
				return "";
		}
		/// <summary>
		/// Normalizes both paths and appends a separator to the base, so "uploadfiles2\a.xls" does
		/// not pass as being under "uploadfiles". The comparison ignores case.
		/// </summary>
		private static bool IsUnderFolder(string sBasePath, string sPath)
		{
			string sBase = Path.GetFullPath(sBasePath).TrimEnd('\\', '/') + Path.DirectorySeparatorChar;
			return Path.GetFullPath(sPath).StartsWith(sBase, StringComparison.OrdinalIgnoreCase);
		}
		/// <summary>
		/// Loads xj rows with xslb '5' that match the current type, year and date, renames columns
		/// whose name matches a mapping tfield to that row's desc text, and binds the grid.
		/// </summary>
		private void BindData()
		{
			string sql=" select * from xj where xslb='5' and xwlx=@xwlx and nj=@nj and rxrq=@rxrq order by xh ";
			DataSet ds=new DataSet();
			SqlDataAdapter adapter=new SqlDataAdapter(sql,GmisData.DbConfig.GetSetting());
			adapter.SelectCommand.Parameters.Add(new SqlParameter("@xwlx",StudentTypeDropDown.SelectedValue));
			adapter.SelectCommand.Parameters.Add(new SqlParameter("@nj",YearTextBox.Text));
			adapter.SelectCommand.Parameters.Add(new SqlParameter("@rxrq",EnrollDateTextBox.Text));
			adapter.Fill(ds);

			DataSet dstemp;
			string sqlstr="select * from dataimpexp where actionid='"+action+"'";
			dstemp=GmisData.SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sqlstr);

			foreach(DataColumn column in ds.Tables[0].Columns)
			{
				foreach(DataRow row in dstemp.Tables[0].Rows)
				{
					// Columns that match no tfield keep their database names.
					if (column.ColumnName.ToLower() == row["tfield"].ToString().ToLower())
						column.ColumnName = row["desc"].ToString();
				}
			}
			
			dgData1.DataSource=ds.Tables[0].DefaultView;
			dgData1.DataBind();		
		}
		private void dgData1_PageIndexChanged(object sender, Infragistics.WebUI.UltraWebGrid.PageEventArgs e)
		{
			// The grid is refilled from the database on each page change.
			dgData1.DisplayLayout.Pager.CurrentPageIndex=e.NewPageIndex;
			BindData();

		}

		private void cmdExit_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("../index.aspx");
		}

		protected System.Web.UI.WebControls.Button btnClear;
		protected System.Web.UI.WebControls.Button Button1;

		/// <summary>
		/// Deletes from the mapped table the rows with xsfl '30' and xslb '5'. Year, date and type
		/// filters are added only when non-blank, so a blank date deletes that year's rows for
		/// every date.
		/// </summary>
		private void btnClear_Click(object sender, System.EventArgs e)
		{
			string tempsql="";
			string sqlstr="";
			string nd=this.YearTextBox.Text;
			string rxrq=this.EnrollDateTextBox.Text;
			string xwlxm=this.StudentTypeDropDown.SelectedValue;

			DataSet ds0=GmisData.SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from dataimpexp where actionid='"+action+"'");

			if(ds0.Tables[0].Rows.Count<=0)
				return;
			else
				tempsql=ds0.Tables[0].Rows[0]["ttablename"].ToString();

			SqlConnection cn=new SqlConnection(GmisData.DbConfig.GetSetting());
			SqlCommand cmd=new SqlCommand("",cn);
			sqlstr="delete from "+tempsql+" where 1=1";
			if (nd.Trim()!="")
			{
				sqlstr=sqlstr+" and nj=@nj";
				cmd.Parameters.Add(new SqlParameter("@nj",nd));
			}
			if (rxrq.Trim()!="")
			{
				sqlstr=sqlstr+" and rxrq=@rxrq";
				cmd.Parameters.Add(new SqlParameter("@rxrq",rxrq));
			}
			sqlstr=sqlstr+" and xsfl='30' and xslb='5'";
			if (xwlxm.Trim()!="")
			{
				sqlstr=sqlstr+" and xwlx=@xwlx";
				cmd.Parameters.Add(new SqlParameter("@xwlx",xwlxm));
			}
			cmd.CommandText=sqlstr;
			cn.Open();
			try
			{
				cmd.ExecuteNonQuery();
			}
			finally
			{
				cn.Close();
			}
			// Rebinds so the grid reflects the delete.
			BindData();
		}
	}
}
