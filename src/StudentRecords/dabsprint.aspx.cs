/*
 * Builds in stmp a client script that fills a print template with dwdz, ygzdw, xm and xh for each
 * id that dabsgl.aspx left in Session dabsprintid. Each template holds five records and is
 * previewed once filled. The id list is used once: it is removed from Session after the script is
 * built.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using Nsoft.Common;
using System.Text;

namespace Gmis.StudentRecords
{
	public class dabsprint : PageBase
	{
		protected StringBuilder stmp = new StringBuilder();

		private void Page_Load(object sender, System.EventArgs e)
		{
			// The key must be set before this page loads; without it, ToString is called on null
			// and the request fails.
			string ids=Session["dabsprintid"].ToString();
			string[] sid=ids.Split(',');
			string sSql;
			System.Data.DataTable dt;
			System.Data.DataRow myRow;
			
			stmp.Append("  cWeb.Login( '东软通用报表系统','','LICENSE_USER','LICENSE_KEY');");

			//打印窗口调用
			int iRow=0;
			
			for(int i=0;i<sid.Length;i++)
			{ 
				sSql="";
				sSql+="select b.dwdz,a.ygzdw,a.xm,a.xh from xj a left join xj_dabs b on a.xh=b.xh where a.xh='"+sid[i].ToString().Replace("'","''")+"'";
				dt= SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sSql).Tables[0];				
				// Each id must match an xj row, since Rows[0] is read without a check.
				myRow=dt.Rows[0];
				// A new template is opened at ids 0, 5, 10 and so on, so each holds five records.
				if(i%5==0)
				  stmp.Append("cWeb.OpenFile('"+Nsoft.Common.PageBase.UrlBase+"/celltemplate/dabs.cll','');");
				// Each record takes a band of six template rows: the third record of a group (iRow
				// 2) writes rows 14 and 16 in column 1 and row 18 in columns 4 and 7.
				stmp.Append(" cWeb.SetCellString(1,"+(2+iRow*6)+",0,'"+EscapeJs(myRow["dwdz"].ToString().Trim())+"'); ");
				stmp.Append(" cWeb.SetCellString(1,"+(4+iRow*6)+",0,'"+EscapeJs(myRow["ygzdw"].ToString().Trim())+"'); ");
				stmp.Append(" cWeb.SetCellString(4,"+(6+iRow*6)+",0,'"+EscapeJs(myRow["xm"].ToString().Trim())+"'); ");
				stmp.Append(" cWeb.SetCellString(7,"+(6+iRow*6)+",0,'"+EscapeJs(myRow["xh"].ToString().Trim())+"'); ");
				iRow=iRow+1;
				if(iRow==5)
					iRow=0;
				// Previews after every fifth record; with 7 ids that happens after the fifth, and
				// the check after the loop previews the remaining two.
				if((i+1)%5==0)
				   stmp.Append("cWeb.PrintPreview(0,0);");
			}
			if(sid.Length%5!=0)
			   stmp.Append("cWeb.PrintPreview(0,0);");
			this.Session.Remove("dabsprintid");
		}

		private static string EscapeJs(string s)
		{
			StringBuilder sb = new StringBuilder(s.Length);
			foreach(char c in s)
			{
				switch(c)
				{
					case '\\': sb.Append("\\\\"); break;
					case '\'': sb.Append("\\'"); break;
					case '"': sb.Append("\\\""); break;
					case '\r': sb.Append("\\r"); break;
					case '\n': sb.Append("\\n"); break;
					case '<': sb.Append("\\u003c"); break;
					case '>': sb.Append("\\u003e"); break;
					case '&': sb.Append("\\u0026"); break;
					default:
						if(c < ' ' || c == '\u2028' || c == '\u2029')
							sb.Append("\\u" + ((int)c).ToString("x4"));
						else
							sb.Append(c);
						break;
				}
			}
			return sb.ToString();
		}

		protected override void OnInit(EventArgs e)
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

	}
}
