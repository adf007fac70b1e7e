/*
 * Builds a printable summary table of supervisor applications. The query condition comes from
 * session state; a client-side script then fills a spreadsheet template with one row per applicant
 * and opens a print preview. Page_Load runs a base query on xk_ssdssqb_jbxx, using the where
 * fragment stored in the session. For each returned applicant it runs follow-up queries keyed by
 * userid and writes the results into placeholder columns that the base query adds. It then turns
 * every row into cWeb.SetCellString calls in scriptBuilder. The three session keys it reads are
 * removed at the end of every load, so each summary request is used only once.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using GmisData;
using Nsoft.Common;

namespace Gmis.ProjectApplication.SummaryPrint
{
    /// <summary>
    /// Code-behind for the print page; the only work happens in Page_Load, which OnInit attaches to
    /// the Load event.
    /// </summary>
    public class SummaryPrintPage : PageBase
    {
        /// <summary>
        /// Holds the base query result; its first table is filled in place by the enrichment loop
        /// and then read again by the script loop.
        /// </summary>
        protected DataSet dataSet = new DataSet();
        /// <summary>
        /// Accumulates the client script; it is protected, so the markup page that derives from
        /// this class can read it.
        /// </summary>
        protected StringBuilder scriptBuilder = new StringBuilder();

        /// <summary>
        /// Scratch table reused by every follow-up query inside the row loop; each assignment
        /// replaces the previous result.
        /// </summary>
        DataTable dt;

        /// <summary>
        /// Prepares a value for embedding inside a single-quoted SQL literal by doubling single
        /// quotes, so O'Neil becomes O''Neil; null gives an empty string, and DBNull gives an empty
        /// string through its ToString.
        /// </summary>
        private static string SqlValue(object value)
        {
            return value == null ? "" : value.ToString().Replace("'", "''");
        }

        /// <summary>
        /// Escapes a value for use inside a JavaScript string literal; the result has no
        /// surrounding quotes, and every caller wraps it in single quotes.
        /// </summary>
        private static string JsValue(object value)
        {
            return HttpUtility.JavaScriptStringEncode(value == null ? "" : value.ToString());
        }

        /// <summary>
        /// Does nothing but clear the session keys unless the query fragment is present in the
        /// session.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            // The session value is a SQL fragment appended right after the status condition, so it
            // must continue that where clause, for example with an and condition or an order by.
            if (Session["ssdssqbhzsql"] != null)
            {
                // Each '' alias adds an empty string column to the result; without these columns,
                // the assignments below to names such as cbzz1 or fwhbjzs would fail because the
                // column would not exist.
                string sql = "select *," +
                    "'' cbzz1," + 
                    "'' cbzz2," +
                    "'' cbjc1," +
                    "'' cbjc2,"+
                    "'' fblw1," +
                    "'' fblw2," +
                    "'' fblw3," +
                    "'' fblw4," +
                    "'' hjgj1,"+
                    "'' hjgj2,"+
                    "'' hjgj3,"+
                    "'' hjsb1,"+
                    "'' hjsb2,"+
                    "'' hjsb3,"+
                    "'' hjqt1,"+
                    "'' hjqt2,"+
                    "'' hjqt3,"+
                    "'' cdxmgj1,"+
                    "'' cdxmgj2,"+
                    "'' cdxmsb1,"+
                    "'' cdxmsb2,"+
                    "'' cdxmqt1,"+
                    "'' cdxmqt2,"+
                    "'' wcxmgj,"+
                    "'' wcxmsb,"+
                    "'' wcxmqt ,"+
                    "'' fwhbjty,"+
                    "'' fwhbjzs "+
                    " from xk_ssdssqb_jbxx where isnull(status,0)>=1";
                // The session fragment is concatenated directly, not passed through SqlValue.
                sql= sql+Session["ssdssqbhzsql"]  .ToString ();
                dataSet = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sql);

                // Enriches every applicant row in place before any script is written, so the
                // output loop below only reads finished values.
                foreach (DataRow r in dataSet.Tables[0].Rows)
                {
                    // Edits are bracketed by BeginEdit and EndEdit. If any lookup throws, the
                    // empty catch skips the rest of that row and keeps the columns already filled,
                    // and the finally block still ends the edit.
                    r.BeginEdit();
                    try
                    {
                        // Overwrites the stored code in zyjszw, and in zgxw on the next line, with
                        // text looked up from a code table, so the printed cells show the
                        // looked-up text instead of the code.
                        r["zyjszw"]  = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select zyjszw from dm_zyjszw where zyjszwm='" + SqlValue(r["zyjszw"]) + "'"), "").ToString(); 
                        r["zgxw"]=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select xw from dm_zgxw where xwm='" + SqlValue(r["zgxw"]) + "'"), "").ToString();

                        // Groups the row's lb='1' records by pm. Each group appends its count to
                        // cbzz1 and its pm to cbzz2, so the two strings stay positionally aligned:
                        // groups pm=1 with 3 records and pm=2 with 1 record give cbzz1 "3/1" and
                        // cbzz2 "1/2".
                        dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select count(*) bs,pm from xk_ssdssqb_cbzzjcqk where userid='" + SqlValue(r["userid"]) + "' and lb='1' group by pm ").Tables[0];
                        foreach (DataRow dr in dt.Rows)
                        {
                            r["cbzz1"] = r["cbzz1"] + dr["bs"].ToString() + "/";
                            r["cbzz2"] = r["cbzz2"] + dr["pm"].ToString() + "/";
                        }
                        // Strips the trailing slash left by the loop. With no groups both strings
                        // stay empty and the check skips the Substring, which would otherwise get
                        // a length of -1.
                        if (r["cbzz1"].ToString().Length > 0 && r["cbzz2"].ToString().Length > 0)
                        {
                            r["cbzz1"] = r["cbzz1"].ToString().Substring(0, r["cbzz1"].ToString().Length - 1);
                            r["cbzz2"] = r["cbzz2"].ToString().Substring(0, r["cbzz2"].ToString().Length - 1);
                        }

                        // Same aggregation as above, for lb='2' records into cbjc1 and cbjc2.
                        dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select count(*) bs,pm from xk_ssdssqb_cbzzjcqk where userid='" + SqlValue(r["userid"]) + "' and lb='2' group by pm ").Tables[0];
                        foreach (DataRow dr in dt.Rows)
                        {
                            r["cbjc1"] = r["cbjc1"] + dr["bs"].ToString() + "/";
                            r["cbjc2"] = r["cbjc2"] + dr["pm"].ToString() + "/";
                        }
                        if (r["cbjc1"].ToString().Length > 0 && r["cbjc2"].ToString().Length > 0)
                        {
                            r["cbjc1"] = r["cbjc1"].ToString().Substring(0, r["cbjc1"].ToString().Length - 1);
                            r["cbjc2"] = r["cbjc2"].ToString().Substring(0, r["cbjc2"].ToString().Length - 1);
                        }
                       
                        // An aggregate without group by always returns exactly one row, so Rows[0]
                        // exists even when the user has no records; the sums are then NULL and
                        // become empty strings.
                        dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select sum(case when left(gnw,1)='1' and pm='1' then 1 else 0 end) gn,sum(case when left(gnw,1)='2' and pm='1' then 1 else 0 end) gw,sum(1) zs,sum(case when pm='1' then 1 else 0 end) dyzz from xk_ssdssqb_fblwqk  where  userid='" + SqlValue(r["userid"]) + "' ").Tables[0];
                        // fblw1 takes gw and fblw2 takes gn, which is the reverse of their order
                        // in the select; the print columns follow this assignment.
                        r["fblw1"] = dt.Rows[0]["gw"].ToString();
                        r["fblw2"] = dt.Rows[0]["gn"].ToString();
                        r["fblw3"] = dt.Rows[0]["zs"].ToString();
                        r["fblw4"] = dt.Rows[0]["dyzz"].ToString();

                        // Groups by the coded dj and pm but outputs dj as the looked-up text. The
                        // order by keeps the three slash lists aligned, so the k-th entries of
                        // hjgj1, hjgj2 and hjgj3 describe the same group.
                        dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select count(*) cs,dj=(select lwhjdc from dm_lwhjdc where lwhjdcm=xk_ssdssqb_cghjqk.dj),pm from xk_ssdssqb_cghjqk where  userid='" + SqlValue(r["userid"]) + "' and bjbm='1' group by dj,pm order by dj,pm ").Tables[0];
                        foreach (DataRow dr in dt.Rows)
                        {
                            r["hjgj1"] = r["hjgj1"] + dr["cs"].ToString() + "/";
                            r["hjgj2"] = r["hjgj2"] + dr["dj"].ToString() + "/";
                            r["hjgj3"] = r["hjgj3"] + dr["pm"].ToString() + "/";
                        }
                        // As above, an empty group list leaves all three strings empty and skips
                        // the trim.
                        if (r["hjgj1"].ToString().Length > 0 && r["hjgj2"].ToString().Length > 0 && r["hjgj3"].ToString().Length > 0)
                        {
                            r["hjgj1"] = r["hjgj1"].ToString().Substring(0, r["hjgj1"].ToString().Length - 1);
                            r["hjgj2"] = r["hjgj2"].ToString().Substring(0, r["hjgj2"].ToString().Length - 1);
                            r["hjgj3"] = r["hjgj3"].ToString().Substring(0, r["hjgj3"].ToString().Length - 1);
                        }
                        // Same grouping as for hjgj, restricted to bjbm='2'.
                        dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select count(*) cs,dj=(select lwhjdc from dm_lwhjdc where lwhjdcm=xk_ssdssqb_cghjqk.dj),pm from xk_ssdssqb_cghjqk where  userid='" + SqlValue(r["userid"]) + "' and bjbm='2' group by dj,pm order by dj,pm ").Tables[0];
                        foreach (DataRow dr in dt.Rows)
                        {
                            r["hjsb1"] = r["hjsb1"] + dr["cs"].ToString() + "/";
                            r["hjsb2"] = r["hjsb2"] + dr["dj"].ToString() + "/";
                            r["hjsb3"] = r["hjsb3"] + dr["pm"].ToString() + "/";
                        }
                        if (r["hjsb1"].ToString().Length > 0 && r["hjsb2"].ToString().Length > 0 && r["hjsb3"].ToString().Length > 0)
                        {
                            r["hjsb1"] = r["hjsb1"].ToString().Substring(0, r["hjsb1"].ToString().Length - 1);
                            r["hjsb2"] = r["hjsb2"].ToString().Substring(0, r["hjsb2"].ToString().Length - 1);
                            r["hjsb3"] = r["hjsb3"].ToString().Substring(0, r["hjsb3"].ToString().Length - 1);
                        }
                        // Same grouping again, restricted to bjbm='3'.
                        dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select count(*) cs,dj=(select lwhjdc from dm_lwhjdc where lwhjdcm=xk_ssdssqb_cghjqk.dj),pm from xk_ssdssqb_cghjqk where  userid='" + SqlValue(r["userid"]) + "' and bjbm='3' group by dj,pm order by dj,pm ").Tables[0];
                        foreach (DataRow dr in dt.Rows)
                        {
                            r["hjqt1"] = r["hjqt1"] + dr["cs"].ToString() + "/";
                            r["hjqt2"] = r["hjqt2"] + dr["dj"].ToString() + "/";
                            r["hjqt3"] = r["hjqt3"] + dr["pm"].ToString() + "/";
                        }
                        if (r["hjqt1"].ToString().Length > 0 && r["hjqt2"].ToString().Length > 0 && r["hjqt3"].ToString().Length > 0)
                        {
                            r["hjqt1"] = r["hjqt1"].ToString().Substring(0, r["hjqt1"].ToString().Length - 1);
                            r["hjqt2"] = r["hjqt2"].ToString().Substring(0, r["hjqt2"].ToString().Length - 1);
                            r["hjqt3"] = r["hjqt3"].ToString().Substring(0, r["hjqt3"].ToString().Length - 1);
                        }
                        // Reuses sql, which is safe because the base query has already run.
                        // Projects are counted and their kyjf summed by the first character of
                        // xmly: '1' gives gj, '2' gives sb and '4' gives qt; other prefixes are
                        // not counted.
                        sql = "select sum(case when left(xmly,1)='1' then 1 else 0 end) gj,sum(case when left(xmly,1)='1' then kyjf else 0 end) gjjf,";
                        sql = sql + " sum(case when left(xmly,1)='2' then 1 else 0 end) sb,sum(case when left(xmly,1)='2' then kyjf else 0 end) sbjf,";
                        sql = sql + " sum(case when left(xmly,1)='4' then 1 else 0 end) qt,sum(case when left(xmly,1)='4' then kyjf else 0 end) qtjf";
                        sql = sql + " from xk_ssdssqb_mqcdxm where  userid='"+SqlValue(r["userid"])+"'";
                        dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sql).Tables[0];
                        // Like the fblw query, this aggregate returns a single row; categories
                        // with no matches give empty strings, or 0 where rows exist but none
                        // match.
                        r["cdxmgj1"]=dt.Rows[0]["gj"].ToString ();
                        r["cdxmgj2"]=dt.Rows[0]["gjjf"].ToString ();
                        r["cdxmsb1"]=dt.Rows[0]["sb"].ToString ();
                        r["cdxmsb2"]=dt.Rows[0]["sbjf"].ToString ();
                        r["cdxmqt1"]=dt.Rows[0]["qt"].ToString ();
                        r["cdxmqt2"]=dt.Rows[0]["qtjf"].ToString ();
                        // Counts zczdgcqk records by the first character of rwly, using the same
                        // 1, 2 and 4 categories.
                        sql = "select sum(case when left(rwly,1)='1' then 1 else 0 end ) gj, ";
                        sql = sql + "  sum(case when left(rwly,1)='2' then 1 else 0 end ) sb, ";
                        sql = sql + "  sum(case when left(rwly,1)='4' then 1 else 0 end ) qt  ";
                        sql = sql + "  from xk_ssdssqb_zczdgcqk ";
                        sql = sql + "  where  userid='" + SqlValue(r["userid"]) + "'";
                        dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sql).Tables[0];
                        r["wcxmgj"] = dt.Rows[0]["gj"].ToString();
                        r["wcxmsb"] = dt.Rows[0]["sb"].ToString();
                        r["wcxmqt"] = dt.Rows[0]["qt"].ToString();

                        // Reads fwhbjrs again by userid into fwhbjzs. If no row matches, Rows[0]
                        // throws and the catch leaves both fields empty.
                        dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select fwhbjty,fwhbjrs from xk_ssdssqb_jbxx where userid='"+SqlValue(r["userid"])+"'").Tables[0];
                        r["fwhbjty"] = dt.Rows[0]["fwhbjty"].ToString();
                        r["fwhbjzs"] = dt.Rows[0]["fwhbjrs"].ToString();
                    }
                    catch
                    { }
                    finally { r.EndEdit(); }
                }
                
                // The script first logs the cWeb object in, then opens the template under UrlBase;
                // every later call writes into that opened file.
                scriptBuilder.Append("  cWeb.Login( '示例报表用户','','LICENSE_SERIAL','LICENSE_KEY');");
                scriptBuilder.Append("cWeb.OpenFile('" + UrlBase + "/celltemplate/ssdssqbhzbjp.cll','');");
                // If both year values are equal, the title shows a single year, such as 2020.
                // Otherwise it shows a range joined by "--", such as 2019--2020. Both are prefixed
                // by ApplicationTitle and followed by a fixed suffix.
                if(ts.IsNull(Session["ssdssqbhz_nd"], "").ToString ()==ts.IsNull(Session["ssdssqbhz_nd1"], "").ToString ())
                    scriptBuilder.Append(" cWeb.SetCellString(1,1,0,'" + JsValue(ApplicationTitle.ToString() + Session["ssdssqbhz_nd"].ToString()) + "年硕士生指导教师申请材料审核汇总表'); ");
                else
                    scriptBuilder.Append(" cWeb.SetCellString(1,1,0,'" + JsValue(ApplicationTitle.ToString() + Session["ssdssqbhz_nd"].ToString() + "--" + Session["ssdssqbhz_nd1"].ToString()) + "年硕士生指导教师申请材料审核汇总表'); ");
                // j is the zero-based row offset and i is the one-based sequence number printed in
                // the first column.
                int j = 0; int i=1;
                foreach (DataRow r in dataSet.Tables[0].Rows)
                {
                    // Data starts at sheet row 6, so the first applicant lands on row 6 and the
                    // second on row 7. The first argument of SetCellString is the column, from 1
                    // to 34, and the second is that row.
                    int r1 = j + 6;
                    scriptBuilder.Append(" cWeb.SetCellString(1," + r1.ToString() + ",0,'" + i.ToString () + "'); ");
                    scriptBuilder.Append(" cWeb.SetCellString(2," + r1.ToString() + ",0,'" + JsValue(r["xm"]) + "'); ");
                    scriptBuilder.Append(" cWeb.SetCellString(3," + r1.ToString() + ",0,'" + JsValue(r["sqxkzymc"]) + "'); ");
                    DateTime csrq;
                    // A parsable birth date is shortened to year and month, so 1975-03-12 prints
                    // as 1975-03; anything else is printed as stored, after escaping.
                    scriptBuilder.Append(" cWeb.SetCellString(4," + r1.ToString() + ",0,'" + (DateTime.TryParse(r["csrq"].ToString(), out csrq) ? csrq.ToString("yyyy-MM") : JsValue(r["csrq"])) + "'); ");
                    scriptBuilder.Append(" cWeb.SetCellString(5," + r1.ToString() + ",0,'" + JsValue(r["zyjszw"]) + "'); ");                 
                    scriptBuilder.Append(" cWeb.SetCellString(6," + r1.ToString() + ",0,'" + JsValue(r["zgxw"]) + "'); ");

                    // Columns 7 to 34 print the enriched fields in a fixed order that the template
                    // layout relies on; reordering these calls moves data into the wrong template
                    // columns.
                    scriptBuilder.Append(" cWeb.SetCellString(7," + r1.ToString() + ",0,'" + JsValue(r["cbzz1"]) + "'); ");
                    scriptBuilder.Append(" cWeb.SetCellString(8," + r1.ToString() + ",0,'" + JsValue(r["cbzz2"]) + "'); ");
                    scriptBuilder.Append(" cWeb.SetCellString(9," + r1.ToString() + ",0,'" + JsValue(r["cbjc1"]) + "'); ");
                    scriptBuilder.Append(" cWeb.SetCellString(10," + r1.ToString() + ",0,'" + JsValue(r["cbjc2"]) + "'); ");
                    scriptBuilder.Append(" cWeb.SetCellString(11," + r1.ToString() + ",0,'" + JsValue(r["fblw1"]) + "'); ");
                    scriptBuilder.Append(" cWeb.SetCellString(12," + r1.ToString() + ",0,'" + JsValue(r["fblw2"]) + "'); ");
                    scriptBuilder.Append(" cWeb.SetCellString(13," + r1.ToString() + ",0,'" + JsValue(r["fblw3"]) + "'); ");
                    scriptBuilder.Append(" cWeb.SetCellString(14," + r1.ToString() + ",0,'" + JsValue(r["fblw4"]) + "'); ");
                    scriptBuilder.Append(" cWeb.SetCellString(15," + r1.ToString() + ",0,'" + JsValue(r["hjgj1"]) + "'); ");
                    scriptBuilder.Append(" cWeb.SetCellString(16," + r1.ToString() + ",0,'" + JsValue(r["hjgj2"]) + "'); ");
                    scriptBuilder.Append(" cWeb.SetCellString(17," + r1.ToString() + ",0,'" + JsValue(r["hjgj3"]) + "'); ");

                    scriptBuilder.Append(" cWeb.SetCellString(18," + r1.ToString() + ",0,'" + JsValue(r["hjsb1"]) + "'); ");
                    scriptBuilder.Append(" cWeb.SetCellString(19," + r1.ToString() + ",0,'" + JsValue(r["hjsb2"]) + "'); ");
                    scriptBuilder.Append(" cWeb.SetCellString(20," + r1.ToString() + ",0,'" + JsValue(r["hjsb3"]) + "'); ");

                    scriptBuilder.Append(" cWeb.SetCellString(21," + r1.ToString() + ",0,'" + JsValue(r["hjqt1"]) + "'); ");
                    scriptBuilder.Append(" cWeb.SetCellString(22," + r1.ToString() + ",0,'" + JsValue(r["hjqt2"]) + "'); ");
                    scriptBuilder.Append(" cWeb.SetCellString(23," + r1.ToString() + ",0,'" + JsValue(r["hjqt3"]) + "'); ");

                    scriptBuilder.Append(" cWeb.SetCellString(24," + r1.ToString() + ",0,'" + JsValue(r["cdxmgj1"]) + "'); ");
                    scriptBuilder.Append(" cWeb.SetCellString(25," + r1.ToString() + ",0,'" + JsValue(r["cdxmgj2"]) + "'); ");
                    scriptBuilder.Append(" cWeb.SetCellString(26," + r1.ToString() + ",0,'" + JsValue(r["cdxmsb1"]) + "'); ");
                    scriptBuilder.Append(" cWeb.SetCellString(27," + r1.ToString() + ",0,'" + JsValue(r["cdxmsb2"]) + "'); ");
                    scriptBuilder.Append(" cWeb.SetCellString(28," + r1.ToString() + ",0,'" + JsValue(r["cdxmqt1"]) + "'); ");
                    scriptBuilder.Append(" cWeb.SetCellString(29," + r1.ToString() + ",0,'" + JsValue(r["cdxmqt2"]) + "'); ");

                    scriptBuilder.Append(" cWeb.SetCellString(30," + r1.ToString() + ",0,'" + JsValue(r["wcxmgj"]) + "'); ");
                    scriptBuilder.Append(" cWeb.SetCellString(31," + r1.ToString() + ",0,'" + JsValue(r["wcxmsb"]) + "'); ");
                    scriptBuilder.Append(" cWeb.SetCellString(32," + r1.ToString() + ",0,'" + JsValue(r["wcxmqt"]) + "'); ");

                    scriptBuilder.Append(" cWeb.SetCellString(33," + r1.ToString() + ",0,'" + JsValue(r["fwhbjty"]) + "'); ");
                    scriptBuilder.Append(" cWeb.SetCellString(34," + r1.ToString() + ",0,'" + JsValue(r["fwhbjzs"]) + "'); ");
                    // Both counters advance together, so i always equals j + 1.
                    j=j+1;
                    i=i+1;
                }

                // Preview is requested only after every cell call has been appended, so it shows
                // the completed sheet.
                scriptBuilder.Append("cWeb.PrintPreview(0,0);");

            }
            // Runs whether or not a summary was built, so a reload without setting the keys again
            // produces no script.
            Session.Remove("ssdssqbhzsql");
            Session.Remove("ssdssqbhz_nd");
            Session.Remove("ssdssqbhz_nd1");

        }
        #region Web 窗体设计器生成的代码
        /// <summary>
        /// Wires Page_Load before base.OnInit, so the handler is attached before the Load event is
        /// raised.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }

        #endregion
    }
}
