/*
 * Builds a script of calls on the cWeb control that fills and previews a course grade sheet for
 * the course in Session["kcbh"]. Page_Load runs three queries: the teacher name, the department
 * offering the course, and the student rows from BuildSQL. It then adds calls that open a template
 * and make one sheet per 50 rows. Each sheet gets header cells, and its rows are written in two
 * 25-row blocks. Session flags pick both the title and the row filter, and they are removed once
 * both have read them. Values placed in SQL pass through SqlEscape, and values placed in the
 * script pass through JsEscape.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using Infragistics.WebUI.UltraWebGrid;
using Nsoft;
using Nsoft.Common;
using GmisData ;


namespace Gmis.Grades
{
    /// <summary>
    /// Collects the script text in ScriptBuffer, which is protected so that the page markup can
    /// read it.
    /// </summary>
    public class CourseGradeSheetPage : PageBase
    {
        //子表行索引
        int i = 0;
        //当前行号
        int j = 0;
        DataTable dt2 = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, "select * from syspara").Tables[0];
        protected System.Text.StringBuilder ScriptBuffer = new System.Text.StringBuilder();
        /// <summary>
        /// m starts as the count of full 50-row pages and then becomes the count of extra sheets; n
        /// is the sheet index of the current row; y is the count of rows left over after the full
        /// pages.
        /// </summary>
        int m, n;
        int y;
        
        /// <summary>
        /// Doubles each single quote so the value stays inside a single-quoted SQL literal, e.g.
        /// O'Neil becomes O''Neil.
        /// </summary>
        private static string SqlEscape(string value)
        {
            return value.Replace("'", "''");
        }

        private static string JsEscape(string value)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder(value.Length);
            foreach (char c in value)
            {
                switch (c)
                {
                    case '\\': sb.Append("\\\\"); break;
                    case '\'': sb.Append("\\'"); break;
                    case '"': sb.Append("\\\""); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    case '<': sb.Append("\\u003c"); break;
                    case '>': sb.Append("\\u003e"); break;
                    case '&': sb.Append("\\u0026"); break;
                    default:
                        if (c < 0x20 || c == '\u2028' || c == '\u2029')
                            sb.AppendFormat("\\u{0:x4}", (int)c);
                        else
                            sb.Append(c);
                        break;
                }
            }
            return sb.ToString();
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            // Login is the first call in the script, so it runs before the template is opened.
            ScriptBuffer.Append("  cWeb.Login( '示例报表用户','','SERIAL_PLACEHOLDER','LICENSE_KEY_PLACEHOLDER');");
            //获得培养计划表
            System.Data.DataTable ModeTable = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, "select jsxm from py_rkjs where jsbh='" + SqlEscape(Session["Gmis_LoginUserId"].ToString()) + "'").Tables[0];
            // Finds the department through the yxsh column of the teacher's row for this course in
            // py_kc; only the first result is used.
            System.Data.DataTable ModeTable1 = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, "select xsmc from py_xs where xsbh in (select yxsh from py_kc where kcbh='" + SqlEscape(Session["kcbh"].ToString()) + "' and jsbh='" + SqlEscape(Session["Gmis_LoginUserId"].ToString()) + "')").Tables[0];
            // BuildSQL reads the category flags here, so this query must run before the flags are
            // removed below.
            System.Data.DataTable ModeTable2 = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, BuildSQL(false)).Tables[0];
            //必须替换成此项目虚拟路径
            ScriptBuffer.Append("cWeb.OpenFile('" + UrlBase + "/celltemplate/cjd_akcxz.cll','');");
            // With no rows, no sheets are filled, but the script still opens the template and
            // previews it, and the flags are still cleared.
            if (ModeTable2.Rows.Count > 0)
            {

                //按每页50行分表
                m = ModeTable2.Rows.Count / 50;
                y = ModeTable2.Rows.Count % 50;
                if (y > 0)
                {
                    // Example with 120 rows: m=2 and y=20, so this adds InsertSheet(1,2) and then
                    // CopySheet for j=1 and j=2, giving sheets 0..2 for three pages.
                    if (m > 0)
                        ScriptBuffer.Append("cWeb.InsertSheet(1," + m + ");");
                    for (j = 1; j < (ModeTable2.Rows.Count / 50) + 1; j++)
                        ScriptBuffer.Append("cWeb.CopySheet(" + j + ",0);");
                }
                else
                {
                    // Example with 100 rows: m=2 and y=0, so m drops to 1, which adds
                    // InsertSheet(1,1) and then CopySheet(1,0), giving two sheets.
                    if (m > 0)
                    {
                        m = m - 1;
                        ScriptBuffer.Append("cWeb.InsertSheet(1," + m + ");");
                    }
                    for (j = 1; j < (ModeTable2.Rows.Count / 50); j++)
                        ScriptBuffer.Append("cWeb.CopySheet(" + j + ",0);");
                }
                for (i = 0; i < ModeTable2.Rows.Count; i++)
                {
                    // Rows 0-49 go to sheet 0 and rows 50-99 to sheet 1; SetCurSheet is added for
                    // every row.
                    n = i / 50;
                    ScriptBuffer.Append("cWeb.SetCurSheet(" + n + ");");
                    
                    
                    
                    //每页表头
                    if (i % 50 == 0)
                    {
                        
                        // In the cell calls, the first argument is the column, the second the row
                        // and the third the sheet index n; any master's flag picks the master's
                        // title, and any other case picks the doctoral one.
                        if (ts.IsNull(Session["ssxwk"], "").ToString() == "1" || ts.IsNull(Session["ssbxk"], "").ToString() == "1" || ts.IsNull(Session["ssxxk"], "").ToString() == "1" || ts.IsNull(Session["ssbuxk"], "").ToString() == "1")
                            ScriptBuffer.Append("cWeb.SetCellString(2,2," + n + ",'示例大学硕士研究生课程成绩登记表'); ");
                        else
                            ScriptBuffer.Append("cWeb.SetCellString(2,2," + n + ",'示例大学博士研究生课程成绩登记表'); ");
                        //学期名
                        ScriptBuffer.Append("cWeb.SetCellString(2,3," + n + ",'" + JsEscape(Session["Gmis_curTermName"].ToString()) + "'); ");
                        //课程性质
                        if (ts.IsNull(Session["ssxwk"], "").ToString() == "1" || ts.IsNull(Session["bsxwk"], "").ToString() == "1")
                        {
                            // Each category block writes to the same cells (4,6) and (9,6), so
                            // when several flags are set the last matching block in this order
                            // wins.
                            ScriptBuffer.Append("cWeb.SetCellString(4,6," + n + ",'学位课'); ");
                            ScriptBuffer.Append("cWeb.SetCellString(9,6," + n + ",'考试'); ");
                        }
                        if (ts.IsNull(Session["ssxxk"], "").ToString() == "1" || ts.IsNull(Session["bsxxk"], "").ToString() == "1")
                        {
                            ScriptBuffer.Append("cWeb.SetCellString(4,6," + n + ",'选修课'); ");
                            ScriptBuffer.Append("cWeb.SetCellString(9,6," + n + ",'考查'); ");
                        }
                        if (ts.IsNull(Session["ssbxk"], "").ToString() == "1")
                        {
                            ScriptBuffer.Append("cWeb.SetCellString(4,6," + n + ",'必修课'); ");
                            ScriptBuffer.Append("cWeb.SetCellString(9,6," + n + ",'考试'); ");
                        }
                        if (ts.IsNull(Session["ssbuxk"], "").ToString() == "1")
                        {
                            ScriptBuffer.Append("cWeb.SetCellString(4,6," + n + ",'补修课'); ");
                            ScriptBuffer.Append("cWeb.SetCellString(9,6," + n + ",'考试'); ");
                        }

                        //开课院系
                        if (ModeTable1.Rows.Count > 0)
                            ScriptBuffer.Append("cWeb.SetCellString(4,5," + n + ",'" + JsEscape(ModeTable1.Rows[0]["xsmc"].ToString()) + "'); ");
						//任课教师姓名
                        if (ModeTable.Rows.Count > 0)
                            ScriptBuffer.Append("cWeb.SetCellString(11,5," + n + ",'" + JsEscape(ModeTable.Rows[0]["jsxm"].ToString()) + "'); ");
                        //课程名，学分，人数，制表日期
                        if (ModeTable2.Rows.Count > 0)
                        {
                            // Course name and credit come from the first student row, since every
                            // row shares the course number.
                            ScriptBuffer.Append("cWeb.SetCellString(7,5," + n + ",'" + JsEscape(ModeTable2.Rows[0]["kcmc"].ToString()) + "'); ");
                            ScriptBuffer.Append("cWeb.SetCellString(6,6," + n + ",'" + JsEscape(ModeTable2.Rows[0]["kcxf"].ToString()) + "'); ");
                            // The headcount is the total of all rows, not the count on this sheet.
                            ScriptBuffer.Append("cWeb.SetCellString(11,6," + n + ",'" + ModeTable2.Rows.Count + "'); ");
                            // Writes the server's current date in the template's Chinese
                            // year-month-day format.
                            ScriptBuffer.Append("cWeb.SetCellString(9,35," + n + ",'" + System.DateTime.Now.ToString("yyyy年MM月dd日") + "'); ");
                        }
                        j = 8 + i;

                    }
                    // Each sheet holds two 25-row blocks on template rows 8-32. Example: i=37
                    // gives j=20, and 37/25=1 is odd, so the row goes to the right block on sheet
                    // 0. i=60 gives j=18, and 60/25=2 is even, so the row goes to the left block
                    // on sheet 1.
                    j = 8 + i % 25;
                    if ((i / 25) % 2 == 0)
                    {
                        ScriptBuffer.Append("cWeb.SetCellString(3," + j + "," + n + ",'" + JsEscape(ModeTable2.Rows[i]["xh"].ToString()) + "'); ");
                        ScriptBuffer.Append("cWeb.SetCellString(5," + j + "," + n + ",'" + JsEscape(ModeTable2.Rows[i]["xm"].ToString()) + "'); ");
                        ScriptBuffer.Append("cWeb.SetCellString(7," + j + "," + n + ",'" + JsEscape(ModeTable2.Rows[i]["cj"].ToString()) + "'); ");
                        // The serial number i+1 runs across pages and is not reset per sheet.
                        ScriptBuffer.Append("cWeb.SetCellString(2," + j + "," + n + ",'" + (i + 1).ToString() + "'); ");
                    }
                    else
                    {
                        ScriptBuffer.Append("cWeb.SetCellString(9," + j + "," + n + ",'" + JsEscape(ModeTable2.Rows[i]["xh"].ToString()) + "'); ");
                        ScriptBuffer.Append("cWeb.SetCellString(10," + j + "," + n + ",'" + JsEscape(ModeTable2.Rows[i]["xm"].ToString()) + "'); ");
                        ScriptBuffer.Append("cWeb.SetCellString(11," + j + "," + n + ",'" + JsEscape(ModeTable2.Rows[i]["cj"].ToString()) + "'); ");
                        ScriptBuffer.Append("cWeb.SetCellString(8," + j + "," + n + ",'" + (i + 1).ToString() + "'); ");
                    }
                }
            }
            //清除打印条件
            Session.Remove("ssxwk");
            // The flags are removed only after both BuildSQL and the header code have read them.
            Session.Remove("ssbxk");
            Session.Remove("ssxxk");
            Session.Remove("bsxwk");
            Session.Remove("bsxxk");
            Session.Remove("ssbuxk");
            // Print options and preview are the last calls, so they act on the fully filled
            // sheets.
            ScriptBuffer.Append("cWeb.PrintSetSheetOpt(3);");
            ScriptBuffer.Append("cWeb.PrintPreview(0,0);");
        }
        /// <summary>
        /// Joins the study plan (py_pyjh) to courses and student records for the course in
        /// Session["kcbh"]; the score and bjid come from py_cj subqueries, and the current term is
        /// the py_tabterm row with currentxq='1'. xxxq is (months from enrollment to term start +
        /// 7) / 6 in integer division, e.g. 18 months gives 25/6 = 4. Each category flag adds AND
        /// clauses, so setting two flags intersects them; for example, ssxwk and ssbxk together
        /// require both xklx='1' and xklx='0' and return no rows. Unless the syspara school code
        /// equals 10344, rows are also limited to xsfl values starting with 1, 2 or 4.
        /// </summary>
        public string BuildSQL(bool print)
        {
            string sqlStr1 = " select a.id,a.xh,c.xm,a.kcbh,b.kcmc,a.kcxf,a.xklx,(select termName from py_tabterm where currentxq='1') term,termcode=(select termcode from py_tabterm where currentxq='1'),";
            sqlStr1 += "case a.xklx when '1' then'是' when '0' then '否' end xwk1,(select isnull((datediff(month,c.rxrq,(select begindate from py_tabterm  where currentxq='1'))+7)/6,'1')) xxxq,a.kclx,(select top 1 bjid from py_cj where xh=a.xh and kcbh=a.kcbh) bjid,";
            sqlStr1 += "(select cj from py_cj where xh=a.xh and kcbh=a.kcbh and termcode=(select termcode from py_tabterm where currentxq='1')) cj,a.bz";
            sqlStr1 += "  from py_pyjh a left join py_kc b on a.kcbh=b.kcbh";
            sqlStr1 += " left join xj c on a.xh=c.xh   where 1=1 ";
            sqlStr1 = sqlStr1 + " and a.kcbh='" + SqlEscape(Session["kcbh"].ToString()) + "'";

            // An empty year string means no nj filter is added.
            if (Session["nj"].ToString() != "")
                sqlStr1 = sqlStr1 + " and c.nj='" + SqlEscape(Session["nj"].ToString()) + "'";



            //学位课
            if (ts.IsNull(Session["ssxwk"], "").ToString() == "1")
                sqlStr1 += " and a.xklx='1' and a.xh in (select xh from xj where xslb in ('2','21','5','8')) ";
            //必修课
            if (ts.IsNull(Session["ssbxk"], "").ToString() == "1")
                sqlStr1 += " and a.xklx='0' and a.kclx='D' and a.xh in (select xh from xj where xslb in ('2','21','5','8'))";
            //选修课
            if (ts.IsNull(Session["ssxxk"], "").ToString() == "1")
                sqlStr1 += " and a.xklx='0' and a.kclx='E' and a.xh in (select xh from xj where xslb in ('2','21','5','8'))";
            //补修课
            if (ts.IsNull(Session["ssbuxk"], "").ToString() == "1")
                sqlStr1 += " and a.xklx='0' and a.kclx='F' and a.xh in (select xh from xj where xslb in ('2','21','5','8'))";
            //博士学位课
            if (ts.IsNull(Session["bsxwk"], "").ToString() == "1")
                sqlStr1 += " and a.xklx='1' and a.xh in (select xh from xj where xslb in ('9','91'))";
            //博士选修课
            if (ts.IsNull(Session["bsxxk"], "").ToString() == "1")
                sqlStr1 += " and a.xklx='0' and a.kclx='E' and a.xh in (select xh from xj where xslb in ('9','91'))";

            //没有双证的学历学位条件
            if (ts.IsNull(GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(), CommandType.Text, "select xxdm from syspara").ToString(), "").ToString() != "10344")
                sqlStr1 = sqlStr1 + " and (c.xsfl like '1%' or c.xsfl like '4%' or c.xsfl like '2%')";
            // xklx desc puts xklx '1' rows first, then sorts by student number; the page order in
            // Page_Load follows this order.
            sqlStr1 = sqlStr1 + " order by a.xklx desc,a.xh ";


            return sqlStr1;

        }

        #region Web Form Designer generated code
        /// <summary>
        /// InitializeComponent attaches Page_Load before base.OnInit runs, so the handler is in
        /// place when the page raises Load.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
    }
}
