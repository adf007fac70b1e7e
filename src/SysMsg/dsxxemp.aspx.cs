/*
 * Uploads an Access, FoxPro, Excel or XML file and loads its first table into the database table
 * named by the mapping rows stored in dataimpetable for this page's action key. It then shows the
 * staging table xk_dsxx_dataimp in dgData1 and runs the validation procedure p_dataimpyz_proc,
 * whose results appear in the paged grid dgData. Finally it copies the staging rows into xk_dsxx.
 * The transfer button is enabled only after a validation run returns no rows, and it is disabled
 * again after each import, clear or transfer. Both pagers share the Session value "dsxxemppage",
 * which always holds a 1-based page number.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using GmisData;
using LogicLayer;
using Nsoft.Common;

namespace Gmis.SysMsg
{
	/// <summary>
	/// dsxxemp 的摘要说明。
	/// </summary>
	public class dsxxemp : Nsoft.Common.PageBase
	{

		protected System.Web.UI.HtmlControls.HtmlInputFile upFile;
		protected Infragistics.WebUI.UltraWebGrid.UltraWebGrid dgData1;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		/// <summary>
		/// Set by UploadFile to the relative dated upload folder and read by DataImp in the same
		/// request, so UploadFile must run first.
		/// </summary>
		protected string sUploadPath;
		protected string sFileName;
		protected System.Web.UI.WebControls.LinkButton cmdExit;
		protected System.Web.UI.WebControls.ImageButton btnInsert;
		protected System.Web.UI.WebControls.ImageButton btnClear;
		protected System.Web.UI.WebControls.Button btnyzsjwzx;
		protected System.Web.UI.WebControls.Button btnzzsb;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected Wuqi.Webdiyer.AspNetPager pager;
		/// <summary>
		/// Key that selects the field-mapping rows in dataimpetable, used by both DataImp and
		/// BindData.
		/// </summary>
		private string action="impdsxx_tmp";
		protected System.Web.UI.WebControls.Button Btnycdrjg;
		protected System.Web.UI.WebControls.Button Btnxsdrjg;
	
		/// <summary>
		/// The staging grid is bound only on the first request; after that, the button and pager
		/// handlers rebind it.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置初始化页的用户代码
			if(!this.IsPostBack)
			{
			BindData();
			}
		}

		private void BindDrop()
		{
		}


		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit so that the Load handler and the control
		/// handlers are attached before those events fire.
		/// </summary>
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

		#region 数据导入部分
		/// <summary>
		/// 数据导入
		/// </summary>
		/// <returns></returns>
		private bool DataImp()
		{
			// The type is the last three characters upper-cased, so "teachers.xls" gives "XLS";
			// btnInsert has already checked the extension against the same four values.
			string strFileType =sFileName;
			strFileType= strFileType.Substring(strFileType.Length-3,3).ToUpper();
            string strPath = Server.MapPath(sUploadPath);
            string errmsg = "";

            System.Data.DataSet ds = new DataSet();

            if (strFileType=="MDB")
            {

                // Access gets the full combined file path, while the other three types get the
                // folder and the file name separately.
                DbFileMapDataSet dbfm = new DbFileMapDataSet(System.IO.Path.Combine(strPath, sFileName), sFileName, DbFileMapDataSet.TableType.Access);
                ds = dbfm.Convert();

            }

            if (strFileType == "DBF")
            {
                DbFileMapDataSet dbfm = new DbFileMapDataSet(strPath, sFileName, DbFileMapDataSet.TableType.Foxpro);
                ds = dbfm.Convert();
            }

            if (strFileType == "XLS")
            {
                DbFileMapDataSet dbfm = new DbFileMapDataSet(strPath, sFileName, DbFileMapDataSet.TableType.Excel);
                ds = dbfm.Convert();
            }

            if (strFileType == "XML")
            {
                DbFileMapDataSet dbfm = new DbFileMapDataSet(strPath, sFileName, DbFileMapDataSet.TableType.GDU04Xml);
                ds = dbfm.Convert();
            }


            // Each mapping row pairs a target field tfield with a source field sfield, its source
            // kind stablename, a type tfieldtype and a format sformat; the first row's ttablename
            // names the target table. With no rows, the method returns false and writes nothing.
            System.Data.DataSet ds1 = GmisData.SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,
                "select * from dataimpetable where actionid='" + this.action + "'");
            string strActionId = "";
            DataSet dstmp = new DataSet();

            if (ds1.Tables[0].Rows.Count > 0)
            {

                strActionId = ds1.Tables[0].Rows[0]["ttablename"].ToString();

                int inti = 0;
                string strKey = "";
                string strField = "";
                string strValue = "";

                string strSql = "insert into " + strActionId + "( ";
                string strInsert = " select ";
                // One connection and transaction cover both the delete and every insert, so a
                // rolled-back import leaves the target table as it was.
                SqlConnection objConn = new SqlConnection(GmisData.DbConfig.GetSetting());
                objConn.Open();
                SqlTransaction transaction = objConn.BeginTransaction();
                SqlCommand objCmd = new SqlCommand("", objConn, transaction);


                try
                {
                    // The target table is emptied first, so a committed import replaces its whole
                    // contents.
                    objCmd.CommandText = "delete from " + strActionId;
                    objCmd.ExecuteNonQuery();
                }
                catch
                {
                    PageCtrl.ShowMessage(this, "清除数据出错！");
                }

                try
                {
                // Only the first table of the converted file is read; inti numbers the rows from 1
                // and strKey holds the first column, both for error messages.
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    inti++;
                    strField = "";
                    strValue = "";
                    objCmd.Parameters.Clear();


                    strKey = dr[0].ToString();
                    // The column list and the value list are rebuilt for each data row from the
                    // mapping rows in the same order, so the nth column matches the nth value.
                    foreach (DataRow dro in ds1.Tables[0].Rows)
                    {
                        strField += dro["tfield"].ToString() + ",";
                        // Mappings with this source kind take their value from the file column
                        // named by sfield, bound as a parameter named from the current count: @p0,
                        // @p1 and so on.
                        if (dro["stablename"].ToString() == "导入时选择")
                        {
                            string strParam = "@p" + objCmd.Parameters.Count.ToString();

                            switch (dro["tfieldtype"].ToString().ToLower())
                            {
                                case "字符型":

                                    // A non-empty sformat is an SQL expression in which the
                                    // lower-cased source field name is replaced by the parameter;
                                    // for example, "upper(xm)" with sfield "xm" becomes
                                    // "(upper(@p0))".
                                    if (dro["sformat"].ToString() == "")
                                        strValue += strParam + ",";
                                    else
                                        strValue += "(" + dro["sformat"].ToString().ToLower().Replace(dro["sfield"].ToString().ToLower(), strParam) + "),";
                                    objCmd.Parameters.AddWithValue(strParam, dr[dro["sfield"].ToString()].ToString());
                                    break;
                                case "日期型":
                                    // sformat serves as the CONVERT style, so a value of 120 gives
                                    // "convert(datetime,@p1,120)"; every value is passed as a
                                    // string and converted by SQL Server.
                                    strValue += " convert(datetime," + strParam + "," + dro["sformat"].ToString() + "),";
                                    objCmd.Parameters.AddWithValue(strParam, dr[dro["sfield"].ToString()].ToString());
                                    break;
                                case "数值型":
                                    strValue += strParam + ",";
                                    objCmd.Parameters.AddWithValue(strParam, dr[dro["sfield"].ToString()].ToString());
                                    break;

                            }


                        }
                        else
                        {

                            // Any other mapping inserts the sfield text itself as a quoted
                            // constant, which is the same for every row.
                            string strtmp = dro["sfield"].ToString().ToLower();
                            strValue += "'" + dro["sfield"].ToString() + "',";
                        }

                    }
                    // After the trailing commas are cut, the statement reads like "insert into T(
                    // a,b) select @p0,'x'", a SELECT without FROM that inserts one row.
                    strField = strField.Substring(0, strField.Length - 1);
                    strValue = strValue.Substring(0, strValue.Length - 1);

                    strField = strSql + strField + ")" + strInsert + strValue;


                    objCmd.CommandText = strField;
                    try
                    {
                        // A failing row does not stop the loop; its message, row number and key
                        // are collected so that all bad rows are reported together.
                        objCmd.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        errmsg += ts.StringToAlert(ex.Message) + " 错误在第" + inti.ToString() + "行,关键字：" + strKey + "'<br>";
                    }


                }
                }
                catch
                {
                    // Any other exception, for example a mapped column missing from the file,
                    // rolls back, closes the connection and rethrows to btnInsert, which shows it.
                    transaction.Rollback();
                    objConn.Close();
                    throw;
                }
                // The import is committed only if no row failed; otherwise the whole import is
                // rolled back and the collected messages are thrown for btnInsert to display.
                if (errmsg.Length == 0)
                {
                    transaction.Commit();
                    this.RegisterStartupScript("1", "<script language=javascript>alert('导入成功');</script>");
                }
                else
                {
                    transaction.Rollback();
                    throw new Exception(errmsg);
                }

                objConn.Close();
                return true;
            }
            else return false;
		}


		#endregion

		#region 上载文件
		/// <summary>
		/// 上载文件
		/// </summary>
		/// <returns></returns>
		private string UploadFile()
		{
			// 上传文件处理
			if(this.upFile.PostedFile.ContentLength>0)
			{
                // Some browsers send the full client path, so splitting on both separators keeps
                // only the last segment; "C:\data\a.xls" gives "a.xls".
                string strFile = this.upFile.PostedFile.FileName;							// 文件名
				string[] strFilePath=strFile.Split('\\', '/');
				strFile=strFilePath[strFilePath.Length-1];
				int iFileSize=this.upFile.PostedFile.ContentLength;						// 文件尺寸
				string strFileType=this.upFile.PostedFile.ContentType;	
				// Files go into one folder per day, named "js" followed by the current date as
				// yyyyMMdd, which is created if it is missing.
				string strUploadPath="./uploadfiles/js"+DateTime.Now.ToString("yyyyMMdd")+"/";
				sUploadPath=strUploadPath;
				if(!System.IO.Directory.Exists(Server.MapPath(strUploadPath)))
					System.IO.Directory.CreateDirectory(Server.MapPath(strUploadPath));
				strUploadPath=Server.MapPath(strUploadPath);

				this.upFile.PostedFile.SaveAs( strUploadPath +"/"  + strFile );
				return strFile;
			}
			else
			{
				// An empty name means no file was posted.
				return "";
			}
		}

		#endregion

		#region 绑定数据
		/// <summary>
		/// 绑定数据
		/// </summary>
		private void BindData()
		{


			// Reads the staging table ordered by dsbh.
			string strSql=" select * from xk_dsxx_dataimp where 1=1 order by dsbh ";


            System.Data.DataSet dsData = GmisData.SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strSql);

			System.Data.DataSet ds1=GmisData.SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,
                             "select * from dataimpetable where actionid='"+action+"'");

			// Any column whose name matches a mapping's tfield, ignoring case, is renamed to that
			// mapping's desc so the grid headers show the descriptions; other columns keep their
			// names.
			foreach(DataColumn dc in dsData.Tables[0].Columns)//带中文显示
			{
				foreach(DataRow dr in ds1.Tables[0].Rows)
				{   
					if(dc.ColumnName.ToLower()==dr["tfield"].ToString().ToLower())  dc.ColumnName= dr["desc"].ToString();
				}
			}

			dgData1.DataSource=dsData.Tables[0].DefaultView ;
			dgData1.DataBind();				
		}

        /// <summary>
        /// 页面转换
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void dgData1_PageIndexChanged(object sender,Infragistics.WebUI.UltraWebGrid.PageEventArgs e)
		{
			this.dgData1.DisplayLayout.Pager.CurrentPageIndex = e.NewPageIndex;
			BindData();
		}

		#endregion

        #region 按钮动作

        private void cmdExit_Click(object sender, System.EventArgs e)
        {
            Response.Redirect("../index.aspx");
        }

        //导入
        private void btnInsert_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // An empty upload stops here with a message, before any file is saved or any table is
            // touched.
            if (this.upFile.PostedFile.ContentLength <= 0)
            {
                PageCtrl.ShowMessage(this, "请选择上传的数据文件!");
            }
            else
            {
                string strPostedName = this.upFile.PostedFile.FileName;
                int iDot = strPostedName.LastIndexOf('.');
                // The extension is taken after the last dot; a name without a dot gives "" and is
                // rejected.
                string FileExt = iDot >= 0 ? strPostedName.Substring(iDot + 1).ToUpper() : "";
                if ((FileExt != "DBF") & (FileExt != "XLS") & (FileExt != "MDB") & (FileExt != "XML"))
                {
                    PageCtrl.ShowMessage(this, "请选择正确的ACCESS/EXCEL/DBF/XML文件!");
                }
                else
                {
                    // UploadFile sets sFileName and sUploadPath, and DataImp depends on both.
                    sFileName = UploadFile();
                    try
                    {
                        if (DataImp())
                             BindData();
                    }
                    catch (Exception err)
                    {
                        PageCtrl.ShowMessage(this, "导入失败：" + err.Message);
                        return;
                    }

                    // After an import, the old validation results are hidden and the transfer is
                    // disabled, so validation must be run again. A failed import returns earlier
                    // and leaves them unchanged.
                    this.dgData.Visible = false;
                    this.pager.Visible = false;
                    this.btnzzsb.Enabled = false;


                }

            }
        }
        //清除
        private void btnClear_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            string strSelect = "";
            string strSql = "";
            // The staging delete runs through ExecuteDataset, and its result set is not used.
            strSql = "delete from xk_dsxx_dataimp where 1=1";
            System.Data.DataSet dsData = GmisData.SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strSql);

            PageCtrl.ShowMessage(this, "临时数据清除成功！");

            // Both grids are refreshed, and then the validation grid is hidden and the transfer
            // disabled whatever the validation returned.
            BindData1();
            BindData();
            this.dgData.Visible = false;

            this.btnzzsb.Enabled = false;


        }
        //验证数据完整性
        private void btnyzsjwzx_Click(object sender, System.EventArgs e)
        {
            BindData1();
        }
        //转入导师库
        private void btnzzsb_Click(object sender, System.EventArgs e)
        {
            string strSql = "";
            try
            {
                // Copies every staging row with select *, so the two tables' columns must match in
                // order and type.
                strSql += "insert into xk_dsxx select * from xk_dsxx_dataimp";

                GmisData.SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, strSql);
                PageCtrl.ShowMessage(this, "转入导师库成功！");
                btnzzsb.Enabled = false;
            }
            catch
            {
                PageCtrl.ShowMessage(this, "转入出错，请与管理员联系！");
                // The button is disabled on failure as well, so another validation is needed
                // before retrying.
                btnzzsb.Enabled = false;

            }
        }


        private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
        {
            // The pager's page index is already 1-based and is stored as is.
            this.Session["dsxxemppage"] = e.NewPageIndex;


            BindData1();
        }

        private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            // The DataGrid index is 0-based, so 1 is added to keep the shared Session value
            // 1-based.
            this.Session["dsxxemppage"] = e.NewPageIndex + 1;


            BindData1();
        }



        private void BindData1()
        {



            // The procedure is called with @lx set to "7", and its first result set is shown as
            // the validation results.
            SqlParameter[] param ={ new SqlParameter("@lx", SqlDbType.VarChar)};
            param[0].Value = "7";

            System.Data.DataSet dsXsxx = GmisData.SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.StoredProcedure,
                                                                                    "p_dataimpyz_proc", param);
            DataView dvData = dsXsxx.Tables[0].DefaultView;

            //绑定DataGrid	


            this.pager.PageSize = 10;
            this.pager.RecordCount = dvData.Count;

            // With no stored page, the default "1" gives pager page 1 and DataGrid index 0 below.
            pager.CurrentPageIndex = int.Parse(ts.IsNull(Session["dsxxemppage"], "1").ToString());


            this.pager.CustomInfoText = "记录总数：<font color='blue'><b>" + this.pager.RecordCount.ToString() + "</b></font>";
            this.pager.CustomInfoText += " 总页数：<font color='blue'><b>" + this.pager.PageCount.ToString() + "</b></font>";
            this.pager.CustomInfoText += " 当前页：<font color='red'><b>" + this.pager.CurrentPageIndex.ToString() + "</b></font>";
            this.pager.CustomInfoText += " 每页：<font color='blue'><b>" + this.pager.PageSize.ToString() + "</b></font>条记录";


            this.dgData.CurrentPageIndex = int.Parse(ts.IsNull(Session["dsxxemppage"], "1").ToString()) - 1;
            // The sort expression comes from Session "dsxxempsort"; an empty value leaves the rows
            // in procedure order.
            dvData.Sort = ts.IsNull(Session["dsxxempsort"], "").ToString();
            this.dgData.DataSource = dvData;
            try
            {
                // If the stored page is now past the end, for example after fewer rows come back,
                // DataBind throws and the grid falls back to its last page.
                this.dgData.DataBind();
            }
            catch
            {
                dgData.CurrentPageIndex = dgData.PageCount - 1;
                dgData.DataBind();
            }
            this.dgData.Visible = true;
            this.pager.Visible = true;

            // Returned rows count as problems, so the transfer is enabled only when the procedure
            // returns none.
            if (dvData.Count > 0)
            {
                this.btnzzsb.Enabled = false;

            }
            else
                this.btnzzsb.Enabled = true;




        }
        #endregion

        /// <summary>
        /// Hides the import result grid and swaps in the button that shows it again.
        /// </summary>
        private void Btnycdrjg_Click(object sender, System.EventArgs e)
        {
            this.Btnxsdrjg.Visible = true;
            this.Btnycdrjg.Visible = false;
            this.dgData1.Visible = false;
        }

        /// <summary>
        /// Shows the import result grid again and restores the hide button.
        /// </summary>
        private void Btnxsdrjg_Click(object sender, System.EventArgs e)
        {
            this.Btnxsdrjg.Visible = false;
            this.Btnycdrjg.Visible = true;
            this.dgData1.Visible = true;
        }



	}
}
