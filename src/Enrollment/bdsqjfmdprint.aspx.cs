/*
 * Print view for bdsqjflr. On first load it reads the title and SQL that page left in session,
 * binds the result with 1-based row numbers, and then removes both keys. Reloading the window
 * afterwards shows an empty title and no rows.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using Nsoft.Common;
namespace Gmis.Enrollment
{
	/// <summary>
	/// bdsqjfmdprint 的摘要说明。
	/// </summary>
	public class bdsqjfmdprint : PageBase
	{
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.Label lblTitle;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
			{
				lblTitle.Text=ts.IsNull(Session["bdsqjfmd_title"],"").ToString();
				// Rows are bound only when SQL is present; otherwise only the title, possibly
				// empty, is shown.
				if(ts.IsNull(Session["bdsqjfmdPrint"],"").ToString()!="")
				{
					dgData.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,Session["bdsqjfmdPrint"].ToString()).Tables[0].DefaultView;
					dgData.DataBind();
					int i,n=0;
					for(i=0;i<dgData.Items.Count;i++)
					{
						n=i;
						n=n+1;
						dgData.Items[i].Cells[0].Text = n.ToString();
					}
			

				}
				// Both keys are cleared even when no SQL was found.
				Session.Remove("bdsqjfmd_title");
				Session.Remove("bdsqjfmdPrint");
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
