/*
 * Builds, for each student id in the session, a script of calls on a client-side cWeb object that
 * opens a cell template, fills it with that student's details and course grades, and prints it.
 * All calls are collected in the stmp field. Page_Load reads the id list and looks up each student
 * through Student2.GetDetails and the p_xscjcx_proc procedure. It picks the template and cell
 * layout from the student's xsfl and xslb values. JsText encodes each looked-up text before it is
 * placed inside a quoted script string.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Text;
using LogicLayer;
using GmisData;
using Nsoft.Common;
using Gmis;

namespace Gmis.Grades
{
	public class ssscjdprint11 : PageBase
	{
		/// <summary>
		/// Holds the p_xscjcx_proc result for the current id and is replaced on each pass; the code
		/// reads Tables[0] and Tables[1] as two course lists and the first row of Tables[2] as
		/// totals.
		/// </summary>
		protected DataSet dsXsInfo;
		private void Page_Load(object sender, System.EventArgs e)
		{
			// The session value must be set by the page that picks students, or the page stays
			// empty. It is a comma-separated list of student ids, and each id yields one printed
			// sheet.
			if(this.Session["ssscjdprintid"]==null) return;
			string xh = this.Session["ssscjdprintid"].ToString();
				
			// Split keeps empty entries, so "a,,b" gives three ids with an empty middle one, and
			// each of them goes through the loop.
			string[] xharr = xh.Split(',');
			Student2 xjjbxx = new Student2();
			CultivationMajor xylist=new CultivationMajor();
			// The login call is appended once, ahead of every per-student block.
			stmp.Append("  cWeb.Login( 'ExampleReports','','YOUR_LICENSE_ID','YOUR_LICENSE_KEY');");
			for(int i=0;i<xharr.Length;i++)
			{
                xjDetails xjjget = xjjbxx.GetDetails(xharr[i]); 
				SqlParameter[] parms = new SqlParameter[]{
					new SqlParameter("@xh",SqlDbType.VarChar),
					new SqlParameter("@lb",SqlDbType.VarChar)};
					parms[0].Value = xharr[i].ToString();
					parms[1].Value = "0"; //成绩来源类别  0 总成绩  1 考试阶段成绩
					
				dsXsInfo = SqlData.ExecuteDataset(
					DbConfig.GetSetting(),
					CommandType.StoredProcedure,"p_xscjcx_proc",parms); //显示成绩信息存储过程
				// Only xsfl values "10" and "40" add template and cell calls; for any other value
				// the pass appends just the PrintSheet call.
				if(xjjget.xsfl=="10")
				{
					// Within "10", an xslb other than "D" (compared after ToUpper, so "d" counts
					// as "D") uses cjd_ss.cll plus a title cell; "D" uses cjd_ss_dps.cll and sets
					// no title.
					if(xjjget.xslb.ToUpper()!="D")
					{
						stmp.Append("cWeb.OpenFile('"+PageBase.UrlBase+"/celltemplate/cjd_ss.cll','');");
						// Title cell (2,2) gets one of two titles, chosen by whether the session
						// value ssscjddylb reads 答辩.
						if(ts.IsNull(Session["ssscjddylb"],"").ToString()=="答辩")
							 stmp.Append(" cWeb.SetCellString(2,2,0,'硕士研究生成绩单（答辩）'); ");
						else
							stmp.Append(" cWeb.SetCellString(2,2,0,'硕士研究生成绩单（存档）'); ");
					}
					else
						stmp.Append("cWeb.OpenFile('"+PageBase.UrlBase+"/celltemplate/cjd_ss_dps.cll','');");
					stmp.Append(" cWeb.SetCellString(2,3,0,'学号："+ JsText(xjjget.xh) +"    姓名：" + JsText(xjjget.xm) +"'); ");
					// The xz value for the student's zydm, read from py_zy and printed with 年
					// appended in cell (9,4).
					string strpy =
						ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,
						"select xz from py_zy where zydm=@zydm",
						new SqlParameter[]{ new SqlParameter("@zydm", xjjget.zydm ?? "") }),"").ToString();
					stmp.Append(" cWeb.SetCellString(9,3,0,'"+ JsText(xjjget.xb) +"'); ");
					stmp.Append(" cWeb.SetCellString(6,3,0,'"+ JsText(CommonData.GetYx(xjjget.yxsh))+ "'); ");
					stmp.Append(" cWeb.SetCellString(6,4,0,'"+ JsText(CommonData.GetZy(xjjget.zydm))+ "'); ");
					stmp.Append(" cWeb.SetCellString(9,4,0,'"+ JsText(strpy) +"年'); ");
					// A missing or unparseable rxrq throws inside DateTime.Parse; the empty catch
					// skips only this cell, and the sheet continues.
					try
					{
						stmp.Append(" cWeb.SetCellString(2,4,0,'入学年月："+ DateTime.Parse(xjjget.rxrq).ToString("yyyy年MM月") +"'); ");
					}
					catch{}
					int j;
					int ixj = 0;
					// Tables[0] rows go down columns 2 to 5 from row 7, so 5 rows fill rows 7 to
					// 11, and ixj ends equal to the row count.
					foreach (DataRow dr in dsXsInfo.Tables[0].Rows)
					{
						j = ixj+7;
						stmp.Append(" cWeb.SetCellString(2,"+ j.ToString() + ",0,'"+ JsText(dr["kcmc"]) + "'); ");
						// An empty kcxf leaves the credit cell unset; otherwise the text is
						// written into the script as a bare number, so it must be numeric text.
						if(dr["kcxf"].ToString()!="")
							stmp.Append(" cWeb.SetCellDouble(3,"+ j.ToString() + ",0,"+ dr["kcxf"].ToString() + "); ");
						stmp.Append(" cWeb.SetCellString(4,"+ j.ToString() + ",0,'"+ JsText(dr["xxxq"]) + "'); ");
						stmp.Append(" cWeb.SetCellString(5,"+ j.ToString() + ",0,'"+ JsText(dr["cj"]) + "'); ");
						ixj = ixj + 1;
					}
					int l=0;
					// Tables[1] fills columns 6 to 9 alongside the first list, also starting at
					// row 7, counting in l.
					foreach (DataRow dr in dsXsInfo.Tables[1].Rows)
					{
						j = l + 7;
						stmp.Append(" cWeb.SetCellString(6,"+ j.ToString() + ",0,'"+ JsText(dr["kcmc"]) + "'); ");
						if(dr["kcxf"].ToString()!="")
							stmp.Append(" cWeb.SetCellDouble(7,"+ j.ToString() + ",0,"+ dr["kcxf"].ToString() + "); ");
						stmp.Append(" cWeb.SetCellString(8,"+ j.ToString() + ",0,'"+ JsText(dr["xxxq"]) + "'); ");
						stmp.Append(" cWeb.SetCellString(9,"+ j.ToString() + ",0,'"+ JsText(dr["cj"]) + "'); ");
						l = l + 1;
					}
                    // The first row below the longer list: 5 rows on the left and 3 on the right
                    // give 5+7 = 12, which is passed with 36 to SetRowHidden.
                    int row = (l >= ixj ? l : ixj) + 7;
					stmp.Append(" cWeb.SetRowHidden(" + row.ToString() +",36);");
					// The first row of Tables[2] is read directly, so the procedure must return
					// that table with at least one row for this branch.
					stmp.Append(" cWeb.SetCellString(3,37,0,'"+ JsText(dsXsInfo.Tables[2].Rows[0]["sjkcj"]) + "'); ");
					stmp.Append(" cWeb.SetCellString(3,38,0,'"+ JsText(dsXsInfo.Tables[2].Rows[0]["yxxwxf"]) + "'); ");
					stmp.Append(" cWeb.SetCellString(7,37,0,'"+ JsText(dsXsInfo.Tables[2].Rows[0]["yxfxwxf"]) +"'); ");
					stmp.Append(" cWeb.SetCellString(3,39,0,'"+ JsText(dsXsInfo.Tables[2].Rows[0]["zxf"])+ "'); ");
					stmp.Append(" cWeb.SetCellString(3,40,0,'"+ JsText(dsXsInfo.Tables[2].Rows[0]["yxzxf"]) +"'); ");
				}
				if(xjjget.xsfl=="40")
				{
					// Students with xsfl "40" use cjd_ss_pts.cll, with id and name in separate
					// cells and gzdw in (6,3).
					stmp.Append("cWeb.OpenFile('"+PageBase.UrlBase+"/celltemplate/cjd_ss_pts.cll','');");
					stmp.Append(" cWeb.SetCellString(3,3,0,'"+ JsText(xjjget.xh) +"'); ");
					stmp.Append(" cWeb.SetCellString(3,4,0,'"+ JsText(xjjget.xm) +"'); ");
					try
					{
						// Writes year, month and day here; a bad rxrq again skips just this cell.
						stmp.Append(" cWeb.SetCellString(6,4,0,'"+ DateTime.Parse(xjjget.rxrq).ToString("yyyy年MM月dd日") +"'); ");
					}
					catch{}
					stmp.Append(" cWeb.SetCellString(6,3,0,'"+ JsText(xjjget.gzdw) +"'); ");
					
					int j;
					int ixj = 0;
					foreach (DataRow dr in dsXsInfo.Tables[0].Rows)
					{
						j = ixj+7;
						stmp.Append(" cWeb.SetCellString(2,"+ j.ToString() + ",0,'"+ JsText(dr["kcbh"]) + "'); ");
						stmp.Append(" cWeb.SetCellString(5,"+ j.ToString() + ",0,'"+ JsText(dr["kcmc"]) + "'); ");
						if(dr["kcxf"].ToString()!="")
							stmp.Append(" cWeb.SetCellDouble(7,"+ j.ToString() + ",0,"+ dr["kcxf"].ToString() + "); ");
						stmp.Append(" cWeb.SetCellString(8,"+ j.ToString() + ",0,'"+ JsText(dr["xxxq"]) + "'); ");
						stmp.Append(" cWeb.SetCellString(9,"+ j.ToString() + ",0,'"+ JsText(dr["cj"]) + "'); ");
						ixj = ixj + 1;
					}
					// k starts at the Tables[0] count, so Tables[1] rows continue below in the
					// same columns: 4 rows in Tables[0] take rows 7 to 10, and the first Tables[1]
					// row lands on 11.
					int k=dsXsInfo.Tables[0].Rows.Count;
					foreach (DataRow dr in dsXsInfo.Tables[1].Rows)
					{
						j = k+7;
						stmp.Append(" cWeb.SetCellString(2,"+ j.ToString() + ",0,'"+ JsText(dr["kcbh"]) + "'); ");
						stmp.Append(" cWeb.SetCellString(5,"+ j.ToString() + ",0,'"+ JsText(dr["kcmc"]) + "'); ");
						if(dr["kcxf"].ToString()!="")
							stmp.Append(" cWeb.SetCellDouble(7,"+ j.ToString() + ",0,"+ dr["kcxf"].ToString() + "); ");
						stmp.Append(" cWeb.SetCellString(8,"+ j.ToString() + ",0,'"+ JsText(dr["xxxq"]) + "'); ");
						stmp.Append(" cWeb.SetCellString(9,"+ j.ToString() + ",0,'"+ JsText(dr["cj"]) + "'); ");
						k = k + 1;
					}
				}	
				// Each id ends with its own PrintSheet call, after all of its cells are set.
				stmp.Append("cWeb.PrintSheet(0,0);");
			}		
			// The id list is removed after use, so a reload finds no session value and stays empty.
			Session.Remove("ssscjdprintid");
		}

	    /// <summary>
	    /// Collects the whole script for this request; ASP.NET builds a new page object per
	    /// request, so it starts empty each time.
	    /// </summary>
	    protected System.Text.StringBuilder stmp = new System.Text.StringBuilder();

		private static string JsText(object value)
		{
			string s = value == null ? "" : value.ToString();
			StringBuilder sb = new StringBuilder(s.Length);
			foreach (char c in s)
			{
				if (c < 0x20 || c == '\'' || c == '"' || c == '\\' || c == '<' || c == '>' || c == '&' || c == '\u2028' || c == '\u2029')
					sb.Append("\\u").Append(((int)c).ToString("x4"));
				else
					sb.Append(c);
			}
			return sb.ToString();
		}
		/// <summary>
		/// Hooks Page_Load to the Load event before base.OnInit runs.
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}
		
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
	}
}
