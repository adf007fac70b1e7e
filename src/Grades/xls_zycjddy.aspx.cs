using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using LogicLayer;

namespace Gmis.Grades
{
	/// <summary>
	///WEB：成绩打印
	/// </summary>
	public class xls_zycjddy : Nsoft.Common.PageBase
	{

		
		protected StringBuilder ScriptBuffer=new StringBuilder();
		

		///  <summary>
		/// 数据打印Ｃ
		///  </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			int j=0;
			int i,m,n,s;
			DataTable dt=(DataTable)Session["zycjddydt"];
			ScriptBuffer.Append("  cWeb.Login( '东软通用报表系统','','LICENSE_USER_ID','LICENSE-KEY-PLACEHOLDER');");
			ScriptBuffer.Append("cWeb.OpenFile('"+UrlBase+"/celltemplate/zycjddy.cll','');");
			i=dt.Rows.Count/52;
			m=dt.Rows.Count%52;
			if (m>0)
			{
				if(i>0)
					ScriptBuffer.Append("cWeb.InsertSheet(1,"+i+");");
				for(j=1;j<dt.Rows.Count/52+1;j++)
					ScriptBuffer.Append("cWeb.CopySheet("+j+",0);");
			}
			else
			{
				if(i>0)
				{
					i--;
					ScriptBuffer.Append("cWeb.InsertSheet(1,"+i+");");
				}
				for(j=1;j<dt.Rows.Count/52;j++)
					ScriptBuffer.Append("cWeb.CopySheet("+j+",0);"); 
			}

			for (j=0;j<dt.Rows.Count;j++)
			{
				n=j/52;
				if(j%52==0)
				{
					ScriptBuffer.Append("cWeb.SetCellString(2,2,"+n+",'"+Session["zycjddybt"].ToString()+"'); ");
				}
				s=5+j%52;
				ScriptBuffer.Append("cWeb.SetCellString(2,"+s+","+n+",'"+dt.Rows[j]["xsmc"].ToString()+"'); ");
				ScriptBuffer.Append("cWeb.SetCellString(6,"+s+","+n+",'"+dt.Rows[j]["mc"].ToString()+"'); ");
				ScriptBuffer.Append("cWeb.SetCellString(8,"+s+","+n+",'"+dt.Rows[j]["xh"].ToString()+"'); ");
								
				ScriptBuffer.Append("cWeb.SetCellString(13,"+s+","+n+",'"+dt.Rows[j]["xm"].ToString()+"'); ");
				ScriptBuffer.Append("cWeb.SetCellString(17,"+s+","+n+",'"+dt.Rows[j]["cj"].ToString()+"'); ");
				ScriptBuffer.Append("cWeb.SetCellString(15,"+s+","+n+",'"+dt.Rows[j]["cjsx"].ToString()+"'); ");
			}
			ScriptBuffer.Append("cWeb.PrintSetSheetOpt(3);");
			ScriptBuffer.Append("cWeb.PrintPreview(0,0);");
			Session.Remove("zycjddydt");
			Session.Remove("zycjddybt");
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
