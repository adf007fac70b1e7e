/*
 * Shows the title and table that DegreeDeclarationPage left in session, and stamps the current
 * time for printing.
 */
using System;
using System.Data;

namespace Gmis.Degree
{
	public class dyxwsbPrint : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label lblprinttime;
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.Label Label3;
		/// <summary>
		/// Starts as an empty table and is replaced only when the session provides one.
		/// </summary>
		protected System.Data.DataTable ReportTable=new DataTable();
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(ts.IsNull(Session["dyxwsbb_dt"],"").ToString()!="")
			{
				lblTitle.Text=Session["dyxwsbb_Tile"].ToString()+"讨论学位申报表";
				ReportTable=(DataTable)Session["dyxwsbb_dt"];
				// Both keys are removed once read, so a later load does not get the same table
				// from the session again.
				Session.Remove("dyxwsbb_dt");
				Session.Remove("dyxwsbb_Tile");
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
