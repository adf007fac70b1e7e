/*
 * Shows the current term's code and name in two labels, taken from the first row of
 * v_current_term. The lookup runs on every request, postbacks included. When the view returns no
 * rows, the labels keep whatever text the markup gave them.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using GmisData;
using Nsoft;
using Nsoft.Common;

namespace Gmis.Grades
{
	/// <summary>
	/// GradeNormalizationPage 的摘要说明。
	/// </summary>
	public class GradeNormalizationPage : PageBase
	{
		protected System.Web.UI.WebControls.Image Image1;
		protected System.Web.UI.WebControls.Image Image2;
		protected System.Web.UI.WebControls.Label lblCtermname;
		protected System.Web.UI.WebControls.Label lblCtermcode;
		#region "服务器控件"
		protected System.Web.UI.HtmlControls.HtmlTable ProgressTable;
		#endregion

		#region "自定控件"
		#endregion
		protected HyperLink lnkExit;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, "select * from v_current_term").Tables[0];
			if(dt.Rows.Count>0)
			{
				// Only the first row is read, so any further rows the view returns are ignored.
				lblCtermcode.Text=dt.Rows[0]["termcode"].ToString();
				lblCtermname.Text=dt.Rows[0]["termname"].ToString();
			}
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


		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{		

		}
	

		
	}
}
