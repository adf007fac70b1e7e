/*
 * Builds, in the protected PrintScript builder, a client-side script that drives a cWeb object to
 * fill and preview one printout per comma-separated value in Session["xh"]. For each value it
 * queries xj joined to several code tables, opens the xsxjk.cll template, blanks and then writes
 * the cells (4,4) to (4,20), adds a photo at (8,4) when a matching file exists, and calls
 * PrintPreview. Every database value placed into the script passes through JsEncode first.
 */
namespace Gmis.StudentRecords
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Belbedor.Common;
	using BelbedorReport;
	using GmisData;

	public class StudentInfoPrintPage : PageBase
	{
		protected System.Data.DataSet dsXsInfo;
	    protected System.Text.StringBuilder PrintScript=new System.Text.StringBuilder();

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Session["xh"] is set by StudentInfoListPage.linkPrint_Click; if it is missing,
			// ToString on null throws.
			string strpl =Session["xh"].ToString();
			string[] plx=strpl.Split(',');
			PrintScript.Append("  cWeb.Login( '示例单位','','<LICENSE_ID>','<LICENSE_KEY>');");
			// One OpenFile, fill and PrintPreview block is appended per value, e.g. "A1,B2" yields
			// two previews in turn.
			for (int i=0;i<plx.Length;i++)
			{
				PrintScript.Append("cWeb.OpenFile('"+UrlBase+"/celltemplate/xsxjk.cll','');");
				string strSql="";
				strSql=" select a.xh,a.xb,a.xm,zzmm=(select zzmm from dm_zzmm where zzmmm=a.zzmmm),";
				strSql=strSql+" csrq=convert(varchar,a.csrq,111),a.xslb,pylb=(select lqlb from dm_lqlb where lqlbm=a.pylbm),a.sfzh,a.jg,dsxm=(select dsxm from xk_dsxx where dsbh=a.dsbh), ";
				strSql=strSql+" yxmc=(select xsmc from py_xs where py_xs.xsbh=a.yxsh),zymc=(select mc from py_zy where zydm=a.zydm),pycc=(select xslb from dm_xslb where xslbm=a.xslb),xz=(select xz from py_zy where zydm=a.zydm),";
				strSql=strSql+"rxrq=convert(varchar,a.rxrq,111),a.byzh,xwlx=(select xwlx from dm_xwlx where xwlxm=a.xwlx),a.xwzh";
				strSql=strSql+" from xj  a where a.xh=@xh";
				// OpenFile and PrintPreview sit outside the row check, so a value with no xj row
				// still previews the template unfilled.
				DataTable dtnj=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strSql,new SqlParameter[]{new SqlParameter("@xh",plx[i].ToString())}).Tables[0];

				if  (dtnj.Rows.Count>0)
				{
					// The cells blanked here are exactly those written below, (4,4) through (4,20)
					// without (4,17).
					PrintScript.Append("cWeb.SetCellString(4,4,0,''); ");
					PrintScript.Append("cWeb.SetCellString(4,5,0,''); ");
					PrintScript.Append("cWeb.SetCellString(4,6,0,''); ");
					PrintScript.Append("cWeb.SetCellString(4,7,0,''); ");
					PrintScript.Append("cWeb.SetCellString(4,8,0,''); ");
					PrintScript.Append("cWeb.SetCellString(4,9,0,''); ");
					PrintScript.Append("cWeb.SetCellString(4,10,0,''); ");
					PrintScript.Append("cWeb.SetCellString(4,11,0,''); ");
					PrintScript.Append("cWeb.SetCellString(4,12,0,''); ");
					PrintScript.Append("cWeb.SetCellString(4,13,0,''); ");
					PrintScript.Append("cWeb.SetCellString(4,14,0,''); ");
					PrintScript.Append("cWeb.SetCellString(4,15,0,''); ");
					PrintScript.Append("cWeb.SetCellString(4,16,0,''); ");
					PrintScript.Append("cWeb.SetCellString(4,18,0,''); ");
					PrintScript.Append("cWeb.SetCellString(4,19,0,''); ");
					PrintScript.Append("cWeb.SetCellString(4,20,0,''); ");
					// Each field goes through JsEncode because it lands inside a single-quoted
					// JavaScript string.
					PrintScript.Append("cWeb.SetCellString(4,4,0,'"+JsEncode(dtnj.Rows[0]["xh"].ToString())+"'); ");
					PrintScript.Append("cWeb.SetCellString(4,5,0,'"+JsEncode(dtnj.Rows[0]["xm"].ToString())+"'); ");
					PrintScript.Append("cWeb.SetCellString(4,6,0,'"+JsEncode(dtnj.Rows[0]["xb"].ToString())+"'); ");
					PrintScript.Append("cWeb.SetCellString(4,7,0,'"+JsEncode(dtnj.Rows[0]["jg"].ToString())+"'); ");
					PrintScript.Append("cWeb.SetCellString(4,8,0,'"+JsEncode(dtnj.Rows[0]["zzmm"].ToString())+"'); ");
					PrintScript.Append("cWeb.SetCellString(4,9,0,'"+JsEncode(dtnj.Rows[0]["sfzh"].ToString())+"'); ");
					PrintScript.Append("cWeb.SetCellString(4,10,0,'"+JsEncode(dtnj.Rows[0]["yxmc"].ToString())+"'); ");
					PrintScript.Append("cWeb.SetCellString(4,11,0,'"+JsEncode(dtnj.Rows[0]["zymc"].ToString())+"'); ");
					PrintScript.Append("cWeb.SetCellString(4,12,0,'"+JsEncode(dtnj.Rows[0]["pycc"].ToString())+"'); ");
					PrintScript.Append("cWeb.SetCellString(4,13,0,'"+JsEncode(dtnj.Rows[0]["xz"].ToString())+"'); ");
					PrintScript.Append("cWeb.SetCellString(4,14,0,'"+JsEncode(dtnj.Rows[0]["csrq"].ToString())+"'); ");
					PrintScript.Append("cWeb.SetCellString(4,15,0,'"+JsEncode(dtnj.Rows[0]["rxrq"].ToString())+"'); ");
					PrintScript.Append("cWeb.SetCellString(4,16,0,'"+JsEncode(dtnj.Rows[0]["dsxm"].ToString())+"'); ");
					PrintScript.Append("cWeb.SetCellString(4,18,0,'"+JsEncode(dtnj.Rows[0]["byzh"].ToString())+"'); ");
					PrintScript.Append("cWeb.SetCellString(4,19,0,'"+JsEncode(dtnj.Rows[0]["xwlx"].ToString())+"'); ");
					PrintScript.Append("cWeb.SetCellString(4,20,0,'"+JsEncode(dtnj.Rows[0]["xwzh"].ToString())+"'); ");
					// The photo file is looked for as xh.jpg first, then sfzh.jpg; if neither
					// exists the cell at (8,4) gets no image.
					if(System.IO.File.Exists(Server.MapPath("../studentphoto/"+dtnj.Rows[0]["xh"].ToString()+".jpg")))
					{
						PrintScript.Append("photo=cWeb.AddImage('"+UrlBase+"/"+"StudentPhoto/"+JsEncode(dtnj.Rows[0]["xh"].ToString())+".jpg');");
						PrintScript.Append("cWeb.SetCellImage(8,4,0,photo,1,1,1); ");
					}
					else if(System.IO.File.Exists(Server.MapPath("../studentphoto/"+dtnj.Rows[0]["sfzh"].ToString()+".jpg")))
					{
						PrintScript.Append("photo=cWeb.AddImage('"+UrlBase+"/"+"StudentPhoto/"+JsEncode(dtnj.Rows[0]["sfzh"].ToString())+".jpg');");
						PrintScript.Append("cWeb.SetCellImage(8,4,0,photo,1,1,1); ");
					}

				}
				// The preview call closes each block, so printouts are previewed in the order the
				// values appear in Session["xh"].
				PrintScript.Append("cWeb.PrintPreview(0,0);");


			}
		}
		private static string JsEncode(string value)
		{
			System.Text.StringBuilder sb=new System.Text.StringBuilder(value.Length);
			foreach(char c in value)
			{
				if(c=='\\'||c=='\''||c=='"'||c=='<'||c=='>'||c=='&'||c<' '||c=='\u2028'||c=='\u2029')
					sb.AppendFormat("\\u{0:x4}",(int)c);
				else
					sb.Append(c);
			}
			return sb.ToString();
		}
		/// <summary>
		/// Strips CR, LF and single quotes and turns double quotes into spaces, e.g. it's "ok"
		/// becomes its  ok followed by a space.
		/// </summary>
		public string StringToAlert(string value)
		{
			string str=value.Replace("\n","");
			str=str.Replace("\r","");
			str=str.Replace('"',' ');
			str=str.Replace("'","");
			return str;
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
