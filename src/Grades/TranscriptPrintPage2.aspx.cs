/*
 * Builds a client-side script that fills and previews a transcript report template for each
 * student number listed in the session. For every student it reads personal and major details,
 * passed degree and non-degree courses and credit totals. It then appends calls that write these
 * into fixed cells of the cjd_tdxl.cll template, followed by a print preview. Three session values
 * drive the run: the student list, the print type and a degree-type label. All three are removed
 * at the end, so a later request finds no list and prints nothing.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text;
using System.Data.SqlClient;
using GmisData;
using Nsoft.Common;

namespace Gmis.Grades
{
	/// <summary>
	/// TranscriptPrintPage2 的摘要说明。
	/// </summary>
	public class TranscriptPrintPage2 : PageBase
	{

		public TranscriptPrintPage2()
		{				  
			
		}

		/// <summary>
		/// Collects the whole script for the request in call order: one login first, then for each
		/// student an open, the cell writes and a preview.
		/// </summary>
		protected StringBuilder PrintScript=new StringBuilder();
		protected System.Data.DataSet ReportDataSet;

		//转义脚本字符串中的文本
		private static string JsText(string value)
		{
			if(value==null)
				return "";
			StringBuilder sb=new StringBuilder(value.Length);
			foreach(char c in value)
			{
				if(c=='\\' || c=='\'' || c=='"' || c=='<' || c=='>' || c=='&' || c<0x20 || c=='\u2028' || c=='\u2029')
					sb.AppendFormat("\\u{0:x4}",(int)c);
				else
					sb.Append(c);
			}
			return sb.ToString();
		}

		private void Page_Load(object sender, System.EventArgs e)
		{     
			//获得页面传值

			LogicLayer.Student2 xj=new LogicLayer.Student2();
			LogicLayer.CultivationMajor szy=new LogicLayer.CultivationMajor();

			// The session holds a comma-separated list of student numbers; the script prints one
			// filled template per student. A missing session key leaves the page empty.
			if(this.Session["tdxlsxscjdprintid"]==null) return;
			string sid=this.Session["tdxlsxscjdprintid"].ToString();
			string[] xhs=sid.Split(',');
			PrintScript.Append("  cWeb.Login( '东软通用报表系统','','LICENSE_ID','LICENSE_SERIAL_KEY');");
			for(int j=0;j<xhs.Length;j++)
			{
				LogicLayer.xjDetails xjinfo=xj.GetDetails(xhs[j]);
				LogicLayer.PY_ZYDetails zyinfo=szy.GetDetails(xjinfo.zydm);
				// Left-hand list: passed degree courses (xwk='1') except course 1000. The score is
				// rounded to a whole number, or shown as 免修 when kslx is '3'.
				DataSet ds=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text," select a.kcbh,b.kcmc,xxxq,case when kslx='3' then '免修' else  convert(varchar,convert(int,round(cj,0))) end cj,a.kcxf,cjsx,kslx,xklx,convert(int,gghcj) gghcj,xwbj,xwk from py_cj a join py_kc b on a.kcbh=b.kcbh where xh=@xh and xwk='1' and cj>=60 and a.kcbh<>'1000' ",new SqlParameter("@xh",xhs[j]));			//成绩信息
				// Right-hand list: every other passed course; course 1000 is not excluded here.
				DataSet ds2=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text," select a.kcbh,b.kcmc,xxxq,case when kslx='3' then '免修' else  convert(varchar,convert(int,round(cj,0))) end cj,a.kcxf,cjsx,kslx,xklx,convert(int,gghcj) gghcj,xwbj,xwk from py_cj a join py_kc b on a.kcbh=b.kcbh where xh=@xh and xwk<>'1'  and cj>=60 ",new SqlParameter("@xh",xhs[j]));			//成绩信息
				// Maps the score of the student's cjsx='1' row to a grade word: 90, 80, 70 or 60
				// give a grade with 2 credits, and a null score becomes 50 and prints 未通过. When no
				// row exists the default is also 未通过.
				string cjzh=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select case when isnull(cj,50)='90' then '优(2学分)' when isnull(cj,50)='80' then '良(2学分)' when isnull(cj,50)='70' then '中(2学分)' when isnull(cj,50)='60' then '合格(2学分)' else '未通过' end cj from py_cj where xh=@xh and cjsx='1'",new SqlParameter("@xh",xhs[j])),"未通过").ToString();				//成绩总和
				//计算所获学分
				string strxf="SELECT (SELECT SUM(KCXF) FROM PY_CJ WHERE XH=@xh AND KCBH<>'1000' AND XWK='1' and cj>=60) BXXF,";
				// bxxf sums degree-course credits, xxxf sums non-degree credits, and yxzxf sums
				// all credits. The last two skip codes starting with T, and all three skip course
				// 1000 and scores below 60. A sum over no rows is NULL and prints as an empty
				// cell.
				strxf=strxf+"(SELECT SUM(KCXF) FROM PY_CJ WHERE XH=@xh AND KCBH<>'1000' AND XWK='0' AND LEFT(KCBH,1)<>'T' and cj>=60) XXXF,";
				strxf=strxf+"(SELECT SUM(KCXF) FROM PY_CJ WHERE XH=@xh AND KCBH<>'1000' AND LEFT(KCBH,1)<>'T' and cj>=60) YXZXF";
				
				DataTable ds3=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strxf,new SqlParameter("@xh",xhs[j])).Tables[0];				
				//学生信息
				PrintScript.Append("cWeb.OpenFile('"+UrlBase+"/celltemplate/cjd_tdxl.cll','');");					//打开模板文件
				PrintScript.Append(" cWeb.SetCellString(2,3,0,'学号："+JsText(xjinfo.xh)+"    姓名："+JsText(xjinfo.xm)+"'); "); 

				string xslb;
				if(ts.IsNull(Session["tdxlscjddylb"],"").ToString()=="答辩")
					PrintScript.Append(" cWeb.SetCellString(2,2,0,'"+JsText(Session["tdxlsxwlx"].ToString())+"研究生成绩单（答辩）'); "); 
				else
					PrintScript.Append(" cWeb.SetCellString(2,2,0,'"+JsText(Session["tdxlsxwlx"].ToString())+"研究生成绩单（存档）'); "); 
				// The xz value of the student's major is printed as the study length, with 年
				// appended.
				xslb=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xz from xk_sbxwzy where xwzydm=@zydm",new SqlParameter("@zydm",ts.IsNull(xjinfo.zydm,""))),"").ToString();

				PrintScript.Append(" cWeb.SetCellString(9,3,0,'"+JsText(xjinfo.xb)+"'); "); 						//性别
				PrintScript.Append(" cWeb.SetCellString(6,3,0,'"+JsText(LogicLayer.CommonData.GetYx(xjinfo.yxsh))+"'); "); 				//院系
				PrintScript.Append(" cWeb.SetCellString(6,4,0,'"+JsText(LogicLayer.CommonData.GetZy(xjinfo.zydm))+"'); "); 				//专业名称
				if(xjinfo.xslb=="8")
					PrintScript.Append(" cWeb.SetCellString(3,4,0,'工程领域：'); "); 
				else
					PrintScript.Append(" cWeb.SetCellString(3,4,0,'专业：'); "); 
				
				PrintScript.Append(" cWeb.SetCellString(9,4,0,'"+JsText(xslb)+"年'); "); 						//学习年限
				try{
					// A missing or unparsable entry date throws inside this try and leaves the
					// cell blank instead of stopping the transcript.
					PrintScript.Append(" cWeb.SetCellString(2,4,0,'入学年月："+DateTime.Parse(xjinfo.rxrq).ToString("yyyy年MM月")+"'); "); 	//入学年月
				}
				catch{}

				// Course rows start at template row 7: the nth row of each list goes to row n+6,
				// degree courses in columns 2 to 5 and the others in columns 6 to 9.
				int i=0;
				int k=0;
				foreach(DataRow dr in ds.Tables[0].Rows)
				{
					k=i+7;
					PrintScript.Append(" cWeb.SetCellString(2,"+k.ToString()+",0,'"+JsText(dr["kcmc"].ToString())+"'); "); 				//课程名称
					if(dr["kcxf"].ToString()!="")
						PrintScript.Append(" cWeb.SetCellDouble(3,"+k.ToString()+",0,"+dr["kcxf"].ToString()+"); "); 				//课程学分
					PrintScript.Append(" cWeb.SetCellString(4,"+k.ToString()+",0,'"+JsText(dr["xxxq"].ToString())+"'); "); 					//学时
					PrintScript.Append(" cWeb.SetCellString(5,"+k.ToString()+",0,'"+JsText(dr["cj"].ToString())+"'); "); 				//成绩
					i=i+1;
				}

				int j1=0;
				foreach(DataRow dr in ds2.Tables[0].Rows)
				{
					k=j1+7;
					PrintScript.Append(" cWeb.SetCellString(6,"+k.ToString()+",0,'"+JsText(dr["kcmc"].ToString())+"'); "); 				//课程名称
					if(dr["kcxf"].ToString()!="")
						PrintScript.Append(" cWeb.SetCellDouble(7,"+k.ToString()+",0,"+dr["kcxf"].ToString()+"); "); 				//课程学分
					PrintScript.Append(" cWeb.SetCellString(8,"+k.ToString()+",0,'"+JsText(dr["xxxq"].ToString())+"'); "); 					//学时
					PrintScript.Append(" cWeb.SetCellString(9,"+k.ToString()+",0,'"+JsText(dr["cj"].ToString())+"'); "); 				//成绩
					j1=j1+1;
				}

				int k1=0;
				// k1 is the first row after the longer list; for example, 3 degree and 5 other
				// courses give k1 = 12.
				if (j1>= i)
					k1=j1+7;
				else
					k1=i+7;

				PrintScript.Append(" cWeb.SetRowHidden("+k1.ToString()+",36);");			//屏蔽补修课程，全部放到最后一行去
				PrintScript.Append(" cWeb.SetCellString(3,38,0,'"+JsText(cjzh)+"'); "); 				//成绩总和
				PrintScript.Append(" cWeb.SetCellString(3,37,0,'"+JsText(ds3.Rows[0]["bxxf"].ToString())+"'); "); 				//所获学分
				PrintScript.Append(" cWeb.SetCellString(7,37,0,'"+JsText(ds3.Rows[0]["xxxf"].ToString())+"'); "); 				//所获学分
				
				string sf_maxxf;				
				// Looks up the zxf total from py_pyfa_m for the student's zydm, xsfl, nj and yxsh,
				// and prints an empty string when nothing matches.
				sf_maxxf=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select zxf from py_pyfa_m where zydm=@zydm and xsfl=@xsfl and nd=@nd and yxsh=@yxsh",
					new SqlParameter("@zydm",ts.IsNull(xjinfo.zydm,"")),
					new SqlParameter("@xsfl",ts.IsNull(xjinfo.xsfl,"")),
					new SqlParameter("@nd",ts.IsNull(xjinfo.nj,"")),
					new SqlParameter("@yxsh",ts.IsNull(xjinfo.yxsh,""))),"").ToString();
				PrintScript.Append(" cWeb.SetCellString(3,39,0,'"+JsText(sf_maxxf.ToString())+"'); "); 				//所获学分

				//学位资格
				try
				{
					// A passed overall grade adds its 2 credits to yxzxf, so 30 becomes 32;
					// otherwise yxzxf is printed as is. A parse failure is swallowed and leaves
					// the cell blank.
					if(cjzh=="未通过")
					{
						if(ts.IsNull(ds3.Rows[0]["yxzxf"],"").ToString()!="")
						{
							decimal zxf=decimal.Parse(ds3.Rows[0]["yxzxf"].ToString());
							PrintScript.Append(" cWeb.SetCellString(3,40,0,'"+zxf.ToString()+"'); "); 
						}
					}
					else
					{
						if(ts.IsNull(ds3.Rows[0]["yxzxf"],"").ToString()!="")
						{
							decimal zxf=decimal.Parse(ds3.Rows[0]["yxzxf"].ToString())+2;
							PrintScript.Append(" cWeb.SetCellString(3,40,0,'"+zxf.ToString()+"'); "); 
						}
					}
				}
				catch
				{}
				PrintScript.Append("cWeb.PrintPreview(0,0);");				//直接打印
			}

			// Clearing the keys after the loop means a refresh returns early at the null check
			// instead of printing again.
			this.Session.Remove("tdxlsxscjdprintid");
			this.Session.Remove("tdxlscjddylb");
			this.Session.Remove("tdxlsxwlx");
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
