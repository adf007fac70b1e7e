/*
 * Shows the rows that stored procedure p_xwsb_gxjszzjs_proc returns for an optional start and end
 * date in a paged grid, and exports the same rows to a DBF file. Page_Load binds only on the first
 * request. After that, the query button and the grid's page change rebind by rerunning the
 * procedure with whatever the date boxes hold. BindData and the export each build their own pair
 * of DateTime parameters, so a change to the parameters has to be made in both places.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Infragistics.WebUI.UltraWebGrid;
using System.Data.SqlClient;
using Nsoft.Common;
using GmisData;
using LogicLayer;

namespace Gmis.Degree
{
	public class xwsb_gxjszzjs : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdQuery;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtksrq;
        protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtjzrq;
        protected Infragistics.WebUI.UltraWebGrid.UltraWebGrid dgData;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!IsPostBack)
			{
				// On postbacks the grid is not rebound here; the click and paging handlers call
				// BindData themselves.
				BindData();
			}
		}
		private void BindData()
		{
			DataTable dt = new DataTable();
            SqlParameter[] parm = new SqlParameter[]
			{
				new SqlParameter("@qsrq", SqlDbType.DateTime),
				new SqlParameter("@jzrq", SqlDbType.DateTime)
			};
            // The date controls' text is assigned directly to parameters typed as DateTime; an
            // empty box goes as NULL, which no date lies between.
            parm[0].Value = txtksrq.Text == "" ? (object)DBNull.Value : txtksrq.Text;
            parm[1].Value = txtjzrq.Text == "" ? (object)DBNull.Value : txtjzrq.Text;
           

			// Only the first result set of the procedure is used.
			dt = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting() , CommandType.StoredProcedure , "p_xwsb_gxjszzjs_proc" , parm).Tables[0];
			// The count is of every row returned, not the rows on the current page: with 120 rows
			// the label reads 共120条信息 on any page.
			lblNum.Text = "共" + dt.Rows.Count + "条信息";
			this.dgData.DataSource = dt.DefaultView;
			// If the first DataBind throws, it is called once more, and an exception from the
			// second call is not caught.
			try 
			{
				this.dgData.DataBind();
			}
			catch 
			{
				this.dgData.DataBind();
			}
		}
		#region Web窗体设计器生成的代码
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
			this.cmdQuery.Click += new System.EventHandler(this.cmdQuery_Click);
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.dgData.PageIndexChanged += new Infragistics.WebUI.UltraWebGrid.PageIndexChangedEventHandler(this.dgData_PageIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	
		/// <summary>
		/// Records the new page index in Session["page"] and rebinds; unlike the PageEventArgs
		/// overload further down, it does not set the grid pager's index.
		/// </summary>
		private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			Session["page"]=e.NewPageIndex;
			BindData();
		}
		private void cmdQuery_Click(object sender, System.EventArgs e)
		{
			BindData();
		}
		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			// The export reruns the grid's procedure with the same dates, so gxjszzjs.dbf in its
			// own new folder under ../out/ holds the listed rows.
			string exportDir = Guid.NewGuid().ToString("N");
			// The "N" format gives 32 hex digits with no hyphens, so each export gets its own
			// folder name that fits in both a file path and a URL.
			System.IO.Directory.CreateDirectory(Server.MapPath("../out/" + exportDir + "/"));
			DbFileMapDataSet dsd = new DbFileMapDataSet(Server.MapPath("../out/" + exportDir + "/"), "gxjszzjs", DbFileMapDataSet.TableType.DBF);
            SqlParameter[] parm = new SqlParameter[]
			{
				new SqlParameter("@qsrq", SqlDbType.DateTime),
				new SqlParameter("@jzrq", SqlDbType.DateTime)
			};
            parm[0].Value = txtksrq.Text == "" ? (object)DBNull.Value : txtksrq.Text;
            parm[1].Value = txtjzrq.Text == "" ? (object)DBNull.Value : txtjzrq.Text;

			DataSet ds = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting() , CommandType.StoredProcedure , "p_xwsb_gxjszzjs_proc" , parm);
			string url="";
			// When Convert returns false, no script is written and only the failure message is
			// shown.
			if(dsd.Convert(ds))
			{
				url=PageBase.UrlBase + "/out/" + exportDir + "/gxjszzjs.dbf";
				Response.Write("<script language=javascript>window.open('"+url+"')</script>");
			}

			else
				PageCtrl.ShowMessage(this , "导出失败，请联系管理员!");
		}
		private void dgData_PageIndexChanged(object sender, Infragistics.WebUI.UltraWebGrid.PageEventArgs e)
		{
			// The pager index is set before rebinding, so the freshly bound grid shows the
			// requested page.
			dgData.DisplayLayout.Pager.CurrentPageIndex = e.NewPageIndex;
			BindData();
		}
	}
}
