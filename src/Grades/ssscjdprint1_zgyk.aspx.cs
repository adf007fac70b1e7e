/*
 * Builds one client-side script that fills and print-previews grade sheets for a list of student
 * keys taken from Session. Page_Load splits the list and reads the system parameter row once. For
 * each student it loads details through LogicLayer and a dataset from a stored procedure, then
 * appends cWeb calls that write header fields, three course sections and summary cells into that
 * student's own sheet. Students are handled in batches of 250: each batch reopens the template,
 * copies its first sheet once per student and ends with a print preview, and a final smaller batch
 * takes the remainder. JsString escapes database text before it is placed inside quoted script
 * literals, and the Session key is removed once the script is built.
 */
#region Using

using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Configuration;
using System.Text;
using Infragistics.WebUI.WebDataInput;
using Infragistics.WebUI.UltraWebGrid;
using Microsoft.Web.UI.WebControls;
using System.Data.SqlClient;
using Belbedor.Common;
#endregion
namespace Gmis.Grades
{	
	/// <summary>
	/// Code-behind for the print page. All of the work happens in Page_Load, which OnInit attaches
	/// to the Load event, and the only input carried between requests is what Session holds.
	/// </summary>
	public class ssscjdprint1_zgyk : PageBase
	{
        /// <summary>
        /// Collects the generated script as a run of statements, each ending in a semicolon so they
        /// can be concatenated without separators. It starts empty for each request, because
        /// ASP.NET creates a new page instance per request. It grows by several cWeb calls per cell
        /// for every student, so a selection of hundreds of students yields a long text.
        /// </summary>
        protected StringBuilder Script = new StringBuilder();
        /// <summary>
        /// Holds the result of p_xscjcx_proc for the student being processed and is overwritten for
        /// every key. The code reads row 0 of table 2 for summary values and tables 3, 4 and 5 as
        /// the records of three course sections. The procedure must therefore return at least six
        /// tables, and table 2 must have a row whenever a sheet's summary cells are written.
        /// </summary>
        protected System.Data.DataSet dsXsInfo;

        private static string JsString(object value)
        {
            string s = value == null ? "" : value.ToString();
            // The builder is sized to the input length. Escapes only make the text longer, so
            // heavily escaped input makes the builder grow beyond this capacity.
            StringBuilder sb = new StringBuilder(s.Length);
            foreach (char c in s)
            {
                // The backslash is escaped along with the quotes. Otherwise a trailing backslash
                // in the data would escape the closing quote that callers append after the
                // returned text.
                if (c == '\\' || c == '\'' || c == '"')
                    sb.Append('\\').Append(c);
                else if (c < 0x20 || c == '<' || c == '>' || c == '&' || c == '\u2028' || c == '\u2029')
                    sb.Append("\\u").Append(((int)c).ToString("x4"));
                else
                    sb.Append(c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Runs on every load and does everything in one pass. It reads the selection, builds the
        /// script for all full batches of 250 and then for the remainder, and clears the Session
        /// key. Each student costs several database round trips, because details, the grade
        /// procedure, the name lookup and the system parameter checks are queried per student, and
        /// some of them per course record.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            // Holds the sheet row most recently used in the current course section. After each
            // section loop it decides which rows get hidden, so it is reset to 0 before each loop.
            int i=0;
            // z walks the keys of the full batches. mcell1 and mcell3 are the zero-based sheet
            // index of the current student inside its batch. mcell0 and mcell2 are the count
            // passed to InsertSheet for the full and remainder batches.
            int z, mcell0, mcell1, mcell2, mcell3;
            // Details of the current student. Its fields xh, xm, xb, xz, yxsh, zydm, rxrq and dsbh
            // feed the header cells, and xsfl and xslb choose whether and how the sheet is filled.
            LogicLayer.xjDetails zkgs;
            LogicLayer.Student2 xj = new LogicLayer.Student2();
            LogicLayer.CultivationMajor myRe = new LogicLayer.CultivationMajor();
            // The selected student numbers arrive as a comma-separated list in Session. If this
            // key is absent (opened directly, or reloaded after the removal at the end), the page
            // stays empty.
            if (this.Session["ssscjdprintid"] == null) return;
            string key = this.Session["ssscjdprintid"].ToString();
            // The split does no trimming and drops no empty entries. Every piece, including an
            // empty one from a trailing comma, is processed as a student key, and an empty stored
            // string still yields one key.
            string[] Keys = key.Split(',');

            // The login call is the first statement of the script, so the control is registered
            // before any OpenFile call that follows.
            Script.Append("  cWeb.Login( '东软通用报表系统','','LICENSE_ID','LICENSE_KEY');");
            // The system parameter row is read once here, and its xxdm value chooses several
            // layout branches below. Rows[0] requires syspara to have at least one row; otherwise
            // an exception ends the request before any script is finished.
            DataTable dtLoi = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, "select * from syspara").Tables[0];
            // The keys are split into full batches of 250 and a remainder. For 600 keys, icount0
            // is 2 and icount1 is 100: students 0 to 499 go through the loop below in two batches,
            // and students 500 to 599 go through the remainder block. For 250 keys, icount1 is 0
            // and the remainder block is skipped. For 40 keys, icount0 is 0 and only the remainder
            // block runs.
            int icount0 = Keys.Length / 250;
            int icount1 = Keys.Length % 250;
            if (icount0 > 0)
            {
                // z runs over every key in the full batches. Batch boundaries are detected with z
                // % 250 instead of a nested loop, so all full batches share one per-student body.
                for (z = 0; z < icount0 * 250; z++)
                {
                    // At the first student of each batch (z = 0, 250, 500 and so on), the template
                    // is opened again. Its sheet 0 is then copied into sheets 1 to 249, which
                    // matches the indices 0 to 249 that mcell1 takes.
                    if (z % 250 == 0)
                    {
                        Script.Append("cWeb.OpenFile('../celltemplate/cjd_ss_zgyk.cll','');");
                        mcell0 = 249;
                        Script.Append("cWeb.InsertSheet(1," + mcell0 + ");");
                        // Each CopySheet(si,0) fills sheet si from sheet 0 before any student data
                        // is written. Every copy therefore starts from the unfilled template
                        // layout, not from a sheet already filled for another student.
                        for (int si = 1; si < 250; si++)
                            Script.Append("cWeb.CopySheet(" + si + ",0);");
                    }
                    // The student's sheet index within the batch. For example, z = 260 gives 10,
                    // the eleventh sheet of the second batch.
                    mcell1 = z % 250;


                // Details are loaded per key. zkgs.xslb is upper-cased below, so it must not be
                // null for any student whose xsfl passes the first test.
                zkgs = xj.GetDetails(Keys[z]);
                // Both parameters are varchar. @xh is the key, and @lb is the syspara flag
                // cjdsfxsbjg, or 0 when that flag is null. The flag is queried again for every
                // student.
                SqlParameter[] myS = new SqlParameter[2];
                myS[0] = new SqlParameter("@xh", SqlDbType.VarChar);
                myS[1] = new SqlParameter("@lb", SqlDbType.VarChar);
                myS[0].Value = Keys[z].ToString();
                myS[1].Value = PageCtrl.ExecuteScalar(" select isnull(cjdsfxsbjg,0) from syspara ");
                // The new dataset replaces the previous student's, so every read of dsXsInfo below
                // refers to this key only.
                dsXsInfo = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.StoredProcedure, "p_xscjcx_proc", myS);
                // A sheet is filled only when xsfl is 10 or 12 and xslb, compared
                // case-insensitively, is not D. Any other student's copied template sheet is left
                // as it is, but it still takes a slot in the batch and appears in its print
                // preview.
                if (zkgs.xsfl == "10" || zkgs.xsfl=="12")
                if (zkgs.xslb.ToUpper() != "D")
                {
                    // The layout depends on the school code read from syspara. For 10504 the title
                    // goes to column 4 of row 2 and the photo to column 2; otherwise the title
                    // goes to column 2 of row 2 and no photo is placed. In each SetCellString call
                    // the arguments are column, row, sheet index and text, as shown by the course
                    // loops below, which vary only the second argument.
                    if (dtLoi.Rows[0]["xxdm"].ToString() == "10504")
                    {
                        // The title cell is written empty and then with one of four texts, each
                        // prefixed with the ApplicationTitle setting. The Session value ssscjddylb
                        // chooses the 答辩 wording, and xsfl chooses between the two base wordings:
                        // 10 takes the first, and the only other value that reaches here, 12,
                        // takes the second.
                        Script.Append(" cWeb.SetCellString(4,2," + mcell1 + ",''); ");
                        // A missing ssscjddylb is treated as an empty string, which selects the
                        // wording without the 答辩 suffix.
                        if (PageBase.ts.IsNull(this.Session["ssscjddylb"], "").ToString() == "答辩")
                            if (zkgs.xsfl == "10")
                                Script.Append(" cWeb.SetCellString(4,2," + mcell1 + ",'" + System.Configuration.ConfigurationSettings.AppSettings["ApplicationTitle"] + "硕士研究生成绩单（答辩）'); ");
                            else
                                Script.Append(" cWeb.SetCellString(4,2," + mcell1 + ",'" + System.Configuration.ConfigurationSettings.AppSettings["ApplicationTitle"] + "硕博连读(硕)研究生成绩单（答辩）'); ");
                        else
                            if (zkgs.xsfl == "10")
                                Script.Append(" cWeb.SetCellString(4,2," + mcell1 + ",'" + System.Configuration.ConfigurationSettings.AppSettings["ApplicationTitle"] + "硕士研究生成绩单'); ");
                            else
                                Script.Append(" cWeb.SetCellString(4,2," + mcell1 + ",'" + System.Configuration.ConfigurationSettings.AppSettings["ApplicationTitle"] + "硕博连读(硕)研究生成绩单'); ");

                        // The photo is referenced only when a matching jpg exists under
                        // ../studentphoto on the server, so the image call is emitted only for
                        // files that are present. The browser then loads the image through the URL
                        // built on UrlBase.
                        if (System.IO.File.Exists(Server.MapPath("../studentphoto/" + zkgs.xh + ".jpg")))
                        {
                            // AddImage's result is kept in the script variable photo, which the
                            // next statement passes to SetCellImage. These two calls must
                            // therefore stay adjacent and in this order.
                            Script.Append("photo=cWeb.AddImage('" + UrlBase + "/StudentPhoto/" + JsString(zkgs.xh) + ".jpg');");
                            Script.Append("cWeb.SetCellImage(2,2," + mcell1 + ",photo,1,1,1); ");
                        }
                    }
                    else
                    {
                        // The same four titles as in the 10504 branch, placed in column 2 of row 2
                        // instead.
                        Script.Append(" cWeb.SetCellString(2,2," + mcell1 + ",''); ");
                        if (PageBase.ts.IsNull(this.Session["ssscjddylb"], "").ToString() == "答辩")
                            if (zkgs.xsfl == "10")
                                Script.Append(" cWeb.SetCellString(2,2," + mcell1 + ",'" + System.Configuration.ConfigurationSettings.AppSettings["ApplicationTitle"] + "硕士研究生成绩单（答辩）'); ");
                            else
                                Script.Append(" cWeb.SetCellString(2,2," + mcell1 + ",'" + System.Configuration.ConfigurationSettings.AppSettings["ApplicationTitle"] + "硕博连读(硕)研究生成绩单（答辩）'); ");
                        else
                            if (zkgs.xsfl == "10")
                                Script.Append(" cWeb.SetCellString(2,2," + mcell1 + ",'" + System.Configuration.ConfigurationSettings.AppSettings["ApplicationTitle"] + "硕士研究生成绩单'); ");
                            else
                                Script.Append(" cWeb.SetCellString(2,2," + mcell1 + ",'" + System.Configuration.ConfigurationSettings.AppSettings["ApplicationTitle"] + "硕博连读(硕)研究生成绩单'); ");
                    }

                    // Header cells are cleared first and then filled. In row 4, column 3 gets xh,
                    // column 7 gets xm, column 10 gets xb, and column 16 gets xz followed by 年. In
                    // row 5, columns 3 and 8 get the texts returned for the yxsh and zydm codes.
                    Script.Append(" cWeb.SetCellString(3,4," + mcell1 + ",''); ");
                    Script.Append(" cWeb.SetCellString(7,4," + mcell1 + ",''); ");
                    Script.Append(" cWeb.SetCellString(10,4," + mcell1 + ",''); ");
                    Script.Append(" cWeb.SetCellString(16,4," + mcell1 + ",''); ");

                    Script.Append(" cWeb.SetCellString(3,5," + mcell1 + ",''); ");
                    Script.Append(" cWeb.SetCellString(8,5," + mcell1 + ",''); ");

                    Script.Append(" cWeb.SetCellString(3,4," + mcell1 + ",'" + JsString(zkgs.xh) + "'); ");
                    Script.Append(" cWeb.SetCellString(7,4," + mcell1 + ",'" + JsString(zkgs.xm) + "'); ");
                    Script.Append(" cWeb.SetCellString(10,4," + mcell1 + ",'" + JsString(zkgs.xb) + "'); ");
                    Script.Append(" cWeb.SetCellString(16,4," + mcell1 + ",'" + JsString(zkgs.xz) + "年'); ");
                    Script.Append(" cWeb.SetCellString(3,5," + mcell1 + ",'" + JsString(LogicLayer.CommonData.GetYx(zkgs.yxsh)) + "'); ");
                    Script.Append(" cWeb.SetCellString(8,5," + mcell1 + ",'" + JsString(LogicLayer.CommonData.GetZy(zkgs.zydm)) + "'); ");
                    // The rxrq cell is cleared before the parse. DateTime.Parse runs while the
                    // second Append's argument is being built, so a null or unparseable rxrq
                    // throws before that Append, and the catch leaves the cell blank. A parsed
                    // value is written as a four-digit year, 年, a two-digit month and 月.
                    try
                    {
                        Script.Append(" cWeb.SetCellString(5,6," + mcell1 + ",''); ");
                        Script.Append(" cWeb.SetCellString(5,6," + mcell1 + ",'" + System.DateTime.Parse(zkgs.rxrq).ToString("yyyy年MM月") + "'); ");
                    }
                    catch { }
                    Script.Append(" cWeb.SetCellString(9,6," + mcell1 + ",''); ");
                    // The name comes from xk_dsxx, looked up by dsbh. A null dsbh is sent as an
                    // empty string, and a missing row or null name is written as empty through
                    // IsNull.
                    Script.Append(" cWeb.SetCellString(9,6," + mcell1 + ",'" + JsString(PageBase.ts.IsNull(GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(), CommandType.Text, "select dsxm from xk_dsxx where dsbh=@dsbh", new SqlParameter[] { new SqlParameter("@dsbh", zkgs.dsbh ?? "") }), "")) + "'); ");

                    // First course section: records of table 3 go into sheet rows 8 to 13, at most
                    // six of them. i is the sheet row for the current record. icount advances only
                    // for records that fit, so after six records every further record computes i =
                    // 14, fails the test and is skipped.
                    int icount = 0;
                    i = 0;
                    foreach (System.Data.DataRow row in this.dsXsInfo.Tables[3].Rows)
                    {
                        i = icount + 8;
                        if (i <= 13)
                        {
                            // Columns 3, 7, 9 and 10 receive kcmc, xs, xxxq and cj. Each cell is
                            // cleared before it is set.
                            Script.Append(" cWeb.SetCellString(3," + i.ToString() + "," + mcell1 + ",''); ");
                            Script.Append(" cWeb.SetCellString(7," + i.ToString() + "," + mcell1 + ",''); ");
                            Script.Append(" cWeb.SetCellString(9," + i.ToString() + "," + mcell1 + ",''); ");
                            Script.Append(" cWeb.SetCellString(10," + i.ToString() + "," + mcell1 + ",''); ");

                            Script.Append(" cWeb.SetCellString(3," + i.ToString() + "," + mcell1 + ",'" + JsString(row["kcmc"]) + "'); ");
                            Script.Append(" cWeb.SetCellString(7," + i.ToString() + "," + mcell1 + ",'" + JsString(row["xs"]) + "'); ");
                            // kcxf is emitted as a bare numeric literal rather than through
                            // JsString. An empty value is therefore skipped, because it would
                            // produce a call with a missing argument, and the cell is not written.
                            if (row["kcxf"].ToString() != "")
                                Script.Append(" cWeb.SetCellDouble(8," + i.ToString() + "," + mcell1 + "," + row["kcxf"].ToString() + "); ");
                            Script.Append(" cWeb.SetCellString(9," + i.ToString() + "," + mcell1 + ",'" + JsString(row["xxxq"]) + "'); ");
                            Script.Append(" cWeb.SetCellString(10," + i.ToString() + "," + mcell1 + ",'" + JsString(row["cj"]) + "'); ");
                            // Column 11 gets cjsx only when the syspara xxdm is 10273, 10344 or
                            // 10490. The parameter is read from the database again for each test
                            // and each record.
                            if (GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(), CommandType.Text, "select isnull(xxdm,0) from syspara ").ToString() == "10273")
                                Script.Append(" cWeb.SetCellString(11," + i.ToString() + "," + mcell1 + ",'" + JsString(row["cjsx"]) + "'); ");
                            if (GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(), CommandType.Text, "select isnull(xxdm,0) from syspara ").ToString() == "10344")
                                Script.Append(" cWeb.SetCellString(11," + i.ToString() + "," + mcell1 + ",'" + JsString(row["cjsx"]) + "'); ");
                            if (GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(), CommandType.Text, "select isnull(xxdm,0) from syspara ").ToString() == "10490")
                                Script.Append(" cWeb.SetCellString(11," + i.ToString() + "," + mcell1 + ",'" + JsString(row["cjsx"]) + "'); ");

                            // Counts the records written, which sets the sheet row for the next
                            // record.
                            icount++;
                        }
                    }

                    // SetRowHidden acts on the current sheet, so this student's sheet is made current first.
                    Script.Append(" cWeb.SetCurSheet(" + mcell1 + ");");
                    // Rows after the last written one are hidden down to row 13, but rows 8 to 11
                    // always stay visible. With no records, i is still 0 and rows 12 to 13 are
                    // hidden. Three records leave i at 10 and also hide rows 12 to 13. Five
                    // records leave i at 12 and hide only row 13. Six or more leave i at 13 or 14,
                    // and nothing is hidden.
                    if (i < 13)
                    {
                        if (i <= 11)
                            i = 12;
                        else
                            i += 1;

                        // The call receives the first and last row of the range to hide.
                        Script.Append(" cWeb.SetRowHidden(" + i.ToString() + ",13);");
                    }
                    // Second section: records of table 4 fill rows 14 to 23, at most ten, with the
                    // same columns and the same skip rule as the first section.
                    icount = 0;
                    i = 0;
                    foreach (System.Data.DataRow row in this.dsXsInfo.Tables[4].Rows)
                    {
                        i = icount + 14;
                        if (i <= 23)
                        {
                            Script.Append(" cWeb.SetCellString(3," + i.ToString() + "," + mcell1 + ",''); ");
                            Script.Append(" cWeb.SetCellString(7," + i.ToString() + "," + mcell1 + ",''); ");
                            Script.Append(" cWeb.SetCellString(9," + i.ToString() + "," + mcell1 + ",''); ");
                            Script.Append(" cWeb.SetCellString(10," + i.ToString() + "," + mcell1 + ",''); ");

                            Script.Append(" cWeb.SetCellString(3," + i.ToString() + "," + mcell1 + ",'" + JsString(row["kcmc"]) + "'); ");
                            Script.Append(" cWeb.SetCellString(7," + i.ToString() + "," + mcell1 + ",'" + JsString(row["xs"]) + "'); ");
                            if (row["kcxf"].ToString() != "")
                                Script.Append(" cWeb.SetCellDouble(8," + i.ToString() + "," + mcell1 + "," + row["kcxf"].ToString() + "); ");
                            Script.Append(" cWeb.SetCellString(9," + i.ToString() + "," + mcell1 + ",'" + JsString(row["xxxq"]) + "'); ");
                            Script.Append(" cWeb.SetCellString(10," + i.ToString() + "," + mcell1 + ",'" + JsString(row["cj"]) + "'); ");
                            if (GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(), CommandType.Text, "select isnull(xxdm,0) from syspara ").ToString() == "10273")
                                Script.Append(" cWeb.SetCellString(11," + i.ToString() + "," + mcell1 + ",'" + JsString(row["cjsx"]) + "'); ");
                            if (GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(), CommandType.Text, "select isnull(xxdm,0) from syspara ").ToString() == "10344")
                                Script.Append(" cWeb.SetCellString(11," + i.ToString() + "," + mcell1 + ",'" + JsString(row["cjsx"]) + "'); ");
                            if (GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(), CommandType.Text, "select isnull(xxdm,0) from syspara ").ToString() == "10490")
                                Script.Append(" cWeb.SetCellString(11," + i.ToString() + "," + mcell1 + ",'" + JsString(row["cjsx"]) + "'); ");
                            icount++;
                        }
                    }
                    // Rows 14 to 17 always stay visible. Hiding starts at row 18 or one past the
                    // last written row, whichever is later, and runs to row 23. Three records put
                    // i at 16, so rows 18 to 23 are hidden; seven put i at 20, so rows 21 to 23
                    // are hidden.
                    if (i < 23)
                    {
                        if (i <= 17)
                            i = 18;
                        else
                            i += 1;

                        Script.Append(" cWeb.SetRowHidden(" + i.ToString() + ",23);");
                    }
                    // Third section: records of table 5 fill rows 24 to 39, at most sixteen, with
                    // the same per-record rule.
                    icount = 0;
                    i = 0;
                    foreach (System.Data.DataRow row in this.dsXsInfo.Tables[5].Rows)
                    {
                        i = icount + 24;
                        if (i <= 39)
                        {
                            Script.Append(" cWeb.SetCellString(3," + i.ToString() + "," + mcell1 + ",''); ");
                            Script.Append(" cWeb.SetCellString(7," + i.ToString() + "," + mcell1 + ",''); ");
                            Script.Append(" cWeb.SetCellString(9," + i.ToString() + "," + mcell1 + ",'" + JsString(row["xxxq"]) + "'); ");
                            Script.Append(" cWeb.SetCellString(10," + i.ToString() + "," + mcell1 + ",'" + JsString(row["cj"]) + "'); ");

                            Script.Append(" cWeb.SetCellString(3," + i.ToString() + "," + mcell1 + ",'" + JsString(row["kcmc"]) + "'); ");
                            Script.Append(" cWeb.SetCellString(7," + i.ToString() + "," + mcell1 + ",'" + JsString(row["xs"]) + "'); ");
                            if (row["kcxf"].ToString() != "")
                                Script.Append(" cWeb.SetCellDouble(8," + i.ToString() + "," + mcell1 + "," + row["kcxf"].ToString() + "); ");
                            Script.Append(" cWeb.SetCellString(9," + i.ToString() + "," + mcell1 + ",'" + JsString(row["xxxq"]) + "'); ");
                            Script.Append(" cWeb.SetCellString(10," + i.ToString() + "," + mcell1 + ",'" + JsString(row["cj"]) + "'); ");
                            if (GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(), CommandType.Text, "select isnull(xxdm,0) from syspara ").ToString() == "10273")
                                Script.Append(" cWeb.SetCellString(11," + i.ToString() + "," + mcell1 + ",'" + JsString(row["cjsx"]) + "'); ");
                            if (GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(), CommandType.Text, "select isnull(xxdm,0) from syspara ").ToString() == "10344")
                                Script.Append(" cWeb.SetCellString(11," + i.ToString() + "," + mcell1 + ",'" + JsString(row["cjsx"]) + "'); ");
                            if (GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(), CommandType.Text, "select isnull(xxdm,0) from syspara ").ToString() == "10490")
                                Script.Append(" cWeb.SetCellString(11," + i.ToString() + "," + mcell1 + ",'" + JsString(row["cjsx"]) + "'); ");
                            icount++;
                        }
                    }
                    // Rows 24 to 27 stay visible, and hiding runs from row 28, or one past the
                    // last written row, to row 39. For example, ten records leave i at 33, so rows
                    // 34 to 39 are hidden.
                    if (i < 39)
                    {
                        if (i <= 27)
                            i = 28;
                        else
                            i += 1;

                        Script.Append(" cWeb.SetRowHidden(" + i.ToString() + ",39);");
                    }
                    // For school code 10107, and only when Session xslb is absent or equal to 2, a
                    // second procedure, p_xscjcx_xfj, is called with the same two parameters. If
                    // its first table has rows, xwkxfj and zxfj from row 0 of its third table go
                    // into row 41, columns 9 and 11. That third table must then have a row as
                    // well.
                    if (PageBase.xxdm() == "10107" && PageBase.ts.IsNull(this.Session["xslb"], "2").ToString() == "2")
                    {
                        SqlParameter[] myS3 = new SqlParameter[2];
                        myS3[0] = new SqlParameter("@xh", SqlDbType.VarChar);
                        myS3[1] = new SqlParameter("@lb", SqlDbType.VarChar);
                        myS3[0].Value = Keys[z].ToString();
                        myS3[1].Value = PageCtrl.ExecuteScalar(" select isnull(cjdsfxsbjg,0) from syspara ");
                        DataSet dsBd = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.StoredProcedure, "p_xscjcx_xfj", myS3);

                        if (dsBd.Tables[0].Rows.Count > 0)
                        {
                            Script.Append(" cWeb.SetCellString(9,41," + mcell1 + ",'" + JsString(dsBd.Tables[2].Rows[0]["xwkxfj"]) + "'); ");
                            Script.Append(" cWeb.SetCellString(11,41," + mcell1 + ",'" + JsString(dsBd.Tables[2].Rows[0]["zxfj"]) + "'); ");
                        }
                    }
                    // For code 10488, column 9 of row 41 gets xwkpjcj from row 0 of the main
                    // dataset's table 2.
                    if (GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(), CommandType.Text, "select isnull(xxdm,0) from syspara ").ToString() == "10488")
                    {
                        Script.Append(" cWeb.SetCellString(9,41," + mcell1 + ",'" + JsString(this.dsXsInfo.Tables[2].Rows[0]["xwkpjcj"]) + "'); ");
                    }
                    // Summary block for code 10058. The credit total written to column 11 of row
                    // 40 is built from yxzxf plus values from this student's py_sjhjxshdxf row.
                    // The SQL converts those values to int, so decimal.Parse receives whole-number
                    // text.
                    if (dtLoi.Rows[0]["xxdm"].ToString() == "10058")
                    {
                        DataTable dm = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, "select convert(int,isnull(shsjxf,'0')) shsjxf,convert(int,isnull(jxsjxf,'0')) jxsjxf, convert(int,isnull(xsbgxf,'0')) xsbgxf from py_sjhjxshdxf where xh=@xh", new SqlParameter[] { new SqlParameter("@xh", zkgs.xh ?? "") }).Tables[0];
                        decimal zxfyd=0M; decimal yxzxfyd = 0M;
                        // An empty yxzxf in table 2 counts as 0. Any other value must parse as a
                        // decimal, or the request fails.
                        if (this.dsXsInfo.Tables[2].Rows[0]["yxzxf"].ToString() == "")  yxzxfyd = 0M; else  yxzxfyd  =decimal.Parse(this.dsXsInfo.Tables[2].Rows[0]["yxzxf"].ToString());

                        // When the student has a py_sjhjxshdxf row and jxsjxf is positive, the
                        // total starts from the syspara shsjxf (0 when null) plus jxsjxf;
                        // otherwise it starts from 0. The student's own shsjxf column is not used
                        // here. Example: yxzxf 30, jxsjxf 2, xsbgxf 1 and syspara shsjxf 2 give 2
                        // + 2 + 1 + 30 = 35; with jxsjxf 0 the same student gets 1 + 30 = 31.
                        // Without a row, the total is yxzxf alone.
                        if (dm.Rows.Count > 0)
                        {
                            if (decimal.Parse(dm.Rows[0]["jxsjxf"].ToString()) > 0)
                            {
                                // tsj is the syspara shsjxf as text, or "0" when it is null, and
                                // it is queried again for each student.
                                string tsj = PageBase.ts.IsNull(GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(), CommandType.Text, "select shsjxf from syspara"), "0").ToString();
                                zxfyd = decimal.Parse(tsj) + decimal.Parse(dm.Rows[0]["jxsjxf"].ToString());
                            }
                            // xsbgxf and yxzxf are added whether or not jxsjxf was positive.
                            zxfyd += decimal.Parse(dm.Rows[0]["xsbgxf"].ToString()) + yxzxfyd;
                        }
                        else
                            zxfyd = yxzxfyd;

                        Script.Append(" cWeb.SetCellString(11,40," + mcell1 + ",''); ");
                        // The decimal total is written with ToString and no quoting helper. A
                        // fractional yxzxf carries through, so 30.5 in the example above gives
                        // 35.5.
                        Script.Append(" cWeb.SetCellString(11,40," + mcell1 + ",'" + zxfyd.ToString() + "'); ");
                        Script.Append(" cWeb.SetCellString(5,40," + mcell1 + ",''); ");
                        // A jxsjcj result of 合格 is shown as 通过 and 不合格 as 未通过. Any other text is
                        // written through JsString as stored.
                        if(this.dsXsInfo.Tables[2].Rows[0]["jxsjcj"].ToString()=="合格")
                            Script.Append(" cWeb.SetCellString(5,40," + mcell1 + ",'通过'); ");
                        else if (this.dsXsInfo.Tables[2].Rows[0]["jxsjcj"].ToString() == "不合格")
                            Script.Append(" cWeb.SetCellString(5,40," + mcell1 + ",'未通过'); ");
                        else
                        Script.Append(" cWeb.SetCellString(5,40," + mcell1 + ",'" + JsString(this.dsXsInfo.Tables[2].Rows[0]["jxsjcj"]) + "'); ");

                        // Column 5 of row 42 applies the same two-word mapping to xsbgcj.
                        Script.Append(" cWeb.SetCellString(5,42," + mcell1 + ",''); ");
                        if (this.dsXsInfo.Tables[2].Rows[0]["xsbgcj"].ToString() == "合格")
                            Script.Append(" cWeb.SetCellString(5,42," + mcell1 + ",'通过'); ");
                        else if (this.dsXsInfo.Tables[2].Rows[0]["xsbgcj"].ToString() == "不合格")
                            Script.Append(" cWeb.SetCellString(5,42," + mcell1 + ",'未通过'); ");
                        else
                            Script.Append(" cWeb.SetCellString(5,42," + mcell1 + ",'" + JsString(this.dsXsInfo.Tables[2].Rows[0]["xsbgcj"]) + "'); ");
                    }
                    else
                    {
                        // For every other school code, the summary cells in rows 40 to 42 are
                        // cleared, and column 9 of row 40 gets zxf. Unlike the 10058 branch, this
                        // one also fills column 5 of row 41, with sjkcj.
                        Script.Append(" cWeb.SetCellString(11,40," + mcell1 + ",''); ");
                        Script.Append(" cWeb.SetCellString(5,40," + mcell1 + ",''); ");
                        Script.Append(" cWeb.SetCellString(5,41," + mcell1 + ",''); ");
                        Script.Append(" cWeb.SetCellString(5,42," + mcell1 + ",''); ");
                        Script.Append(" cWeb.SetCellString(9,40," + mcell1 + ",''); ");
                        Script.Append(" cWeb.SetCellString(9,40," + mcell1 + ",'" + JsString(this.dsXsInfo.Tables[2].Rows[0]["zxf"]) + "'); ");

                        decimal zxfyd = 0M; decimal yxzxfyd = 0M;
                        // Here the total adds all three credit columns of the student's
                        // py_sjhjxshdxf row to yxzxf, with no condition on jxsjxf and no syspara
                        // value. For example, yxzxf 30 with shsjxf 2, jxsjxf 2 and xsbgxf 1 gives
                        // 35. Without a row, the total is yxzxf alone.
                        DataTable dm =GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, "select convert(int,isnull(shsjxf,'0')) shsjxf,convert(int,isnull(jxsjxf,'0')) jxsjxf, convert(int,isnull(xsbgxf,'0')) xsbgxf from py_sjhjxshdxf where xh=@xh", new SqlParameter[] { new SqlParameter("@xh", zkgs.xh ?? "") }).Tables[0];
                        if (dm.Rows.Count > 0)
                        {
                            if (this.dsXsInfo.Tables[2].Rows[0]["yxzxf"].ToString() == "")  yxzxfyd = 0M;
                            else
                                yxzxfyd = decimal.Parse(this.dsXsInfo.Tables[2].Rows[0]["yxzxf"].ToString());

                            // zxfyd is still 0 at this point, so += acts as plain assignment.
                            zxfyd +=yxzxfyd+ decimal.Parse(dm.Rows[0]["shsjxf"].ToString()) +decimal.Parse( dm.Rows[0]["jxsjxf"].ToString()) + decimal.Parse(dm.Rows[0]["xsbgxf"].ToString());
                        }
                        else
                        {
                            if (this.dsXsInfo.Tables[2].Rows[0]["yxzxf"].ToString() == "")  yxzxfyd = 0M;
                            else
                                yxzxfyd = decimal.Parse(this.dsXsInfo.Tables[2].Rows[0]["yxzxf"].ToString());

                            zxfyd = yxzxfyd;
                        }
                        Script.Append(" cWeb.SetCellString(11,40," + mcell1 + ",'" + zxfyd.ToString() + "'); ");

                        // Column 5 of row 40 shows xwkpjcj for code 10490 and jxsjcj for any other
                        // code. Here the code is read through PageCtrl.ExecuteScalar rather than
                        // from dtLoi.
                        if (PageCtrl.ExecuteScalar(" select xxdm from syspara ")=="10490")
                        {
                            Script.Append(" cWeb.SetCellString(5,40," + mcell1 + ",'" + JsString(this.dsXsInfo.Tables[2].Rows[0]["xwkpjcj"]) + "'); ");
                        }
                        else
                        {
                            Script.Append(" cWeb.SetCellString(5,40," + mcell1 + ",'"+JsString(this.dsXsInfo.Tables[2].Rows[0]["jxsjcj"])+"'); ");
                            
                        }
                        // sjkcj and xsbgcj are written as stored, without the 通过 and 未通过 wording
                        // used in the 10058 branch.
                        Script.Append(" cWeb.SetCellString(5,41," + mcell1 + ",'" + JsString(this.dsXsInfo.Tables[2].Rows[0]["sjkcj"]) + "'); ");
                        Script.Append(" cWeb.SetCellString(5,42," + mcell1 + ",'" + JsString(this.dsXsInfo.Tables[2].Rows[0]["xsbgcj"]) + "'); ");
                    }

                }
                    // This test sits outside the student-type filter. Every 250th key therefore
                    // closes its batch with a print preview, even when that student's sheet was
                    // left unfilled. PrintSetSheetOpt is set before PrintPreview is called.
                    if ((z + 1) % 250 == 0)
                    {
                        Script.Append("cWeb.PrintSetSheetOpt(3);");
                        Script.Append("cWeb.PrintPreview(0,0);");
                    }
                }
            }


            #region xn
            // Remainder batch: the same per-student body runs for keys from icount0 * 250 onward,
            // in a workbook sized to icount1 sheets. With 600 keys, icount1 is 100, so 99 sheets
            // are inserted and sheets 1 to 99 receive copies of sheet 0.
            if (icount1 > 0)
            {
                Script.Append("cWeb.OpenFile('../celltemplate/cjd_ss_zgyk.cll','');");
                mcell2 = icount1 - 1;
                Script.Append("cWeb.InsertSheet(1," + mcell2 + ");");
                for (int si = 1; si < icount1; si++)
                    Script.Append("cWeb.CopySheet(" + si + ",0);");

                for (int y = icount0 * 250; y < Keys.Length; y++)
                {
                    // y starts at a multiple of 250, so y % 250 counts up from 0: keys 500 to 599
                    // map to sheets 0 to 99.
                    mcell3 = y % 250;

                    // From here to the end of the loop, the body follows the full-batch body, with
                    // mcell3 as the sheet index. A layout change made in one body usually needs
                    // the same change in the other.
                    zkgs = xj.GetDetails(Keys[y]);

                    SqlParameter[] myS = new SqlParameter[2];
                    myS[0] = new SqlParameter("@xh", SqlDbType.VarChar);
                    myS[1] = new SqlParameter("@lb", SqlDbType.VarChar);
                    myS[0].Value = Keys[y].ToString();
                    myS[1].Value = PageCtrl.ExecuteScalar(" select isnull(cjdsfxsbjg,0) from syspara ");
                    dsXsInfo = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.StoredProcedure, "p_xscjcx_proc", myS);
                    // Same student-type filter as in the full-batch loop. No per-student preview
                    // test follows, because this batch's preview is appended after the loops.
                    if (zkgs.xsfl == "10" || zkgs.xsfl == "12")
                        if (zkgs.xslb.ToUpper() != "D")
                        {
                            // Title and photo placement follow the same school-code rule as in the
                            // full-batch body.
                            if (dtLoi.Rows[0]["xxdm"].ToString() == "10504")
                            {
                                Script.Append(" cWeb.SetCellString(4,2," + mcell3 + ",''); ");
                                if (PageBase.ts.IsNull(this.Session["ssscjddylb"], "").ToString() == "答辩")
                                    if (zkgs.xsfl == "10")
                                        Script.Append(" cWeb.SetCellString(4,2," + mcell3 + ",'" + System.Configuration.ConfigurationSettings.AppSettings["ApplicationTitle"] + "硕士研究生成绩单（答辩）'); ");
                                    else
                                        Script.Append(" cWeb.SetCellString(4,2," + mcell3 + ",'" + System.Configuration.ConfigurationSettings.AppSettings["ApplicationTitle"] + "硕博连读(硕)研究生成绩单（答辩）'); ");
                                else
                                    if (zkgs.xsfl == "10")
                                        Script.Append(" cWeb.SetCellString(4,2," + mcell3 + ",'" + System.Configuration.ConfigurationSettings.AppSettings["ApplicationTitle"] + "硕士研究生成绩单'); ");
                                    else
                                        Script.Append(" cWeb.SetCellString(4,2," + mcell3 + ",'" + System.Configuration.ConfigurationSettings.AppSettings["ApplicationTitle"] + "硕博连读(硕)研究生成绩单'); ");

                                // As above, only a jpg present on the server is referenced, and
                                // the AddImage and SetCellImage pair stays in order.
                                if (System.IO.File.Exists(Server.MapPath("../studentphoto/" + zkgs.xh + ".jpg")))
                                {
                                    Script.Append("photo=cWeb.AddImage('" + UrlBase + "/StudentPhoto/" + JsString(zkgs.xh) + ".jpg');");
                                    Script.Append("cWeb.SetCellImage(2,2," + mcell3 + ",photo,1,1,1); ");
                                }
                            }
                            else
                            {
                                Script.Append(" cWeb.SetCellString(2,2," + mcell3 + ",''); ");

                                if (PageBase.ts.IsNull(this.Session["ssscjddylb"], "").ToString() == "答辩")
                                    if (zkgs.xsfl == "10")
                                        Script.Append(" cWeb.SetCellString(2,2," + mcell3 + ",'" + System.Configuration.ConfigurationSettings.AppSettings["ApplicationTitle"] + "硕士研究生成绩单（答辩）'); ");
                                    else
                                        Script.Append(" cWeb.SetCellString(2,2," + mcell3 + ",'" + System.Configuration.ConfigurationSettings.AppSettings["ApplicationTitle"] + "硕博连读(硕)研究生成绩单（答辩）'); ");
                                else
                                    if (zkgs.xsfl == "10")
                                        Script.Append(" cWeb.SetCellString(2,2," + mcell3 + ",'" + System.Configuration.ConfigurationSettings.AppSettings["ApplicationTitle"] + "硕士研究生成绩单'); ");
                                    else
                                        Script.Append(" cWeb.SetCellString(2,2," + mcell3 + ",'" + System.Configuration.ConfigurationSettings.AppSettings["ApplicationTitle"] + "硕博连读(硕)研究生成绩单'); ");
                            }

                            // Header fields are cleared and filled in the same columns of rows 4
                            // and 5 as in the full-batch body.
                            Script.Append(" cWeb.SetCellString(3,4," + mcell3 + ",''); ");
                            Script.Append(" cWeb.SetCellString(7,4," + mcell3 + ",''); ");
                            Script.Append(" cWeb.SetCellString(10,4," + mcell3 + ",''); ");
                            Script.Append(" cWeb.SetCellString(16,4," + mcell3 + ",''); ");

                            Script.Append(" cWeb.SetCellString(3,5," + mcell3 + ",''); ");
                            Script.Append(" cWeb.SetCellString(8,5," + mcell3 + ",''); ");

                            Script.Append(" cWeb.SetCellString(3,4," + mcell3 + ",'" + JsString(zkgs.xh) + "'); ");
                            Script.Append(" cWeb.SetCellString(7,4," + mcell3 + ",'" + JsString(zkgs.xm) + "'); ");
                            Script.Append(" cWeb.SetCellString(10,4," + mcell3 + ",'" + JsString(zkgs.xb) + "'); ");
                            Script.Append(" cWeb.SetCellString(16,4," + mcell3 + ",'" + JsString(zkgs.xz) + "年'); ");
                            Script.Append(" cWeb.SetCellString(3,5," + mcell3 + ",'" + JsString(LogicLayer.CommonData.GetYx(zkgs.yxsh)) + "'); ");
                            Script.Append(" cWeb.SetCellString(8,5," + mcell3 + ",'" + JsString(LogicLayer.CommonData.GetZy(zkgs.zydm)) + "'); ");
                            // Same rule as above: a null or unparseable rxrq leaves the cell
                            // blank.
                            try
                            {
                                Script.Append(" cWeb.SetCellString(5,6," + mcell3 + ",''); ");
                                Script.Append(" cWeb.SetCellString(5,6," + mcell3 + ",'" + System.DateTime.Parse(zkgs.rxrq).ToString("yyyy年MM月") + "'); ");
                            }
                            catch { }
                            Script.Append(" cWeb.SetCellString(9,6," + mcell3 + ",''); ");
                            Script.Append(" cWeb.SetCellString(9,6," + mcell3 + ",'" + JsString(PageBase.ts.IsNull(GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(), CommandType.Text, "select dsxm from xk_dsxx where dsbh=@dsbh", new SqlParameter[] { new SqlParameter("@dsbh", zkgs.dsbh ?? "") }), "")) + "'); ");

                            // First section again: records of table 3 fill rows 8 to 13, and extra
                            // records are skipped.
                            int icount = 0;
                            i = 0;
                            foreach (System.Data.DataRow row in this.dsXsInfo.Tables[3].Rows)
                            {
                                i = icount + 8;
                                if (i <= 13)
                                {
                                    Script.Append(" cWeb.SetCellString(3," + i.ToString() + "," + mcell3 + ",''); ");
                                    Script.Append(" cWeb.SetCellString(7," + i.ToString() + "," + mcell3 + ",''); ");
                                    Script.Append(" cWeb.SetCellString(9," + i.ToString() + "," + mcell3 + ",''); ");
                                    Script.Append(" cWeb.SetCellString(10," + i.ToString() + "," + mcell3 + ",''); ");

                                    Script.Append(" cWeb.SetCellString(3," + i.ToString() + "," + mcell3 + ",'" + JsString(row["kcmc"]) + "'); ");
                                    Script.Append(" cWeb.SetCellString(7," + i.ToString() + "," + mcell3 + ",'" + JsString(row["xs"]) + "'); ");
                                    if (row["kcxf"].ToString() != "")
                                        Script.Append(" cWeb.SetCellDouble(8," + i.ToString() + "," + mcell3 + "," + row["kcxf"].ToString() + "); ");
                                    Script.Append(" cWeb.SetCellString(9," + i.ToString() + "," + mcell3 + ",'" + JsString(row["xxxq"]) + "'); ");
                                    Script.Append(" cWeb.SetCellString(10," + i.ToString() + "," + mcell3 + ",'" + JsString(row["cj"]) + "'); ");
                                    if (GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(), CommandType.Text, "select isnull(xxdm,0) from syspara ").ToString() == "10273")
                                        Script.Append(" cWeb.SetCellString(11," + i.ToString() + "," + mcell3 + ",'" + JsString(row["cjsx"]) + "'); ");
                                    if (GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(), CommandType.Text, "select isnull(xxdm,0) from syspara ").ToString() == "10344")
                                        Script.Append(" cWeb.SetCellString(11," + i.ToString() + "," + mcell3 + ",'" + JsString(row["cjsx"]) + "'); ");
                                    if (GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(), CommandType.Text, "select isnull(xxdm,0) from syspara ").ToString() == "10490")
                                        Script.Append(" cWeb.SetCellString(11," + i.ToString() + "," + mcell3 + ",'" + JsString(row["cjsx"]) + "'); ");

                                    icount++;
                                }
                            }

                            // The sheet is made current before the row hiding that follows, as in
                            // the full-batch body.
                            Script.Append(" cWeb.SetCurSheet(" + mcell3 + ");");
                            if (i < 13)
                            {
                                if (i <= 11)
                                    i = 12;
                                else
                                    i += 1;

                                Script.Append(" cWeb.SetRowHidden(" + i.ToString() + ",13);");
                            }
                            icount = 0;
                            i = 0;
                            // Second section: records of table 4 fill rows 14 to 23, and
                            // afterwards rows from 18, or one past the last written row, down to
                            // 23 are hidden.
                            foreach (System.Data.DataRow row in this.dsXsInfo.Tables[4].Rows)
                            {
                                i = icount + 14;
                                if (i <= 23)
                                {
                                    Script.Append(" cWeb.SetCellString(3," + i.ToString() + "," + mcell3 + ",''); ");
                                    Script.Append(" cWeb.SetCellString(7," + i.ToString() + "," + mcell3 + ",''); ");
                                    Script.Append(" cWeb.SetCellString(9," + i.ToString() + "," + mcell3 + ",''); ");
                                    Script.Append(" cWeb.SetCellString(10," + i.ToString() + "," + mcell3 + ",''); ");

                                    Script.Append(" cWeb.SetCellString(3," + i.ToString() + "," + mcell3 + ",'" + JsString(row["kcmc"]) + "'); ");
                                    Script.Append(" cWeb.SetCellString(7," + i.ToString() + "," + mcell3 + ",'" + JsString(row["xs"]) + "'); ");
                                    if (row["kcxf"].ToString() != "")
                                        Script.Append(" cWeb.SetCellDouble(8," + i.ToString() + "," + mcell3 + "," + row["kcxf"].ToString() + "); ");
                                    Script.Append(" cWeb.SetCellString(9," + i.ToString() + "," + mcell3 + ",'" + JsString(row["xxxq"]) + "'); ");
                                    Script.Append(" cWeb.SetCellString(10," + i.ToString() + "," + mcell3 + ",'" + JsString(row["cj"]) + "'); ");
                                    if (GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(), CommandType.Text, "select isnull(xxdm,0) from syspara ").ToString() == "10273")
                                        Script.Append(" cWeb.SetCellString(11," + i.ToString() + "," + mcell3 + ",'" + JsString(row["cjsx"]) + "'); ");
                                    if (GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(), CommandType.Text, "select isnull(xxdm,0) from syspara ").ToString() == "10344")
                                        Script.Append(" cWeb.SetCellString(11," + i.ToString() + "," + mcell3 + ",'" + JsString(row["cjsx"]) + "'); ");
                                    if (GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(), CommandType.Text, "select isnull(xxdm,0) from syspara ").ToString() == "10490")
                                        Script.Append(" cWeb.SetCellString(11," + i.ToString() + "," + mcell3 + ",'" + JsString(row["cjsx"]) + "'); ");
                                    icount++;
                                }
                            }
                            if (i < 23)
                            {
                                if (i <= 17)
                                    i = 18;
                                else
                                    i += 1;

                                Script.Append(" cWeb.SetRowHidden(" + i.ToString() + ",23);");
                            }
                            icount = 0;
                            i = 0;
                            // Third section: records of table 5 fill rows 24 to 39, and afterwards
                            // rows from 28, or one past the last written row, down to 39 are
                            // hidden.
                            foreach (System.Data.DataRow row in this.dsXsInfo.Tables[5].Rows)
                            {
                                i = icount + 24;
                                if (i <= 39)
                                {
                                    Script.Append(" cWeb.SetCellString(3," + i.ToString() + "," + mcell3 + ",''); ");
                                    Script.Append(" cWeb.SetCellString(7," + i.ToString() + "," + mcell3 + ",''); ");
                                    Script.Append(" cWeb.SetCellString(9," + i.ToString() + "," + mcell3 + ",'" + JsString(row["xxxq"]) + "'); ");
                                    Script.Append(" cWeb.SetCellString(10," + i.ToString() + "," + mcell3 + ",'" + JsString(row["cj"]) + "'); ");

                                    Script.Append(" cWeb.SetCellString(3," + i.ToString() + "," + mcell3 + ",'" + JsString(row["kcmc"]) + "'); ");
                                    Script.Append(" cWeb.SetCellString(7," + i.ToString() + "," + mcell3 + ",'" + JsString(row["xs"]) + "'); ");
                                    if (row["kcxf"].ToString() != "")
                                        Script.Append(" cWeb.SetCellDouble(8," + i.ToString() + "," + mcell3 + "," + row["kcxf"].ToString() + "); ");
                                    Script.Append(" cWeb.SetCellString(9," + i.ToString() + "," + mcell3 + ",'" + JsString(row["xxxq"]) + "'); ");
                                    Script.Append(" cWeb.SetCellString(10," + i.ToString() + "," + mcell3 + ",'" + JsString(row["cj"]) + "'); ");
                                    if (GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(), CommandType.Text, "select isnull(xxdm,0) from syspara ").ToString() == "10273")
                                        Script.Append(" cWeb.SetCellString(11," + i.ToString() + "," + mcell3 + ",'" + JsString(row["cjsx"]) + "'); ");
                                    if (GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(), CommandType.Text, "select isnull(xxdm,0) from syspara ").ToString() == "10344")
                                        Script.Append(" cWeb.SetCellString(11," + i.ToString() + "," + mcell3 + ",'" + JsString(row["cjsx"]) + "'); ");
                                    if (GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(), CommandType.Text, "select isnull(xxdm,0) from syspara ").ToString() == "10490")
                                        Script.Append(" cWeb.SetCellString(11," + i.ToString() + "," + mcell3 + ",'" + JsString(row["cjsx"]) + "'); ");
                                    icount++;
                                }
                            }
                            if (i < 39)
                            {
                                if (i <= 27)
                                    i = 28;
                                else
                                    i += 1;

                                Script.Append(" cWeb.SetRowHidden(" + i.ToString() + ",39);");
                            }
                            // This branch tests only the code returned by PageBase.xxdm(), not
                            // Session xslb. Every remainder student under code 10107 therefore
                            // gets the p_xscjcx_xfj values whenever that procedure's first table
                            // has rows.
                            if (PageBase.xxdm() == "10107")
                            {
                                SqlParameter[] myS3 = new SqlParameter[2];
                                myS3[0] = new SqlParameter("@xh", SqlDbType.VarChar);
                                myS3[1] = new SqlParameter("@lb", SqlDbType.VarChar);
                                myS3[0].Value = Keys[y].ToString();
                                myS3[1].Value = PageCtrl.ExecuteScalar(" select isnull(cjdsfxsbjg,0) from syspara ");
                                DataSet dsBd = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.StoredProcedure, "p_xscjcx_xfj", myS3);

                                if (dsBd.Tables[0].Rows.Count > 0)
                                {
                                    Script.Append(" cWeb.SetCellString(9,41," + mcell3 + ",'" + JsString(dsBd.Tables[2].Rows[0]["xwkxfj"]) + "'); ");
                                    Script.Append(" cWeb.SetCellString(11,41," + mcell3 + ",'" + JsString(dsBd.Tables[2].Rows[0]["zxfj"]) + "'); ");
                                }
                            }

                            // For code 10488, column 9 of row 41 gets xwkpjcj, as in the
                            // full-batch body.
                            if (GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(), CommandType.Text, "select isnull(xxdm,0) from syspara ").ToString() == "10488")
                            {
                                Script.Append(" cWeb.SetCellString(9,41," + mcell3 + ",'" + JsString(this.dsXsInfo.Tables[2].Rows[0]["xwkpjcj"]) + "'); ");
                            }


                            // The 10058 summary works as above: a conditional syspara shsjxf plus
                            // jxsjxf, then xsbgxf and yxzxf, and the two-word pass wording for
                            // jxsjcj and xsbgcj.
                            if (dtLoi.Rows[0]["xxdm"].ToString() == "10058")
                            {
                                DataTable dm = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, "select convert(int,isnull(shsjxf,'0')) shsjxf,convert(int,isnull(jxsjxf,'0')) jxsjxf, convert(int,isnull(xsbgxf,'0')) xsbgxf from py_sjhjxshdxf where xh=@xh", new SqlParameter[] { new SqlParameter("@xh", zkgs.xh ?? "") }).Tables[0];

                                decimal zxfyd = 0M;decimal yxzxfyd = 0M;
                                if (this.dsXsInfo.Tables[2].Rows[0]["yxzxf"].ToString() == "") yxzxfyd = 0M; else yxzxfyd = decimal.Parse(this.dsXsInfo.Tables[2].Rows[0]["yxzxf"].ToString());

                                if (dm.Rows.Count > 0)
                                {
                                    if (decimal.Parse(dm.Rows[0]["jxsjxf"].ToString()) > 0)
                                    {
                                        string tsj = PageBase.ts.IsNull(GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(), CommandType.Text, "select shsjxf from syspara"), "0").ToString();
                                        zxfyd =decimal.Parse(tsj) + decimal.Parse(dm.Rows[0]["jxsjxf"].ToString());
                                    }
                                    zxfyd +=decimal.Parse( dm.Rows[0]["xsbgxf"].ToString()) + yxzxfyd;
                                }
                                else
                                    zxfyd = yxzxfyd;

                                Script.Append(" cWeb.SetCellString(11,40," + mcell3 + ",''); ");
                                Script.Append(" cWeb.SetCellString(11,40," + mcell3 + ",'" + zxfyd.ToString() + "'); ");
                                Script.Append(" cWeb.SetCellString(5,40," + mcell3 + ",''); ");
                                if (this.dsXsInfo.Tables[2].Rows[0]["jxsjcj"].ToString() == "合格")
                                    Script.Append(" cWeb.SetCellString(5,40," + mcell3 + ",'通过'); ");
                                else if (this.dsXsInfo.Tables[2].Rows[0]["jxsjcj"].ToString() == "不合格")
                                    Script.Append(" cWeb.SetCellString(5,40," + mcell3 + ",'未通过'); ");
                                else
                                    Script.Append(" cWeb.SetCellString(5,40," + mcell3 + ",'" + JsString(this.dsXsInfo.Tables[2].Rows[0]["jxsjcj"]) + "'); ");

                                Script.Append(" cWeb.SetCellString(5,42," + mcell3 + ",''); ");
                                if (this.dsXsInfo.Tables[2].Rows[0]["xsbgcj"].ToString() == "合格")
                                    Script.Append(" cWeb.SetCellString(5,42," + mcell3 + ",'通过'); ");
                                else if (this.dsXsInfo.Tables[2].Rows[0]["xsbgcj"].ToString() == "不合格")
                                    Script.Append(" cWeb.SetCellString(5,42," + mcell3 + ",'未通过'); ");
                                else
                                    Script.Append(" cWeb.SetCellString(5,42," + mcell3 + ",'" + JsString(this.dsXsInfo.Tables[2].Rows[0]["xsbgcj"]) + "'); ");
                            }
                            else
                            {
                                // For other codes, the same clearing and the same unconditional
                                // sum of yxzxf with the student's three credit columns as in the
                                // full-batch body.
                                Script.Append(" cWeb.SetCellString(11,40," + mcell3 + ",''); ");
                                Script.Append(" cWeb.SetCellString(5,40," + mcell3 + ",''); ");
                                Script.Append(" cWeb.SetCellString(5,41," + mcell3 + ",''); ");
                                Script.Append(" cWeb.SetCellString(5,42," + mcell3 + ",''); ");
                                Script.Append(" cWeb.SetCellString(9,40," + mcell3 + ",''); ");

                                Script.Append(" cWeb.SetCellString(9,40," + mcell3 + ",'" + JsString(this.dsXsInfo.Tables[2].Rows[0]["zxf"]) + "'); ");

                                decimal zxfyd = 0M; decimal yxzxfyd = 0M;
                                DataTable dm = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, "select convert(int,isnull(shsjxf,'0')) shsjxf,convert(int,isnull(jxsjxf,'0')) jxsjxf, convert(int,isnull(xsbgxf,'0')) xsbgxf from py_sjhjxshdxf where xh=@xh", new SqlParameter[] { new SqlParameter("@xh", zkgs.xh ?? "") }).Tables[0];
                                if (dm.Rows.Count > 0)
                                {
                                    if (this.dsXsInfo.Tables[2].Rows[0]["yxzxf"].ToString() == "") yxzxfyd = 0M;
                                    else
                                        yxzxfyd = decimal.Parse(this.dsXsInfo.Tables[2].Rows[0]["yxzxf"].ToString());

                                    zxfyd +=yxzxfyd+ decimal.Parse(dm.Rows[0]["shsjxf"].ToString())+decimal.Parse( dm.Rows[0]["jxsjxf"].ToString()) + decimal.Parse(dm.Rows[0]["xsbgxf"].ToString());
                                }
                                else
                                {
                                    if (this.dsXsInfo.Tables[2].Rows[0]["yxzxf"].ToString() == "") yxzxfyd = 0M;
                                    else
                                        yxzxfyd = decimal.Parse(this.dsXsInfo.Tables[2].Rows[0]["yxzxf"].ToString());

                                    zxfyd = yxzxfyd;
                                }
                                Script.Append(" cWeb.SetCellString(11,40," + mcell3 + ",'" + zxfyd.ToString() + "'); ");

                                // Column 5 of row 40 takes xwkpjcj for code 10490 and jxsjcj
                                // otherwise, again read through PageCtrl.
                                if (PageCtrl.ExecuteScalar(" select xxdm from syspara ") == "10490")
                                {
                                    Script.Append(" cWeb.SetCellString(5,40," + mcell3 + ",'" + JsString(this.dsXsInfo.Tables[2].Rows[0]["xwkpjcj"]) + "'); ");
                                }
                                else
                                {
                                    Script.Append(" cWeb.SetCellString(5,40," + mcell3 + ",'" + JsString(this.dsXsInfo.Tables[2].Rows[0]["jxsjcj"]) + "'); ");

                                }
                                Script.Append(" cWeb.SetCellString(5,41," + mcell3 + ",'" + JsString(this.dsXsInfo.Tables[2].Rows[0]["sjkcj"]) + "'); ");
                                Script.Append(" cWeb.SetCellString(5,42," + mcell3 + ",'" + JsString(this.dsXsInfo.Tables[2].Rows[0]["xsbgcj"]) + "'); ");
                            }
                        }
                }
            }
            #endregion

            // These two calls are appended after both loops without a condition. They preview the
            // last workbook opened, which is the remainder batch when icount1 is positive and
            // otherwise the last full batch.
            Script.Append("cWeb.PrintSetSheetOpt(3);");
            Script.Append("cWeb.PrintPreview(0,0);");
            // The selection is removed from Session once the script is built. A later request then
            // finds no key and stops at the check at the top.
            this.Session.Remove("ssscjdprintid");
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// Attaches Page_Load to the Load event before the base initialisation runs. Load is raised
        /// later in the page lifecycle, so the handler is in place in time.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // The base class's OnInit runs after the handler is attached, so whatever PageBase
            // does during Init happens with Page_Load already registered.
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
