/*
 * Builds client-side script that prints one assessment form for each student id held in session.
 * Page_Load splits the comma-separated ids and queries each student's record. For every record
 * found, it appends calls that open a cell template, fill its cells and show a print preview, all
 * into ScriptBuffer. The session key is then removed.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Gmis.Graduation;
using Nsoft.Common;
using GmisData;
using System.Text;

namespace Gmis.Graduation
{
	public class StudentAssessmentPrint : PageBase
	{
		protected System.Text.StringBuilder ScriptBuffer = new System.Text.StringBuilder();
		protected string [] StudentIds;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// When the session holds no ids, the page returns and ScriptBuffer stays empty.
			if(Session["yjszhkhid"]==null)
				return;
			StudentIds = Session["yjszhkhid"].ToString().Split(',');
			
			// The login call is appended once, ahead of every file the loop opens.
			ScriptBuffer.Append("  cWeb.Login( 'ExampleOrg','','CELL_LICENSE_ID','CELL_LICENSE_KEY');");
			for(int i=0; i < StudentIds.Length ;i++)
			{
				// The id is escaped with SqlText before it is concatenated. The subquery adds the
				// student's name from xj as column xm, and only row 0 is used.
				DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select xm=(select xm from xj where xh=py_xszqkhjlb.xh),* from py_xszqkhjlb where xh='" + SqlText(StudentIds[i]) + "'").Tables[0];
				
				// An id with no record is skipped and gets no preview.
				if (dt.Rows.Count == 0)
					continue;
				// Each student gets its own open, fill and preview sequence.
				ScriptBuffer.Append("cWeb.OpenFile('" + UrlBase + "/celltemplate/yjszhkh.cll','');");
				// Every value goes through JsText because it sits inside a single-quoted script
				// string literal.
				ScriptBuffer.Append(" cWeb.SetCellString(3,5,0,'" + JsText(dt.Rows[0]["xm"]) + "'); ");				
				ScriptBuffer.Append(" cWeb.SetCellString(9,5,0,'" + JsText(dt.Rows[0]["sxzzkhdj"]) + "'); ");				
				ScriptBuffer.Append(" cWeb.SetCellString(3,6,0,'" + JsText(dt.Rows[0]["xxcjkhdj"]) + "'); ");				
				ScriptBuffer.Append(" cWeb.SetCellString(8,6,0,'" + JsText(dt.Rows[0]["kynlkhdj"]) + "'); ");				
				ScriptBuffer.Append(" cWeb.SetCellString(3,7,0,'" + JsText(dt.Rows[0]["zhkhdj"]) + "'); ");				
				ScriptBuffer.Append(" cWeb.SetCellString(6,7,0,'" + JsText(dt.Rows[0]["khjl"]) + "'); ");				
				ScriptBuffer.Append(" cWeb.SetCellString(2,17,0,'" + JsText(dt.Rows[0]["yxyj"]) + "'); ");				
				ScriptBuffer.Append(" cWeb.SetCellString(2,25,0,'" + JsText(dt.Rows[0]["yjscyj"]) + "'); ");				
				ScriptBuffer.Append("cWeb.PrintPreview(0,0);");
			}	
			// Once the key is removed, a reload finds no ids and returns early.
			Session.Remove("yjszhkhid");
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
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
		/// Doubles single quotes so the value stays inside a quoted SQL literal, so O'Neil becomes
		/// O''Neil. Null gives an empty string.
		/// </summary>
		private static string SqlText(string value)
		{
			return value == null ? "" : value.Replace("'", "''");
		}

		private static string JsText(object value)
		{
			string s = value == null ? "" : value.ToString();
			StringBuilder sb = new StringBuilder(s.Length);
			foreach (char c in s)
			{
				if (c < ' ' || c == '\'' || c == '"' || c == '\\' || c == '<' || c == '>' || c == '&' || c == '\u2028' || c == '\u2029')
					sb.AppendFormat("\\u{0:x4}", (int)c);
				else
					sb.Append(c);
			}
			return sb.ToString();
		}
	}
}
