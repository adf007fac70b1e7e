/*
 * Loads an uploaded Access, dBase, Excel or XML file into a table named by mapping rows, lets the
 * user check the loaded rows, and copies py_kc_dataimp into py_kc. btnInsert_Click saves the
 * upload through UploadFile, which sets sUploadPath and sFileName for DataImp in the same request.
 * DataImp reads the file into a DataSet, reads the mapping rows for the action key, and in one
 * transaction clears the target table and inserts every source row. BindData lists py_kc_dataimp
 * under the mapping captions. BindData1 pages the rows returned by p_dataimpyz_proc, keeping a
 * 1-based page number in Session["kckemppage"]. The transfer button is enabled only when that
 * result is empty.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using GmisData;
using System.IO;
using System.Data.SqlClient;

namespace Gmis.SysMsg
{
	/// <summary>
	/// 课程库导入 的摘要说明。
	/// </summary>
	public class kckemp : PageBase

	{
		protected System.Web.UI.HtmlControls.HtmlInputFile upFile;
		protected Infragistics.WebUI.UltraWebGrid.UltraWebGrid dgData1;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		/// <summary>
		/// Set by UploadFile and btnInsert_Click and read by DataImp within one request; a new page
		/// instance serves each postback, so they start empty.
		/// </summary>
		protected string sUploadPath,sFileName; 
        protected LinkButton cmdExit;
		protected ImageButton btnInsert;
		protected ImageButton btnClear;
		protected Button BtnVerifyData;
		protected Button BtnTransferToCourse;
		protected DataGrid dgData;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.Button BtnHideImportGrid;
		protected System.Web.UI.WebControls.Button BtnShowImportGrid;
		/// <summary>
		/// Key that selects this page's mapping rows in dataimpetable, used by DataImp and
		/// BindData.
		/// </summary>
		private string action="impkck_tmp";//当前项目标识
        #region Web 窗体设计器生成的代码
		/// <summary>
		/// Only the first GET binds here; each postback handler rebinds what it changes.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{

			// 在此处放置用户代码以初始化页面
			
				if(!Page.IsPostBack)

					BindData();

		}

		private void BindDrop()
		{
		}


		override protected void OnInit(EventArgs e)
		{ 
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
			this.BtnVerifyData.Click += new System.EventHandler(this.BtnVerifyData_Click);
			this.BtnTransferToCourse.Click += new System.EventHandler(this.BtnTransferToCourse_Click);
			this.btnClear.Click += new System.Web.UI.ImageClickEventHandler(this.btnClear_Click);
			this.BtnHideImportGrid.Click += new System.EventHandler(this.BtnHideImportGrid_Click);
			this.BtnShowImportGrid.Click += new System.EventHandler(this.BtnShowImportGrid_Click);
			this.cmdExit.Click += new System.EventHandler(this.cmdExit_Click);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Load += new System.EventHandler(this.Page_Load); 


		}
		#endregion
		private bool DataImp()
		{
			string fileName=sFileName;
			// The extension is the last three characters, upper-cased: "course.xls" gives "XLS".
			string fileExt=fileName.Substring(fileName.Length-3,3).ToUpper();
			string sUploadPath=Server.MapPath(this.sUploadPath);
			// Stays an empty DataSet if no branch below matches; btnInsert_Click lets only these
			// four extensions through.
			DataSet ds=new DataSet();

			if(fileExt=="MDB")
			{
				// Access is given the full file path, while the other types get the folder and the
				// file name separately.
				LogicLayer.DbFileMapDataSet ss=new LogicLayer.DbFileMapDataSet(Path.Combine(sUploadPath,fileName),fileName,LogicLayer.DbFileMapDataSet.TableType.Access);
				ds=ss.Convert();
			}

			if(fileExt=="DBF")
			{				
				LogicLayer.DbFileMapDataSet ss=new LogicLayer.DbFileMapDataSet(sUploadPath,fileName,LogicLayer.DbFileMapDataSet.TableType.dBase);
				ds=ss.Convert();
			}

			if(fileExt=="XLS")
			{
				LogicLayer.DbFileMapDataSet ss=new LogicLayer.DbFileMapDataSet(sUploadPath,fileName,LogicLayer.DbFileMapDataSet.TableType.Excel);
				ds=ss.Convert();
			}
			if(fileExt=="XML")
			{
				LogicLayer.DbFileMapDataSet ss=new LogicLayer.DbFileMapDataSet(sUploadPath,fileName,LogicLayer.DbFileMapDataSet.TableType.XML);
				ds=ss.Convert();
			}


			// Each mapping row describes one target column: tfield is the column, sfield a source
			// column or constant, stablename the source kind, tfieldtype the type label and
			// sformat an optional format.
			DataSet dsTemp=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from dataimpetable where actionid='"+action+"'");
            
			string tablename="";
			// With no mapping rows nothing is deleted or inserted, and the false result keeps
			// btnInsert_Click from rebinding.
			if(dsTemp.Tables[0].Rows.Count<=0)
			{
				return false;
			}
			else
				tablename=dsTemp.Tables[0].Rows[0]["ttablename"].ToString();
			
			int rowindex=0;
			string errText="",sgjz="",sValues="";
            
			string sStrInsert="insert into "+tablename+"( ";
			string sStrSelect=" select ";

			SqlConnection myconn=new SqlConnection(DbConfig.GetSetting());
			myconn.Open();
   			// The delete and all inserts share this transaction, so the target keeps its old rows
   			// unless the whole import commits.
   			SqlTransaction myTrans =myconn.BeginTransaction();
			SqlCommand mycommand=new SqlCommand("",myconn,myTrans);
            try
            {
                // If the delete fails, only a message is shown and the row inserts still run.
                mycommand.CommandText = "delete from " + tablename;
                mycommand.ExecuteNonQuery();
            }
            catch
            {
                PageCtrl.ShowMessage(this,"清除数据出错！");
            }
			  
			try
			{
			foreach(DataRow row in  ds.Tables[0].Rows)
			{
				rowindex++; 
				sStrInsert="insert into "+tablename+"( ";
				sStrSelect=" select ";
				sValues="";
				sgjz="";
				// The first source column serves as the row key in error messages.
				sgjz=row[0].ToString();
				// Parameter names restart at @p0 for each row because AddParameter numbers them
				// from the current count.
				mycommand.Parameters.Clear();
				
		
				foreach(DataRow tempRow in dsTemp.Tables[0].Rows)
				{
					sStrInsert+=tempRow["tfield"].ToString()+",";
					// Rows marked with this literal take a per-row value from the source column;
					// any other row inserts sfield itself as a quoted constant.
					if(tempRow["stablename"].ToString()=="导入时选择")
					{
						switch (tempRow["tfieldtype"].ToString().ToLower())
						{
							case "字符型":
								string textParam = AddParameter(mycommand, row[tempRow["sfield"].ToString()].ToString());
								// A format is lower-cased and each occurrence of the source field
								// name is replaced by the parameter: sformat "ltrim(name)" with
								// sfield "name" becomes "(ltrim(@p0))".
								if (tempRow["sformat"].ToString() == "")
									sValues += textParam + ",";
								else
									sValues += "(" + tempRow["sformat"].ToString().ToLower().Replace(tempRow["sfield"].ToString().ToLower(), textParam) + "),";
									break;
							case "日期型":
								// sformat supplies the style argument of SQL Server's convert, and
								// the raw text goes in as a parameter.
								sValues+=" convert(datetime,"+AddParameter(mycommand,row[tempRow["sfield"].ToString()].ToString())+","+tempRow["sformat"].ToString()+"),";
								break;
							case "数值型":
								string numText=row[tempRow["sfield"].ToString()].ToString();
								decimal numValue;
								// Numbers are parsed with invariant culture, so "3.5" is sent as
								// decimal 3.5; unparsable text is sent as a string for the server
								// to convert.
								if(decimal.TryParse(numText,System.Globalization.NumberStyles.Float,System.Globalization.CultureInfo.InvariantCulture,out numValue))
									sValues+=AddParameter(mycommand,numValue)+",";
								else
									sValues+=AddParameter(mycommand,numText)+",";
								break;
						}
					}
					else            
					{
						sValues +="'" + tempRow["sfield"].ToString() + "',";
					}
				}
				// Trailing commas are trimmed, so two mappings give "insert into T( a,b) select
				// @p0,'x'".
				sStrInsert = sStrInsert.Substring(0, sStrInsert.Length - 1);
		
				sValues=sValues.Substring(0,sValues.Length-1);
				sStrInsert+=")";
				sStrSelect+=sValues;
				sStrInsert=sStrInsert+sStrSelect;
				mycommand.CommandText=sStrInsert;
				// A failing row is recorded with its 1-based number and key, and the loop
				// continues so every bad row is reported at once.
				try
				{
					mycommand.ExecuteNonQuery();
				}
				catch(Exception e)
				{
					errText+=PageBase.ts.StringToAlert(e.Message)+" 错误在第"+rowindex+"行,关键字："+sgjz+"'<br>";
				}
			}
			}
			catch
			{
				// Errors outside the per-row catch, such as a DataSet with no table, roll back and
				// reach btnInsert_Click.
				myTrans.Rollback();
				myconn.Close();
				throw;
			}
			
			// The import commits only when every row succeeded; otherwise the collected messages
			// are thrown after rollback.
			if (errText.Length == 0)
			{
				myTrans.Commit();
                this.Page.RegisterStartupScript("1", "<script language=javascript>alert('导入成功');</script>");

            }
			else
			{
				myTrans.Rollback();
				myconn.Close();
				throw new Exception(errText);
			}
			myconn.Close();

		
			return true;
            
		}

		private string AddParameter(SqlCommand command,object value)
		{
			string paramName="@p"+command.Parameters.Count.ToString();
			command.Parameters.AddWithValue(paramName,value);
			return paramName;
		}

		/// <summary>
		/// Saves into a folder named js plus today's yyyyMMdd under uploadfiles, keeping only the
		/// last segment of the client path split on either slash; returns "" for an empty upload.
		/// </summary>
		private string UploadFile()
		{
			if (upFile.PostedFile.ContentLength > 0)
			{
				string fn = upFile.PostedFile.FileName;
				string[] fnParts = fn.Split('\\', '/');
				string filn = fnParts[fnParts.Length-1];
				string filePath = "./uploadfiles/js" + DateTime.Now.ToString("yyyyMMdd") + "/";
				this.sUploadPath = filePath;
				if (Directory.Exists(Server.MapPath(filePath))==false)
				{
					Directory.CreateDirectory(Server.MapPath(filePath));
				}
				filePath = Server.MapPath(filePath);
				upFile.PostedFile.SaveAs(filePath + "/" + filn);

				return (filn);
			}
			return "";
		}

		/// <summary>
		/// A column whose name matches a mapping tfield, ignoring case, is renamed to that row's
		/// desc caption.
		/// </summary>
		private void BindData()
		{
      
            string sqlstr = @" select * from py_kc_dataimp where 1=1 order by kcbh ";
          

            DataSet ds = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sqlstr);
			DataSet tbinfo=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from dataimpetable where actionid='"+action+"'");
			foreach(DataColumn dc in ds.Tables[0].Columns)
				foreach(DataRow dr in tbinfo.Tables[0].Rows)
					if(dc.ColumnName.ToLower()==dr["tfield"].ToString().ToLower())
						dc.ColumnName=dr["desc"].ToString();
           
              dgData1.DataSource = ds.Tables[0].DefaultView;

		      dgData1.DataBind();
		
          
			
		}
		private void dgData1_PageIndexChanged(object sender, Infragistics.WebUI.UltraWebGrid.PageEventArgs e)
		{
			// The new page index is set before rebinding so the grid shows that page.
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

			// The same three-character check DataImp uses rejects unsupported files before
			// anything is saved.
			string exct=upFile.PostedFile.FileName.Substring(upFile.PostedFile.FileName.Length-3,3).ToUpper();
			if(exct!="DBF"&&exct!="XLS"&&exct!="MDB"&&exct!="XML")
			{
				PageCtrl.ShowMessage(this,"请选择正确的ACCESS/EXCEL/DBF/XML文件!");
				return;
			}
			sFileName=UploadFile();
			try
			{
				if(this.DataImp())
					this.BindData();
			}
			catch(Exception err)
			{
				PageCtrl.ShowMessage(this,"导入失败："+err.Message);
				return;
			}
			// After an import the verification grid is hidden and transfer disabled until
			// verification runs again.
			this.dgData.Visible=false;
            this.pager.Visible = false;
            this.BtnTransferToCourse.Enabled = false;
		}

		private void btnClear_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
            string sqlstr = "";
            // Clears the staging rows, then reruns verification and rebinds so both grids show the
            // emptied state.
            sqlstr ="delete from py_kc_dataimp where 1=1";
			
			SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sqlstr);
			PageCtrl.ShowMessage(this,"临时数据清除成功！");
			BindData1();
			this.BindData();
			this.dgData.Visible=false;
            this.BtnTransferToCourse.Enabled = false;

		}

		private void BtnVerifyData_Click(object sender, System.EventArgs e)
		{
		
			BindData1();


		}

		private void BtnTransferToCourse_Click(object sender, System.EventArgs e)
		{
          
			string strSql="";

			try
			{
				// Inserting with select * needs py_kc and py_kc_dataimp to have the same column
				// count and order.
				strSql+="insert into py_kc select * from py_kc_dataimp";

				SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,strSql);
				PageCtrl.ShowMessage(this,"转入课程库成功！");
                this.BtnTransferToCourse.Enabled = false;
				
			}
			catch
			{
				
				PageCtrl.ShowMessage(this,"转入出错，请与管理员联系！");
                this.BtnTransferToCourse.Enabled = false;
			}

		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// The pager reports 1-based pages, stored as is.
			this.Session["kckemppage"]= e.NewPageIndex;
			BindData1();
		}

		private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			// DataGrid pages are 0-based, so one is added to keep the Session value 1-based.
			this.Session["kckemppage"]= e.NewPageIndex+1;
			BindData1();
		
		}
		private void BindData1()
		{         

            SqlParameter[] myParms={new SqlParameter("@lx",SqlDbType.VarChar)};
			// The procedure receives @lx as "9".
			myParms[0].Value="9"; 
		

			DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.StoredProcedure,"p_dataimpyz_proc",myParms).Tables[0].DefaultView;
			
			
			pager.PageSize=10;
			pager.RecordCount=dv.Count;

			// Session page defaults to 1 when unset.
			pager.CurrentPageIndex=Int32.Parse(PageBase.ts.IsNull(this.Session["kckemppage"],"1").ToString());
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>"; 
			pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>"; 
			pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录"; 

			// Converts the stored 1-based page to DataGrid's 0-based index: page 3 becomes 2.
			this.dgData.CurrentPageIndex=Int32.Parse(PageBase.ts.IsNull(this.Session["kckemppage"],"1").ToString())-1;
			// An unset sort key gives an empty Sort, leaving the procedure's order.
			dv.Sort=PageBase.ts.IsNull(this.Session["kckempsort"],"").ToString();
			dgData.DataSource=dv;

			try
			{
				dgData.DataBind();		
			}
				//如果用户在其他地方删除最后一页的最后一项记录，则当前页索引为空记录，
				//但记录总数不为0，则手工设置当前页为最后一页
			catch
			{
				// When the stored page is past the end, binding fails and the last page is shown
				// instead.
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
                
			}
			this.dgData.Visible=true;
			this.pager.Visible=true;
            // Any returned verification row blocks the transfer; an empty result enables it.
            if (dv.Count > 0)
            {
                this.BtnTransferToCourse.Enabled = false;
            }
            else 
                this.BtnTransferToCourse.Enabled = true;
                
		}

		private void BtnHideImportGrid_Click(object sender, System.EventArgs e)
		{
			// These two handlers swap the show and hide buttons and switch the import grid's
			// visibility.
			this.BtnShowImportGrid.Visible=true;
			this.BtnHideImportGrid.Visible=false;
			this.dgData1.Visible=false;
		}

		private void BtnShowImportGrid_Click(object sender, System.EventArgs e)
		{
			this.BtnShowImportGrid.Visible=false;
			this.BtnHideImportGrid.Visible=true;
			this.dgData1.Visible=true;
		}

	}
}
