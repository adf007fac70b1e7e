/*
 * Builds one client script that fills a grade-sheet template and prints it, once for each student
 * id in a comma-separated session list, and then clears the session keys that drove it. Student
 * and major details come from helper classes. The course rows and credit totals come from the
 * three result tables of the p_xscjcx_proc stored procedure. Every text value passes through JsStr
 * before it goes into a single-quoted script string, and the calls for all students pile up in
 * stmp.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text;
using Nsoft.Common;
using LogicLayer;
using GmisData;
namespace Gmis.Grades
{
	/// <summary>
	/// bsscjdprint11 的摘要说明。
	/// </summary>
	public class bsscjdprint11 : PageBase
	{
		/// <summary>
		/// Holds the three result tables of p_xscjcx_proc for the student being printed, and is
		/// replaced on each pass of the loop.
		/// </summary>
		protected System.Data.DataSet dsXsInfo;

		/// <summary>
		/// Builds one client script in stmp that opens a template, fills it and prints it once for
		/// every id in Session["bsscjdprintid"]; both session keys are removed at the end, so a
		/// reload after that finds no id list and prints nothing.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// j counts the rows written from table 0 and i those from table 1. After both loops, j
			// is reused as the first row below the longer list.
			int i, j, rowIndex;
			xjDetails xj;
			Student2 xjinfo=new Student2() ;
			
			stmp.Append("  cWeb.Login( '东软通用报表系统','','LICENSE_ID','LICENSE_KEY');");
			
			CultivationMajor zy=new CultivationMajor();

			if(Session["bsscjdprintid"]==null)
				return;
			// Each comma-separated entry is handled as one student number, so "a,b" gives two
			// filled and printed sheets in the same script.
			string[] id=Session["bsscjdprintid"].ToString().Split(',');

			for(int k=0;k<id.Length;k++)
			{
				xj=xjinfo.GetDetails(id[k]);
				PY_ZYDetails zyinfo;
				zyinfo=zy.GetDetails(xj.zydm);

				SqlParameter[] IValues=new SqlParameter[2];
				IValues[0]=new SqlParameter("@xh", SqlDbType.NVarChar);
				IValues[1]=new SqlParameter("@lb", SqlDbType.NVarChar);
				IValues[0].Value=id[k].ToString();
				IValues[1].Value="0";

				dsXsInfo=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.StoredProcedure,"p_xscjcx_proc",IValues);
			
				// A major code of exactly three characters ending in "2", such as "012", selects
				// the cjd_sbld template, and every other code uses cjd_bs. The same test later
				// chooses the title and the layout of the totals.
				if (xj.zydm.ToString().Substring(xj.zydm.ToString().Length-1,1)=="2" &&xj.zydm.ToString().Length==3)
					stmp.Append("cWeb.OpenFile('"+ PageBase.UrlBase+"/celltemplate/cjd_sbld.cll','');" );
				else
					stmp.Append("cWeb.OpenFile('"+ PageBase.UrlBase+"/celltemplate/cjd_bs.cll','');" );


				stmp.Append(" cWeb.SetCellString(2,3,0,'学号："+JsStr(xj.xh)+"    姓名："+JsStr(xj.xm)+"'); ");
				// A missing session value counts as "", so only the exact value "答辩" picks the
				// first pair of titles and anything else gets the second pair.
				if(ts.IsNull(this.Session["bsscjddylb"],"").ToString()=="答辩")
				{
					if (xj.zydm.ToString().Substring(xj.zydm.ToString().Length-1,1)=="2" &&xj.zydm.ToString().Length==3)
						stmp.Append(" cWeb.SetCellString(2,2,0,'硕博连读研究生成绩单（答辩）'); ");
					else
						stmp.Append(" cWeb.SetCellString(2,2,0,'博士研究生成绩单（答辩）'); ");
				}
				else
				{
					if (xj.zydm.ToString().Substring(xj.zydm.ToString().Length-1,1)=="2" &&xj.zydm.ToString().Length==3)
						stmp.Append(" cWeb.SetCellString(2,2,0,'硕博连读研究生成绩单（存档）'); ");
					else
						stmp.Append(" cWeb.SetCellString(2,2,0,'博士研究生成绩单（存档）'); ");
				}
				string zyName=ts.IsNull(GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(),CommandType.Text,"select xzb from py_zy where zydm=@zydm",new SqlParameter("@zydm",xj.zydm)),"").ToString();
				stmp.Append(" cWeb.SetCellString(9,3,0,'"+JsStr(xj.xb)+"'); ");
				stmp.Append(" cWeb.SetCellString(6,3,0,'"+JsStr(CommonData.GetYx(xj.yxsh))+"'); ");
				stmp.Append(" cWeb.SetCellString(6,4,0,'"+JsStr(CommonData.GetZy(xj.zydm))+"'); ");
				stmp.Append(" cWeb.SetCellString(9,4,0,'"+JsStr(zyName)+"年'); ");
				try
				{
				  // If rxrq does not parse as a date, the exception is swallowed and the
				  // entry-date cell keeps whatever the template holds.
				  stmp.Append(" cWeb.SetCellString(2,4,0,'入学年月："+System.DateTime.Parse(xj.rxrq).ToString("yyyy年MM月")+"'); ");
				}
				catch
				{
				}
				
				j=0;
				foreach(DataRow row in dsXsInfo.Tables[0].Rows)
				{
					// Table 0 fills columns 2 to 5, one course per row from row 7: the first
					// course goes to row 7 and the fifth to row 11.
					i=j+7;

					stmp.Append(" cWeb.SetCellString(2,"+i.ToString()+",0,'"+JsStr(row["kcmc"])+"'); ");
					// Credits are written as a bare script number, so an empty kcxf value is
					// skipped rather than leaving the generated call without its argument.
					if(row["kcxf"].ToString()!="")
						stmp.Append(" cWeb.SetCellDouble(3,"+i.ToString()+",0,"+row["kcxf"].ToString()+"); ");
					stmp.Append(" cWeb.SetCellString(4,"+i.ToString()+",0,'"+JsStr(row["xxxq"])+"'); ");
					stmp.Append(" cWeb.SetCellString(5,"+i.ToString()+",0,'"+JsStr(row["cj"])+"'); ");

					j=j+1;
				}

				i=0;
				// Table 1 also starts at row 7 but fills columns 6 to 9, so the two lists sit side
				// by side and share rows.
				foreach(DataRow row in dsXsInfo.Tables[1].Rows)
				{
					rowIndex=i+7;

					stmp.Append(" cWeb.SetCellString(6,"+rowIndex.ToString()+",0,'"+JsStr(row["kcmc"])+"'); ");
					if(row["kcxf"].ToString()!="")
						stmp.Append(" cWeb.SetCellDouble(7,"+rowIndex.ToString()+",0,"+row["kcxf"].ToString()+"); ");
					stmp.Append(" cWeb.SetCellString(8,"+rowIndex.ToString()+",0,'"+JsStr(row["xxxq"])+"'); ");
					stmp.Append(" cWeb.SetCellString(9,"+rowIndex.ToString()+",0,'"+JsStr(row["cj"])+"'); ");

					i=i+1;
				
				}
					
				// Gives the first row below the longer column. With 5 rows in table 0 and 8 in
				// table 1, j becomes 8+7=15.
				j=(i>=j?i:j)+7;


				if (xj.zydm.ToString().Substring(xj.zydm.ToString().Length-1,1)=="2" &&xj.zydm.ToString().Length==3)
				{
					// Passes the first unused row and the fixed 36 to SetRowHidden. The totals
					// then go to fixed rows from 37 on, whatever the course count.
					stmp.Append(" cWeb.SetRowHidden("+j.ToString()+",36);");
					// Only this layout writes sjkcj at row 37, which moves the other totals one
					// row lower than in the else branch. Only the first row of table 2 is read.
					stmp.Append(" cWeb.SetCellString(3,37,0,'"+JsStr(dsXsInfo.Tables[2].Rows[0]["sjkcj"])+"'); ");
					stmp.Append(" cWeb.SetCellString(3,38,0,'"+JsStr(dsXsInfo.Tables[2].Rows[0]["yxxwxf"])+"'); ");
					stmp.Append(" cWeb.SetCellString(7,37,0,'"+JsStr(dsXsInfo.Tables[2].Rows[0]["yxfxwxf"])+"'); ");
					stmp.Append(" cWeb.SetCellString(3,39,0,'"+JsStr(dsXsInfo.Tables[2].Rows[0]["zxf"])+"'); ");
					stmp.Append(" cWeb.SetCellString(3,40,0,'"+JsStr(dsXsInfo.Tables[2].Rows[0]["yxzxf"])+"'); ");
					stmp.Append("cWeb.PrintSheet(0,0);");
				}
				else
				{
					stmp.Append(" cWeb.SetRowHidden("+j.ToString()+",36);");
					stmp.Append(" cWeb.SetCellString(3,37,0,'"+JsStr(dsXsInfo.Tables[2].Rows[0]["yxxwxf"])+"'); ");
					stmp.Append(" cWeb.SetCellString(7,37,0,'"+JsStr(dsXsInfo.Tables[2].Rows[0]["yxfxwxf"])+"'); ");
					stmp.Append(" cWeb.SetCellString(3,38,0,'"+JsStr(dsXsInfo.Tables[2].Rows[0]["zxf"])+"'); ");
					stmp.Append(" cWeb.SetCellString(3,39,0,'"+JsStr(dsXsInfo.Tables[2].Rows[0]["yxzxf"])+"'); ");
					stmp.Append("cWeb.PrintSheet(0,0);");
				}
			}
			
			// The label key is cleared too, so a later print run without it set falls back to the
			// second pair of titles.
			this.Session.Remove("bsscjddylb");
			this.Session.Remove("bsscjdprintid");
		}

		/// <summary>
		/// As an instance field it starts empty on every request, since each request gets a new
		/// page object.
		/// </summary>
		protected StringBuilder stmp=new StringBuilder();

		/// <summary>
		/// Escapes a value for a single-quoted script string, with null giving "". For example,
		/// a'b&lt;c becomes a\'b\x3cc. Encoding &lt;, &gt; and &amp; stops markup such as a closing
		/// script tag from ending the block early.
		/// </summary>
		private static string JsStr(object value)
		{
			string s=value==null?"":value.ToString();
			StringBuilder sb=new StringBuilder(s.Length);
			foreach(char c in s)
			{
				switch(c)
				{
					case '\\': sb.Append("\\\\"); break;
					case '\'': sb.Append("\\'"); break;
					case '"': sb.Append("\\\""); break;
					case '<': sb.Append("\\x3c"); break;
					case '>': sb.Append("\\x3e"); break;
					case '&': sb.Append("\\x26"); break;
					case '\r': sb.Append("\\r"); break;
					case '\n': sb.Append("\\n"); break;
					// U+2028 and U+2029 end a line inside a string literal in older JavaScript, so
					// they are escaped like \r and \n.
					case '\u2028': sb.Append("\\u2028"); break;
					case '\u2029': sb.Append("\\u2029"); break;
					default: sb.Append(c); break;
				}
			}
			return sb.ToString();
		}

		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET 窗体设计器所必需的。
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
