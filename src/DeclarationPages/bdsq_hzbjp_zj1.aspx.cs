/*
 * Prints the expert-group vote summary from a query the list page left in session. On first load
 * it runs the stored SQL into ds, sets the title and today's date, then deletes both keys. A
 * reload or a direct visit therefore finds no keys and shows the page with an empty ds.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using Nsoft.Common;

namespace Gmis.DeclarationPages
{
	/// <summary>
	/// bdsq_hzbjp_zj1 的摘要说明。
	/// </summary>
	public class bdsq_hzbjp_zj1 : PageBase
	{
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label lblprinttime;
		/// <summary>
		/// Starts empty, so it stays a valid DataSet when no query runs.
		/// </summary>
		protected DataSet ds=new DataSet();

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.Page.IsPostBack)
			{
				// The query runs only when both the SQL and the title are present and non-empty.
				if(ts.IsNull(this.Session["hzbjp_zj"],"").ToString()!=""  && ts.IsNull(this.Session["hzbjp_zj_title"],"").ToString()!="")
				{
					this.lblTitle.Text=this.Session["hzbjp_zj_title"].ToString();
					this.ds=SqlData.ExecuteDataset(DbConfig.GetSetting(),System.Data.CommandType.Text,this.Session["hzbjp_zj"].ToString());
					// Deleting the keys here limits each stored query to one run.
					this.Session.Remove("hzbjp_zj");
					this.Session.Remove("hzbjp_zj_title");
					this.lblprinttime.Text=System.DateTime.Now.ToString("yyyy-MM-dd");
				}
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
