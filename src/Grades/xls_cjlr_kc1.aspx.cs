/*
 * Print view opened by xls_cjlr_kc. On first load it shows the title stored under session key
 * xlscjlr_Title and binds dgData to the result of the SQL text stored under xlscjlr_sql. It then
 * removes both keys, so each stored query is used only once.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using LogicLayer;
using GmisData;
using Nsoft.Common;

namespace Gmis.Grades
{
	public class xls_cjlr_kc1 : PageBase
	{
		protected DataGrid dgData;
		protected Label lblTitle;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.IsPostBack)
			{
				this.lblTitle.Text=ts.IsNull(this.Session["xlscjlr_Title"],"").ToString();
				this.dgData.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,ts.IsNull(this.Session["xlscjlr_sql"],"").ToString()).Tables[0].DefaultView;
				this.dgData.DataBind();
				this.Session.Remove("xlscjlr_sql");
				this.Session.Remove("xlscjlr_Title");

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
