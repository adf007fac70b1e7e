/*
 * Builds, on page load, a JavaScript string of calls on a client-side report object named cWeb
 * that fills one transcript sheet per student and opens a print preview. The student keys come
 * from a comma-separated session value. Each key drives a student-details lookup, the stored
 * procedure p_xscjcx_proc and several small queries, and the results are written into cells of a
 * sheet built from the cjd_ss.cll template. Keys are handled in batches of 250: each full batch
 * reopens the template and ends with a preview call, and one partial batch follows the full ones.
 * The finished text stays in ScriptBuffer, and values such as names and grades pass through
 * JsEncode before they are quoted into the script.
 */
namespace Gmis.Grades
{
    using GmisData;
    using LogicLayer;
    using Nsoft.Common;
    using System;
    using System.Configuration;
    using System.Data;
    using System.Data.SqlClient;
    using System.IO;
    using System.Text;

    /// <summary>
    /// Page whose own output is the script text in ScriptBuffer. All the work happens in Page_Load,
    /// which OnInit attaches to the Load event.
    /// </summary>
    public class ssscjdprint1 : PageBase
    {
        /// <summary>
        /// Result of p_xscjcx_proc for the student being written, replaced on every iteration. The
        /// code reads Tables[0] as the first block of course rows (sheet rows 8 to 23), Tables[1]
        /// as the second block (rows 24 to 39), and row 0 of Tables[2] as the summary values
        /// written to rows 40 to 42.
        /// </summary>
        protected DataSet dsXsInfo;
        /// <summary>
        /// Accumulates the script as one long run of statements, each ending in a semicolon, in the
        /// order the control must run them. Because it is protected, it can be reached from the
        /// page class that ASP.NET generates from the markup, which derives from this class.
        /// </summary>
        protected StringBuilder ScriptBuffer = new StringBuilder();

        /// <summary>
        /// If the session key is missing, nothing is appended and the buffer stays empty. Otherwise
        /// the order of the emitted script matters: Login first, then for each batch OpenFile,
        /// sheet creation, the cell writes and the print calls. This order ensures that every write
        /// names a sheet index created earlier in the same file.
        /// </summary>
        private void Page_Load(object sender, EventArgs e)
        {
            if (this.Session["ssscjdprintid"] == null) return;
            // The list is split on commas only. Spaces around keys are kept, and an empty entry
            // between two commas still counts as a key and takes its own sheet index.
            string[] ids = this.Session["ssscjdprintid"].ToString().Split(new char[] { ',' });
            // Emitted once, ahead of every OpenFile, so the login call comes before any batch is
            // loaded.
            this.ScriptBuffer.Append("  cWeb.Login( 'REPORT_USER','','LICENSE_ID','LICENSE_KEY');");
            // syspara is read once here, and its first row is assumed to exist. Its xxdm column
            // decides the title-cell layout and the credit branch below, while other checks of the
            // same column query the table again inline.
            DataTable sysParams = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from syspara").Tables[0];
            // Batch arithmetic for 600 keys: fullBatches = 2 and remainder = 100, so keys 0 to 499
            // fill two files of 250 sheets each and keys 500 to 599 fill a third file of 100
            // sheets. With exactly 500 keys, the remainder block is skipped.
            int fullBatches = ids.Length / 250;
            int remainder = ids.Length % 250;
            if (fullBatches > 0)
            {
                // i covers only the keys in full batches. Keys from fullBatches * 250 onward are
                // left to the remainder block.
                for (int i = 0; i < (fullBatches * 250); i++)
                {
                    int lastSheet;
                    // At the start of each batch (i = 0, 250, 500, ...) the template is opened
                    // again, so each batch is written into a fresh copy of cjd_ss.cll.
                    if ((i % 250) == 0)
                    {
                        this.ScriptBuffer.Append("cWeb.OpenFile('../celltemplate/cjd_ss.cll','');");
                        lastSheet = 249;
                        // Sheets 1 to 249 are inserted, and each then gets a CopySheet call with
                        // sheet 0, the sheet the template opened with. This gives the batch one
                        // sheet index for each of its 250 keys before any student cell is written.
                        this.ScriptBuffer.Append("cWeb.InsertSheet(1," + lastSheet + ");");
                        for (int m = 1; m < 250; m++)
                        {
                            this.ScriptBuffer.Append("cWeb.CopySheet(" + m + ",0);");
                        }
                    }
                    // Sheet index within the batch; for example, i = 251 gives sheet 1 of the
                    // second batch. It is the third argument of each cell call below. The first
                    // two are column and row, as the row loops show by varying the second.
                    int sheet = i % 250;
                    // Details for the same key. The fields xh, xm, xb, xz, yxsh, zydm, rxrq, dsbh,
                    // xsfl and xslb are read below.
                    xjDetails details = new Student2().GetDetails(ids[i]);
                    SqlParameter[] parameters = new SqlParameter[] { new SqlParameter("@xh", SqlDbType.VarChar), new SqlParameter("@lb", SqlDbType.VarChar) };
                    parameters[0].Value = ids[i].ToString();
                    // @lb is syspara's cjdsfxsbjg, with NULL turned into 0 by isnull. It is
                    // queried again for every student.
                    parameters[1].Value = PageCtrl.ExecuteScalar(" select isnull(cjdsfxsbjg,0) from syspara ");
                    // Overwrites the previous student's data, so every table read below refers to
                    // this student.
                    this.dsXsInfo = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.StoredProcedure, "p_xscjcx_proc", parameters);
                    // Only students whose xsfl is "10" or "12" and whose xslb is not "D" in either
                    // letter case get content. Other students leave their sheet as copied, but
                    // they still use up an index, so later students keep their positions.
                    if (((details.xsfl == "10") || (details.xsfl == "12")) && (details.xslb.ToUpper() != "D"))
                    {
                        // When syspara xxdm is "10504", the title goes in cell (4,2) and the photo
                        // in (2,2). For any other value, the title goes in (2,2) and no photo is
                        // placed.
                        if (sysParams.Rows[0]["xxdm"].ToString() == "10504")
                        {
                            this.ScriptBuffer.Append(" cWeb.SetCellString(4,2," + sheet + ",''); ");
                            // The session value ssscjddylb equal to "答辩" selects the two titles
                            // ending in （答辩）. Then xsfl "10" picks the 硕士 text and "12", the only
                            // other value that reaches here, picks the 硕博连读(硕) text. A missing
                            // session value is read with "" as the ts.IsNull fallback and so gives
                            // the plain titles.
                            if (PageBase.ts.IsNull(this.Session["ssscjddylb"], "").ToString() == "答辩")
                            {
                                if (details.xsfl == "10")
                                {
                                    this.ScriptBuffer.Append(" cWeb.SetCellString(4,2," + sheet + ",'" + ConfigurationSettings.AppSettings["ApplicationTitle"] + "硕士研究生成绩单（答辩）'); ");
                                }
                                else
                                {
                                    this.ScriptBuffer.Append(" cWeb.SetCellString(4,2," + sheet + ",'" + ConfigurationSettings.AppSettings["ApplicationTitle"] + "硕博连读(硕)研究生成绩单（答辩）'); ");
                                }
                            }
                            else if (details.xsfl == "10")
                            {
                                this.ScriptBuffer.Append(" cWeb.SetCellString(4,2," + sheet + ",'" + ConfigurationSettings.AppSettings["ApplicationTitle"] + "硕士研究生成绩单'); ");
                            }
                            else
                            {
                                this.ScriptBuffer.Append(" cWeb.SetCellString(4,2," + sheet + ",'" + ConfigurationSettings.AppSettings["ApplicationTitle"] + "硕博连读(硕)研究生成绩单'); ");
                            }
                            // The existence check looks at the server's disk under
                            // ../studentphoto, but the script loads the image by URL from
                            // PageBase.UrlBase plus /StudentPhoto/. The client therefore fetches
                            // the picture itself, and without a file no image call is emitted.
                            if (File.Exists(base.Server.MapPath("../studentphoto/" + details.xh + ".jpg")))
                            {
                                // photo is a script variable that is reassigned for each student
                                // just before SetCellImage uses it.
                                this.ScriptBuffer.Append("photo=cWeb.AddImage('" + PageBase.UrlBase + "/StudentPhoto/" + JsEncode(details.xh) + ".jpg');");
                                this.ScriptBuffer.Append("cWeb.SetCellImage(2,2," + sheet + ",photo,1,1,1); ");
                            }
                        }
                        else
                        {
                            // Non-10504 layout: cell (2,2) is blanked and then receives the same
                            // four title choices as the branch above.
                            this.ScriptBuffer.Append(" cWeb.SetCellString(2,2," + sheet + ",''); ");
                            if (PageBase.ts.IsNull(this.Session["ssscjddylb"], "").ToString() == "答辩")
                            {
                                if (details.xsfl == "10")
                                {
                                    this.ScriptBuffer.Append(" cWeb.SetCellString(2,2," + sheet + ",'" + ConfigurationSettings.AppSettings["ApplicationTitle"] + "硕士研究生成绩单（答辩）'); ");
                                }
                                else
                                {
                                    this.ScriptBuffer.Append(" cWeb.SetCellString(2,2," + sheet + ",'" + ConfigurationSettings.AppSettings["ApplicationTitle"] + "硕博连读(硕)研究生成绩单（答辩）'); ");
                                }
                            }
                            else if (details.xsfl == "10")
                            {
                                this.ScriptBuffer.Append(" cWeb.SetCellString(2,2," + sheet + ",'" + ConfigurationSettings.AppSettings["ApplicationTitle"] + "硕士研究生成绩单'); ");
                            }
                            else
                            {
                                this.ScriptBuffer.Append(" cWeb.SetCellString(2,2," + sheet + ",'" + ConfigurationSettings.AppSettings["ApplicationTitle"] + "硕博连读(硕)研究生成绩单'); ");
                            }
                        }
                        // Header cells are emptied and then written: xh at (3,4), xm at (7,4), xb
                        // at (10,4), xz at (16,4), the text for yxsh at (3,5) and the text for
                        // zydm at (8,5).
                        this.ScriptBuffer.Append(" cWeb.SetCellString(3,4," + sheet + ",''); ");
                        this.ScriptBuffer.Append(" cWeb.SetCellString(7,4," + sheet + ",''); ");
                        this.ScriptBuffer.Append(" cWeb.SetCellString(10,4," + sheet + ",''); ");
                        this.ScriptBuffer.Append(" cWeb.SetCellString(16,4," + sheet + ",''); ");
                        this.ScriptBuffer.Append(" cWeb.SetCellString(3,5," + sheet + ",''); ");
                        this.ScriptBuffer.Append(" cWeb.SetCellString(8,5," + sheet + ",''); ");
                        this.ScriptBuffer.Append(" cWeb.SetCellString(3,4," + sheet + ",'" + JsEncode(details.xh) + "'); ");
                        this.ScriptBuffer.Append(" cWeb.SetCellString(7,4," + sheet + ",'" + JsEncode(details.xm) + "'); ");
                        this.ScriptBuffer.Append(" cWeb.SetCellString(10,4," + sheet + ",'" + JsEncode(details.xb) + "'); ");
                        // 年 is appended to xz inside the quoted literal.
                        this.ScriptBuffer.Append(" cWeb.SetCellString(16,4," + sheet + ",'" + JsEncode(details.xz) + "年'); ");
                        // CommonData.GetYx and GetZy turn the codes into the text that is encoded
                        // and written.
                        this.ScriptBuffer.Append(" cWeb.SetCellString(3,5," + sheet + ",'" + JsEncode(CommonData.GetYx(details.yxsh)) + "'); ");
                        this.ScriptBuffer.Append(" cWeb.SetCellString(8,5," + sheet + ",'" + JsEncode(CommonData.GetZy(details.zydm)) + "'); ");
                        // The cell is blanked before the parse is attempted. If DateTime.Parse
                        // throws on a null or unparseable rxrq, the empty catch leaves the cell
                        // blank and the failure is not reported. A parsed value is written as a
                        // four-digit year, 年, a two-digit month and 月.
                        try
                        {
                            this.ScriptBuffer.Append(" cWeb.SetCellString(5,6," + sheet + ",''); ");
                            this.ScriptBuffer.Append(" cWeb.SetCellString(5,6," + sheet + ",'" + DateTime.Parse(details.rxrq).ToString("yyyy年MM月") + "'); ");
                        }
                        catch
                        {
                        }
                        this.ScriptBuffer.Append(" cWeb.SetCellString(9,6," + sheet + ",''); ");
                        // Looks up dsxm in the xk_dsxx row whose dsbh matches the student's. A
                        // null dsbh is sent as DBNull, and "" is the ts.IsNull fallback for the
                        // result.
                        this.ScriptBuffer.Append(" cWeb.SetCellString(9,6," + sheet + ",'" + JsEncode(PageBase.ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select dsxm from xk_dsxx where dsbh=@dsbh", new SqlParameter[] { new SqlParameter("@dsbh", (object)details.dsbh ?? DBNull.Value) }), "")) + "'); ");
                        // Tables[0] rows are written one per sheet row from row 8: the first at 8,
                        // the second at 9, and so on. When the loop ends, rowNo holds the last row
                        // written, or 0 if the table was empty.
                        int rowIndex = 0;
                        int rowNo = 0;
                        foreach (DataRow row in this.dsXsInfo.Tables[0].Rows)
                        {
                            rowNo = rowIndex + 8;
                            this.ScriptBuffer.Append(" cWeb.SetCellString(3," + rowNo + "," + sheet + ",''); ");
                            this.ScriptBuffer.Append(" cWeb.SetCellString(7," + rowNo + "," + sheet + ",''); ");
                            this.ScriptBuffer.Append(" cWeb.SetCellString(9," + rowNo + "," + sheet + ",''); ");
                            this.ScriptBuffer.Append(" cWeb.SetCellString(10," + rowNo + "," + sheet + ",''); ");
                            // Column layout per row: kcmc in 3, xs in 7, kcxf in 8, xxxq in 9 and
                            // cj in 10.
                            this.ScriptBuffer.Append(" cWeb.SetCellString(3," + rowNo + "," + sheet + ",'" + JsEncode(row["kcmc"].ToString()) + "'); ");
                            this.ScriptBuffer.Append(" cWeb.SetCellString(7," + rowNo + "," + sheet + ",'" + JsEncode(row["xs"].ToString()) + "'); ");
                            // kcxf is written as a number with SetCellDouble, so its text enters
                            // the script unquoted. An empty kcxf, including NULL, skips the call
                            // and leaves column 8 untouched.
                            if (row["kcxf"].ToString() != "")
                                this.ScriptBuffer.Append(" cWeb.SetCellDouble(8," + rowNo + "," + sheet + "," + row["kcxf"].ToString() + "); ");
                            this.ScriptBuffer.Append(" cWeb.SetCellString(9," + rowNo + "," + sheet + ",'" + JsEncode(row["xxxq"].ToString()) + "'); ");
                            this.ScriptBuffer.Append(" cWeb.SetCellString(10," + rowNo + "," + sheet + ",'" + JsEncode(row["cj"].ToString()) + "'); ");
                            // Column 11 receives cjsx only when syspara xxdm is "10273", "10344"
                            // or "10490". The code is fetched again for each row and each test.
                            if (SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select isnull(xxdm,0) from syspara ").ToString() == "10273")
                            {
                                this.ScriptBuffer.Append(" cWeb.SetCellString(11," + rowNo + "," + sheet + ",'" + JsEncode(row["cjsx"].ToString()) + "'); ");
                            }
                            if (SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select isnull(xxdm,0) from syspara ").ToString() == "10344")
                            {
                                this.ScriptBuffer.Append(" cWeb.SetCellString(11," + rowNo + "," + sheet + ",'" + JsEncode(row["cjsx"].ToString()) + "'); ");
                            }
                            if (SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select isnull(xxdm,0) from syspara ").ToString() == "10490")
                            {
                                this.ScriptBuffer.Append(" cWeb.SetCellString(11," + rowNo + "," + sheet + ",'" + JsEncode(row["cjsx"].ToString()) + "'); ");
                            }
                            rowIndex++;
                        }
                        // First row to hide is the last written row plus 4. For example, 3 rows
                        // end at row 10, so rowNo becomes 14 and rows 11 to 13 stay as blank space
                        // under the data. With 0 rows or 1 row the result is 12 in both cases.
                        if (rowNo == 0)
                        {
                            rowNo = 8;
                            rowNo += 4;
                        }
                        else
                        {
                            rowNo += 4;
                        }
                        // SetRowHidden acts on the current sheet, so this student's sheet is made current first.
                        this.ScriptBuffer.Append(" cWeb.SetCurSheet(" + sheet + ");");
                        // Called with the first row to hide and 23, the last row of the block that
                        // starts at 8.
                        this.ScriptBuffer.Append(" cWeb.SetRowHidden(" + rowNo + ",23);");
                        // The counters are reset so the Tables[1] block starts at row 24.
                        rowIndex = 0;
                        rowNo = 0;
                        foreach (DataRow row in this.dsXsInfo.Tables[1].Rows)
                        {
                            rowNo = rowIndex + 24;
                            // Columns 3 and 7 are blanked, and 9 and 10 are written before the
                            // course name. Columns 9 and 10 are then written again below with the
                            // same values.
                            this.ScriptBuffer.Append(" cWeb.SetCellString(3," + rowNo + "," + sheet + ",''); ");
                            this.ScriptBuffer.Append(" cWeb.SetCellString(7," + rowNo + "," + sheet + ",''); ");
                            this.ScriptBuffer.Append(" cWeb.SetCellString(9," + rowNo + "," + sheet + ",'" + JsEncode(row["xxxq"].ToString()) + "'); ");
                            this.ScriptBuffer.Append(" cWeb.SetCellString(10," + rowNo + "," + sheet + ",'" + JsEncode(row["cj"].ToString()) + "'); ");
                            this.ScriptBuffer.Append(" cWeb.SetCellString(3," + rowNo + "," + sheet + ",'" + JsEncode(row["kcmc"].ToString()) + "'); ");
                            this.ScriptBuffer.Append(" cWeb.SetCellString(7," + rowNo + "," + sheet + ",'" + JsEncode(row["xs"].ToString()) + "'); ");
                            // As in the first block, an empty kcxf skips the numeric write.
                            if (row["kcxf"].ToString() != "")
                                this.ScriptBuffer.Append(" cWeb.SetCellDouble(8," + rowNo + "," + sheet + "," + row["kcxf"].ToString() + "); ");
                            this.ScriptBuffer.Append(" cWeb.SetCellString(9," + rowNo + "," + sheet + ",'" + JsEncode(row["xxxq"].ToString()) + "'); ");
                            this.ScriptBuffer.Append(" cWeb.SetCellString(10," + rowNo + "," + sheet + ",'" + JsEncode(row["cj"].ToString()) + "'); ");
                            // Same three syspara codes as the first block decide whether cjsx goes
                            // to column 11.
                            if (SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select isnull(xxdm,0) from syspara ").ToString() == "10273")
                            {
                                this.ScriptBuffer.Append(" cWeb.SetCellString(11," + rowNo + "," + sheet + ",'" + JsEncode(row["cjsx"].ToString()) + "'); ");
                            }
                            if (SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select isnull(xxdm,0) from syspara ").ToString() == "10344")
                            {
                                this.ScriptBuffer.Append(" cWeb.SetCellString(11," + rowNo + "," + sheet + ",'" + JsEncode(row["cjsx"].ToString()) + "'); ");
                            }
                            if (SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select isnull(xxdm,0) from syspara ").ToString() == "10490")
                            {
                                this.ScriptBuffer.Append(" cWeb.SetCellString(11," + rowNo + "," + sheet + ",'" + JsEncode(row["cjsx"].ToString()) + "'); ");
                            }
                            rowIndex++;
                        }
                        // Same rule as the first block: 0 or 1 rows give 28, and n rows give 24 +
                        // (n - 1) + 4, for example 5 rows give 32.
                        if (rowNo == 0)
                        {
                            rowNo = 24;
                            rowNo += 4;
                        }
                        else
                        {
                            rowNo += 4;
                        }
                        // No SetCurSheet is emitted here because the sheet made current before the
                        // first SetRowHidden is still current. This call therefore acts on the
                        // same student's sheet and covers the tail of the 24-to-39 block.
                        this.ScriptBuffer.Append(" cWeb.SetRowHidden(" + rowNo + ",39);");
                        this.ScriptBuffer.Append(" cWeb.SetCellString(9,40," + sheet + ",''); ");
                        // The summary rows read row 0 of Tables[2]. The procedure must return a
                        // third table with at least one row for every student who reaches this
                        // point, otherwise the index throws and the whole page fails.
                        this.ScriptBuffer.Append(" cWeb.SetCellString(9,40," + sheet + ",'" + JsEncode(this.dsXsInfo.Tables[2].Rows[0]["yxxwxf"].ToString()) + "'); ");
                        // This test uses xxdm() rather than sysParams. The session xslb falls back
                        // to "2" when absent, so a missing value takes this branch.
                        if ((xxdm() == "10107") && (PageBase.ts.IsNull(this.Session["xslb"], "2").ToString() == "2"))
                        {
                            // p_xscjcx_xfj receives the same @xh and @lb values as p_xscjcx_proc.
                            SqlParameter[] creditParameters = new SqlParameter[] { new SqlParameter("@xh", SqlDbType.VarChar), new SqlParameter("@lb", SqlDbType.VarChar) };
                            creditParameters[0].Value = ids[i].ToString();
                            creditParameters[1].Value = PageCtrl.ExecuteScalar(" select isnull(cjdsfxsbjg,0) from syspara ");
                            DataSet creditInfo = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.StoredProcedure, "p_xscjcx_xfj", creditParameters);
                            // Row 0 of the third table is read only when the first table has rows,
                            // and it is then assumed to exist. xwkxfj goes to (9,41) and zxfj to
                            // (11,41).
                            if (creditInfo.Tables[0].Rows.Count > 0)
                            {
                                this.ScriptBuffer.Append(" cWeb.SetCellString(9,41," + sheet + ",'" + JsEncode(creditInfo.Tables[2].Rows[0]["xwkxfj"].ToString()) + "'); ");
                                this.ScriptBuffer.Append(" cWeb.SetCellString(11,41," + sheet + ",'" + JsEncode(creditInfo.Tables[2].Rows[0]["zxfj"].ToString()) + "'); ");
                            }
                        }
                        // For syspara xxdm "10488", (9,41) takes xwkpjcj. Because this call comes
                        // after the 10107 branch, its value is the one that remains if both write
                        // the cell.
                        if (SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select isnull(xxdm,0) from syspara ").ToString() == "10488")
                        {
                            this.ScriptBuffer.Append(" cWeb.SetCellString(9,41," + sheet + ",'" + JsEncode(this.dsXsInfo.Tables[2].Rows[0]["xwkpjcj"].ToString()) + "'); ");
                        }
                        // Two credit calculations follow, chosen by whether syspara xxdm is
                        // "10058".
                        if (sysParams.Rows[0]["xxdm"].ToString() == "10058")
                        {
                            // The three py_sjhjxshdxf columns are converted to int in SQL with
                            // NULL read as '0', so decimal.Parse below sees whole numbers. Only
                            // the first matching row is used.
                            DataTable practiceCredits = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select convert(int,isnull(shsjxf,'0')) shsjxf,convert(int,isnull(jxsjxf,'0')) jxsjxf, convert(int,isnull(xsbgxf,'0')) xsbgxf from py_sjhjxshdxf where xh=@xh", new SqlParameter[] { new SqlParameter("@xh", (object)details.xh ?? DBNull.Value) }).Tables[0];
                            decimal totalCredits = 0M;
                            decimal earnedCredits = 0M;
                            // An empty yxzxf counts as 0; this includes NULL, since DBNull prints
                            // as an empty string. Any other text must parse as a decimal in the
                            // server's current culture.
                            earnedCredits = (this.dsXsInfo.Tables[2].Rows[0]["yxzxf"].ToString() == "") ? 0M : decimal.Parse(this.dsXsInfo.Tables[2].Rows[0]["yxzxf"].ToString());
                            if (practiceCredits.Rows.Count > 0)
                            {
                                // This branch does not use the student's own shsjxf column. When
                                // jxsjxf is above 0, syspara shsjxf, with "0" as the ts.IsNull
                                // fallback, is added to it. After that, xsbgxf and yxzxf are
                                // always added.
                                if (decimal.Parse(practiceCredits.Rows[0]["jxsjxf"].ToString()) > 0M)
                                {
                                    string socialCredits = PageBase.ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select shsjxf from syspara"), "0").ToString();
                                    // Example: yxzxf 30, jxsjxf 2, syspara shsjxf 1 and xsbgxf 1
                                    // give 1 + 2 + 1 + 30 = 34. With jxsjxf 0, the same student
                                    // gets 0 + 1 + 30 = 31.
                                    totalCredits = decimal.Parse(socialCredits) + decimal.Parse(practiceCredits.Rows[0]["jxsjxf"].ToString());
                                }
                                totalCredits += decimal.Parse(practiceCredits.Rows[0]["xsbgxf"].ToString()) + earnedCredits;
                            }
                            else
                            {
                                // Without a py_sjhjxshdxf row, the total is yxzxf alone.
                                totalCredits = earnedCredits;
                            }
                            this.ScriptBuffer.Append(" cWeb.SetCellString(11,40," + sheet + ",''); ");
                            // decimal.ToString keeps the scale of its inputs, so a yxzxf of "30.0"
                            // with practice credits 4 prints as 34.0.
                            this.ScriptBuffer.Append(" cWeb.SetCellString(11,40," + sheet + ",'" + totalCredits.ToString() + "'); ");
                            this.ScriptBuffer.Append(" cWeb.SetCellString(5,40," + sheet + ",''); ");
                            // jxsjcj "合格" is shown as "通过" and "不合格" as "未通过". Any other value is
                            // shown as stored, encoded. xsbgcj at (5,42) follows the same mapping.
                            if (this.dsXsInfo.Tables[2].Rows[0]["jxsjcj"].ToString() == "合格")
                            {
                                this.ScriptBuffer.Append(" cWeb.SetCellString(5,40," + sheet + ",'通过'); ");
                            }
                            else if (this.dsXsInfo.Tables[2].Rows[0]["jxsjcj"].ToString() == "不合格")
                            {
                                this.ScriptBuffer.Append(" cWeb.SetCellString(5,40," + sheet + ",'未通过'); ");
                            }
                            else
                            {
                                this.ScriptBuffer.Append(" cWeb.SetCellString(5,40," + sheet + ",'" + JsEncode(this.dsXsInfo.Tables[2].Rows[0]["jxsjcj"].ToString()) + "'); ");
                            }
                            this.ScriptBuffer.Append(" cWeb.SetCellString(5,42," + sheet + ",''); ");
                            if (this.dsXsInfo.Tables[2].Rows[0]["xsbgcj"].ToString() == "合格")
                            {
                                this.ScriptBuffer.Append(" cWeb.SetCellString(5,42," + sheet + ",'通过'); ");
                            }
                            else if (this.dsXsInfo.Tables[2].Rows[0]["xsbgcj"].ToString() == "不合格")
                            {
                                this.ScriptBuffer.Append(" cWeb.SetCellString(5,42," + sheet + ",'未通过'); ");
                            }
                            else
                            {
                                this.ScriptBuffer.Append(" cWeb.SetCellString(5,42," + sheet + ",'" + JsEncode(this.dsXsInfo.Tables[2].Rows[0]["xsbgcj"].ToString()) + "'); ");
                            }
                        }
                        else
                        {
                            // Every other xxdm: cells (11,40), (5,40), (5,41) and (5,42) are
                            // blanked first, then filled below.
                            this.ScriptBuffer.Append(" cWeb.SetCellString(11,40," + sheet + ",''); ");
                            this.ScriptBuffer.Append(" cWeb.SetCellString(5,40," + sheet + ",''); ");
                            this.ScriptBuffer.Append(" cWeb.SetCellString(5,41," + sheet + ",''); ");
                            this.ScriptBuffer.Append(" cWeb.SetCellString(5,42," + sheet + ",''); ");
                            decimal totalCredits = 0M;
                            decimal earnedCredits = 0M;
                            // Same query and int conversion as in the 10058 branch.
                            DataTable practiceCredits = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select convert(int,isnull(shsjxf,'0')) shsjxf,convert(int,isnull(jxsjxf,'0')) jxsjxf, convert(int,isnull(xsbgxf,'0')) xsbgxf from py_sjhjxshdxf where xh=@xh", new SqlParameter[] { new SqlParameter("@xh", (object)details.xh ?? DBNull.Value) }).Tables[0];
                            if (practiceCredits.Rows.Count > 0)
                            {
                                if (this.dsXsInfo.Tables[2].Rows[0]["yxzxf"].ToString() == "")
                                {
                                    earnedCredits = 0M;
                                }
                                else
                                {
                                    earnedCredits = decimal.Parse(this.dsXsInfo.Tables[2].Rows[0]["yxzxf"].ToString());
                                }
                                // Here all three of the student's practice columns are added to
                                // yxzxf, whatever jxsjxf is. Example: yxzxf 30, shsjxf 1, jxsjxf 0
                                // and xsbgxf 1 give 32.
                                totalCredits = (earnedCredits + decimal.Parse(practiceCredits.Rows[0]["shsjxf"].ToString())) + decimal.Parse(practiceCredits.Rows[0]["jxsjxf"].ToString());
                                totalCredits += decimal.Parse(practiceCredits.Rows[0]["xsbgxf"].ToString());
                            }
                            else
                            {
                                if (this.dsXsInfo.Tables[2].Rows[0]["yxzxf"].ToString() == "")
                                {
                                    earnedCredits = 0M;
                                }
                                else
                                {
                                    earnedCredits = decimal.Parse(this.dsXsInfo.Tables[2].Rows[0]["yxzxf"].ToString());
                                }
                                // Without a practice row, the total is yxzxf, or 0 when it is
                                // empty.
                                totalCredits = earnedCredits;
                            }
                            this.ScriptBuffer.Append(" cWeb.SetCellString(11,40," + sheet + ",'" + totalCredits.ToString() + "'); ");
                            // The result of PageCtrl.ExecuteScalar is compared with "10490"
                            // directly. For that code (5,40) shows xwkpjcj, otherwise it shows
                            // jxsjcj, and this branch applies no 合格 mapping.
                            if (PageCtrl.ExecuteScalar(" select xxdm from syspara ") == "10490")
                            {
                                this.ScriptBuffer.Append(" cWeb.SetCellString(5,40," + sheet + ",'" + JsEncode(this.dsXsInfo.Tables[2].Rows[0]["xwkpjcj"].ToString()) + "'); ");
                            }
                            else
                            {
                                this.ScriptBuffer.Append(" cWeb.SetCellString(5,40," + sheet + ",'" + JsEncode(this.dsXsInfo.Tables[2].Rows[0]["jxsjcj"].ToString()) + "'); ");
                            }
                            // sjkcj goes to (5,41) and xsbgcj to (5,42), encoded but not remapped.
                            this.ScriptBuffer.Append(" cWeb.SetCellString(5,41," + sheet + ",'" + JsEncode(this.dsXsInfo.Tables[2].Rows[0]["sjkcj"].ToString()) + "'); ");
                            this.ScriptBuffer.Append(" cWeb.SetCellString(5,42," + sheet + ",'" + JsEncode(this.dsXsInfo.Tables[2].Rows[0]["xsbgcj"].ToString()) + "'); ");
                        }
                    }
                    // The preview closes each full batch after its last sheet, at i = 249, 499 and
                    // so on. This puts it before the next iteration reopens the template for the
                    // following batch.
                    if (((i + 1) % 250) == 0)
                    {
                        this.ScriptBuffer.Append("cWeb.PrintSetSheetOpt(3);");
                        this.ScriptBuffer.Append("cWeb.PrintPreview(0,0);");
                    }
                }
            }
            // The partial batch opens its own template copy and sizes it to remainder sheets. For
            // 100 keys, this means InsertSheet(1,99) and CopySheet for 1 to 99. For a remainder of
            // 1, InsertSheet gets 0 as its second argument and no CopySheet is emitted.
            if (remainder > 0)
            {
                this.ScriptBuffer.Append("cWeb.OpenFile('../celltemplate/cjd_ss.cll','');");
                int lastSheet = remainder - 1;
                this.ScriptBuffer.Append("cWeb.InsertSheet(1," + lastSheet + ");");
                for (int j = 1; j < remainder; j++)
                {
                    this.ScriptBuffer.Append("cWeb.CopySheet(" + j + ",0);");
                }
                // k continues from where the full batches ended, so k % 250 maps the keys to
                // sheets 0 to remainder - 1. For 600 keys, k = 500..599 writes sheets 0..99.
                for (int k = fullBatches * 250; k < ids.Length; k++)
                {
                    int sheet = k % 250;
                    // The body below repeats the full-batch body statement for statement, with
                    // ids[k] in place of ids[i]. A change to one copy needs the same change in the
                    // other.
                    xjDetails details = new Student2().GetDetails(ids[k]);
                    SqlParameter[] parameters = new SqlParameter[] { new SqlParameter("@xh", SqlDbType.VarChar), new SqlParameter("@lb", SqlDbType.VarChar) };
                    parameters[0].Value = ids[k].ToString();
                    parameters[1].Value = PageCtrl.ExecuteScalar(" select isnull(cjdsfxsbjg,0) from syspara ");
                    this.dsXsInfo = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.StoredProcedure, "p_xscjcx_proc", parameters);
                    // Same filter on xsfl and xslb. Students who fail it keep their sheet
                    // unchanged.
                    if (((details.xsfl == "10") || (details.xsfl == "12")) && (details.xslb.ToUpper() != "D"))
                    {
                        // Same title-cell and photo layout rule keyed on syspara xxdm "10504".
                        if (sysParams.Rows[0]["xxdm"].ToString() == "10504")
                        {
                            this.ScriptBuffer.Append(" cWeb.SetCellString(4,2," + sheet + ",''); ");
                            if (PageBase.ts.IsNull(this.Session["ssscjddylb"], "").ToString() == "答辩")
                            {
                                if (details.xsfl == "10")
                                {
                                    this.ScriptBuffer.Append(" cWeb.SetCellString(4,2," + sheet + ",'" + ConfigurationSettings.AppSettings["ApplicationTitle"] + "硕士研究生成绩单（答辩）'); ");
                                }
                                else
                                {
                                    this.ScriptBuffer.Append(" cWeb.SetCellString(4,2," + sheet + ",'" + ConfigurationSettings.AppSettings["ApplicationTitle"] + "硕博连读(硕)研究生成绩单（答辩）'); ");
                                }
                            }
                            else if (details.xsfl == "10")
                            {
                                this.ScriptBuffer.Append(" cWeb.SetCellString(4,2," + sheet + ",'" + ConfigurationSettings.AppSettings["ApplicationTitle"] + "硕士研究生成绩单'); ");
                            }
                            else
                            {
                                this.ScriptBuffer.Append(" cWeb.SetCellString(4,2," + sheet + ",'" + ConfigurationSettings.AppSettings["ApplicationTitle"] + "硕博连读(硕)研究生成绩单'); ");
                            }
                            // As before, the check is on the server's disk and the image is loaded
                            // by URL.
                            if (File.Exists(base.Server.MapPath("../studentphoto/" + details.xh + ".jpg")))
                            {
                                this.ScriptBuffer.Append("photo=cWeb.AddImage('" + PageBase.UrlBase + "/StudentPhoto/" + JsEncode(details.xh) + ".jpg');");
                                this.ScriptBuffer.Append("cWeb.SetCellImage(2,2," + sheet + ",photo,1,1,1); ");
                            }
                        }
                        else
                        {
                            this.ScriptBuffer.Append(" cWeb.SetCellString(2,2," + sheet + ",''); ");
                            if (PageBase.ts.IsNull(this.Session["ssscjddylb"], "").ToString() == "答辩")
                            {
                                if (details.xsfl == "10")
                                {
                                    this.ScriptBuffer.Append(" cWeb.SetCellString(2,2," + sheet + ",'" + ConfigurationSettings.AppSettings["ApplicationTitle"] + "硕士研究生成绩单（答辩）'); ");
                                }
                                else
                                {
                                    this.ScriptBuffer.Append(" cWeb.SetCellString(2,2," + sheet + ",'" + ConfigurationSettings.AppSettings["ApplicationTitle"] + "硕博连读(硕)研究生成绩单（答辩）'); ");
                                }
                            }
                            else if (details.xsfl == "10")
                            {
                                this.ScriptBuffer.Append(" cWeb.SetCellString(2,2," + sheet + ",'" + ConfigurationSettings.AppSettings["ApplicationTitle"] + "硕士研究生成绩单'); ");
                            }
                            else
                            {
                                this.ScriptBuffer.Append(" cWeb.SetCellString(2,2," + sheet + ",'" + ConfigurationSettings.AppSettings["ApplicationTitle"] + "硕博连读(硕)研究生成绩单'); ");
                            }
                        }
                        this.ScriptBuffer.Append(" cWeb.SetCellString(3,4," + sheet + ",''); ");
                        this.ScriptBuffer.Append(" cWeb.SetCellString(7,4," + sheet + ",''); ");
                        this.ScriptBuffer.Append(" cWeb.SetCellString(10,4," + sheet + ",''); ");
                        this.ScriptBuffer.Append(" cWeb.SetCellString(16,4," + sheet + ",''); ");
                        this.ScriptBuffer.Append(" cWeb.SetCellString(3,5," + sheet + ",''); ");
                        this.ScriptBuffer.Append(" cWeb.SetCellString(8,5," + sheet + ",''); ");
                        this.ScriptBuffer.Append(" cWeb.SetCellString(3,4," + sheet + ",'" + JsEncode(details.xh) + "'); ");
                        this.ScriptBuffer.Append(" cWeb.SetCellString(7,4," + sheet + ",'" + JsEncode(details.xm) + "'); ");
                        this.ScriptBuffer.Append(" cWeb.SetCellString(10,4," + sheet + ",'" + JsEncode(details.xb) + "'); ");
                        this.ScriptBuffer.Append(" cWeb.SetCellString(16,4," + sheet + ",'" + JsEncode(details.xz) + "年'); ");
                        this.ScriptBuffer.Append(" cWeb.SetCellString(3,5," + sheet + ",'" + JsEncode(CommonData.GetYx(details.yxsh)) + "'); ");
                        this.ScriptBuffer.Append(" cWeb.SetCellString(8,5," + sheet + ",'" + JsEncode(CommonData.GetZy(details.zydm)) + "'); ");
                        // The blank write comes first, so a failed parse of rxrq leaves the cell
                        // empty.
                        try
                        {
                            this.ScriptBuffer.Append(" cWeb.SetCellString(5,6," + sheet + ",''); ");
                            this.ScriptBuffer.Append(" cWeb.SetCellString(5,6," + sheet + ",'" + DateTime.Parse(details.rxrq).ToString("yyyy年MM月") + "'); ");
                        }
                        catch
                        {
                        }
                        this.ScriptBuffer.Append(" cWeb.SetCellString(9,6," + sheet + ",''); ");
                        // The dsxm lookup uses the same DBNull and fallback handling as the first
                        // loop.
                        this.ScriptBuffer.Append(" cWeb.SetCellString(9,6," + sheet + ",'" + JsEncode(PageBase.ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select dsxm from xk_dsxx where dsbh=@dsbh", new SqlParameter[] { new SqlParameter("@dsbh", (object)details.dsbh ?? DBNull.Value) }), "")) + "'); ");
                        int rowIndex = 0;
                        int rowNo = 0;
                        // Tables[0] rows again start at sheet row 8, and rowNo ends at the last
                        // row written or 0.
                        foreach (DataRow row in this.dsXsInfo.Tables[0].Rows)
                        {
                            rowNo = rowIndex + 8;
                            this.ScriptBuffer.Append(" cWeb.SetCellString(3," + rowNo + "," + sheet + ",''); ");
                            this.ScriptBuffer.Append(" cWeb.SetCellString(7," + rowNo + "," + sheet + ",''); ");
                            this.ScriptBuffer.Append(" cWeb.SetCellString(9," + rowNo + "," + sheet + ",''); ");
                            this.ScriptBuffer.Append(" cWeb.SetCellString(10," + rowNo + "," + sheet + ",''); ");
                            this.ScriptBuffer.Append(" cWeb.SetCellString(3," + rowNo + "," + sheet + ",'" + JsEncode(row["kcmc"].ToString()) + "'); ");
                            this.ScriptBuffer.Append(" cWeb.SetCellString(7," + rowNo + "," + sheet + ",'" + JsEncode(row["xs"].ToString()) + "'); ");
                            if (row["kcxf"].ToString() != "")
                                this.ScriptBuffer.Append(" cWeb.SetCellDouble(8," + rowNo + "," + sheet + "," + row["kcxf"].ToString() + "); ");
                            this.ScriptBuffer.Append(" cWeb.SetCellString(9," + rowNo + "," + sheet + ",'" + JsEncode(row["xxxq"].ToString()) + "'); ");
                            this.ScriptBuffer.Append(" cWeb.SetCellString(10," + rowNo + "," + sheet + ",'" + JsEncode(row["cj"].ToString()) + "'); ");
                            if (SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select isnull(xxdm,0) from syspara ").ToString() == "10273")
                            {
                                this.ScriptBuffer.Append(" cWeb.SetCellString(11," + rowNo + "," + sheet + ",'" + JsEncode(row["cjsx"].ToString()) + "'); ");
                            }
                            if (SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select isnull(xxdm,0) from syspara ").ToString() == "10344")
                            {
                                this.ScriptBuffer.Append(" cWeb.SetCellString(11," + rowNo + "," + sheet + ",'" + JsEncode(row["cjsx"].ToString()) + "'); ");
                            }
                            if (SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select isnull(xxdm,0) from syspara ").ToString() == "10490")
                            {
                                this.ScriptBuffer.Append(" cWeb.SetCellString(11," + rowNo + "," + sheet + ",'" + JsEncode(row["cjsx"].ToString()) + "'); ");
                            }
                            rowIndex++;
                        }
                        // Empty or single-row tables both give 12; n rows give 8 + (n - 1) + 4.
                        if (rowNo == 0)
                        {
                            rowNo = 8;
                            rowNo += 4;
                        }
                        else
                        {
                            rowNo += 4;
                        }
                        // SetRowHidden takes no sheet argument here either, so this student's
                        // sheet is made current first.
                        this.ScriptBuffer.Append(" cWeb.SetCurSheet(" + sheet + ");");
                        this.ScriptBuffer.Append(" cWeb.SetRowHidden(" + rowNo + ",23);");
                        rowIndex = 0;
                        rowNo = 0;
                        // Tables[1] rows start at row 24.
                        foreach (DataRow row in this.dsXsInfo.Tables[1].Rows)
                        {
                            rowNo = rowIndex + 24;
                            this.ScriptBuffer.Append(" cWeb.SetCellString(3," + rowNo + "," + sheet + ",''); ");
                            this.ScriptBuffer.Append(" cWeb.SetCellString(7," + rowNo + "," + sheet + ",''); ");
                            this.ScriptBuffer.Append(" cWeb.SetCellString(9," + rowNo + "," + sheet + ",'" + JsEncode(row["xxxq"].ToString()) + "'); ");
                            this.ScriptBuffer.Append(" cWeb.SetCellString(10," + rowNo + "," + sheet + ",'" + JsEncode(row["cj"].ToString()) + "'); ");
                            this.ScriptBuffer.Append(" cWeb.SetCellString(3," + rowNo + "," + sheet + ",'" + JsEncode(row["kcmc"].ToString()) + "'); ");
                            this.ScriptBuffer.Append(" cWeb.SetCellString(7," + rowNo + "," + sheet + ",'" + JsEncode(row["xs"].ToString()) + "'); ");
                            if (row["kcxf"].ToString() != "")
                                this.ScriptBuffer.Append(" cWeb.SetCellDouble(8," + rowNo + "," + sheet + "," + row["kcxf"].ToString() + "); ");
                            this.ScriptBuffer.Append(" cWeb.SetCellString(9," + rowNo + "," + sheet + ",'" + JsEncode(row["xxxq"].ToString()) + "'); ");
                            this.ScriptBuffer.Append(" cWeb.SetCellString(10," + rowNo + "," + sheet + ",'" + JsEncode(row["cj"].ToString()) + "'); ");
                            if (SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select isnull(xxdm,0) from syspara ").ToString() == "10273")
                            {
                                this.ScriptBuffer.Append(" cWeb.SetCellString(11," + rowNo + "," + sheet + ",'" + JsEncode(row["cjsx"].ToString()) + "'); ");
                            }
                            if (SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select isnull(xxdm,0) from syspara ").ToString() == "10344")
                            {
                                this.ScriptBuffer.Append(" cWeb.SetCellString(11," + rowNo + "," + sheet + ",'" + JsEncode(row["cjsx"].ToString()) + "'); ");
                            }
                            if (SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select isnull(xxdm,0) from syspara ").ToString() == "10490")
                            {
                                this.ScriptBuffer.Append(" cWeb.SetCellString(11," + rowNo + "," + sheet + ",'" + JsEncode(row["cjsx"].ToString()) + "'); ");
                            }
                            rowIndex++;
                        }
                        // Empty or single-row tables give 28.
                        if (rowNo == 0)
                        {
                            rowNo = 24;
                            rowNo += 4;
                        }
                        else
                        {
                            rowNo += 4;
                        }
                        // Still on the sheet made current above, so no second SetCurSheet is
                        // needed.
                        this.ScriptBuffer.Append(" cWeb.SetRowHidden(" + rowNo + ",39);");
                        this.ScriptBuffer.Append(" cWeb.SetCellString(9,40," + sheet + ",''); ");
                        // Requires a row in Tables[2], as in the full-batch loop.
                        this.ScriptBuffer.Append(" cWeb.SetCellString(9,40," + sheet + ",'" + JsEncode(this.dsXsInfo.Tables[2].Rows[0]["yxxwxf"].ToString()) + "'); ");
                        // Same xxdm() and session xslb test, with "2" as the fallback.
                        if ((xxdm() == "10107") && (PageBase.ts.IsNull(this.Session["xslb"], "2").ToString() == "2"))
                        {
                            SqlParameter[] creditParameters = new SqlParameter[] { new SqlParameter("@xh", SqlDbType.VarChar), new SqlParameter("@lb", SqlDbType.VarChar) };
                            creditParameters[0].Value = ids[k].ToString();
                            creditParameters[1].Value = PageCtrl.ExecuteScalar(" select isnull(cjdsfxsbjg,0) from syspara ");
                            DataSet creditInfo = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.StoredProcedure, "p_xscjcx_xfj", creditParameters);
                            if (creditInfo.Tables[0].Rows.Count > 0)
                            {
                                this.ScriptBuffer.Append(" cWeb.SetCellString(9,41," + sheet + ",'" + JsEncode(creditInfo.Tables[2].Rows[0]["xwkxfj"].ToString()) + "'); ");
                                this.ScriptBuffer.Append(" cWeb.SetCellString(11,41," + sheet + ",'" + JsEncode(creditInfo.Tables[2].Rows[0]["zxfj"].ToString()) + "'); ");
                            }
                        }
                        // Written after the 10107 block, so for "10488" this value is the one left
                        // in (9,41).
                        if (SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select isnull(xxdm,0) from syspara ").ToString() == "10488")
                        {
                            this.ScriptBuffer.Append(" cWeb.SetCellString(9,41," + sheet + ",'" + JsEncode(this.dsXsInfo.Tables[2].Rows[0]["xwkpjcj"].ToString()) + "'); ");
                        }
                        // Same choice between the two credit calculations.
                        if (sysParams.Rows[0]["xxdm"].ToString() == "10058")
                        {
                            DataTable practiceCredits = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select convert(int,isnull(shsjxf,'0')) shsjxf,convert(int,isnull(jxsjxf,'0')) jxsjxf, convert(int,isnull(xsbgxf,'0')) xsbgxf from py_sjhjxshdxf where xh=@xh", new SqlParameter[] { new SqlParameter("@xh", (object)details.xh ?? DBNull.Value) }).Tables[0];
                            decimal totalCredits = 0M;
                            decimal earnedCredits = 0M;
                            earnedCredits = (this.dsXsInfo.Tables[2].Rows[0]["yxzxf"].ToString() == "") ? 0M : decimal.Parse(this.dsXsInfo.Tables[2].Rows[0]["yxzxf"].ToString());
                            if (practiceCredits.Rows.Count > 0)
                            {
                                // Syspara shsjxf joins the sum only when jxsjxf is above 0; xsbgxf
                                // and yxzxf are always added.
                                if (decimal.Parse(practiceCredits.Rows[0]["jxsjxf"].ToString()) > 0M)
                                {
                                    string socialCredits = PageBase.ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select shsjxf from syspara"), "0").ToString();
                                    totalCredits = decimal.Parse(socialCredits) + decimal.Parse(practiceCredits.Rows[0]["jxsjxf"].ToString());
                                }
                                totalCredits += decimal.Parse(practiceCredits.Rows[0]["xsbgxf"].ToString()) + earnedCredits;
                            }
                            else
                            {
                                totalCredits = earnedCredits;
                            }
                            this.ScriptBuffer.Append(" cWeb.SetCellString(11,40," + sheet + ",''); ");
                            this.ScriptBuffer.Append(" cWeb.SetCellString(11,40," + sheet + ",'" + totalCredits.ToString() + "'); ");
                            this.ScriptBuffer.Append(" cWeb.SetCellString(5,40," + sheet + ",''); ");
                            // Same 合格 and 不合格 mapping as the first loop, for (5,40) and then
                            // (5,42).
                            if (this.dsXsInfo.Tables[2].Rows[0]["jxsjcj"].ToString() == "合格")
                            {
                                this.ScriptBuffer.Append(" cWeb.SetCellString(5,40," + sheet + ",'通过'); ");
                            }
                            else if (this.dsXsInfo.Tables[2].Rows[0]["jxsjcj"].ToString() == "不合格")
                            {
                                this.ScriptBuffer.Append(" cWeb.SetCellString(5,40," + sheet + ",'未通过'); ");
                            }
                            else
                            {
                                this.ScriptBuffer.Append(" cWeb.SetCellString(5,40," + sheet + ",'" + JsEncode(this.dsXsInfo.Tables[2].Rows[0]["jxsjcj"].ToString()) + "'); ");
                            }
                            this.ScriptBuffer.Append(" cWeb.SetCellString(5,42," + sheet + ",''); ");
                            if (this.dsXsInfo.Tables[2].Rows[0]["xsbgcj"].ToString() == "合格")
                            {
                                this.ScriptBuffer.Append(" cWeb.SetCellString(5,42," + sheet + ",'通过'); ");
                            }
                            else if (this.dsXsInfo.Tables[2].Rows[0]["xsbgcj"].ToString() == "不合格")
                            {
                                this.ScriptBuffer.Append(" cWeb.SetCellString(5,42," + sheet + ",'未通过'); ");
                            }
                            else
                            {
                                this.ScriptBuffer.Append(" cWeb.SetCellString(5,42," + sheet + ",'" + JsEncode(this.dsXsInfo.Tables[2].Rows[0]["xsbgcj"].ToString()) + "'); ");
                            }
                        }
                        else
                        {
                            // Blanks the four summary cells before the fallback calculation.
                            this.ScriptBuffer.Append(" cWeb.SetCellString(11,40," + sheet + ",''); ");
                            this.ScriptBuffer.Append(" cWeb.SetCellString(5,40," + sheet + ",''); ");
                            this.ScriptBuffer.Append(" cWeb.SetCellString(5,41," + sheet + ",''); ");
                            this.ScriptBuffer.Append(" cWeb.SetCellString(5,42," + sheet + ",''); ");
                            decimal totalCredits = 0M;
                            decimal earnedCredits = 0M;
                            DataTable practiceCredits = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select convert(int,isnull(shsjxf,'0')) shsjxf,convert(int,isnull(jxsjxf,'0')) jxsjxf, convert(int,isnull(xsbgxf,'0')) xsbgxf from py_sjhjxshdxf where xh=@xh", new SqlParameter[] { new SqlParameter("@xh", (object)details.xh ?? DBNull.Value) }).Tables[0];
                            if (practiceCredits.Rows.Count > 0)
                            {
                                if (this.dsXsInfo.Tables[2].Rows[0]["yxzxf"].ToString() == "")
                                {
                                    earnedCredits = 0M;
                                }
                                else
                                {
                                    earnedCredits = decimal.Parse(this.dsXsInfo.Tables[2].Rows[0]["yxzxf"].ToString());
                                }
                                // Adds all three practice columns to yxzxf, for example 30 + 1 + 2
                                // + 1 = 34.
                                totalCredits = (earnedCredits + decimal.Parse(practiceCredits.Rows[0]["shsjxf"].ToString())) + decimal.Parse(practiceCredits.Rows[0]["jxsjxf"].ToString());
                                totalCredits += decimal.Parse(practiceCredits.Rows[0]["xsbgxf"].ToString());
                            }
                            else
                            {
                                if (this.dsXsInfo.Tables[2].Rows[0]["yxzxf"].ToString() == "")
                                {
                                    earnedCredits = 0M;
                                }
                                else
                                {
                                    earnedCredits = decimal.Parse(this.dsXsInfo.Tables[2].Rows[0]["yxzxf"].ToString());
                                }
                                totalCredits = earnedCredits;
                            }
                            this.ScriptBuffer.Append(" cWeb.SetCellString(11,40," + sheet + ",'" + totalCredits.ToString() + "'); ");
                            // xwkpjcj for "10490", jxsjcj otherwise.
                            if (PageCtrl.ExecuteScalar(" select xxdm from syspara ") == "10490")
                            {
                                this.ScriptBuffer.Append(" cWeb.SetCellString(5,40," + sheet + ",'" + JsEncode(this.dsXsInfo.Tables[2].Rows[0]["xwkpjcj"].ToString()) + "'); ");
                            }
                            else
                            {
                                this.ScriptBuffer.Append(" cWeb.SetCellString(5,40," + sheet + ",'" + JsEncode(this.dsXsInfo.Tables[2].Rows[0]["jxsjcj"].ToString()) + "'); ");
                            }
                            this.ScriptBuffer.Append(" cWeb.SetCellString(5,41," + sheet + ",'" + JsEncode(this.dsXsInfo.Tables[2].Rows[0]["sjkcj"].ToString()) + "'); ");
                            this.ScriptBuffer.Append(" cWeb.SetCellString(5,42," + sheet + ",'" + JsEncode(this.dsXsInfo.Tables[2].Rows[0]["xsbgcj"].ToString()) + "'); ");
                        }
                    }
                }
            }
            // Emitted after both blocks, so the partial batch is previewed here. When the key
            // count is an exact multiple of 250, the loop has already previewed the last batch,
            // and these two calls follow that one.
            this.ScriptBuffer.Append("cWeb.PrintSetSheetOpt(3);");
            this.ScriptBuffer.Append("cWeb.PrintPreview(0,0);");
            // The id list is removed once the script is built. A reload then finds no list, and
            // the page stays empty.
            this.Session.Remove("ssscjdprintid");
        }

        /// <summary>
        /// Page_Load is private and is attached to Load during Init. Init is raised before Load, so
        /// the handler is registered by the time Load fires.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            base.Load += new EventHandler(this.Page_Load);
        }

        private static string JsEncode(object value)
        {
            string text = (value == null) ? "" : value.ToString();
            StringBuilder sb = new StringBuilder(text.Length);
            foreach (char c in text)
            {
                switch (c)
                {
                    case '\\': sb.Append("\\\\"); break;
                    case '\'': sb.Append("\\'"); break;
                    case '"': sb.Append("\\\""); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '<': sb.Append("\\u003c"); break;
                    case '>': sb.Append("\\u003e"); break;
                    case '&': sb.Append("\\u0026"); break;
                    default:
                        if (c < ' ' || c == '\u2028' || c == '\u2029')
                        {
                            sb.Append("\\u" + ((int)c).ToString("x4"));
                        }
                        else
                        {
                            sb.Append(c);
                        }
                        break;
                }
            }
            return sb.ToString();
        }
    }
}
