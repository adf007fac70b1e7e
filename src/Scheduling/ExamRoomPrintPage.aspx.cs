/*
 * Builds client script that opens a cell-report template once per room id listed in
 * Session["kcbh"] and fills it for the exam period passed as the xq query parameter. For each id,
 * it queries the room's campus, address, course and ticket range, writes those values into the
 * template, and adds a print preview. The script is collected in ScriptBuilder. The page depends
 * on ExamRoomAssignmentPage having set Session["kcbh"] and the query string first.
 */
using System;
using Nsoft.Common;
using GmisData;
using LogicLayer;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Text;
using System.Data;
using System.Web;          
using System.Web.SessionState; 
using System.Web.UI.HtmlControls;
namespace Gmis.Scheduling
{
	public class ExamRoomPrintPage : Nsoft.Common.PageBase
	{
		protected System.Data.DataSet dsXsInfo;
       
		/// <summary>
		/// Collects the script built in Page_Load, one OpenFile/fill/PrintPreview sequence per room
		/// id.
		/// </summary>
		protected StringBuilder ScriptBuilder = new StringBuilder();
      	

		private void Page_Load(object sender, System.EventArgs e)
		{		
			    //获取打印名单
					string strBh=this.Session["kcbh"].ToString();
			    	
					// Splits the comma-joined ids from GetChkID, e.g. "101,205" into two rooms,
					// each printed separately.
					string[] strxsbh=strBh.Split(new char[]{','});
					
                   int i;
				string xq;
				// Session["kcbh"] and the xq parameter must both be present: a missing one yields
				// null, and calling ToString on it throws.
				xq=SqlText(Request.QueryString["xq"].ToString());
                
				//标准打印单元格模板
				ScriptBuilder.Append("  cWeb.Login( '东软通用报表系统','','CELL_SERIAL_PLACEHOLDER','CELL_LICENSE_KEY_PLACEHOLDER');");
				for( i=0;i<strxsbh.Length;i++)
				{
					

				   // Reopens the template for every room, so each preview starts from a blank
				   // form.
				   ScriptBuilder.Append("cWeb.OpenFile('" + PageBase.UrlBase + "/celltemplate/xwyykcbq.cll','');");
					
				   DataTable dt;				
				   string strSql="";
				   strSql="select kq=(select dmmc from dm_xq where dm=a.xqdm),ksdd=(select c.dz from py_jsjbxx c where  c.jslbh=a.jslbh)," +
					"kssj=(select kqmc+' '+ksrq+' '+kssj from yytk_kq where kqbh='"+xq+"'),jszh=(select max(zkzh) from py_xwyykcap where jsbh=a.jslbh and kqbh='"+xq+"')," +
					"kszh=(select min(zkzh) from py_xwyykcap where jsbh=a.jslbh and kqbh='"+xq+"'),";
				   strSql=strSql+"jklsbh1=(select xm from dm_jkry where id in(select distinct zkls from py_xwyykcap where jsbh=a.jslbh and kqbh='"+xq+"' ))," +
					"jklsbh2=(select xm from dm_jkry where id in(select distinct fjls from py_xwyykcap where jsbh=a.jslbh and kqbh='"+xq+"' )),";			 
				   strSql=strSql+"kch=(select distinct kch from py_xwyykcap where jsbh=a.jslbh and kqbh='"+SqlText(Request.QueryString["xq"].ToString())+"')";
				   // Limits the query to one room; the scalar subqueries use the period code
				   // escaped into xq.
				   strSql=strSql+" from py_jsjbxx a  where a.jslbh='"+SqlText(strxsbh[i])+"'";

				   dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strSql).Tables[0];

				   if(dt.Rows.Count>0)
				   {
				
					// Values go through JsText because they are placed inside single-quoted
					// JavaScript string literals.
					ScriptBuilder.Append("cWeb.SetCellString(1,5,0,'" + JsText(dt.Rows[0]["kq"].ToString()) + "'); ");
					ScriptBuilder.Append("cWeb.SetCellString(5,6,0,'" + JsText(dt.Rows[0]["ksdd"].ToString()) + "'); ");
					ScriptBuilder.Append("cWeb.SetCellString(11,6,0,'" + JsText(dt.Rows[0]["kch"].ToString()) + "'); ");
					ScriptBuilder.Append("cWeb.SetCellString(5,8,0,'" + JsText(dt.Rows[0]["kszh"].ToString()) + "'); ");
					ScriptBuilder.Append("cWeb.SetCellString(9,8,0,'" + JsText(dt.Rows[0]["jszh"].ToString()) + "'); ");
					ScriptBuilder.Append("cWeb.PrintPreview(0,0);");
				   }
				   else
				   {ScriptBuilder.Append("cWeb.PrintPreview(0,0);");}
				}

			
		}
		//SQL字符串转义
		private static string SqlText(string value)
		{
			return value == null ? "" : value.Replace("'", "''");
		}
		//JavaScript字符串转义
		private static string JsText(string value)
		{
			if(value == null)
				return "";
			StringBuilder sb = new StringBuilder(value.Length);
			foreach(char c in value)
			{
				if(c == '\\' || c == '\'' || c == '"' || c == '<' || c == '>' || c == '&' || c < ' ' || c == '\u2028' || c == '\u2029')
					sb.Append("\\u").Append(((int)c).ToString("x4"));
				else
					sb.Append(c);
			}
			return sb.ToString();
		}
		public string StringToAlert(string value) 
		{	 
			// Removes CR and LF, turns double quotes into spaces and removes single quotes. For
			// example, He said "hi" becomes He said  hi .
			string result = value.Replace("\n", "");
			result = result.Replace("\r", "");
			result = result.Replace('"', ' ');
	        result = result.Replace("'", "");
			return result;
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
