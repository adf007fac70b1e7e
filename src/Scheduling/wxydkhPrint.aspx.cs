/*
 * Builds a JavaScript call sequence for a report control that fills two report templates with one
 * student's py_wxydbgjlb data and shows a print preview of each. Page_Load runs one query for the
 * xh query-string value and appends each call to ReportScript. Every text value goes through
 * StringToAlert before being placed in a single-quoted script string.
 */
namespace Gmis.Scheduling
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Nsoft.Common;
	using GmisData;
	/// <summary>
	/// 无字迹核对结果打印
	/// </summary>
	public class wxydkhPrint : Nsoft.Common.PageBase
	{

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent wires Page_Load before base.OnInit, so the script is built when
			// the page loads.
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
		/// Holds the generated script. It is protected, so the page class generated from the markup
		/// can reach it.
		/// </summary>
		protected System.Text.StringBuilder ReportScript = new System.Text.StringBuilder();

		#region 成绩申请表
		private void Page_Load(object sender, System.EventArgs e)
		{
			//系统参数变量定义

			string sql="";
			// The script begins with a login call, then opens the first template under UrlBase.
			ReportScript.Append("  cWeb.Login( '东软通用报表系统','','<CELL_USER_ID>','<CELL_SERIAL_KEY>');");
			//格式设置
			ReportScript.Append("cWeb.OpenFile('"+UrlBase + "/celltemplate/wxydkhb.cll','');");
			// Student, supervisor, faculty and major names come from subqueries keyed by the same
			// @xh parameter. One row per py_wxydbgjlb record for xh is expected, and only the
			// first is used.
			sql+="select xm=(select xm from xj where xh=@xh),";
			sql+="xh,dsxm=(select top 1 dsxm from xk_dsxx where  dsbh=(select dsbh from xj where xh=@xh)),";
			sql+="bgcs,xymc=(select xsmc from py_xs where  xsbh=(select yxsh from xj where xh=@xh)),";
			sql+="zymc=(select zymc from v_zy where  id=(select left(xsfl,1)+zydm from xj where xh=@xh)),";
			sql+="yjkt,pdcj, wxydqk,dsyj,yxyj,wwwxydml from py_wxydbgjlb where xh=@xh";

			DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sql, new SqlParameter("@xh", ts.IsNull(Request.QueryString["xh"],"").ToString())).Tables[0];
			if (dt.Rows.Count>0)
			{
				//写表头
				ReportScript.Append("cWeb.SetCellString(3,4,0,'"+StringToAlert(dt.Rows[0]["xm"].ToString())+"'); ");
				// The numeric arguments are fixed positions tied to the template layout, so moving
				// a field in a .cll file means changing these numbers.
				ReportScript.Append("cWeb.SetCellString(7,4,0,'"+StringToAlert(dt.Rows[0]["xh"].ToString())+"'); ");
				ReportScript.Append("cWeb.SetCellString(13,4,0,'"+StringToAlert(dt.Rows[0]["dsxm"].ToString())+"'); ");
				ReportScript.Append("cWeb.SetCellString(17,4,0,'"+StringToAlert(dt.Rows[0]["bgcs"].ToString())+"'); ");
				ReportScript.Append("cWeb.SetCellString(3,5,0,'"+StringToAlert(dt.Rows[0]["xymc"].ToString())+"'); ");
				ReportScript.Append("cWeb.SetCellString(12,5,0,'"+StringToAlert(dt.Rows[0]["zymc"].ToString())+"'); ");
				ReportScript.Append("cWeb.SetCellString(3,6,0,'"+StringToAlert(dt.Rows[0]["yjkt"].ToString())+"'); ");
				ReportScript.Append("cWeb.SetCellString(13,6,0,'"+StringToAlert(dt.Rows[0]["pdcj"].ToString())+"'); ");
				ReportScript.Append("cWeb.SetCellString(2,8,0,'"+StringToAlert(dt.Rows[0]["wxydqk"].ToString()).ToString()+"'); ");
			}
			// The first template is previewed before the second is opened. With no data row, both
			// templates are still opened and previewed, just unfilled.
			ReportScript.Append("cWeb.PrintPreview(0,0);");
			ReportScript.Append("cWeb.OpenFile('"+UrlBase + "/celltemplate/wxydkhb1.cll','');");
			if (dt.Rows.Count>0)
			{
				ReportScript.Append("cWeb.SetCellString(2,3,0,'"+StringToAlert(dt.Rows[0]["wwwxydml"].ToString()).ToString()+"'); ");
				ReportScript.Append("cWeb.SetCellString(2,17,0,'"+StringToAlert(dt.Rows[0]["dsyj"].ToString())+"'); ");
				ReportScript.Append("cWeb.SetCellString(2,28,0,'"+StringToAlert(dt.Rows[0]["yxyj"].ToString())+"'); ");
			}
			ReportScript.Append("cWeb.PrintPreview(0,0);");

		}

		/// <summary>
		/// Makes text fit inside a single-quoted script string by dropping line breaks and
		/// apostrophes and turning double quotes into spaces. For example, "It's\r\nok" becomes
		/// "Itsok".
		/// </summary>
		public string StringToAlert(string value)
		{
			string svalue=value.Replace("\n","");
			svalue=svalue.Replace("\r","");
			svalue=svalue.Replace('"',' ');
			svalue=svalue.Replace("'","");
			return svalue;

		}
		#endregion

	}
}
