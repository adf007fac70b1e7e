/*
 * Builds the script that fills the review request template with the list ThesisReviewRequestPage
 * left in session and opens a print preview. Only the table key is removed after reading, so the
 * unit name key stays until that page sets it again. With no table, the script only logs in and
 * previews.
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
	public class ThesisReviewRequestPrintPage :  PageBase
	{ protected System.Text.StringBuilder PrintScript = new System.Text.StringBuilder();
	
	
		private void Page_Load(object sender, System.EventArgs e)
		{DataTable dt=null;if(Session["bydbmsfdwpsqdprint"]!=null)
		{dt=(DataTable ) Session["bydbmsfdwpsqdprint"];}

			PrintScript.Append("  cWeb.Login( '"+"Example Report System"+"','','CELL_SERIAL_PLACEHOLDER','CELL_KEY_PLACEHOLDER');");
		for(int K=0;dt!=null&&K<dt.Rows.Count;K++)
			{
				PrintScript.Append("cWeb.OpenFile('"+UrlBase+"/celltemplate/lwmsfdwqd.cll','');");
				// The title cell wraps the escaped unit name in fixed text.
				PrintScript.Append(" cWeb.SetCellString(2,2,0,'报送"+JsString(ts.IsNull(Session["bydbmsfdwpsqd_wsdwdm"],"").ToString())+"学位论文评审清单' ); "); 
			
		
				int i,j;
				i=0;
 
				 foreach(DataRow row in dt.Rows)
				{
					// As on the fee print page, the first record lands on template row 5.
					j=i+5;
		
					PrintScript.Append(" cWeb.SetCellString(1,"+j.ToString() +",0,'"+JsString(row["id"].ToString())+"'); ");
					PrintScript.Append(" cWeb.SetCellString(2,"+j.ToString() +",0,'"+JsString(row["wslwbh"].ToString())+"'); ");
					PrintScript.Append(" cWeb.SetCellString(3,"+j.ToString() +",0,'"+JsString(row["xkzy"].ToString())+"'); ");
					PrintScript.Append(" cWeb.SetCellString(4,"+j.ToString() +",0,'"+JsString(row["lwtm"].ToString())+"'); ");
					// Every column here is written as a string, so each value goes through
					// JsString.
					PrintScript.Append(" cWeb.SetCellString(5,"+j.ToString() +",0,'"+JsString(row["bz"].ToString())+"'); ");
    
					i++;
				}
			}
			PrintScript.Append("cWeb.PrintPreview(0,0);"); 
			Session.Remove("bydbmsfdwpsqdprint");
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
