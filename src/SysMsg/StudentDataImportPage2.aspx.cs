/*
 * Imports a student data file (Access, dBase, Excel or XML, picked by its last three letters) into
 * a staging table for this page's `action` key, and shows the staged rows. `btnInsert_Click` saves
 * the upload through `UploadFile`. `DataImp` then turns each source row into a parameterised
 * INSERT … SELECT, using the column mapping stored in `dataimpetable`, and `BindData` relists the
 * staged rows. `ShowStagingButton_Click` runs `BindData1`, which calls a stored procedure and
 * enables the transfer button only when that procedure returns no rows. `TransferButton_Click`
 * then moves the staged rows for the chosen year and enrolment date into `xj`. The year and date
 * text boxes scope the listing, the clearing and the transfer.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;
using GmisData;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using System.IO;
using Wuqi.Webdiyer;
using LogicLayer;
using Infragistics.WebUI.UltraWebGrid;
namespace Gmis.SysMsg
{
	public class StudentDataImportPage2 : PageBase
	{
		/// <summary>
		/// Key used to look up this page's column-mapping rows in `dataimpetable`, both for
		/// building inserts in `DataImp` and for renaming grid columns in `BindData`.
		/// </summary>
		private string action="impxlbs_tmp";
		protected System.Web.UI.HtmlControls.HtmlInputFile upFile;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
		protected System.Web.UI.WebControls.TextBox YearTextBox;
		protected System.Web.UI.WebControls.TextBox EnrollDateTextBox;
		protected Infragistics.WebUI.UltraWebGrid.UltraWebGrid dgData1;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		/// <summary>
		/// Set by `UploadFile` and read by `DataImp` in the same request; page fields are rebuilt
		/// on every request, so neither value survives a postback.
		/// </summary>
		protected string sUploadPath;
		protected string sFileName;
		protected System.Web.UI.WebControls.DropDownList ActionTypeList;
		protected System.Web.UI.WebControls.LinkButton cmdExit;
		protected System.Web.UI.WebControls.ImageButton btnInsert;
		protected System.Web.UI.WebControls.ImageButton btnClear;
		protected System.Web.UI.WebControls.Button ShowStagingButton;
		protected System.Web.UI.WebControls.Button TransferButton; 
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.Button ErrorImportButton;
		protected System.Web.UI.WebControls.Button StudentImportButton;
		private void Page_Load(object sender, System.EventArgs e)
		{
			// On first load the year and enrolment date default to today, so the staged rows
			// listed are those with today's date.
			if (!this.Page.IsPostBack)
			{
				YearTextBox.Text=System.DateTime.Now.ToString("yyyy");
				EnrollDateTextBox.Text=System.DateTime.Now.ToString("yyyy-MM-dd");
				BindData();
			}
		}

		private void BindDrop()
		{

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
			this.ShowStagingButton.Click += new System.EventHandler(this.ShowStagingButton_Click);
			this.TransferButton.Click += new System.EventHandler(this.TransferButton_Click);
			this.btnClear.Click += new System.Web.UI.ImageClickEventHandler(this.btnClear_Click);
			this.ErrorImportButton.Click += new System.EventHandler(this.ErrorImportButton_Click);
			this.StudentImportButton.Click += new System.EventHandler(this.StudentImportButton_Click);
			this.cmdExit.Click += new System.EventHandler(this.cmdExit_Click);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

	
		/// <summary>
		/// 把数据导入到数据库方法(数据转化临时文件错误在临时文件处理页面)
		/// </summary>
		/// <returns></returns>
		private bool DataImp()
		{
			string filename=sFileName;
			string nj=YearTextBox.Text;			
			string rq=EnrollDateTextBox.Text;
			// Only the last three characters decide the reader; "a.xls" gives "XLS". Any other
			// ending leaves `dstemp` empty and the `Tables[0]` access below fails.
			string s=filename.Substring(filename.Length-3,3).ToUpper();
			string ss=Server.MapPath(sUploadPath);
			DataSet dstemp=new DataSet();
			if (s=="MDB")
			{
				// The Access reader is given the full file path, while the other readers get the
				// folder and the file name separately.
				DbFileMapDataSet dfm=new DbFileMapDataSet(Server.MapPath(sUploadPath+filename),filename,DbFileMapDataSet.TableType.Access);
				dstemp=dfm.Convert();
			}
			if (s == "DBF")
			{
				DbFileMapDataSet dfm = new DbFileMapDataSet(ss, filename, DbFileMapDataSet.TableType.Dbf);
				dstemp = dfm.Convert();
			}
			if (s == "XLS")
			{
				DbFileMapDataSet dfm = new DbFileMapDataSet(ss, filename, DbFileMapDataSet.TableType.Excel);
				dstemp = dfm.Convert();
			}
			if (s == "XML")
			{
				DbFileMapDataSet dfm = new DbFileMapDataSet(ss, filename, DbFileMapDataSet.TableType.Xml);
				dstemp = dfm.Convert();
			}
			// Each mapping row gives a target column (`tfield`), a source column (`sfield`), a
			// type and an optional format. The first row's `ttablename` names the target table.
			DataSet dsCol=GmisData.SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from dataimpetable where actionid='"+this.action+"'");
			string sTableName="";
			if (dsCol.Tables[0].Rows.Count>0)
			{
				sTableName=dsCol.Tables[0].Rows[0]["ttablename"].ToString() ;
				int irec=0;
				string sErrRec="";
				string sKey="";
				string tempsql="";
				string sValues="";
				string sSelectValues="";
				string sInsert="insert into "+sTableName+"( ";
				string sSelect=" select ";
				SqlConnection conn=new SqlConnection(DbConfig.GetSetting());
				conn.Open();
				SqlTransaction myTrans=conn.BeginTransaction();
				SqlCommand mycommand=new SqlCommand("",conn,myTrans);
				try
				{
					// Removes every earlier staged row of this kind, for all years and dates,
					// inside the same transaction. A failure here is only reported, and the import
					// goes on.
					mycommand.CommandText="delete from "+sTableName+" where xslb='9' and xwlx='2'"; 
					mycommand.ExecuteNonQuery();
				}
				catch
				{
					PageCtrl.ShowMessage(this,"清除数据出错！");
				}
				try
				{
				foreach(DataRow dr in dstemp.Tables[0].Rows)
				{
					irec=irec+1;
					sValues="";
					sSelectValues="";
					sKey=dr[0].ToString();
					mycommand.Parameters.Clear();
					// `@nj` and `@rxrq` are added first, so `AddValueParam` names the per-row
					// values from `@p2` upward.
					mycommand.Parameters.Add(new SqlParameter("@nj",nj));
					mycommand.Parameters.Add(new SqlParameter("@rxrq",rq));
					foreach(DataRow drc in dsCol.Tables[0].Rows)
					{
						sValues=sValues+drc["tfield"].ToString()+",";
						// Columns marked for choosing at import time take their value from the
						// source row as a parameter. Other mapping rows treat `sfield` as a
						// placeholder or a literal constant.
						if (drc["stablename"].ToString()=="导入时选择")
						{
							switch(drc["tfieldtype"].ToString().ToLower())
							{									
								case "字符型":
									// With a format, the format text is lower-cased and each
									// occurrence of the source column name is replaced by the
									// parameter. For example, `sformat` "LEFT(XM,10)" with
									// `sfield` "XM" gives "(left(@p2,10))".
									if(drc["sformat"].ToString()=="")
										sSelectValues=sSelectValues+AddValueParam(mycommand,dr[drc["sfield"].ToString()].ToString())+",";
									else
										sSelectValues=sSelectValues+"("+drc["sformat"].ToString().ToLower().Replace(drc["sfield"].ToString().ToLower(),AddValueParam(mycommand,dr[drc["sfield"].ToString()].ToString()))+"),";
									break;
								case "日期型":
									// The date text is converted on the server, with the format
									// column supplying CONVERT's third argument unquoted.
									sSelectValues=sSelectValues+" convert(datetime,"+AddValueParam(mycommand,dr[drc["sfield"].ToString()].ToString())+","+drc["sformat"].ToString()+"),";
									break;
								case "数值型":
									sSelectValues=sSelectValues+AddValueParam(mycommand,dr[drc["sfield"].ToString()].ToString())+",";
									break;
							}
						}
						else
						{
							switch(drc["sfield"].ToString().ToLower())
							{
								case "@nj":
									sSelectValues=sSelectValues+"@nj,";
									break;
								case "@rxrq":
									sSelectValues=sSelectValues+"@rxrq,";
									break;
								case "@xsfl":
									// These three placeholders become fixed values, matching the
									// filters that `BindData`, `btnClear_Click` and
									// `TransferButton_Click` use to find the staged rows.
									sSelectValues+="'11',";
									break;
								case "@xslb":
									sSelectValues+="'9',";
									break;
								case "@xwlx":
									sSelectValues+="'2',";
									break;
								default:
									// Any other placeholder is inserted as a quoted literal equal
									// to its own `sfield` text.
									sSelectValues=sSelectValues+"'"+drc["sfield"].ToString()+"',";
									break;
							}
						}
					}
					// Strips the trailing comma. For example, mappings `xh` (chosen) and `nj`
					// ("@nj") give "insert into T( xh,nj) select @p2,@nj".
					sValues=sValues.Substring(0,sValues.Length-1);
					sSelectValues=sSelectValues.Substring(0,sSelectValues.Length-1);
					tempsql=sInsert+sValues+")"+sSelect+sSelectValues;
					mycommand.CommandText=tempsql;
					try
					{
						// A failing row is recorded with its 1-based number and first-column key,
						// and the loop continues, so all row errors are reported together.
						mycommand.ExecuteNonQuery();
					}
					catch(System.Exception e)
					{
						sErrRec=sErrRec+PageBase.ts.StringToAlert(e.Message)+" 错误在第"+irec.ToString()+"行,关键字："+sKey+"'<br>";
					}
				}
				}
				catch
				{
					// Reached when building a statement throws, for example when a mapped source
					// column is missing from the file; nothing is committed.
					myTrans.Rollback();
					conn.Close();
					throw;
				}
				// The batch is committed only when every row inserted. A single failed row rolls
				// back all rows, and the collected messages are thrown for `btnInsert_Click` to
				// show.
				if (sErrRec.Length==0)
				{
					myTrans.Commit();
					this.Page.RegisterStartupScript("1","<script language=javascript>alert('导入成功');</script>");
				}
				else
				{
					myTrans.Rollback();
					conn.Close();
					throw new Exception(sErrRec);
				}
				conn.Close();
				return true;
			}
			else return false;
		}

		private string AddValueParam(SqlCommand cmd,string value)
		{
			// The name follows the current parameter count, so each call gets a new name; with
			// `@nj` and `@rxrq` present, the first call returns "@p2".
			string name="@p"+cmd.Parameters.Count.ToString();
			cmd.Parameters.Add(new SqlParameter(name,value));
			return name;
		}

		//上传文件
		private string UploadFile()
		{
			if(upFile.PostedFile.ContentLength>0)
			{
				string sfilename=upFile.PostedFile.FileName;
				// Keeps only the part after the last backslash, because a client may post a full
				// local path.
				string[] c=sfilename.Split('\\');
				sfilename=Path.GetFileName(c[c.Length-1]);
				string baseDir=Path.GetFullPath(Server.MapPath("./uploadfiles/"));
				if(!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
					baseDir=baseDir+Path.DirectorySeparatorChar;
				string filepath=Path.GetFullPath(Server.MapPath("./uploadfiles/" + YearTextBox.Text + "/"));
				string fullname=Path.GetFullPath(Path.Combine(filepath,sfilename));
				// Rejects an empty name, or a year or name that would resolve outside the
				// `uploadfiles` folder. For example, a year of "..\.." leaves the base and returns
				// "".
				if(sfilename.Length==0 || !filepath.StartsWith(baseDir,StringComparison.OrdinalIgnoreCase) || !fullname.StartsWith(baseDir,StringComparison.OrdinalIgnoreCase))
				{
					PageCtrl.ShowMessage(this,"上传路径无效！");
					return "";
				}
				sUploadPath = "./uploadfiles/" + YearTextBox.Text + "/";
				if(!System.IO.Directory.Exists(filepath))
					System.IO.Directory.CreateDirectory(filepath);
				// An existing file with the same name in that year's folder is overwritten.
				upFile.PostedFile.SaveAs (fullname) ;
				return sfilename;
			}
			else
				return "";
		}
		//绑定临时表中的数据
		private void BindData()
		{
			string sql="";
			// Lists only staged rows for the year and date currently in the text boxes, ordered by
			// `xh`.
			sql=" select * from xj_dataimp where xslb='9' and xwlx='2' and nj=@nj and rxrq=@rxrq order by xh ";
			SqlParameter[] parm=new SqlParameter[2];
			parm[0]=new SqlParameter("@nj",YearTextBox.Text);
			parm[1]=new SqlParameter("@rxrq",EnrollDateTextBox.Text);
			
			DataSet ds=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sql,parm);
			DataSet dstc=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from dataimpetable where actionid='"+this.action+"'");
			
			//处理dataset的列名（转换成中文）
			foreach (DataColumn dc in ds.Tables[0].Columns)
			{
				foreach (DataRow dr in dstc.Tables[0].Rows)
				{
					// Grid headers come from the mapping's `desc` when a column name matches a
					// `tfield`, ignoring case; unmatched columns keep their names.
					if (dc.ColumnName.ToLower()==dr["tfield"].ToString().ToLower())
						dc.ColumnName=dr["desc"].ToString();
				}
			}

			dgData1.DataSource=ds.Tables[0].DefaultView;
			dgData1.DataBind();	
		}

		private void dgData1_PageIndexChanged(object sender, Infragistics.WebUI.UltraWebGrid.PageEventArgs e)
		{
			this.dgData1.DisplayLayout.Pager.CurrentPageIndex = e.NewPageIndex;
			this.BindData();
		}

		private void cmdExit_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("../index.aspx");
		}

		private void btnInsert_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if (upFile.PostedFile.ContentLength <= 0)
			{
				PageCtrl.ShowMessage(this,"请选择上传的数据文件!");
				return;
			}
			else
			{
				// The check uses the client-side file name; `UploadFile` strips its path before
				// saving.
				string sexname=upFile.PostedFile.FileName.Substring(upFile.PostedFile.FileName.Length-3,3).ToUpper();
				// A file passes only when it has one of the listed extensions.
				if (sexname!="DBF" && sexname!="XLS" && sexname!="MDB" && sexname!="XML")
				{
					PageCtrl.ShowMessage(this,"请选择正确的ACCESS/EXCEL/DBF/XML文件!");
					return;
				}
				else
				{
					sFileName=UploadFile();
					if (sFileName=="")
						return;
					try
					{
						if (DataImp())
							BindData();
					}
					catch(Exception err)
					{
						PageCtrl.ShowMessage(this,"导入失败："+err.Message);
						return;
					}
					// After an import, the check grid is hidden and the transfer button is
					// disabled, so the user has to run the check again before transferring.
					dgData.Visible	= false;
					pager.Visible	= false;
					TransferButton.Enabled=false;
				}
			}
		}

		private void btnClear_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string sSql_where="";
			string s_nj=YearTextBox.Text;
			string s_rxrq=EnrollDateTextBox.Text;
			// Fixed at "1", so the `xwlx='2'` condition is always added.
			string s_sh = "1";
			sSql_where = "delete from xj_dataimp where 1=1";
							
			// An empty year or date drops that condition. With both empty, every staged row of
			// this kind is deleted, whatever its year or date.
			if (s_nj.Trim() != "")
				sSql_where = sSql_where + " and nj=@nj";
			if (s_rxrq.Trim() != "")
				sSql_where = sSql_where + " and rxrq=@rxrq";	

			sSql_where=sSql_where+ " and xsfl='11' and xslb='9'";
			if (s_sh.Trim()!="")
				sSql_where=sSql_where+ " and xwlx='2'";		
			SqlParameter[] parm=new SqlParameter[2];
			parm[0]=new SqlParameter("@nj",s_nj);
			parm[1]=new SqlParameter("@rxrq",s_rxrq);
			// The delete runs through the dataset helper; unused parameters are harmless because
			// the SQL does not refer to them.
			SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sSql_where,parm);
			
			PageCtrl.ShowMessage(this,"临时数据清除成功！");
			this.BindData1();
			this.BindData();
			dgData.Visible	= false;
			TransferButton.Enabled=false;
		}

		private void ShowStagingButton_Click(object sender, System.EventArgs e)
		{
			BindData1();
		}

		private void TransferButton_Click(object sender, System.EventArgs e)
		{
			string tempsql="";
			SqlParameter[] parm=new SqlParameter[2];
			parm[0]=new SqlParameter("@nj",YearTextBox.Text);
			parm[1]=new SqlParameter("@rxrq",EnrollDateTextBox.Text);
			try
			{
				// This copies only the staged rows that BindData lists for the current year and
				// date; xj and xj_dataimp must keep the same column order. The copied rows then
				// leave staging, so a second transfer cannot copy them again; a failed copy keeps them.
				tempsql=tempsql+"insert into xj select * from xj_dataimp where xslb='9' and xwlx='2' and nj=@nj and rxrq=@rxrq";
				SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,tempsql,parm);
				SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"delete from xj_dataimp where xslb='9' and xwlx='2' and nj=@nj and rxrq=@rxrq",parm);
				PageCtrl.ShowMessage(this,"转入学籍库成功！");
				// Disabled after success and after failure alike, so another transfer first needs
				// a new check through `BindData1`.
				TransferButton.Enabled=false;
			}
			catch
			{
				PageCtrl.ShowMessage(this,"转入出错，请与管理员联系！");
				TransferButton.Enabled=false;
			}
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// The chosen page is kept in session so that `BindData1` can restore it; both paging
			// controls share this key.
			Session["xlbsemppage"]=e.NewPageIndex;
			BindData1();
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["xlbsemppage"]=e.NewPageIndex;
			BindData1();
		}

		private void BindData1()
		{
			SqlParameter[] parm=new SqlParameter[1];
			parm[0]=new SqlParameter("@lx",SqlDbType.Char);
			parm[0].Value="2";
			
			// The procedure is called with type code "2". An empty result is the only case that
			// allows a transfer (see the end of this method).
			DataSet ds=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.StoredProcedure,"p_dataimpyz_proc",parm);

			DataView myDataView= ds.Tables[0].DefaultView;

			pager.PageSize=10;
			pager.RecordCount=myDataView.Count;
			// The session page is 1-based and defaults to 1 when unset. The DataGrid index below
			// is 0-based, hence the minus one.
			pager.CurrentPageIndex=int.Parse(PageBase.ts.IsNull(Session["xlbsemppage"],"1").ToString());
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText+=@" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText+=@" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText+=@" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";
			
			dgData.CurrentPageIndex=int.Parse(PageBase.ts.IsNull(Session["xlbsemppage"],"1").ToString())-1;
			myDataView.Sort= PageBase.ts.IsNull(Session["xlbsempsort"],"").ToString();
			dgData.DataSource=myDataView;
			try
			{
				dgData.DataBind();	
			}
			catch
			{
				// If the saved page is out of range, for example after rows were cleared, binding
				// throws and the grid falls back to its last page.
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
			dgData.Visible	= true;
			pager.Visible	= true;
			// Any returned row blocks the transfer; only an empty result enables it.
			if (myDataView.Count>0)
				TransferButton.Enabled=false;
			else
				TransferButton.Enabled=true;
		}

		private void ErrorImportButton_Click(object sender, System.EventArgs e)
		{
			// The two buttons switch each other's visibility, hiding or showing the staged-data
			// grid.
			StudentImportButton.Visible=true;
			ErrorImportButton.Visible=false;
			dgData1.Visible=false;
		}

		private void StudentImportButton_Click(object sender, System.EventArgs e)
		{
			StudentImportButton.Visible=false;
			ErrorImportButton.Visible=true;
			dgData1.Visible=true;
		}

	}
}
