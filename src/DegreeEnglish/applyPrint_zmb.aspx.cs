/*
 * Builds a client-side script in stmp that fills a cell-report template with exam labels and
 * prints them. Page_Load reads a query text and an exam-session id that an earlier request left in
 * Session. It runs that query, looks up the session's exam time, and writes eight labels per
 * sheet. Each group of eight gets a fresh copy of the template, opened before and printed after
 * it, and the session keys are removed once used.
 */
using System;
using System.Data;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using Belbedor.Common;
using GmisData;

namespace Gmis.DegreeEnglish
{
	public class xwyyzmbqprint : PageBase
	{
		protected System.Data.DataSet dsXsInfo;
		/// <summary>
		/// Accumulates the script text in order; each OpenFile must come before the SetCellString
		/// calls that fill it and the PrintSheet that prints it.
		/// </summary>
		protected System.Text.StringBuilder stmp = new System.Text.StringBuilder();
		private void Page_Load(object sender, System.EventArgs e)
		{
			int i;
			int j;
			int m;
			int n;
			int s;
			int t;
			int r;
			string dbSql="";
			string khSql="";

			stmp.Append("  cWeb.Login( '示例报表系统','','YOUR_SERIAL','YOUR_LICENSE_KEY');");
            // Session["zmdysql"] holds a complete SELECT whose rows must carry kch, zkzh and xm
            // columns; a missing key throws on ToString.
            dbSql=this.Session["zmdysql"].ToString();
			khSql="select ksrq+kssj as kssj from yytk_kq where kqbh='"+this.Session["zmdykq"].ToString().Replace("'","''")+"'";
			DataTable dbInfo=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, dbSql).Tables[0];
			DataTable khInfo=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, khSql).Tables[0];
			s=dbInfo.Rows.Count;
			
			if(dbInfo.Rows.Count>0)
			{
				// Eight labels fit on one sheet: j counts full sheets and m the rows left over.
				// For 19 rows, j=2 and m=3, giving sheets for rows 0-7 and 8-15, then a third
				// sheet for rows 16-18.
				j=s/8;
				m=s%8;
				if(j==0)
				{
					stmp.Append("cWeb.OpenFile('" + PageBase.UrlBase + "/celltemplate/zmbqprint.cll','');");
					for(i=0;i<dbInfo.Rows.Count;i++)
					{
						// Each label takes two steps of the second argument: label k uses 2+2k for
						// course number and exam time and 3+2k for ticket number and name, so
						// labels 0-7 span 2 through 17.
						r=i*2;
						n=2+r;
						stmp.Append("cWeb.SetCellString(5," + n + ",0,'"+ JsEncode(dbInfo.Rows[i]["kch"].ToString()) + "'); " );
						// Every label shows the same exam time from the first row of khInfo, so
						// that lookup must return a row whenever dbInfo has rows, or Rows[0]
						// throws.
						stmp.Append("cWeb.SetCellString(7," + n + ",0,'"+ JsEncode(khInfo.Rows[0]["kssj"].ToString()) + "'); " );
						n=3+r;
						stmp.Append("cWeb.SetCellString(2," + n + ",0,'"+ JsEncode(dbInfo.Rows[i]["zkzh"].ToString()) + "'); " );
						stmp.Append("cWeb.SetCellString(7," + n + ",0,'"+ JsEncode(dbInfo.Rows[i]["xm"].ToString()) + "'); " );

					}
					stmp.Append("cWeb.PrintSheet(0,0);");
				}
				else
				{
					for(t=0;t<j;t++)
					{
						stmp.Append("cWeb.OpenFile('" + PageBase.UrlBase + "/celltemplate/zmbqprint.cll','');");
						for(i=t*8;i<(t+1)*8;i++)
						{
							// i%8 restarts the slot at zero on each sheet; row 9 lands in slot 1
							// and writes to 4 and 5.
							r=(i%8)*2;
							n=2+r;
							stmp.Append("cWeb.SetCellString(5," + n + ",0,'"+ JsEncode(dbInfo.Rows[i]["kch"].ToString()) + "'); " );
							stmp.Append("cWeb.SetCellString(7," + n + ",0,'"+ JsEncode(khInfo.Rows[0]["kssj"].ToString()) + "'); " );
							n=3+r;
							stmp.Append("cWeb.SetCellString(2," + n + ",0,'"+ JsEncode(dbInfo.Rows[i]["zkzh"].ToString()) + "'); " );
							stmp.Append("cWeb.SetCellString(7," + n + ",0,'"+ JsEncode(dbInfo.Rows[i]["xm"].ToString()) + "'); " );

						}
						stmp.Append("cWeb.PrintSheet(0,0);");
					}
					if (m!=0)
					{
						stmp.Append("cWeb.OpenFile('" + PageBase.UrlBase + "/celltemplate/zmbqprint.cll','');");
						// t equals j after the loop above, so this resumes at the first row not
						// yet printed.
						for(i=t*8;i<dbInfo.Rows.Count;i++)
						{
							r=(i%8)*2;
							n=2+r;
							stmp.Append("cWeb.SetCellString(5," + n + ",0,'"+ JsEncode(dbInfo.Rows[i]["kch"].ToString()) + "'); " );
							stmp.Append("cWeb.SetCellString(7," + n + ",0,'"+ JsEncode(khInfo.Rows[0]["kssj"].ToString()) + "'); " );
							n=3+r;
							stmp.Append("cWeb.SetCellString(2," + n + ",0,'"+ JsEncode(dbInfo.Rows[i]["zkzh"].ToString()) + "'); " );
							stmp.Append("cWeb.SetCellString(7," + n + ",0,'"+ JsEncode(dbInfo.Rows[i]["xm"].ToString()) + "'); " );

						}
						stmp.Append("cWeb.PrintSheet(0,0);");
					}
						

				}
			}
			else
			{
				// With no rows, a blank template is still opened and printed.
				stmp.Append("cWeb.OpenFile('" + PageBase.UrlBase + "/celltemplate/zmbqprint.cll','');");
				stmp.Append("cWeb.PrintSheet(0,0);");
			}
			// Removing both keys means each visit needs a fresh pair set by the calling page; a
			// repeat request without them throws at the Session reads above.
			this.Session.Remove("zmdysql");
			this.Session.Remove("zmdykq");

		}
		/// <summary>
		/// Strips CR and LF, turns double quotes into spaces and deletes single quotes; for a"b'c
		/// followed by a newline it returns a bc.
		/// </summary>
		public string StringToAlert(string value)
		{
			string str;//弹出提示框
			str =value.Replace("\n","");//去除回车换行
			str =str.Replace("\r","");//去除回车换行
			str = str.Replace('"',' ');
			str = str.Replace("'","");
			return str;
		}
		/// <summary>
		/// Escapes a value for placement inside the single-quoted script literals built in
		/// Page_Load.
		/// </summary>
		private static string JsEncode(string value)
		{
			return System.Web.HttpUtility.JavaScriptStringEncode(value);
		}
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
	}
}
