/*
 * Builds a client-side script that prints one filled copy of a cell template for each id read from
 * the session. Page_Load splits the comma-separated Session entry. For each id it runs two
 * queries: one joins xj with syspara, and one reads the sxtjbxx row. It then appends calls to stmp
 * that open the template, write values into fixed cells and print the sheet. Database text goes
 * through JsEncode, and multi-line text through StringToAlert first. The session entry is removed
 * at the end, so a second load without a new entry emits nothing.
 */
using System; 
using System.Data; 
using System.Web; 
using System.Web.UI.WebControls; 
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using GmisData;
	
namespace Gmis.Graduation 
{
	public class sxtjbprint : PageBase
	{  
		#region  Web 窗体设计器生成的代码 
     
		protected System.Data.DataSet dsXsInfo;
		protected System.Text.StringBuilder stmp=new System.Text.StringBuilder();

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Without the session entry the method returns before writing anything, so stmp stays
			// empty and no login or print call is produced.
			if(Session["sxtjbprintid"]==null)
				return;
			string xhsz=Session["sxtjbprintid"].ToString();
			// An entry such as "A,B" gives two passes and two printed sheets; a trailing comma
			// adds an empty id that still opens and prints the template.
			String[] s=xhsz.Split(',');
			stmp.Append("  cWeb.Login( 'ExampleReportUser','','LICENSE_SERIAL','LICENSE_KEY');");
            for(int i=0;i<s.Length;i++)
			{			 
				stmp.Append("cWeb.OpenFile('"+PageBase.UrlBase + "/celltemplate/sxtjb.cll','');");

                String xh="";
				String sql="";
				String sq2="";

				// Doubling single quotes keeps the id inside the quoted SQL literal; for example
				// O'N becomes O''N.
				xh=s[i].Replace("'","''");	 
				sql+="select a.nj,b.xxmc,b.xxdm,a.xh,a.xm,a.xb,xl=(select whcd from dm_whcd where whcdm=a.whcdm),zymc=(select mc from py_zy where zydm=a.zydm),";
				sql+="pyfs=(select lqlb from dm_lqlb where lqlbm=a.pylbm),zzmm=(select zzmm from dm_zzmm where zzmmm=a.zzmmm),mz=(select mz from dm_mz where mzm=a.mzm),";
				sql+="case when a.hyzkm='2' then '是' else '否' end hy,convert(varchar(7),a.csrq,120) csrq,a.jtdz,a.lxdh,convert(varchar(7),a.rxrq,120) rxrq,a.sfzh,(a.tc+a.ah) tcah"; 
 		  
				// The join has no condition, so the result holds one row per syspara row, and only
				// the first row is read below.
				sql+= " from xj a,syspara b" ; 
                sql+="  where a.xh='"+xh+"'";  

				sq2+="select * from sxtjbxx c";
				sq2+= " where xh='"+xh+"'" ;  

				DataTable dt,dt1;
				dt=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sql).Tables[0];
				dt1=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sq2).Tables[0];
				// If no registry row matches, these cells are skipped, but the sheet is still
				// opened and printed.
				if(dt.Rows.Count>0)
				{
					stmp.Append("cWeb.SetCellString(2,2,0,'2007'); ");
					stmp.Append("cWeb.SetCellString(3,3,0,'"+JsEncode(dt.Rows[0]["xxmc"].ToString())+"'); ");
					stmp.Append("cWeb.SetCellString(8,3,0,'"+JsEncode(dt.Rows[0]["xxdm"].ToString())+"'); ");
					stmp.Append("cWeb.SetCellString(11,3,0,'"+JsEncode(dt.Rows[0]["xh"].ToString())+"'); ");
					stmp.Append("cWeb.SetCellString(3,4,0,'"+JsEncode(dt.Rows[0]["xm"].ToString())+"'); ");
					stmp.Append("cWeb.SetCellString(7,4,0,'"+JsEncode(dt.Rows[0]["xb"].ToString())+"'); ");
					stmp.Append("cWeb.SetCellString(12,4,0,'"+JsEncode(dt.Rows[0]["zymc"].ToString())+"'); ");
					stmp.Append("cWeb.SetCellString(3,5,0,'统分'); ");
					stmp.Append("cWeb.SetCellString(7,5,0,'否'); ");
					stmp.Append("cWeb.SetCellString(9,5,0,'"+JsEncode(dt.Rows[0]["zzmm"].ToString())+"'); ");
					stmp.Append("cWeb.SetCellString(12,5,0,'"+JsEncode(dt.Rows[0]["mz"].ToString())+"'); ");
					stmp.Append("cWeb.SetCellString(15,5,0,'"+JsEncode(dt.Rows[0]["csrq"].ToString())+"'); ");
					stmp.Append("cWeb.SetCellString(3,6,0,'"+JsEncode(dt.Rows[0]["jtdz"].ToString())+"'); ");
					stmp.Append("cWeb.SetCellString(10,6,0,'"+JsEncode(dt.Rows[0]["hy"].ToString())+"'); ");
					stmp.Append("cWeb.SetCellString(6,8,0,'"+JsEncode(dt.Rows[0]["rxrq"].ToString())+"'); ");
					stmp.Append("cWeb.SetCellString(13,8,0,'"+JsEncode(dt.Rows[0]["sfzh"].ToString())+"'); ");
				}

				if(dt1.Rows.Count>0)
				{
					stmp.Append("cWeb.SetCellString(9,4,0,'"+JsEncode(dt1.Rows[0]["xl"].ToString())+"'); ");
					stmp.Append("cWeb.SetCellString(13,6,0,'"+JsEncode(dt1.Rows[0]["lxfs"].ToString())+"'); ");
					stmp.Append("cWeb.SetCellString(9,8,0,'2007-07'); ");

					// A value that is empty or only whitespace is replaced by the fixed
					// placeholder text; other values go through StringToAlert and then JsEncode,
					// so line breaks are removed rather than escaped.
					if (dt1.Rows[0]["zxdrzw"].ToString().Trim() != "")
						stmp.Append("cWeb.SetCellString(6,9,0,'"+JsEncode(StringToAlert(dt1.Rows[0]["zxdrzw"].ToString()))+"'); ");
					else
						stmp.Append("cWeb.SetCellString(6,9,0,'无'); ");
 

					if (dt1.Rows[0]["tcah"].ToString().Trim() != "")
						stmp.Append("cWeb.SetCellString(4,10,0,'"+JsEncode(StringToAlert(dt1.Rows[0]["tcah"].ToString()))+"'); ");
					else
						stmp.Append("cWeb.SetCellString(4,10,0,'无'); ");

					stmp.Append("cWeb.SetCellString(6,7,0,'"+JsEncode(dt1.Rows[0]["zwwyzl"].ToString())+"'); ");
					stmp.Append("cWeb.SetCellString(8,7,0,'"+JsEncode(dt1.Rows[0]["slcd"].ToString())+"'); ");
					stmp.Append("cWeb.SetCellString(12,7,0,'"+JsEncode(dt1.Rows[0]["jsjsp"].ToString())+"'); ");
					stmp.Append("cWeb.SetCellString(16,7,0,'"+JsEncode(dt1.Rows[0]["jkzt"].ToString())+"'); ");
					
					if (dt1.Rows[0]["jcqk"].ToString().Trim() != "" )
						stmp.Append("cWeb.SetCellString(4,11,0,'"+JsEncode(StringToAlert(dt1.Rows[0]["jcqk"].ToString()))+"'); ");
					else
						stmp.Append("cWeb.SetCellString(4,11,0,'无'); ");

					if (dt1.Rows[0]["xxpy"].ToString().Trim() != "")
						stmp.Append("cWeb.SetCellString(4,12,0,'"+JsEncode(StringToAlert(dt1.Rows[0]["xxpy"].ToString()))+"'); ");
					else
						stmp.Append("cWeb.SetCellString(4,12,0,'无'); ");

					if (dt1.Rows[0]["xxtjyj"].ToString().Trim() != "")
						stmp.Append("cWeb.SetCellString(4,13,0,'"+JsEncode(StringToAlert(dt1.Rows[0]["xxtjyj"].ToString()))+"'); ");
					else
						stmp.Append("cWeb.SetCellString(4,13,0,'无'); ");
				}
    
				stmp.Append("cWeb.PrintSheet(0,0);");
			}
			// Removing the entry after the loop makes the id list single-use: a reload returns at
			// the first check.
			this.Session.Remove("sxtjbprintid");		
		}

		/// <summary>
		/// Strips CR and LF, turns each double quote into a space and deletes single quotes; for
		/// example a\r\n'b" becomes ab followed by a space.
		/// </summary>
		public string StringToAlert(string value)
		{
			string str=value.Replace("\n","");
			str=str.Replace("\r","");
			str=str.Replace('"',' ');
			str=str.Replace("'",""); 
 			return str;
		}

		private static string JsEncode(string value)
		{
			if (value == null)
				return "";
			System.Text.StringBuilder sb = new System.Text.StringBuilder(value.Length);
			foreach (char c in value)
			{
				if (c == '\\' || c == '\'' || c == '"' || c == '<' || c == '>' || c == '&' || c < ' ' || c == '\u2028' || c == '\u2029')
					sb.Append("\\u").Append(((int)c).ToString("x4"));
				else
					sb.Append(c);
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
		#endregion
	}
}
