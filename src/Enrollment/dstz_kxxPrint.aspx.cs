/*
 * Builds, in stmp, a client script that prints one report per key that dstz stored in
 * Session["dstzgxxprint"], filling a template from xk_dsxx and adding today's date. The Session
 * entry is removed at the end, so a reload needs a fresh selection from dstz.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text;

namespace Gmis.Enrollment
{
	/// <summary>
	/// dstz_kxxPrint 的摘要说明。
	/// </summary>
	public class dstz_kxxPrint : Nsoft.Common.PageBase
	{
		protected StringBuilder stmp=new StringBuilder();
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Requires the Session entry; the keys are comma-separated, as joined by
			// dstz.GetChkID.
			string sid=this.Session["dstzgxxprint"].ToString();
			string[] s=sid.Split(',');
			stmp.Append("  cWeb.Login( '东软通用报表系统','','YOUR_SERIAL_NUMBER','YOUR_LICENSE_KEY');");
			//打印
			for(int i=0;i<s.Length;i++)
			{
				// Style 120 starts with the four-digit year, so varchar(4) keeps only the year.
				string sql="select dsxm,convert(varchar(4),tzrq,120) tzrq from xk_dsxx where dsbh=@dsbh";
				DataTable dt=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,sql,new SqlParameter[]{new SqlParameter("@dsbh",s[i])}).Tables[0];
				stmp.Append("cWeb.OpenFile('"+UrlBase+"/celltemplate/dstzgxx.cll','');");
				// A key with no matching row still gets a report, with only the date cell filled.
				if(dt.Rows.Count>0)
				{
					stmp.Append(" cWeb.SetCellString(2,4,0,'"+JsEscape(dt.Rows[0]["dsxm"].ToString())+"'); ");
					stmp.Append(" cWeb.SetCellString(7,11,0,'"+dt.Rows[0]["tzrq"].ToString()+"年'); ");
				}
				stmp.Append(" cWeb.SetCellString(6,23,0,'"+System.DateTime.Now.ToString("yyyy年MM月dd日")+"'); ");
				stmp.Append("cWeb.PrintPreview(0,0);");
			}//for
			this.Session.Remove("dstzgxxprint");
		}

		/// <summary>
		/// Escapes text for a single-quoted script string. The backslash is escaped first so later
		/// escapes are not doubled, and &lt; &gt; &amp; become \x codes so a value cannot end the
		/// script block. Example: it's becomes it\'s.
		/// </summary>
		private static string JsEscape(string v)
		{
			return v.Replace("\\","\\\\").Replace("'","\\'").Replace("\"","\\\"").Replace("\r","\\r").Replace("\n","\\n").Replace("<","\\x3c").Replace(">","\\x3e").Replace("&","\\x26");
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
