/*
 * Builds a client-side script that fills and previews a printable transcript for each student
 * listed in session. The comma-separated ids in "zyxwsxscjdprintid" are handled one at a time. For
 * each one, student and major details are loaded, then degree courses, other passed courses, a
 * graded special item and credit totals are queried and written as cell commands into PrintScript,
 * against a template opened fresh for that student. A school code read from syspara decides which
 * of two summary layouts is filled and which is hidden. The three session keys are cleared
 * afterwards, so a reload finds no ids and emits nothing.
 */
using System;
using System.Data;
using LogicLayer;
using System.Text;
using GmisData;

namespace Gmis.Grades
{
	public class GradeReportPrint : Nsoft.Common.PageBase
	{
		protected System.Data.DataSet ResultData;
        
        private void Page_Load(object sender, System.EventArgs e)
        {
            string xh;
            int i,j;
            DataSet dsV;
            DataSet dsK;
            string CJ;
            xjDetails xjD;
            Student2 xj = new Student2();
            CultivationMajor zy=new CultivationMajor();
            string[] strArray;
            string gl;
            PY_ZYDetails zyD;
            // Without ids the handler returns before anything is appended, so PrintScript stays
            // empty.
            if (this.Session["zyxwsxscjdprintid"] == null) return;
            string xjid=this.Session["zyxwsxscjdprintid"].ToString();
            // Each element is used as the student number, both for GetDetails and in every
            // per-student query.
            strArray=xjid.Split(',');
            PrintScript.Append("  cWeb.Login( '东软通用报表系统','','LICENSE_USER','LICENSE_KEY_PLACEHOLDER');");
            string xxdm=SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xxdm from syspara").ToString();
            // Each pass opens the template, fills it and calls PrintPreview, so n ids produce n
            // previews in one script.
            for(int l=0;l<strArray.Length;l++)
            {
                xjD=xj.GetDetails(strArray[l]);
                zyD=zy.GetDetails(xjD.zydm);

                // Degree courses (xwk='1') with a score of at least 60, excluding course '1000';
                // the cj column holds the rounded integer score, or the exemption text when kslx
                // is '3'.
                dsV=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text," select a.kcbh,b.kcmc,xxxq,case when kslx='3' then '免修' else  convert(varchar,convert(int,round(cj,0))) end cj,a.kcxf,cjsx,kslx,xklx,convert(int,gghcj) gghcj,xwbj,xwk from py_cj a join py_kc b on a.kcbh=b.kcbh where xh='"+strArray[l]+"' and xwk='1' and cj>=60 and a.kcbh<>'1000' order by b.kclbm,a.kcbh ");
                // All other passed courses; unlike the degree query, this one does not exclude
                // course '1000'.
                dsK=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text," select a.kcbh,b.kcmc,xxxq,case when kslx='3' then '免修' else  convert(varchar,convert(int,round(cj,0))) end cj,a.kcxf,cjsx,kslx,xklx,convert(int,gghcj) gghcj,xwbj,xwk from py_cj a join py_kc b on a.kcbh=b.kcbh where xh='"+strArray[l]+"' and xwk<>'1'  and cj>=60  order by b.kclbm,a.kcbh ");

                // Maps the student's cjsx='1' score of 90, 80, 70 or 60 to a grade label worth 2
                // credits; any other score, a null score (treated as 50) or no row at all yields
                // the fallback text, which later code checks before adding those 2 credits.
                CJ=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text,"select case when isnull(cj,50)='90' then '优(2学分)' when isnull(cj,50)='80' then '良(2学分)' when isnull(cj,50)='70' then '中(2学分)' when isnull(cj,50)='60' then '合格(2学分)' else '未通过' end cj from py_cj where xh='"+strArray[l]+"' and cjsx='1'"),"未通过").ToString();

                // BXXF sums the credits of degree courses, XXXF those of xwk='0' courses whose
                // code does not start with 'T', and YXZXF all passed credits except course '1000'
                // and 'T' courses; each sum is null when no row matches.
                gl="SELECT (SELECT SUM(KCXF) FROM PY_CJ WHERE XH='"+strArray[l]+"' AND KCBH<>'1000' AND XWK='1' and cj>=60) BXXF,";
                gl=gl+"(SELECT SUM(KCXF) FROM PY_CJ WHERE XH='"+strArray[l]+"' AND KCBH<>'1000' AND XWK='0' AND LEFT(KCBH,1)<>'T' and cj>=60) XXXF,";
                gl=gl+"(SELECT SUM(KCXF) FROM PY_CJ WHERE XH='"+strArray[l]+"' AND KCBH<>'1000' AND LEFT(KCBH,1)<>'T' and cj>=60) YXZXF";

                DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,gl).Tables[0];

                // Reopening the template for each student clears the cells written for the
                // previous one.
                PrintScript.Append("cWeb.OpenFile('"+Nsoft.Common.PageBase.UrlBase+"/celltemplate/cjd_zyxws.cll','');" );
                // Database values go through JsEscape because they are embedded in single-quoted
                // JavaScript strings.
                PrintScript.Append(" cWeb.SetCellString(2,3,0,'学号："+JsEscape(xjD.xh+"")+"    姓名："+JsEscape(xjD.xm+"")+"'); ");
                // The title cell joins the degree type from session with one of two suffixes,
                // chosen by whether "zyxwscjddylb" equals "答辩".
                if(ts.IsNull(this.Session["zyxwscjddylb"],"").ToString()=="答辩")
                    PrintScript.Append(" cWeb.SetCellString(2,2,0,'"+this.Session["zyxwsxwlx"].ToString()+"成绩单（答辩）'); ");
                else
                    PrintScript.Append(" cWeb.SetCellString(2,2,0,'"+this.Session["zyxwsxwlx"].ToString()+"成绩单（存档）'); ");
                string xz=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text,"select xz from xk_sbxwzy where xwzydm='"+xjD.zydm+"'"),"").ToString();
                PrintScript.Append(" cWeb.SetCellString(9,3,0,'"+JsEscape(xjD.xb+"")+"'); ");
                PrintScript.Append(" cWeb.SetCellString(6,3,0,'"+JsEscape(CommonData.GetYx(xjD.yxsh)+"")+"'); ");
                PrintScript.Append(" cWeb.SetCellString(6,4,0,'"+JsEscape(CommonData.GetSbxwzy(xjD.zydm)+"")+"'); ");
                // Student category "8" gets a different label for the major cell.
                if (xjD.xslb=="8")
                    PrintScript.Append(" cWeb.SetCellString(3,4,0,'工程领域："+"'); ");
                else
                    PrintScript.Append(" cWeb.SetCellString(3,4,0,'专业："+"'); ");
                PrintScript.Append(" cWeb.SetCellString(9,4,0,'"+JsEscape(xz)+"年'); ");
                // A missing or unparsable enrolment date leaves cell (2,4) empty instead of
                // stopping the transcript.
                try
                {
                    PrintScript.Append(" cWeb.SetCellString(2,4,0,'入学年月："+DateTime.Parse(xjD.rxrq).ToString("yyyy年MM月")+"'); ");
                }
                catch{}
                j=0;

                // Degree courses fill columns 2–5 from row 7 downwards, and j ends as their count.
                foreach(DataRow dr in dsV.Tables[0].Rows)
                {
                    i=j+7;
                    PrintScript.Append(" cWeb.SetCellString(2,"+i.ToString()+",0,'"+JsEscape(dr["kcmc"].ToString())+"'); ");
                    if (dr["kcxf"].ToString() != "")
                        PrintScript.Append(" cWeb.SetCellDouble(3,"+i.ToString()+",0,"+dr["kcxf"].ToString()+"); ");
                    PrintScript.Append(" cWeb.SetCellString(4,"+i.ToString()+",0,'"+JsEscape(dr["xxxq"].ToString())+"'); ");
                    PrintScript.Append(" cWeb.SetCellString(5,"+i.ToString()+",0,'"+JsEscape(dr["cj"].ToString())+"'); ");
                    j++;
                }
                i=0;
                // Other courses fill columns 6–9 from row 7 in parallel, with i as their count.
                foreach(DataRow dr in dsK.Tables[0].Rows)
                {
                    PrintScript.Append(" cWeb.SetCellString(6,"+(i+7).ToString()+",0,'"+JsEscape(dr["kcmc"].ToString())+"'); ");
                    if (dr["kcxf"].ToString() != "")
                        PrintScript.Append(" cWeb.SetCellDouble(7,"+(i+7).ToString()+",0,"+dr["kcxf"].ToString()+"); ");
                    PrintScript.Append(" cWeb.SetCellString(8,"+(i+7).ToString()+",0,'"+JsEscape(dr["xxxq"].ToString())+"'); ");
                    PrintScript.Append(" cWeb.SetCellString(9,"+(i+7).ToString()+",0,'"+JsEscape(dr["cj"].ToString())+"'); ");
                    i++;
                }
                // Rows below the longer list are hidden down to row 36; with 5 degree courses and
                // 8 others, j becomes 15 and rows 15–36 are hidden.
                j=(i>=j?i:j)+7;
                PrintScript.Append(" cWeb.SetRowHidden("+j.ToString()+",36);");
                // Two summary layouts share the template: this branch hides rows 41–45 and fills
                // rows 37–40, and the other branch does the reverse.
                if(xxdm!="10536")
                {
                    PrintScript.Append(" cWeb.SetRowHidden(41,45);");
                    PrintScript.Append(" cWeb.SetCellString(3,38,0,'"+CJ+"'); ");
                    PrintScript.Append(" cWeb.SetCellString(3,37,0,'"+dt.Rows[0]["bxxf"].ToString()+"'); ");
                    PrintScript.Append(" cWeb.SetCellString(7,37,0,'"+dt.Rows[0]["xxxf"].ToString()+"'); ");
                    // Required total credits come from the training-plan row matching the
                    // student's major, category, grade year and department, and the value is empty
                    // when no such row exists.
                    string gjxfjd=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select zxf from py_pyfa_m where zydm='"+xjD.zydm+"' and xsfl='"+xjD.xsfl+"' and nd='"+xjD.nj+"' and yxsh='"+xjD.yxsh+"'"),"").ToString();
                    PrintScript.Append(" cWeb.SetCellString(3,39,0,'"+gjxfjd.ToString()+"'); ");
                    try
                    {
                        // Row 40 shows YXZXF, plus 2 when the graded item passed; 30 credits and a
                        // pass give 32. A null YXZXF or a parse failure leaves the cell unset.
                        if(CJ=="未通过")
                        {
                            if(ts.IsNull(dt.Rows[0]["yxzxf"],"").ToString()!="")
                            {
                                decimal jdf=decimal.Parse(dt.Rows[0]["yxzxf"].ToString());
                                PrintScript.Append(" cWeb.SetCellString(3,40,0,'"+jdf.ToString()+"'); ");
                            }
                        }
                        else
                        {
                            if(ts.IsNull(dt.Rows[0]["yxzxf"],"").ToString()!="")
                            {
                                decimal jdf=decimal.Parse(dt.Rows[0]["yxzxf"].ToString())+2;
                                PrintScript.Append(" cWeb.SetCellString(3,40,0,'"+jdf.ToString()+"'); ");
                            }
                        }
                    }
                    catch{}
                }
                else
                {
                    // This layout also adds the proposal-report line on row 43 and counts it in
                    // the total.
                    PrintScript.Append(" cWeb.SetRowHidden(37,40);");
                    PrintScript.Append(" cWeb.SetCellString(3,42,0,'"+CJ+"'); ");
                    PrintScript.Append(" cWeb.SetCellString(3,41,0,'"+dt.Rows[0]["bxxf"].ToString()+"'); ");
                    PrintScript.Append(" cWeb.SetCellString(7,41,0,'"+dt.Rows[0]["xxxf"].ToString()+"'); ");
                    string gjxfjd=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select zxf from py_pyfa_m where zydm='"+xjD.zydm+"' and xsfl='"+xjD.xsfl+"' and nd='"+xjD.nj+"' and yxsh='"+xjD.yxsh+"'"),"").ToString();
                    PrintScript.Append(" cWeb.SetCellString(3,44,0,'"+gjxfjd.ToString()+"'); ");
                    // Counts as passed as soon as at least one py_ktbg row exists for the student.
                    string xfjdtg=SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select case when (select count(*) from py_ktbg where xh='"+xjD.xh+"')='0' then '未通过' else '通过（2学分）' end ktbg").ToString();
                    PrintScript.Append(" cWeb.SetCellString(3,43,0,'"+xfjdtg.ToString()+"'); ");
                    // The total starts at 0, so the 2-credit items still count when YXZXF is null:
                    // YXZXF of 30 with both items passed gives 34, and a null YXZXF with both
                    // passed gives 4.
                    decimal hjxfjd=0;
                    try
                    {
                        if(CJ=="未通过")
                        {
                            if(ts.IsNull(dt.Rows[0]["yxzxf"],"").ToString()!="")
                                hjxfjd=decimal.Parse(dt.Rows[0]["yxzxf"].ToString());
                        }
                        else
                        {
                            if(ts.IsNull(dt.Rows[0]["yxzxf"],"").ToString()!="")
                                hjxfjd=decimal.Parse(dt.Rows[0]["yxzxf"].ToString())+2;
                        }
                        if(xfjdtg!="未通过")
                            hjxfjd=hjxfjd+2;
                        PrintScript.Append(" cWeb.SetCellString(3,45,0,'"+hjxfjd.ToString()+"'); ");
                    }
                    catch{}
                }
                // Opens the print preview for this student before the loop moves to the next id.
                PrintScript.Append("cWeb.PrintPreview(0,0);" );
            }
            // Clearing the keys after the loop means each list of ids is printed only once.
            this.Session.Remove("zyxwsxscjdprintid");
            this.Session.Remove("zyxwscjddylb");
            this.Session.Remove("zyxwsxwlx");
        }

        /// <summary>
        /// Escapes text for a single-quoted JavaScript literal inside an HTML page. Backslashes go
        /// first so later escapes are not doubled, quotes and line breaks are escaped so the
        /// literal stays intact, and '&lt;' becomes \x3C so text such as "&lt;/script&gt;" cannot
        /// end the surrounding script block; null becomes "".
        /// </summary>
        private static string JsEscape(string s)
        {
            if (s == null) return "";
            return s.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\"", "\\\"")
                .Replace("\r", "\\r").Replace("\n", "\\n").Replace("<", "\\x3C");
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

        /// <summary>
        /// Created with each page instance, so every request starts with an empty script.
        /// </summary>
        protected System.Text.StringBuilder PrintScript = new System.Text.StringBuilder();
    
    }
}
