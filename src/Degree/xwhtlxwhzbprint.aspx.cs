/*
 * Builds a printable per-committee summary for the batch stored in Session["fwhtlxwjkhzbpc"]. One
 * grouped query over xw_fwhxx joined to xk_xwh counts rows by xwlxm, xwsyyf and how cxrs compares
 * with tyrs. Then, for each committee row, a second query collects names into an added column,
 * hqptgbs. The session key is removed once the data is built, so each stored batch is shown only
 * once.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using System.Data.SqlClient;
using Nsoft.Common;
using GmisData;

namespace Gmis.Degree
{
    /// <summary>
    /// xwhtlxwhzbprint 的摘要说明。
    /// </summary>
    public class xwhtlxwhzbprint : PageBase
    {
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.Label lblprinttime;
        protected DataSet DetailData;
        /// <summary>
        /// Starts empty, so it is never null, even when Page_Load returns before querying.
        /// </summary>
        protected DataSet SummaryData = new DataSet();
        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            if ((PageBase.ts.IsNull(Session["fwhtlxwjkhzbpc"], "")).ToString() ==  "")
                return;

            // Reached only when the session batch is non-empty.
            Label1.Text = "批次:"+(PageBase.ts.IsNull(Session["fwhtlxwjkhzbpc"], "")).ToString();

            

            // Each sum counts matching rows per committee: columns ending in ss use xwlxm<>'2' and
            // those ending in bs use xwlxm='2'; qp columns need cxrs=tyrs and fqp columns need
            // cxrs>tyrs; fqptgss is limited to xwlxm='1', and fqptgfxlss excludes both '1' and
            // '2'.
            string strSql = " select a.xwhdm,b.xwhmc,sum(case when xwlxm<>'2' and xwsyyf='建议' then 1 else 0 end) tgss, ";
            strSql += " sum(case when xwlxm='2' and xwsyyf='建议' then 1 else 0 end) tgbs, ";
            strSql += " sum(case when xwlxm<>'2' and xwsyyf='建议' and cxrs=tyrs then 1 else 0 end) qptgss, ";
            strSql += " sum(case when xwlxm='2' and xwsyyf='建议' and cxrs=tyrs then 1 else 0 end) qptgbs, ";
            strSql += " sum(case when xwlxm='1' and xwsyyf='建议' and cxrs>tyrs then 1 else 0 end) fqptgss, ";
            strSql += " sum(case when xwlxm<>'2' and xwlxm<>'1' and xwsyyf='建议' and cxrs>tyrs then 1 else 0 end) fqptgfxlss, ";
            strSql += " sum(case when xwlxm='2' and xwsyyf='建议' and cxrs>tyrs then 1 else 0 end) fqptgbs  ";




            strSql += " from xw_fwhxx a,xk_xwh b where a.xwhdm=b.xwhbh ";

            strSql = strSql + "  and pc='" + (PageBase.ts.IsNull(Session["fwhtlxwjkhzbpc"], "")).ToString().Replace("'", "''") + "'";

            

            strSql += " group by a.xwhdm ,b.xwhmc ";

            SummaryData = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strSql);
            // Added without a type, so it holds strings and starts as DBNull in every row.
            SummaryData.Tables[0].Columns.Add("hqptgbs");

            foreach (DataRow dr in SummaryData.Tables[0].Rows)
            {
                // A failure while filling one committee's names is swallowed; that row keeps what
                // was appended so far, and EndEdit still runs.
                try
                {
                    dr.BeginEdit();
                    // Selects names under the same conditions as qptgbs, each prefixed with the
                    // first two characters of xh: for example, xh "12001" and xm "A" give "12:A".
                    DetailData = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select left(xh,2) nj,xh,left(xh,2)+':'+xm xm from xw_fwhxx where xwhdm='" + dr["xwhdm"].ToString().Replace("'", "''") + "' and pc='" + (PageBase.ts.IsNull(Session["fwhtlxwjkhzbpc"], "")).ToString().Replace("'", "''") + "' and xwlxm='2' and xwsyyf='建议' and cxrs=tyrs order by xh ");

                    foreach (DataRow ddr in DetailData.Tables[0].Rows)
                    {
                        DataRow dr1=dr;
                        DataRow dr0=dr1;
                        // Concatenating the object with a string treats DBNull as empty, so two
                        // names give "12:A 12:B " with a trailing space.
                        dr1["hqptgbs"] = dr0["hqptgbs"] + ddr["xm"].ToString() + " ";
                    }
                }
                catch { }
                finally
                {
                    dr.EndEdit();
                }
            }
           
                                

          

            // After removal, a refresh takes the early return and shows no data.
            Session.Remove("fwhtlxwjkhzbpc");
            lblprinttime.Text = System.DateTime.Now.ToString();
        }

        #region Web 窗体设计器生成的代码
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
