/*
 * Print target for zjbjpPint. On first load it runs the SQL left in Session["sdzjbjpPrint"] into
 * the protected ds field, removes the key so a reload finds no query, and stamps today's date. No
 * rows are bound to a control here; ds is protected, so the page's markup can reach it.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using ICSharpCode.SharpZipLib.Zip;
using GmisData;
using Nsoft.Common;
namespace Gmis.ProjectApplication.SummaryPrint
{
	/// <summary>
	/// zjbjpPint1 的摘要说明。
	/// </summary>
	public class zjbjpPint1 : PageBase
	{
		/// <summary>
		/// Starts as an empty DataSet with no tables, and stays that way when no query was left in
		/// session.
		/// </summary>
		protected System.Data.DataSet ds=new DataSet(); 
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label lblprinttime;
		protected System.Web.UI.WebControls.Label Label3;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
			{
				if(ts.IsNull(Session["sdzjbjpPrint"],"").ToString()!="")
				{
					ds=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,Session["sdzjbjpPrint"].ToString());
		
					Session.Remove("sdzjbjpPrint");
					// The date in yyyy-MM-dd form is set only when a query was found.
					lblprinttime.Text=System.DateTime.Now.ToString("yyyy-MM-dd");
				}
			}
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs  e)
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
