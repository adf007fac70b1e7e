/*
 * Uploads an Access, dBase, Excel or XML file, converts it to a DataSet and inserts each row into
 * a table chosen by the dataimpetable configuration rows for this page's action. Each row gets its
 * own INSERT … SELECT, and all of them run in one transaction, so the table is either fully
 * replaced or left unchanged. The grid dgData1 shows the py_pyjh_dataimp rows with headers taken
 * from the configuration. The stored procedure p_dataimpyz_proc fills dgData, and the transfer
 * into py_pyjh is enabled only when it returns no rows. The current page is kept in
 * Session["pyjhemppage"] as a 1-based number.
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

namespace Gmis.SysMsg
{
	public class TrainingPlanImportPage2 : PageBase
	{
	

		protected System.Web.UI.HtmlControls.HtmlInputFile upFile;
		protected Infragistics.WebUI.UltraWebGrid.UltraWebGrid dgData1;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		/// <summary>
		/// Set by UploadFile in the same request and read by DataImp, so UploadFile must run first.
		/// </summary>
		protected string sUploadPath;
		protected string sFileName;
		/// <summary>
		/// Key used to select the configuration rows in dataimpetable, both for importing and for
		/// naming grid columns.
		/// </summary>
		private string action="imppyjh_tmp";

		private void Page_Load(object sender, System.EventArgs e)
		{
			// On postbacks the grids are refilled only by the button and paging handlers.
			if(! Page.IsPostBack){
				BindData();
			}		
		}
		
		private void BindDrop(){
		
			
		}
		protected System.Web.UI.WebControls.LinkButton cmdExit;
		protected System.Web.UI.WebControls.ImageButton btnInsert;
		protected System.Web.UI.WebControls.ImageButton btnClear;
		protected System.Web.UI.WebControls.Button BtnViewImported;
		protected System.Web.UI.WebControls.Button BtnTransferToPlan;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.Button BtnHideImport;
		protected System.Web.UI.WebControls.Button BtnShowImport;

		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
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
			this.BtnViewImported.Click += new System.EventHandler(this.BtnViewImported_Click);
			this.BtnTransferToPlan.Click += new System.EventHandler(this.BtnTransferToPlan_Click);
			this.btnClear.Click += new System.Web.UI.ImageClickEventHandler(this.btnClear_Click);
			this.BtnHideImport.Click += new System.EventHandler(this.BtnHideImport_Click);
			this.BtnShowImport.Click += new System.EventHandler(this.BtnShowImport_Click);
			this.cmdExit.Click += new System.EventHandler(this.cmdExit_Click);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		/// <summary>
		/// Returns false when no configuration exists for the action. Throws with all collected row
		/// errors when any insert fails, after rolling back. Returns true only after a commit.
		/// </summary>
		private bool DataImp()
		{	
			string sFilename = sFileName;
			// The type comes from the last three characters of the name, so "plan.xls" gives
			// "XLS".
			string ext = sFilename.Substring(sFilename.Length-3,3).ToUpper();
			string tmpsDataPath = Server.MapPath(sUploadPath);
			string strErr="";
			DataSet tds = new DataSet();
			LogicLayer.DbFileMapDataSet tDbFileMapDataSet;
			
			if (ext=="MDB")//mdb
			{
				// Access takes the full file path, while the other types take the folder and file
				// name separately.
				tDbFileMapDataSet = new LogicLayer.DbFileMapDataSet(System.IO.Path.Combine(tmpsDataPath, sFilename),sFilename, LogicLayer.DbFileMapDataSet.TableType.Access);
				tds = tDbFileMapDataSet.Convert();
			}
			if (ext=="DBF")//dbf
			{
				tDbFileMapDataSet = new LogicLayer.DbFileMapDataSet(tmpsDataPath, sFilename, LogicLayer.DbFileMapDataSet.TableType.Dbase);
				tds = tDbFileMapDataSet.Convert();
			}
			if (ext=="XLS")//xls
			{
				tDbFileMapDataSet = new LogicLayer.DbFileMapDataSet(tmpsDataPath,sFilename,LogicLayer.DbFileMapDataSet.TableType.Excel);
				tds = tDbFileMapDataSet.Convert();
			}
			if (ext=="XML")//xml
			{
				tDbFileMapDataSet = new LogicLayer.DbFileMapDataSet(tmpsDataPath,sFilename,LogicLayer.DbFileMapDataSet.TableType.XML);
				tds = tDbFileMapDataSet.Convert();
			}

			//1、read code的第一条记录，得到code所有的对应字段名称和要空入表名
			DataSet tmpDs=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from dataimpetable where actionid='"+action+"'");
			
			string stb="";
			DataSet dsTable = new DataSet();
			// The first configuration row supplies the target table name, and every row maps one
			// target field.
			if (tmpDs.Tables[0].Rows.Count > 0)
			{
				stb = tmpDs.Tables[0].Rows[0]["ttablename"].ToString();

				//2，按字段顺序组织成标准的新SQL语句
				int iRow = 0;
				string keyname = "";
				string tmpsField1="";
				string tmpsField2 = "";

				string strSql = "insert into " + stb +"( ";
				string strSql2 = " select ";

				SqlConnection _conn = new SqlConnection(DbConfig.GetSetting());
				_conn.Open();
				try
				{
				// The clearing delete and all inserts share this transaction, so a rollback also
				// restores the rows that were deleted.
				SqlTransaction _trans = _conn.BeginTransaction();				
				SqlCommand SqlCmd = new SqlCommand("",_conn,_trans);
				
				//清空表
				try
				{
					SqlCmd.CommandText = "delete from " + stb;
					SqlCmd.ExecuteNonQuery();
				}
				catch{
					PageCtrl.ShowMessage(this,"清除数据出错！");
				}


				//3，按行读数据，逐行生成insert语句并执行
				foreach(DataRow dtrRow in tds.Tables[0].Rows)
				{
					iRow ++;	
				
					tmpsField1="";
					tmpsField2="";
					// The first source column is used only to label error messages.
					keyname=dtrRow[0].ToString();//first column is keyname
					// The command is reused for every row, so parameters are cleared and numbering
					// restarts at @p0.
					SqlCmd.Parameters.Clear();
					int iParam = 0;
							
					foreach(DataRow dRowdataconfig in tmpDs.Tables[0].Rows)
					{
						tmpsField1=tmpsField1+dRowdataconfig["tfield"].ToString()+",";
						
						// Rows carrying this marker take their value from source column sfield as
						// a parameter. Any other row inserts the text of sfield as a constant.
						if (dRowdataconfig["stablename"].ToString()=="导入时选择")
						{
							string sParam = "@p" + iParam.ToString();
							switch(dRowdataconfig["tfieldtype"].ToString().ToLower())
							{
								case "字符型":
									// sformat is an SQL expression in which the sfield name is
									// replaced by the parameter. With sfield "code" and sformat
									// "left(code,4)", this appends "(left(@p0,4)),". The whole
									// expression is lowercased.
									if (dRowdataconfig["sformat"].ToString()=="")
										tmpsField2=tmpsField2+sParam+",";
									else
										tmpsField2=tmpsField2+"("+dRowdataconfig["sformat"].ToString().ToLower().Replace(dRowdataconfig["sfield"].ToString().ToLower(),sParam)+"),";
									SqlCmd.Parameters.Add(new SqlParameter(sParam,dtrRow[dRowdataconfig["sfield"].ToString()].ToString()));
									iParam++;
									break;
								case "日期型":
									// sformat is used here as the CONVERT style argument, so a
									// value of 120 gives "convert(datetime,@p0,120)".
									tmpsField2=tmpsField2+" convert(datetime,"+sParam+","+dRowdataconfig["sformat"].ToString()+"),";
									SqlCmd.Parameters.Add(new SqlParameter(sParam,dtrRow[dRowdataconfig["sfield"].ToString()].ToString()));
									iParam++;
									break;
								case "数值型":
									tmpsField2=tmpsField2+sParam+",";
									SqlCmd.Parameters.Add(new SqlParameter(sParam,dtrRow[dRowdataconfig["sfield"].ToString()].ToString()));
									iParam++;
									break;
								default:
									break;
							}
						}
						else
						{
							// The constant is quoted as a string literal.
							tmpsField2=tmpsField2+"'"+dRowdataconfig["sfield"].ToString()+"',";
						}
					}
					// Removes the trailing comma left by the loop above.
					tmpsField1=tmpsField1.Substring(0,tmpsField1.Length-1);
					tmpsField2=tmpsField2.Substring(0,tmpsField2.Length-1);
					
					// With a parameter field kcmc and a constant field lx = A, this gives "insert
					// into T( kcmc,lx) select @p0,'A'".
					tmpsField1 = strSql + tmpsField1 +")" + strSql2 + tmpsField2;

					try
					{
						SqlCmd.CommandText = tmpsField1;
						SqlCmd.ExecuteNonQuery();
					}
					catch(Exception Exc)
					{
						// A failing row is recorded and the loop continues, so one message lists
						// every bad row.
						strErr = strErr + ts.StringToAlert(Exc.Message) + " 错误在第" + iRow.ToString() + "行,关键字：" + keyname + "'<br>";
					}
				}
				
				// Committing only when no row failed keeps partial imports out of the table.
				if (strErr.Length == 0)
				{
					_trans.Commit();
					Page.RegisterStartupScript("1","<script language=javascript>alert('导入成功');</script>");
				}
				else
				{
					_trans.Rollback();
					throw new Exception(strErr);
				}
				return true;
				}
				finally
				{
					_conn.Close();
				}
				
			}
			else
				return false;
		}	
		/// <summary>
		/// Saves the posted file under a per-day folder, ./uploadfiles/js followed by yyyyMMdd, and
		/// returns the bare file name. It returns an empty string when nothing was posted.
		/// </summary>
		private string UploadFile()
		{
			if(upFile.PostedFile.ContentLength > 0)
			{
				string fileName= upFile.PostedFile.FileName  ; 
				// Takes the part after the last backslash, so a full client path such as
				// C:\a\b.xls becomes b.xls.
				string[] tmpsCut= fileName.Split('\\');
				fileName = System.IO.Path.GetFileName(tmpsCut[tmpsCut.Length-1]);
				int fileSize = upFile.PostedFile.ContentLength;  
				string fileType = upFile.PostedFile.ContentType ; 
  
   
				//上传文件存放路径
				string tmpsUploadPath = "./uploadfiles/js" + DateTime.Now.ToString("yyyyMMdd") +  "/" ;
				// The relative path is stored before MapPath, because DataImp maps it again
				// itself.
				sUploadPath = tmpsUploadPath;
				if(!System.IO.Directory.Exists(Server.MapPath(tmpsUploadPath)))
					System.IO.Directory.CreateDirectory(Server.MapPath(tmpsUploadPath));
	
				//取得文件流，并保存在目标路径中
				tmpsUploadPath = Server.MapPath(tmpsUploadPath);
				this.upFile.PostedFile.SaveAs(tmpsUploadPath  + "/" + fileName);
				 
				return fileName;
			}
			else
			{
				return "";
			}
		}
		
		/// <summary>
		/// Binds every staging row to dgData1 and renames each column matching a configured tfield,
		/// ignoring case, to that row's desc text.
		/// </summary>
		private void BindData()
		{
			string strSQL=" select * from py_pyjh_dataimp where 1=1 ";
			DataSet ds = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strSQL);
			
			DataSet dsDataConfig=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from dataimpetable where actionid='"+action+"'");
			foreach(DataColumn drschool in ds.Tables[0].Columns)  
			{
				foreach(DataRow dRowdataconfig in dsDataConfig.Tables[0].Rows)
				{
					if( drschool.ColumnName.ToLower()==dRowdataconfig["tfield"].ToString().ToLower())
					{
						drschool.ColumnName=dRowdataconfig["desc"].ToString();
					}
				
				}
			}
			dgData1.DataSource=ds.Tables[0].DefaultView;
			dgData1.DataBind();
			
		}

		private void dgData1_PageIndexChanged(object sender, Infragistics.WebUI.UltraWebGrid.PageEventArgs e)
		{
			dgData1.DisplayLayout.Pager.CurrentPageIndex = e.NewPageIndex;
			BindData();		
		}

		private void cmdExit_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("../index.aspx");
		
		}

		/// <summary>
		/// Checks that a file was posted and that its extension is supported, uploads it, and
		/// imports it. Import exceptions become a message, and the method returns before the review
		/// grid is hidden.
		/// </summary>
		private void btnInsert_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if (upFile.PostedFile.ContentLength<=0)
			{
				PageCtrl.ShowMessage(this,"请选择上传的数据文件!");
				return;
			}
			string sType=upFile.PostedFile.FileName.Substring(upFile.PostedFile.FileName.Length-3,3).ToUpper();
			if (sType!="DBF" && sType!="XLS" && sType!="MDB"&& sType!="XML")//contenttype
			{
				PageCtrl.ShowMessage(this,"请选择正确的ACCESS/EXCEL/DBF/XML文件!");
				return;
			}
			// Must run before DataImp, which reads sFileName and sUploadPath.
			this.sFileName=UploadFile();
			try
			{
			    if ( DataImp())
				{
				
					this.BindData();
				}
			}
			catch(Exception err)
			{
				PageCtrl.ShowMessage(this,"导入失败："+err.Message);
				return;
			}
			// After an import the old review result no longer applies, so the grid is hidden and
			// transfer is disabled.
			this.dgData.Visible=false;
			this.pager.Visible=false;
			this.BtnTransferToPlan.Enabled=false;
		}

		private void btnClear_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string sql="";
			string wheresql="";
			

			sql="delete from py_pyjh_dataimp where 1=1";
			
			
			SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sql);

			PageCtrl.ShowMessage(this,"临时数据清除成功！");
			// BindData1 shows dgData, so the grid is hidden again afterwards. Transfer stays
			// disabled whatever the procedure returns.
			this.BindData1();
			this.BindData();
			this.dgData.Visible=false;
			this.BtnTransferToPlan.Enabled=false;
		}

		private void BtnViewImported_Click(object sender, System.EventArgs e)
		{
			this.BindData1();
		}

		private void BtnTransferToPlan_Click(object sender, System.EventArgs e)
		{
			//将审核完成后的数据转入到py_pyjh主表中
			
			string strsql="";
			try
			{
			// Copies columns by position, so py_pyjh_dataimp must match the column order and count
			// of py_pyjh.
			strsql+="insert into py_pyjh select * from py_pyjh_dataimp";
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,strsql);
			PageCtrl.ShowMessage(this,"转入培养计划库成功！");
			// Disabled after success or failure, and only BindData1 can enable it again.
			this.BtnTransferToPlan.Enabled=false;
			}
			catch
			{
				PageCtrl.ShowMessage(this,"转入出错，请与管理员联系！");
			this.BtnTransferToPlan.Enabled=false;
			}
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			this.Session["pyjhemppage"] = e.NewPageIndex;
			this.BindData1();
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// DataGrid page indexes are 0-based, so one is added to match the 1-based value the
			// pager stores.
			this.Session["pyjhemppage"] = e.NewPageIndex + 1;
			this.BindData1();
		}
		private void BindData1()
		{

			SqlParameter[] parms=new SqlParameter[1];
			parms[0]=new SqlParameter("@lx",SqlDbType.VarChar);
			parms[0].Value="11";

			DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.StoredProcedure,"p_dataimpyz_proc",parms).Tables[0].DefaultView;
			pager.PageSize = 10;
			pager.RecordCount = dv.Count;

			// With no page stored this defaults to 1.
			pager.CurrentPageIndex = int.Parse(ts.IsNull(this.Session["pyjhemppage"],"1").ToString());
			pager.CustomInfoText = "记录总数：<font color='blue'><b>" + pager.RecordCount.ToString()   
				+ "</b></font>";
			pager.CustomInfoText += " 总页数：<font color='blue'><b>" + pager.PageCount.ToString()  
				+ "</b></font>";
			pager.CustomInfoText += " 当前页：<font color='red'><b>" + pager.CurrentPageIndex.ToString()   
				+ "</b></font>";  
			pager.CustomInfoText += " 每页：<font color='blue'><b>" + pager.PageSize.ToString()  
				+ "</b></font>条记录";  

			// The stored page is 1-based, so page 3 becomes DataGrid index 2.
			this.dgData.CurrentPageIndex = int.Parse(ts.IsNull(this.Session["pyjhemppage"],"1").ToString()) - 1  ;
			dv.Sort = ts.IsNull(this.Session["pyjhempsort"],"").ToString();
			//bind to data grid
			this.dgData.DataSource = dv;
			try 
			{
				dgData.DataBind();
			}
			catch 
			{
				// When the stored page is past the end, for example after rows were removed,
				// DataBind throws and the grid falls back to its last page.
				dgData.CurrentPageIndex = dgData.PageCount - 1  ;
				dgData.DataBind();
			}
			
			this.dgData.Visible=true;	
			this.pager.Visible = true;	
			
			// Any returned row blocks the transfer, and only an empty result enables it.
			if (dv.Count>0)
				this.BtnTransferToPlan.Enabled=false;
			else
				this.BtnTransferToPlan.Enabled=true;
		}

		/// <summary>
		/// These two handlers toggle the staging grid dgData1 and swap which button is visible.
		/// </summary>
		private void BtnHideImport_Click(object sender, System.EventArgs e)
		{
			this.BtnShowImport.Visible=true;
			this.BtnHideImport.Visible=false;
			this.dgData1.Visible=false;
		}

		private void BtnShowImport_Click(object sender, System.EventArgs e)
		{
			this.BtnShowImport.Visible=false;
			this.BtnHideImport.Visible=true;
			this.dgData1.Visible=true;
		}
	}
}
