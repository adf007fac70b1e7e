/*
 * Builds, on the server, a client-side script in PrintScript that drives a report control called
 * cWeb to print a transcript sheet for each student whose ID is stored in the session. Page_Load
 * splits the comma-separated IDs into full batches of 250 and a remainder. For each batch it opens
 * a fresh template, makes one sheet per student, and fills each sheet with header fields, two
 * course tables and credit totals. Most of these values come from the stored procedure
 * p_xscjcx_proc and the syspara table. Every batch ends with a print-preview call. The session key
 * is removed at the end, so the script is produced only once per selection.
 */
using System;
using System.Text;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Xml.Linq;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using Nsoft.Common;
using GmisData;

namespace Gmis.Grades
{
    /// <summary>
    /// Page class whose only work is done in Page_Load. The page inherits UrlBase and the static
    /// xxdm() from PageBase, and the Load event is wired to Page_Load in InitializeComponent.
    /// </summary>
    public class ssscjdprint1_qrz : PageBase
    {
        /// <summary>
        /// Accumulates the script text, one cWeb call after another in the order they must run.
        /// Nothing in this class writes it to the response. It is protected, so a page class
        /// derived from this one can reach it. It is left empty when the session holds no IDs.
        /// </summary>
        protected System.Text.StringBuilder PrintScript = new System.Text.StringBuilder();
        /// <summary>
        /// Result of p_xscjcx_proc for the student being filled, replaced for every student.
        /// Tables[0] feeds the course rows from row 8, Tables[1] feeds the rows from row 24, and
        /// row 0 of Tables[2] supplies the totals written at rows 40 to 42. Every filled student
        /// therefore needs at least one row in Tables[2].
        /// </summary>
        protected DataSet dsXsInfo;
        /// <summary>
        /// Runs the two loops (full batches, then the remainder), which contain the same
        /// per-student filling code. Each SetCellString call passes the column, the row, the sheet
        /// index s and the text, which can be seen from the course loops, where the second argument
        /// steps by one per course.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {

            // i is reused as the running sheet row. It holds the row of the last course written,
            // then becomes the first row passed to SetRowHidden.
            int i = 0;
            // j is the number of full batches of 250 and m the leftover count. n is the number of
            // sheets to insert, s the sheet index inside the current batch, t the sheet copy
            // counter and y the ID index in the remainder loop.
            int j, m, n, s, t, y;
            LogicLayer.xjDetails stuDetail;
            LogicLayer.Student2 Stu = new LogicLayer.Student2();
            LogicLayer.CultivationMajor ZY = new LogicLayer.CultivationMajor();
            string[] MyIds;
            // With no selection stored, the page returns before anything is appended, so
            // PrintScript stays empty and not even the login call is emitted.
            if (Session["ssscjdprintid"] == null) return;
            // A stored "a,b,c" gives three IDs. An empty stored string gives one empty ID, which
            // still takes a sheet and is passed to GetDetails.
            MyIds = Session["ssscjdprintid"].ToString().Split(',');
            // The login call comes first so that it precedes every OpenFile and cell call that
            // follows in the script.
            PrintScript.Append("  cWeb.Login( '示例通用报表系统','','SERIAL_PLACEHOLDER','LICENSE_KEY_PLACEHOLDER');");
            // Reads the whole syspara table once. Only its first row is used, so the table must
            // contain at least one row, or Rows[0] throws.
            DataTable dtsyspara = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from syspara").Tables[0];
            // This value decides the title and photo layout and the 10058 credit branch. The
            // column 11 and 10488 checks further down query syspara again instead of using it.
            string xxdm = dtsyspara.Rows[0]["xxdm"].ToString();


            // Worked example: 520 IDs give j = 520 / 250 = 2 full batches and m = 520 % 250 = 20
            // students left for the remainder block. 500 IDs give j = 2 and m = 0.
            j = MyIds.Length / 250;
            m = MyIds.Length % 250;

            // cnt walks IDs 0 to j*250-1. The batch boundaries are found with cnt % 250 at the
            // start of a batch and (cnt + 1) % 250 at its end.
            if (j > 0)
            {
                for (int cnt = 0; cnt < j * 250; cnt++)
                {
                    // At the first ID of each batch (cnt 0, 250, 500 and so on) a new workbook is
                    // started. Every batch therefore has its own file and sheet numbering from 0.
                    if (cnt % (250) == 0)
                    {
                        // Reopening the template discards the sheets filled for the previous batch
                        // in the script's sequence. That is why the preview for the previous batch
                        // is issued before this point.
                        PrintScript.Append("cWeb.OpenFile('../celltemplate/cjd_ss_qrz.cll','');");
                        // 249 sheets are inserted, so together with sheet 0 there are 250, one for
                        // each student of the batch.
                        n = 250 - 1;
                        // After the insert, CopySheet(t,0) is issued for t from 1 to 249, giving
                        // the new sheets the layout of sheet 0 before any cell is written.
                        PrintScript.Append("cWeb.InsertSheet(1," + n + ");");
                        for (t = 1; t < 250; t++)
                            PrintScript.Append("cWeb.CopySheet(" + t + ",0);");

                    }
                    // Sheet index inside the batch. For example, cnt 263 is the 14th student of
                    // the second batch and goes to sheet 13.
                    s = cnt % (250);

                    // Loads the student record. Its xsfl, xslb, xh, dsbh and other fields feed the
                    // checks and cells below.
                    stuDetail = Stu.GetDetails(MyIds[cnt]);


                    // @xh is the student ID and @lb a flag from syspara. The query wraps
                    // cjdsfxsbjg in isnull with 0, so a null column is sent as 0.
                    SqlParameter[] param ={
											 new SqlParameter("@xh",SqlDbType.VarChar),
											 new SqlParameter("@lb",SqlDbType.VarChar)
										 };
                    // Student ID as stored in the session string. MyIds[cnt] is already a string,
                    // so ToString changes nothing.
                    param[0].Value = MyIds[cnt].ToString();
                    // Reread from syspara for every student, so a value changed mid-run takes
                    // effect for the following students.
                    param[1].Value = PageCtrl.ExecuteScalar(" select isnull(cjdsfxsbjg,0) from syspara ");
                    // Overwrites the field, so every later read of dsXsInfo in this iteration
                    // refers to this student only.
                    dsXsInfo = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.StoredProcedure, "p_xscjcx_proc", param);

                    // Only students with xsfl "10" or "12" and an xslb other than "D" (in any
                    // letter case) are filled. Any other student still has a copied template sheet
                    // in the batch, but it receives no cell calls. xslb must not be null here, or
                    // ToUpper throws.
                    if (stuDetail.xsfl == "10" || stuDetail.xsfl == "12")
                        if (stuDetail.xslb.ToUpper() != "D")
                        {
                            // When xxdm is 10504, the title goes to column 4 of row 2 and the
                            // photo to column 2 of row 2. For every other code, the title goes to
                            // column 2 of row 2 and no photo is placed.
                            if (xxdm == "10504")
                            {
                                // Each cell in this method is first set to an empty string and
                                // then to its value. Where the value step is skipped or throws,
                                // the cell is left blank, not holding the template text.
                                PrintScript.Append(" cWeb.SetCellString(4,2," + s + ",''); ");
                                // The nested if/else pairs by C#'s dangling-else rule. The first
                                // else belongs to the xsfl test and the second to the session
                                // test. When the session value is "答辩", the title gets the suffix
                                // in brackets. xsfl "10" selects the first title wording, and "12"
                                // selects the other.
                                if (ts.IsNull(this.Session["ssscjddylb"], "").ToString() == "答辩")
                                    if (stuDetail.xsfl == "10")
                                        PrintScript.Append(" cWeb.SetCellString(4,2," + s + ",'" + ConfigurationSettings.AppSettings["ApplicationTitle"] + "硕士研究生成绩单（答辩）'); ");
                                    else
                                        PrintScript.Append(" cWeb.SetCellString(4,2," + s + ",'" + ConfigurationSettings.AppSettings["ApplicationTitle"] + "硕博连读(硕)研究生成绩单（答辩）'); ");
                                else if (stuDetail.xsfl == "10")
                                    PrintScript.Append(" cWeb.SetCellString(4,2," + s + ",'" + ConfigurationSettings.AppSettings["ApplicationTitle"] + "硕士研究生成绩单'); ");
                                else
                                    PrintScript.Append(" cWeb.SetCellString(4,2," + s + ",'" + ConfigurationSettings.AppSettings["ApplicationTitle"] + "硕博连读(硕)研究生成绩单'); ");

                                // The check looks on the server's disk, one folder up from this
                                // page, for a file named after the student ID. The script then
                                // loads the same file by URL under UrlBase, so the disk folder and
                                // the URL path must point at the same photos.
                                if (File.Exists(Server.MapPath("../studentphoto/" + stuDetail.xh + ".jpg")))
                                {
                                    // photo is a variable in the generated script. AddImage's
                                    // return value is held in it and then handed to SetCellImage
                                    // for this student's sheet.
                                    PrintScript.Append("photo=cWeb.AddImage('" + UrlBase + "/StudentPhoto/" + stuDetail.xh + ".jpg');");
                                    PrintScript.Append("cWeb.SetCellImage(2,2," + s + ",photo,1,1,1); ");
                                }
                            }
                            else
                            {
                                PrintScript.Append(" cWeb.SetCellString(2,2," + s + ",''); ");
                                if (ts.IsNull(this.Session["ssscjddylb"], "").ToString() == "答辩")
                                    if (stuDetail.xsfl == "10")
                                        PrintScript.Append(" cWeb.SetCellString(2,2," + s + ",'" + ConfigurationSettings.AppSettings["ApplicationTitle"] + "硕士研究生成绩单（答辩）'); ");
                                    else
                                        PrintScript.Append(" cWeb.SetCellString(2,2," + s + ",'" + ConfigurationSettings.AppSettings["ApplicationTitle"] + "硕博连读(硕)研究生成绩单（答辩）'); ");
                                else if (stuDetail.xsfl == "10")
                                    PrintScript.Append(" cWeb.SetCellString(2,2," + s + ",'" + ConfigurationSettings.AppSettings["ApplicationTitle"] + "硕士研究生成绩单'); ");
                                else
                                    PrintScript.Append(" cWeb.SetCellString(2,2," + s + ",'" + ConfigurationSettings.AppSettings["ApplicationTitle"] + "硕博连读(硕)研究生成绩单'); ");
                            }

                            // Clears the six header cells before they are filled: ID, name, sex,
                            // length of study, and the two name lookups from the codes.
                            PrintScript.Append(" cWeb.SetCellString(3,4," + s + ",''); ");
                            PrintScript.Append(" cWeb.SetCellString(7,4," + s + ",''); ");
                            PrintScript.Append(" cWeb.SetCellString(10,4," + s + ",''); ");
                            PrintScript.Append(" cWeb.SetCellString(16,4," + s + ",''); ");
                            PrintScript.Append(" cWeb.SetCellString(3,5," + s + ",''); ");
                            PrintScript.Append(" cWeb.SetCellString(8,5," + s + ",''); ");
                            // Values from the student record are passed through JsEsc because they
                            // are placed inside single-quoted script strings.
                            PrintScript.Append(" cWeb.SetCellString(3,4," + s + ",'" + JsEsc(stuDetail.xh) + "'); ");
                            PrintScript.Append(" cWeb.SetCellString(7,4," + s + ",'" + JsEsc(stuDetail.xm) + "'); ");
                            PrintScript.Append(" cWeb.SetCellString(10,4," + s + ",'" + JsEsc(stuDetail.xb) + "'); ");
                            // The length of study is followed by the character 年. A null xz still
                            // prints that character alone, because JsEsc turns null into an empty
                            // string.
                            PrintScript.Append(" cWeb.SetCellString(16,4," + s + ",'" + JsEsc(stuDetail.xz) + "年'); ");
                            // The cell shows the name looked up from the code yxsh, not the code
                            // itself. The next line does the same with zydm.
                            PrintScript.Append(" cWeb.SetCellString(3,5," + s + ",'" + JsEsc(LogicLayer.CommonData.GetYx(stuDetail.yxsh)) + "'); ");
                            PrintScript.Append(" cWeb.SetCellString(8,5," + s + ",'" + JsEsc(LogicLayer.CommonData.GetZy(stuDetail.zydm)) + "'); ");
                            // DateTime.Parse throws on an empty or unparsable rxrq. The empty
                            // catch then leaves only the clearing call in the script, so the cell
                            // stays blank. A parsable value prints as a four-digit year and a
                            // two-digit month joined by 年 and ending in 月.
                            try
                            {
                                PrintScript.Append(" cWeb.SetCellString(5,6," + s + ",''); ");
                                PrintScript.Append(" cWeb.SetCellString(5,6," + s + ",'" + DateTime.Parse(stuDetail.rxrq).ToString("yyyy年MM月") + "'); ");
                            }
                            catch { }
                            // Supervisor name: xk_dsxx is looked up by dsbh. A null dsbh is sent
                            // as an empty string, so it matches only a row whose dsbh is empty.
                            PrintScript.Append(" cWeb.SetCellString(9,6," + s + ",''); ");
                            PrintScript.Append(" cWeb.SetCellString(9,6," + s + ",'" + JsEsc(ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select dsxm from xk_dsxx where dsbh=@dsbh", new SqlParameter[] { new SqlParameter("@dsbh", (object)stuDetail.dsbh ?? "") }), "")) + "'); ");

                            // rn counts the course rows written. i is reset so that an empty table
                            // can be detected after the loop.
                            int rn = 0;
                            i = 0;

                            // First course table: row n of Tables[0] goes to sheet row 8 + n. With
                            // three courses, rows 8, 9 and 10 are written and i ends at 10.
                            foreach (DataRow dr in dsXsInfo.Tables[0].Rows)
                            {
                                i = rn + 8;
                                // Clears columns 3, 7, 9 and 10 of this row. Column 8 is not
                                // cleared here and is written only when a credit value exists.
                                PrintScript.Append(" cWeb.SetCellString(3," + (i).ToString() + "," + s + ",''); ");
                                PrintScript.Append(" cWeb.SetCellString(7," + (i).ToString() + "," + s + ",''); ");
                                PrintScript.Append(" cWeb.SetCellString(9," + (i).ToString() + "," + s + ",''); ");
                                PrintScript.Append(" cWeb.SetCellString(10," + (i).ToString() + "," + s + ",''); ");

                                // Only the course name is escaped. The other columns of the row
                                // are inserted into the script as their raw text.
                                PrintScript.Append(" cWeb.SetCellString(3," + (i).ToString() + "," + s + ",'" + JsEsc(dr["kcmc"]) + "'); ");
                                PrintScript.Append(" cWeb.SetCellString(7," + (i).ToString() + "," + s + ",'" + dr["xs"].ToString() + "'); ");
                                // Credits are written with SetCellDouble. The raw text becomes a
                                // numeric literal in the script, so the call is skipped when the
                                // column is empty or DBNull, since both give "".
                                if (dr["kcxf"].ToString() != "")
                                    PrintScript.Append(" cWeb.SetCellDouble(8," + (i).ToString() + "," + s + "," + dr["kcxf"].ToString() + "); ");
                                PrintScript.Append(" cWeb.SetCellString(9," + (i).ToString() + "," + s + ",'" + dr["xxxq"].ToString() + "'); ");
                                PrintScript.Append(" cWeb.SetCellString(10," + (i).ToString() + "," + s + ",'" + dr["cj"].ToString() + "'); ");
                                // Column 11 (cjsx) is filled only when syspara's xxdm is 10273,
                                // 10344 or 10490. The school code is queried once per check for
                                // every course row, so three queries run per row.
                                if (SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select isnull(xxdm,0) from syspara ").ToString() == "10273")
                                {
                                    PrintScript.Append(" cWeb.SetCellString(11," + (i).ToString() + "," + s + ",'" + dr["cjsx"].ToString() + "'); ");
                                }
                                if (SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select isnull(xxdm,0) from syspara ").ToString() == "10344")
                                {
                                    PrintScript.Append(" cWeb.SetCellString(11," + (i).ToString() + "," + s + ",'" + dr["cjsx"].ToString() + "'); ");
                                }
                                if (SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select isnull(xxdm,0) from syspara ").ToString() == "10490")
                                {
                                    PrintScript.Append(" cWeb.SetCellString(11," + (i).ToString() + "," + s + ",'" + dr["cjsx"].ToString() + "'); ");
                                }
                                rn++;
                            }


                            // Picks the first row to hide. With three courses (i = 10) the start
                            // is 14, leaving rows 11 to 13 visible. With no courses, i is set as
                            // if the last row were 8, so zero and one course both give 12.
                            if (i == 0)
                            {
                                i = 8;
                                i = i + 4;
                            }
                            else
                                i = i + 4;
                            // SetRowHidden acts on the current sheet, so this student's sheet is made current first.
                            PrintScript.Append(" cWeb.SetCurSheet(" + s + ");");
                            // The rows from i to 23 are passed to SetRowHidden, so the first
                            // course section ends at row 23.
                            PrintScript.Append(" cWeb.SetRowHidden(" + i.ToString() + ",23);");
                            // Resets the counters for the second course table, which starts at row
                            // 24.
                            rn = 0;
                            i = 0;

                            // Second course table: row n of Tables[1] goes to sheet row 24 + n.
                            // Here only columns 3 and 7 are cleared first. Columns 9 and 10 get
                            // the same values twice, before and after the name.
                            foreach (DataRow dr in dsXsInfo.Tables[1].Rows)
                            {
                                i = rn + 24;
                                PrintScript.Append(" cWeb.SetCellString(3," + (i).ToString() + "," + s + ",''); ");
                                PrintScript.Append(" cWeb.SetCellString(7," + (i).ToString() + "," + s + ",''); ");
                                PrintScript.Append(" cWeb.SetCellString(9," + (i).ToString() + "," + s + ",'" + dr["xxxq"].ToString() + "'); ");
                                PrintScript.Append(" cWeb.SetCellString(10," + (i).ToString() + "," + s + ",'" + dr["cj"].ToString() + "'); ");

                                PrintScript.Append(" cWeb.SetCellString(3," + (i).ToString() + "," + s + ",'" + JsEsc(dr["kcmc"]) + "'); ");
                                PrintScript.Append(" cWeb.SetCellString(7," + (i).ToString() + "," + s + ",'" + dr["xs"].ToString() + "'); ");
                                if (dr["kcxf"].ToString() != "")
                                    PrintScript.Append(" cWeb.SetCellDouble(8," + (i).ToString() + "," + s + "," + dr["kcxf"].ToString() + "); ");
                                PrintScript.Append(" cWeb.SetCellString(9," + (i).ToString() + "," + s + ",'" + dr["xxxq"].ToString() + "'); ");
                                PrintScript.Append(" cWeb.SetCellString(10," + (i).ToString() + "," + s + ",'" + dr["cj"].ToString() + "'); ");
                                // Same column 11 rule as in the first table: cjsx is written only
                                // for school codes 10273, 10344 and 10490, again queried for each
                                // row.
                                if (SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select isnull(xxdm,0) from syspara ").ToString() == "10273")
                                {
                                    PrintScript.Append(" cWeb.SetCellString(11," + (i).ToString() + "," + s + ",'" + dr["cjsx"].ToString() + "'); ");
                                }
                                if (SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select isnull(xxdm,0) from syspara ").ToString() == "10344")
                                {
                                    PrintScript.Append(" cWeb.SetCellString(11," + (i).ToString() + "," + s + ",'" + dr["cjsx"].ToString() + "'); ");
                                }
                                if (SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select isnull(xxdm,0) from syspara ").ToString() == "10490")
                                {
                                    PrintScript.Append(" cWeb.SetCellString(11," + (i).ToString() + "," + s + ",'" + dr["cjsx"].ToString() + "'); ");
                                }
                                rn++;
                            }

                            // Same rule as the first table. With two rows, i = 25 and hiding
                            // starts at 29. With none, hiding starts at 28.
                            if (i == 0)
                            {
                                i = 24;
                                i = i + 4;
                            }
                            else i = i + 4;
                            // No SetCurSheet call comes before this one. It relies on sheet s,
                            // which was made current before the first SetRowHidden, still being
                            // current.
                            PrintScript.Append(" cWeb.SetRowHidden(" + i.ToString() + ",39);");
                            PrintScript.Append(" cWeb.SetCellString(9,40," + s + ",''); ");
                            // Total degree-course credits from row 0 of Tables[2]. This needs the
                            // procedure to return a third table with at least one row, or the
                            // indexer throws.
                            PrintScript.Append(" cWeb.SetCellString(9,40," + s + ",'" + dsXsInfo.Tables[2].Rows[0]["yxxwxf"].ToString() + "'); ");
                            // This block exists only in the full-batch loop. Students in the
                            // remainder block never get these two cells. The school code comes
                            // from PageBase.xxdm(), and a missing session xslb counts as "2".
                            if (PageBase.xxdm() == "10107" && ts.IsNull(this.Session["xslb"], "2").ToString() == "2")
                            {
                                // A new parameter array is built for the second procedure. It uses
                                // the same student ID and the same syspara flag as the first call.
                                param = new SqlParameter[]{
											 new SqlParameter("@xh",SqlDbType.VarChar),
											 new SqlParameter("@lb",SqlDbType.VarChar)
										 };
                                param[0].Value = MyIds[cnt].ToString();
                                param[1].Value = PageCtrl.ExecuteScalar(" select isnull(cjdsfxsbjg,0) from syspara ");
                                DataSet ds1 = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.StoredProcedure, "p_xscjcx_xfj", param);
                                // The guard counts the rows of Tables[0], but the two values are
                                // read from row 0 of Tables[2]. That table must therefore have a
                                // row whenever Tables[0] does.
                                if (ds1.Tables[0].Rows.Count > 0)
                                {
                                    PrintScript.Append(" cWeb.SetCellString(9,41," + s + ",'" + ds1.Tables[2].Rows[0]["xwkxfj"].ToString() + "'); ");
                                    PrintScript.Append(" cWeb.SetCellString(11,41," + s + ",'" + ds1.Tables[2].Rows[0]["zxfj"].ToString() + "'); ");
                                }
                            }
                            // For school code 10488, cell (9,41) gets xwkpjcj. Neither loop clears
                            // this cell first.
                            if (SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select isnull(xxdm,0) from syspara ").ToString() == "10488")
                            {
                                PrintScript.Append(" cWeb.SetCellString(9,41," + s + ",'" + dsXsInfo.Tables[2].Rows[0]["xwkpjcj"].ToString() + "'); ");
                            }

                            // For school code 10058, the total at (11,40) is built as follows. The
                            // student's jxsjxf, when above zero, is added to syspara's shsjxf, not
                            // to the student's own shsjxf. The student's xsbgxf and the
                            // procedure's yxzxf are added to that.
                            if (xxdm == "10058")
                            {
                                // Credit extras for this student. The isnull with '0' and the
                                // conversion to int make each column a whole number, so
                                // decimal.Parse below receives digits. No row means the student
                                // has no extras.
                                DataTable dtxx = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select convert(int,isnull(shsjxf,'0')) shsjxf,convert(int,isnull(jxsjxf,'0')) jxsjxf, convert(int,isnull(xsbgxf,'0')) xsbgxf from py_sjhjxshdxf where xh=@xh", new SqlParameter[] { new SqlParameter("@xh", (object)stuDetail.xh ?? "") }).Tables[0];
                                decimal zxf = 0;
                                decimal sjhjxshdxf = 0.0M;
                                // An empty yxzxf (null or DBNull from the procedure) counts as 0.
                                // Any other text must parse as a decimal, or the page throws.
                                if (dsXsInfo.Tables[2].Rows[0]["yxzxf"].ToString() == "")
                                    sjhjxshdxf = 0.0M;
                                else
                                    sjhjxshdxf = decimal.Parse(dsXsInfo.Tables[2].Rows[0]["yxzxf"].ToString());
                                if (dtxx.Rows.Count > 0)
                                {

                                    // Worked example: jxsjxf 2, syspara shsjxf 1, xsbgxf 1, yxzxf
                                    // 30. This gives zxf = 1 + 2 = 3, then 3 + 1 + 30 = 34. With
                                    // jxsjxf 0, syspara is not read and zxf = xsbgxf + yxzxf.
                                    if (decimal.Parse(dtxx.Rows[0]["jxsjxf"].ToString()) > 0)
                                    {
                                        // If syspara's shsjxf is null, the fallback "0" is parsed.
                                        // Any other value must be decimal text.
                                        string str1 = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select shsjxf from syspara"), "0").ToString();
                                        zxf = decimal.Parse(str1) + decimal.Parse(dtxx.Rows[0]["jxsjxf"].ToString());
                                    }
                                    zxf = zxf + decimal.Parse(dtxx.Rows[0]["xsbgxf"].ToString()) + sjhjxshdxf;
                                }
                                else
                                    zxf = sjhjxshdxf;

                                PrintScript.Append(" cWeb.SetCellString(11,40," + s + ",''); ");
                                PrintScript.Append(" cWeb.SetCellString(11,40," + s + ",'" + zxf.ToString() + "'); ");
                                PrintScript.Append(" cWeb.SetCellString(5,40," + s + ",''); ");
                                // The practice result is printed through a fixed wording map. The
                                // two values tested here are replaced by 通过 and 未通过 respectively,
                                // and any other value, including an empty one, is copied
                                // unchanged.
                                if (dsXsInfo.Tables[2].Rows[0]["jxsjcj"].ToString() == "合格")
                                    PrintScript.Append(" cWeb.SetCellString(5,40," + s + ",'通过'); ");
                                else if (dsXsInfo.Tables[2].Rows[0]["jxsjcj"].ToString() == "不合格")
                                    PrintScript.Append(" cWeb.SetCellString(5,40," + s + ",'未通过'); ");
                                else
                                    PrintScript.Append(" cWeb.SetCellString(5,40," + s + ",'" + dsXsInfo.Tables[2].Rows[0]["jxsjcj"].ToString() + "'); ");

                                PrintScript.Append(" cWeb.SetCellString(5,42," + s + ",''); ");
                                // The report result (xsbgcj) at (5,42) uses the same two-value
                                // wording map as the practice result.
                                if (dsXsInfo.Tables[2].Rows[0]["xsbgcj"].ToString() == "合格")
                                    PrintScript.Append(" cWeb.SetCellString(5,42," + s + ",'通过'); ");
                                else if (dsXsInfo.Tables[2].Rows[0]["xsbgcj"].ToString() == "不合格")
                                    PrintScript.Append(" cWeb.SetCellString(5,42," + s + ",'未通过'); ");
                                else
                                    PrintScript.Append(" cWeb.SetCellString(5,42," + s + ",'" + dsXsInfo.Tables[2].Rows[0]["xsbgcj"].ToString() + "'); ");
                            }
                            else
                            {
                                // For every other school code, four cells are cleared first,
                                // including (5,41), which the 10058 branch leaves untouched.
                                PrintScript.Append(" cWeb.SetCellString(11,40," + s + ",''); ");
                                PrintScript.Append(" cWeb.SetCellString(5,40," + s + ",''); ");
                                PrintScript.Append(" cWeb.SetCellString(5,41," + s + ",''); ");
                                PrintScript.Append(" cWeb.SetCellString(5,42," + s + ",''); ");
                                decimal zxf = 0.0M;
                                decimal sjhjxshdxf = 0.0M;
                                // Here the student's own shsjxf is summed instead of syspara's.
                                // With yxzxf 30 and extras 1, 2 and 1, the total is 30 + 1 + 2 + 1
                                // = 34.
                                DataTable dtxx = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select convert(int,isnull(shsjxf,'0')) shsjxf,convert(int,isnull(jxsjxf,'0')) jxsjxf, convert(int,isnull(xsbgxf,'0')) xsbgxf from py_sjhjxshdxf where xh=@xh", new SqlParameter[] { new SqlParameter("@xh", (object)stuDetail.xh ?? "") }).Tables[0];
                                if (dtxx.Rows.Count > 0)
                                {
                                    if (dsXsInfo.Tables[2].Rows[0]["yxzxf"].ToString() == "")
                                        sjhjxshdxf = 0.0M;
                                    else
                                        sjhjxshdxf = decimal.Parse(dsXsInfo.Tables[2].Rows[0]["yxzxf"].ToString());
                                    zxf = zxf + sjhjxshdxf + decimal.Parse(dtxx.Rows[0]["shsjxf"].ToString()) + decimal.Parse(dtxx.Rows[0]["jxsjxf"].ToString()) + decimal.Parse(dtxx.Rows[0]["xsbgxf"].ToString());
                                }
                                else
                                {
                                    // Without a row of extras, the total is the procedure's yxzxf
                                    // alone, with an empty value counting as 0.
                                    if (dsXsInfo.Tables[2].Rows[0]["yxzxf"].ToString() == "")
                                        sjhjxshdxf = 0.0M;
                                    else
                                        sjhjxshdxf = decimal.Parse(dsXsInfo.Tables[2].Rows[0]["yxzxf"].ToString());
                                    zxf = sjhjxshdxf;
                                }
                                PrintScript.Append(" cWeb.SetCellString(11,40," + s + ",'" + zxf.ToString() + "'); ");
                                // For school code 10490, cell (5,40) shows xwkpjcj instead of the
                                // practice result. The code is read again through PageCtrl, not
                                // taken from the variable xxdm.
                                if (PageCtrl.ExecuteScalar(" select xxdm from syspara ") == "10490")
                                    PrintScript.Append(" cWeb.SetCellString(5,40," + s + ",'" + dsXsInfo.Tables[2].Rows[0]["xwkpjcj"].ToString() + "'); ");
                                else
                                    PrintScript.Append(" cWeb.SetCellString(5,40," + s + ",'" + dsXsInfo.Tables[2].Rows[0]["jxsjcj"].ToString() + "'); ");
                                // Results printed as returned, with no wording map: sjkcj at
                                // (5,41) and xsbgcj at (5,42).
                                PrintScript.Append(" cWeb.SetCellString(5,41," + s + ",'" + dsXsInfo.Tables[2].Rows[0]["sjkcj"].ToString() + "'); ");
                                PrintScript.Append(" cWeb.SetCellString(5,42," + s + ",'" + dsXsInfo.Tables[2].Rows[0]["xsbgcj"].ToString() + "'); ");
                            }


                        }

                    // After the 250th student of a batch (cnt 249, 499 and so on), the print
                    // options and the preview are appended. The preview therefore runs before the
                    // next OpenFile replaces the workbook.
                    if ((cnt + 1) % (250) == 0)
                    {
                        PrintScript.Append("cWeb.PrintSetSheetOpt(3);");
                        PrintScript.Append("cWeb.PrintPreview(0,0);");
                    }

                }
            }

            // Handles the last m IDs with the same template and sheet setup, sized to m. With m =
            // 20, 19 sheets are inserted and sheets 1 to 19 are copied from sheet 0.
            if (m > 0)
            {
                PrintScript.Append("cWeb.OpenFile('../celltemplate/cjd_ss_qrz.cll','');");
                // With m = 1, n is 0 and the copy loop does not run, so only the template's own
                // sheet is used.
                n = m - 1;

                PrintScript.Append("cWeb.InsertSheet(1," + n + ");");
                for (t = 1; t < m; t++)
                    PrintScript.Append("cWeb.CopySheet(" + t + ",0);");
                // y continues from the first ID after the full batches. s = y % 250 restarts at 0.
                // For example, with 520 IDs, y runs from 500 to 519 and s from 0 to 19.
                for (y = j * 250; y < MyIds.Length; y++)
                {
                    s = y % 250;

                    // From here the per-student filling repeats the full-batch loop, except that
                    // the p_xscjcx_xfj block for school code 10107 is absent.
                    stuDetail = Stu.GetDetails(MyIds[y]);


                    // Same parameters as in the full-batch loop: the student ID and syspara's
                    // cjdsfxsbjg flag, with null sent as 0.
                    SqlParameter[] param ={
											 new SqlParameter("@xh",SqlDbType.VarChar),
											 new SqlParameter("@lb",SqlDbType.VarChar)
										 };
                    param[0].Value = MyIds[y].ToString();
                    param[1].Value = PageCtrl.ExecuteScalar(" select isnull(cjdsfxsbjg,0) from syspara ");
                    dsXsInfo = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.StoredProcedure, "p_xscjcx_proc", param);
                    // Same filter: only xsfl "10" or "12" with an xslb other than "D" get their
                    // sheet filled. Other students keep an unfilled copied sheet.
                    if (stuDetail.xsfl == "10" || stuDetail.xsfl == "12")
                        if (stuDetail.xslb.ToUpper() != "D")
                        {
                            // Same title placement as the full-batch loop. With school code 10504,
                            // the title is at (4,2) and the photo, if it exists, is at (2,2).
                            // Otherwise the title is at (2,2).
                            if (xxdm == "10504")
                            {
                                PrintScript.Append(" cWeb.SetCellString(4,2," + s + ",''); ");
                                if (ts.IsNull(this.Session["ssscjddylb"], "").ToString() == "答辩")
                                    if (stuDetail.xsfl == "10")
                                        PrintScript.Append(" cWeb.SetCellString(4,2," + s + ",'" + ConfigurationSettings.AppSettings["ApplicationTitle"] + "硕士研究生成绩单（答辩）'); ");
                                    else
                                        PrintScript.Append(" cWeb.SetCellString(4,2," + s + ",'" + ConfigurationSettings.AppSettings["ApplicationTitle"] + "硕博连读(硕)研究生成绩单（答辩）'); ");
                                else if (stuDetail.xsfl == "10")
                                    PrintScript.Append(" cWeb.SetCellString(4,2," + s + ",'" + ConfigurationSettings.AppSettings["ApplicationTitle"] + "硕士研究生成绩单'); ");
                                else
                                    PrintScript.Append(" cWeb.SetCellString(4,2," + s + ",'" + ConfigurationSettings.AppSettings["ApplicationTitle"] + "硕博连读(硕)研究生成绩单'); ");

                                // The photo is added only when the file exists on disk. The script
                                // then loads it through the URL under UrlBase.
                                if (File.Exists(Server.MapPath("../studentphoto/" + stuDetail.xh + ".jpg")))
                                {
                                    PrintScript.Append("photo=cWeb.AddImage('" + UrlBase + "/StudentPhoto/" + stuDetail.xh + ".jpg');");
                                    PrintScript.Append("cWeb.SetCellImage(2,2," + s + ",photo,1,1,1); ");
                                }
                            }
                            else
                            {
                                PrintScript.Append(" cWeb.SetCellString(2,2," + s + ",''); ");
                                if (ts.IsNull(this.Session["ssscjddylb"], "").ToString() == "答辩")
                                    if (stuDetail.xsfl == "10")
                                        PrintScript.Append(" cWeb.SetCellString(2,2," + s + ",'" + ConfigurationSettings.AppSettings["ApplicationTitle"] + "硕士研究生成绩单（答辩）'); ");
                                    else
                                        PrintScript.Append(" cWeb.SetCellString(2,2," + s + ",'" + ConfigurationSettings.AppSettings["ApplicationTitle"] + "硕博连读(硕)研究生成绩单（答辩）'); ");
                                else if (stuDetail.xsfl == "10")
                                    PrintScript.Append(" cWeb.SetCellString(2,2," + s + ",'" + ConfigurationSettings.AppSettings["ApplicationTitle"] + "硕士研究生成绩单'); ");
                                else
                                    PrintScript.Append(" cWeb.SetCellString(2,2," + s + ",'" + ConfigurationSettings.AppSettings["ApplicationTitle"] + "硕博连读(硕)研究生成绩单'); ");
                            }

                            PrintScript.Append(" cWeb.SetCellString(3,4," + s + ",''); ");
                            PrintScript.Append(" cWeb.SetCellString(7,4," + s + ",''); ");
                            PrintScript.Append(" cWeb.SetCellString(10,4," + s + ",''); ");
                            PrintScript.Append(" cWeb.SetCellString(16,4," + s + ",''); ");
                            PrintScript.Append(" cWeb.SetCellString(3,5," + s + ",''); ");
                            PrintScript.Append(" cWeb.SetCellString(8,5," + s + ",''); ");
                            PrintScript.Append(" cWeb.SetCellString(3,4," + s + ",'" + JsEsc(stuDetail.xh) + "'); ");
                            PrintScript.Append(" cWeb.SetCellString(7,4," + s + ",'" + JsEsc(stuDetail.xm) + "'); ");
                            PrintScript.Append(" cWeb.SetCellString(10,4," + s + ",'" + JsEsc(stuDetail.xb) + "'); ");
                            PrintScript.Append(" cWeb.SetCellString(16,4," + s + ",'" + JsEsc(stuDetail.xz) + "年'); ");
                            PrintScript.Append(" cWeb.SetCellString(3,5," + s + ",'" + JsEsc(LogicLayer.CommonData.GetYx(stuDetail.yxsh)) + "'); ");
                            PrintScript.Append(" cWeb.SetCellString(8,5," + s + ",'" + JsEsc(LogicLayer.CommonData.GetZy(stuDetail.zydm)) + "'); ");
                            // An unparsable or empty enrolment date leaves (5,6) blank, because
                            // the exception is swallowed after the clearing call.
                            try
                            {
                                PrintScript.Append(" cWeb.SetCellString(5,6," + s + ",''); ");
                                PrintScript.Append(" cWeb.SetCellString(5,6," + s + ",'" + DateTime.Parse(stuDetail.rxrq).ToString("yyyy年MM月") + "'); ");
                            }
                            catch { }
                            PrintScript.Append(" cWeb.SetCellString(9,6," + s + ",''); ");
                            PrintScript.Append(" cWeb.SetCellString(9,6," + s + ",'" + JsEsc(ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select dsxm from xk_dsxx where dsbh=@dsbh", new SqlParameter[] { new SqlParameter("@dsbh", (object)stuDetail.dsbh ?? "") }), "")) + "'); ");

                            // First course table from row 8, with the same row arithmetic as the
                            // full-batch loop.
                            int rn = 0;
                            i = 0;
                            foreach (DataRow dr in dsXsInfo.Tables[0].Rows)
                            {
                                i = rn + 8;
                                PrintScript.Append(" cWeb.SetCellString(3," + (i).ToString() + "," + s + ",''); ");
                                PrintScript.Append(" cWeb.SetCellString(7," + (i).ToString() + "," + s + ",''); ");
                                PrintScript.Append(" cWeb.SetCellString(9," + (i).ToString() + "," + s + ",''); ");
                                PrintScript.Append(" cWeb.SetCellString(10," + (i).ToString() + "," + s + ",''); ");

                                PrintScript.Append(" cWeb.SetCellString(3," + (i).ToString() + "," + s + ",'" + JsEsc(dr["kcmc"]) + "'); ");
                                PrintScript.Append(" cWeb.SetCellString(7," + (i).ToString() + "," + s + ",'" + dr["xs"].ToString() + "'); ");
                                if (dr["kcxf"].ToString() != "")
                                    PrintScript.Append(" cWeb.SetCellDouble(8," + (i).ToString() + "," + s + "," + dr["kcxf"].ToString() + "); ");
                                PrintScript.Append(" cWeb.SetCellString(9," + (i).ToString() + "," + s + ",'" + dr["xxxq"].ToString() + "'); ");
                                PrintScript.Append(" cWeb.SetCellString(10," + (i).ToString() + "," + s + ",'" + dr["cj"].ToString() + "'); ");
                                // Column 11 is filled only for school codes 10273, 10344 and
                                // 10490, each checked with its own query per course row.
                                if (SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select isnull(xxdm,0) from syspara ").ToString() == "10273")
                                {
                                    PrintScript.Append(" cWeb.SetCellString(11," + (i).ToString() + "," + s + ",'" + dr["cjsx"].ToString() + "'); ");
                                }
                                if (SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select isnull(xxdm,0) from syspara ").ToString() == "10344")
                                {
                                    PrintScript.Append(" cWeb.SetCellString(11," + (i).ToString() + "," + s + ",'" + dr["cjsx"].ToString() + "'); ");
                                }
                                if (SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select isnull(xxdm,0) from syspara ").ToString() == "10490")
                                {
                                    PrintScript.Append(" cWeb.SetCellString(11," + (i).ToString() + "," + s + ",'" + dr["cjsx"].ToString() + "'); ");
                                }
                                rn++;
                            }


                            // Hiding starts four rows after the last course row, or at 12 when
                            // there are no courses.
                            if (i == 0)
                            {
                                i = 8;
                                i = i + 4;
                            }
                            else
                                i = i + 4;
                            // The current sheet is switched before both SetRowHidden calls.
                            // Without it, the calls would act on whichever sheet was current
                            // before.
                            PrintScript.Append(" cWeb.SetCurSheet(" + s + ");");
                            PrintScript.Append(" cWeb.SetRowHidden(" + i.ToString() + ",23);");
                            rn = 0;
                            i = 0;

                            // Second course table from row 24. Rows after the last one are hidden
                            // up to row 39 below.
                            foreach (DataRow dr in dsXsInfo.Tables[1].Rows)
                            {
                                i = rn + 24;
                                PrintScript.Append(" cWeb.SetCellString(3," + (i).ToString() + "," + s + ",''); ");
                                PrintScript.Append(" cWeb.SetCellString(7," + (i).ToString() + "," + s + ",''); ");
                                PrintScript.Append(" cWeb.SetCellString(9," + (i).ToString() + "," + s + ",'" + dr["xxxq"].ToString() + "'); ");
                                PrintScript.Append(" cWeb.SetCellString(10," + (i).ToString() + "," + s + ",'" + dr["cj"].ToString() + "'); ");

                                PrintScript.Append(" cWeb.SetCellString(3," + (i).ToString() + "," + s + ",'" + JsEsc(dr["kcmc"]) + "'); ");
                                PrintScript.Append(" cWeb.SetCellString(7," + (i).ToString() + "," + s + ",'" + dr["xs"].ToString() + "'); ");
                                if (dr["kcxf"].ToString() != "")
                                    PrintScript.Append(" cWeb.SetCellDouble(8," + (i).ToString() + "," + s + "," + dr["kcxf"].ToString() + "); ");
                                PrintScript.Append(" cWeb.SetCellString(9," + (i).ToString() + "," + s + ",'" + dr["xxxq"].ToString() + "'); ");
                                PrintScript.Append(" cWeb.SetCellString(10," + (i).ToString() + "," + s + ",'" + dr["cj"].ToString() + "'); ");
                                if (SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select isnull(xxdm,0) from syspara ").ToString() == "10273")
                                {
                                    PrintScript.Append(" cWeb.SetCellString(11," + (i).ToString() + "," + s + ",'" + dr["cjsx"].ToString() + "'); ");
                                }
                                if (SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select isnull(xxdm,0) from syspara ").ToString() == "10344")
                                {
                                    PrintScript.Append(" cWeb.SetCellString(11," + (i).ToString() + "," + s + ",'" + dr["cjsx"].ToString() + "'); ");
                                }
                                if (SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select isnull(xxdm,0) from syspara ").ToString() == "10490")
                                {
                                    PrintScript.Append(" cWeb.SetCellString(11," + (i).ToString() + "," + s + ",'" + dr["cjsx"].ToString() + "'); ");
                                }
                                rn++;
                            }

                            // With no rows in Tables[1], hiding starts at 28. With n rows, it
                            // starts at 24 + n - 1 + 4.
                            if (i == 0)
                            {
                                i = 24;
                                i = i + 4;
                            }
                            else i = i + 4;
                            PrintScript.Append(" cWeb.SetRowHidden(" + i.ToString() + ",39);");
                            PrintScript.Append(" cWeb.SetCellString(9,40," + s + ",''); ");
                            PrintScript.Append(" cWeb.SetCellString(9,40," + s + ",'" + dsXsInfo.Tables[2].Rows[0]["yxxwxf"].ToString() + "'); ");
                            // School code 10488 puts xwkpjcj at (9,41), as in the full-batch loop.
                            if (SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select isnull(xxdm,0) from syspara ").ToString() == "10488")
                            {
                                PrintScript.Append(" cWeb.SetCellString(9,41," + s + ",'" + dsXsInfo.Tables[2].Rows[0]["xwkpjcj"].ToString() + "'); ");
                            }

                            // The 10058 total uses syspara's shsjxf only when the student's jxsjxf
                            // is above zero. The other branch sums all three of the student's own
                            // extras.
                            if (xxdm == "10058")
                            {
                                DataTable dtxx = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select convert(int,isnull(shsjxf,'0')) shsjxf,convert(int,isnull(jxsjxf,'0')) jxsjxf, convert(int,isnull(xsbgxf,'0')) xsbgxf from py_sjhjxshdxf where xh=@xh", new SqlParameter[] { new SqlParameter("@xh", (object)stuDetail.xh ?? "") }).Tables[0];
                                decimal zxf = 0;
                                decimal sjhjxshdxf = 0.0M;
                                if (dsXsInfo.Tables[2].Rows[0]["yxzxf"].ToString() == "")
                                    sjhjxshdxf = 0.0M;
                                else
                                    sjhjxshdxf = decimal.Parse(dsXsInfo.Tables[2].Rows[0]["yxzxf"].ToString());
                                if (dtxx.Rows.Count > 0)
                                {

                                    if (decimal.Parse(dtxx.Rows[0]["jxsjxf"].ToString()) > 0)
                                    {
                                        string str1 = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select shsjxf from syspara"), "0").ToString();
                                        zxf = decimal.Parse(str1) + decimal.Parse(dtxx.Rows[0]["jxsjxf"].ToString());
                                    }
                                    zxf = zxf + decimal.Parse(dtxx.Rows[0]["xsbgxf"].ToString()) + sjhjxshdxf;
                                }
                                else
                                    zxf = sjhjxshdxf;

                                PrintScript.Append(" cWeb.SetCellString(11,40," + s + ",''); ");
                                PrintScript.Append(" cWeb.SetCellString(11,40," + s + ",'" + zxf.ToString() + "'); ");
                                PrintScript.Append(" cWeb.SetCellString(5,40," + s + ",''); ");
                                // 合格 is printed as 通过 and 不合格 as 未通过. Any other practice result is
                                // copied unchanged.
                                if (dsXsInfo.Tables[2].Rows[0]["jxsjcj"].ToString() == "合格")
                                    PrintScript.Append(" cWeb.SetCellString(5,40," + s + ",'通过'); ");
                                else if (dsXsInfo.Tables[2].Rows[0]["jxsjcj"].ToString() == "不合格")
                                    PrintScript.Append(" cWeb.SetCellString(5,40," + s + ",'未通过'); ");
                                else
                                    PrintScript.Append(" cWeb.SetCellString(5,40," + s + ",'" + dsXsInfo.Tables[2].Rows[0]["jxsjcj"].ToString() + "'); ");

                                PrintScript.Append(" cWeb.SetCellString(5,42," + s + ",''); ");
                                if (dsXsInfo.Tables[2].Rows[0]["xsbgcj"].ToString() == "合格")
                                    PrintScript.Append(" cWeb.SetCellString(5,42," + s + ",'通过'); ");
                                else if (dsXsInfo.Tables[2].Rows[0]["xsbgcj"].ToString() == "不合格")
                                    PrintScript.Append(" cWeb.SetCellString(5,42," + s + ",'未通过'); ");
                                else
                                    PrintScript.Append(" cWeb.SetCellString(5,42," + s + ",'" + dsXsInfo.Tables[2].Rows[0]["xsbgcj"].ToString() + "'); ");

                            }
                            else
                            {

                                // For other school codes, the four summary cells are cleared
                                // first, then the total and the three results are written.
                                PrintScript.Append(" cWeb.SetCellString(11,40," + s + ",''); ");
                                PrintScript.Append(" cWeb.SetCellString(5,40," + s + ",''); ");
                                PrintScript.Append(" cWeb.SetCellString(5,41," + s + ",''); ");
                                PrintScript.Append(" cWeb.SetCellString(5,42," + s + ",''); ");
                                decimal zxf = 0.0M;
                                decimal sjhjxshdxf = 0.0M;
                                DataTable dtxx = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select convert(int,isnull(shsjxf,'0')) shsjxf,convert(int,isnull(jxsjxf,'0')) jxsjxf, convert(int,isnull(xsbgxf,'0')) xsbgxf from py_sjhjxshdxf where xh=@xh", new SqlParameter[] { new SqlParameter("@xh", (object)stuDetail.xh ?? "") }).Tables[0];
                                if (dtxx.Rows.Count > 0)
                                {
                                    if (dsXsInfo.Tables[2].Rows[0]["yxzxf"].ToString() == "")
                                        sjhjxshdxf = 0.0M;
                                    else
                                        sjhjxshdxf = decimal.Parse(dsXsInfo.Tables[2].Rows[0]["yxzxf"].ToString());
                                    zxf = zxf + sjhjxshdxf + decimal.Parse(dtxx.Rows[0]["shsjxf"].ToString()) + decimal.Parse(dtxx.Rows[0]["jxsjxf"].ToString()) + decimal.Parse(dtxx.Rows[0]["xsbgxf"].ToString());
                                }
                                else
                                {
                                    if (dsXsInfo.Tables[2].Rows[0]["yxzxf"].ToString() == "")
                                        sjhjxshdxf = 0.0M;
                                    else
                                        sjhjxshdxf = decimal.Parse(dsXsInfo.Tables[2].Rows[0]["yxzxf"].ToString());
                                    zxf = sjhjxshdxf;
                                }
                                PrintScript.Append(" cWeb.SetCellString(11,40," + s + ",'" + zxf.ToString() + "'); ");
                                // School code 10490 shows xwkpjcj at (5,40). The other codes show
                                // jxsjcj there.
                                if (PageCtrl.ExecuteScalar(" select xxdm from syspara ") == "10490")
                                    PrintScript.Append(" cWeb.SetCellString(5,40," + s + ",'" + dsXsInfo.Tables[2].Rows[0]["xwkpjcj"].ToString() + "'); ");
                                else
                                    PrintScript.Append(" cWeb.SetCellString(5,40," + s + ",'" + dsXsInfo.Tables[2].Rows[0]["jxsjcj"].ToString() + "'); ");


                                PrintScript.Append(" cWeb.SetCellString(5,41," + s + ",'" + dsXsInfo.Tables[2].Rows[0]["sjkcj"].ToString() + "'); ");
                                PrintScript.Append(" cWeb.SetCellString(5,42," + s + ",'" + dsXsInfo.Tables[2].Rows[0]["xsbgcj"].ToString() + "'); ");
                            }
                        }

                }
            }
            // Appended after both loops, whatever m is. When m is 0, this pair directly follows
            // the last full batch's own print options and preview.
            PrintScript.Append("cWeb.PrintSetSheetOpt(3);");
            PrintScript.Append("cWeb.PrintPreview(0,0);");
            // Removing the key makes a later request of this page return at the session check with
            // an empty script, until the IDs are stored again.
            this.Session.Remove("ssscjdprintid");

        }

        /// <summary>
        /// Makes a value safe inside a single-quoted script string. Backslashes are doubled before
        /// quotes are escaped. In the other order, the backslash added before a quote would be
        /// doubled as well. For example, a'b\c becomes a\'b\\c. null and DBNull both give an empty
        /// string.
        /// </summary>
        private static string JsEsc(object v)
        {
            return Convert.ToString(v).Replace("\\", "\\\\").Replace("'", "\\'");
        }


        #region Web 窗体设计器生成的代码
        /// <summary>
        /// Calls InitializeComponent before base.OnInit, so Page_Load is attached to Load during
        /// the page's init stage.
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
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
    }
}
