/*
 * Imports an uploaded Access, DBF, Excel or XML file into the table named by the mapping rows in
 * dataimpetable, then shows and transfers the staged data. btnInsert_Click calls UploadFile first,
 * which saves the file and sets sUploadPath and the returned name, so DataImp can read it through
 * LogicLayer.DbFileMapDataSet. DataImp runs one INSERT ... SELECT per source row inside a single
 * transaction. BindData shows py_rkjs_dataimp in dgData1, while BindData1 shows the result of
 * p_dataimpyz_proc in dgData with the pager. The grid and the pager share a 1-based page number
 * through Session["jsemppage"], and only BindData1 enables btnzzsb.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using Infragistics.WebUI.UltraWebGrid;
using System.Data.SqlClient;
using System.IO;
namespace Gmis.SysMsg
{
	public class jsemp : PageBase
	{
		protected System.Web.UI.HtmlControls.HtmlInputFile upFile;
		protected Infragistics.WebUI.UltraWebGrid.UltraWebGrid dgData1;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		/// <summary>
		/// Virtual folder set by UploadFile and read by DataImp. Page fields are not kept across
		/// requests, so both must run in the same postback.
		/// </summary>
		protected string sUploadPath;
		/// <summary>
		/// Bare file name returned by UploadFile, or empty when nothing was posted.
		/// </summary>
		protected string sFileName;
		protected System.Web.UI.WebControls.LinkButton cmdExit;
		protected System.Web.UI.WebControls.ImageButton btnInsert;
		protected System.Web.UI.WebControls.ImageButton btnClear;
		protected System.Web.UI.WebControls.Button btnyzsjwzx;
		protected System.Web.UI.WebControls.Button btnzzsb;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected Wuqi.Webdiyer.AspNetPager pager;	
		protected System.Web.UI.WebControls.Button Btnycdrjg;
		protected System.Web.UI.WebControls.Button Btnxsdrjg;
	
		/// <summary>
		/// Selects the dataimpetable rows by actionid. Each row maps one target field (tfield)
		/// either to a source column or to a literal value.
		/// </summary>
		private string action = "impjsxx_tmp";			//配置文件ID号

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Binds only on the first load. Postbacks rely on view state and on the handlers that
			// rebind.
			if (!Page.IsPostBack)
				BindData();
		}

		private void BindDrop() {}

		#region Web Form Designer generated code

		
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: The ASP.NET Web FormDesigner requires this call.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.btnInsert.Click += new System.Web.UI.ImageClickEventHandler(this.btnInsert_Click);
			this.btnyzsjwzx.Click += new System.EventHandler(this.btnyzsjwzx_Click);
			this.btnzzsb.Click += new System.EventHandler(this.btnzzsb_Click);
			this.btnClear.Click += new System.Web.UI.ImageClickEventHandler(this.btnClear_Click);
			this.Btnycdrjg.Click += new System.EventHandler(this.Btnycdrjg_Click);
			this.Btnxsdrjg.Click += new System.EventHandler(this.Btnxsdrjg_Click);
			this.cmdExit.Click += new System.EventHandler(this.cmdExit_Click);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private bool DataImp()
		{
			#region
			string Filename = sFileName;
			// Takes the last three characters, upper-cased: "list.xls" gives "XLS". A name shorter
			// than three characters throws here.
			string ext = Filename.Substring(Filename.Length-3,3).ToUpper();

			string filepath = this.Server.MapPath(sUploadPath);
			string err = "";
			DataSet Ds=new DataSet();

			LogicLayer.DbFileMapDataSet oMap;
			if(ext == "MDB")
			{
				// Access gets the full file path, while the other types get the folder and the
				// file name separately.
				oMap = new LogicLayer.DbFileMapDataSet( Path.Combine(filepath, Filename) , Filename , LogicLayer.DbFileMapDataSet.TableType.Access);
				Ds = oMap.Convert();
			}
			if(ext=="DBF")
			{
				oMap = new LogicLayer.DbFileMapDataSet( filepath , Filename , LogicLayer.DbFileMapDataSet.TableType.Dbf);
				Ds = oMap.Convert();
			}
			if(ext=="XLS")
			{
				oMap = new LogicLayer.DbFileMapDataSet( filepath , Filename , LogicLayer.DbFileMapDataSet.TableType.Excel);
				Ds = oMap.Convert();
			}
			if(ext=="XML")
			{
				oMap = new LogicLayer.DbFileMapDataSet( filepath , Filename , LogicLayer.DbFileMapDataSet.TableType.Xml);
				Ds = oMap.Convert();
			}
			//读取配置文件内容
			DataSet dsTaleset = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select * from dataimpetable where actionid='"+action+"'");
			string ttablename="";
			DataSet tds = new DataSet();
			// With no mapping rows nothing is imported and false is returned, so btnInsert_Click
			// skips BindData.
			if (dsTaleset.Tables[0].Rows.Count <=0)
				return false;
			else
			{
				// Only the first mapping row's ttablename is used as the target.
				ttablename=dsTaleset.Tables[0].Rows[0]["ttablename"].ToString();
				#endregion
				//数据处理
				#region
				int counts=0;						//条数
				string tjxmc="";					//条件列姓名
				string fieldlist="";
				string valuelist="";
				//创建拼接字串
				string insertsql="insert into "+ttablename+"( ";
				string selectsql=" select ";
				//添加数据
				SqlConnection sqlTranCn=new SqlConnection(GmisData.DbConfig.GetSetting());
				// The delete and every insert share sqlTrans, so a rollback also restores the rows
				// that were cleared.
				sqlTranCn.Open();
				//启动事务
				SqlTransaction sqlTrans = sqlTranCn.BeginTransaction();
				//强制数据库对象SQLSystemDB在本次事物中完成所有sql语句
				SqlCommand sqlcmd = new SqlCommand("", sqlTranCn, sqlTrans);
				//清除临时表数据
				try
				{
					sqlcmd.CommandText = "delete from "+ttablename;
					sqlcmd.ExecuteNonQuery();
				}
				catch
				{
					// A failed delete only shows a message, and the import continues.
					PageCtrl.ShowMessage(this,"清除数据出错！");			
				}
				//循环赋值数据集
				try
				{
				foreach(DataRow dr in Ds.Tables[0].Rows)
				{
					counts++;
					//添加数据列

					fieldlist="";
					valuelist="";
					// The first column of the source row, used only to label error messages.
					tjxmc = dr[0].ToString();
					// Parameters are cleared for each row so that numbering restarts at @p0 and
					// names don't collide.
					sqlcmd.Parameters.Clear();
					int pindex=0;

					//读取数据集
					foreach(DataRow dsrow in dsTaleset.Tables[0].Rows)
					{
						//字段拼接
						fieldlist = fieldlist + dsrow["tfield"].ToString() + ",";
						//如果为数据集取值
						//是则获取数据集的值
						if(dsrow["stablename"].ToString()=="导入时选择")
						{
							string pname = "@p" + pindex.ToString();
							pindex++;
							switch (dsrow["tfieldtype"].ToString().ToLower())
							{
								case "字符型":
									sqlcmd.Parameters.Add(new SqlParameter(pname, dr[dsrow["sfield"].ToString()].ToString()));
									if(dsrow["sformat"].ToString()=="")
										valuelist = valuelist + pname + ",";
									else
										valuelist = valuelist + "("+dsrow["sformat"].ToString().ToLower().Replace(dsrow["sfield"].ToString().ToLower(),pname)+")" + ",";
									break;
								case "日期型":
									sqlcmd.Parameters.Add(new SqlParameter(pname, dr[dsrow["sfield"].ToString()].ToString()));
									// Here sformat is the CONVERT style number, so "120" yields
									// "convert(datetime,@p1,120)".
									valuelist = valuelist + " convert(datetime," + pname + "," + dsrow["sformat"].ToString()+")" + ",";
									break;
								case "数值型":
									sqlcmd.Parameters.Add(new SqlParameter(pname, dr[dsrow["sfield"].ToString()].ToString()));
									valuelist = valuelist + pname + "," ;
									break;
								default:
									break;
							}
						}
						else
						{
							valuelist = valuelist + "'"+dsrow["sfield"].ToString() + "'" + ",";
						}
					}
					// Drops the trailing commas. For example, fields "xm,xb" and values "@p0,'1'"
					// give "insert into T( xm,xb) select @p0,'1'".
					fieldlist = fieldlist.Substring(0,fieldlist.Length-1);
					valuelist = valuelist.Substring(0,valuelist.Length-1);
					fieldlist= insertsql + fieldlist + ")" + selectsql + valuelist;
					sqlcmd.CommandText = fieldlist;
					try
					{
						sqlcmd.ExecuteNonQuery();
					}
					catch(Exception ex)
					{
						// A row failure is recorded with its 1-based row number and key, and
						// processing moves on to the next row.
						err = err + ts.StringToAlert(ex.Message)+" 错误在第" +counts.ToString() +"行,关键字：" + tjxmc + "'<br>";
					}
				}
				}
				catch
				{
					// Errors outside the per-row try, such as a missing source column, roll back
					// and propagate to btnInsert_Click.
					sqlTrans.Rollback();
					sqlTranCn.Close();
					throw;
				}
				//提交更改

				if(err.Length==0)
				{
					// Commits only when every row inserted without error.
					sqlTrans.Commit();
					Page.RegisterStartupScript("1","<script language=javascript>alert('导入成功');</script>");
				}
				else
				{
					sqlTrans.Rollback();
					sqlTranCn.Close();
					// The collected row errors travel to btnInsert_Click as the exception message.
					throw (new Exception(err));
				}
				sqlTranCn.Close();
				#endregion
				return true;
			}
		}

		private string UploadFile()
		{
			//1.首先判断文件是否存在,若存在保存导指定的路径下
			if (upFile.PostedFile.ContentLength >0)
			{
				//获取上载文件
				string txtPath = upFile.PostedFile.FileName;
				//获取上载文本，取存放在服务器上时的文件名
				string strFileName = txtPath;
				// Splitting on backslash keeps only the last segment when the browser sends a full
				// client path.
				string[] dd = strFileName.Split('\\');  
				strFileName = Path.GetFileName(dd[dd.Length-1]);
				
				//获取文件大小
				int nFileLen = upFile.PostedFile.ContentLength;
				//得到文件类型
				string nFileType = upFile.PostedFile.ContentType;
		
				//获得保存的路径
				//自动生成以系统时间为文件夹名，已存在无需再生成
				string strSavePath = "./uploadfiles/js"+System.DateTime.Now.ToString("yyyyMMdd")+"/";

				// Files go into one folder per day, named "js" plus yyyyMMdd under uploadfiles.
				sUploadPath = strSavePath;

				if(!Directory.Exists(Server.MapPath(strSavePath)))
					Directory.CreateDirectory(Server.MapPath(strSavePath));
				
				strSavePath = Server.MapPath(strSavePath);
				//保存文件
				upFile.PostedFile.SaveAs(strSavePath+"/"+strFileName);
				return strFileName;
			}
			else
			{
				// btnInsert_Click checks ContentLength before calling, so this branch is reached
				// only if the upload is empty.
				return "";
			}
		}

		private void BindData()
		{
			string sql=" select * from py_rkjs_dataimp where 1=1 order by jsbh ";

			DataSet ds=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,sql);
			//修改列名为中文列名
			DataSet dsTaleset = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select * from dataimpetable where actionid='"+action+"'");
			
			// Each column whose name matches a mapping tfield, ignoring case, takes that row's
			// desc as its header.
			foreach(DataColumn dc in ds.Tables[0].Columns)
				foreach(DataRow dsrow in dsTaleset.Tables[0].Rows)
					if(dc.ColumnName.ToLower()==dsrow["tfield"].ToString().ToLower())
						dc.ColumnName= dsrow["desc"].ToString();
			

			//bind
			dgData1.DataSource=ds.Tables[0].DefaultView;
			dgData1.DataBind();

		}

		private void dgData1_PageIndexChanged(object sender, Infragistics.WebUI.UltraWebGrid.PageEventArgs e)
		{
			this.dgData1.DisplayLayout.Pager.CurrentPageIndex=e.NewPageIndex;
			BindData();
		}

		private void cmdExit_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("../index.aspx");
		}

		private void btnInsert_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//先获得upload
			if (this.upFile.PostedFile.ContentLength<=0)
			{
				PageCtrl.ShowMessage(this,"请选择上传的数据文件!");
			}
			else
			{
				// Uses the same three-character rule as DataImp, so ".xlsx" gives "LSX" and is
				// rejected.
				string ext = this.upFile.PostedFile.FileName.Substring(this.upFile.PostedFile.FileName.Length-3, 3).ToUpper();
				if(ext!="DBF" && ext!="XLS" && ext!="MDB" && ext!="XML")
				{
					PageCtrl.ShowMessage(this,"请选择正确的ACCESS/EXCEL/DBF/XML文件!");
				}
				else
				{
					//先浏览文件
					sFileName=UploadFile();
					try
					{
						// When DataImp returns false the grid isn't rebound, but the steps below
						// still run.
						if(DataImp())
							BindData();
					}
					catch(Exception err)
					{
						PageCtrl.ShowMessage(this,"导入失败："+err.Message);
						// Returning here leaves dgData, pager and btnzzsb as they were.
						return;
					}
					
					//页面处理
					dgData.Visible=false;
					pager.Visible=false;
					btnzzsb.Enabled=false;
				}
			}
		}

		private void btnClear_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//清除临时表中的数据


			string sql="";
			string result="";
			sql="delete from py_rkjs_dataimp where 1=1";	
			GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,sql);
			PageCtrl.ShowMessage(this,"临时数据清除成功！");


			// Rebinding both grids shows the emptied table. BindData1 may enable btnzzsb, which is
			// disabled again below.
			BindData1();
			BindData();
			dgData.Visible=false;
			btnzzsb.Enabled=false;
		}

		private void btnyzsjwzx_Click(object sender, System.EventArgs e)
		{
			BindData1();
		}

		private void btnzzsb_Click(object sender, System.EventArgs e)
		{
			//转移数据
			string strSql="";

			try
			{
				// SELECT * inserts by position, so py_rkjs and py_rkjs_dataimp need the same
				// columns in the same order.
				strSql+="insert into py_rkjs select * from py_rkjs_dataimp";
				GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(),CommandType.Text,strSql);

				PageCtrl.ShowMessage(this,"转入教师库成功！");
				// btnzzsb is disabled after either outcome, so the transfer can't be repeated
				// until BindData1 runs again.
				btnzzsb.Enabled=false;
			}
			catch
			{
				PageCtrl.ShowMessage(this,"转入出错，请与管理员联系！");
				btnzzsb.Enabled=false;
			}
			
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// Pager indices are 1-based and are stored as they are.
			Session["jsemppage"]=e.NewPageIndex;
			BindData1();
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// DataGrid indices are 0-based, so adding one keeps the session value 1-based.
			Session["jsemppage"]=e.NewPageIndex+1;
			BindData1();
		}

		private void BindData1()
		{
			//读取数据
			SqlParameter[] pm=new SqlParameter[1];
			pm[0]=new SqlParameter("@lx",SqlDbType.VarChar);
			pm[0].Value="6";	//教师

			DataView dv = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.StoredProcedure,"p_dataimpyz_proc",pm).Tables[0].DefaultView;

			// With 25 rows and a page size of 10, the pager shows 3 pages.
			pager.PageSize=10;
			pager.RecordCount=dv.Count;						//记录数
			// With no saved page, the first page is shown.
			if(Session["jsemppage"]==null)
				pager.CurrentPageIndex=1;
			else
				pager.CurrentPageIndex=int.Parse(ts.IsNull(Session["jsemppage"],"1").ToString());
			pager.CustomInfoText="记录总数：<font color='blue'><b>" + pager.RecordCount.ToString() + "</b></font>";
			pager.CustomInfoText +=" 总页数：<font color='blue'><b>" + pager.PageCount.ToString() + "</b></font>";
			pager.CustomInfoText +=" 当前页：<font color='red'><b>" + pager.CurrentPageIndex.ToString() + "</b></font>";
			pager.CustomInfoText +=" 每页：<font color='blue'><b>" + pager.PageSize.ToString() + "</b></font>条记录";
			if(Session["jsemppage"]==null)
				dgData.CurrentPageIndex=0;
			else
				dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["jsemppage"],"1").ToString())-1;
			// A sort expression kept in session. An empty value leaves the view unsorted.
			dv.Sort=ts.IsNull(Session["jsempsort"],"").ToString();
			//bind
			dgData.DataSource=dv;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// If binding throws, for example when the saved page is past the last page after
				// rows were removed, it rebinds on the last page. A saved page of 3 with 12 rows
				// becomes index 1.
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}

			//显示
			dgData.Visible=true;
			pager.Visible=true;

			// The transfer button is enabled only when the procedure returns no rows.
			if(dv.Count>0)
				btnzzsb.Enabled=false;
			else
				btnzzsb.Enabled=true;

		}

		private void Btnycdrjg_Click(object sender, System.EventArgs e)
		{
			// This handler and Btnxsdrjg_Click toggle each other's button and hide or show
			// dgData1.
			Btnxsdrjg.Visible=true;
			Btnycdrjg.Visible=false;

			this.dgData1.Visible=false;
		}

		private void Btnxsdrjg_Click(object sender, System.EventArgs e)
		{
			Btnxsdrjg.Visible=false;
			Btnycdrjg.Visible=true;

			this.dgData1.Visible=true;
		}

		
	}


}
