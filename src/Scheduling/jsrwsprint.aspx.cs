/*
 * Builds a block of client script, text calls on an object named cWeb, that fills and prints a
 * cell report for every id in the comma-separated session value jsbh, for the term given by the
 * query string xq. Page_Load splits the ids into sheets of two, opens the same template for each
 * sheet, and fills a header block and a list of course rows for each id from two queries. Every
 * value bound for the script first goes through JsText. The script text builds up in the stmp
 * field, and OnInit wires Page_Load to the page's Load event.
 */
using System;
using System.Text;
using System.Data;
using GmisData;
using Nsoft.Common;
using System.Web.UI.HtmlControls;

namespace Gmis.Scheduling
{
    /// <summary>
    /// Page behind the jsrwsprint template print, whose only output is the script text held in
    /// stmp.
    /// </summary>
    public class jsrwsprint : PageBase
    {
        /// <summary>
        /// Gathers all script calls for the request in order; the login call comes first, and each
        /// file's fill calls are followed by its preview and print calls.
        /// </summary>
        protected StringBuilder stmp = new StringBuilder();

        /// <summary>
        /// Reads Session["jsbh"] and Request.QueryString["xq"] with no null check, so a missing
        /// value throws before any script is written.
        /// </summary>
        private void Page_Load(object sender, EventArgs e)
        {
            // Doubling single quotes keeps each id inside the quoted SQL literals below. Split
            // always yields at least one element, so n is at least 1, even for an empty session
            // value.
            string[] zjjsbh = Session["jsbh"].ToString().Replace("'", "''").Split(',');
            int n,nn, i, j, x, n1, n22, n2, n3, n4, n222, n2222, n5, n6, n7, k; DataSet ds; DataTable dt;
            string[] zzjsbh;
            string sqlstu;
            string xq;
            zzjsbh = zjjsbh;
            // The term code is quoted the same way and used in every query for every id.
            xq = Request.QueryString["xq"].ToString().Replace("'", "''");
            // The cell control is logged in once, before any file is opened.
            stmp.Append("  cWeb.Login( '东软通用报表系统','','LICENSE_USER_ID','LICENSE_SERIAL_NUMBER');");
            n = zzjsbh.Length;
            // k counts full sheets of two ids and x is the one leftover id; for example, 5 ids
            // give k = 2 and x = 1, so three sheets in all.
            k = n / 2;
            x = n % 2;
            // k is 0 only when there is a single id, which then gets one sheet through this loop.
            if (k == 0)
            {
                // The template is opened once here, so every block in this branch is written into
                // the same sheet.
                stmp.Append("cWeb.OpenFile('" + UrlBase + "/celltemplate/jsrwsprint.cll','');");
                for (i = 0; i < zzjsbh.Length; i++)
                {
                    sqlstu = "";
                    // The batch holds two selects, so the dataset gets two tables: Tables[0] has
                    // this id's rows whose bjmc plus termcode occurs once in py_kkbj, and
                    // Tables[1] has those whose pair occurs more than once. The second group is
                    // listed after the first.
                    sqlstu = sqlstu + @"select kcmc,bjmc+'  '+convert(varchar,xkrs) as xkrs,kczxs,kcxf from py_kkbj where bjmc+convert(varchar,termcode) not in(select bjmc+convert(varchar,termcode) from py_kkbj group by bjmc+convert(varchar,termcode) having count(bjmc+convert(varchar,termcode))>1) and zjjsbh='" + zzjsbh[i] + "' and termcode='" + xq + "' " + @"
 select kcmc,bjmc+'  '+convert(varchar,xkrs) as xkrs,kczxs,kcxf from py_kkbj where bjmc+convert(varchar,termcode) in(select bjmc+convert(varchar,termcode) from py_kkbj group by bjmc+convert(varchar,termcode) having count(bjmc+convert(varchar,termcode))>1) and zjjsbh='" + zzjsbh[i] + "'and termcode='" + xq + @"'   ";
                    // Every column is a scalar subquery, so the result always has exactly one row
                    // and Rows[0] exists. A missing match gives DBNull, which ToString turns into
                    // an empty string. exn is the first four characters of termname plus 1.
                    dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select jsxm=(select jsxm from py_rkjs where jsbh='" + zzjsbh[i] + "'),bxn=(select left(termname,4) from py_tabterm where termcode='" + xq + "'),(select left(termname,4) from py_tabterm where termcode='" + xq + "')+1 as exn, (select term from py_tabterm where termcode='" + xq + "') as xq").Tables[0];
                    ds = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sqlstu);
                    n1 = 2; n22 = 4; n2 = 6; n5 = 25;
                    j = 0;
                    // Each id's block starts 28 rows below the one before it: i = 0 writes at
                    // offset 0 and i = 1 at offset 28.
                    j = i * 28;
                    // Header rows for the block; at offset 28 these become rows 30, 32, 34 and 53.
                    n3 = n1 + j; n4 = n22 + j; n222 = n2 + j; n2222 = n5 + j;
                    // Each header cell is blanked first and then given its value, so a cell whose
                    // value comes back empty still ends up cleared.
                    stmp.Append("cWeb.SetCellString(14,'" + n3 + "',0,''); ");
                    stmp.Append("cWeb.SetCellString(3,'" + n4 + "',0,''); ");
                    stmp.Append("cWeb.SetCellString(4,'" + n222 + "',0,''); ");
                    stmp.Append("cWeb.SetCellString(6,'" + n222 + "',0,''); ");
                    stmp.Append("cWeb.SetCellString(8,'" + n222 + "',0,''); ");
                    stmp.Append("cWeb.SetCellString(10,'" + n2222 + "',0,''); ");
                    stmp.Append("cWeb.SetCellString(3,'" + n4 + "',0,'" + JsText(dt.Rows[0]["jsxm"].ToString()) + "'); ");
                    stmp.Append("cWeb.SetCellString(4,'" + n222 + "',0,'" + JsText(dt.Rows[0]["bxn"].ToString()) + "'); ");
                    stmp.Append("cWeb.SetCellString(6,'" + n222 + "',0,'" + JsText(dt.Rows[0]["exn"].ToString()) + "'); ");
                    stmp.Append("cWeb.SetCellString(8,'" + n222 + "',0,'" + JsText(dt.Rows[0]["xq"].ToString()) + "'); ");
                    // The print date is the server's current date in the year, month and day
                    // pattern shown.
                    stmp.Append("cWeb.SetCellString(10,'" + n2222 + "',0,'" + DateTime.Now.ToString("yyyy年MM月dd日") + "'); ");
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        for (int k1 = 0; k1 < ds.Tables[0].Rows.Count; k1++)
                        {

                            // Course rows use every second row from 10: with j = 0 the rows are
                            // 10, 12, 14 and so on, and with j = 28 they start at 38.
                            n6 = 10 + k1 * 2 + j;
                            stmp.Append("cWeb.SetCellString(3," + n6 + ",0,''); ");
                            stmp.Append("cWeb.SetCellString(5," + n6 + ",0,''); ");
                            stmp.Append("cWeb.SetCellString(10," + n6 + ",0,''); ");
                            stmp.Append("cWeb.SetCellString(13," + n6 + ",0,''); ");
                            stmp.Append("cWeb.SetCellString(3," + n6 + ",0,'" + JsText(ds.Tables[0].Rows[k1]["kcmc"].ToString().Trim()) + "'); ");
                            stmp.Append("cWeb.SetCellString(5," + n6 + ",0,'" + JsText(ds.Tables[0].Rows[k1]["xkrs"].ToString()) + "'); ");
                            stmp.Append("cWeb.SetCellString(10," + n6 + ",0,'" + JsText(ds.Tables[0].Rows[k1]["kczxs"].ToString()) + "'); ");
                            stmp.Append("cWeb.SetCellString(13," + n6 + ",0,'" + JsText(ds.Tables[0].Rows[k1]["kcxf"]) + "'); ");
                        }
                    }
                    if (ds.Tables[1].Rows.Count > 0)
                    {
                        for (int k2 = 0; k2 < ds.Tables[1].Rows.Count; k2++)
                        {
                            // Rows of the second table follow straight after the first; with 3
                            // rows in Tables[0] and j = 0, the first row here lands on row 16.
                            n7 = 10 + (ds.Tables[0].Rows.Count + k2) * 2 + j;
                            stmp.Append("cWeb.SetCellString(3," + n7 + ",0,''); ");
                            stmp.Append("cWeb.SetCellString(5," + n7 + ",0,''); ");
                            stmp.Append("cWeb.SetCellString(10," + n7 + ",0,''); ");
                            stmp.Append("cWeb.SetCellString(13," + n7 + ",0,''); ");
                            stmp.Append("cWeb.SetCellString(3," + n7 + ",0,'" + JsText(ds.Tables[1].Rows[k2]["kcmc"].ToString().Trim()) + "'); ");
                            stmp.Append("cWeb.SetCellString(5," + n7 + ",0,'" + JsText(ds.Tables[1].Rows[k2]["xkrs"].ToString()) + "'); ");
                            stmp.Append("cWeb.SetCellString(10," + n7 + ",0,'" + JsText(ds.Tables[1].Rows[k2]["kczxs"].ToString()) + "'); ");
                            stmp.Append("cWeb.SetCellString(13," + n7 + ",0,'" + JsText(ds.Tables[1].Rows[k2]["kcxf"]) + "'); ");
                        }
                    }
                }
                // The sheet is previewed and then sent to print once all its blocks are filled.
                stmp.Append("cWeb.PrintPreview(0,0);");
                stmp.Append("cWeb.PrintSheet(0,0);");
            }
            else
            {
                // nn is the running index into the id array across every two-id sheet, separate
                // from i, which restarts at 0 on each sheet.
                nn = 0;
                for (int kk = 0; kk < k; kk++)
                {
                    // Every sheet reopens the template, so the previous sheet must already have
                    // been previewed and printed in the script order.
                    stmp.Append("cWeb.OpenFile('" + UrlBase + "/celltemplate/jsrwsprint.cll','');");
                    // i runs 0 and 1, so each sheet holds the ids at nn and nn + 1, at row offsets
                    // 0 and 28.
                    for (i = 0; i < 2; i++)
                    {
                        sqlstu = "";
                        sqlstu = sqlstu + @"select kcmc,bjmc+'  '+convert(varchar,xkrs) as xkrs,kczxs,kcxf from py_kkbj where bjmc+convert(varchar,termcode) not in(select bjmc+convert(varchar,termcode) from py_kkbj group by bjmc+convert(varchar,termcode) having count(bjmc+convert(varchar,termcode))>1) and zjjsbh='" + zzjsbh[nn] + "' and termcode='" + xq + "'  " + @"
 select kcmc,bjmc+'  '+convert(varchar,xkrs) as xkrs,kczxs,kcxf from py_kkbj where bjmc+convert(varchar,termcode) in(select bjmc+convert(varchar,termcode) from py_kkbj group by bjmc+convert(varchar,termcode) having count(bjmc+convert(varchar,termcode))>1) and zjjsbh='" + zzjsbh[nn] + "' and termcode='" + xq + @"'  ";
                        dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select jsxm=(select jsxm from py_rkjs where jsbh='" + zzjsbh[nn] + "'),bxn=(select left(termname,4) from py_tabterm where termcode='" + xq + "'),(select left(termname,4) from py_tabterm where termcode='" + xq + "')+1 as exn, (select term from py_tabterm where termcode='" + xq + "') as xq").Tables[0];
                        ds = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sqlstu);
                        n1 = 2; n22 = 4; n2 = 6; n5 = 25;
                        j = 0;
                        j = i * 28;
                        n3 = n1 + j; n4 = n22 + j; n222 = n2 + j; n2222 = n5 + j;
                        stmp.Append("cWeb.SetCellString(14,'" + n3 + "',0,''); ");
                        stmp.Append("cWeb.SetCellString(3,'" + n4 + "',0,''); ");
                        stmp.Append("cWeb.SetCellString(4,'" + n222 + "',0,''); ");
                        stmp.Append("cWeb.SetCellString(6,'" + n222 + "',0,''); ");
                        stmp.Append("cWeb.SetCellString(8,'" + n222 + "',0,''); ");
                        stmp.Append("cWeb.SetCellString(10,'" + n2222 + "',0,''); ");
                        stmp.Append("cWeb.SetCellString(3,'" + n4 + "',0,'" + JsText(dt.Rows[0]["jsxm"].ToString()) + "'); ");
                        stmp.Append("cWeb.SetCellString(4,'" + n222 + "',0,'" + JsText(dt.Rows[0]["bxn"].ToString()) + "'); ");
                        stmp.Append("cWeb.SetCellString(6,'" + n222 + "',0,'" + JsText(dt.Rows[0]["exn"].ToString()) + "'); ");
                        stmp.Append("cWeb.SetCellString(8,'" + n222 + "',0,'" + JsText(dt.Rows[0]["xq"].ToString()) + "'); ");
                        stmp.Append("cWeb.SetCellString(10,'" + n2222 + "',0,'" + DateTime.Now.ToString("yyyy年MM月dd日") + "'); ");
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            for (int k1 = 0; k1 < ds.Tables[0].Rows.Count; k1++)
                            {

                                n6 = 10 + k1 * 2 + j;
                                stmp.Append("cWeb.SetCellString(3," + n6 + ",0,''); ");
                                stmp.Append("cWeb.SetCellString(5," + n6 + ",0,''); ");
                                stmp.Append("cWeb.SetCellString(10," + n6 + ",0,''); ");
                                stmp.Append("cWeb.SetCellString(13," + n6 + ",0,''); ");
                                stmp.Append("cWeb.SetCellString(3," + n6 + ",0,'" + JsText(ds.Tables[0].Rows[k1]["kcmc"].ToString().Trim()) + "'); ");
                                stmp.Append("cWeb.SetCellString(5," + n6 + ",0,'" + JsText(ds.Tables[0].Rows[k1]["xkrs"].ToString()) + "'); ");
                                stmp.Append("cWeb.SetCellString(10," + n6 + ",0,'" + JsText(ds.Tables[0].Rows[k1]["kczxs"].ToString()) + "'); ");
                                stmp.Append("cWeb.SetCellString(13," + n6 + ",0,'" + JsText(ds.Tables[0].Rows[k1]["kcxf"]) + "'); ");
                            }
                        }
                        if (ds.Tables[1].Rows.Count > 0)
                        {
                            for (int k2 = 0; k2 < ds.Tables[1].Rows.Count; k2++)
                            {
                                n7 = 10 + (ds.Tables[0].Rows.Count + k2) * 2 + j;
                                stmp.Append("cWeb.SetCellString(3," + n7 + ",0,''); ");
                                stmp.Append("cWeb.SetCellString(5," + n7 + ",0,''); ");
                                stmp.Append("cWeb.SetCellString(10," + n7 + ",0,''); ");
                                stmp.Append("cWeb.SetCellString(13," + n7 + ",0,''); ");
                                stmp.Append("cWeb.SetCellString(3," + n7 + ",0,'" + JsText(ds.Tables[1].Rows[k2]["kcmc"].ToString().Trim()) + "'); ");
                                stmp.Append("cWeb.SetCellString(5," + n7 + ",0,'" + JsText(ds.Tables[1].Rows[k2]["xkrs"].ToString()) + "'); ");
                                stmp.Append("cWeb.SetCellString(10," + n7 + ",0,'" + JsText(ds.Tables[1].Rows[k2]["kczxs"].ToString()) + "'); ");
                                stmp.Append("cWeb.SetCellString(13," + n7 + ",0,'" + JsText(ds.Tables[1].Rows[k2]["kcxf"]) + "'); ");
                            }
                        }
                        // After all k sheets, nn equals 2k, which is exactly the index of the
                        // leftover id when there is one.
                        nn = nn + 1;
                    }
                    stmp.Append("cWeb.PrintPreview(0,0);");
                    stmp.Append("cWeb.PrintSheet(0,0);");

                }
                // An odd count of at least 3 ids leaves one id that gets a sheet of its own.
                if (x != 0)
                {
                    stmp.Append("cWeb.OpenFile('" + UrlBase + "/celltemplate/jsrwsprint.cll','');");
                    // x can only be 1 here, so this runs once with i = 0 and fills only the top
                    // block, at offset 0.
                    for (i = 0; i < x; i++)
                    {
                        sqlstu = "";
                        sqlstu = sqlstu + @"select kcmc,bjmc+'  '+convert(varchar,xkrs) as xkrs,kczxs,kcxf from py_kkbj where bjmc+convert(varchar,termcode) not in(select bjmc+convert(varchar,termcode) from py_kkbj group by bjmc+convert(varchar,termcode) having count(bjmc+convert(varchar,termcode))>1) and zjjsbh='" + zzjsbh[nn] + "' and termcode='" + xq + "'  " + @"
 select kcmc,bjmc+'  '+convert(varchar,xkrs) as xkrs,kczxs,kcxf from py_kkbj where bjmc+convert(varchar,termcode) in(select bjmc+convert(varchar,termcode) from py_kkbj group by bjmc+convert(varchar,termcode) having count(bjmc+convert(varchar,termcode))>1) and zjjsbh='" + zzjsbh[nn] + "' and termcode='" + xq + @"'   ";
                        // nn is not incremented in this loop; it still holds 2k from the loop
                        // above.
                        dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select jsxm=(select jsxm from py_rkjs where jsbh='" + zzjsbh[nn] + "'),bxn=(select left(termname,4) from py_tabterm where termcode='" + xq + "'),(select left(termname,4) from py_tabterm where termcode='" + xq + "')+1 as exn, (select term from py_tabterm where termcode='" + xq + "') as xq").Tables[0];
                        ds = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sqlstu);
                        n1 = 2; n22 = 4; n2 = 6; n5 = 25;
                        j = 0;
                        j = i * 28;
                        n3 = n1 + j; n4 = n22 + j; n222 = n2 + j; n2222 = n5 + j;
                        stmp.Append("cWeb.SetCellString(14,'" + n3 + "',0,''); ");
                        stmp.Append("cWeb.SetCellString(3,'" + n4 + "',0,''); ");
                        stmp.Append("cWeb.SetCellString(4,'" + n222 + "',0,''); ");
                        stmp.Append("cWeb.SetCellString(6,'" + n222 + "',0,''); ");
                        stmp.Append("cWeb.SetCellString(8,'" + n222 + "',0,''); ");
                        stmp.Append("cWeb.SetCellString(10,'" + n2222 + "',0,''); ");
                        stmp.Append("cWeb.SetCellString(3,'" + n4 + "',0,'" + JsText(dt.Rows[0]["jsxm"].ToString()) + "'); ");
                        stmp.Append("cWeb.SetCellString(4,'" + n222 + "',0,'" + JsText(dt.Rows[0]["bxn"].ToString()) + "'); ");
                        stmp.Append("cWeb.SetCellString(6,'" + n222 + "',0,'" + JsText(dt.Rows[0]["exn"].ToString()) + "'); ");
                        stmp.Append("cWeb.SetCellString(8,'" + n222 + "',0,'" + JsText(dt.Rows[0]["xq"].ToString()) + "'); ");
                        stmp.Append("cWeb.SetCellString(10,'" + n2222 + "',0,'" + DateTime.Now.ToString("yyyy年MM月dd日") + "'); ");
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            for (int k1 = 0; k1 < ds.Tables[0].Rows.Count; k1++)
                            {

                                n6 = 10 + k1 * 2 + j;
                                stmp.Append("cWeb.SetCellString(3," + n6 + ",0,''); ");
                                stmp.Append("cWeb.SetCellString(5," + n6 + ",0,''); ");
                                stmp.Append("cWeb.SetCellString(10," + n6 + ",0,''); ");
                                stmp.Append("cWeb.SetCellString(13," + n6 + ",0,''); ");
                                stmp.Append("cWeb.SetCellString(3," + n6 + ",0,'" + JsText(ds.Tables[0].Rows[k1]["kcmc"].ToString().Trim()) + "'); ");
                                stmp.Append("cWeb.SetCellString(5," + n6 + ",0,'" + JsText(ds.Tables[0].Rows[k1]["xkrs"].ToString()) + "'); ");
                                stmp.Append("cWeb.SetCellString(10," + n6 + ",0,'" + JsText(ds.Tables[0].Rows[k1]["kczxs"].ToString()) + "'); ");
                                stmp.Append("cWeb.SetCellString(13," + n6 + ",0,'" + JsText(ds.Tables[0].Rows[k1]["kcxf"]) + "'); ");
                            }
                        }
                        if (ds.Tables[1].Rows.Count > 0)
                        {
                            for (int k2 = 0; k2 < ds.Tables[1].Rows.Count; k2++)
                            {
                                n7 = 10 + (ds.Tables[0].Rows.Count + k2) * 2 + j;
                                stmp.Append("cWeb.SetCellString(3," + n7 + ",0,''); ");
                                stmp.Append("cWeb.SetCellString(5," + n7 + ",0,''); ");
                                stmp.Append("cWeb.SetCellString(10," + n7 + ",0,''); ");
                                stmp.Append("cWeb.SetCellString(13," + n7 + ",0,''); ");
                                stmp.Append("cWeb.SetCellString(3," + n7 + ",0,'" + JsText(ds.Tables[1].Rows[k2]["kcmc"].ToString().Trim()) + "'); ");
                                stmp.Append("cWeb.SetCellString(5," + n7 + ",0,'" + JsText(ds.Tables[1].Rows[k2]["xkrs"].ToString()) + "'); ");
                                stmp.Append("cWeb.SetCellString(10," + n7 + ",0,'" + JsText(ds.Tables[1].Rows[k2]["kczxs"].ToString()) + "'); ");
                                stmp.Append("cWeb.SetCellString(13," + n7 + ",0,'" + JsText(ds.Tables[1].Rows[k2]["kcxf"]) + "'); ");

                            }
                        }
                    }
                    stmp.Append("cWeb.PrintPreview(0,0);");
                    stmp.Append("cWeb.PrintSheet(0,0);");
                }
            }
        }

        /// <summary>
        /// Turns any value into text that can sit inside a single-quoted script string in the page.
        /// Convert.ToString gives an empty string for null or DBNull, so database nulls print as
        /// blank cells.
        /// </summary>
        private static string JsText(object value)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in Convert.ToString(value))
            {
                if (c == '\\' || c == '\'' || c == '"' || c == '<' || c == '>' || c == '&' || c < ' ' || c == '\u2028' || c == '\u2029')
                    sb.AppendFormat("\\u{0:x4}", (int)c);
                else
                    sb.Append(c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Subscribes Page_Load before the base class runs its own init, so the handler is in place
        /// before the Load event fires.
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
