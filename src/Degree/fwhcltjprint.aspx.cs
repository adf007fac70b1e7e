/*
 * Renders the print view for the discussion statistics page. It reads the SQL and title that page
 * left in the session, runs the query into ResultData and stamps the current time. The SQL key is
 * removed after use, so a reload finds it empty and leaves ResultData as the empty DataSet it
 * starts as.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using GmisData;
using LogicLayer;

namespace Gmis.Degree
{
	public class DiscussionStatsPrint : PageBase
	{
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label lblprinttime;
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Data.DataSet ResultData = new System.Data.DataSet();
	

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面

			if(ts.IsNull(this.Session["fwhcltjsql"],"").ToString()!="")
			{
				lblTitle.Text=this.Session["fwhcltj_Tile"].ToString()+"讨论材料统计表";
				ResultData=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,this.Session["fwhcltjsql"].ToString());
				this.Session.Remove("fwhcltjsql");
							
				// The time comes from the server clock and uses the default DateTime format of the
				// current culture.
				lblprinttime.Text=DateTime.Now.ToString();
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
	}
}
