/*
 * Builds a client script that fills and previews one settlement sheet for each unit code stored in
 * session. Page_Load splits the comma-separated session value. For each code it queries the unit
 * name, the S- and B-prefixed record numbers in the query-string date range, and the fee settings,
 * then appends cWeb calls to PrintScript. Totals come from ParseFee and the record counts, and
 * GetDate supplies a second date. The session entry is removed after one pass, so the script is
 * built once per stored selection.
 */
using System;
using System.Data;

namespace Gmis.Graduation
{
    public class PrintSettlementPage : Nsoft.Common.PageBase
	{
        /// <summary>
        /// Collects script text across every loop pass; it starts empty on each request and stays
        /// empty when no selection is stored.
        /// </summary>
        protected System.Text.StringBuilder PrintScript = new System.Text.StringBuilder();
        private void Page_Load(object sender, System.EventArgs e)
        {
            // Without a selection under this key nothing is generated and the session is left as
            // it is.
            if (this.Session["bydbmsjshprint"] == null)
                return;
            string[] sPrintDH = this.Session["bydbmsjshprint"].ToString().Split(new char[] { ',' });
            // Single quotes are doubled so the dates can sit inside quoted SQL literals; a missing
            // parameter becomes an empty string.
            string time1 = ts.IsNull(Request.QueryString["time1"], "").ToString().Replace("'", "''");
            string time2 = ts.IsNull(Request.QueryString["time2"], "").ToString().Replace("'", "''");
            // The login call is appended once, before any template is opened, so every later cWeb
            // call follows it.
            PrintScript.Append("  cWeb.Login( '样例科技有限公司','','LICENSE_USER','LICENSE_KEY');");
            // Each unit code yields a full block of open template, fill cells, then preview, so
            // three codes open and preview the template three times.
            for (int s = 0; s < sPrintDH.Length; s++)
            {
                // The unit name falls back to an empty string when no row matches the code with
                // dwbz '2'.
                string dwmc = ts.IsNull(GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(), CommandType.Text, "select dwmc from xk_wsdwjbxx where dwdm='" + sPrintDH[s].ToString() + "' and dwbz='2'"), "").ToString();
                PrintScript.Append("cWeb.OpenFile('" + UrlBase + "/celltemplate/xslwmsws.cll','');");
                PrintScript.Append(" cWeb.SetCellString(2,2,0,'" + dwmc + "'); ");

                // Only record numbers starting with S whose registration date lies between time1
                // and time2 are listed, in ascending order.
                System.Data.DataTable dtbydbma = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, "select wslwbh from db_xswsjlb where wsdwdm='" + sPrintDH[s].ToString() + "' and left(wslwbh,1)='S' and  wslwbh in(select wslwbh from xw_xwlwmsdjb where wslwdjrq between '" + time1 + "' and '" + time2 + "') order by wslwbh").Tables[0];
                string bydbmStr = "";
                int cnt = 0;
                // The cell is written only when rows exist, which keeps Substring off an empty
                // string; the trailing comma is then cut, e.g. "S01,S02," becomes "S01,S02".
                if (dtbydbma.Rows.Count > 0)
                {
                    for (; cnt < dtbydbma.Rows.Count; cnt++)
                        bydbmStr += dtbydbma.Rows[cnt]["wslwbh"].ToString() + ",";
                    PrintScript.Append(" cWeb.SetCellString(4,15,0,'" + bydbmStr.Substring(0, bydbmStr.Length - 1) + "'); ");
                }
                // Same as the S list, but for numbers starting with B, written to a different
                // cell.
                System.Data.DataTable dtbydbmb = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, "select wslwbh from db_xswsjlb where wsdwdm='" + sPrintDH[s].ToString() + "' and left(wslwbh,1)='B' and  wslwbh in(select wslwbh from xw_xwlwmsdjb where wslwdjrq between '" + time1 + "' and '" + time2 + "') order by wslwbh").Tables[0];
                string byszmStr = "";
                cnt = 0;
                if (dtbydbmb.Rows.Count > 0)
                {
                    for (; cnt < dtbydbmb.Rows.Count; cnt++) 
                        byszmStr += dtbydbmb.Rows[cnt]["wslwbh"].ToString() + ",";
                    PrintScript.Append(" cWeb.SetCellString(4,22,0,'" + byszmStr.Substring(0, byszmStr.Length - 1) + "'); ");
                }

                // This count has no prefix filter, so it covers every record of the unit in the
                // date range.
                PrintScript.Append(" cWeb.SetCellString(7,6,0,'" + GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(), CommandType.Text, "select count(wslwbh) from db_xswsjlb where wsdwdm='" + sPrintDH[s] + "' and wslwbh in(select wslwbh from xw_xwlwmsdjb where wslwdjrq between '" + time1 + "' and '" + time2 + "')").ToString() + "'); ");

                // Four separate reads fetch two fee pairs; a missing value becomes an empty string
                // and later counts as zero in ParseFee.
                string psf = ts.IsNull(GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(), CommandType.Text, "select psfbz from xk_wsdwjbxx where dwbz='2' and dwdm='" + sPrintDH[s] + "'"), "").ToString();
                string gl = ts.IsNull(GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(), CommandType.Text, "select glfbz from xk_wsdwjbxx where dwbz='2' and dwdm='" + sPrintDH[s] + "'"), "").ToString();
                string bpsf = ts.IsNull(GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(), CommandType.Text, "select bspsfbz from xk_wsdwjbxx where dwbz='2' and dwdm='" + sPrintDH[s] + "'"), "").ToString();
                string bgl = ts.IsNull(GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(), CommandType.Text, "select bsglfbz from xk_wsdwjbxx where dwbz='2' and dwdm='" + sPrintDH[s] + "'"), "").ToString();
                PrintScript.Append(" cWeb.SetCellString(6,11,0,'" + psf + "元/份,管理费" + gl + "元/份,'); ");
                PrintScript.Append(" cWeb.SetCellString(4,12,0,'" + bpsf + "元/份,管理费" + bgl + "元/份,'); ");

                // Per-prefix counts drive the money totals; the scalar result is converted to text
                // and parsed back to int.
                int bydbama = int.Parse(GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(), CommandType.Text, "select count(wslwbh) from db_xswsjlb where left(wslwbh,1)='S' and wsdwdm='" + sPrintDH[s] + "' and wslwbh in(select wslwbh from xw_xwlwmsdjb where wslwdjrq between '" + time1 + "' and '" + time2 + "')").ToString());
                int bydbamb = int.Parse(GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(), CommandType.Text, "select count(wslwbh) from db_xswsjlb where left(wslwbh,1)='B' and wsdwdm='" + sPrintDH[s] + "' and wslwbh in(select wslwbh from xw_xwlwmsdjb where wslwdjrq between '" + time1 + "' and '" + time2 + "')").ToString());
                    
                // Example: 3 S records at fee 100 and management fee 20 give 360; 2 B records at
                // 200 and 30 give 460; total 820, fee part 700, management part 120.
                decimal dwmoney = bydbama * (ParseFee(psf) + ParseFee(gl));
                decimal bdwmoney = bydbamb * (ParseFee(bpsf) + ParseFee(bgl));
                decimal zmoney = dwmoney + bdwmoney;
                decimal psfmoney = bydbama * ParseFee(psf) + bydbamb * ParseFee(bpsf);
                decimal glfmoney = bydbama * ParseFee(gl) + bydbamb * ParseFee(bgl);
                PrintScript.Append(" cWeb.SetCellString(8,12,0,'合计：" + zmoney + "元。'); ");
                PrintScript.Append(" cWeb.SetCellString(11,39,0,'" + psfmoney + "'); ");
                PrintScript.Append(" cWeb.SetCellString(5,40,0,'" + glfmoney + "'); ");
                // Today's date and the date one month ahead are written to two separate cells.
                PrintScript.Append(" cWeb.SetCellString(6,30,0,'" + System.DateTime.Now.ToString("yyyy年MM月dd日") + "'); ");
                PrintScript.Append(" cWeb.SetCellString(7,8,0,'" + GetDate(System.DateTime.Now) + "'); ");
                // Preview is requested at the end of each unit's block, before the next code is
                // handled.
                PrintScript.Append("cWeb.PrintPreview(0,0);");

            }
            // Removing the key makes a repeat of this request return at the first check without
            // building anything.
            this.Session.Remove("bydbmsjshprint");
        }
        /// <summary>
        /// Turns fee text into a decimal, giving 0 for empty or non-numeric text so the totals
        /// still compute when a setting is blank.
        /// </summary>
        private decimal ParseFee(string fee)
        {
            decimal value;
            return decimal.TryParse(fee, out value) ? value : 0m;
        }
        #region getDate
        /// <summary>
        /// Returns the same day number in the following month as text. For month 12 the year is
        /// advanced and the month set to 1, e.g. year Y, month 12, day 5 gives year Y+1, month 1,
        /// day 5. The day is carried over unchanged.
        /// </summary>
        private string GetDate(System.DateTime time)
        {
            int year = time.Year;
            int month = time.Month;
            int day = time.Day;
            if (time.Month + 1 > 12)
            {
                year += 1;
                month = 1;
            }
            else
                month += 1;

            return year.ToString() + "年" + month.ToString() + "月" + day.ToString() + "日";
        }
        #endregion
        #region Web 窗体设计器生成的代码
        override protected void OnInit(System.EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // InitializeComponent attaches Page_Load before the base initialisation runs.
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
