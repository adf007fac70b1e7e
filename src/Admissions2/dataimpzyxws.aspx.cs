/*
 * Imports rows from an uploaded Access, DBF, Excel or XML file into a database table, deletes
 * earlier imports, and shows imported rows in a grid. btnInsert_Click checks the file type,
 * UploadFile saves the file under uploadfiles/<year> and records its folder in sUploadPath, then
 * DataImp reads the file into a DataSet and builds one INSERT ... SELECT per source row. Each
 * statement is built from the dataimpexp rows whose actionid equals the action field. All inserts
 * run in one transaction that is committed only when every row succeeds. btnClear_Click deletes
 * from the same configured table using the year, date and dropdown values as filters, and a
 * successful import or delete ends in BindData, which reloads xj with those same four values.
 */
namespace Gmis.Admissions2
{
    using GmisData;
    using Infragistics.WebUI.UltraWebGrid;
    using LogicLayer;
    using Nsoft.Common;
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    /// <summary>
    /// dataimpzyxws 的摘要说明
    /// </summary>
    public class dataimpzyxws : PageBase
    {
        protected HtmlInputFile upFile;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected RegularExpressionValidator RegularExpressionValidator1;
        protected TextBox nd;
        protected TextBox rxrq;
        protected UltraWebGrid dgData1;
        protected ValidationSummary ValidationSummary1;
        /// <summary>
        /// Set by UploadFile to the virtual upload folder and read by DataImp in the same request;
        /// page fields are not kept between postbacks, so UploadFile must run before DataImp.
        /// </summary>
        protected string sUploadPath;
        /// <summary>
        /// Bare file name returned by UploadFile, empty when nothing was posted; DataImp takes the
        /// file type from its last three characters.
        /// </summary>
        protected string sFileName;
        protected DropDownList xwlx;
        protected DropDownList xslb;
        /// <summary>
        /// Key into dataimpexp: it picks the mapping rows that DataImp, btnClear_Click and BindData
        /// read, so all three work on the same target table and column set.
        /// </summary>
        private string action = "impzyxws";
        protected LinkButton cmdExit;
        protected ImageButton btnClear;
        protected ImageButton btnInsert;

        #region  网页定义
        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置初始化页的用户代码
            if (!Page.IsPostBack)
            {
                // First request only: the year box defaults to the current year and rxrq to today
                // as yyyy-MM-dd; these later become the nj and rxrq import values and filters.
                this.nd.Text = System.DateTime.Now.ToString("yyyy");
                this.rxrq.Text = System.DateTime.Now.ToString("yyyy-MM-dd");
                // The dropdowns are filled once; on postbacks their items and selection come back
                // from view state.
                BindDrop();
            }

        }

        
        void BindDrop()
        {
            // Text is the xwlx column and value the xwlxm code; the selected code is what DataImp
            // inserts for @xwlx and what the filters compare.
            xwlx.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from dm_xwlx order by xwlxm ");
            xwlx.DataTextField = "xwlx";
            xwlx.DataValueField = "xwlxm";
            xwlx.DataBind();

            //学生类型            
            xslb.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from dm_xslb where xsfl='20' order by xslbm ");
            // The list above holds only categories with xsfl '20', the same literal that DataImp
            // writes for @xsfl and btnClear_Click filters on.
            xslb.DataTextField = "xslb";
            xslb.DataValueField = "xslbm";
            xslb.DataBind();          
        }

        #endregion

        #region  数据定义

        /// <summary>
        /// Returns false without writing anything when no mapping rows exist for action, and
        /// returns true after a commit. When any row fails, it rolls back and throws with the text
        /// of every failed row. Reads sFileName and sUploadPath, so UploadFile must have run first.
        /// </summary>
        private bool DataImp()
        {
            #region
            string sFile = this.sFileName;
            string nj = this.nd.Text;
            string rxrq = this.rxrq.Text;
            string xwlx = this.xwlx.SelectedValue;
            string xslb = this.xslb.SelectedValue;

            // The type comes from the last three characters, so 'data.xls' gives 'XLS';
            // btnInsert_Click lets through only MDB, DBF, XLS and XML, so one of the four branches
            // below runs.
            string sType = sFile.Substring(sFile.Length - 3, 3).ToUpper();
            string sPath = Server.MapPath(this.sUploadPath);

            string iErr = "";
            DataSet dsSrc = new DataSet();
            if (sType == "MDB")
            {
                // The Access branch passes the full file path, while the DBF, Excel and XML
                // branches pass the folder and file name separately.
                DbFileMapDataSet dbfms = new DbFileMapDataSet(System.IO.Path.Combine(sPath, sFile), sFile, DbFileMapDataSet.TableType.Access);
                dsSrc = dbfms.Convert();
            }
            if (sType == "DBF")
            {
                DbFileMapDataSet dbfms = new DbFileMapDataSet(sPath, sFile, DbFileMapDataSet.TableType.Dbf);
                dsSrc = dbfms.Convert();
            }
            if (sType == "XLS")
            {
                DbFileMapDataSet dbfms = new DbFileMapDataSet(sPath, sFile, DbFileMapDataSet.TableType.Excel);
                dsSrc = dbfms.Convert();
            }
            if (sType == "XML")
            {
                DbFileMapDataSet dbfms = new DbFileMapDataSet(sPath, sFile, DbFileMapDataSet.TableType.Xml);
                dsSrc = dbfms.Convert();
            }


            // Each mapping row describes one target column: tfield is the column, stablename tells
            // whether the value comes from the file or is fixed, sfield names the source column or
            // fixed token, and tfieldtype and sformat shape the value. The target table comes from
            // the first row only.
            DataSet ds = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from dataimpexp where actionid='" + this.action + "'");
            string sTable;
            if (ds.Tables[0].Rows.Count <= 0) return false;
            sTable = ds.Tables[0].Rows[0]["ttablename"].ToString();
            int i = 0;
            string sdjz = ""; //主键值
            string sSql = "";
            string sValue = "";
            string sYsql = "";
            // Statements take the form insert into T( cols) select values, so each value is an
            // item in a SELECT list and may be an expression.
            string ggSql = "insert into " + sTable + "( ";
            string vgSql = " select ";

            SqlConnection cn = new SqlConnection(DbConfig.GetSetting());
            cn.Open();
            // One transaction covers every row of the file, so the import is all or nothing.
            SqlTransaction tx = cn.BeginTransaction();
            // One command is reused for every row; its parameters are cleared at the top of each
            // row.
            SqlCommand cm = new SqlCommand("", cn, tx);
            try
            {
            foreach (DataRow dr in dsSrc.Tables[0].Rows)
            {
                // i is the 1-based row number and sdjz the first column of the source row; both
                // only label error messages.
                i++;
                sValue = "";
                sYsql = "";
                cm.Parameters.Clear();
                int p = 0;
                #region
                //循环行

                sdjz = dr[0].ToString();

                // For each mapping row, tfield goes into the column list and one entry into the
                // SELECT list, in the same order. Example: xh (from file, 字符型, sfield XH, no
                // sformat), nj (fixed @nj) and xsfl (fixed @xsfl) give insert into T( xh,nj,xsfl)
                // select @p0,@p1,'20'.
                foreach (DataRow dr1 in ds.Tables[0].Rows)
                {
                    //生成sql
                    sValue += dr1["tfield"].ToString() + ",";//字段名称
                    // Names come from the mapping position, so each @pN is unique within a row; p
                    // also advances for entries that add no parameter, which can leave gaps such
                    // as @p0, @p2.
                    string sParam = "@p" + p.ToString();
                    p++;

                    // 导入时选择 marks a value read from the source column named by sfield; any other
                    // stablename makes sfield a fixed token or constant.
                    if (dr1["stablename"].ToString() == "导入时选择")
                    {
                        #region
                        //非固定行
                        switch (dr1["tfieldtype"].ToString().ToLower())
                        {
                            // 字符型 with empty sformat sends the trimmed text. With sformat, the
                            // format is a SQL expression: it is lowercased and each occurrence of
                            // the lowercased sfield is replaced by the parameter, so LEFT(XM,10)
                            // with sfield XM becomes (left(@pN,10)); that value is sent untrimmed.
                            case "字符型":
                                if (dr1["sformat"].ToString() == "")
                                {
                                    sYsql += sParam + ",";
                                    cm.Parameters.AddWithValue(sParam, dr[dr1["sfield"].ToString()].ToString().Trim());
                                }
                                else
                                {
                                    sYsql += "(" + dr1["sformat"].ToString().ToLower().Replace(dr1["sfield"].ToString().ToLower(), sParam) + "),";
                                    cm.Parameters.AddWithValue(sParam, dr[dr1["sfield"].ToString()].ToString());
                                }
                                break;
                            // 日期型 sends the text and lets SQL Server convert it, with sformat as
                            // the CONVERT style argument; sformat 120 gives
                            // convert(datetime,@pN,120).
                            case "日期型":
                                sYsql += " convert(datetime," + sParam + "," + dr1["sformat"].ToString() + "),";
                                cm.Parameters.AddWithValue(sParam, dr[dr1["sfield"].ToString()].ToString());
                                break;
                            // 数值型 sends a decimal when the text parses under the current culture;
                            // otherwise the raw text is sent and SQL Server converts it, and an
                            // unconvertible value fails that row. File-sourced mapping rows need
                            // one of these three labels, or the column gets no value and the
                            // insert fails.
                            case "数值型":
                                decimal dValue;
                                string sNum = dr[dr1["sfield"].ToString()].ToString();
                                sYsql += sParam + ",";
                                if (decimal.TryParse(sNum, out dValue))
                                    cm.Parameters.AddWithValue(sParam, dValue);
                                else
                                    cm.Parameters.AddWithValue(sParam, sNum);
                                break;
                        }
                        #endregion
                    }
                    else
                    {
                        //固定行
                        switch (dr1["sfield"].ToString().ToLower())
                        {
                            // Fixed tokens, compared lowercased, take the page's year, date and
                            // dropdown values; @xsfl writes the literal '20' and adds no
                            // parameter.
                            case "@nj":
                                sYsql += sParam + ",";
                                cm.Parameters.AddWithValue(sParam, nj);
                                break;
                            case "@rxrq":
                                sYsql += sParam + ",";
                                cm.Parameters.AddWithValue(sParam, rxrq);
                                break;
                            case "@xsfl":
                                sYsql += "'" + "20" + "',";
                                break;
                            case "@xslb":
                                sYsql += sParam + ",";
                                cm.Parameters.AddWithValue(sParam, xslb);
                                break;
                            case "@xwlx":
                                sYsql += sParam + ",";
                                cm.Parameters.AddWithValue(sParam, xwlx);
                                break;
                            // Any other sfield is written as a quoted constant, so sfield A
                            // inserts 'A' into that column.
                            default:
                                sYsql += "'" + dr1["sfield"].ToString() + "',";
                                break;
                        }
                    }
                }
                // Drop the trailing comma from both lists.
                sValue = sValue.Substring(0, sValue.Length - 1);
                sYsql = sYsql.Substring(0, sYsql.Length - 1);

                sSql = ggSql + sValue + ")" + vgSql + sYsql;
               
                cm.CommandText = sSql; 
                // A failing row does not stop the loop: its message, row number and key are
                // appended to iErr, so one pass reports every bad row.
                try
                {
                    cm.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    iErr += ts.StringToAlert(ex.Message) + " 错误在第" + i.ToString() + "行,关键字：" + sdjz + "'<br>";
                }

                #endregion
            }
            }
            catch
            {
                // Errors outside a single insert, such as a sfield naming a column missing from
                // the file, close the connection and propagate to btnInsert_Click.
                cn.Close();
                throw;
            }
            // Commit only when no row failed; otherwise the whole transaction is rolled back and
            // the collected messages are thrown for btnInsert_Click to show.
            if (iErr.Length == 0)
            {
                tx.Commit();
                this.RegisterStartupScript("1", "<script language=javascript>alert('导入成功');</script>");
            }
            else
            {
                tx.Rollback();
                cn.Close();
                throw new Exception(iErr);
            }
            cn.Close();
            return true;
            #endregion
        }

        /// <summary>
        /// Returns the saved bare file name, or empty when nothing was posted. The client may send
        /// a full path, so the name is cut at the last backslash and passed through GetFileName.
        /// </summary>
        private string UploadFile()
        {
            if (this.upFile.PostedFile.ContentLength > 0)
            {
                string sName = this.upFile.PostedFile.FileName;

                string[] sStr = sName.Split('\\');
                sName = System.IO.Path.GetFileName(sStr[sStr.Length - 1]);
                // The folder is per year and comes from the nd box, which is user text, so the
                // resolved target must lie inside uploadfiles before any folder is created or file
                // written.
                string sUploadPath = "./uploadfiles/" + nd.Text + "/";
                string sTarget = System.IO.Path.Combine(Server.MapPath(sUploadPath), sName);
                if (!IsInFolder(Server.MapPath("./uploadfiles/"), sTarget)) throw new Exception("上传路径不正确!");
                // The field keeps the virtual path for DataImp; the local copy is then turned into
                // a physical path for SaveAs.
                this.sUploadPath = sUploadPath;
                if (!System.IO.Directory.Exists(Server.MapPath(sUploadPath))) System.IO.Directory.CreateDirectory(Server.MapPath(sUploadPath));
                sUploadPath = MapPath(sUploadPath);
                upFile.PostedFile.SaveAs(sUploadPath + "/" + sName);
                return sName;
            }
            else return "";
        }

        private static bool IsInFolder(string sBase, string sPath)
        {
            string sFull = System.IO.Path.GetFullPath(sPath);
            string sRoot = System.IO.Path.GetFullPath(sBase).TrimEnd('\\', '/') + System.IO.Path.DirectorySeparatorChar;
            return sFull.StartsWith(sRoot, StringComparison.OrdinalIgnoreCase);
        }

        #endregion


        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // InitializeComponent attaches the handlers, Page_Load included, before base.OnInit,
            // so they are in place before Load fires.
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.cmdExit.Click += new System.EventHandler(this.cmdExit_Click);
            this.btnClear.Click += new System.Web.UI.ImageClickEventHandler(this.btnClear_Click);
            this.btnInsert.Click += new System.Web.UI.ImageClickEventHandler(this.btnInsert_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        #region 生成页面数据
        /// <summary>
        /// Shows xj rows matching the current xslb, xwlx, year and rxrq values, then renames each
        /// column whose name equals a mapping tfield, ignoring case, to that row's desc text so the
        /// grid shows readable headers.
        /// </summary>
        void BindData()
        {
            string sSql;
            DataSet ds1;
            DataSet ds2;
            sSql = " select * from xj where xslb=@xslb and xwlx=@xwlx and nj=@nj and rxrq=@rxrq order by xh ";
            SqlDataAdapter da = new SqlDataAdapter(sSql, DbConfig.GetSetting());
            da.SelectCommand.Parameters.AddWithValue("@xslb", this.xslb.SelectedValue);
            da.SelectCommand.Parameters.AddWithValue("@xwlx", this.xwlx.SelectedValue);
            da.SelectCommand.Parameters.AddWithValue("@nj", this.nd.Text);
            da.SelectCommand.Parameters.AddWithValue("@rxrq", this.rxrq.Text);
            ds1 = new DataSet();
            da.Fill(ds1);
            // The same mapping rows DataImp uses supply the header text.
            ds2 = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from dataimpexp where actionid='" + this.action + "'");
            //修改显示的标题
            foreach (DataColumn cl in ds1.Tables[0].Columns)
            {
                foreach (DataRow dr in ds2.Tables[0].Rows)
                    if (cl.ColumnName.ToLower() == dr["tfield"].ToString().ToLower())
                        cl.ColumnName = dr["desc"].ToString();
            }

            dgData1.DataSource = ds1.Tables[0].DefaultView;
            dgData1.DataBind();
        }
        #endregion

        private void dgData1_PageIndexChanged(object sender, PageEventArgs e)
        {
            // The grid keeps no data between requests, so the new page index is set and the data
            // reloaded.
            dgData1.DisplayLayout.Pager.CurrentPageIndex = e.NewPageIndex;
            this.BindData();
        }

        private void cmdExit_Click(object sender, System.EventArgs e)
        {
            Response.Redirect("../index.aspx");
        }

        private void btnInsert_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Nothing posted: show a message and stop before any file is saved.
            if (this.upFile.PostedFile.ContentLength <= 0)
                PageCtrl.ShowMessage(this, "请选择上传的数据文件!");
            else
            {
                // Checks the extension from the last three characters of the client name before
                // saving; DataImp picks its reader by the same rule.
                string sType = this.upFile.PostedFile.FileName.Substring(this.upFile.PostedFile.FileName.Length - 3, 3).ToUpper();
                if (sType != "DBF" & sType != "XLS" & sType != "MDB" & sType != "XML")
                    PageCtrl.ShowMessage(this, "请选择正确的ACCESS/EXCEL/DBF/XML文件!");
                else
                {
                    // UploadFile runs first because it sets sUploadPath and returns the name
                    // DataImp reads. The grid reloads only when DataImp returns true; failures,
                    // including the per-row report, are shown after a 导入失败 prefix.
                    this.sFileName = UploadFile();
                    try
                    {
                        if (DataImp()) BindData();
                    }
                    catch (Exception err)
                    {
                        PageCtrl.ShowMessage(this, "导入失败：" + err.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Deletes earlier imports from the configured table. Each non-blank box or dropdown adds
        /// an equality filter, and xsfl='20' is added in every case, so with all of them blank
        /// every xsfl '20' row of the table is deleted. Does nothing when no mapping rows exist.
        /// </summary>
        private void btnClear_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            string sTable = "";
            string sSql = "";
            string sNj = nd.Text;         //年级
            string sRxrq = rxrq.Text;
            string sXwlx = this.xwlx.SelectedValue;
            string sXslb = this.xslb.SelectedValue;
            DataSet ds = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from dataimpexp where actionid='" + this.action + "'");
            if (ds.Tables[0].Rows.Count <= 0) return;
            sTable = ds.Tables[0].Rows[0]["ttablename"].ToString();

            // No transaction here: the single DELETE runs on its own connection, which the finally
            // block closes.
            SqlConnection cn = new SqlConnection(DbConfig.GetSetting());
            SqlCommand cm = new SqlCommand("", cn);
            sSql = "delete from " + sTable + " where 1=1";//删除入学年月、入学类别、学制所有数据
            if (sNj.Trim() != "")
            {
                sSql += " and nj=@nj";
                cm.Parameters.AddWithValue("@nj", sNj);
            }
            if (sRxrq.Trim() != "")
            {
                sSql += " and rxrq=@rxrq";
                cm.Parameters.AddWithValue("@rxrq", sRxrq);
            }

            sSql += " and xsfl='20'";
            if (sXslb.Trim() != "")
            {
                sSql += " and xslb=@xslb";
                cm.Parameters.AddWithValue("@xslb", sXslb);
            }
            if (sXwlx.Trim() != "")
            {
                sSql += " and xwlx=@xwlx";
                cm.Parameters.AddWithValue("@xwlx", sXwlx);
            }

            cm.CommandText = sSql;
            cn.Open();
            try
            {
                cm.ExecuteNonQuery();
            }
            finally
            {
                cn.Close();
            }
            // Reloads the grid with the same four values.
            BindData();
        }
    }
}
