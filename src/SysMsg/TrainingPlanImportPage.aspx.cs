/*
 * Lets a user upload an Access, DBF, Excel or XML file, load its rows into a table through column
 * mappings read from dataimpetable, and then move the checked data into py_pyfa. btnInsert_Click
 * validates the extension and calls UploadFile, which saves the file and sets sUploadPath and
 * sFileName. It then calls DataImp, which reads those two fields, so the upload must come first in
 * the same request. DataImp converts the file with DbFileMapDataSet and builds one INSERT ...
 * SELECT per source row inside a single transaction. BindData1 shows the output of
 * p_dataimpyz_proc and enables TransferButton only when that procedure returns no rows.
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
using GmisData;
using Wuqi.Webdiyer;

namespace Gmis.SysMsg
{
    public class TrainingPlanImportPage : PageBase
    {
        protected HtmlInputFile upFile;
        /// <summary>
        /// Action id that selects the mapping rows in dataimpetable; DataImp and BindData both
        /// filter on it, so they read the same mapping.
        /// </summary>
        private string action = "imppyfa_tmp";
        protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
        /// <summary>
        /// Upload folder, relative to the site; UploadFile sets it and DataImp passes it to
        /// Server.MapPath.
        /// </summary>
        protected string sUploadPath;
        protected string sFileName;
        protected Infragistics.WebUI.UltraWebGrid.UltraWebGrid dgData1;
        protected System.Web.UI.WebControls.LinkButton cmdExit;
        protected System.Web.UI.WebControls.ImageButton btnInsert;
        protected System.Web.UI.WebControls.ImageButton btnClear;
        protected System.Web.UI.WebControls.Button ShowRecordsButton;
        protected System.Web.UI.WebControls.Button TransferButton;
        protected System.Web.UI.WebControls.DataGrid dgData;
        protected Wuqi.Webdiyer.AspNetPager pager;
        protected System.Web.UI.WebControls.Button HideResultButton;
        protected System.Web.UI.WebControls.Button ShowResultButton;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // The staging grid is bound only on the first request; postbacks rebind it from their
            // own handlers.
            if (!Page.IsPostBack)
                BindData();
        }

        private void BindDrop()
        {
        }

        override protected void OnInit(EventArgs e)
        {
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            InitializeComponent();
            // InitializeComponent runs before base.OnInit, so Page_Load is already attached when
            // the Load event fires.
            base.OnInit(e);
        }
        
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {    
            this.btnInsert.Click += new System.Web.UI.ImageClickEventHandler(this.btnInsert_Click);
            this.ShowRecordsButton.Click += new System.EventHandler(this.ShowRecordsButton_Click);
            this.TransferButton.Click += new System.EventHandler(this.TransferButton_Click);
            this.btnClear.Click += new System.Web.UI.ImageClickEventHandler(this.btnClear_Click);
            this.HideResultButton.Click += new System.EventHandler(this.HideResultButton_Click);
            this.ShowResultButton.Click += new System.EventHandler(this.ShowResultButton_Click);
            this.cmdExit.Click += new System.EventHandler(this.cmdExit_Click);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
            this.Load += new System.EventHandler(this.Page_Load);

        }

        private bool DataImp()
        {
            string filename = sFileName;
            // The type comes from the last three characters, upper-cased: "plan.xls" gives "XLS".
            // Any other value leaves ds empty, but btnInsert_Click only lets these four through.
            string exp = filename.Substring(filename.Length - 3, 3).ToUpper();
            string path = Server.MapPath(sUploadPath);
            string info = "";
            DataSet ds = new DataSet();
            if (exp == "MDB")
            {
                // Only the Access case passes the full file path; the other formats pass the
                // folder and the file name separately.
                DbFileMapDataSet dbfile = new DbFileMapDataSet(path + sFileName, sFileName, DbFileMapDataSet.TableType.Access);
                ds = dbfile.Convert();
            }
            if (exp == "DBF")
            {
                DbFileMapDataSet dbfile = new DbFileMapDataSet(path, sFileName, DbFileMapDataSet.TableType.Dbf);
                ds = dbfile.Convert();
            }
            if (exp == "XLS")
            {
                DbFileMapDataSet dbfile = new DbFileMapDataSet(path, sFileName, DbFileMapDataSet.TableType.Excel);
                ds = dbfile.Convert();
            }
            if (exp == "XML")
            {
                DbFileMapDataSet dbfile = new DbFileMapDataSet(path, sFileName, DbFileMapDataSet.TableType.XML);
                ds = dbfile.Convert();
            }
            DataSet map = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from dataimpetable where actionid='" + action + "'");
            string tname = "";
            DataSet rtn = new DataSet();
            string tfield = "";
            int intn = 0;
            // With no mapping rows it returns false before opening a connection, and
            // btnInsert_Click then skips BindData.
            if (map.Tables[0].Rows.Count > 0)
                tname = map.Tables[0].Rows[0]["ttablename"].ToString();
            else
                return false;
            string cs1 = "insert into " + tname + "( ";

            string cs2 = " select ";
            string tvalue = "";
            string sfield = "";
            System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(DbConfig.GetSetting());
            conn.Open();
            try
            {
            // One transaction and one command carry the delete and every insert, so a rollback
            // also restores the rows deleted here.
            System.Data.SqlClient.SqlTransaction trans = conn.BeginTransaction();
            System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand("", conn, trans);
            try
            {
                // Empties the target table first. A failed delete only shows a message, and the
                // inserts still run.
                cmd.CommandText = "delete from " + tname;
                cmd.ExecuteNonQuery();
            }
            catch
            {
                PageCtrl.ShowMessage(this, "清除数据出错！");
            }
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                intn++;
                sfield = "";
                tvalue = "";
                // The first source column is kept only to label this row in error messages.
                tfield = dr[0].ToString();
                // Clearing the parameters per row restarts the names at @p0, because each name is
                // built from the current parameter count.
                cmd.Parameters.Clear();
                // Each mapping row appends one target column to sfield and, for the handled cases,
                // one value expression to tvalue, keeping the two lists in the same order.
                foreach (DataRow dr1 in map.Tables[0].Rows)
                {
                    sfield += dr1["tfield"].ToString() + ",";
                    // Rows marked with this stablename value take their value from the source
                    // column named in sfield. Other rows insert the sfield text itself as a quoted
                    // constant.
                    if (dr1["stablename"].ToString() == "导入时选择")
                    {
                        string pname = "@p" + cmd.Parameters.Count.ToString();
                        switch (dr1["tfieldtype"].ToString().ToLower())
                        {
                            case "字符型":
                                cmd.Parameters.AddWithValue(pname, dr[dr1["sfield"].ToString()].ToString());
                                if (dr1["sformat"].ToString() == "")
                                    tvalue += pname + ",";
                                else
                                    tvalue += "(" + dr1["sformat"].ToString().ToLower().Replace(dr1["sfield"].ToString().ToLower(), pname) + "),";
                                break;
                            case "日期型":
                                cmd.Parameters.AddWithValue(pname, dr[dr1["sfield"].ToString()].ToString());
                                // The date value is passed as a string and converted on the
                                // server, with sformat placed as the third argument of convert.
                                tvalue = tvalue + " convert(datetime," + pname + "," + dr1["sformat"].ToString() + "),";
                                break;
                            case "数值型":
                                cmd.Parameters.AddWithValue(pname, dr[dr1["sfield"].ToString()].ToString());
                                tvalue += pname + ",";
                                break;
                        }
                    }
                    else
                    {
                        dr1["sfield"].ToString().ToLower();
                        tvalue += "'" + dr1["sfield"].ToString() + "',";
                    }
                }
                // Both lists end with a comma; the map is known to be non-empty here, so there is
                // always one to trim.
                sfield = sfield.Substring(0, sfield.Length - 1);
                tvalue = tvalue.Substring(0, tvalue.Length - 1);
                // Gives, for example, "insert into T( a,b) select @p0,'x'", which inserts one row
                // per execution.
                sfield = cs1 + sfield + ")" + cs2 + tvalue;
                cmd.CommandText = sfield;
                try
                {
                    cmd.ExecuteNonQuery();
                }
                catch (Exception e2)
                {
                    // A failed row is recorded with its 1-based number and key, and the loop moves
                    // on. A single import therefore reports every failing row, not just the first.
                    info = info + PageBase.ts.StringToAlert(e2.Message) + " 错误在第" + intn.ToString() + "行,关键字：" + tfield + "'<br>";
                    continue;
                }
            }
            // Commits only if no row failed. Otherwise it rolls back all inserts and the delete,
            // and throws the gathered text, which btnInsert_Click shows.
            if (info.Length == 0)
            {
                trans.Commit();
                Page.RegisterStartupScript("1", "<script language=javascript>alert('导入成功');</script>");
            }
            else
            {
                trans.Rollback();
                throw new Exception(info);
            }
            }
            finally
            {
            conn.Close();
            }
            return true;
        }
        private string UploadFile()
        {
            if (upFile.PostedFile.ContentLength > 0)
            {
                // Splitting on both slash kinds keeps only the last segment, so a client that
                // sends a full path still yields a bare file name. This local shadows the field;
                // the caller assigns the return value to it.
                string sFileName = upFile.PostedFile.FileName;
                string[] str = sFileName.Split('\\', '/');
                sFileName = str[str.Length - 1];
                int iFileLen = upFile.PostedFile.ContentLength;

                string sFileType = upFile.PostedFile.ContentType;
                // Uploads go into a separate folder for each day, created on first use;
                // sUploadPath records it for DataImp.
                string sPath = "./uploadfiles/js" + System.DateTime.Now.ToString("yyyyMMdd") + "/";
                sUploadPath = sPath;
                if (!System.IO.Directory.Exists(Server.MapPath(sPath)))
                    System.IO.Directory.CreateDirectory(Server.MapPath(sPath));
                sPath = Server.MapPath(sPath);
                upFile.PostedFile.SaveAs(sPath + "/" + sFileName);
                return sFileName;
            }
            // Returns an empty name when nothing was posted; btnInsert_Click checks the length
            // before calling.
            return "";
        }

        private void BindData()
        {
            string cs1 =" select * from py_pyfa_dataimp where 1=1 " ;

            DataSet ds=SqlData.ExecuteDataset (DbConfig.GetSetting(),CommandType.Text, cs1);

            // Staging columns whose names match a mapping tfield, ignoring case, are renamed to
            // that row's desc text for display.
            DataSet map = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from dataimpetable where actionid='" + action + "'");
            foreach(DataColumn dc in ds.Tables[0].Columns)
                foreach (DataRow dr in map.Tables[0].Rows)
                    if (dc.ColumnName.ToLower() == dr["tfield"].ToString().ToLower())
                        dc.ColumnName = dr["desc"].ToString();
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

        private void btnInsert_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            if (upFile.PostedFile.ContentLength <= 0)
            {
                PageCtrl.ShowMessage(this, "请选择上传的数据文件!");
                return;
            }
            // The extension is checked before the file is saved, so files of other types never
            // reach the upload folder.
            string exp=upFile.PostedFile.FileName.Substring(upFile.PostedFile.FileName.Length-3,3).ToUpper();
			if(exp!="DBF"&&exp!="XLS"&&exp!="MDB"&&exp!="XML")
			{
				PageCtrl.ShowMessage(this ,"请选择正确的ACCESS/EXCEL/DBF/XML文件!") ;
				return;
			}
			sFileName=UploadFile();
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
            // After an import the check grid is hidden and transfer is disabled; the user has to
            // run the check through ShowRecordsButton before transferring.
            dgData.Visible = false;
            pager.Visible = false;
            TransferButton.Enabled = false; 

        }

        private void btnClear_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
           string sfmldm = "";
            string cs3="";
                // Empties the staging table, then rebinds both grids so neither one shows removed
                // rows.
                cs3 = "delete from py_pyfa_dataimp where 1=1";
                DataSet hdt2 = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, cs3);
                PageCtrl.ShowMessage(this, "临时数据清除成功！");
            BindData1();
            BindData();
            dgData.Visible = false;
            TransferButton.Enabled = false; 
        }

        private void ShowRecordsButton_Click(object sender, System.EventArgs e)
        {
            BindData1();
        }

        private void TransferButton_Click(object sender, System.EventArgs e)
        {
            string strSql = "";
           
            try
            {
                // Copies staging rows into py_pyfa by column position. The button is disabled on
                // success and on failure, so it is not run twice without another check.
                strSql += "insert into py_pyfa select * from py_pyfa_dataimp";

                SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, strSql);
                PageCtrl.ShowMessage(this, "转入培养方案库成功！");
                TransferButton.Enabled = false; 
            }
            catch 
            {
                PageCtrl.ShowMessage(this, "转入出错，请与管理员联系！");
                TransferButton.Enabled = false;
            }
        }
        
        private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
        {
            // Both pagers store the 1-based page in this session key, which BindData1 reads back.
            Session["pyfaemppage"] = e.NewPageIndex;
            BindData1();
        }

        private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            Session["pyfaemppage"] = e.NewPageIndex;
            BindData1();
        }

        private void BindData1() 
        {

            SqlParameter[] prams = new SqlParameter[1]	;
            prams[0] = new SqlParameter("@lx",SqlDbType.VarChar)	;
            prams[0].Value = "10";

            // The check procedure is called with @lx set to "10"; the rows it returns are what the
            // user has to resolve before transfer.
            DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.StoredProcedure, "p_dataimpyz_proc", prams).Tables[0].DefaultView;
            pager.PageSize = 10;
            pager.RecordCount = dv.Count;

            pager.CurrentPageIndex = int.Parse(PageBase.ts.IsNull(Session["pyfaemppage"], "1").ToString());
            pager.CustomInfoText = "记录总数：<font color='blue'><b>" + pager.RecordCount.ToString() + "</b></font>";
            pager.CustomInfoText += " 总页数：<font color='blue'><b>" + pager.PageCount.ToString() + "</b></font>";
            pager.CustomInfoText += " 当前页：<font color='red'><b>" + pager.CurrentPageIndex.ToString() + "</b></font>";
            pager.CustomInfoText += " 每页：<font color='blue'><b>" + pager.PageSize.ToString() + "</b></font>条记录";
          // The pager is 1-based and the DataGrid is 0-based: a stored page of 3 shows as pager
          // page 3 and grid index 2.
          dgData.CurrentPageIndex = int.Parse(PageBase.ts.IsNull(Session["pyfaemppage"], "1").ToString())-1;
            // The sort expression comes from session; with nothing stored, the empty default
            // leaves the view unsorted.
            dv.Sort = PageBase.ts.IsNull(Session["pyfaempsort"], "").ToString();
			dgData.DataSource=dv;
			try
			{
			   dgData.DataBind();
             }  
		     catch
             {
                // If the stored page is past the end, for example after rows were removed, binding
                // fails and the grid falls back to its last page.
                dgData.CurrentPageIndex = dgData.PageCount - 1;
                dgData.DataBind();
             }
            dgData.Visible = true;
            pager.Visible = true;
            // Transfer is allowed only when the check procedure returns no rows.
            if (dv.Count > 0)
            {
                TransferButton.Enabled = false; 
            }
            else
            {
                TransferButton.Enabled = true;
            }
        }



        private void HideResultButton_Click(object sender, System.EventArgs e)
        {
            // Hiding the staging grid swaps which of the two buttons is visible, so only the
            // opposite action is offered.
            ShowResultButton.Visible = true;
            HideResultButton.Visible = false;
            dgData1.Visible = false;
        }

        private void ShowResultButton_Click(object sender, System.EventArgs e)
        {
            ShowResultButton.Visible = false;
            HideResultButton.Visible = true;
            dgData1.Visible = true;
        }
    }
}
