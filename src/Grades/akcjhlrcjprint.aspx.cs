/*
 * On each load, builds a client script in stmp that drives a cell-report control, cWeb. The script
 * opens the akcjhlrcj.cll template, adds sheets so each holds 44 rows, and writes header cells
 * plus one line per row before opening print preview. Rows come from BuildSQL, which filters on
 * Session keys "kcbh", "nj" and "termcode", all of which must already be set. Nothing here writes
 * stmp to the response.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Belbedor.Common;
using GmisData;
using System.Text;

namespace Gmis.Grades
{
    public class akcjhlrcjprint : PageBase
    {
        #region 窗体控件变量定义
        /// <summary>
        /// This query runs when the page object is constructed, before OnInit.
        /// </summary>
        DataTable dt2= SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, "select * from syspara").Tables[0];
        /// <summary>
        /// Counters shared by the loops in Page_Load: m and y split the row count by 44, n is the
        /// sheet index and j is the grid row or loop index.
        /// </summary>
        private int m=0;
        private int n=0;
        private int y=0;
        private int i=0;
        private int j=0;
        protected System.Text.StringBuilder stmp = new StringBuilder();      // 定义一个变量，来存放send 到  前端的 excil 程序
        #endregion 上面为控件变量定义，下面为加载控件
        #region 窗体基础方法
        #region 窗体载入事件
        //===================================================================
        // Page_Load方法 窗体初始加载的动作在此方法中定义
        //===================================================================
        private void Page_Load(object sender, System.EventArgs e)
        {
            stmp.Append("  cWeb.Login( 'REGISTERED_NAME','','LICENSE_ID','LICENSE_SERIAL');");
			DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL(false)).Tables[0];	
			stmp.Append("cWeb.OpenFile('" + PageBase.UrlBase + "/celltemplate/akcjhlrcj.cll','');");
			if (dt.Rows.Count > 0)
			{
				// Example: 100 rows give m=2 and y=12, so InsertSheet(1,2) and CopySheet for j=1,2
				// are emitted. With 88 rows, y=0 and m drops to 1, giving InsertSheet(1,1) and
				// CopySheet(1,0). With 30 rows, m=0 and no sheet calls are made.
				m=dt.Rows.Count/44;
				y=dt.Rows.Count%44;
				if(y>0)
				{
					if(m>0)stmp.Append("cWeb.InsertSheet(1,"+m+");");
					for(j=1;j<dt.Rows.Count/44+1;j++)
					{
						stmp.Append("cWeb.CopySheet("+j+",0);");   
					}
				}else
				{
				    if(m>0){m--; stmp.Append("cWeb.InsertSheet(1,"+m+");");}
					for(j=1;j<dt.Rows.Count/44;j++)
					{
						stmp.Append("cWeb.CopySheet("+j+",0);");   
					}
				}
					
				for(i=0;i<dt.Rows.Count;i++)
				{
					// Rows 0-43 go to sheet 0, rows 44-87 to sheet 1, and so on.
					n=i/44;
					
					stmp.Append("cWeb.SetCurSheet("+n+");");						
				    //表头信息
					if(i%44==0)
					{
						if(dt.Rows.Count>0)
						{
						// The header repeats on every sheet and always shows the first row's
						// course and the total row count, not the count on that sheet.
						stmp.Append("cWeb.SetCellString(3,4,"+n +",'"+JsText(dt.Rows[0]["kcbh"]) +"'); ");
						stmp.Append("cWeb.SetCellString(13,4,"+n +",'"+JsText(dt.Rows[0]["kcmc"]) +"'); ");
						stmp.Append("cWeb.SetCellString(3,5,"+n +",'"+dt.Rows.Count.ToString() +"'); ");
						stmp.Append("cWeb.SetCellString(6,51,"+n +",'"+DateTime.Now.ToString("yyyy年MM月dd日") +"'); ");
						}
						j=7+i;
					}
					
					// Grid row 7 to 50 within the sheet; for example i=45 gives n=1 and j=8.
					j=7+i%44;
					stmp.Append("cWeb.SetCellString(2,"+j +","+n+",'"+JsText(dt.Rows[i]["xh"]) +"'); ");  


					stmp.Append("cWeb.SetCellString(6,"+j +","+n+",'"+JsText(dt.Rows[i]["xm"]) +"'); ");  
					stmp.Append("cWeb.SetCellString(8,"+j +","+n+",'"+JsText(dt.Rows[i]["kcxf"]) +"'); ");  
					
					stmp.Append("cWeb.SetCellString(13,"+j +","+n+",'"+JsText(dt.Rows[i]["cj"]) +"'); ");  
					
					stmp.Append("cWeb.SetCellString(14,"+j +","+n+",'"+JsText(dt.Rows[i]["xklx"]) +"'); "); 
				}
			}	
			stmp.Append("cWeb.PrintSetSheetOpt(3);");
			stmp.Append("cWeb.PrintPreview(0,0);");
        }
        #endregion

        //转义SQL字符串中的单引号
        private static string SqlText(object value)
        {
            return value == null ? "" : value.ToString().Replace("'", "''");
        }

        //转义JavaScript字符串中的特殊字符
        private static string JsText(object value)
        {
            if (value == null) return "";
            string s = value.ToString();
            StringBuilder sb = new StringBuilder(s.Length);
            foreach (char c in s)
            {
                if (c == '\\' || c == '\'' || c == '"' || c == '<' || c == '>' || c == '&' || c < ' ' || c == '\u2028' || c == '\u2029')
                    sb.Append("\\u").Append(((int)c).ToString("x4"));
                else
                    sb.Append(c);
            }
            return sb.ToString();
        }

        public string BuildSQL(bool print)
        {
            // The join to py_cj on xh and kcbh yields one line per matching py_cj row, so a
            // student with several rows for the course appears several times unless the term
            // filter narrows it.
            string sql=" select a.id,a.xh,c.xm,a.kcbh,b.kcmc,a.kcxf,d.termcode,"+
                         "case a.xklx when '1' then'是' else '否' end xklx,d.xxxq,a.kclx,"+
                         " d.cj,a.bz,isnull(d.xwbj,0) as tjbj "+
            " from py_pyjh a " +
            " left join py_kc b on a.kcbh=b.kcbh"+
            " left outer join py_cj d on a.xh=d.xh and a.kcbh=d.kcbh "+
            " left join xj c on a.xh=c.xh   where 1=1 ";			
        
			// A missing Session["kcbh"], "nj" or "termcode" makes ToString throw.
			sql=sql+" and a.kcbh='"+ SqlText(Session["kcbh"].ToString()) +"'";
			if(Session["nj"].ToString()!="") sql=sql+ " and c.nj='"+SqlText(Session["nj"].ToString())+"'";
			sql+=" and c.status='1' ";
			// A term keeps only py_cj rows from that term and only students who have a py_cj row
			// for this course in that term.
			if(Session["termcode"].ToString()!="")sql+=" and d.termcode='"+SqlText(Session["termcode"].ToString())+"' and a.xh in (select xh from py_cj where termcode='"+SqlText(Session["termcode"].ToString())+"' and kcbh='"+SqlText(Session["kcbh"].ToString())+"')";
			return sql=sql+" order by a.xklx desc,a.xh ";
		
		}

        #endregion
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
