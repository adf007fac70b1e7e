/*
 * Imports student score data from an uploaded Access, dBase, Excel or XML file, shows the imported
 * rows, checks them with a stored procedure, and copies them into py_cj once the check returns no
 * rows. On upload, UploadFile saves the file under a folder named after the current day. DataImp
 * turns the file into a DataSet, reads column-mapping rows from dataimpetable for the action key,
 * and inside one transaction runs one INSERT ... SELECT per source row. BindData shows
 * py_cj_dataimp with mapped column headings. BindData1 pages the check results, keeps the page
 * index in Session, and enables the transfer button only when there are no result rows.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using LogicLayer;
using System.IO;
using NsoftReport;
using Infragistics.WebUI.UltraWebGrid;
using Microsoft.Web.UI.WebControls;
using Wuqi.Webdiyer;
using GmisData;

namespace Gmis.SysMsg
{
	/// <summary>
	/// StudentScoreImportPage 的摘要说明。
	/// </summary>
	public class StudentScoreImportPage : PageBase
	{
		protected System.Web.UI.HtmlControls.HtmlInputFile upFile;
		protected Infragistics.WebUI.UltraWebGrid.UltraWebGrid dgData1;

		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		/// <summary>
		/// UploadFile sets these during the same request, and DataImp reads them afterwards; they
		/// are not kept across postbacks.
		/// </summary>
		protected string sUploadPath,sFileName;
		protected System.Web.UI.WebControls.LinkButton cmdExit;
		protected System.Web.UI.WebControls.ImageButton btnInsert;
		protected System.Web.UI.WebControls.ImageButton btnClear;
		protected System.Web.UI.WebControls.Button ButtonVerifyData;
		protected System.Web.UI.WebControls.Button ButtonTransferScores;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.Button ButtonHideImport;
		protected System.Web.UI.WebControls.Button ButtonShowImport;
		/// <summary>
		/// Key that selects this page's mapping rows in dataimpetable; each mapping row describes
		/// one target column.
		/// </summary>
		string action="impxscj_tmp";
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Only the first load binds the import grid; on later postbacks the event handlers
			// rebind what they change.
			if (!Page.IsPostBack)
			{
				BindData();
			}
		}
		//绑定下拉框
		private void BindDrop()
		{
		
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是ASP.NET Web 窗体设计器所必需的。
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
			btnInsert.Click += new System.Web.UI.ImageClickEventHandler(this.btnInsert_Click);
			ButtonVerifyData.Click+=new EventHandler(ButtonVerifyData_Click);
			ButtonTransferScores.Click+=new EventHandler(ButtonTransferScores_Click);
			btnClear.Click+=new System.Web.UI.ImageClickEventHandler(btnClear_Click);
			ButtonHideImport.Click += new EventHandler(ButtonHideImport_Click);
			ButtonShowImport.Click += new EventHandler(ButtonShowImport_Click);
			this.cmdExit.Click += new System.EventHandler(this.cmdExit_Click);
			dgData.PageIndexChanged += new DataGridPageChangedEventHandler(dgData_PageIndexChanged);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(pager_PageChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		
		/// <summary>
		/// 从数据文件中导入数据
		/// </summary>
		private bool DataImp()
		{
			string shuju,shujuleixing;
			shuju=sFileName;
			// The type is the last three characters in upper case, so "scores.xls" gives "XLS"; a
			// name shorter than three characters throws here.
			shujuleixing=shuju.Substring(shuju.Length-3,3).ToUpper();
			string	strFileUpload=Server.MapPath(sUploadPath);//服务端文件夹所在路径
            string strError="";//错误消息的记录
			#region 解析数据文件的数据表
			DataSet dset=new DataSet();
			if(shujuleixing=="MDB")
			{
				// For Access the full file path is passed, while the other formats pass the folder
				// and the file name separately.
				DbFileMapDataSet mdb=new DbFileMapDataSet(Server.MapPath(sUploadPath+shuju),shuju,DbFileMapDataSet.TableType.ACCESS);
				dset=mdb.Convert();
			}
			if(shujuleixing=="DBF")
			{
				DbFileMapDataSet dbf=new DbFileMapDataSet(strFileUpload,shuju,DbFileMapDataSet.TableType.DBASE);
				dset=dbf.Convert();
			}
			if(shujuleixing=="XLS")
			{
				DbFileMapDataSet xls=new DbFileMapDataSet(strFileUpload,shuju,DbFileMapDataSet.TableType.EXCEL);
				dset=xls.Convert();
			}
			if(shujuleixing=="XML")
			{
				DbFileMapDataSet xml=new DbFileMapDataSet(strFileUpload,shuju,DbFileMapDataSet.TableType.XML);
				dset=xml.Convert();
			}
			#endregion

			#region 将转换好的数据导入相应的数据表中去
            // Mapping columns used below: ttablename, tfield, stablename, sfield, tfieldtype,
            // sformat and desc. If no rows match, the method returns false and changes nothing.
            DataSet tabledateset=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from dataimpetable where actionid='" + action + "'");
			string tablename="";
			if(tabledateset.Tables[0].Rows.Count<=0)
				return false;
			else
			{
				// The target table is taken from the first mapping row only.
				tablename=tabledateset.Tables[0].Rows[0]["ttablename"].ToString();
				int ii=0;
				string keycol="";
				string dt="";
				string sqlval="";
				
				string sqlinstr="insert into "+tablename+"( ";
				string sqlseltr=" select ";
				
				SqlConnection conn=new SqlConnection(DbConfig.GetSetting());
				conn.Open();
				try
				{
				// The delete and all row inserts share this transaction, so a rollback also
				// restores the rows that were deleted.
				SqlTransaction mytran=conn.BeginTransaction();
				SqlCommand comm=new SqlCommand("",conn,mytran);
				
				//先清除表中数据		
				try
				{
					// If the delete fails, only a message is shown and the import still goes on.
					comm.CommandText="delete from "+tablename;
					comm.ExecuteNonQuery();

				}
				catch
				{
					PageCtrl.ShowMessage(this,"清除数据出错！");
				}
				foreach(DataRow odr in dset.Tables[0].Rows)
				{
					ii++;
					sqlinstr="";
					#region 构成转换用的Insert和Select语句
					sqlinstr="insert into "+tablename+"( ";
					sqlseltr=" select ";
					sqlval="";
					dt="";
					// The first column of the source row is used only to identify the row in error
					// messages.
					keycol	= odr[0].ToString();
					// Clearing the parameters for each row makes the names restart at @v0, because
					// AddValueParameter numbers them by count.
					comm.Parameters.Clear();
				
					foreach(DataRow dr in tabledateset.Tables[0].Rows)
					{
						sqlinstr=sqlinstr+dr["tfield"].ToString()+",";
						// Mapping rows with this marker take their value from source column
						// sfield; any other row inserts the sfield text itself as a constant.
						if(dr["stablename"].ToString()=="导入时选择")
						{
							dt=dr["tfieldtype"].ToString().ToLower();
							switch(dt)
							{
								case "字符型":
									// sformat is an SQL expression in which the lower-cased source
									// column name is replaced by the parameter, so sformat
									// "ltrim(cj)" with sfield "cj" becomes "(ltrim(@v0))". The
									// whole expression is lower-cased first.
									if(dr["sformat"].ToString()=="")
										sqlseltr=sqlseltr +AddValueParameter(comm,odr[dr["sfield"].ToString()].ToString()) +",";
									else
										sqlseltr=sqlseltr+"("+dr["sformat"].ToString().ToLower().Replace(dr["sfield"].ToString().ToLower(),AddValueParameter(comm,odr[dr["sfield"].ToString()].ToString()))+"),";
									break;
								case "日期型":
									// sformat supplies the style code for SQL Server's convert,
									// applied to the parameter value.
									sqlseltr=sqlseltr+" convert(datetime,"+AddValueParameter(comm,odr[dr["sfield"].ToString()].ToString())+","+dr["sformat"].ToString()+"),";
									break;
								case "数值型":
									sqlseltr=sqlseltr+AddValueParameter(comm,odr[dr["sfield"].ToString()].ToString())+",";
									break;
							}
						}
						else //选择时执行的
						{
							// Constants are put into the SQL text in single quotes, not passed as
							// parameters.
							sqlseltr=sqlseltr+"'"+dr["sfield"].ToString()+"',";
						}
								
					}
						
					// Drops the trailing commas, giving for example "insert into T( a,b) select
					// @v0,'x'".
					sqlinstr=sqlinstr.Substring(0,sqlinstr.Length-1);
					sqlseltr=sqlseltr.Substring(0,sqlseltr.Length-1);
					sqlinstr=sqlinstr+")"+ sqlseltr;
					#endregion
					comm.CommandText=sqlinstr;
					
					try
					{
						comm.ExecuteNonQuery();
					}
					catch(Exception e0)
					{
						// Row failures are collected instead of thrown, so every row is attempted;
						// ii counts rows from 1.
						strError=strError+ts.StringToAlert(e0.Message)+ " 错误在第"+ii.ToString()+"行,关键字："+keycol +"'<br>";
					}
				}
				// The commit happens only when every row succeeded; otherwise the rollback happens
				// and the combined messages are thrown to btnInsert_Click, which shows them.
				if(strError.Length==0)
				{
					mytran.Commit();
					string str="";
					// This runs after the commit and outside the transaction. It sets xxxq to
					// (months from the enrolment date rxrq to the term begindate + 7) / 6 using
					// integer division, so 12 months gives 3, with '1' when either date is null.
					str+="update py_cj_dataimp set kslx='1',bjid='0',xxxq=(select isnull((datediff(month,(select rxrq from xj where xh=a.xh),";
					str+="(select begindate from py_tabterm where termcode=a.termcode))+7)/6,'1'))";
					str+=" from py_cj_dataimp a";
					SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,str);
					this.Page.RegisterStartupScript("1","<script language=javascript>alert('导入成功');</script>");
				}
				else
				{
					mytran.Rollback();
					throw new Exception(strError);
				}
				}
				finally
				{
					conn.Close();
				}
				// Reached only after a commit, because the other branch throws.
				return true;
			}
			#endregion
		}

		/// <summary>
		/// 将数据文件中的值作为参数加入命令，返回参数名
		/// </summary>
		private string AddValueParameter(SqlCommand comm,string value)
		{
			// Names follow the current parameter count, giving @v0, @v1 and so on.
			string name="@v"+comm.Parameters.Count.ToString();
			comm.Parameters.AddWithValue(name,value);
			return name;
		}

		/// <summary>
		/// 上载数据文件
		/// </summary>
		private string UploadFile()
		{
			if (upFile.PostedFile.ContentLength>0)
			{	
				string strFile=upFile.PostedFile.FileName;
				// Keeps only the last path segment, since the posted name can hold a full client
				// path with either kind of separator.
				strFile=strFile.Split('\\','/')[strFile.Split('\\','/').Length -1];
				
				// The folder name ends with the server's current date in yyyyMMdd form, so each
				// day's uploads share one folder.
				object strValue ="./uploadfiles/js"+System.DateTime.Now.ToString("yyyyMMdd")+"/";

				sUploadPath =strValue.ToString();
				if(!System.IO.Directory.Exists(Server.MapPath(strValue.ToString())))
				System.IO.Directory.CreateDirectory(Server.MapPath(strValue.ToString()));
				strValue=Server.MapPath(strValue.ToString());
				//uploadfile文件夹所在路径现在存放在strValue中
				upFile.PostedFile.SaveAs(strValue + "/" + strFile);
				return strFile;
			}
			else
			{
				// An empty result means nothing was posted; btnInsert_Click checks the length
				// before calling this.
				return "";
			}
		}
		
		/// <summary>
		/// 主返回函数，作用是返回数据表格
		/// </summary>
		private void BindData()
		{
			string strSql=" select * from py_cj_dataimp where 1=1 ";
			DataSet ds=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strSql);
            // Columns whose names match a mapping tfield, ignoring case, are renamed to that row's
            // desc so that the grid shows descriptive headings.
            DataSet tabledateset = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from dataimpetable where actionid='" + action + "'");
			foreach (DataColumn dc in ds.Tables[0].Columns)
			{
				foreach(DataRow dr in tabledateset.Tables[0].Rows)
				{
					if(dc.ColumnName.ToLower()==dr["tfield"].ToString().ToLower())
						dc.ColumnName=dr["desc"].ToString();
				}
                
			}
			
			dgData1.DataSource=ds.Tables[0].DefaultView;
			dgData1.DataBind();
		}

		private void dgData1_PageIndexChanged(object sender, Infragistics.WebUI.UltraWebGrid.PageEventArgs e)
		{
			// Change the current page index. This will be reflected
			// when the grid is rendered.
			dgData1.DisplayLayout.Pager.CurrentPageIndex=e.NewPageIndex;

			// Rebind the data source.
			BindData();                        
		}

		private void cmdExit_Click(object sender, System.EventArgs e)
		{
			this.Response.Redirect("../index.aspx");
		}
		#region 上传excel数据文件

		private void btnInsert_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The length is checked before the extension, because the extension check would throw
			// on a name of fewer than three characters.
			if(upFile.PostedFile.ContentLength<=0)
			{
				PageCtrl.ShowMessage(this,"请选择上传的数据文件!");
			}
			else
			{
				// Uses the same three-character rule as DataImp, so the accepted list must stay in
				// step with the branches there.
				string shuju=upFile.PostedFile.FileName.Substring(upFile.PostedFile.FileName.Length-3,3).ToUpper();
				if(shuju!= "DBF"&&shuju!="XLS"&&shuju!="MDB"&&shuju!="XML")
				{
					PageCtrl.ShowMessage(this,"请选择正确的ACCESS/EXCEL/DBF/XML文件!");
				}
				else
				{
					// Besides returning the name, this sets sUploadPath, which DataImp needs.
					sFileName=UploadFile();
					try
					{
						if(DataImp())
						{
							BindData();
						}
					}
					catch(Exception err)
					{
						// The return keeps the earlier check grid as it was; only a successful
						// import hides it.
						PageCtrl.ShowMessage(this,"导入失败："+err.Message);
						return;
					}
					// A new import makes any earlier check result out of date, so the grid is
					// hidden and the transfer is disabled until the check is run again.
					dgData.Visible=false;
					pager.Visible=false;
					this.ButtonTransferScores.Enabled=false;
				}
			}
		}
		#endregion

		private void btnClear_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string strSql1="";
			
			strSql1="delete from py_cj_dataimp where 1=1";
			// Only the staging table is cleared; the target table named in the mapping is left as
			// it is.
			SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strSql1);
			PageCtrl.ShowMessage(this,"临时数据清除成功！");
			BindData1();
			BindData();
			// These lines run after BindData1, so they override the visibility and enabled state
			// it sets.
			dgData.Visible=false;
			ButtonTransferScores.Enabled=false;
		}

		private void ButtonVerifyData_Click(object sender, System.EventArgs e)
		{
			BindData1();
		}

		private void ButtonTransferScores_Click(object sender, System.EventArgs e)
		{
			//临时数据验证通过后，转入成绩库
			string strSql="";
			try
			{
				// select * copies columns by position, so py_cj_dataimp must match py_cj in column
				// count and order. On success or failure the button is disabled, so the check must
				// run again before another transfer.
				strSql+="insert into py_cj select * from py_cj_dataimp";
				SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,strSql);
				PageCtrl.ShowMessage(this,"转入成绩库成功！");
				ButtonTransferScores.Enabled=false;
			}
			catch
			{
				PageCtrl.ShowMessage(this,"转入出错，请与管理员联系！");
				ButtonTransferScores.Enabled=false;
			}
		}
		#region "导入验证"
		private void pager_PageChanged(Object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// Set CurrentPageIndex to the page the user clicked. 
			this.Session["xscjemppage"]=e.NewPageIndex;
			BindData1();
		}

		private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			// Set CurrentPageIndex to the page the user clicked.
			this.Session["xscjemppage"]=e.NewPageIndex;
			// Rebind the data.
			BindData1();
		}

		private void BindData1()
		{
			SqlParameter[] parm=new SqlParameter[1];
			parm[0]=new SqlParameter("@lx",SqlDbType.NVarChar);
			// The procedure returns one row for each problem found, with @lx fixed at "12"; if it
			// returns no rows, the data may be transferred.
			parm[0].Value="12";
			DataView dvSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.StoredProcedure,"p_dataimpyz_proc",parm).Tables[0].DefaultView;   

			pager.PageSize=10;
			pager.RecordCount=dvSource.Count;
			// With no stored page, the pager starts at page 1; the DataGrid index below is the
			// same value minus 1.
			pager.CurrentPageIndex=int.Parse(ts.IsNull(Session["xscjemppage"],"1").ToString());
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText +=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString() + "</b></font>";
			pager.CustomInfoText +=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString() + "</b></font>";
			pager.CustomInfoText +=" 每页：<font color='blue'><b>"+pager.PageSize.ToString() + "</b></font>条记录";
			dgData.CurrentPageIndex =int.Parse(ts.IsNull(Session["xscjemppage"],"1").ToString())-1;

			dvSource.Sort=ts.IsNull(Session["xscjempsort"],"").ToString();
			dgData.DataSource=dvSource;

			try
			{
				// If the stored page is past the end, for example after the data shrank, DataBind
				// throws, and the grid is bound again on its last page.
				dgData.DataBind();   
			}
			catch
			{
				dgData.CurrentPageIndex = dgData.PageCount-1;
				dgData.DataBind();
			}
			
			dgData.Visible=true;
			pager.Visible =true;
			//若有值，说明数据有错误，无法转入成绩库
			if(dvSource.Count>0)
			{
				this.ButtonTransferScores.Enabled=false;
			}
			else
			{
				this.ButtonTransferScores.Enabled=true;
			}
		}

		private void ButtonHideImport_Click(object sender, EventArgs e)
		{
			// Switches the import grid and swaps which of the two toggle buttons is shown.
			ButtonShowImport.Visible=true;
			ButtonHideImport.Visible=false;
			dgData1.Visible=false;
		}

		private void ButtonShowImport_Click(object sender, EventArgs e)
		{
			ButtonShowImport.Visible=false;
			ButtonHideImport.Visible=true;
			dgData1.Visible=true;
		}
		#endregion
	}
}
