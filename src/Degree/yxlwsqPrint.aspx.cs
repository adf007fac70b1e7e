/*
 * Builds a client-side script that drives a report control: it logs in, opens the thesis form
 * template under UrlBase, writes the student's record and thesis text into fixed cells, and ends
 * with a print preview. The data comes from the same two queries as the application view, keyed on
 * the xh query parameter. Cells are filled only when the matching row exists. The script runs in
 * append order, so the template is opened before any cell is set and the preview comes last.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text;
using Nsoft.Common;
using GmisData;
namespace Gmis.Degree
{
	public class yxlwsqPrint : Nsoft.Common.PageBase
	{
		/// <summary>
		/// Collects the script text during Page_Load; it is protected so the page markup can emit
		/// it.
		/// </summary>
		protected StringBuilder ScriptBuilder=new StringBuilder();

		private void Page_Load(object sender, System.EventArgs e)
		{
			
			ScriptBuilder.Append("  cWeb.Login( '东软通用报表系统','','<CELL_USER_ID>','<CELL_SERIAL_NUMBER>');");
			
			ScriptBuilder.Append("cWeb.OpenFile('"+UrlBase+"/celltemplate/yxlwsbb.cll','');");

			string strSql="select xh,xm,zy=(select zymc from v_zy where id=left(xj.xsfl,1)+xj.zydm),";
			strSql+="xj.yjfx,xwjb=(select xwlx from dm_xwlx where xwlxm=xj.xwlx ),";
			strSql+="dsxm=(select dsxm from xk_dsxx where dsbh=xj.dsbh),";
			strSql+="yxmc=(select xsmc from py_xs where xsbh=xj.yxsh)";
			strSql+=" from xj  where xh='"+ts.IsNull(Request.QueryString["xh"],"").ToString().Replace("'","''")+"'";

			DataTable xj=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strSql).Tables[0];
			DataTable lw=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,
				" select lwnr from yxlwsqb  where xh='"+ts.IsNull(Request.QueryString["xh"],"").ToString().Replace("'","''")+"'").Tables[0];

			if(lw.Rows.Count>0)
				ScriptBuilder.Append(" cWeb.SetCellString(2,8,0,'"+JsEscape(lw.Rows[0]["lwnr"].ToString())+"'); ");
			
			if(xj.Rows.Count>0)
			{
				ScriptBuilder.Append(" cWeb.SetCellString(3,4,0,'"+JsEscape(xj.Rows[0]["xm"].ToString())+"'); ");
				ScriptBuilder.Append(" cWeb.SetCellString(5,4,0,'"+JsEscape(xj.Rows[0]["zy"].ToString())+"'); ");
				ScriptBuilder.Append(" cWeb.SetCellString(3,5,0,'"+JsEscape(xj.Rows[0]["yjfx"].ToString())+"'); ");
				ScriptBuilder.Append(" cWeb.SetCellString(5,5,0,'"+JsEscape(xj.Rows[0]["xwjb"].ToString())+"'); ");
				ScriptBuilder.Append(" cWeb.SetCellString(3,6,0,'"+JsEscape(xj.Rows[0]["dsxm"].ToString())+"'); ");
				ScriptBuilder.Append(" cWeb.SetCellString(5,6,0,'"+JsEscape(xj.Rows[0]["yxmc"].ToString())+"'); ");
			}

			ScriptBuilder.Append("cWeb.PrintPreview(0,0);");
		}

		/// <summary>
		/// Escapes a value for a single-quoted script string literal. Backslashes go first so the
		/// escapes added later are not doubled. Line breaks become \r and \n. The characters &lt;
		/// and &gt; become \x3c and \x3e so a value such as &lt;/script&gt; cannot end the script
		/// block. Example: O'Neil becomes O\'Neil.
		/// </summary>
		private static string JsEscape(string s)
		{
			return s.Replace("\\","\\\\").Replace("'","\\'").Replace("\r","\\r").Replace("\n","\\n").Replace("<","\\x3c").Replace(">","\\x3e");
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
