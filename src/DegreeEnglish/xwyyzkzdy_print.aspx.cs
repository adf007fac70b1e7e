/*
 * Builds in PrintScript a series of cWeb calls: open the xwyyzsdy.cll template, make one sheet per
 * selected student, fill cells from yytk_kq and yytk_bxcj, then print. It depends on Session kqbh
 * and xwyyzsh set by AdmissionTicketPage's print link, and it clears xwyyzsh when done.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using System.Text;
using System.Security.Cryptography;
using Belbedor.Common;
using System.Data.SqlClient;

namespace Gmis.DegreeEnglish
{
	public class xwyyzkzdy_print : Belbedor.Common.PageBase
	{
		protected System.Data.DataSet dsXsInfo;
		protected System.Text.StringBuilder PrintScript = new System.Text.StringBuilder();
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			
			int sh = 0;
			// Both Session keys must be present. A missing key gives null, and calling ToString on
			// it throws.
			string strterm = Session["kqbh"].ToString();
			string strxh = Session["xwyyzsh"].ToString();
			string []sxh = strxh.Split(',');
			PrintScript.Append("  cWeb.Login( '示例报表系统','','YOUR_CELL_USER_ID','YOUR_CELL_SERIAL_NUMBER');");
			PrintScript.Append("cWeb.OpenFile('"+PageBase.UrlBase+"/celltemplate/xwyyzsdy.cll','');");
			// This produces one sheet per id. With three ids, sh is 2, the loop issues
			// CopySheet(1,0) and CopySheet(2,0), and the fill loop writes to sheet indices 0 to 2.
			sh = sxh.Length - 1;
			PrintScript.Append("cWeb.InsertSheet(1,"+sh+");");
			for(int h = 1;h < sh+1;h++)
			{
				PrintScript.Append("cWeb.CopySheet("+h+",0);");
			}
			for(int i = 0; i<sxh.Length;i++)
			{
				string xh = "";
				string sqlkq = "";
				string sqlxj = "";
				xh = sxh[i];
				// The term query does not depend on xh, so each pass reads the same tknf and
				// month.
				sqlkq = sqlkq +"select tknf,month(convert(datetime,ksrq)) as mon from yytk_kq where kqbh=@kqbh";
				sqlxj = sqlxj+"select xm,zsbh from yytk_bxcj  where xh=@xh and kqbh=@kqbh";
				SqlParameter[] paramKQ = {new SqlParameter("@kqbh",strterm)};
				SqlParameter[] paramXJ = {new SqlParameter("@xh",xh),new SqlParameter("@kqbh",strterm)};
				DataTable dtKQ = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,sqlkq,paramKQ).Tables[0];
				DataTable dtXJ = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,sqlxj,paramXJ).Tables[0];			
                if(dtKQ.Rows.Count>0)
				{
					// Database values are placed inside single-quoted script literals, so they go
					// through JsStringLiteral first.
					PrintScript.Append("cWeb.SetCellString(7,14,"+i+",'"+JsStringLiteral(dtKQ.Rows[0]["tknf"].ToString())+"'); ");
					PrintScript.Append("cWeb.SetCellString(9,14,"+i+",'"+JsStringLiteral(dtKQ.Rows[0]["mon"].ToString())+"'); ");
				}
				if(dtXJ.Rows.Count>0)
				{
					PrintScript.Append("cWeb.SetCellString(5,14,"+i+",'"+JsStringLiteral(dtXJ.Rows[0]["xm"].ToString())+"'); ");
					PrintScript.Append("cWeb.SetCellString(5,23,"+i+",'"+JsStringLiteral(dtXJ.Rows[0]["zsbh"].ToString())+"'); ");
					// The date written is the server's current date at render time.
					PrintScript.Append("cWeb.SetCellString(10,27,"+i+",'"+DateTime.Now.ToString("yyyy年MM月dd日")+"'); ");
				}
			}
			PrintScript.Append("cWeb.PrintSetSheetOpt(3);");
			PrintScript.Append("cWeb.PrintSheet(0,0);");
			// Only the selection key is removed; kqbh stays in Session.
			Session.Remove("xwyyzsh");			
		}

		private static string JsStringLiteral(string value)
		{
			StringBuilder sb = new StringBuilder(value.Length);
			foreach(char c in value)
			{
				if(c=='\\' || c=='\'' || c=='"' || c=='<' || c=='>' || c=='&' || c<' ' || c=='\u2028' || c=='\u2029')
					sb.AppendFormat("\\u{0:x4}",(int)c);
				else
					sb.Append(c);
			}
			return sb.ToString();
		}

        /// <summary>
        /// Drops CR, LF and single quotes and turns double quotes into spaces. For example, a"b'c
        /// becomes a bc.
        /// </summary>
        public string StringToAlert(string value)
        {
            string strRtn=value.Replace("\n","");
            strRtn= strRtn.Replace("\r", ""); 
            strRtn=strRtn.Replace('"',' ');
            strRtn=strRtn.Replace("'","");
            return strRtn;
        } 
		#region Web 窗体设计器生成的代码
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
		#endregion
	}
}
