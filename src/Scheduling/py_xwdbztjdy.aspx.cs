/*
 * Turns a comma-separated list of codes left in session by the query page into a client-side
 * script that fills and print-previews a multi-sheet report through the cWeb control. Page_Load
 * splits the list into batches of 2000. Each batch opens the template and clones its first sheet
 * into more sheets. It then runs the stored procedure once per code and writes each returned row
 * into one of eight slots per sheet. All output builds up in stmp, and both session keys are
 * removed at the end, so each print needs them set again.
 */
namespace Gmis.Scheduling
{
	using System;
	using System.Data;
	using System.Text;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Web.SessionState;
	using System.Data.SqlClient;
	using GmisData;

	/// <summary>
	/// 学位点按专业统计打印
	/// </summary>
	public class DegreeReportPrintPage : System.Web.UI.Page
	{
		/// <summary>
		/// Result table of the latest stored-procedure call; it is overwritten for each code.
		/// </summary>
		protected DataTable dt;
		/// <summary>
		/// Script text built by Page_Load, one cWeb call after another.
		/// </summary>
		protected System.Text.StringBuilder stmp = new System.Text.StringBuilder();

		/// <summary>
		/// Escapes a field value for the single-quoted JavaScript literals passed to SetCellString;
		/// DBNull fields become empty strings because their ToString returns an empty string.
		/// </summary>
		private static string JsEsc(object o)
		{
			return HttpUtility.JavaScriptStringEncode(o.ToString());
		}
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			//设置生成CELLWEB脚本
			int i=0,j=0,k=0,n=0,m=0,d=0;			
			// The order of codes here decides which sheet and slot each one lands in.
			string[] s=Session["xwdywf"].ToString().Split(',');
			stmp.Append("  cWeb.Login( '东软通用报表系统','','LICENSE_SERIAL','LICENSE_KEY');");
			// Full batches and remainder: 4100 codes give i = 2 batches of 2000 and j = 100
			// leftover codes.
			i=s.Length/2000;
			j=s.Length%2000;
			if(i>0)
			{
				for(int t=0;t<i*2000;t++)
				{
					// At each batch start the template is reopened and sheet 0 is copied into
					// sheets 1 to 1999, giving 2000 sheets, and the slot cursor resets to (3, 2).
					if(t%2000==0)
					{
						stmp.Append("cWeb.OpenFile('../celltemplate/zypyf.cll','');");
					    n=2000-1;
					    stmp.Append("cWeb.InsertSheet(1,"+ n +");");
					    for(int x=1;x<2000;x++)
					    stmp.Append("cWeb.CopySheet("+x+",0);");
						k=2;
						m=3;
					}
					// Eight codes share a sheet, so codes 0 to 7 go to sheet 0 and code 8 starts
					// sheet 1.
					d=(t)/8;
					SqlParameter[] parameters = new SqlParameter[] { 
						new SqlParameter("@nd",SqlDbType.VarChar),
						new SqlParameter("@zydm",SqlDbType.VarChar)																				 
					};					
					parameters[0].Value=Session["nd_xwd"].ToString();
					parameters[1].Value=s[t].ToString();
					DataSet ds=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.StoredProcedure,"p_zyywftj_proc",parameters);
					dt=ds.Tables[0];
					foreach(DataRow dr in dt.Rows)
					{							
						
					  // Each row fills paired positions m and m+2 while k advances six steps in
					  // total; starting from k = 2 the row ends at k = 8, which the slot checks
					  // below match, so the layout expects one row per code.
					  stmp.Append(" cWeb.SetCellString(" + (m+2) + "," + k.ToString() + "," + d + ",'" + JsEsc(dr["zydm"]) + "'); ");
					  k+=2;			
					  stmp.Append(" cWeb.SetCellString(" + m + "," + k.ToString() + "," + d + ",'" + JsEsc(dr["fzr"]) + "'); ");
					  stmp.Append(" cWeb.SetCellString(" + (m+2) + "," + k.ToString() + "," + d + ",'" + JsEsc(dr["xsmc"]) + "'); ");
					  k++;			
					  stmp.Append(" cWeb.SetCellString(" + m + "," + k.ToString() + "," + d + ",'" + JsEsc(dr["ynjjf"]) + "'); ");
					  stmp.Append(" cWeb.SetCellString(" + (m+2) + "," + k.ToString() + "," + d + ",'" + JsEsc(dr["enjjf"]) + "'); ");
					  k++;			
					  stmp.Append(" cWeb.SetCellString(" + m + "," + k.ToString() + "," + d + ",'" + JsEsc(dr["snjjf"]) + "'); ");
					  stmp.Append(" cWeb.SetCellString(" + (m+2) + "," + k.ToString() + "," + d + ",'" + JsEsc(dr["lhpyjf"]) + "'); ");
					  k++;			
					  stmp.Append(" cWeb.SetCellString(" + m + "," + k.ToString() + "," + d + ",'" + JsEsc(dr["zjf"]) + "'); ");
					  k++;			
					  // The current date goes in the last position of the slot.
					  stmp.Append(" cWeb.SetCellString(" + m + "," + k.ToString() + "," + d + ",'" + System.DateTime.Now.ToString("yyyy-MM-dd") + "'); ");
					
					}
					
					// Slot advance: a slot ending at k = 8, 17, 26 or 35 with m = 3 moves to m = 8
					// in the same band (k back by 6); with m = 8 it returns to m = 3 and the next
					// band at k + 3. Trace: code 0 ends at (3,8) and moves to (8,2); code 1 ends
					// at (8,8) and moves to (3,11); after the eighth code k resets to 2 for the
					// new sheet.
					if(m.ToString()=="3"&k.ToString()=="8"||m.ToString()=="3"&k.ToString()=="17"||m.ToString()=="3"&k.ToString()=="26"||m.ToString()=="3"&k.ToString()=="35")
					{						
						m+=5;
						k-=6;
					}
					if(m.ToString()=="8"&k.ToString()=="8"||m.ToString()=="8"&k.ToString()=="17"||m.ToString()=="8"&k.ToString()=="26"||m.ToString()=="8"&k.ToString()=="35")
					{						
						m=3;
						if((t+1)%8==0)
							k=2;
						else
							k+=3;
					}
					// Each completed batch of 2000 gets its own print settings and preview before
					// the next batch reopens the template.
					if((t+1)%2000==0)
					{
						//打印
				        stmp.Append("cWeb.PrintSetSheetOpt(3);");
					    stmp.Append("cWeb.PrintPreview(0,0);");
					
					}					
				}
					
			}
			
			//剩余的
			if(j>0)
			{		
			   				
				stmp.Append("cWeb.OpenFile('../celltemplate/zypyf.cll','');");

                // n is the count of extra sheets beyond sheet 0, so ceil(j / 8) sheets in all: j =
                // 20 gives n = 2 (three sheets), j = 16 gives n = 1 (two sheets).
                if (j % 8 == 0)
                {if (j / 8 == 0)
                       n = 0;
                   else
                       n = j / 8 - 1;
                }
                else
				    n=j/8;
				stmp.Append("cWeb.InsertSheet(1,"+ n +");");

				 for(int x=1;x<=n;x++)
					stmp.Append("cWeb.CopySheet("+x+",0);");
			
				 k=2;
				 m=3;
				for(int t=i*2000;t<s.Length;t++)
				{
					// The sheet index is relative to the remainder's own file, which starts again
					// at sheet 0.
					d=(t-i*2000)/8;
					SqlParameter[] parameters = new SqlParameter[] { 
						new SqlParameter("@nd",SqlDbType.VarChar),
						new SqlParameter("@zydm",SqlDbType.VarChar)																				 
					};					
					parameters[0].Value=Session["nd_xwd"].ToString();
					parameters[1].Value=s[t].ToString();
					DataSet ds=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.StoredProcedure,"p_zyywftj_proc",parameters);
					dt=ds.Tables[0];
					foreach(DataRow dr in dt.Rows)
					{
						
					  stmp.Append(" cWeb.SetCellString(" + (m+2) + "," + k.ToString() + "," + d + ",'" + JsEsc(dr["zydm"]) + "'); ");
					  k+=2;			
					  stmp.Append(" cWeb.SetCellString(" + m + "," + k.ToString() + "," + d + ",'" + JsEsc(dr["fzr"]) + "'); ");
					  stmp.Append(" cWeb.SetCellString(" + (m+2) + "," + k.ToString() + "," + d + ",'" + JsEsc(dr["xsmc"]) + "'); ");
					  k++;			
					  stmp.Append(" cWeb.SetCellString(" + m + "," + k.ToString() + "," + d + ",'" + JsEsc(dr["ynjjf"]) + "'); ");
					  stmp.Append(" cWeb.SetCellString(" + (m+2) + "," + k.ToString() + "," + d + ",'" + JsEsc(dr["enjjf"]) + "'); ");
					  k++;			
					  stmp.Append(" cWeb.SetCellString(" + m + "," + k.ToString() + "," + d + ",'" + JsEsc(dr["snjjf"]) + "'); ");
					  stmp.Append(" cWeb.SetCellString(" + (m+2) + "," + k.ToString() + "," + d + ",'" + JsEsc(dr["lhpyjf"]) + "'); ");
					  k++;			
					  stmp.Append(" cWeb.SetCellString(" + m + "," + k.ToString() + "," + d + ",'" + JsEsc(dr["zjf"]) + "'); ");
					  k++;			
					  stmp.Append(" cWeb.SetCellString(" + m + "," + k.ToString() + "," + d + ",'" + System.DateTime.Now.ToString("yyyy-MM-dd") + "'); ");
					
					}
				
					if(m.ToString()=="3"&k.ToString()=="8"||m.ToString()=="3"&k.ToString()=="17"||m.ToString()=="3"&k.ToString()=="26"||m.ToString()=="3"&k.ToString()=="35")
					{						
						m+=5;
						k-=6;
					}
					if(m.ToString()=="8"&k.ToString()=="8"||m.ToString()=="8"&k.ToString()=="17"||m.ToString()=="8"&k.ToString()=="26"||m.ToString()=="8"&k.ToString()=="35")
					{						
						m=3;
						if((t+1)%8==0)
							k=2;
						else
							k+=3;
					}
					
				
					
				}
					
			}


			 stmp.Append("cWeb.PrintSetSheetOpt(3);");
			 stmp.Append("cWeb.PrintPreview(0,0);");
			 // Both keys are consumed here, so reloading this page needs the query page to set
			 // them again.
			 Session.Remove("nd_xwd");
			 Session.Remove("xwdywf");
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
