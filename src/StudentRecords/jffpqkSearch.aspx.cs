/*
 * Shows the result of the stored procedure p_xffpfdwcx_proc for one year, chosen from the distinct
 * years of jfrq in xj_xsjfjlb. BindDrop fills the year list, newest first. BindData passes the
 * selected year as @fpnd and binds the first returned table to the grid, both on the first request
 * and on the query and refresh clicks.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;


namespace Gmis.StudentRecords
{
	/// <summary>
	///jffpqkSearch 的摘要说明。
	/// </summary>
	public class jffpqkSearch : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.DropDownList YearDropDown;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
			{				
				// BindDrop must run before BindData so that SelectedValue holds the first, latest
				// year; with an empty table SelectedValue is "" and that is what gets passed.
				BindDrop();
				BindData();
			}
		}

		//绑定下拉列表
		private void BindDrop()
		{
			// year(jfrq) is aliased back to jfrq, so the text and value fields both read the year,
			// for example "2009".
			YearDropDown.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), System.Data.
                CommandType.Text,"select distinct year(jfrq) jfrq from xj_xsjfjlb order by jfrq desc").Tables [0].DefaultView;
			YearDropDown.DataTextField="jfrq";
			YearDropDown.DataValueField="jfrq";
			YearDropDown.DataBind();
		}

		//查询数据并绑定
		private void BindData()
		{
			SqlParameter[] parms = new SqlParameter[] {new SqlParameter("@fpnd",SqlDbType.VarChar),};
			// The list value is a string, so the year is sent as VarChar.
			parms[0].Value=this.YearDropDown.SelectedValue;			
			DataView ds = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.StoredProcedure,"p_xffpfdwcx_proc",parms).Tables [0].DefaultView;
			dgData.DataSource =ds ;
			try {this.dgData.DataBind();}
			catch
			{
				// An out-of-range page index makes DataBind throw, so the grid moves to its last
				// page and binds again.
				this.dgData.CurrentPageIndex =this.dgData.PageCount-1;
				this.dgData.DataBind();
			}
 		}

		#region Web Form Designer generated code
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
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();			
		}

		//刷新
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}
	}
}
