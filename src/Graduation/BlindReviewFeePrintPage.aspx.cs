/*
 * Builds, in PrintScript, a client script that logs in to the cWeb object, fills a cell template
 * with the fee table that BlindReviewFeePage left in session, and ends with a print preview. Text
 * values pass through JsString before going into single-quoted script literals. The session keys
 * are removed once the script is built, so the hand-off works once per click.
 */
using System;
using System.Data;
using System.Web;
using System.Data.SqlClient;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using LogicLayer;
using GmisData;

namespace Gmis.Graduation
{
	public class BlindReviewFeePrintPage :  PageBase
	{	 protected System.Text.StringBuilder PrintScript = new System.Text.StringBuilder();
	
	
		/// <summary>
		/// With no table in session, the loop is skipped and the script only logs in and opens the
		/// preview.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{	DataTable dt=null;if(Session["bydbmsfybPrint"]!=null)
		{dt=(DataTable ) Session["bydbmsfybPrint"];}

			PrintScript.Append("  cWeb.Login( '"+"Example Report System"+"','','CELL_SERIAL_PLACEHOLDER','CELL_KEY_PLACEHOLDER');");
		for(int K=0;dt!=null&&K<dt.Rows.Count;K++)
			{
				PrintScript.Append("cWeb.OpenFile('"+UrlBase+"/celltemplate/xsmsfyb.cll','');");
				// The title cell combines ApplicationTitle with fixed text; the date range cell
				// below it joins the two session dates around a fixed separator.
				PrintScript.Append(" cWeb.SetCellString(2,1,0,'"+ApplicationTitle.ToString()+"研究生学位论文盲审费用表'); "); 
				PrintScript.Append(" cWeb.SetCellString(2,2,0,'"+JsString(ts.IsNull(Session["bydbmsfyb_ksrq"],"").ToString())+"至"+JsString(ts.IsNull(Session["bydbmsfyb_jzrq"],"").ToString())+"'); "); 
			
		
				int i,j;
				i=0;
 
				 foreach(DataRow row in dt.Rows)
				{
					// The data rows start at template row 5, so the first record goes to row 5 and
					// the third to row 7.
					j=i+5;
		
					PrintScript.Append(" cWeb.SetCellString(1,"+j.ToString() +",0,'"+JsString(row["xh"].ToString())+"'); ");
					PrintScript.Append(" cWeb.SetCellString(2,"+j.ToString() +",0,'"+JsString(row["ssdwmc"].ToString())+"'); ");
					// Numeric columns go into the script unquoted, as number literals for
					// SetCellDouble.
					PrintScript.Append(" cWeb.SetCellDouble(3,"+j.ToString() +",0,"+row["sslws"].ToString()+"); ");
					PrintScript.Append(" cWeb.SetCellDouble(4,"+j.ToString() +",0,"+row["bslws"].ToString()+"); ");
					PrintScript.Append(" cWeb.SetCellDouble(5,"+j.ToString() +",0,"+row["psglfy"].ToString()+"); ");
					PrintScript.Append(" cWeb.SetCellDouble(6,"+j.ToString() +",0,"+row["hf"].ToString()+"); ");
					PrintScript.Append(" cWeb.SetCellString(7,"+j.ToString() +",0,'"+JsString(row["bz"].ToString())+"'); ");
    
					i++;
				}
			}
			PrintScript.Append("cWeb.PrintPreview(0,0);"); 
			// Removing the keys means reopening this page without a new click finds no table.
			Session.Remove("bydbmsfybPrint");
			Session.Remove("bydbmsfyb_ksrq");
			Session.Remove("bydbmsfyb_jzrq");
		}

		private static string JsString(string s)
		{
			StringBuilder sb=new StringBuilder(s.Length);
			foreach(char c in s)
			{
				if(c=='\\'||c=='\''||c=='"'||c=='<'||c=='>'||c=='&'||c<' '||c=='\u2028'||c=='\u2029')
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
