/*
 * Builds in stmp a client-side script that prints one cjd_ss.cll sheet for each id in
 * Session["ssscjdprintid"]. For each id it loads an xjDetails record through Student2.GetDetails
 * and queries passed courses, split by xwk into a left list (xwk='1') and a right list (all
 * others). It also maps the cjsx='1' row to a text grade and sums credits. It then writes the
 * header cells, both lists from row 7 down, the row-hiding call and the credit totals. The title
 * depends on Session["ssscjddylb"], and the id key is removed once every id is processed.
 */
namespace Gmis.DeclarationPages
{
    using System;
    using System.Data;
    using System.Web;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using LogicLayer;
    using GmisData;
    using Nsoft.Common;
    using System.Text;

    public partial class bdsqwsmd_dwprint : Nsoft.Common.PageBase
    {
        protected DataSet ds;
        protected System.Text.StringBuilder stmp = new StringBuilder();
        private void Page_Load(object sender, System.EventArgs e)
        {   
            int ik,ij,ilb;
            xjDetails xjdetail;
            Student2 xjdata=new Student2();
            DataSet ds,ds1;
            string strPY;
            CultivationMajor pyzy=new CultivationMajor();
            PY_ZYDetails pyzydetail;
            if (Session["ssscjdprintid"]==null)
                return;
            string[] iValue = Session["ssscjdprintid"].ToString().Split(',');
            stmp.Append("  cWeb.Login( 'REPORT_LICENSEE','','SERIAL_NUMBER','LICENSE_KEY');");
            for (int i=0;i<iValue.Length;i++) 
            {
                xjdetail=xjdata.GetDetails(iValue[i]);
                pyzydetail=pyzy.GetDetails(xjdetail.zydm);
                // The left list holds xwk='1' courses with cj>=60, excluding kcbh '1000'. cj
                // becomes '免修' when kslx='3'; otherwise it is the score rounded to an integer, so
                // 84.6 prints as 85.
                ds=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text," select a.kcbh,b.kcmc,xxxq,case when kslx='3' then '免修' else  convert(varchar,convert(int,round(cj,0))) end cj,a.kcxf,cjsx,kslx,xklx,convert(int,gghcj) gghcj,xwbj,xwk from py_cj a join py_kc b on a.kcbh=b.kcbh where xh='"+iValue[i].Replace("'","''")+"' and xwk='1' and cj>=60 and a.kcbh<>'1000' ");
                // The right list holds every other xwk value with cj>=60; this query has no kcbh
                // '1000' condition.
                ds1=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text," select a.kcbh,b.kcmc,xxxq,case when kslx='3' then '免修' else  convert(varchar,convert(int,round(cj,0))) end cj,a.kcxf,cjsx,kslx,xklx,convert(int,gghcj) gghcj,xwbj,xwk from py_cj a join py_kc b on a.kcbh=b.kcbh where xh='"+iValue[i].Replace("'","''")+"' and xwk<>'1'  and cj>=60 ");
                // Maps the cjsx='1' score: 90, 80, 70 and 60 give the four graded texts. Any other
                // value, or a null (treated as 50), gives '未通过'. If the scalar comes back null,
                // IsNull also supplies '未通过'.
                strPY=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select case when isnull(cj,50)='90' then '优(2学分)' when isnull(cj,50)='80' then '良(2学分)' when isnull(cj,50)='70' then '中(2学分)' when isnull(cj,50)='60' then '合格(2学分)' else '未通过' end cj from py_cj where xh='"+iValue[i].Replace("'","''")+"' and cjsx='1'"),"未通过").ToString() ; 
                // A SELECT made only of scalar subqueries returns exactly one row, so dt.Rows[0]
                // exists; a sum is NULL when no course matches. BXXF sums the xwk='1' credits.
                // XXXF sums the xwk='0' credits, excluding kcbh codes starting with 'T'. YXZXF
                // sums all passed credits except kcbh '1000' and the 'T' codes.
                string strSQL="SELECT (SELECT SUM(KCXF) FROM PY_CJ WHERE XH='"+ iValue[i].Replace("'","''") +"' AND KCBH<>'1000' AND XWK='1' and cj>=60) BXXF,";
                strSQL=strSQL+"(SELECT SUM(KCXF) FROM PY_CJ WHERE XH='"+ iValue[i].Replace("'","''") +"' AND KCBH<>'1000' AND XWK='0' AND LEFT(KCBH,1)<>'T' and cj>=60) XXXF,";
                strSQL=strSQL+"(SELECT SUM(KCXF) FROM PY_CJ WHERE XH='"+ iValue[i].Replace("'","''") +"' AND KCBH<>'1000' AND LEFT(KCBH,1)<>'T' and cj>=60) YXZXF";
                DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strSQL).Tables[0];
                
                stmp.Append("cWeb.OpenFile('"+UrlBase+"/celltemplate/cjd_ss.cll','');");
                stmp.Append(" cWeb.SetCellString(2,3,0,'学号："+JsString(xjdetail.xh+"")+"    姓名："+JsString(xjdetail.xm+"")+"'); ");
				// Session["ssscjddylb"] equal to '答辩' selects the 答辩 title. Any other value,
				// including a missing key, selects 存档.
				if (ts.IsNull(Session["ssscjddylb"],"").ToString()=="答辩")
					stmp.Append(" cWeb.SetCellString(2,2,0,'硕士研究生成绩单（答辩）'); ");
				else
					stmp.Append(" cWeb.SetCellString(2,2,0,'硕士研究生成绩单（存档）'); ");

				string year=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xz from py_zy where zydm='"+(xjdetail.zydm+"").Replace("'","''")+"'"),"").ToString();
                stmp.Append(" cWeb.SetCellString(9,3,0,'"+JsString(xjdetail.xb+"")+"'); ");
                stmp.Append(" cWeb.SetCellString(6,3,0,'"+JsString(CommonData.GetYx(xjdetail.yxsh)+"")+"'); ");
                stmp.Append(" cWeb.SetCellString(6,4,0,'"+JsString(CommonData.GetZy(xjdetail.zydm)+"")+"'); ");                
                stmp.Append(" cWeb.SetCellString(9,4,0,'"+JsString(year)+"年'); ");
                // If DateTime.Parse rejects rxrq, cell (2,4) is skipped and the rest of the sheet
                // is still built.
                try
                {
                    stmp.Append(" cWeb.SetCellString(2,4,0,'入学年月："+DateTime.Parse(xjdetail.rxrq).ToString("yyyy年MM月")+"'); ");
                }
                catch
                {
                    
                }
                ilb=0;
                // The left list goes to columns 2–5 from row 7 down. The credit is written as an
                // unquoted number, and only when kcxf is not empty.
                foreach (DataRow dtrow in ds.Tables[0].Rows)
                {
                    ij=ilb+7;
                    stmp.Append(" cWeb.SetCellString(2,"+ij+",0,'"+JsString(dtrow["kcmc"].ToString())+"'); ");
                    if (dtrow["kcxf"].ToString() != "")
                        stmp.Append(" cWeb.SetCellDouble(3,"+ij+",0,"+dtrow["kcxf"].ToString()+"); ");
                    stmp.Append(" cWeb.SetCellString(4,"+ij+",0,'"+JsString(dtrow["xxxq"].ToString())+"'); ");
                    stmp.Append(" cWeb.SetCellString(5,"+ij+",0,'"+JsString(dtrow["cj"].ToString())+"'); ");                    
                    ilb=ilb+1;
                }
                ik=0;
                foreach (DataRow dtrow in ds1.Tables[0].Rows)
                {
                    ij=ik+7;
                    stmp.Append(" cWeb.SetCellString(6,"+ij+",0,'"+JsString(dtrow["kcmc"].ToString())+"'); ");
                    if (dtrow["kcxf"].ToString() != "")
                        stmp.Append(" cWeb.SetCellDouble(7,"+ij+",0,"+dtrow["kcxf"].ToString()+"); ");
                    stmp.Append(" cWeb.SetCellString(8,"+ij+",0,'"+JsString(dtrow["xxxq"].ToString())+"'); ");
                    stmp.Append(" cWeb.SetCellString(9,"+ij+",0,'"+JsString(dtrow["cj"].ToString())+"'); ");      
                    ik=ik+1;
                }
                // ij is the first row below the longer list. For example, 5 left rows and 8 right
                // rows use rows 7–14, so ij is 15, and ij and 36 are passed to SetRowHidden.
                ij=((ik>=ilb?ik:ilb)+7);
                stmp.Append(" cWeb.SetRowHidden("+ij+",36);");
                stmp.Append(" cWeb.SetCellString(3,38,0,'"+JsString(strPY)+"'); ");
                stmp.Append(" cWeb.SetCellString(3,37,0,'"+dt.Rows[0]["bxxf"].ToString()+"'); ");
                stmp.Append(" cWeb.SetCellString(7,37,0,'"+dt.Rows[0]["xxxf"].ToString()+"'); ");
                // zxf is looked up in py_pyfa_m by the student's zydm, xsfl, yxsh and nj (matched
                // as nd). With no match the cell gets an empty string.
                string xfz=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select zxf from py_pyfa_m where zydm='"+(xjdetail.zydm+"").Replace("'","''")+"' and xsfl='"+(xjdetail.xsfl+"").Replace("'","''")+"' and nd='"+(xjdetail.nj+"").Replace("'","''")+"' and yxsh='"+(xjdetail.yxsh+"").Replace("'","''")+"'"),"").ToString();
                stmp.Append(" cWeb.SetCellString(3,39,0,'"+JsString(xfz.ToString())+"'); ");
                decimal lastxf;
                // A null YXZXF counts as 0. lastxf adds 2 credits unless the grade text is '未通过';
                // for example, YXZXF 30 with '良(2学分)' gives 32.
                decimal yxzxf=dt.Rows[0].IsNull("yxzxf")?0:decimal.Parse(dt.Rows[0]["yxzxf"].ToString());
                if (strPY=="未通过")
                    lastxf=yxzxf;
                else
                    lastxf=yxzxf+2;
                stmp.Append(" cWeb.SetCellString(3,40,0,'"+lastxf.ToString()+"'); ");
                stmp.Append("cWeb.PrintPreview(0,0);");
            }
            // Removing the key makes a reload return early, leaving stmp empty.
            Session.Remove("ssscjdprintid");
        }

        /// <summary>
        /// Escapes text for a single-quoted script string. Numeric values such as kcxf, bxxf, xxxf
        /// and lastxf are appended without it.
        /// </summary>
        private static string JsString(string value)
        {
            if (value == null) return "";
            return value.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\"", "\\\"")
                .Replace("\r", "\\r").Replace("\n", "\\n").Replace("<", "\\x3c").Replace(">", "\\x3e")
                .Replace("\u2028", "\\u2028").Replace("\u2029", "\\u2029");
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
        ///		设计器支持所需的方法 - 不要使用代码编辑器修改
        ///		此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {    
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
    }
}
