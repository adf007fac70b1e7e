/*
 * Lists jxj_zxjxj records joined with xj, py_xs and v_zy in a paged, sortable DataGrid. The
 * records are filtered by SearchYx1, nj, xslb and the year of jlsj. The three drop-down choices
 * survive visits to the edit page through the zxjxjgl cookie, while page index and sort order live
 * in the session keys zxjxjglpage and zxjxjglsort. Every query, page change, sort, refresh and
 * delete ends in BindData, which rebuilds the SQL from the current filters. Add and edit go to
 * ScholarshipEditPage.aspx, and edit passes the row key as id.
 */
namespace Gmis.Scholarship
{

	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;

	public class ScholarshipListPage : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.DropDownList dronj;
		protected System.Web.UI.WebControls.DropDownList StudentTypeDrop;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.DropDownList YearDrop;
		protected SearchYx SearchYx1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Drop-downs and grid are filled only on the first request; later postbacks keep their
			// lists and selections from view state.
			if (!this.Page.IsPostBack)
			{
				BindDrop();
				BindData();
			}
		}

		/// <summary>
		/// Doubles single quotes so a value stays inside its '...' literal; null gives an empty
		/// string.
		/// </summary>
		private static string SqlText(object value)
		{
			return Convert.ToString(value).Replace("'", "''");
		}

		/// <summary>
		/// Must run before BindData, since BindData reads the selections made here.
		/// </summary>
		private void BindDrop()
		{
            SearchYx1.BindDrop(true);
			StudentTypeDrop.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, "select xslbm,xslb from dm_xslb").Tables[0].DefaultView;
			StudentTypeDrop.DataTextField = "xslb";
			StudentTypeDrop.DataValueField = "xslbm";
			StudentTypeDrop.DataBind();
			// Each list gets a first item with an empty value; BindData skips the filter for an
			// empty value, so this item means no filter.
			StudentTypeDrop.Items.Insert(0, new ListItem("--全部--", ""));

			dronj.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, "select Distinct nj from xj order by nj desc").Tables[0].DefaultView;
			dronj.DataTextField = "nj";
			dronj.DataValueField = "nj";
			dronj.DataBind();
			dronj.Items.Insert(0, new ListItem("--全部--", ""));

            // Years come from jxj_zxjxj itself, newest first, so only years that have records can
            // be chosen.
            YearDrop.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, "select distinct year(jlsj) nd from jxj_zxjxj order by nd desc").Tables[0].DefaultView;
            YearDrop.DataTextField = "nd";
            YearDrop.DataValueField = "nd";
            YearDrop.DataBind();
            YearDrop.Items.Insert(0, new ListItem("--全部--", ""));

			// Restores the choices saved by SaveSelCookie, so returning from the edit page keeps
			// the last nj, xslb and year filter.
			HttpCookie hc = Request.Cookies["zxjxjgl"];
			if (hc != null)
			{
				PageCtrl.SetDrpValue(dronj, hc.Values["nj"]);
				PageCtrl.SetDrpValue(StudentTypeDrop, hc.Values["xslb"]);
                PageCtrl.SetDrpValue(YearDrop, hc.Values["nd"]);
			}
		}

		private void BindData()
		{
			string strSql = "select b.id,a.xh,a.xm,c.xsmc,d.zymc,b.jlmc,b.jldj,b.jlje,convert(varchar(10),b.jlsj,120) jlsj,b.djr ";
				// where 1=1 lets each filter below be appended as ' and ...' without tracking
				// which condition comes first.
				strSql += "from jxj_zxjxj b left join xj a on a.xh=b.xh left join py_xs c on a.yxsh=c.xsbh left join v_zy d on left(a.xsfl,1)+a.zydm=d.id where 1=1 ";

            // An empty value adds no condition; e.g. choosing only a nj value adds just the a.nj
            // test.
            if (SearchYx1.yxValue != "") strSql += " and a.yxsh='" + SqlText(SearchYx1.yxValue) + "' ";
			if (dronj.SelectedValue != "") strSql += " and a.nj='" + SqlText(dronj.SelectedValue) + "' ";
			if (StudentTypeDrop.SelectedValue != "") strSql += " and a.xslb='" + SqlText(StudentTypeDrop.SelectedValue) + "'";
            if (YearDrop.SelectedValue != "") strSql += " and year(b.jlsj)='" + SqlText(YearDrop.SelectedValue) + "'";

			DataView dv = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, strSql).Tables[0].DefaultView;
			// The count covers all matching rows, not just the current page.
			lblNum.Text = "信息列表：共" + dv.Count + "人";
			// Page index and sort come from session so they persist across postbacks and visits;
			// with nothing stored, the grid shows page 0 with no sort.
			dgData.CurrentPageIndex = int.Parse(ts.IsNull(Session["zxjxjglpage"], "0").ToString());
			dv.Sort = ts.IsNull(Session["zxjxjglsort"], "").ToString();
			dgData.PageSize = int.Parse(Nsoft.Common.PageBase.sPageSize);
			dgData.DataSource = dv;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// DataGrid throws when CurrentPageIndex is past the last page, e.g. page 3 is
				// stored but a narrower filter or a delete leaves two pages; the retry binds on
				// the last page.
				dgData.CurrentPageIndex = dgData.PageCount - 1;
				dgData.DataBind();
			}
		}

		/// <summary>
		/// Only the three drop-down values are saved, not SearchYx1 or the grid page; with no
		/// Expires set, the cookie lasts only for the browser session.
		/// </summary>
		private void SaveSelCookie()
		{
			HttpCookie hc = new HttpCookie("zxjxjgl");
			hc.Values.Add("nj", dronj.SelectedValue);
			hc.Values.Add("xslb", StudentTypeDrop.SelectedValue);
			hc.Values.Add("nd", YearDrop.SelectedValue);
			Response.AppendCookie(hc);
		}

		#region WebController Designer generated code
		/// <summary>
		/// Handlers are wired before base.OnInit so they are attached before Load and the grid
		/// events fire.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Design 
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		Required method for Code Wizard support - do not
		///		modify the contents of this method in the code editor!
		/// </summary>
		private void InitializeComponent()
		{    
			cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// ItemIndex is -1 for header, footer and pager items, so only data rows get the hover
		/// colours. The confirm on LinkButton1 returns false when the user cancels, which stops the
		/// delete postback.
		/// </summary>
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
			}
			LinkButton lb = (LinkButton)e.Item.FindControl("LinkButton1");
			if (lb != null) lb.Attributes.Add("onclick", "return confirm('确定要删除该记录吗？')");
		}

		/// <summary>
		/// Saves the filters before binding so the cookie matches what is shown.
		/// </summary>
		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			SaveSelCookie();
			BindData();
		}

		/// <summary>
		/// Storing the new index in session is what moves the grid, because BindData reads the
		/// index from there.
		/// </summary>
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["zxjxjglpage"] = e.NewPageIndex;
			BindData();
		}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}

		/// <summary>
		/// Clicking the same column again switches to descending; a third click finds 'x desc'
		/// stored, which differs from 'x', and goes back to ascending.
		/// </summary>
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			if (ts.IsNull(Session["zxjxjglsort"], "").ToString() == e.SortExpression) Session["zxjxjglsort"] = e.SortExpression + " desc";
			else Session["zxjxjglsort"] = e.SortExpression;
			BindData();
		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			SaveSelCookie();
			// DataKeys holds the key of each row on the current page, indexed like the grid items;
			// the filters are saved first so the list looks the same on return.
			Response.Redirect("ScholarshipEditPage.aspx?id=" + dgData.DataKeys[e.Item.ItemIndex]);
		}

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("ScholarshipEditPage.aspx");
		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// After the delete, BindData rebinds; if this was the only row on the last page, its
			// retry steps back to the new last page.
			string strSql = "delete from jxj_zxjxj where id='" + SqlText(dgData.DataKeys[e.Item.ItemIndex]) + "'";
			GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(), CommandType.Text, strSql);
			BindData();
		}
	}
}
