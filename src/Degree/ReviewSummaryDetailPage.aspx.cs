/*
 * Shows, in a pageable grid, the detail rows of a review summary for the committee, year and batch
 * given in the query string. On the first request Page_Load binds the grid. BindData takes the
 * page index and sort key from session, and dt() supplies the rows from a stored procedure. The
 * page index is kept in Session["page"], which SubcommitteeReviewPage also writes.
 */
namespace Gmis.Degree
{
    using System;
    using System.Data.SqlClient;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Belbedor.Common;

	public class ReviewSummaryDetailPage : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.LinkButton Linkbutton2;
		protected System.Web.UI.WebControls.Label FwhNameLabel;
		protected System.Web.UI.WebControls.DataGrid dgData;
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Encoded because the committee name comes straight from the query string and is
			// written into the page as HTML.
			FwhNameLabel.Text=HttpUtility.HtmlEncode(Request.QueryString["fwhmc"]);
			if (!Page.IsPostBack)
			{
				BindData();
			}
		}

		private void BindData()
		{
			// A missing session value gives page 0; any stored index is reused, even one saved by
			// another page.
			dgData.CurrentPageIndex = int.Parse(ts.IsNull(Session["page"], "0").ToString());
			lblNum.Text = "(共" + (dt().Rows.Count).ToString() + "条)";
			dt().DefaultView.Sort = ts.IsNull(Session["fwhtlxwhzbsort"], "").ToString();  
			this.dgData.DataSource = dt().DefaultView;
			try
			{
				this.dgData.DataBind();
			}
			catch
			{
				// Binding throws when the stored page index is past the end. For example, index 4
				// with only 3 pages falls back to PageCount-1 = 2 and binds again.
				this.dgData.CurrentPageIndex = this.dgData.PageCount-1;
				this.dgData.DataBind();
			}
		}

		/// <summary>
		/// Runs the stored procedure on every call and returns its first result table, so each call
		/// is a new database round trip with a new table.
		/// </summary>
		private DataTable dt()
		{	
			SqlParameter[] parameter= new SqlParameter[3];
			parameter[0]= new SqlParameter("@fwhbh",SqlDbType.NVarChar);
			parameter[1]= new SqlParameter("@nd",SqlDbType.NVarChar);
			parameter[2]= new SqlParameter("@pc",SqlDbType.NVarChar);
			//----参数赋值
			parameter[0].Value =Request.QueryString["fwhbh"];
			parameter[1].Value =Request.QueryString["nd"];
			parameter[2].Value =Request.QueryString["pc"];

			DataTable dt = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.StoredProcedure, "p_xwtlhzb_ssmx_proc", parameter).Tables[0];
			return dt;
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
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.Linkbutton2.Click += new System.EventHandler(this.Linkbutton2_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// Redirecting to the same URL makes a fresh GET, so Page_Load takes the !IsPostBack
			// branch and binds again.
			Response.Redirect(Request.RawUrl);
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["page"] = e.NewPageIndex;
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have a negative ItemIndex, so only data rows get the
			// hover highlight.
			if (e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}

		private void Linkbutton2_Click(object sender, System.EventArgs e)
		{
			Response.Write("<script>window.close();</script>");
		}
	}
}
