/*
 * Builds, for the signed-in user, a block of client-side script that drives a report control named
 * cWeb to fill and preview one or more enrollment application forms. On load, PrintMain reads a
 * comma-separated list of form codes from session. For each code it appends a login call and an
 * OpenFile call for that form's template, then hands off to one print method. Each print method
 * runs parameterized queries keyed by the session user id, passes every field through JsText into
 * a SetCellString call, and ends with PrintPreview. All script accumulates in the shared
 * outputBuilder in call order, so forms appear in the order their codes were listed.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using ICSharpCode.SharpZipLib.Zip;
using GmisData;
using Infragistics.WebUI.UltraWebGrid;
using System.Text;

namespace Gmis.Enrollment
{
    /// <summary>
    /// UrlBase, used in every template path below, is not declared in this class and so comes from
    /// PageBase or one of its bases.
    /// </summary>
    public class sdsqb_print_talraro : Nsoft.Common.PageBase
    {
        /// <summary>
        /// Collects the whole script for one request; ASP.NET creates a new page instance per
        /// request, so each request starts with an empty builder. Nothing in this class writes it
        /// to the response; being protected, it can be read by a derived class such as the page's
        /// markup.
        /// </summary>
        protected StringBuilder outputBuilder = new StringBuilder();
        /// <summary>
        /// Page_Load 事件处理程序。
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            // Page_Load is the only entry point; PrintMain runs on every load, postbacks included,
            // and appends to the same builder.
            PrintMain();

        }
        private void PrintMain()
        {
            // Throws NullReferenceException if the session has no "prnt" entry; there is no
            // fallback list of forms.
            string prnt = this.Session["prnt"].ToString();
            string[] ss;
            // Split does no trimming, so "sd1, sd2" yields " sd2", which matches no case. An empty
            // string yields one empty code.
            ss = prnt.Split(',');
            for (int i = 0; i < ss.Length; i++)
            {
                // Appended for every code before the switch, so an unrecognized code still
                // produces a login call but no template, cells or preview. Each form gets its own
                // login ahead of its OpenFile.
                outputBuilder.Append("  cWeb.Login( '东软通用报表系统','','<CELL_LICENSE_ID>','<CELL_LICENSE_KEY>');");
                // Each case opens the template first and then calls the matching method; the order
                // matters because the cell values and PrintPreview act on the template opened last
                // in the script. Codes are case-sensitive, and a repeated code prints the same
                // form again.
                switch (ss[i])
                {
                    case "sd1":
                        outputBuilder.Append("cWeb.OpenFile('" + UrlBase + "/celltemplate/talraro/ssdssqbd1.cll','');");
                        printssdssqbd1();
                        break;
                    case "sd2":
                        outputBuilder.Append("cWeb.OpenFile('" + UrlBase + "/celltemplate/talraro/ssdssqbd2.cll','');");
                        printssdssqbd2();
                        break;
                    case "sd3":
                        outputBuilder.Append("cWeb.OpenFile('" + UrlBase + "/celltemplate/talraro/ssdssqbd3.cll','');");
                        printssdssqbd3();
                        break;
                    case "sd4":
                        outputBuilder.Append("cWeb.OpenFile('" + UrlBase + "/celltemplate/talraro/ssdssqbd4.cll','');");
                        printssdssqbd4();
                        break;
                    case "sd5":
                        outputBuilder.Append("cWeb.OpenFile('" + UrlBase + "/celltemplate/talraro/ssdssqbd5.cll','');");
                        printssdssqbd5();
                        break;
                    case "bd1":
                        outputBuilder.Append("cWeb.OpenFile('" + UrlBase + "/celltemplate/talraro/bsdssqbd1.cll','');");
                        printbsdssqbd1();
                        break;
                    case "bd2":
                        outputBuilder.Append("cWeb.OpenFile('" + UrlBase + "/celltemplate/talraro/bsdssqbd2.cll','');");
                        printbsdssqbd2();
                        break;
                    case "bd3":
                        outputBuilder.Append("cWeb.OpenFile('" + UrlBase + "/celltemplate/talraro/bsdssqbd3.cll','');");
                        printbsdssqbd3();
                        break;
                    case "bd4":
                        outputBuilder.Append("cWeb.OpenFile('" + UrlBase + "/celltemplate/talraro/bsdssqbd4.cll','');");
                        printbsdssqbd4();
                        break;
                    case "bd5":
                        outputBuilder.Append("cWeb.OpenFile('" + UrlBase + "/celltemplate/talraro/bsdssqbd5.cll','');");
                        printbsdssqbd5();
                        break;
                    case "bd6":
                        outputBuilder.Append("cWeb.OpenFile('" + UrlBase + "/celltemplate/talraro/bsdssqbd6.cll','');");
                        printbsdssqbd6();
                        break;
                    case "bd7":
                        outputBuilder.Append("cWeb.OpenFile('" + UrlBase + "/celltemplate/talraro/bsdssqbd7.cll','');");
                        printbsdssqbd7();
                        break;
                }
            }
        }

        /// <summary>
        /// Each call returns a new parameter, so no two queries share one; an ADO.NET parameter can
        /// belong to only one parameter collection at a time. The value is the session user id as a
        /// string, so its type is inferred as NVarChar. A missing session entry throws
        /// NullReferenceException.
        /// </summary>
        private SqlParameter UserIdParameter()
        {
            return new SqlParameter("@userid", this.Session["Gmis_LoginUserId"].ToString());
        }

        private static string JsText(string value)
        {
            // Callers pass column values through ToString, and DBNull.ToString gives an empty
            // string, so NULL columns reach this method as empty text and show as blank cells.
            if (value == null)
                return string.Empty;
            StringBuilder sb = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                if (c < 0x20 || c == '\'' || c == '"' || c == '\\' || c == '<' || c == '>' || c == '&' || c == '\u2028' || c == '\u2029')
                    sb.AppendFormat("\\u{0:x4}", (int)c);
                else
                    sb.Append(c);
            }
            return sb.ToString();
        }

        #region //硕士打印
        /// <summary>
        /// Fills no cells: the sd1 template is shown in preview exactly as stored.
        /// </summary>
        private void printssdssqbd1()
        {
            outputBuilder.Append("cWeb.PrintPreview(0,0);");
        }
        /// <summary>
        /// Fills the second master's page: one row of personal details, then the projects the user
        /// leads and the major engineering work they take part in, each in its own block of rows.
        /// </summary>
        private void printssdssqbd2()
        {
            //基本信息
            string sql = "";
            // xbm '1' maps to the first label; any other value, NULL included, gives the second.
            // Style 120 cut to varchar(10) leaves yyyy-mm-dd, e.g. 1985-03-07.
            sql += "select xm,case when xbm='1' then '男' else  '女'end xb,convert(varchar(10),csrq,120) csrq,dwdh,zhxl,zyyjfx,";
            // Each lookup column re-reads the same user's row through a scalar subquery and maps
            // its code through a code table. A missing match yields NULL and a blank cell; more
            // than one row for the user makes SQL Server reject the subquery with an error.
            sql += " xsmc=(select xsmc from py_xs where xsbh=(select dw from xk_ssdssqb_jbxx where userid=@userid)),";
            sql += "jsmz=(select mz from dm_mz where mzm=(select mzm from xk_ssdssqb_jbxx where userid=@userid)),";
            sql += "zyjszc=(select zyjszw from dm_zyjszw where zyjszwm=(select zyjszw from xk_ssdssqb_jbxx where userid=@userid)),";
            sql += "dzsj,zzmm=(select zzmm from dm_zzmm where zzmmm=(select zzmmm from xk_ssdssqb_jbxx where userid=@userid)),";
            sql += "jsxzzw=(select gbzw from dm_gbzwmc where gbzwm=(select xzzw from xk_ssdssqb_jbxx where userid=@userid))";
            sql += " from xk_ssdssqb_jbxx where userid=@userid";
            // Runs through SqlData with the connection setting from DbConfig; Tables[0] is the
            // single result set the query returns.
            DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sql, UserIdParameter()).Tables[0];
            // Only the first row is used; with no row for the user this block writes nothing and
            // the later sections still run.
            if (dt.Rows.Count > 0)
            {
                outputBuilder.Append("cWeb.SetCellString(3,7,0,'" + JsText(dt.Rows[0]["xm"].ToString()) + "'); ");
                outputBuilder.Append("cWeb.SetCellString(5,7,0,'" + JsText(dt.Rows[0]["xb"].ToString()) + "'); ");
                outputBuilder.Append("cWeb.SetCellString(8,7,0,'" + JsText(dt.Rows[0]["csrq"].ToString()) + "'); ");
                outputBuilder.Append("cWeb.SetCellString(3,8,0,'" + JsText(dt.Rows[0]["zyjszc"].ToString()) + "'); ");
                outputBuilder.Append("cWeb.SetCellString(5,8,0,'" + JsText(dt.Rows[0]["dzsj"].ToString()) + "'); ");
                outputBuilder.Append("cWeb.SetCellString(8,8,0,'" + JsText(dt.Rows[0]["jsxzzw"].ToString()) + "'); ");
                outputBuilder.Append("cWeb.SetCellString(11,5,0,'" + JsText(dt.Rows[0]["zzmm"].ToString()) + "'); ");

                outputBuilder.Append("cWeb.SetCellString(3,9,0,'" + JsText(dt.Rows[0]["xsmc"].ToString()) + "'); ");
                outputBuilder.Append("cWeb.SetCellString(8,9,0,'" + JsText(dt.Rows[0]["dwdh"].ToString()) + "'); ");
                outputBuilder.Append("cWeb.SetCellString(3,10,0,'" + JsText(dt.Rows[0]["zhxl"].ToString()) + "'); ");
                outputBuilder.Append("cWeb.SetCellString(3,12,0,'" + JsText(dt.Rows[0]["zyyjfx"].ToString()) + "'); ");


            }
            //主持的重要项目
            sql = "select xmmc,xmly=(select lwxtly from dm_lwxtly where lwxtlym=xmly ),";
            sql += "qzsj,kyjf,brcdrw from xk_ssdssqb_mqcdxm where userid=@userid";
            dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sql, UserIdParameter()).Tables[0];
            int i = 0;
            int iRow = 0;
            if (dt.Rows.Count > 0)
            {
                for (i = 0; i < dt.Rows.Count; i++)
                {
                    // Record i lands on row 17 + i, so the third record (i = 2) goes to row 19.
                    // The loop puts no upper bound on the number of records.
                    iRow = i + 17;

                    outputBuilder.Append("cWeb.SetCellString(2," + iRow + ",0,'" + JsText(dt.Rows[i]["xmmc"].ToString()) + "'); ");
                    outputBuilder.Append("cWeb.SetCellString(5," + iRow + ",0,'" + JsText(dt.Rows[i]["xmly"].ToString()) + "'); ");
                    outputBuilder.Append("cWeb.SetCellString(7," + iRow + ",0,'" + JsText(dt.Rows[i]["qzsj"].ToString()) + "'); ");
                    outputBuilder.Append("cWeb.SetCellString(8," + iRow + ",0,'" + JsText(dt.Rows[i]["kyjf"].ToString()) + "'); ");
                }
            }
            //正参加的重大工程
            sql = "select xmmc,pm,xmly=(select lwxtly from dm_lwxtly where lwxtlym=rwly)   ";
            sql += "  from xk_ssdssqb_zczdgcqk where userid=@userid";
            dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sql, UserIdParameter()).Tables[0];
            i = 0;
            iRow = 0;
            if (dt.Rows.Count > 0)
            {
                for (i = 0; i < dt.Rows.Count; i++)
                {
                    // Engineering entries start at fixed row 28 however many project rows were
                    // written above; columns 2, 5 and 9 take xmmc, xmly and pm.
                    iRow = i + 28;
                    outputBuilder.Append("cWeb.SetCellString(2," + iRow + ",0,'" + JsText(dt.Rows[i]["xmmc"].ToString()) + "'); ");
                    outputBuilder.Append("cWeb.SetCellString(5," + iRow + ",0,'" + JsText(dt.Rows[i]["xmly"].ToString()) + "'); ");
                    outputBuilder.Append("cWeb.SetCellString(9," + iRow + ",0,'" + JsText(dt.Rows[i]["pm"].ToString()) + "'); ");
                }
            }

            outputBuilder.Append("cWeb.PrintPreview(0,0);");
        }
        /// <summary>
        /// Fills the third master's page: awards, then papers and published books, where books
        /// continue directly below the papers.
        /// </summary>
        private void printssdssqbd3()
        {

            //参加成果鉴定或获奖情况
            string sql = "";
            // hdjx joins the award level from the lookup with a label chosen by field1 ('1' to
            // '4'). Any other field1 makes the CASE NULL, and under SQL Server's default NULL
            // concatenation the whole hdjx, level included, then comes back NULL and the cell is
            // blank.
            sql += "select convert(varchar(10),rq,120) rq,hdjx=(select lwhjdc from dm_lwhjdc where lwhjdcm=dj)+',奖项:'+case field1 when '1' then '科技进步奖' when '2' then '自然科学奖' when '3' then '发明奖' when '4' then '其他' end,";
            sql += "cgmc,pm from xk_ssdssqb_cghjqk where  userid=@userid";
            DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sql, UserIdParameter()).Tables[0];
            int i = 0;
            int iRow = 0;
            if (dt.Rows.Count > 0)
            {
                for (i = 0; i < dt.Rows.Count; i++)
                {
                    // Awards go from row 6 downward, record i at row 6 + i.
                    iRow = i + 6;
                    outputBuilder.Append("cWeb.SetCellString(2," + iRow + ",0,'" + JsText(dt.Rows[i]["cgmc"].ToString()) + "'); ");
                    outputBuilder.Append("cWeb.SetCellString(4," + iRow + ",0,'" + JsText(dt.Rows[i]["hdjx"].ToString()) + "'); ");
                    outputBuilder.Append("cWeb.SetCellString(6," + iRow + ",0,'" + JsText(dt.Rows[i]["rq"].ToString()) + "'); ");
                    outputBuilder.Append("cWeb.SetCellString(7," + iRow + ",0,'" + JsText(dt.Rows[i]["pm"].ToString()) + "'); ");
                }
            }
            //论文发表
            sql = "select lwtm,jq,";
            // kwgnw chains the journal-type lookup, two fixed labels and kwmc; a NULL lookup
            // result or NULL kwmc blanks the whole value.
            sql += "kwgnw=(select dmmc from dm_dsfblwqklx where dm=gnw)+','+";
            sql += " '收录,'+'发表刊物名称：'+kwmc,";
            // Only the first set flag wins, tested in the order ei, sci, istp, so a record with
            // both ei and sci shows just ei. No flag set gives an empty string.
            sql += "case when ei='1' then 'ei' when sci='1' then 'sci'  when istp='1' then 'istp' else '' end slqk  ,";
            sql += "pm from  xk_ssdssqb_fblwqk  where userid=@userid";
            dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sql, UserIdParameter()).Tables[0];
            i = 0;
            iRow = 0;
            int jj = 0;
            if (dt.Rows.Count > 0)
            {
                // jj keeps the paper count so the book block can start right after the last paper;
                // it stays 0 when there are no papers.
                jj = dt.Rows.Count;
                for (i = 0; i < dt.Rows.Count; i++)
                {
                    iRow = i + 13;

                    outputBuilder.Append("cWeb.SetCellString(2," + iRow + ",0,'" + JsText(dt.Rows[i]["lwtm"].ToString()) + "'); ");
                    outputBuilder.Append("cWeb.SetCellString(3," + iRow + ",0,'" + JsText(dt.Rows[i]["jq"].ToString()) + "'); ");
                    outputBuilder.Append("cWeb.SetCellString(5," + iRow + ",0,'" + JsText(dt.Rows[i]["kwgnw"].ToString()) + "'); ");
                    outputBuilder.Append("cWeb.SetCellString(6," + iRow + ",0,'" + JsText(dt.Rows[i]["slqk"].ToString()) + "'); ");
                    outputBuilder.Append("cWeb.SetCellString(7," + iRow + ",0,'" + JsText(dt.Rows[i]["pm"].ToString()) + "'); ");
                }
            }
            //出版著作教材情况
            sql = "select mc,convert(varchar(10),rq,120) qk,pm,case when lb='1' then '专著' else '教材'end+',出版社:'+cbdw lb  from xk_ssdssqb_cbzzjcqk where userid=@userid";
            // lb is the book kind ('1' gives the first label, anything else the second) joined
            // with the publisher; a NULL cbdw blanks it. qk carries the date as yyyy-mm-dd.
            dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sql, UserIdParameter()).Tables[0];
            i = 0;
            iRow = 0;
            if (dt.Rows.Count > 0)
            {
                for (i = 0; i < dt.Rows.Count; i++)
                {
                    // With 3 papers on rows 13 to 15, jj is 3 and the first book (i = 0) goes to
                    // row 16. With no papers the books start at row 13.
                    iRow = i + 13 + jj;
                    outputBuilder.Append("cWeb.SetCellString(2," + iRow + ",0,'" + JsText(dt.Rows[i]["mc"].ToString()) + "'); ");
                    outputBuilder.Append("cWeb.SetCellString(3," + iRow + ",0,'" + JsText(dt.Rows[i]["qk"].ToString()) + "'); ");
                    outputBuilder.Append("cWeb.SetCellString(5," + iRow + ",0,'" + JsText(dt.Rows[i]["lb"].ToString()) + "'); ");
                    outputBuilder.Append("cWeb.SetCellString(7," + iRow + ",0,'" + JsText(dt.Rows[i]["pm"].ToString()) + "'); ");
                }
            }

            outputBuilder.Append("cWeb.PrintPreview(0,0);");
        }
        /// <summary>
        /// Fills the fourth master's page with the courses taught, one row per course; sj is cut to
        /// yyyy-mm-dd in SQL.
        /// </summary>
        private void printssdssqbd4()
        {
            int i = 0;
            int iRow = 0;
            //主讲课程
            string sql = "";
            sql += "select convert(varchar(10),sj,120) sj,kcmc,xs from xk_ssdssqb_zjkc where userid=@userid";
            DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sql, UserIdParameter()).Tables[0];

            if (dt.Rows.Count > 0)
            {
                for (i = 0; i < dt.Rows.Count; i++)
                {
                    // Courses start at row 6, record i at row 6 + i; columns 2, 5 and 7 take kcmc,
                    // xs and sj.
                    iRow = i + 6;
                    outputBuilder.Append("cWeb.SetCellString(2," + iRow + ",0,'" + JsText(dt.Rows[i]["kcmc"].ToString()) + "'); ");
                    outputBuilder.Append("cWeb.SetCellString(5," + iRow + ",0,'" + JsText(dt.Rows[i]["xs"].ToString()) + "'); ");
                    outputBuilder.Append("cWeb.SetCellString(7," + iRow + ",0,'" + JsText(dt.Rows[i]["sj"].ToString()) + "'); ");
                }
            }
            outputBuilder.Append("cWeb.PrintPreview(0,0);");
        }
        /// <summary>
        /// Like sd1, the sd5 template is previewed without any data written into it.
        /// </summary>
        private void printssdssqbd5()
        {
            outputBuilder.Append("cWeb.PrintPreview(0,0);");
        }
        #endregion
        #region //博士打印
        /// <summary>
        /// The first doctoral page carries no data from the database; only the preview is issued.
        /// </summary>
        private void printbsdssqbd1()
        {
            outputBuilder.Append("cWeb.PrintPreview(0,0);");
        }
        /// <summary>
        /// Fills the doctoral personal page. It reads the xk_bsdssqb tables with the same lookup
        /// pattern as the master's version, but the query has no department name and the research
        /// direction goes into its own cell.
        /// </summary>
        private void printbsdssqbd2()
        {
            //基本信息
            string sql = "";
            // The same single-row rule applies: each scalar subquery assumes one xk_bsdssqb_jbxx
            // row per user.
            sql += "select xm,case when xbm='1' then '男' else  '女'end xb,convert(varchar(10),csrq,120) csrq,dwdh,zhxl,zyyjfx,";
            sql += "jsmz=(select mz from dm_mz where mzm=(select mzm from xk_bsdssqb_jbxx where userid=@userid)),";
            sql += "zyjszc=(select zyjszw from dm_zyjszw where zyjszwm=(select zyjszw from xk_bsdssqb_jbxx where userid=@userid)),";
            // The date is formatted as mm-dd-yyyy with style 110 and then cut up with right, left
            // and substring. An empty dzsj gives NULL and a blank cell.
            sql += "dzsj=convert(varchar(8),(right(convert(varchar(10),dzsj,110),4)+left(convert(varchar(10),dzsj,110),2)+substring(convert(varchar(10),dzsj,110),4,2)),120) ,zzmm=(select zzmm from dm_zzmm where zzmmm=(select zzmmm from xk_bsdssqb_jbxx where userid=@userid)),";
            sql += "jsxzzw=(select gbzw from dm_gbzwmc where gbzwm=(select xzzw from xk_bsdssqb_jbxx where userid=@userid))";
            sql += " from xk_bsdssqb_jbxx where userid=@userid";
            DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sql, UserIdParameter()).Tables[0];
            if (dt.Rows.Count > 0)
            {
                outputBuilder.Append("cWeb.SetCellString(3,7,0,'" + JsText(dt.Rows[0]["xm"].ToString()) + "'); ");
                outputBuilder.Append("cWeb.SetCellString(5,7,0,'" + JsText(dt.Rows[0]["xb"].ToString()) + "'); ");
                outputBuilder.Append("cWeb.SetCellString(8,7,0,'" + JsText(dt.Rows[0]["csrq"].ToString()) + "'); ");
                outputBuilder.Append("cWeb.SetCellString(3,8,0,'" + JsText(dt.Rows[0]["zyjszc"].ToString()) + "'); ");
                // dzsj arrives already reshaped into eight digits; a date of 2003-07-15 becomes
                // 07-15-2003 under style 110 and is reassembled as 20030715.
                outputBuilder.Append("cWeb.SetCellString(5,8,0,'" + JsText(dt.Rows[0]["dzsj"].ToString()) + "'); ");
                outputBuilder.Append("cWeb.SetCellString(8,8,0,'" + JsText(dt.Rows[0]["jsxzzw"].ToString()) + "'); ");
                outputBuilder.Append("cWeb.SetCellString(8,9,0,'" + JsText(dt.Rows[0]["dwdh"].ToString()) + "'); ");
                outputBuilder.Append("cWeb.SetCellString(3,10,0,'" + JsText(dt.Rows[0]["zhxl"].ToString()) + "'); ");
                outputBuilder.Append("cWeb.SetCellString(3,14,0,'" + JsText(dt.Rows[0]["zyyjfx"].ToString()) + "'); ");


            }
            //研究方向
            sql = " select yjfx from xk_bsdssqb_zyyjfx where userid=@userid";
            dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sql, UserIdParameter()).Tables[0];
            // Only the first research-direction row is printed, into a single cell; any further
            // rows are ignored.
            if (dt.Rows.Count > 0)
                outputBuilder.Append("cWeb.SetCellString(2,17,0,'" + JsText(dt.Rows[0]["yjfx"].ToString()) + "'); ");
            outputBuilder.Append("cWeb.PrintPreview(0,0);");
        }
        /// <summary>
        /// Fills the doctoral page with engineering work, led projects and research awards. The
        /// first two share one block, with projects starting right below the engineering rows,
        /// while awards use their own fixed start.
        /// </summary>
        private void printbsdssqbd3()
        {
            //正参加的重大工程
            string sql = "";
            int i = 0;
            int iRow = 0;
            int j = 0;

            sql += "select xmmc,xmly=(select lwxtly from dm_lwxtly where lwxtlym=rwly ),";
            sql += "field1 from xk_bsdssqb_zczdgcqk where userid=@userid";
            DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sql, UserIdParameter()).Tables[0];
            if (dt.Rows.Count > 0)
            {
                // j records how many engineering rows were used; it stays 0 when there are none,
                // so the projects then start at row 8.
                j = dt.Rows.Count;
                for (i = 0; i < dt.Rows.Count; i++)
                {
                    iRow = i + 8;

                    outputBuilder.Append("cWeb.SetCellString(2," + iRow + ",0,'" + JsText(dt.Rows[i]["xmmc"].ToString()) + "'); ");
                    outputBuilder.Append("cWeb.SetCellString(5," + iRow + ",0,'" + JsText(dt.Rows[i]["xmly"].ToString()) + "'); ");


                }
            }
            //主持的重要项目
            sql = "select xmmc,rwly=(select lwxtly from dm_lwxtly where lwxtlym=xmly ),qzsj,";
            sql += "kyjf,brcdrw from xk_bsdssqb_mqcdxm where userid=@userid";
            dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sql, UserIdParameter()).Tables[0];
            i = 0;
            iRow = 0;
            if (dt.Rows.Count > 0)
            {
                for (i = 0; i < dt.Rows.Count; i++)
                {
                    // With 2 engineering rows on 8 and 9, j is 2 and the first project goes to row
                    // 10. Here rwly is the looked-up name of the project's xmly code, not a column
                    // of the table.
                    iRow = i + 8 + j;
                    outputBuilder.Append("cWeb.SetCellString(2," + iRow + ",0,'" + JsText(dt.Rows[i]["xmmc"].ToString()) + "'); ");
                    outputBuilder.Append("cWeb.SetCellString(5," + iRow + ",0,'" + JsText(dt.Rows[i]["rwly"].ToString()) + "'); ");
                    outputBuilder.Append("cWeb.SetCellString(7," + iRow + ",0,'" + JsText(dt.Rows[i]["qzsj"].ToString()) + "'); ");
                    outputBuilder.Append("cWeb.SetCellString(8," + iRow + ",0,'" + JsText(dt.Rows[i]["kyjf"].ToString()) + "'); ");
                    outputBuilder.Append("cWeb.SetCellString(9," + iRow + ",0,'" + JsText(dt.Rows[i]["brcdrw"].ToString()) + "'); ");

                }
            }
            //参加的科研获奖
            sql = "select cgmc,pm,lb=(select lwhjdc from dm_lwhjdc where lwhjdcm=dj)+' 获奖日期:'+convert(varchar(10),field1,120)   ";
            sql += " from xk_bsdssqb_cghjqk where userid=@userid";
            dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sql, UserIdParameter()).Tables[0];
            i = 0;
            iRow = 0;
            if (dt.Rows.Count > 0)
            {
                for (i = 0; i < dt.Rows.Count; i++)
                {
                    // Awards start at fixed row 26 whatever the block above used. lb joins the
                    // level lookup with the award date from field1 as yyyy-mm-dd; a NULL in either
                    // blanks the cell.
                    iRow = i + 26;
                    outputBuilder.Append("cWeb.SetCellString(2," + iRow + ",0,'" + JsText(dt.Rows[i]["cgmc"].ToString()) + "'); ");
                    outputBuilder.Append("cWeb.SetCellString(5," + iRow + ",0,'" + JsText(dt.Rows[i]["lb"].ToString()) + "'); ");
                    outputBuilder.Append("cWeb.SetCellString(9," + iRow + ",0,'" + JsText(dt.Rows[i]["pm"].ToString()) + "'); ");
                }
            }
            outputBuilder.Append("cWeb.PrintPreview(0,0);");
        }
        /// <summary>
        /// Fills the doctoral paper and book page with the same queries and column layout as the
        /// master's third page, read from the xk_bsdssqb tables and starting at row 6.
        /// </summary>
        private void printbsdssqbd4()
        {
            //论文发表
            string sql = "";
            sql = "select lwtm,jq,";
            sql += "kwgnw=(select dmmc from dm_dsfblwqklx where dm=gnw)+','+";
            sql += " '收录,'+'发表刊物名称：'+kwmc,";
            sql += "case when ei='1' then 'ei' when sci='1' then 'sci'  when istp='1' then 'istp' else '' end slqk  ,";
            sql += "pm from  xk_bsdssqb_fblwqk  where userid=@userid";
            DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sql, UserIdParameter()).Tables[0];
            int i = 0;
            int iRow = 0;
            int jj = 0;
            if (dt.Rows.Count > 0)
            {
                // jj is the paper count, 0 when there are none, and sets where the book block
                // begins.
                jj = dt.Rows.Count;
                for (i = 0; i < dt.Rows.Count; i++)
                {
                    iRow = i + 6;

                    outputBuilder.Append("cWeb.SetCellString(2," + iRow + ",0,'" + JsText(dt.Rows[i]["lwtm"].ToString()) + "'); ");
                    outputBuilder.Append("cWeb.SetCellString(3," + iRow + ",0,'" + JsText(dt.Rows[i]["jq"].ToString()) + "'); ");
                    outputBuilder.Append("cWeb.SetCellString(5," + iRow + ",0,'" + JsText(dt.Rows[i]["kwgnw"].ToString()) + "'); ");
                    outputBuilder.Append("cWeb.SetCellString(6," + iRow + ",0,'" + JsText(dt.Rows[i]["slqk"].ToString()) + "'); ");
                    outputBuilder.Append("cWeb.SetCellString(7," + iRow + ",0,'" + JsText(dt.Rows[i]["pm"].ToString()) + "'); ");
                }
            }
            //出版著作教材情况
            sql = "select mc,convert(varchar(10),rq,120) qk,pm,case when lb='1' then '专著' else '教材'end+',出版社:'+cbdw lb  from xk_bsdssqb_cbzzjcqk where userid=@userid";
            dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sql, UserIdParameter()).Tables[0];
            i = 0;
            iRow = 0;
            if (dt.Rows.Count > 0)
            {
                for (i = 0; i < dt.Rows.Count; i++)
                {
                    // With 4 papers on rows 6 to 9, jj is 4 and the first book goes to row 10.
                    iRow = i + 6 + jj;
                    outputBuilder.Append("cWeb.SetCellString(2," + iRow + ",0,'" + JsText(dt.Rows[i]["mc"].ToString()) + "'); ");
                    outputBuilder.Append("cWeb.SetCellString(3," + iRow + ",0,'" + JsText(dt.Rows[i]["qk"].ToString()) + "'); ");
                    outputBuilder.Append("cWeb.SetCellString(5," + iRow + ",0,'" + JsText(dt.Rows[i]["lb"].ToString()) + "'); ");
                    outputBuilder.Append("cWeb.SetCellString(7," + iRow + ",0,'" + JsText(dt.Rows[i]["pm"].ToString()) + "'); ");
                }
            }
            outputBuilder.Append("cWeb.PrintPreview(0,0);");
        }
        private void printbsdssqbd5()
        {
            //主讲课程情况
            string sql = "";
            int i = 0;
            int iRow = 0;
            // sj is not converted in SQL, so the cell shows whatever ToString gives for the
            // column's type; for a date that depends on the current culture of the server thread.
            sql += "select sj,kcmc,ks,skdx from xk_bsdssqb_zjkc where userid=@userid";
            DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sql, UserIdParameter()).Tables[0];

            if (dt.Rows.Count > 0)
            {
                for (i = 0; i < dt.Rows.Count; i++)
                {
                    // Courses start at row 5, one row higher than on the master's course page;
                    // record i lands on row 5 + i, across columns 2, 7, 9 and 11.
                    iRow = i + 5;
                    outputBuilder.Append("cWeb.SetCellString(2," + iRow + ",0,'" + JsText(dt.Rows[i]["kcmc"].ToString()) + "'); ");
                    outputBuilder.Append("cWeb.SetCellString(7," + iRow + ",0,'" + JsText(dt.Rows[i]["ks"].ToString()) + "'); ");
                    outputBuilder.Append("cWeb.SetCellString(9," + iRow + ",0,'" + JsText(dt.Rows[i]["sj"].ToString()) + "'); ");
                    outputBuilder.Append("cWeb.SetCellString(11," + iRow + ",0,'" + JsText(dt.Rows[i]["skdx"].ToString()) + "'); ");
                }
            }
            outputBuilder.Append("cWeb.PrintPreview(0,0);");
        }
        /// <summary>
        /// bd6 opens its template and previews it with nothing filled in.
        /// </summary>
        private void printbsdssqbd6()
        {
            outputBuilder.Append("cWeb.PrintPreview(0,0);");
        }
        /// <summary>
        /// bd7 behaves the same way: template opened by PrintMain, no cells set, preview only.
        /// </summary>
        private void printbsdssqbd7()
        {

            outputBuilder.Append("cWeb.PrintPreview(0,0);");
        }
        #endregion





        #region Web 窗体设计器生成的代码
        /// <summary>
        /// This is the only place in the class that attaches Page_Load, so without
        /// InitializeComponent no script would be built.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // Called after the handler is attached, so Load is already wired when the base Init
            // logic runs.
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
