/*
 * Turns the comma-separated student IDs left in session by ContactNoticePrintPage into client
 * script, accumulated in stmp. That script fills and prints one copy of the zyxwslxtzd cell
 * template per student through cWeb calls, and JsEncode escapes every student value placed in it.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text;
namespace Gmis.Graduation
{
	public class ContactNoticePrintSheetPage : Nsoft.Common.PageBase
	{
		protected StringBuilder stmp=new StringBuilder();

		private void Page_Load(object sender, System.EventArgs e)
		{
			LogicLayer.xjDetails d;
			LogicLayer.Student2 orderdata=new LogicLayer.Student2();
			// Throws a NullReferenceException if the session key was never set, e.g. when this
			// page is opened directly.
			String sid=this.Session["zyxwslxtzdprintid"].ToString();
			String[] sthisID;
			sthisID=sid.Split(',');			
			stmp.Append("  cWeb.Login( 'YOUR_REPORT_APP_NAME','','YOUR_SERIAL_NUMBER','YOUR_LICENSE_KEY');");
			
			for(int i=0;i<sthisID.Length;i++)
			{
				// Each ID, duplicates included, produces its own open, fill, print and close
				// sequence.
				d=orderdata.GetDetails(sthisID[i]);								
				
				stmp.Append("cWeb.OpenFile('"+Nsoft.Common.PageBase.UrlBase+"/celltemplate/zyxwslxtzd.cll','');");				
				// Placeholders such as [xh] in fixed template cells are replaced with the
				// student's values before the cell is written back.
				stmp.Append(" stmp = cWeb.GetCellString(3,2,0); stmp=stmp.replace('[xh]','"+JsEncode(d.xh)+"');");
				stmp.Append(" cWeb.SetCellString(3,2,0,stmp); ");
				stmp.Append(" stmp = cWeb.GetCellString(1,3,0); stmp=stmp.replace('[xm]','"+JsEncode(d.xm)+"');");
				stmp.Append(" stmp=stmp.replace('[zy]','"+JsEncode(LogicLayer.CommonData.GetSbxwzy(d.zydm))+"');");
				stmp.Append(" stmp=stmp.replace('[lqlb]','"+JsEncode(LogicLayer.CommonData.GetLqlb(d.pylbm))+"');");
				stmp.Append(" cWeb.SetCellString(1,3,0,stmp); ");				
				// The date written is the server's current date, in yyyy-MM-dd form.
				stmp.Append(" cWeb.SetCellString(4,5,0,'"+System.DateTime.Now.ToString("yyyy-MM-dd")+"');");
				stmp.Append("cWeb.PrintSheet(0,0);");
				stmp.Append("cWeb.CloseFile();");
			}
		}

		private static string JsEncode(object o)
		{
			string s = o==null ? "" : o.ToString();
			StringBuilder sb = new StringBuilder();
			foreach(char c in s)
			{
				if(char.IsLetterOrDigit(c) || c==' ') sb.Append(c);
				else sb.Append("\\u"+((int)c).ToString("x4"));
			}
			return sb.ToString();
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
		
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
