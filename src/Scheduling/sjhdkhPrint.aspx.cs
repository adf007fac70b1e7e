/*
 * Builds client script in ScriptBuilder that logs in to a cWeb report object, opens a template
 * chosen by sjlb, fills fixed cells from the py_sjhjdjb row for the xh and sjlb query values, and
 * shows a print preview. ScriptBuilder is protected so the page markup can read it. Text values
 * are cleaned by StringToAlert and escaped by JsEncode before they go into single-quoted script
 * strings.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text;

using GmisData;
using Belbedor.Common;


namespace Gmis.Scheduling
{
	public class sjhdkhPrint : PageBase
	{
		protected StringBuilder ScriptBuilder = new StringBuilder();

		private void Page_Load(object sender, System.EventArgs e)
		{
			ScriptBuilder.Append("  cWeb.Login( '示例报表用户','','LICENSE_SERIAL','LICENSE_KEY');");  //打开报表之前先登陆，
			// An sjlb of "10" opens sj_jxsjkhb.cll; any other value, an empty one included, opens
			// sj_shsjkhb.cll.
			if (ts.IsNull(Request.QueryString["sjlb"],"").ToString()=="10")
				ScriptBuilder.Append("cWeb.OpenFile('"+PageBase.UrlBase +"/celltemplate/sj_jxsjkhb.cll','');");   //指向模版的位置，再打开报表
			else
				ScriptBuilder.Append("cWeb.OpenFile('"+PageBase.UrlBase +"/celltemplate/sj_shsjkhb.cll','');");
			DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select xm=(select xm from xj where xh=@xh),* from py_sjhjdjb where xh=@xh and sjlb=@sjlb",
				new SqlParameter("@xh",ts.IsNull(Request.QueryString["xh"],"").ToString()),
				new SqlParameter("@sjlb",ts.IsNull(Request.QueryString["sjlb"],"").ToString())).Tables[0];
			// With no matching row no cells are filled, and the empty template is still previewed.
			if(dt.Rows.Count>0)
			{
				ScriptBuilder.Append(" cWeb.SetCellString(3,3,0,'"+JsEncode(dt.Rows[0]["xm"].ToString())+"'); ");
				ScriptBuilder.Append(" cWeb.SetCellString(7,3,0,'"+JsEncode(dt.Rows[0]["xh"].ToString())+"'); ");
				ScriptBuilder.Append(" cWeb.SetCellString(3,4,0,'"+JsEncode(dt.Rows[0]["sjxs"].ToString())+"'); ");
				ScriptBuilder.Append(" cWeb.SetCellString(7,4,0,'"+JsEncode(dt.Rows[0]["sjzxs"].ToString())+"'); ");
				// The dates skip JsEncode because yyyy-MM-dd output holds only digits and hyphens;
				// an empty date column makes Convert.ToDateTime throw a FormatException.
				ScriptBuilder.Append(" cWeb.SetCellString(3,5,0,'"+Convert.ToDateTime(dt.Rows[0]["sjqzsj"].ToString()).ToString("yyyy-MM-dd")+"至"+Convert.ToDateTime(dt.Rows[0]["sjjzsj"].ToString()).ToString("yyyy-MM-dd")+"'); ");
				// Free-text fields pass through StringToAlert first, then JsEncode for whatever
				// remains.
				ScriptBuilder.Append(" cWeb.SetCellString(2,7,0,'"+JsEncode(StringToAlert(dt.Rows[0]["sjnr"].ToString()))+"'); ");
				ScriptBuilder.Append(" cWeb.SetCellString(2,16,0,'"+JsEncode(StringToAlert(dt.Rows[0]["grsjxj"].ToString()))+"'); ");
				ScriptBuilder.Append(" cWeb.SetCellString(2,23,0,'"+JsEncode(StringToAlert(dt.Rows[0]["zdjsyj"].ToString()))+"'); ");
				ScriptBuilder.Append(" cWeb.SetCellString(2,30,0,'"+JsEncode(StringToAlert(dt.Rows[0]["yxyj"].ToString()))+"'); ");
			
			}
			ScriptBuilder.Append("cWeb.PrintPreview(0,0);");

		}
		public string StringToAlert(string value)
		{
			// Removes line breaks and single quotes and turns double quotes into spaces; for
			// example a'b"c followed by CR LF and d becomes "ab cd".
			string strValue=value.Replace("\n","");
			strValue=strValue.Replace("\r","");
			strValue=strValue.Replace('"',' ');
			strValue=strValue.Replace("'","");			
			return strValue;
		}
		private static string JsEncode(string value)
		{
			StringBuilder sb=new StringBuilder(value.Length);
			foreach (char c in value)
			{
				if (c<0x20 || c=='\\' || c=='\'' || c=='"' || c=='<' || c=='>' || c=='&' || c=='\u2028' || c=='\u2029')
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
