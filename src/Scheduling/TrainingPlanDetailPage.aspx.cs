/*
 * Shows the detail rows for one course chosen on the statistics page. Page_Load copies the course
 * code and name from the query string into labels. BindData then runs a stored procedure filtered
 * by that code and by the department, course type and term range that the statistics page left in
 * Session. Sorting and paging store their state under this page's own Session keys and rebind, so
 * the grid keeps its order and page across postbacks.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Nsoft.Common;

namespace Gmis.Scheduling
{
	public class TrainingPlanDetailPage : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected Label CourseCodeLabel;
		protected Label CourseNameLabel;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
			{
                // The query-string values are HTML-encoded before display, and a missing kcbh or
                // kcmc shows as an empty label.
                CourseCodeLabel.Text = Server.HtmlEncode(ts.IsNull(Request.QueryString["kcbh"], "").ToString());
                CourseNameLabel.Text = Server.HtmlEncode(ts.IsNull(Request.QueryString["kcmc"], "").ToString());
				BindData();
			}
		}
	
		private void BindData()
		{
            
            SqlParameter[] parm = new SqlParameter[5];
            parm[0] = new SqlParameter("@yx", SqlDbType.NVarChar);
            parm[1] = new SqlParameter("@kclx", SqlDbType.NVarChar);
            parm[2] = new SqlParameter("@term1", SqlDbType.NVarChar);
            parm[3] = new SqlParameter("@term2", SqlDbType.NVarChar);
            parm[4] = new SqlParameter("@kcbh", SqlDbType.NVarChar);
            // These four Session values are written by the statistics page's update command just
            // before it redirects here, with "%" in place of an empty department or term.
            parm[0].Value = Session["yx"].ToString();
            parm[1].Value = Session["kclx"].ToString();
            parm[2].Value = Session["term1"].ToString();
            parm[3].Value = Session["term2"].ToString();
            parm[4].Value = ts.IsNull(Request.QueryString["kcbh"], "").ToString();
            DataSet ds = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.StoredProcedure, "p_pyjhtjmc_proc", parm);
            lblNum.Text = "课程列表共："+ ds.Tables[0].Rows.Count.ToString() + "条记录";
            DataView dv = ds.Tables[0].DefaultView;
			// The saved page index is applied before binding; if it is past the end of the new
			// result, DataBind throws and the catch below retries on the last page.
			dgData.CurrentPageIndex = int.Parse(ts.IsNull(Session["pyjhtj_mxpage"],"0").ToString());
			dv.Sort=ts.IsNull(Session["pyjhtj_mxSort"],"").ToString();
			dgData.PageSize=int.Parse(sPageSize);
			dgData.DataSource=dv;
			try
			{
				dgData.DataBind();
			}
			catch{
				dgData.CurrentPageIndex = dgData.PageCount - 1;
				dgData.DataBind();
			}
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have an ItemIndex of -1, so only data rows get the
			// hover highlight.
			if (e.Item.ItemIndex >=0)
			{
				e.Item.Attributes.Add ("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add ("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}
        private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            // Clicking the same column again toggles direction: "kcbh" becomes "kcbh desc", and a
            // third click finds "kcbh desc" differs from "kcbh" and returns to ascending.
            if (ts.IsNull(Session["pyjhtj_mxSort"], "").ToString() == e.SortExpression) Session["pyjhtj_mxSort"] = e.SortExpression + " desc";
            else Session["pyjhtj_mxSort"] = e.SortExpression;
            BindData();
        }
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
            Session["pyjhtj_mxpage"] = e.NewPageIndex;
			BindData();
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
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
