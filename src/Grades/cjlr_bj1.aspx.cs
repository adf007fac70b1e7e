/*
 * Builds, on page load, a script of calls to a client-side report control named cWeb that fills
 * and previews a printable grade sheet for one class. The class id comes from the bj query value
 * and the course id from kcbh. Two queries load the class header row and the per-student rows, and
 * a session flag picks one of two templates with different column layouts. Students are laid out
 * 49 per sheet, with the header cells repeated on each sheet. The script collects in SheetScript
 * for the page to output, and the session flag is removed on every load.
 */
using System;
using System.Text;
using System.Web.SessionState;
using Nsoft;
using Nsoft.Common;
using System.Data;
using System.Web;
namespace Gmis.Grades
{
    using System.Data.SqlClient;
    using GmisData;
    using LogicLayer;

    public class ClassGradeSheetPrint : PageBase
	{
		#region Web 窗体设计器生成的代码
        /// <summary>
        /// Protected so the markup page, which derives from this class, can write the script out;
        /// calls are appended in the order cWeb must run them.
        /// </summary>
        protected StringBuilder SheetScript = new StringBuilder();
		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 Web 窗体设计器所必需的。
			InitializeComponent();
			base.OnInit(e);
		}
		private void InitializeComponent()
		{
            Load += new System.EventHandler(Page_Load);
		}
		#endregion

		/// <summary>
		/// Appends login, template choice, sheet creation, cell filling and print calls in that
		/// order, because each cWeb call acts on the file and sheets set up by the earlier ones.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
		        String sql = "";
                String sql_zy="";
                string sfprint;
                int i, j, k, cs, ys, zxss;
                // Login comes first so the control is ready before OpenFile and every later call.
                SheetScript.Append("  cWeb.Login( '东软通用报表系统','','CELL_USER_ID','CELL_SERIAL_KEY');");
                    // A missing session value is read as empty, so the template without usual
                    // and final scores is used.
                    sfprint=ts.IsNull(Session["sfdypscj"],"").ToString();
                    // Without bj only the login call is generated and nothing is opened or
                    // previewed, though the session flag is still removed below.
                    if(ts.IsNull(Request.QueryString["bj"],"").ToString()!="")
                   {
                    string bj = ts.IsNull(Request.QueryString["bj"], "").ToString();
                    sql+="select kcbh,kcmc,kczxs,kcxf,";
                    // The single @bj parameter feeds all the nested subqueries for xymc, jsxm and
                    // jszc; a subquery whose lookup finds nothing yields NULL, which later prints
                    // as an empty cell.
                    sql+="xymc=(select xsmc from py_xs where  xsbh=(select yx from py_kkbj where id=@bj)),";
                    sql+="jsxm=(select top 1 jsxm from py_rkjs where  jsbh=(select zjjsbh from py_kkbj where id=@bj)),";
                    sql += "jszc=(select zyjszw from DM_ZYJSZW where zyjszwm=(select top 1 zcbm from py_rkjs where jsbh=(select zjjsbh from py_kkbj where id=@bj))),";
                    sql+="bjmc from py_kkbj where id=@bj";
			
                    // dt1 holds the py_kkbj row for the class; only row 0 is read later, and an
                    // empty table just leaves the header cells unset.
                    DataTable dt1=SqlData.ExecuteDataset(DbConfig.GetSetting(),System.Data.CommandType.Text,sql,new SqlParameter("@bj", bj)).Tables[0];
                    
                    sql_zy+="select zymc=(select zymc from v_zy where  id=(select left(xsfl,1)+zydm from xj where xh=b.xh and  b.bjid=@bj)),";
                    // When py_kc.sj is 1 for the kcbh course, cj is shown as the text label for
                    // 90, 80, 70, 60, 50 or 0; otherwise it is rounded to a whole number, so 84.6
                    // prints as 85.
                    sql_zy+="xm=(select xm from xj where  xh=b.xh and b.bjid=@bj\t),xh,b.qmcj,b.pscj,cj=(case when (select sj from py_kc where kcbh=@kcbh)=1 then case cj when 90 then '优' when 80 then '良' when 70 then '中' when 60 then '及格' when 50 then '不及格' when 0 then '未录入' end else convert(varchar(20),convert(int,round(cj,0)))  end ),";
                    // khxs comes from the first py_pyjh row whose xh+kcbh concatenation matches;
                    // kslx values outside 1 to 7 give a NULL cjsx.
                    sql_zy+="case when (select top 1 xklx from py_pyjh where xh+kcbh=b.xh+b.kcbh)='1' then '考试'else '考查' end khxs,case kslx when '1' then '正常'when '2' then '旷考'when '3' then '免考'when '4' then '作弊'when '5' then '重修' when '6' then '缓考' when '7' then '补考' end cjsx  from py_cj b where bjid=@bj";
                    // Sorting by zymc then xh keeps students with the same zymc together across
                    // sheet breaks.
                    sql_zy += " order by zymc,xh ";
                    // A missing kcbh query value is passed as an empty string, so unless a py_kc
                    // row has an empty kcbh, cj takes the numeric branch.
                    DataTable dt2 = SqlData.ExecuteDataset(DbConfig.GetSetting(), System.Data.CommandType.Text, sql_zy, new SqlParameter("@bj", bj), new SqlParameter("@kcbh", ts.IsNull(Request.QueryString["kcbh"], "").ToString())).Tables[0];

                        if (sfprint == "1")
                            SheetScript.Append("cWeb.OpenFile('"+UrlBase+"/celltemplate/bjcjddy1.cll','');");
                        else
                            SheetScript.Append("cWeb.OpenFile('"+UrlBase+"/celltemplate/bjcjddy.cll','');");

                        // ys counts full 49-row sheets and zxss the leftover rows; 100 rows give
                        // ys 2 and zxss 2, so three sheets are needed.
                        ys = dt2.Rows.Count / 49;
                        zxss = dt2.Rows.Count % 49;

                        // With leftover rows, ys sheets are inserted after sheet 0 and CopySheet
                        // is issued for each index 1 to ys; 100 rows give sheets 0, 1 and 2.
                        if (zxss > 0)
                        {
                            if(ys>0) SheetScript.Append("cWeb.InsertSheet(1,"+ys+");");
                            for (j = 1; j < dt2.Rows.Count / 49 + 1; j++)
                                SheetScript.Append("cWeb.CopySheet(" + j + ",0);");
                        }
                        else
                        {
                            // When rows fill whole sheets, sheet 0 already takes the first 49, so
                            // one sheet fewer is added: 98 rows leave ys at 1 and give sheets 0
                            // and 1. With no rows nothing is inserted or copied.
                            if (ys > 0)
                            {
                                ys = ys - 1;
                                SheetScript.Append("cWeb.InsertSheet(1,"+ys+");");
                            }
                            for (j = 1; j < dt2.Rows.Count / 49; j++)
                                SheetScript.Append("cWeb.CopySheet(" + j + ",0);");
                        }

                     // The branches differ only in columns: this one adds pscj and qmcj at columns
                     // 14 and 15 and moves cj, cjsx and several header cells to the right,
                     // matching the bjcjddy1 template.
                     if (sfprint == "1")
                     {
                     for (i = 0; i < dt2.Rows.Count; i++)
                     {
                        // cs is the zero-based sheet for row i, so row 49 is the first one on
                        // sheet 1.
                        cs = i/49;
                        SheetScript.Append("cWeb.SetCurSheet(" + cs + ");");

			        // Header cells are written only when a sheet receives its first row, so with
			        // no student rows the header stays empty too.
			        if(i % 49 == 0)
			        {
				        if(dt1.Rows.Count>0)
                        {
                            // Each value goes through JavaScriptStringEncode because it sits
                            // inside a single-quoted script literal; a quote in the data would
                            // otherwise end the literal and break the script.
                            SheetScript.Append("cWeb.SetCellString(3,4," + cs + ",'" + HttpUtility.JavaScriptStringEncode(dt1.Rows[0]["kcbh"].ToString()) + "'); " );
                            SheetScript.Append("cWeb.SetCellString(7,4," + cs + ",'" + HttpUtility.JavaScriptStringEncode(dt1.Rows[0]["kcmc"].ToString().Trim()) + "'); " );
                            SheetScript.Append("cWeb.SetCellString(16,4," + cs + ",'" + HttpUtility.JavaScriptStringEncode(dt1.Rows[0]["kczxs"].ToString()) + "'); " );
                            SheetScript.Append("cWeb.SetCellString(19,4," + cs + ",'" + HttpUtility.JavaScriptStringEncode(dt1.Rows[0]["kcxf"].ToString()) + "'); " );
                            SheetScript.Append("cWeb.SetCellString(3,5," + cs + ",'" + HttpUtility.JavaScriptStringEncode(dt1.Rows[0]["xymc"].ToString()) + "'); " );
                            SheetScript.Append("cWeb.SetCellString(13,5," + cs + ",'" + HttpUtility.JavaScriptStringEncode(dt1.Rows[0]["jsxm"].ToString()) + "'); " );
                            SheetScript.Append("cWeb.SetCellString(17,5," + cs + ",'" + HttpUtility.JavaScriptStringEncode(dt1.Rows[0]["jszc"].ToString()) + "'); " );
                            SheetScript.Append("cWeb.SetCellString(3,6," + cs + ",'" + HttpUtility.JavaScriptStringEncode(dt1.Rows[0]["bjmc"].ToString()) + "'); " );
				        }
			        }
			         // Student rows start at sheet row 8, below the header; i = 50 gives cs 1 and
			         // k 9.
			         k=8+i % 49;
                    SheetScript.Append("cWeb.SetCellString(2," + k + "," + cs + ",'" + HttpUtility.JavaScriptStringEncode(dt2.Rows[i]["zymc"].ToString()) + "'); " );
                    SheetScript.Append("cWeb.SetCellString(6," + k + "," + cs + ",'" + HttpUtility.JavaScriptStringEncode(dt2.Rows[i]["xh"].ToString()) + "'); " );
			        SheetScript.Append("cWeb.SetCellString(8," + k + "," + cs + ",'" + HttpUtility.JavaScriptStringEncode(dt2.Rows[i]["xm"].ToString()) + "'); " );
			        SheetScript.Append("cWeb.SetCellString(13," + k + "," + cs + ",'" + HttpUtility.JavaScriptStringEncode(dt2.Rows[i]["khxs"].ToString()) + "'); " );
			        SheetScript.Append("cWeb.SetCellString(14," + k + "," + cs + ",'" + HttpUtility.JavaScriptStringEncode(dt2.Rows[i]["pscj"].ToString()) + "'); " );
			        SheetScript.Append("cWeb.SetCellString(15," + k + "," + cs + ",'" + HttpUtility.JavaScriptStringEncode(dt2.Rows[i]["qmcj"].ToString()) + "'); " );
			        SheetScript.Append("cWeb.SetCellString(16," + k + "," + cs + ",'" + HttpUtility.JavaScriptStringEncode(dt2.Rows[i]["cj"].ToString()) + "'); " );
			        SheetScript.Append("cWeb.SetCellString(18," + k + "," + cs + ",'" + HttpUtility.JavaScriptStringEncode(dt2.Rows[i]["cjsx"].ToString()) + "'); " );
                          }
                     }
                     else
                     {
                     // Same layout as the branch above without pscj and qmcj, for the bjcjddy
                     // template.
                     for (i = 0; i < dt2.Rows.Count; i++)
                     {
                        cs = i/49;
                        SheetScript.Append("cWeb.SetCurSheet(" + cs + ");");

			        if(i % 49 == 0)
			        {
				        if(dt1.Rows.Count>0)
                        {
                            SheetScript.Append("cWeb.SetCellString(3,4," + cs + ",'" + HttpUtility.JavaScriptStringEncode(dt1.Rows[0]["kcbh"].ToString()) + "'); " );
                            SheetScript.Append("cWeb.SetCellString(7,4," + cs + ",'" + HttpUtility.JavaScriptStringEncode(dt1.Rows[0]["kcmc"].ToString().Trim()) + "'); " );
                            SheetScript.Append("cWeb.SetCellString(15,4," + cs + ",'" + HttpUtility.JavaScriptStringEncode(dt1.Rows[0]["kczxs"].ToString()) + "'); " );
                            SheetScript.Append("cWeb.SetCellString(18,4," + cs + ",'" + HttpUtility.JavaScriptStringEncode(dt1.Rows[0]["kcxf"].ToString()) + "'); " );
                            SheetScript.Append("cWeb.SetCellString(3,5," + cs + ",'" + HttpUtility.JavaScriptStringEncode(dt1.Rows[0]["xymc"].ToString()) + "'); " );
                            SheetScript.Append("cWeb.SetCellString(9,5," + cs + ",'" + HttpUtility.JavaScriptStringEncode(dt1.Rows[0]["jsxm"].ToString()) + "'); " );
                            SheetScript.Append("cWeb.SetCellString(16,5," + cs + ",'" + HttpUtility.JavaScriptStringEncode(dt1.Rows[0]["jszc"].ToString()) + "'); " );
                            SheetScript.Append("cWeb.SetCellString(3,6," + cs + ",'" + HttpUtility.JavaScriptStringEncode(dt1.Rows[0]["bjmc"].ToString()) + "'); " );
				        }
			        }
			         k=8+i % 49;
                    SheetScript.Append("cWeb.SetCellString(2," + k + "," + cs + ",'" + HttpUtility.JavaScriptStringEncode(dt2.Rows[i]["zymc"].ToString()) + "'); " );
                    SheetScript.Append("cWeb.SetCellString(6," + k + "," + cs + ",'" + HttpUtility.JavaScriptStringEncode(dt2.Rows[i]["xh"].ToString()) + "'); " );
			        SheetScript.Append("cWeb.SetCellString(8," + k + "," + cs + ",'" + HttpUtility.JavaScriptStringEncode(dt2.Rows[i]["xm"].ToString()) + "'); " );
			        SheetScript.Append("cWeb.SetCellString(13," + k + "," + cs + ",'" + HttpUtility.JavaScriptStringEncode(dt2.Rows[i]["khxs"].ToString()) + "'); " );
			        SheetScript.Append("cWeb.SetCellString(15," + k + "," + cs + ",'" + HttpUtility.JavaScriptStringEncode(dt2.Rows[i]["cj"].ToString()) + "'); " );
			        SheetScript.Append("cWeb.SetCellString(17," + k + "," + cs + ",'" + HttpUtility.JavaScriptStringEncode(dt2.Rows[i]["cjsx"].ToString()) + "'); " );
                          }
                     }
                          // Print setup and preview come only after every sheet is filled, and
                          // only when bj was given.
                          SheetScript.Append("cWeb.PrintSetSheetOpt(3);");
                   SheetScript.Append("cWeb.PrintPreview(0,0);");
}
                // Runs whether or not bj was given, so a later print without the flag being set
                // again uses the bjcjddy template.
                Session.Remove("sfdypscj");
        }
	}
}
