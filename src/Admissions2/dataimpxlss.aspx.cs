/*
 * Imports rows from an uploaded Access, DBF, Excel or XML file into a database table, lets the
 * user delete earlier imports, and shows the imported rows in a grid. btnInsert_Click checks the
 * file, UploadFile saves it under a per-year folder and sets sUploadPath, and DataImp reads it
 * through DbFileMapDataSet. DataImp then builds one INSERT per source row from the dataimpexp
 * mapping rows whose actionid equals the action field. All inserts share one transaction, so a
 * failing row rolls back the whole file. BindData and btnClear_Click reuse that mapping and the
 * same YearBox and EnrollDateBox values to filter or delete.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.IO;

using Infragistics.WebUI.UltraWebGrid;

using LogicLayer;
using GmisData;
using Nsoft.Common;

namespace Gmis.Admissions2
{
    /// <summary>
    /// 数据导入
    /// </summary>
    public class dataimpxlss : Nsoft.Common.PageBase
    {
        protected System.Web.UI.HtmlControls.HtmlInputFile upFile;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
        protected System.Web.UI.WebControls.TextBox YearBox;
        protected System.Web.UI.WebControls.TextBox EnrollDateBox;
        protected Infragistics.WebUI.UltraWebGrid.UltraWebGrid dgData1;
        protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
        protected string sUploadPath, sFileName;
        protected System.Web.UI.WebControls.DropDownList DegreeTypeList;
        protected System.Web.UI.WebControls.LinkButton cmdExit;
        protected System.Web.UI.WebControls.ImageButton btnInsert;
        protected System.Web.UI.WebControls.ImageButton btnClear;
        /// <summary>
        /// Key used in every dataimpexp lookup on this page, so the import, the grid captions and
        /// the delete all use the same mapping rows and target table.
        /// </summary>
        private string action = "impxlss";

        private void Page_Load(object sender, System.EventArgs e)
        {
            // Defaults are filled only on the first request, so a postback keeps whatever year and
            // date the user typed.
            if (!this.Page.IsPostBack)
            {
                YearBox.Text = DateTime.Now.ToString("yyyy");
                EnrollDateBox.Text = DateTime.Now.ToString("yyyy-MM-dd");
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
            // InitializeComponent runs before base.OnInit, so the Click and Load handlers are
            // attached before the page raises Load.
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.btnInsert.Click += new System.Web.UI.ImageClickEventHandler(this.btnInsert_Click);
            this.btnClear.Click += new System.Web.UI.ImageClickEventHandler(this.btnClear_Click);
            this.cmdExit.Click += new System.EventHandler(this.cmdExit_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        /// 添加SQL参数,返回参数名
        private string AddParam(SqlCommand cmd, object value)
        {
            // Names come from the current parameter count, giving @p0, @p1, and so on in order;
            // numbering restarts only because DataImp clears the collection for each row. A null
            // value is sent as an empty string, and every value is sent as text.
            string name = "@p" + cmd.Parameters.Count.ToString();
            cmd.Parameters.AddWithValue(name, value == null ? "" : value.ToString());
            return name;
        }

        /// 数据导入程序
        private bool DataImp()
        {
            // Relies on btnInsert_Click having run UploadFile first, because sFileName and
            // sUploadPath are set only there. Returns false when no mapping rows exist, returns
            // true after a commit, and throws with the gathered row errors after a rollback.
            string k = sFileName;
            string nd = this.YearBox.Text;
            string rxrq = this.EnrollDateBox.Text;
            // The last three letters of the name pick the reader; btnInsert_Click has already
            // allowed only these four.
            string kz = k.Substring(k.Length - 3, 3).ToUpper();

            string m_Path = base.Server.MapPath(sUploadPath);
            string returnRow = "";
            DataSet dsmdb = new DataSet();
            if (kz == "MDB")
            {
                // Only the Access case passes the full file path; the other three pass the folder
                // and the file name separately.
                DbFileMapDataSet f00 = new DbFileMapDataSet(Path.Combine(m_Path, k), k, DbFileMapDataSet.TableType.ACCESS);
                dsmdb = f00.Convert();
            }
            if (kz == "DBF")
            {
                DbFileMapDataSet f00 = new DbFileMapDataSet(m_Path, k, DbFileMapDataSet.TableType.DBF);
                dsmdb = f00.Convert();
            }
            if (kz == "XLS")
            {
                DbFileMapDataSet f00 = new DbFileMapDataSet(m_Path, k, DbFileMapDataSet.TableType.Excel);
                dsmdb = f00.Convert();
            }
            if (kz == "XML")
            {
                DbFileMapDataSet f00 = new DbFileMapDataSet(m_Path, k, DbFileMapDataSet.TableType.XML);
                dsmdb = f00.Convert();
            }

            DataSet dsTable = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from dataimpexp where actionid='" + action + "'");
            string tableName = "";
            DataSet ds = new DataSet();
            // With no mapping rows the target table name is unknown, so nothing is imported and
            // the caller skips the grid refresh.
            if (dsTable.Tables[0].Rows.Count <= 0)
                return false;
            tableName = dsTable.Tables[0].Rows[0]["ttablename"].ToString();
            int i = 0;
            string a = "";	//存储关键字域
            string sql = "";//拼写SQL
            string titleSql = "";
            string contentSql = "";
            // Each row becomes "insert into T( f1,f2) select v1,v2", an INSERT…SELECT with no FROM
            // clause, which inserts exactly one row.
            string insHead = "insert into " + tableName + "( ";
            string selHead = " select ";
            SqlConnection conn = new SqlConnection(DbConfig.GetSetting());
            conn.Open();
            // A single transaction covers the whole file, so either every row is kept or none is.
            SqlTransaction tran = conn.BeginTransaction();
            System.Data.SqlClient.SqlCommand cs = new System.Data.SqlClient.SqlCommand("", conn, tran);
            try
            {
                foreach (DataRow dr in dsmdb.Tables[0].Rows)
                {
                    i = i + 1;
                    contentSql = "";
                    @titleSql = "";
                    cs.Parameters.Clear();
                    // The first column of the source row is kept only to identify the row in an
                    // error message.
                    a = dr[0].ToString();
                    foreach (DataRow de in dsTable.Tables[0].Rows)
                    {
                        // Every mapping row adds one target column, and each handled case below
                        // adds one value, so the column and value lists stay the same length.
                        titleSql = titleSql + de["tfield"].ToString() + ",";
                        switch (de["stablename"].ToString())
                        {
                            // This literal marks a column whose value comes from the uploaded row;
                            // its tfieldtype decides how that value is wrapped.
                            case "导入时选择":
                                {
                                    switch (de["tfieldtype"].ToString().ToLower())
                                    {
                                        case "字符型":
                                            {
                                                {
                                                    string pn = AddParam(cs, dr[de["sfield"].ToString()]);
                                                    // A non-empty sformat is an SQL expression in which
                                                    // the source field name is replaced by the parameter
                                                    // name; for example, with sfield "xm" and sformat
                                                    // "ltrim(xm)", the value becomes "(ltrim(@p0))". The
                                                    // match ignores case because both strings are
                                                    // lowered first.
                                                    if (de["sformat"].ToString() == "")
                                                        contentSql = contentSql + pn + ",";
                                                    else
                                                        contentSql = contentSql + "(" + de["sformat"].ToString().ToLower().Replace(de["sfield"].ToString().ToLower(), pn) + "),";
                                                    break;
                                                }
                                            }
                                        case "日期型":
                                            {
                                                // sformat is placed unchanged as the style argument
                                                // of CONVERT, so it must hold a valid CONVERT style
                                                // number.
                                                contentSql = contentSql + " convert(datetime," + AddParam(cs, dr[de["sfield"].ToString()]) + "," + de["sformat"] + "),";

                                                break;
                                            }
                                        case "数值型":
                                            {
                                                // Numeric values are still sent as string
                                                // parameters, and SQL Server converts them on
                                                // insert.
                                                contentSql = contentSql + AddParam(cs, dr[de["sfield"].ToString()]) + ",";
                                                break;
                                            }
                                        default:
                                            break;
                                    }
                                    break;
                                }
                            default:
                                {
                                    // For other mapping rows, sfield is either a placeholder
                                    // filled from the form, a placeholder with a fixed code, or a
                                    // literal.
                                    switch (de["sfield"].ToString().ToLower())
                                    {
                                        case "@nj":
                                            {
                                                // The @nj placeholder takes the raw YearBox text.
                                                contentSql = contentSql + AddParam(cs, nd) + ",";

                                                break;
                                            }
                                        case "@rxrq":
                                            {
                                                contentSql = contentSql + AddParam(cs, rxrq) + ",";

                                                break;
                                            }
                                        case "@xsfl":
                                            {
                                                // These fixed codes match the filters used later by
                                                // BindData and btnClear_Click, so imported rows are
                                                // the ones that are displayed and deleted.
                                                contentSql += "'10',";
                                                break;
                                            }
                                        case "@xslb":
                                            {
                                                contentSql += "'2',";
                                                break;
                                            }
                                        case "@xwlx":
                                            {
                                                contentSql += "'1',";
                                                break;
                                            }
                                        default:
                                            {
                                                // Any other sfield is inserted as a quoted constant,
                                                // identical for every row.
                                                contentSql = contentSql + "'" + de["sfield"].ToString() + "',";
                                                break;
                                            }
                                    }
                                    break;
                                }
                        }
                    }
                    // Drops the trailing comma from each list; this assumes at least one mapping
                    // row added a column and a value.
                    titleSql = titleSql.Substring(0, titleSql.Length - 1);
                    contentSql = contentSql.Substring(0, contentSql.Length - 1);
                    sql = insHead + titleSql + ")" + selHead + contentSql;
                    cs.CommandText = sql;
                    try
                    {
                        cs.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        // A failing row does not stop the loop; its message is kept with a 1-based
                        // row number and its first-column value, so every bad row is reported at
                        // once.
                        returnRow = returnRow + ts.StringToAlert(ex.Message) + " 错误在第" + i.ToString() + "行,关键字：" + a + "'<br>";
                    }
                }

                // Commits only when no row failed. For example, if row 3 of 10 fails, rows 1, 2
                // and 4 to 10 are rolled back as well.
                if (returnRow.Length == 0)
                {
                    tran.Commit();
                    this.Page.RegisterStartupScript("1", "<script language=javascript>alert('导入成功');</script>");
                }
                else
                {
                    // The rollback comes before the throw, so btnInsert_Click shows the gathered
                    // errors and BindData is not called.
                    tran.Rollback();
                    throw new Exception(returnRow);
                }
                return true;
            }
            finally
            {
                conn.Close();
            }

        }

        /// 上传文件处理
        private string UploadFile()
        {
            // An empty upload returns "", and btnInsert_Click treats that as a failure.
            if (upFile.PostedFile.ContentLength > 0)
            {
                //文件名
                string k = Path.GetFileName(upFile.PostedFile.FileName.Replace('\\', '/'));
                //文件大小
                int FileSize = upFile.PostedFile.ContentLength;
                //文件类型
                string FileType = upFile.PostedFile.ContentType;
                //文件路径
                string UploadPath = "./uploadfiles/" + YearBox.Text + "/";
                // Both folders are resolved to full paths ending in one separator, so the prefix
                // test below compares whole folder names.
                string baseDir = Path.GetFullPath(base.Server.MapPath("./uploadfiles/")).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
                string targetDir = Path.GetFullPath(base.Server.MapPath(UploadPath)).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
                // Rejects a YearBox value whose folder resolves outside ./uploadfiles/, such as
                // "../x", and rejects a posted name that has no file part.
                if (!targetDir.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase) || k.Length == 0)
                {
                    return "";
                }
                // Stored for DataImp, which maps it to a physical path again when it opens the
                // file.
                sUploadPath = UploadPath;
                //判断文件夹是否存在，如果不存在则创建一个新的文件夹
                if (!Directory.Exists(base.Server.MapPath(UploadPath)))
                {
                    // CreateDirectory builds any missing parent folders, so the first upload for a
                    // new year needs no setup.
                    Directory.CreateDirectory(base.Server.MapPath(UploadPath));
                }
                //获取文件上传路径物理路径
                UploadPath = Server.MapPath(UploadPath);

                //上传文件
                upFile.PostedFile.SaveAs(UploadPath + "/" + k);

                //返回上传的文件名
                return k;
            }
            else
            {
                return "";
            }

        }

        /// 绑定数据

        private void BindData()
        {
            string CurrentPage;
            // These filters match the fixed codes DataImp writes, narrowed to the year and
            // enrollment date on the form.
            CurrentPage = " select * from xj where xslb='2' and xwlx='1' and nj=@nj and rxrq=@rxrq order by xh ";
            SqlDataAdapter da = new SqlDataAdapter(CurrentPage, DbConfig.GetSetting());
            da.SelectCommand.Parameters.AddWithValue("@nj", YearBox.Text);
            da.SelectCommand.Parameters.AddWithValue("@rxrq", EnrollDateBox.Text);
            DataSet ds = new DataSet();
            da.Fill(ds);
            // Renames each result column whose name equals a mapping tfield, ignoring case, to
            // that row's desc text, so the grid shows those captions.
            DataSet dsTable = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from dataimpexp where actionid='" + action + "'");
            foreach (DataColumn dc in ds.Tables[0].Columns)
            {
                foreach (DataRow dr in dsTable.Tables[0].Rows)
                {
                    if (dc.ColumnName.ToLower() == dr["tfield"].ToString().ToLower())
                        dc.ColumnName = dr["desc"].ToString();
                }
            }
            // The grid is bound to a fresh query every time, so it shows the database state after
            // an import or a delete.
            dgData1.DataSource = ds.Tables[0].DefaultView;
            dgData1.DataBind();
        }
        /// 分页函数
        private void dgData1_PageIndexChanged(object sender, PageEventArgs e)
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
            // The checks run in this order: an empty upload, then the extension, then the save.
            // Each failure shows a message and stops before any database work.
            if (upFile.PostedFile.ContentLength <= 0)
            {
                PageCtrl.ShowMessage(this, "请选择上传的数据文件!");
                return;
            }
            // The extension is taken from the client file name the same way DataImp takes it from
            // the saved name.
            string kz = upFile.PostedFile.FileName.Substring(upFile.PostedFile.FileName.Length - 3, 3).ToUpper();

            if (kz != "DBF" & kz != "XLS" & kz != "MDB" & kz != "XML")
            {
                PageCtrl.ShowMessage(this, "请选择正确的ACCESS/EXCEL/DBF/XML文件!");
                return;
            }
            // An empty result also covers a year folder outside uploadfiles, which is why the
            // message asks for the year.
            sFileName = UploadFile();
            if (sFileName == "")
            {
                PageCtrl.ShowMessage(this, "请输入正确的年度!");
                return;
            }
            //导入数据
            try
            {
                // Errors from DataImp, including the gathered row errors after its rollback, are
                // shown to the user instead of ending the request.
                bool b = DataImp();
                //显示数据
                if (b) BindData();
            }
            catch (Exception err)
            {
                PageCtrl.ShowMessage(this, "导入失败：" + err.Message);
            }
        }

        private void btnClear_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            string ks = "";
            string sql = "";
            string nd = this.YearBox.Text;
            string rxrq = this.EnrollDateBox.Text;

            // param is always "1", so the xwlx filter below is always added.
            string param = "1";

            DataSet dsTable = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from dataimpexp where actionid='" + action + "'");
            // With no mapping the target table is unknown, so nothing is deleted and the grid is
            // not refreshed.
            if (dsTable.Tables[0].Rows.Count <= 0) return;
            ks = dsTable.Tables[0].Rows[0]["ttablename"].ToString();
            SqlCommand cmd = new SqlCommand();
            // "where 1=1" lets each filter be added with a leading " and ".
            sql = "delete from " + ks + " where 1=1";
            // An empty year or date drops that filter. For example, with both boxes blank, every
            // row with xsfl '10', xslb '2' and xwlx '1' is deleted, whatever its year or date.
            if (nd.Trim() != "") { sql += " and nj=@nj"; cmd.Parameters.AddWithValue("@nj", nd); }
            if (rxrq.Trim() != "") { sql += " and rxrq=@rxrq"; cmd.Parameters.AddWithValue("@rxrq", rxrq); }
            sql += " and xsfl='10' and xslb='2'";
            if (param.Trim() != "") sql +=" and xwlx='1' ";
            SqlConnection conn = new SqlConnection(DbConfig.GetSetting());
            try
            {
                conn.Open();
                cmd.Connection = conn;
                cmd.CommandText = sql;
                cmd.ExecuteNonQuery();
            }
            finally
            {
                conn.Close();
            }
            // Refreshes the grid with the same year and date, so after a filtered delete it is
            // normally empty.
            BindData();
        }

    }
}
