/*
 * Print view that runs the SQL left in the session key "dshzbjpPrint" and fills ReportData for the
 * markup. It also shows the stored title and today's date. Both session keys are removed after
 * use, so a reload or a direct visit shows no data.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using GmisData;
using LogicLayer;

namespace Gmis.Enrollment
{
	public class dssbhzbjpPrint1 : PageBase
	{
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Data.DataSet ReportData=new DataSet();
		protected System.Web.UI.WebControls.Label lblprinttime;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.Page.IsPostBack)
			{
				// Without stored SQL, the title, data and date are left unset.
				if(ts.IsNull(Session["dshzbjpPrint"],"").ToString()!="")
				{
					lblTitle.Text=Session["dshzbjpPrit_Title"].ToString();


					// The query runs before the keys are removed, so the read happens only once.
					ReportData=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,Session["dshzbjpPrint"].ToString());
					Session.Remove("dshzbjpPrint");
					Session.Remove("dshzbjpPrit_Title");
					lblprinttime.Text=DateTime.Now.ToString("yyyy-MM-dd");
				}
			}
		}
		#region Web 窗体设计器生成的代码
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
