/*
 * Shows a print preview of the yearly remittance list for external reviewer units, using a table
 * and a year that the list page stores in session. Page_Load builds a JavaScript string in
 * ScriptBuilder that drives a client-side report control named cWeb. The script logs in, opens a
 * cell template, writes a title and one template row per record, and then calls print preview.
 * Both session keys are removed once read, so reloading the page produces no output.
 */
namespace Gmis.DeclarationPages
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Nsoft.Common;

	public class RefundPrintPage : PageBase
	{

		private void Page_Load(object sender, System.EventArgs e)
		{
			DataTable dt=null;
			// If there is no table in session, the method returns before anything is appended, so
			// ScriptBuilder stays empty.
			if(Session["bdwshkqdPrint"]!=null)
				dt=(DataTable)Session["bdwshkqdPrint"];
			if(dt==null)
				return;

			ScriptBuilder.Append("  cWeb.Login( '东软通用报表系统','','YOUR_USER_ID','YOUR_SERIAL_NUMBER');");
			int j,i;
			if(dt.Rows.Count>0)
			{
				// The template and its title are written only when there are rows, but print
				// preview is still appended for an empty table.
				ScriptBuilder.Append("cWeb.OpenFile('"+PageBase.UrlBase+"/celltemplate/"+"bdwshkqd.cll','');");
				ScriptBuilder.Append(" cWeb.SetCellString(3,1,0,'"+JsEncode(ts.IsNull(Session["bdwshkqd_nd"],"").ToString())+"年博导外审汇款清单'); ");
				i=0;
				int iRecord=0;
				foreach (DataRow dr in dt.Rows)
				{
					// Records start at template row 4 and take columns 1 to 6. The first record (i
					// = 0) goes to row 4 with serial number 1, and the second goes to row 5 with
					// serial number 2.
					j=i+4;
					//序号
					iRecord=i;
					iRecord++;
					ScriptBuilder.Append(" cWeb.SetCellString(1,"+j+",0,'"+iRecord+"'); ");
					//邮政编码
					ScriptBuilder.Append(" cWeb.SetCellString(2,"+j+",0,'"+JsEncode(dr["yzbm"].ToString())+"'); ");
					//汇款金额
					ScriptBuilder.Append(" cWeb.SetCellString(3,"+j+",0,'"+JsEncode(dr["hkje"].ToString())+"'); ");
					//收取人姓名
					ScriptBuilder.Append(" cWeb.SetCellString(4,"+j+",0,'"+JsEncode(dr["skrxm"].ToString())+"'); ");
					//收取人地址
					ScriptBuilder.Append(" cWeb.SetCellString(5,"+j+",0,'"+JsEncode(dr["skrdz"].ToString())+"'); ");
					//服务费
					ScriptBuilder.Append(" cWeb.SetCellString(6,"+j+",0,'"+JsEncode(dr["hf"].ToString())+"'); ");
					
					i++;

				}
			}
			ScriptBuilder.Append("cWeb.PrintPreview(0,0);");
			// Removing both keys ties each stored table to a single preview.
			Session.Remove("bdwshkqdPrint");
			Session.Remove("bdwshkqd_nd");
		}
		protected System.Text.StringBuilder ScriptBuilder=new System.Text.StringBuilder();
		private static string JsEncode(string s)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder(s.Length);
			foreach (char c in s)
			{
				if (c == '\'' || c == '"' || c == '\\' || c == '<' || c == '>' || c == '&' || c < ' ' || c == '\u2028' || c == '\u2029')
					sb.AppendFormat("\\u{0:x4}", (int)c);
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
