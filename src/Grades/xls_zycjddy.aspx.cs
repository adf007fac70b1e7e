/*
 * Builds client-side script for a cell report control. The script opens a print template, fills it
 * with the grade rows placed in session by the grade list page and opens a print preview. Rows
 * fill 52 per sheet, with the title repeated at the top of each sheet. Every value passes through
 * JsStr before it is placed inside a quoted script argument.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using LogicLayer;

namespace Gmis.Grades
{
	/// <summary>
	///WEB：成绩打印
	/// </summary>
	public class xls_zycjddy : Nsoft.Common.PageBase
	{

		
		/// <summary>
		/// Collects the control calls that Page_Load builds; it is protected, so the page markup
		/// can reach it.
		/// </summary>
		protected StringBuilder ScriptBuffer=new StringBuilder();
		

		///  <summary>
		/// 数据打印Ｃ
		///  </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			int j=0;
			int i,m,n,s;
			DataTable dt=(DataTable)Session["zycjddydt"];
			ScriptBuffer.Append("  cWeb.Login( '东软通用报表系统','','LICENSE_USER_ID','LICENSE-KEY-PLACEHOLDER');");
			ScriptBuffer.Append("cWeb.OpenFile('"+UrlBase+"/celltemplate/zycjddy.cll','');");
			// i counts full 52-row sheets and m the leftover rows; the sheets used come to
			// ceil(rows/52). With 120 rows, i=2 and m=16, so sheet 0 is copied to sheets 1 and 2.
			// With 104 rows, i=2 and m=0, so i drops to 1 and only sheet 1 is copied.
			i=dt.Rows.Count/52;
			m=dt.Rows.Count%52;
			if (m>0)
			{
				if(i>0)
					ScriptBuffer.Append("cWeb.InsertSheet(1,"+i+");");
				for(j=1;j<dt.Rows.Count/52+1;j++)
					ScriptBuffer.Append("cWeb.CopySheet("+j+",0);");
			}
			else
			{
				if(i>0)
				{
					i--;
					ScriptBuffer.Append("cWeb.InsertSheet(1,"+i+");");
				}
				for(j=1;j<dt.Rows.Count/52;j++)
					ScriptBuffer.Append("cWeb.CopySheet("+j+",0);"); 
			}

			for (j=0;j<dt.Rows.Count;j++)
			{
				n=j/52;
				if(j%52==0)
				{
					ScriptBuffer.Append("cWeb.SetCellString(2,2,"+n+",'"+JsStr(Session["zycjddybt"])+"'); ");
				}
				s=5+j%52;
				ScriptBuffer.Append("cWeb.SetCellString(2,"+s+","+n+",'"+JsStr(dt.Rows[j]["xsmc"])+"'); ");
				ScriptBuffer.Append("cWeb.SetCellString(6,"+s+","+n+",'"+JsStr(dt.Rows[j]["mc"])+"'); ");
				ScriptBuffer.Append("cWeb.SetCellString(8,"+s+","+n+",'"+JsStr(dt.Rows[j]["xh"])+"'); ");
								
				ScriptBuffer.Append("cWeb.SetCellString(13,"+s+","+n+",'"+JsStr(dt.Rows[j]["xm"])+"'); ");
				ScriptBuffer.Append("cWeb.SetCellString(17,"+s+","+n+",'"+JsStr(dt.Rows[j]["cj"])+"'); ");
				ScriptBuffer.Append("cWeb.SetCellString(15,"+s+","+n+",'"+JsStr(dt.Rows[j]["cjsx"])+"'); ");
			}
			ScriptBuffer.Append("cWeb.PrintSetSheetOpt(3);");
			ScriptBuffer.Append("cWeb.PrintPreview(0,0);");
			// The session entries are removed once the script is built, so the handed-over data is
			// used by this one load.
			Session.Remove("zycjddydt");
			Session.Remove("zycjddybt");
		}

		private static string JsStr(object v)
		{
			StringBuilder sb=new StringBuilder();
			foreach(char c in v.ToString())
			{
				if(c=='\\'||c=='\''||c=='"')
					sb.Append('\\').Append(c);
				else if(c<' '||c=='<'||c=='>'||c=='&'||c=='\u2028'||c=='\u2029')
					sb.Append("\\u").Append(((int)c).ToString("x4"));
				else
					sb.Append(c);
			}
			return sb.ToString();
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
