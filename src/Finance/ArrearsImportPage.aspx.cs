/*
 * Lets a user upload an Access, Excel, DBF or XML file, saves it under a per-year upload folder
 * and converts it to a DataSet. Each row's xh value is then inserted into xj_qfmd_tmp inside one
 * transaction. Any failed row rolls back the whole import and surfaces as an exception that
 * btnInsert_Click shows. On success the grid is rebound from xj_qfmd_tmp and matching xj rows get
 * qfbj set to '1'. UploadFile must run before DataImp, because it sets sUploadPath and sFileName,
 * which DataImp reads.
 */
using System;
using System.Data;
using System.IO;
using System.Timers;
using System.Web;
using System.Web.SessionState;
using System.Data.SqlClient;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Infragistics.WebUI.UltraWebGrid;
using LogicLayer;
using GmisData;

namespace Gmis.Finance
{
	public class ArrearsImportPage : Nsoft.Common.PageBase
	{
        protected System.Web.UI.HtmlControls.HtmlInputFile upFile;
		protected Infragistics.WebUI.UltraWebGrid.UltraWebGrid dgData1;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		/// <summary>
		/// App-relative yearly folder set by UploadFile; DataImp maps it to a physical path.
		/// </summary>
		protected string sUploadPath;
		protected string sFileName;
		protected System.Web.UI.WebControls.LinkButton cmdExit;
		protected System.Web.UI.WebControls.ImageButton btnInsert;
        protected System.Web.UI.WebControls.ImageButton btnClear;

		private void Page_Load(object sender, System.EventArgs e)
		{  
		}
		private bool DataImp()
		{
            string strExcelName=sFileName;
            // The type is taken from the last three characters, uppercased, so "list.xls" gives
            // "XLS", while "list.xlsx" gives "LSX" and matches no branch below.
            string filetype=strExcelName.Substring(strExcelName.Length-3,3).ToUpper();
            string xlspath = Server.MapPath(sUploadPath);
            string ErrMsg="";
            DataSet dt=new DataSet();
            if(filetype=="MDB")
            {   
                // The Access branch passes the combined full file path as its first argument,
                // while the other formats pass the folder and the name separately.
                DbFileMapDataSet dfmds=new DbFileMapDataSet(Path.Combine(xlspath,strExcelName),strExcelName,DbFileMapDataSet.TableType.ACCESS);
                dt=dfmds.Convert();
            }    
            if(filetype=="DBF")
            {
                DbFileMapDataSet dfmds=new DbFileMapDataSet(xlspath,strExcelName,DbFileMapDataSet.TableType.DBF);
                dt=dfmds.Convert();
            }   
            if(filetype=="XLS")
            {
                DbFileMapDataSet dfmds=new DbFileMapDataSet(xlspath,strExcelName,DbFileMapDataSet.TableType.EXCEL);
                dt=dfmds.Convert();
            }

            if(filetype=="XML")
            {
                DbFileMapDataSet dfmds=new DbFileMapDataSet(xlspath,strExcelName,DbFileMapDataSet.TableType.XML);
                dt=dfmds.Convert();
            }

			DataSet dsOld = new DataSet() ;

            // One-based row counter, incremented before each insert so error messages name the row
            // being processed.
            int RevCount=0;
            string lastkey="";
            SqlConnection conn = new SqlConnection(DbConfig.GetSetting());
            conn.Open();
            try
            {

            // All inserts share this transaction so the rows are committed together or not at all.
            SqlTransaction st = conn.BeginTransaction();
            SqlCommand cmdAddNew = new SqlCommand("",conn,st);
            foreach(DataRow row in dt.Tables[0].Rows)
			{   
                RevCount++;
                // Builds "insert into xj_qfmd_tmp select @xh," and then trims the trailing comma,
                // leaving "select @xh".
                string SqlXx="insert into xj_qfmd_tmp select  ";
                SqlXx=SqlXx+"@xh,";
                SqlXx=SqlXx.Substring(0,SqlXx.Length-1);
                
				cmdAddNew.CommandText = SqlXx;
				// The command object is reused for every row, so the previous row's parameter is
				// cleared first.
				cmdAddNew.Parameters.Clear();
				cmdAddNew.Parameters.AddWithValue("@xh",row["xh"].ToString());
				// Errors are caught per row so the loop continues and every failing row is listed
				// in ErrMsg.
				try {cmdAddNew.ExecuteNonQuery();}
				catch(Exception ex)
				{
					ErrMsg += ts.StringToAlert(ex.Message)+" 错误在第"+RevCount.ToString()+"行,关键字："+lastkey+"'<br>";
				}
			}
            // Commits only when no row failed; otherwise it rolls back and throws the collected
            // message to the caller.
            if(ErrMsg.Length==0)
            {
                st.Commit();
                Page.RegisterStartupScript("1", "<script language=javascript>alert('导入成功');</script>");
            }
            else
            {
                st.Rollback();
                throw new Exception(ErrMsg);
            }
            }
            finally
            {
                // Closes the connection even when the rollback path throws.
                conn.Close();
            }
            return true;
		}

		private string UploadFile() 
		{
            // An empty upload saves nothing and returns an empty name.
            if (upFile.PostedFile.ContentLength > 0)
            {
                string fileName=upFile.PostedFile.FileName;
               
                // Splits on both separators because the posted name may include a client path, so
                // "C:\data\a.xls" yields "a.xls".
                string[] split=fileName.Split('\\', '/');
                fileName=Path.GetFileName(split[split.Length-1]);
                
                
                int fileSize = upFile.PostedFile.ContentLength;
                string fileContentType = upFile.PostedFile.ContentType;
                // One folder per current year, created on first use.
                string strUploadPath = "./uploadfiles/" + DateTime.Now.ToString("yyyy") + "/";
                sUploadPath=strUploadPath;
                if(!Directory.Exists(Server.MapPath(strUploadPath)))   
                   Directory.CreateDirectory(Server.MapPath(strUploadPath));
                                 
                strUploadPath = Server.MapPath(strUploadPath);
                upFile.PostedFile.SaveAs(strUploadPath + "/" + fileName);
                
                return fileName;
            }
            else
                return "";
            
		}

		private void BindData()
		{ 
            string sWhere = " select  * from xj_qfmd_tmp where 1=1";
			
            DataSet ds = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sWhere); 
            // A literal one-row header table maps the column xh to its display caption; column
            // names are matched case-insensitively and renamed before binding.
            sWhere="select 'xh' sfield,'学号' [desc]";
            DataSet dsHead = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sWhere); 
            foreach(DataColumn dc in ds.Tables[0].Columns)
            {
                foreach(DataRow dr in dsHead.Tables[0].Rows)
                {
                    if(dc.ColumnName.ToLower()==dr["sfield"].ToString().ToLower())
                        dc.ColumnName=dr["desc"].ToString();
                }
            }
			dgData1.DataSource=ds.Tables[0].DefaultView;
			dgData1.DataBind(); 
        }

		/// <summary>
		/// Sets the new page index before rebinding so the grid shows the requested page.
		/// </summary>
		private void dgData1_PageIndexChanged(object sender, Infragistics.WebUI.UltraWebGrid.PageEventArgs e) 
		{
			//显式改变索引
			dgData1.DisplayLayout.Pager.CurrentPageIndex = e.NewPageIndex;
			//重新绑定数据到Grid
			BindData();
		}

		private void cmdExit_Click(object sender, System.EventArgs e)
		{
            Response.Redirect("../index.aspx");
		}

        private void btnInsert_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            if (upFile.PostedFile.ContentLength<=0)
                PageCtrl.ShowMessage(this,"请选择上传的数据文件!");
            else
            {
                // Same three-character extension check as in DataImp, used to reject other file
                // types before anything is saved.
                string filetype=upFile.PostedFile.FileName.Substring(upFile.PostedFile.FileName.Length-3,3).ToUpper();
                if(filetype!="DBF" & filetype!="XLS" & filetype!="MDB" & filetype!="XML")
                    PageCtrl.ShowMessage(this,"请选择正确的ACCESS/EXCEL/DBF/XML文件!");
                else
                {
                    sFileName=UploadFile();    
                    try
                    {
                        if(DataImp())
                            BindData();
                    }
                    catch(Exception err)
                    {
                        PageCtrl.ShowMessage(this,"导入失败："+err.Message);
                        return;
                    }
                    // Reached only when import and binding succeeded, since the catch returns
                    // early. It flags every xj row whose xh is present in xj_qfmd_tmp, including
                    // rows left from earlier imports that were not cleared.
                    SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,"update xj set qfbj='1' from xj_qfmd_tmp where xj.xh=xj_qfmd_tmp.xh"); 
                }
            }        
        }

        private void btnClear_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            string sWhere="";
            sWhere="delete from xj_qfmd_tmp";
            // Empties the staging table, so the rebind shows an empty grid.
            SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sWhere);
            BindData();
        }
        #region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs before base.OnInit so the click and load handlers are
			// attached before those events fire.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
            this.btnInsert.Click+=new ImageClickEventHandler(btnInsert_Click);
            this.btnClear.Click+=new ImageClickEventHandler(btnClear_Click);
            this.cmdExit.Click+=new EventHandler(cmdExit_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

        /// <summary>
        /// Rebinds the grid from the staging table.
        /// </summary>
        private void drplb_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            BindData();
        }
    }
}
