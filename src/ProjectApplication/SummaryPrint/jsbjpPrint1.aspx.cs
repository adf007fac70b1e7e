/*
 * Shows the printable list prepared by jsbjpPrint. When the session holds a query, the page sets
 * the title, runs the query into ds, stamps today's date and removes both session entries.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using GmisData;

namespace Gmis.ProjectApplication.SummaryPrint
{
	public class jsbjpPrint1 : Nsoft.Common.PageBase
	{
		protected DataSet ds=new DataSet();

		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label lblprinttime;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(ts.IsNull(Session["dsbjpPrint"],"").ToString()!="")
			{
				this.lblTitle.Text=this.Session["dsbjpPrit_Title"].ToString();
				ds=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,this.Session["dsbjpPrint"].ToString());
				// Removing the entries means a reload shows no data until the list page stores a
				// new query.
				this.Session.Remove("dsbjpPrint");
				this.Session.Remove("dsbjpPrit_Title");
				this.lblprinttime.Text=DateTime.Now.ToString("yyyy-MM-dd");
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
