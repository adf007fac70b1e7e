/*
 * Reads a saved query and two header values from session, runs the query, and builds a script of
 * cWeb calls that fill a spreadsheet template 40 rows per sheet and then open a print preview.
 * Page_Load does all the work, using EscapeScript on each text value and the instance counters as
 * scratch. The session values are removed afterwards, so they serve one request only.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Microsoft.Web.UI.WebControls;
using GmisData;
using System.Data.SqlClient;
using Nsoft.Common;

namespace Gmis.StudentLoan
{
    public class LoanSummaryPrintPage : PageBase
    {
        private void Page_Load(object sender, System.EventArgs e)
        {
            // A missing query gives an empty table, so the template still opens and previews, just
            // with no rows.
            string bindsql = ts.IsNull(Session["BindSql"], "").ToString();
            string yxmc = ts.IsNull(Session["yx"], "").ToString();
            string bt = ts.IsNull(Session["nj"], "").ToString();

            ScriptBuilder.Append("  cWeb.Login( 'ReportLicensee','','LICENSE_ID','LICENSE_KEY');");

            DataTable bd1 = bindsql == "" ? new DataTable() : SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, bindsql).Tables[0];
            ScriptBuilder.Append("cWeb.OpenFile('" + Nsoft.Common.PageBase.UrlBase + "/celltemplate/zxdkmd.cll','');");

            
            if (bd1.Rows.Count > 0)
            {
                // m counts full 40-row sheets and y the leftover rows; for example, 85 rows give
                // m=2 and y=5.
                m = bd1.Rows.Count / 40;
                y = bd1.Rows.Count % 40;
                if (y > 0)
                {

                    // With 85 rows this emits InsertSheet(1,2), then CopySheet(1,0) and
                    // CopySheet(2,0), giving sheets for rows 0–39, 40–79 and 80–84.
                    if (m > 0)
                        ScriptBuilder.Append("cWeb.InsertSheet(1," + m + ");");
                    for (j = 1; j < bd1.Rows.Count / 40 + 1; j++)
                        ScriptBuilder.Append("cWeb.CopySheet(" + j + ",0);");
                }
                else
                {
                    // With an exact multiple such as 80 rows, m drops to 1, so only
                    // InsertSheet(1,1) and CopySheet(1,0) are emitted, one copy fewer than in the
                    // remainder case.
                    if (m > 0)
                    {
                        m--;
                        ScriptBuilder.Append("cWeb.InsertSheet(1," + m + ");");
                    }
                    for (j = 1; j < bd1.Rows.Count / 40; j++)
                        ScriptBuilder.Append("cWeb.CopySheet(" + j + ",0);");
                }

                for (i = 0; i < bd1.Rows.Count; i++)
                {
                    // The row's sheet index, so rows 40 to 79 land on sheet 1.
                    n = i / 40;
                    ScriptBuilder.Append("cWeb.SetCurSheet(" + n + ");");

                    // The title and date are written only on each sheet's first row.
                    if (i % 40 == 0)
                    {
                        if (bd1.Rows.Count > 0)
                        {
                            if (bt != "")
                            {
                                ScriptBuilder.Append("cWeb.SetCellString(1,2," + n + ",'" + EscapeScript(yxmc.ToString()) + "" + EscapeScript(bt.ToString()) + "年度学生贷款信息汇总表'); ");
                            }
                            else
                            {
                                ScriptBuilder.Append("cWeb.SetCellString(1,2," + n + ",'" + EscapeScript(yxmc.ToString()) + "" + EscapeScript(bt.ToString()) + "学生贷款信息汇总表'); ");
                            }
                            ScriptBuilder.Append("cWeb.SetCellString(6,50," + n + ",'" + System.DateTime.Now.ToString("yyyy年MM月dd日") + "'); ");
                        }
                    }
                    // Data starts at spreadsheet row 5, so row 84 goes to sheet 2, row 9.
                    j = 5 + i % 40;

                    ScriptBuilder.Append("cWeb.SetCellString(2," + j + "," + n + ",'" + EscapeScript(bd1.Rows[i]["xh"].ToString()) + "'); ");
                    ScriptBuilder.Append("cWeb.SetCellString(3," + j + "," + n + ",'" + EscapeScript(bd1.Rows[i]["xm"].ToString()) + "'); ");
                    ScriptBuilder.Append("cWeb.SetCellString(4," + j + "," + n + ",'" + EscapeScript(bd1.Rows[i]["yxmc"].ToString()) + "'); ");
                    ScriptBuilder.Append("cWeb.SetCellString(5," + j + "," + n + ",'" + EscapeScript(bd1.Rows[i]["sfzh"].ToString()) + "'); ");
                    ScriptBuilder.Append("cWeb.SetCellString(6," + j + "," + n + ",'" + EscapeScript(bd1.Rows[i]["sjhm"].ToString()) + "'); ");
                    ScriptBuilder.Append("cWeb.SetCellString(7," + j + "," + n + ",'" + EscapeScript(bd1.Rows[i]["email"].ToString()) + "'); ");
                    // Column 1 holds a serial number starting at 1 that keeps counting across
                    // sheets.
                    ScriptBuilder.Append("cWeb.SetCellString(1," + j + "," + n + ",'" + (i + 1).ToString() + "'); ");
                }
            }

            ScriptBuilder.Append("cWeb.PrintSetSheetOpt(3);");
            ScriptBuilder.Append("cWeb.PrintPreview(0,0);");

            // Clearing these keys means a reload finds no query and previews the empty template.
            this.Session.Remove("BindSql");
            this.Session.Remove("yx");
            this.Session.Remove("nj");
        }

        /// <summary>
        /// 转义脚本单引号字符串中的特殊字符
        /// </summary>
        private static string EscapeScript(string value)
        {
            // Null and empty values are returned unchanged.
            if (string.IsNullOrEmpty(value))
                return value;
            // Backslashes are doubled first so the escapes added afterwards are not doubled again;
            // escaping "<" keeps text such as "</script>" out of the output literally.
            return value.Replace("\\", "\\\\")
                        .Replace("'", "\\'")
                        .Replace("\r", "\\r")
                        .Replace("\n", "\\n")
                        .Replace("<", "\\x3C");
        }


        #region 控件模板自动生成的代码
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

        /// <summary>
        /// Scratch counters used by Page_Load; j serves both as the copy-loop index and as the
        /// target row.
        /// </summary>
        int i = 0;
        int j = 0;
        int m;
        int n;
        int y;
        /// <summary>
        /// Collects every client-side call in the order Page_Load appends it.
        /// </summary>
        protected StringBuilder ScriptBuilder = new StringBuilder();
    }
}
