/*
 * Builds, in ScriptBuffer, a client-side script that drives a cell-report control called cWeb to
 * fill one sheet of a transcript template per student id and then open a print preview. Page_Load
 * reads a comma-separated id list from session and splits it into batches of 250. It opens the
 * template once per batch, creates a sheet for every id in that batch, and fills each sheet from
 * the student's details plus a stored-procedure dataset. Every data value passes through JsEncode
 * before it is spliced into a quoted script literal. Both session keys are removed at the end, so
 * loading the page again without new keys yields an empty script.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using LogicLayer;

using Infragistics.WebUI.UltraWebGrid;
using System.Data.SqlClient;
using System.Configuration;

namespace Gmis.Grades
{
    public class bsscjdprint1_zgyk : Nsoft.Common.PageBase
    {
        /// <summary>
        /// Holds the result of p_xscjcx_proc for the student being filled and is replaced for every
        /// id. Table 2 is read only at Rows[0] as a per-student summary row. Tables 3, 4 and 5 are
        /// course lists, each written into its own band of template rows.
        /// </summary>
        protected System.Data.DataSet dsXsInfo;
        /// <summary>
        /// Collects every cWeb statement as text, each ending in a semicolon, in the order the
        /// control has to run them: login first, then for each batch the template open, sheet
        /// insertion and sheet copies, then cell writes, then print options and preview.
        /// </summary>
        protected System.Text.StringBuilder ScriptBuffer = new System.Text.StringBuilder();

        /// <summary>
        /// Runs the whole build in one pass. It sets up the batch counts, handles the full 250-id
        /// batches in the first loop and the leftover ids in a second block, and then clears the
        /// session keys. Both per-student blocks write the same cells.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            // i is the template row for a course line, j is the number of full 250-id batches, m
            // is the number of ids left over, n is the count of sheets inserted after the first,
            // and s is the zero-based sheet index of the current id within its batch.
            int i, j, m, n, s, t;
            xjDetails det;
            // xj turns an id into the student detail record det that supplies the category,
            // number, name and the other header fields. zy looks up major details by major code.
            LogicLayer.Student2 xj = new LogicLayer.Student2();
            CultivationMajor zy = new CultivationMajor();
            // The caller must store a comma-separated id list in this session key before this page
            // loads. If the key is missing, the page stays empty.
            if (Session["bsscjdprintid"] == null) return;
            // Ids are used exactly as split, with no trimming or removal of duplicates, so an id
            // listed twice gets two sheets.
            string printID = Session["bsscjdprintid"].ToString();
            PY_ZYDetails zydet;
            string[] tmpPrintid;
            tmpPrintid = printID.Split(',');
            // Appended first so that the control is logged in before any file is opened or any
            // cell is written.
            ScriptBuffer.Append("  cWeb.Login( 'ExampleReportUser','','00000000','0000-0000-0000-0000');");
             #region 初始化
            // Loaded once per request. Only Rows[0]["xxdm"] is read later, to choose between the
            // two credit-total layouts, so syspara needs at least one row. Other checks on the
            // same column query it again inside the loops.
            DataTable dtsysparadt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from syspara").Tables[0];
           

            // Worked example: 600 ids give j = 2 and m = 100, so ids 0 to 499 fill two full
            // templates and ids 500 to 599 fill a third. With exactly 500 ids, m is 0 and the
            // remainder block is skipped.
            j=tmpPrintid.Length/250;//打印表的次数
            m=tmpPrintid.Length%250;//最后一次的行数
            #endregion
            if (j > 0)
            {

                // Covers only the ids that belong to full batches. When the count is a multiple of
                // 250 this loop handles every id.
                for (int j1 = 0; j1 < j * 250; j1++)
                {
                    // True at j1 = 0, 250, 500 and so on, so a fresh template is loaded at the
                    // start of each batch and its sheets are prepared before any cell of that
                    // batch is written.
                    if (j1 % 250 == 0)
                    {
                        ScriptBuffer.Append(@"cWeb.OpenFile('" + UrlBase + @"/celltemplate/cjd_bs_zgyk.cll','');");//装入网报WEB单格文件
                        // One less than the batch size, because the template already brings sheet
                        // 0. CopySheet is then emitted for sheets 1 to 249 with sheet 0 as source,
                        // so every index that s can take (0 to 249) starts from the template's
                        // first sheet.
                        n = 249;

                        ScriptBuffer.Append(@"cWeb.InsertSheet(1," + n + ");");
                        for (int j2 = 1; j2 < 250; j2++)
                            ScriptBuffer.Append(@"cWeb.CopySheet(" + j2 + ",0);");//复制sheet页1
                    }
                    #region 循环得到要打印的表单数据

                    // The position within the batch picks the target sheet. For example, id index
                    // 260 goes to sheet 10 of the second template.
                    s = j1 % 250;//行数
                    det = xj.GetDetails(tmpPrintid[j1]);
                    zydet = zy.GetDetails(det.zydm);
               
                   
                   
                    // @xh carries the current id. @lb carries the syspara cjdsfxsbjg setting, with
                    // null turned into 0. That setting is queried again for every student.
                    SqlParameter[] prams = { new SqlParameter("@xh",  SqlDbType.VarChar), new SqlParameter("@lb", SqlDbType.VarChar)};
                    prams[0].Value = tmpPrintid[j1].ToString();
                    prams[1].Value = PageCtrl.ExecuteScalar(" select isnull(cjdsfxsbjg,0) from syspara ");

                    // The procedure's result shape is fixed by the code below, which indexes
                    // tables 2 to 5 and reads named columns from them.
                    dsXsInfo = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.StoredProcedure, "p_xscjcx_proc",prams);
                    #endregion

                    // Only categories "11" and "13" get their cells filled. A student of any other
                    // category still takes up a sheet, which stays as copied from the template,
                    // and still counts toward the end-of-batch check below, because that check
                    // sits outside this block.
                    if (det.xsfl == "11" || det.xsfl == "13")
                    {
                        #region 博士研究生
                        // The title variant depends on whether the session value bsscjddylb equals
                        // "答辩". Category "13" selects the 硕博连读 wording and "11" selects the plain
                        // doctoral wording. The ApplicationTitle app setting is put in front of
                        // the title.
                        if (ts.IsNull(Session["bsscjddylb"], "").ToString() == "答辩")
                        {
                            if (det.xsfl == "13")
                                ScriptBuffer.Append(@" cWeb.SetCellString(2,2," + s + ",'" + ConfigurationSettings.AppSettings["ApplicationTitle"] + "硕博连读(博)研究生成绩单（答辩）'); ");
                            else
                                ScriptBuffer.Append(@" cWeb.SetCellString(2,2," + s + ",'" + ConfigurationSettings.AppSettings["ApplicationTitle"] + "博士研究生成绩单（答辩）'); ");
                        }
                        else
                        {
                            if (det.xsfl == "13")
                                ScriptBuffer.Append(@" cWeb.SetCellString(2,2," + s + ",'" + ConfigurationSettings.AppSettings["ApplicationTitle"] + "硕博连读(博)研究生成绩单'); ");
                            else
                                ScriptBuffer.Append(@" cWeb.SetCellString(2,2," + s + ",'" + ConfigurationSettings.AppSettings["ApplicationTitle"] + "博士研究生成绩单'); ");
                        }
                        
                        // Header cells of sheet s. As the course loops show by stepping it, the
                        // second argument is the template row: row 4 holds number, name, gender
                        // and schooling length, row 5 holds college and major, and row 6 holds
                        // enrolment date and supervisor.
                        ScriptBuffer.Append(@" cWeb.SetCellString(3,4," + s + ",'" + JsEncode(det.xh) + "'); ");
                        ScriptBuffer.Append(@" cWeb.SetCellString(7,4," + s + ",'" + JsEncode(det.xm) + "'); ");
                        ScriptBuffer.Append(@" cWeb.SetCellString(10,4," + s + ",'" + JsEncode(det.xb) + "'); ");
                        ScriptBuffer.Append(@" cWeb.SetCellString(16,4," + s + ",'" + JsEncode(det.xz) + "年'); ");//学制
                        // The college and major names come from lookups by det.yxsh and det.zydm
                        // rather than from det itself.
                        ScriptBuffer.Append(@" cWeb.SetCellString(3,5," + s + ",'" + JsEncode(CommonData.GetYx(det.yxsh)) + "'); ");//学院
                        ScriptBuffer.Append(@" cWeb.SetCellString(8,5," + s + ",'" + JsEncode(CommonData.GetZy(det.zydm)) + "'); ");//专业
                        #region 入学时间

                        // rxrq is parsed with the server's current culture. If parsing throws, the
                        // empty catch leaves the enrolment cell as the template had it and the
                        // rest of the sheet is still filled.
                        try
                        {
                            ScriptBuffer.Append(@" cWeb.SetCellString(5,6," + s + ",'" + DateTime.Parse(det.rxrq).ToString("yyyy年MM月") + "'); ");
                        }
                        catch
                        { }
                        #endregion
                        // Looks up the supervisor's name by det.dsbh in xk_dsxx. A null dsbh is
                        // sent as DBNull and matches no row, so the cell gets the "" fallback in
                        // that case and whenever no row is found.
                        ScriptBuffer.Append(@" cWeb.SetCellString(9,6," + s + ",'" + JsEncode(ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text, "select dsxm from xk_dsxx where dsbh=@dsbh", new SqlParameter[] { new SqlParameter("@dsbh", (object)det.dsbh ?? DBNull.Value) }), "")) + "'); ");//指导老师姓名

                        #region 得到课程数据
                        // l counts the course lines written from table 3 and i = l + 8 maps them
                        // to rows 8 to 11, which gives at most four lines. Rows past that limit
                        // are skipped, but the loop still runs over them. For example, six rows
                        // put lines into rows 8 to 11 and drop the fifth and sixth.
                        int l = 0;
                        foreach (DataRow dr in dsXsInfo.Tables[3].Rows)
                        {
                            i = l + 8;
                            if (i <= 11)
                            {
                                // Each course line uses column 3 for the name, 7 for the hours, 8
                                // for the credits, 9 for the term and 10 for the grade.
                                ScriptBuffer.Append(@" cWeb.SetCellString(3," + i.ToString() + "," + s + ",'" + JsEncode(dr["kcmc"]) + "'); ");
                                ScriptBuffer.Append(@" cWeb.SetCellString(7," + i.ToString() + "," + s + ",'" + JsEncode(dr["xs"]) + "'); ");
                                // Credits are written only when present, and through SetCellDouble
                                // as a bare unquoted number, so the cell holds a numeric value
                                // rather than text.
                                if (dr["kcxf"].ToString() != "")
                                    ScriptBuffer.Append(@" cWeb.SetCellDouble(8," + i.ToString() + "," + s + "," + dr["kcxf"].ToString() + "); ");
                                ScriptBuffer.Append(@" cWeb.SetCellString(9," + i.ToString() + "," + s + ",'" + JsEncode(dr["xxxq"]) + "'); ");
                                ScriptBuffer.Append(@" cWeb.SetCellString(10," + i.ToString() + "," + s + ",'" + JsEncode(dr["cj"]) + "'); ");

                                // Column 11 receives the grade attribute cjsx only when syspara's
                                // xxdm equals one of two specific codes. The scalar query runs
                                // again for every course row.
                                if (SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text, "select isnull(xxdm,0) from syspara ").ToString() == "10273")//增加成绩属性打印
                                    ScriptBuffer.Append(@" cWeb.SetCellString(11," + i.ToString() + "," + s + ",'" + JsEncode(dr["cjsx"]) + "'); ");
                                if (SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text, "select isnull(xxdm,0) from syspara ").ToString() == "10344")
                                    ScriptBuffer.Append(@" cWeb.SetCellString(11," + i.ToString() + "," + s + ",'" + JsEncode(dr["cjsx"]) + "'); ");
                                l++;
                            }
                        }

                        i = 0;
                        l = 0;
                        // Same layout for table 4: i = l + 12 limits it to rows 12 to 19, which is
                        // eight lines, right below table 3's band.
                        foreach (DataRow dr in dsXsInfo.Tables[4].Rows)
                        {
                            i = l + 12;
                            if (i <= 19)
                            {
                                ScriptBuffer.Append(@" cWeb.SetCellString(3," + i.ToString() + "," + s + ",'" + JsEncode(dr["kcmc"]) + "'); ");
                                ScriptBuffer.Append(@" cWeb.SetCellString(7," + i.ToString() + "," + s + ",'" + JsEncode(dr["xs"]) + "'); ");
                                if (dr["kcxf"].ToString() != "")
                                    ScriptBuffer.Append(@" cWeb.SetCellDouble(8," + i.ToString() + "," + s + "," + dr["kcxf"].ToString() + "); ");
                                ScriptBuffer.Append(@" cWeb.SetCellString(9," + i.ToString() + "," + s + ",'" + JsEncode(dr["xxxq"]) + "'); ");
                                ScriptBuffer.Append(@" cWeb.SetCellString(10," + i.ToString() + "," + s + ",'" + JsEncode(dr["cj"]) + "'); ");
                                if (SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text, "select isnull(xxdm,0) from syspara ").ToString() == "10273")
                                    ScriptBuffer.Append(@" cWeb.SetCellString(11," + i.ToString() + "," + s + ",'" + JsEncode(dr["cjsx"]) + "'); ");
                                if (SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text, "select isnull(xxdm,0) from syspara ").ToString() == "10344")
                                    ScriptBuffer.Append(@" cWeb.SetCellString(11," + i.ToString() + "," + s + ",'" + JsEncode(dr["cjsx"]) + "'); ");
                                l++;
                            }
                        }

                        i = 0;
                        l = 0;
                        // Same layout for table 5: i = l + 20 limits it to rows 20 to 34, which is
                        // fifteen lines. Row 35 and the rows below it are used for the summary
                        // cells written next.
                        foreach (DataRow dr in dsXsInfo.Tables[5].Rows)
                        {
                            i = l + 20;
                            if (i <= 34)
                            {
                                ScriptBuffer.Append(@" cWeb.SetCellString(3," + i.ToString() + "," + s + ",'" + JsEncode(dr["kcmc"]) + "'); ");
                                ScriptBuffer.Append(@" cWeb.SetCellString(7," + i.ToString() + "," + s + ",'" + JsEncode(dr["xs"]) + "'); ");
                                if (dr["kcxf"].ToString() != "")
                                    ScriptBuffer.Append(@" cWeb.SetCellDouble(8," + i.ToString() + "," + s + "," + dr["kcxf"].ToString() + "); ");
                                ScriptBuffer.Append(@" cWeb.SetCellString(9," + i.ToString() + "," + s + ",'" + JsEncode(dr["xxxq"]) + "'); ");
                                ScriptBuffer.Append(@" cWeb.SetCellString(10," + i.ToString() + "," + s + ",'" + JsEncode(dr["cj"]) + "'); ");
                                if (SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text, "select isnull(xxdm,0) from syspara ").ToString() == "10273")
                                    ScriptBuffer.Append(@" cWeb.SetCellString(11," + i.ToString() + "," + s + ",'" + JsEncode(dr["cjsx"]) + "'); ");
                                if (SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text, "select isnull(xxdm,0) from syspara ").ToString() == "10344")
                                    ScriptBuffer.Append(@" cWeb.SetCellString(11," + i.ToString() + "," + s + ",'" + JsEncode(dr["cjsx"]) + "'); ");
                                l++;
                            }
                        }

                        #endregion
                        //学位课点评
                        if (SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text, "select isnull(xxdm,0) from syspara ").ToString() == "10488")
                            ScriptBuffer.Append(@" cWeb.SetCellString(9,36," + s + ",'" + JsEncode(dsXsInfo.Tables[2].Rows[0]["xwkpjcj"]) + "'); ");
                        // The cached xxdm picks the credit-total layout. One code adds two extra
                        // credit kinds and maps pass or fail results to wording. Every other value
                        // adds three credit kinds and copies result columns as they are.
                        if (dtsysparadt.Rows[0]["xxdm"].ToString() == "10058")
                        {
                            decimal zxf = 0;
                            decimal yxzxf = 0;
                            // Nulls are converted to '0' and the values to int inside SQL, so when
                            // a row exists, decimal.Parse below always receives an integer string.
                            DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select convert(int,isnull(xsbgxf,'0')) xsbgxf ,convert(int,isnull(wxydbgxf,'0')) wxydbgxf  from py_sjhjxshdxf where xh=@xh", new SqlParameter[] { new SqlParameter("@xh", (object)det.xh ?? DBNull.Value) }).Tables[0];
                            if (dt.Rows.Count > 0)
                            {
                                // An empty yxzxf, which includes DBNull after ToString, counts as
                                // 0. Any other non-numeric text would throw from decimal.Parse and
                                // stop the whole page build.
                                if (dsXsInfo.Tables[2].Rows[0]["yxzxf"].ToString() == "")
                                    yxzxf = 0;
                                else
                                    yxzxf = decimal.Parse(dsXsInfo.Tables[2].Rows[0]["yxzxf"].ToString());
                                // Worked example: yxzxf "30", wxydbgxf 1 and xsbgxf 2 give zxf =
                                // 33. When the student has no py_sjhjxshdxf row, the else branch
                                // uses yxzxf alone.
                                zxf += yxzxf + decimal.Parse(dt.Rows[0]["wxydbgxf"].ToString()) + decimal.Parse(dt.Rows[0]["xsbgxf"].ToString());
                            }
                            else
                            {
                                if (dsXsInfo.Tables[2].Rows[0]["yxzxf"].ToString() == "")
                                    yxzxf = 0;
                                else
                                    yxzxf = decimal.Parse(dsXsInfo.Tables[2].Rows[0]["yxzxf"].ToString());
                                zxf = yxzxf;
                            }

                            // The computed total goes to column 11 of row 35.
                            ScriptBuffer.Append(@" cWeb.SetCellString(11,35," + s + ",'" + zxf.ToString() + "'); ");

                            // The cell is cleared first and then written. "合格" becomes "通过", "不合格"
                            // becomes "未通过", and any other result, empty included, is written
                            // encoded as it is.
                            ScriptBuffer.Append(@" cWeb.SetCellString(5,35," + s + ",''); ");
                            if (dsXsInfo.Tables[2].Rows[0]["xsbgcj"].ToString() == "合格")
                                ScriptBuffer.Append(@" cWeb.SetCellString(5,35," + s + ",'通过'); ");
                            else
                                if (dsXsInfo.Tables[2].Rows[0]["xsbgcj"].ToString() == "不合格")
                                    ScriptBuffer.Append(@" cWeb.SetCellString(5,35," + s + ",'未通过'); ");
                                else
                                    ScriptBuffer.Append(@" cWeb.SetCellString(5,35," + s + ",'" + JsEncode(dsXsInfo.Tables[2].Rows[0]["xsbgcj"]) + "'); ");
                            // Row 36 applies the same pass or fail mapping to wxydbgcj.
                            ScriptBuffer.Append(@" cWeb.SetCellString(5,36," + s + ",''); ");
                            if (dsXsInfo.Tables[2].Rows[0]["wxydbgcj"].ToString() == "合格")
                                ScriptBuffer.Append(@" cWeb.SetCellString(5,36," + s + ",'通过'); ");
                            else
                                if (dsXsInfo.Tables[2].Rows[0]["wxydbgcj"].ToString() == "不合格")
                                    ScriptBuffer.Append(@" cWeb.SetCellString(5,36," + s + ",'未通过'); ");
                                else
                                    ScriptBuffer.Append(@" cWeb.SetCellString(5,36," + s + ",'" + JsEncode(dsXsInfo.Tables[2].Rows[0]["wxydbgcj"]) + "'); ");

                        }
                        else
                        {
                            decimal zxf = 0;
                            decimal yxzxf = 0;
                            // This layout adds shsjxf, jxsjxf and xsbgxf. For example, yxzxf 30
                            // with 1, 1 and 2 gives zxf = 34.
                            DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select convert(int,isnull(shsjxf,'0')) shsjxf,convert(int,isnull(jxsjxf,'0')) jxsjxf, convert(int,isnull(xsbgxf,'0')) xsbgxf from py_sjhjxshdxf where xh=@xh", new SqlParameter[] { new SqlParameter("@xh", (object)det.xh ?? DBNull.Value) }).Tables[0];

                            if (dt.Rows.Count > 0)
                            {
                                if (dsXsInfo.Tables[2].Rows[0]["yxzxf"].ToString() == "")
                                    yxzxf = 0;
                                else
                                    yxzxf = decimal.Parse(dsXsInfo.Tables[2].Rows[0]["yxzxf"].ToString());
                                zxf += yxzxf + decimal.Parse(dt.Rows[0]["shsjxf"].ToString()) + decimal.Parse(dt.Rows[0]["jxsjxf"].ToString()) + decimal.Parse(dt.Rows[0]["xsbgxf"].ToString());
                            }
                            else
                            {
                                if (dsXsInfo.Tables[2].Rows[0]["yxzxf"].ToString() == "")
                                    yxzxf = 0;
                                else
                                    yxzxf = decimal.Parse(dsXsInfo.Tables[2].Rows[0]["yxzxf"].ToString());
                                zxf = yxzxf;
                            }                        

                            // The computed total goes to (11,35). Cell (9,35) gets the procedure's
                            // own zxf column, so the two totals sit side by side, and rows 35 to
                            // 37 of column 5 get jxsjcj, sjkcj and xsbgcj without any wording
                            // mapping.
                            ScriptBuffer.Append(@" cWeb.SetCellString(11,35," + s + ",''); ");
                            ScriptBuffer.Append(@" cWeb.SetCellString(11,35," + s + ",'" + zxf.ToString() + "'); ");
                           
                            ScriptBuffer.Append(@" cWeb.SetCellString(9,35," + s + ",''); ");

                            ScriptBuffer.Append(@" cWeb.SetCellString(9,35," + s + ",'" + JsEncode(dsXsInfo.Tables[2].Rows[0]["zxf"]) + "'); ");
                            ScriptBuffer.Append(@" cWeb.SetCellString(5,35," + s + ",'" + JsEncode(dsXsInfo.Tables[2].Rows[0]["jxsjcj"]) + "'); ");
                            ScriptBuffer.Append(@" cWeb.SetCellString(5,36," + s + ",'" + JsEncode(dsXsInfo.Tables[2].Rows[0]["sjkcj"]) + "'); ");
                            ScriptBuffer.Append(@" cWeb.SetCellString(5,37," + s + ",'" + JsEncode(dsXsInfo.Tables[2].Rows[0]["xsbgcj"]) + "'); ");
                        }
                        #endregion
                    }

                        #region 输出
                        // True after the 250th id of a batch (j1 = 249, 499, and so on), so each
                        // full template gets its print options and preview before the next
                        // OpenFile replaces it.
                        if ((j1 + 1) % 250 == 0)
                        {
                            ScriptBuffer.Append(@"cWeb.PrintSetSheetOpt(3);");
                            ScriptBuffer.Append(@"cWeb.PrintPreview(0,0);");
                        }
                        #endregion
                }
            }
            // Handles the 1 to 249 ids left after the full batches, all in one template.
            if (m > 0)
            {
                ScriptBuffer.Append(@"cWeb.OpenFile('" + UrlBase + @"/celltemplate/cjd_bs_zgyk.cll','');");//装入网报WEB单格文件
                // The same sheet setup as for a full batch, sized to the remainder. With m = 100,
                // n is 99 and copies go to sheets 1 to 99. With m = 1, n is 0 and no copy is
                // emitted, so only the template's own sheet is used.
                n = m - 1;

                ScriptBuffer.Append(@"cWeb.InsertSheet(1," + n + ");");
                for (int j3 = 1; j3 < m; j3++)
                    ScriptBuffer.Append(@"cWeb.CopySheet(" + j3 + ",0);");//复制sheet页1

                // Starts right after the full batches. Since j * 250 is a multiple of 250, s = j1
                // % 250 runs from 0 to m - 1, matching the sheets just set up. With 600 ids, j1
                // runs from 500 to 599 and s from 0 to 99.
                for (int j1 = j * 250; j1 < tmpPrintid.Length; j1++)
                {
                    #region 循环得到要打印的表单数据
                    s = j1 % 250;//行数
                    // From here on the remainder block writes exactly the same cells as the
                    // full-batch loop. The two copies have to change together for full and
                    // remainder batches to print alike.
                    det = xj.GetDetails(tmpPrintid[j1]);
                    zydet = zy.GetDetails(det.zydm);

                   
 
                    SqlParameter[] prams = { new SqlParameter("@xh",  SqlDbType.VarChar), new SqlParameter("@lb", SqlDbType.VarChar)};
                    prams[0].Value = tmpPrintid[j1].ToString();
                    prams[1].Value = PageCtrl.ExecuteScalar(" select isnull(cjdsfxsbjg,0) from syspara ");
                    dsXsInfo = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.StoredProcedure, "p_xscjcx_proc",prams);
                    #endregion

                    // As in the full-batch loop, only categories "11" and "13" are filled and
                    // other ids keep a template-only sheet.
                    if (det.xsfl == "11" || det.xsfl == "13")
                    {
                        #region 博士研究生
                        if (ts.IsNull(Session["bsscjddylb"], "").ToString() == "答辩")
                        {
                            if (det.xsfl == "13")
                                ScriptBuffer.Append(@" cWeb.SetCellString(2,2," + s + ",'" + ConfigurationSettings.AppSettings["ApplicationTitle"] + "硕博连读(博)研究生成绩单（答辩）'); ");
                            else
                                ScriptBuffer.Append(@" cWeb.SetCellString(2,2," + s + ",'" + ConfigurationSettings.AppSettings["ApplicationTitle"] + "博士研究生成绩单（答辩）'); ");
                        }
                        else
                        {
                            if (det.xsfl == "13")
                                ScriptBuffer.Append(@" cWeb.SetCellString(2,2," + s + ",'" + ConfigurationSettings.AppSettings["ApplicationTitle"] + "硕博连读(博)研究生成绩单'); ");
                            else
                                ScriptBuffer.Append(@" cWeb.SetCellString(2,2," + s + ",'" + ConfigurationSettings.AppSettings["ApplicationTitle"] + "博士研究生成绩单'); ");
                        }
                        ScriptBuffer.Append(@" cWeb.SetCellString(3,4," + s + ",'" + JsEncode(det.xh) + "'); ");
                        ScriptBuffer.Append(@" cWeb.SetCellString(7,4," + s + ",'" + JsEncode(det.xm) + "'); ");
                        ScriptBuffer.Append(@" cWeb.SetCellString(10,4," + s + ",'" + JsEncode(det.xb) + "'); ");
                        ScriptBuffer.Append(@" cWeb.SetCellString(16,4," + s + ",'" + JsEncode(det.xz) + "年'); ");//学制
                        ScriptBuffer.Append(@" cWeb.SetCellString(3,5," + s + ",'" + JsEncode(CommonData.GetYx(det.yxsh)) + "'); ");//学院
                        ScriptBuffer.Append(@" cWeb.SetCellString(8,5," + s + ",'" + JsEncode(CommonData.GetZy(det.zydm)) + "'); ");//专业
                        #region 入学时间

                        try
                        {
                            ScriptBuffer.Append(@" cWeb.SetCellString(5,6," + s + ",'" + DateTime.Parse(det.rxrq).ToString("yyyy年MM月") + "'); ");
                        }
                        catch
                        { }
                        #endregion
                        ScriptBuffer.Append(@" cWeb.SetCellString(9,6," + s + ",'" + JsEncode(ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text, "select dsxm from xk_dsxx where dsbh=@dsbh", new SqlParameter[] { new SqlParameter("@dsbh", (object)det.dsbh ?? DBNull.Value) }), "")) + "'); ");//指导老师姓名

                        #region 得到课程数据
                        // Same row bands as before: table 3 fills rows 8 to 11, table 4 rows 12 to
                        // 19, and table 5 rows 20 to 34.
                        int l = 0;
                        foreach (DataRow dr in dsXsInfo.Tables[3].Rows)
                        {
                            i = l + 8;
                            if (i <= 11)
                            {
                                ScriptBuffer.Append(@" cWeb.SetCellString(3," + i.ToString() + "," + s + ",'" + JsEncode(dr["kcmc"]) + "'); ");
                                ScriptBuffer.Append(@" cWeb.SetCellString(7," + i.ToString() + "," + s + ",'" + JsEncode(dr["xs"]) + "'); ");
                                if (dr["kcxf"].ToString() != "")
                                    ScriptBuffer.Append(@" cWeb.SetCellDouble(8," + i.ToString() + "," + s + "," + dr["kcxf"].ToString() + "); ");
                                ScriptBuffer.Append(@" cWeb.SetCellString(9," + i.ToString() + "," + s + ",'" + JsEncode(dr["xxxq"]) + "'); ");
                                ScriptBuffer.Append(@" cWeb.SetCellString(10," + i.ToString() + "," + s + ",'" + JsEncode(dr["cj"]) + "'); ");

                                if (SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text, "select isnull(xxdm,0) from syspara ").ToString() == "10273")//增加成绩属性打印
                                    ScriptBuffer.Append(@" cWeb.SetCellString(11," + i.ToString() + "," + s + ",'" + JsEncode(dr["cjsx"]) + "'); ");
                                if (SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text, "select isnull(xxdm,0) from syspara ").ToString() == "10344")
                                    ScriptBuffer.Append(@" cWeb.SetCellString(11," + i.ToString() + "," + s + ",'" + JsEncode(dr["cjsx"]) + "'); ");
                                l++;
                            }
                        }

                        i = 0;
                        l = 0;
                        foreach (DataRow dr in dsXsInfo.Tables[4].Rows)
                        {
                            i = l + 12;
                            if (i <= 19)
                            {
                                ScriptBuffer.Append(@" cWeb.SetCellString(3," + i.ToString() + "," + s + ",'" + JsEncode(dr["kcmc"]) + "'); ");
                                ScriptBuffer.Append(@" cWeb.SetCellString(7," + i.ToString() + "," + s + ",'" + JsEncode(dr["xs"]) + "'); ");
                                if (dr["kcxf"].ToString() != "")
                                    ScriptBuffer.Append(@" cWeb.SetCellDouble(8," + i.ToString() + "," + s + "," + dr["kcxf"].ToString() + "); ");
                                ScriptBuffer.Append(@" cWeb.SetCellString(9," + i.ToString() + "," + s + ",'" + JsEncode(dr["xxxq"]) + "'); ");
                                ScriptBuffer.Append(@" cWeb.SetCellString(10," + i.ToString() + "," + s + ",'" + JsEncode(dr["cj"]) + "'); ");
                                if (SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text, "select isnull(xxdm,0) from syspara ").ToString() == "10273")
                                    ScriptBuffer.Append(@" cWeb.SetCellString(11," + i.ToString() + "," + s + ",'" + JsEncode(dr["cjsx"]) + "'); ");
                                if (SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text, "select isnull(xxdm,0) from syspara ").ToString() == "10344")
                                    ScriptBuffer.Append(@" cWeb.SetCellString(11," + i.ToString() + "," + s + ",'" + JsEncode(dr["cjsx"]) + "'); ");
                                l++;
                            }
                        }

                        i = 0;
                        l = 0;
                        foreach (DataRow dr in dsXsInfo.Tables[5].Rows)
                        {
                            i = l + 20;
                            if (i <= 34)
                            {
                                ScriptBuffer.Append(@" cWeb.SetCellString(3," + i.ToString() + "," + s + ",'" + JsEncode(dr["kcmc"]) + "'); ");
                                ScriptBuffer.Append(@" cWeb.SetCellString(7," + i.ToString() + "," + s + ",'" + JsEncode(dr["xs"]) + "'); ");
                                if (dr["kcxf"].ToString() != "")
                                    ScriptBuffer.Append(@" cWeb.SetCellDouble(8," + i.ToString() + "," + s + "," + dr["kcxf"].ToString() + "); ");
                                ScriptBuffer.Append(@" cWeb.SetCellString(9," + i.ToString() + "," + s + ",'" + JsEncode(dr["xxxq"]) + "'); ");
                                ScriptBuffer.Append(@" cWeb.SetCellString(10," + i.ToString() + "," + s + ",'" + JsEncode(dr["cj"]) + "'); ");
                                if (SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text, "select isnull(xxdm,0) from syspara ").ToString() == "10273")
                                    ScriptBuffer.Append(@" cWeb.SetCellString(11," + i.ToString() + "," + s + ",'" + JsEncode(dr["cjsx"]) + "'); ");
                                if (SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text, "select isnull(xxdm,0) from syspara ").ToString() == "10344")
                                    ScriptBuffer.Append(@" cWeb.SetCellString(11," + i.ToString() + "," + s + ",'" + JsEncode(dr["cjsx"]) + "'); ");
                                l++;
                            }
                        }

                        #endregion
                        //学位课点评
                      
                        if (SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text, "select isnull(xxdm,0) from syspara ").ToString() == "10488")
                            ScriptBuffer.Append(@" cWeb.SetCellString(9,36," + s + ",'" + JsEncode(dsXsInfo.Tables[2].Rows[0]["xwkpjcj"]) + "'); ");
                        // Same choice of credit-total layout by the cached xxdm, with the same
                        // formulas and cells as the full-batch loop.
                        if (dtsysparadt.Rows[0]["xxdm"].ToString() == "10058")
                        {
                            decimal zxf = 0;
                            decimal yxzxf = 0;
                            DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select convert(int,isnull(xsbgxf,'0')) xsbgxf ,convert(int,isnull(wxydbgxf,'0')) wxydbgxf  from py_sjhjxshdxf where xh=@xh", new SqlParameter[] { new SqlParameter("@xh", (object)det.xh ?? DBNull.Value) }).Tables[0];
                            if (dt.Rows.Count > 0)
                            {
                                if (dsXsInfo.Tables[2].Rows[0]["yxzxf"].ToString() == "")
                                    yxzxf = 0;
                                else
                                    yxzxf = decimal.Parse(dsXsInfo.Tables[2].Rows[0]["yxzxf"].ToString());
                                zxf += yxzxf + decimal.Parse(dt.Rows[0]["wxydbgxf"].ToString()) + decimal.Parse(dt.Rows[0]["xsbgxf"].ToString());
                            }
                            else
                            {
                                if (dsXsInfo.Tables[2].Rows[0]["yxzxf"].ToString() == "")
                                    yxzxf = 0;
                                else
                                    yxzxf = decimal.Parse(dsXsInfo.Tables[2].Rows[0]["yxzxf"].ToString());
                                zxf = yxzxf;
                            }

                            ScriptBuffer.Append(@" cWeb.SetCellString(11,35," + s + ",'" + zxf.ToString() + "'); ");

                            ScriptBuffer.Append(@" cWeb.SetCellString(5,35," + s + ",''); ");
                            if (dsXsInfo.Tables[2].Rows[0]["xsbgcj"].ToString() == "合格")
                                ScriptBuffer.Append(@" cWeb.SetCellString(5,35," + s + ",'通过'); ");
                            else
                                if (dsXsInfo.Tables[2].Rows[0]["xsbgcj"].ToString() == "不合格")
                                    ScriptBuffer.Append(@" cWeb.SetCellString(5,35," + s + ",'未通过'); ");
                                else
                                    ScriptBuffer.Append(@" cWeb.SetCellString(5,35," + s + ",'" + JsEncode(dsXsInfo.Tables[2].Rows[0]["xsbgcj"]) + "'); ");
                            ScriptBuffer.Append(@" cWeb.SetCellString(5,36," + s + ",''); ");
                            if (dsXsInfo.Tables[2].Rows[0]["wxydbgcj"].ToString() == "合格")
                                ScriptBuffer.Append(@" cWeb.SetCellString(5,36," + s + ",'通过'); ");
                            else
                                if (dsXsInfo.Tables[2].Rows[0]["wxydbgcj"].ToString() == "不合格")
                                    ScriptBuffer.Append(@" cWeb.SetCellString(5,36," + s + ",'未通过'); ");
                                else
                                    ScriptBuffer.Append(@" cWeb.SetCellString(5,36," + s + ",'" + JsEncode(dsXsInfo.Tables[2].Rows[0]["wxydbgcj"]) + "'); ");

                        }
                        else
                        {
                            decimal zxf = 0;
                            decimal yxzxf = 0;
                            DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select convert(int,isnull(shsjxf,'0')) shsjxf,convert(int,isnull(jxsjxf,'0')) jxsjxf, convert(int,isnull(xsbgxf,'0')) xsbgxf from py_sjhjxshdxf where xh=@xh", new SqlParameter[] { new SqlParameter("@xh", (object)det.xh ?? DBNull.Value) }).Tables[0];
                            if (dt.Rows.Count > 0)
                            {
                                if (dsXsInfo.Tables[2].Rows[0]["yxzxf"].ToString() == "")
                                    yxzxf = 0;
                                else
                                    yxzxf = decimal.Parse(dsXsInfo.Tables[2].Rows[0]["yxzxf"].ToString());
                                zxf += yxzxf + decimal.Parse(dt.Rows[0]["shsjxf"].ToString()) + decimal.Parse(dt.Rows[0]["jxsjxf"].ToString()) + decimal.Parse(dt.Rows[0]["xsbgxf"].ToString());
                            }
                            else
                            {
                                if (dsXsInfo.Tables[2].Rows[0]["yxzxf"].ToString() == "")
                                    yxzxf = 0;
                                else
                                    yxzxf = decimal.Parse(dsXsInfo.Tables[2].Rows[0]["yxzxf"].ToString());
                                zxf = yxzxf;
                            }

                             
                            ScriptBuffer.Append(@" cWeb.SetCellString(11,35," + s + ",''); ");
                            ScriptBuffer.Append(@" cWeb.SetCellString(11,35," + s + ",'" + zxf.ToString() + "'); ");

                            ScriptBuffer.Append(@" cWeb.SetCellString(9,35," + s + ",''); ");

                            ScriptBuffer.Append(@" cWeb.SetCellString(9,35," + s + ",'" + JsEncode(dsXsInfo.Tables[2].Rows[0]["zxf"]) + "'); ");
                            ScriptBuffer.Append(@" cWeb.SetCellString(5,35," + s + ",'" + JsEncode(dsXsInfo.Tables[2].Rows[0]["jxsjcj"]) + "'); ");
                            ScriptBuffer.Append(@" cWeb.SetCellString(5,36," + s + ",'" + JsEncode(dsXsInfo.Tables[2].Rows[0]["sjkcj"]) + "'); ");
                            ScriptBuffer.Append(@" cWeb.SetCellString(5,37," + s + ",'" + JsEncode(dsXsInfo.Tables[2].Rows[0]["xsbgcj"]) + "'); ");
                        }
                        #endregion
                    }
                }
                #region 输出
                    // Emitted once after the loop, because the remainder is a single template. In
                    // the full-batch loop the same pair is emitted at each batch boundary.
                    ScriptBuffer.Append(@"cWeb.PrintSetSheetOpt(3);");
                    ScriptBuffer.Append(@"cWeb.PrintPreview(0,0);");
                #endregion
            }

            // Reached only when the id key was present, since a missing key returns early. Any
            // exception thrown earlier in the method, for example from decimal.Parse, skips both
            // removals and leaves the keys in session.
            this.Session.Remove("bsscjddylb");
            this.Session.Remove("bsscjdprintid");
        }

        private static string JsEncode(object value)
        {
            // DBNull.ToString() returns "", so empty database fields also come out as empty text.
            string text = value == null ? "" : value.ToString();
            System.Text.StringBuilder sb = new System.Text.StringBuilder(text.Length);
            foreach (char c in text)
            {
                if (c == '\'' || c == '"' || c == '\\' || c == '<' || c == '>' || c == '&' || c < ' ' || c == '\u2028' || c == '\u2029')
                    sb.AppendFormat("\\u{0:x4}", (int)c);
                else
                    sb.Append(c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Runs during Init, so Page_Load is attached to Load before the Load event is raised.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            InitializeComponent();
            base.OnInit(e);
        }
        
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {    
            this.Load += new System.EventHandler(this.Page_Load);

        }
    }
}
