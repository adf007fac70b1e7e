/*
 * Builds client script that fills a print template from the DataTable and title stored in session
 * under xlsmddydt and xlsmddybt. Records are laid out 52 to a sheet: the script opens the
 * template, inserts and copies sheets to fit, writes each record's fields into cells offset by its
 * position on its sheet, then sets print options and opens a preview. The session entries are
 * removed at the end, and ScriptBuilder collects the script text.
 */
namespace Gmis.StudentRecords {
	public class xlsmddy1 : Belbedor.Common.PageBase {
		private void Page_Load(object sender, System.EventArgs e) {
			// 在此处放置用户代码以初始化页面
			int i=0;int j;
			int m;
			int n;int s;
			System.Data.DataTable dt=(System.Data.DataTable) this.Session["xlsmddydt"];
			// Without a stored table no script is produced and session is left untouched.
			if(dt==null)
				return;
			 ScriptBuilder.Append
					("  cWeb.Login( '示例用户','','LICENSE_ID','LICENSE-KEY-PLACEHOLDER');");
					 ScriptBuilder.Append
					 ("cWeb.OpenFile('"+Belbedor.Common.PageBase.UrlBase+"/celltemplate/xlsmddy.cll','');");

			{
				// j counts full 52-record sheets and n the remainder. With 120 rows, j=2 and n=16,
				// giving InsertSheet(1,2) and CopySheet for i=1 and 2. With 104 rows, j=2 and n=0,
				// so j drops to 1, giving InsertSheet(1,1) and CopySheet for i=1 only.
				j=dt.Rows.Count/52;
				n=dt.Rows.Count % 52;
				if(n>0)
				{
					if(j>0)
						ScriptBuilder.Append
							("cWeb.InsertSheet(1,"+j+");");
					for(i=1;i<dt.Rows.Count/52+1;i++)
					{
							ScriptBuilder.Append
								("cWeb.CopySheet("+i+",0);");
					}
				}
				else
				{
					if(j>0)
					{
						j-=1;
						ScriptBuilder.Append("cWeb.InsertSheet(1,"+j+");");
					}
					for(i=1;i<dt.Rows.Count/52;i++)
					{
							ScriptBuilder.Append
								("cWeb.CopySheet("+i+",0);");
					}

				}
			}
			for(i=0;i<dt.Rows.Count;i++) 
			{
				// m is the zero-based sheet of record i and s is its offset from 5, so i=52 lands
				// on sheet 1 at 5.
				m=i/52;
				{
					if( i % 52 == 0 )
					{
						// The title is written once per sheet, at that sheet's first record.
						ScriptBuilder.Append("cWeb.SetCellString(2,2,"+(m)+",'"+JsText(Session["xlsmddybt"].ToString())+"'); ");
					}     
						s=5+i % 52;
						// The running number counts from 1 across all sheets rather than
						// restarting on each one.
						ScriptBuilder.Append("cWeb.SetCellString(2,"+s+","+m+",'"+(i+1)+"'); ");    
 	
						ScriptBuilder.Append("cWeb.SetCellString(3,"+s+","+m+",'"+JsText(dt.Rows[i]["xh"].ToString())+"'); ");    

						ScriptBuilder.Append("cWeb.SetCellString(4,"+s+","+m+",'"+JsText(dt.Rows[i]["xm"].ToString())+"'); ");
						ScriptBuilder.Append("cWeb.SetCellString(5,"+s+","+m+",'"+JsText(dt.Rows[i]["xb"].ToString())+"'); ");
						ScriptBuilder.Append("cWeb.SetCellString(6,"+s+","+m+",'"+JsText(dt.Rows[i]["mc"].ToString())+"'); ");
						ScriptBuilder.Append("cWeb.SetCellString(7,"+s+","+m+",'"+JsText(dt.Rows[i]["dsxm"].ToString())+"'); ");
						ScriptBuilder.Append("cWeb.SetCellString(8,"+s+","+m+",'"+JsText(dt.Rows[i]["xz"].ToString())+"'); ");
						ScriptBuilder.Append("cWeb.SetCellString(9,"+s+","+m+",'"+JsText(dt.Rows[i]["xxnx"].ToString())+"'); ");
				}

			}

			ScriptBuilder.Append("cWeb.PrintSetSheetOpt(3);");
			ScriptBuilder.Append("cWeb.PrintPreview(0,0);");
			// Removing both entries means a later request without a freshly stored table produces
			// no script.
			this.Session.Remove("xlsmddydt");
			this.Session.Remove("xlsmddybt");		
		}

		/// <summary>
		/// Backslashes are escaped before quotes so the added escapes are not doubled. CR is
		/// dropped, LF becomes a space and null becomes empty, so the value fits a single-line
		/// '...' JavaScript literal.
		/// </summary>
		private static string JsText(string value)
		{
			if(value==null)
				return "";
			return value.Replace("\\","\\\\").Replace("'","\\'").Replace("\r","").Replace("\n"," ");
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(System.EventArgs e)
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

		protected System.Text.StringBuilder ScriptBuilder=new System.Text.StringBuilder(); 

	}
}
