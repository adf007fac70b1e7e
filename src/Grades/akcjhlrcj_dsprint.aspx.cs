/*
 * Builds a JavaScript string in stmp that drives a report object named cWeb. The script opens the
 * akcjhlrcj_ds.cll template, makes one sheet per 44 rows, fills header and student cells, and
 * opens print preview. The rows come from the SQL text in session "sql", and the teacher name from
 * py_rkjs for the logged-in user. The session keys nj, kcbh, termcode and sql are removed at the
 * end, so the caller has to store "sql" again before each request.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text;
using GmisData;
using Nsoft.Common;


namespace Gmis.Grades
{
	public class akcjhlrcj_dsprint : PageBase
	{
		#region 相关的私有成员变量
		
		DataTable dt2=SqlData.ExecuteDataset(DbConfig.GetSetting(),System.Data.CommandType.Text,"select * from syspara").Tables[0];
		/// <summary>
		/// Collects the cWeb calls in the order the client script must run them.
		/// </summary>
		protected StringBuilder stmp=new StringBuilder();//报表控件脚本
		
		private int sheetNum;//模板个数
		private int rowNum;//当前表单序号
		private int j=0;//循环变量
		private int yushu;//序号实际内容

		private int i=0;//循环变量   
	
		#endregion

		#region 页面加载过程
		private void Page_Load(object sender, System.EventArgs e)
		{
			stmp.Append("  cWeb.Login( '示例单位','','LICENSE_USER_ID','LICENSE_KEY');");
			//教师姓名
			DataTable dttemp=SqlData.ExecuteDataset(DbConfig.GetSetting(),System.Data.CommandType.Text,"select jsxm from py_rkjs where jsbh='"+this.Session["Gmis_LoginUserId"].ToString()+"'").Tables[0];
			DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),System.Data.CommandType.Text,this.BuildSQL(false)).Tables[0];
			
			stmp.Append("cWeb.OpenFile('" +   UrlBase + "/celltemplate/akcjhlrcj_ds.cll','');");//打开模板

			if (dt.Rows.Count>0)
			{
				// 100 rows give sheetNum 2 and yushu 12, so two sheets are added after the
				// template and copies are made into sheets 1 and 2. 88 rows give sheetNum 2 and
				// yushu 0, so one sheet is inserted and only sheet 1 is copied. 44 rows need only
				// the template sheet.
				sheetNum=dt.Rows.Count/44;
				yushu=dt.Rows.Count%44;
				if (yushu>0)
				{
					if (sheetNum>0)
						stmp.Append("cWeb.InsertSheet(1,"+sheetNum+");");

					for(j=1;j<dt.Rows.Count/44+1;j++)
						stmp.Append("cWeb.CopySheet("+j+",0);");
				}
				else
				{
					if (sheetNum>0)
					{
						sheetNum=sheetNum-1;
						stmp.Append("cWeb.InsertSheet(1,"+sheetNum+");");
					}
					for(j=1;j<dt.Rows.Count/44;j++)
						stmp.Append("cWeb.CopySheet("+j+",0);");
				}


				for(i=0;i<dt.Rows.Count;i++)
				{
					// Row i goes to sheet i/44 at cell row 7 + i%44, e.g. i=50 lands on sheet 1,
					// row 13.
					rowNum=i/44;
					stmp.Append("cWeb.SetCurSheet(" + rowNum + ");");//4 切换表单位置
					// The first row of each sheet also writes the header. kcbh and kcmc come from
					// the first data row, the count is the total for all sheets, and the print
					// date goes in cell (6,51).
					if (i%44==0)//每页44行
					{
						if (dt.Rows.Count>0) 
						{
							stmp.Append("cWeb.SetCellString(3,4,"+rowNum+",'" +JsEsc(dt.Rows[0]["kcbh"].ToString())+ "'); ");//5 写入左对齐的符串  
							stmp.Append("cWeb.SetCellString(13,4,"+rowNum+",'" +JsEsc(dt.Rows[0]["kcmc"].ToString())+ "'); ");//5 写入左对齐的符串  
							stmp.Append("cWeb.SetCellString(3,5,"+rowNum+",'" +dt.Rows.Count.ToString()+ "'); ");//5 写入左对齐的符串  
							stmp.Append("cWeb.SetCellString(13,5,"+rowNum+",'" +JsEsc(dttemp.Rows[0]["jsxm"].ToString())+ "'); ");//5 写入左对齐的符串  

							stmp.Append("cWeb.SetCellString(6,51,"+rowNum+",'" +DateTime.Now.ToString("yyyy年MM月dd日")+ "'); ");
						}
						j=7+i;

					}
					 
					j=7+i%44;

					// Columns 2, 6, 8, 13 and 14 take xh, xm, kcxf, cj and xklx.
					stmp.Append("cWeb.SetCellString(2,"+j+","+rowNum+",'" +JsEsc(dt.Rows[i]["xh"].ToString())+ "'); ");//5 写入左对齐的符串  
						
					stmp.Append("cWeb.SetCellString(6,"+j+","+rowNum+",'" +JsEsc(dt.Rows[i]["xm"].ToString())+ "'); ");//5 写入左对齐的符串  
					stmp.Append("cWeb.SetCellString(8,"+j+","+rowNum+",'" +JsEsc(dt.Rows[i]["kcxf"].ToString())+ "'); ");//5 写入左对齐的符串  
					stmp.Append("cWeb.SetCellString(13,"+j+","+rowNum+",'" +JsEsc(dt.Rows[i]["cj"].ToString())+ "'); ");//5 写入左对齐的符串  
					stmp.Append("cWeb.SetCellString(14,"+j+","+rowNum+",'" +JsEsc(dt.Rows[i]["xklx"].ToString())+ "'); ");//5 写入左对齐的符串  

				}
			}

			stmp.Append("cWeb.PrintSetSheetOpt(3);");//设置打印选项	
			stmp.Append("cWeb.PrintPreview(0,0);");//打印预览
			this.Session.Remove("nj");
			this.Session.Remove("kcbh");
			this.Session.Remove("termcode");
			this.Session.Remove("sql");

		}
		#endregion

		#region 查询语句
		public  string BuildSQL(bool print)
		{
			return   this.Session["sql"].ToString();
		}

		private static string JsEsc(string s)
		{
			StringBuilder sb=new StringBuilder();
			foreach (char c in s)
			{
				if (c=='\\' || c=='\'' || c=='"' || c=='<' || c=='>' || c=='&' || c<0x20)
					sb.Append("\\u"+((int)c).ToString("x4"));
				else
					sb.Append(c);
			}
			return sb.ToString();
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
