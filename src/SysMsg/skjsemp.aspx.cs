/*
 * Loads records from an uploaded Access, dBase, Excel or XML file into a staging table, checks
 * them and then copies them into py_jsjbxx. The mapping rows in dataimpetable for the action
 * "impskjs_tmp" drive the process: they name the target table, and each row says how one target
 * column gets its value. btnInsert_Click saves the file with UploadFile, which sets sUploadPath,
 * and stores the returned name in sFileName before DataImp runs, because DataImp reads both.
 * BindData shows the staged rows, and BindData1 shows the rows returned by p_dataimpyz_proc.
 * btnzzsb can copy the data only after BindData1 finds no such rows.
 */
using System;
using Belbedor.Common;
using System.Globalization;
using System.Data;
using System.Web.UI.HtmlControls;
using System.Text;
using System.Data.SqlClient;
using Infragistics.WebUI.UltraWebGrid;
using LogicLayer;
namespace Gmis.SysMsg
{
	public class skjsemp : PageBase
	{
		protected System.Web.UI.HtmlControls.HtmlInputFile upFile;
		protected Infragistics.WebUI.UltraWebGrid.UltraWebGrid dgData1;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		/// <summary>
		/// Both fields are set during the same request that reads them, UploadFile first and then
		/// btnInsert_Click, so they hold no value across postbacks.
		/// </summary>
		protected string sUploadPath;
		protected string sFileName;
		/// <summary>
		/// Key into dataimpetable that selects the mapping rows used by DataImp and BindData.
		/// </summary>
		string action = "impskjs_tmp";
		protected System.Web.UI.WebControls.LinkButton cmdExit;
		protected System.Web.UI.WebControls.ImageButton btnInsert;
		protected System.Web.UI.WebControls.ImageButton btnClear;
		protected System.Web.UI.WebControls.Button btnyzsjwzx;
		protected System.Web.UI.WebControls.Button btnzzsb;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.Button HideResultButton;
		protected System.Web.UI.WebControls.Button ShowResultButton;


		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!Page.IsPostBack)
				BindData();
			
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
			this.btnInsert.Click+= new System.Web.UI.ImageClickEventHandler(this.btnInsert_Click);
			this.btnyzsjwzx.Click+= new System.EventHandler(this.btnyzsjwzx_Click);
			this.btnzzsb.Click+= new System.EventHandler(this.btnzzsb_Click);
			this.btnClear.Click +=new System.Web.UI.ImageClickEventHandler(this.btnClear_Click);
			this.HideResultButton.Click+= new System.EventHandler(this.HideResultButton_Click);
			this.ShowResultButton.Click+= new System.EventHandler(this.ShowResultButton_Click);
			this.cmdExit.Click+= new System.EventHandler(this.cmdExit_Click);
			this.dgData.PageIndexChanged+= new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.pager.PageChanged+= new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Returns false when no mapping rows exist and true on success. Otherwise it throws with
		/// all row errors joined, after rolling back so the target table keeps its old contents.
		/// </summary>
		private bool DataImp()
		{
			string path,sFileType,FileName;
			DbFileMapDataSet DbFm;
			DataSet ds=new DataSet();
			string errsql = "";


			FileName=sFileName;
			// The type is taken from the last three characters, so "rooms.xls" gives "XLS". Access
			// files get the full path, while the other readers get the folder and file name
			// separately.
			sFileType=sFileName.Substring(sFileName.Length-3,3).ToUpper();
			//导入文件所在目录
			path=Server.MapPath(sUploadPath);
			if(sFileType=="MDB")
			{
				DbFm=new DbFileMapDataSet(System.IO.Path.Combine(path,FileName),FileName,DbFileMapDataSet.TableType.AccessType);
				ds=DbFm.Convert();
			}
			if(sFileType=="DBF")
			{
				DbFm=new DbFileMapDataSet(path,FileName,DbFileMapDataSet.TableType.DbaseType);
				ds=DbFm.Convert();
			}
			if(sFileType=="XLS")
			{
				DbFm=new DbFileMapDataSet(path,FileName,DbFileMapDataSet.TableType.ExcelType);
				ds=DbFm.Convert();
			}
			if(sFileType=="XML")
			{
				DbFm=new DbFileMapDataSet(path,FileName,DbFileMapDataSet.TableType.XmlType);
				ds=DbFm.Convert();
			}

			//执行导入动作
			DataSet dsImpShow=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select * from dataimpetable where actionid='" + action + "'");
			string TableName="";
			DataSet ds1=new DataSet();
			// Returns before any connection is opened, so nothing needs closing here.
			if(dsImpShow.Tables[0].Rows.Count<=0)
				return false;

			TableName=dsImpShow.Tables[0].Rows[0]["ttablename"].ToString();
			int iRow=0;
			string keystr="";
			string fields="";
			string values="";
			string strsql="insert into " + TableName + "( ";
			string select=" select ";
			//以下执行写数据库数据
			//创建数据库连接和事物
			//如果连接还未打开，将打开连接
			SqlConnection conn = new SqlConnection(GmisData.DbConfig.GetSetting());
			conn.Open();
			SqlTransaction tran = conn.BeginTransaction();

			//创建SqlCommand对象
			SqlCommand cmd = new SqlCommand("",conn,tran);

			//清除目标表中原有的数据
			try
			{
				// A failed delete only shows a message and the import goes on in the same
				// transaction.
				cmd.CommandText="delete from "+TableName;
				cmd.ExecuteNonQuery();
			}
			catch
			{
				PageCtrl.ShowMessage(this,"清除数据出错！");
			}

			//将DataSet中全部数据批导到SQLSERVER数据表中
			try
			{
			// Builds one "insert into T( a,b) select 'x',5" statement per source row. Failures are
			// collected instead of stopping the loop, so every bad row is reported in one message.
			foreach(DataRow dr in ds.Tables[0].Rows)
			{
				iRow=iRow+1;
				fields="";
				values="";
				// The first column of the source row labels the row in error messages.
				keystr=dr[0].ToString();		//导入时关键字，如果导入中较出错之中显示
				foreach(DataRow dr1 in dsImpShow.Tables[0].Rows)
				{
					fields=fields+dr1["tfield"].ToString()+",";
					// Mapping rows without the marker value insert their sfield text itself as a
					// quoted constant.
					if(dr1["stablename"].ToString()=="导入时选择")
					{
						switch(dr1["tfieldtype"].ToString().ToLower())
						{
							case "字符型":
								// With an sformat, the lower-cased format has the field name
								// replaced by the quoted value. For example, with sformat
								// "RTRIM(Name)", sfield "name" and value "A1", the result is
								// "(rtrim('A1'))".
								if(dr1["sformat"].ToString()=="")
									values=values+"'"+dr[dr1["sfield"].ToString()].ToString().Replace("'","''")+"',";
								else
									values=values+"("+dr1["sformat"].ToString().ToLower().Replace(dr1["sfield"].ToString().ToLower(),"'"+dr[dr1["sfield"].ToString()].ToString().Replace("'","''")+"'")+"),";

								break;
							case "日期型":
								// sformat is passed as the style argument of convert(datetime,
								// ...).
								values=values+" convert(datetime,'"+dr[dr1["sfield"].ToString()].ToString().Replace("'","''")+"',"+dr1["sformat"].ToString()+"),";
								break;

							case "数值型":
								string sNum=dr[dr1["sfield"].ToString()].ToString();
								decimal dNum;
								// Text that parses as a number is inserted unquoted. Anything else
								// is quoted, so "12.5" stays 12.5, "abc" becomes 'abc' and an
								// empty value becomes ''.
								if(!decimal.TryParse(sNum,NumberStyles.Float,CultureInfo.InvariantCulture,out dNum))
									sNum="'"+sNum.Replace("'","''")+"'";
								values=values+sNum+",";
								break;
						}
					}
					else
					{
						values=values+"'"+dr1["sfield"].ToString()+"',";
					}
				}
				// Drops the trailing comma that each loop pass leaves behind.
				fields=fields.Substring(0,(fields.Length - 1));
				values=values.Substring(0,(values.Length - 1));
				fields=strsql + fields+")"+select+values;
				cmd.CommandText=fields;
				try
				{
					cmd.ExecuteNonQuery();
				}
				catch(Exception ex)
				{
					errsql=errsql+Belbedor.Common.PageBase.ts.StringToAlert(ex.Message)+" 错误在第"+iRow.ToString()+"行,关键字："+keystr+"'<br>";
				}
			}
			}
			catch
			{
				// Reached for errors outside ExecuteNonQuery, such as a mapped sfield missing from
				// the file. The rollback undoes the delete as well.
				tran.Rollback();
				conn.Close();
				throw;
			}
			if(errsql.Length==0)
			{
				//提交事物
				tran.Commit();
				//页面操作提示
				this.RegisterStartupScript("1","<script language=javascript>alert('导入成功');</script>");
			}

			else
			{
				// Any row error rolls back the whole import, including the delete. The exception
				// text is shown by btnInsert_Click.
				tran.Rollback();
				conn.Close();
				throw new Exception(errsql);
			}
			conn.Close();
			return(true);
		}
		/// <summary>
		/// Keeps only the part after the last slash or backslash of the client's file name and
		/// saves it in a per-day folder under uploadfiles. Returns an empty string when nothing was
		/// posted.
		/// </summary>
		private string UploadFile()
		{
			if(upFile.PostedFile.ContentLength>0)
			{
				string sFileName;
				int iFileLen;
				string sContentType;
				string path;
				sFileName=upFile.PostedFile.FileName;
				string[] acNames=sFileName.Split(new Char[] {'\\','/'});
				sFileName = acNames[acNames.Length-1];
				iFileLen=upFile.PostedFile.ContentLength;
				sContentType=upFile.PostedFile.ContentType;
				path="./uploadfiles/js"+System.DateTime.Now.ToString("yyyyMMdd")+"/";
				sUploadPath=path;
				//目录不存在，自动建一目录
				if(!System.IO.Directory.Exists(Server.MapPath(path)))
					System.IO.Directory.CreateDirectory(Server.MapPath(path));
				path=Server.MapPath(path);
				upFile.PostedFile.SaveAs(path+"/"+sFileName);
				return sFileName;
			}
			return "";
		}
		private void BindData()
		{
			// The column headers are renamed by desc in the mapping rows. A column matches when
			// its name equals tfield, ignoring case.
			string strSql=" select * from py_jsjbxx_dataimp where 1=1 order by jslbh ";
			DataSet ds=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,strSql);
			DataSet ImpShow=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select * from dataimpetable where actionid='" + action + "'");
			//改变标题字段
			foreach(DataColumn dc in ds.Tables[0].Columns )
			{
				foreach(DataRow dr in ImpShow.Tables[0].Rows)
					if(dc.ColumnName.ToLower() == dr["tfield"].ToString().ToLower()) 
						dc.ColumnName = dr["desc"].ToString() ;
			}
			dgData1.DataSource=ds.Tables[0].DefaultView;
			dgData1.DataBind();
		}


		/// <summary>
		/// Sets the new page and then rebinds, because the grid data is reloaded from the database
		/// on each request.
		/// </summary>
		private void dgData1_PageIndexChanged(object sender, Infragistics.WebUI.UltraWebGrid.PageEventArgs e)
		{
			dgData1.DisplayLayout.Pager.CurrentPageIndex = e.NewPageIndex; 
			//绑定数据源  
			BindData();
		}
		private void cmdExit_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("../index.aspx");
		}

		/// <summary>
		/// Checks that a file was posted and that its extension is one DataImp can read before
		/// anything is saved.
		/// </summary>
		private void btnInsert_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(upFile.PostedFile.ContentLength <= 0)
				PageCtrl.ShowMessage(this,"请选择上传的数据文件!");
			else
			{
				string sFileType=upFile.PostedFile.FileName.Substring(upFile.PostedFile.FileName.Length-3,3).ToUpper();
				if ((sFileType != "DBF") && (sFileType != "XLS") && (sFileType != "MDB") && (sFileType != "XML"))
				{
					PageCtrl.ShowMessage(this,"请选择正确的ACCESS/EXCEL/DBF/XML文件!");
				}
				else
				{
					sFileName = UploadFile();
					try
					{
						if(DataImp())
							BindData();	//刷新事先数据
					}
					catch(Exception err)
					{
						PageCtrl.ShowMessage(this,"导入失败："+err.Message);
						return;
					}
					// After a new import, the earlier check results are hidden and the transfer is
					// disabled, so the check button must run BindData1 again first.
					dgData.Visible =false;
					pager.Visible = false;
					btnzzsb.Enabled = false;

				}
			}
		}

		/// <summary>
		/// Empties the staging table and refreshes both grids. The transfer stays disabled until
		/// BindData1 runs again.
		/// </summary>
		private void btnClear_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string DM, MC;
			string strsql;
			DM="";
			MC = "";

			strsql="delete from py_jsjbxx_dataimp where 1=1";
			GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,strsql);
			PageCtrl.ShowMessage(this,"临时数据清除成功！");
			BindData1(); 
			BindData();	
			dgData.Visible =false;
			btnzzsb.Enabled = false;
		}




		private void btnyzsjwzx_Click(object sender, System.EventArgs e)
		{
			BindData1();
		}

		/// <summary>
		/// Copies every staged row with select *, so both tables need matching column order. The
		/// button is disabled after success and after failure.
		/// </summary>
		private void btnzzsb_Click(object sender, System.EventArgs e)
		{
			string sCmd;

			sCmd = "";

			try
			{
				sCmd+="insert into py_jsjbxx select * from py_jsjbxx_dataimp";
				GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(),CommandType.Text,sCmd);
				PageCtrl.ShowMessage(this,"转入教室库成功！");
				btnzzsb.Enabled = false;
			}
			catch
			{
				PageCtrl.ShowMessage(this,"转入出错，请与管理员联系！");
				btnzzsb.Enabled = false;
			}

		}


		private void pager_PageChanged(object src,Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// The stored page number is 1-based, because BindData1 subtracts 1 for dgData.
			Session["skjsemppage"] = e.NewPageIndex;
			BindData1( );
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// DataGrid pages are 0-based, so 1 is added to match the 1-based value kept in the
			// session.
			this.Session["skjsemppage"] = e.NewPageIndex + 1;
			BindData1();
		}

		private void BindData1()
		{
			SqlParameter[] prams = {
								   new SqlParameter("@lx",SqlDbType.NVarChar)
							   };
			prams[0].Value="8";



			DataSet ds=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.StoredProcedure, "p_dataimpyz_proc",prams);
			DataView dv=ds.Tables[0].DefaultView;
			pager.PageSize=10;
			pager.RecordCount=dv.Count;
			// A missing session value defaults to page 1. Stored page 3 gives pager index 3 and
			// dgData index 2.
			pager.CurrentPageIndex=System.Int32.Parse(Belbedor.Common.PageBase.ts.IsNull(Session["skjsemppage"],"1").ToString());
			//分页状态
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";
			//绑定数据
			dgData.CurrentPageIndex = System.Int32.Parse(Belbedor.Common.PageBase.ts.IsNull(Session["skjsemppage"],"1").ToString())-1;
			// The sort comes from the session. An empty value leaves the rows unsorted.
			dv.Sort=Belbedor.Common.PageBase.ts.IsNull(Session["skjsempsort"],"").ToString();
			dgData.DataSource=dv;
			
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// When the stored page is beyond the current row count, the DataGrid throws, and
				// the grid falls back to its last page.
				dgData.CurrentPageIndex = dgData.PageCount - 1;
				dgData.DataBind();
			}
			//设置控件的显示
			dgData.Visible = true;
			pager.Visible = true;
	
			//判断当前临时表中的数据是否验证
			if (ds.Tables[0].Rows.Count > 0)
				btnzzsb.Enabled = false;
			else
				btnzzsb.Enabled = true;
		}

		/// <summary>
		/// Only changes visibility. The grid data is untouched.
		/// </summary>
		private void HideResultButton_Click(object sender, System.EventArgs e)
		{
			ShowResultButton.Visible =true;
			HideResultButton.Visible = false;
			dgData1.Visible =false;
			
		}

		private void ShowResultButton_Click(object sender, System.EventArgs e)
		{
			
			ShowResultButton.Visible =false;
			HideResultButton.Visible = true;
			dgData1.Visible =true;
		}
	}
}
