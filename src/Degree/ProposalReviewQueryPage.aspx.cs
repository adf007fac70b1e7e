/*
 * Lists records from xw_lwktbgsqb joined to xj in a paged, sortable DataGrid, and lets the user
 * open a row for editing or delete it. BuildSQL turns the filter controls into one SELECT.
 * BindData runs that query, rewrites the xm column into a link and binds the grid. Every filter,
 * sort and paging event ends in BindData, which reads the page number from
 * Session["ktbgsh_cxxgpage"] and the sort from Session["ktbgxgsort"], so each handler updates
 * those keys before it rebinds. The edit command redirects to one of two edit pages; the delete
 * command removes the student's rows from xw_lwktbgsqb and py_ktbg.
 */
namespace Gmis.Degree
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Nsoft.Common;
	using GmisData;
	
	public class ProposalReviewQueryPage : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
        protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
        protected System.Web.UI.WebControls.RadioButtonList drostatus;
        protected System.Web.UI.WebControls.TextBox StudentIdFrom;
        protected Gmis.SearchYx SearchYx1;
        protected System.Web.UI.WebControls.TextBox StudentIdTo;
        protected System.Web.UI.WebControls.TextBox DateFrom;
        protected System.Web.UI.WebControls.TextBox DateTo;
        protected Wuqi.Webdiyer.AspNetPager pager;
        protected Gmis.SearchNj SearchNj1;

        #region Web 窗体设计器生成的代码 {
        override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
            this.drostatus.SelectedIndexChanged += new System.EventHandler(this.drostatus_SelectedIndexChanged);
            this.Image2.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image2_ServerClick);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
            this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
            this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
            this.Load += new System.EventHandler(this.Page_Load);

        }
		#endregion

		/// <summary>
		/// Data is loaded only on the first request. On postbacks the grid is restored from view
		/// state, and each event handler calls BindData itself.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
            if (!Page.IsPostBack)
            {
                BindDrop();
                this.BindData();
            }
		}
        
        private void BindDrop()
        {
            this.SearchYx1.BindDrop(true);
            this.SearchNj1.BindDrop(true);
        }


        /// <summary>
        /// Each call reruns the full query and fetches every matching row. The rows are counted for
        /// the pager and the label, and paging is done on the bound DataView rather than in SQL.
        /// </summary>
        private void BindData()
        {
            DataTable dt;
            dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, BuildSQL()).Tables[0];
            // Each xm value is replaced with anchor HTML before binding, so that column shows a
            // link built from the same row's xh.
            foreach (DataRow row in dt.Rows)
                row["xm"] = StudentLink(row["xh"].ToString(), row["xm"].ToString());

            this.pager.PageSize = 10;
            this.pager.RecordCount = dt.Rows.Count;
            // The session value is a 1-based page number, and the pager and the grid both read it.
            this.pager.CurrentPageIndex = int.Parse(ts.IsNull(this.Session["ktbgsh_cxxgpage"], "1").ToString());
            this.pager.CustomInfoText = "记录总数：<font color='blue'><b>" + this.pager.RecordCount.ToString() + "</b></font>";
            this.pager.CustomInfoText += " 总页数：<font color='blue'><b>" + this.pager.PageCount.ToString() + "</b></font>";
            this.pager.CustomInfoText += " 当前页：<font color='red'><b>" + this.pager.CurrentPageIndex.ToString() + "</b></font>";
            this.pager.CustomInfoText += " 每页：<font color='blue'><b>" + this.pager.PageSize.ToString() + "</b></font>条记录";

            lblNum.Text = "(共有" + dt.Rows.Count.ToString() + "人)";
         
            // The grid's page index is zero-based, so the same stored number is reduced by one. A
            // stored 3 shows pager page 3 and grid page index 2.
            dgData.CurrentPageIndex = int.Parse(ts.IsNull(this.Session["ktbgsh_cxxgpage"], "1").ToString())-1;
            // Sorting is done by the DataView on the fetched rows, not in the SQL, using the
            // expression kept by dgData_SortCommand.
            dt.DefaultView.Sort = ts.IsNull(Session["ktbgxgsort"], "").ToString();
            dgData.DataSource = dt.DefaultView;
            // A DataGrid throws when CurrentPageIndex lies past its last page, which can happen
            // after a delete or a narrower filter. The catch then moves the grid to its last page
            // and binds again.
            try{dgData.DataBind();}
            catch
            {
                dgData.CurrentPageIndex = dgData.PageCount - 1;
                dgData.DataBind();
            }
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a '...' SQL literal; for example,
        /// a'b becomes a''b. Null gives an empty string.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Encodes from the inside out: xh is URL-encoded into the query string, the URL is escaped
        /// for a JavaScript string, the onclick script is escaped for an HTML attribute, and the
        /// visible name is HTML-encoded. Changing the order would let one layer's characters break
        /// the next.
        /// </summary>
        private static string StudentLink(string xh, string name)
        {
            string url = PageBase.UrlBase + "/Degree/StudentBasicInfoPage.aspx?xh=" + HttpUtility.UrlEncode(xh) + "&Action=view";
            string onclick = "javascript:window.open('" + HttpUtility.JavaScriptStringEncode(url) + "','','')";
            return "<a href=# onclick=\"" + HttpUtility.HtmlAttributeEncode(onclick) + "\">" + HttpUtility.HtmlEncode(name) + "</a>";
        }

        /// <summary>
        /// Builds the SELECT as text. Each optional filter is appended with "and" only when its
        /// control holds a value, while the sftg condition is always added.
        /// </summary>
        public string BuildSQL()
        {
            string strSql = "select b.xm xm,";
            strSql += "yxmc=(select xsmc from py_xs where xsbh=b.yxsh),";
            strSql += "convert(varchar(10),a.sqrq,120) sqrq,a.bz ktdd,";
            strSql += "a.xh,b.xm,dsxm=(select dsxm from xk_dsxx where dsbh=b.dsbh),lwtm,tmly,";
            strSql += "lwlx=(select lwlx from dm_lwlx where lwlxm=a.lwlx),";
            // ywht '1' maps to one label, and any other value, including null, maps to the other.
            strSql += "case when ywht='1' then '有' else '无' end ywht,jfs,";
            strSql += "lwksny,lwjzny,cxrs,tgrs,btgrs,zzxm,xzzcry,a.bz";
            strSql += " from xw_lwktbgsqb a,xj b where a.xh=b.xh";
           
            if (this.SearchYx1.yxValue != "")
                strSql = strSql + " and b.yxsh='" + SqlText(this.SearchYx1.yxValue) +"'";
            if(SearchNj1.njValue!="")
                strSql=strSql+" and b.nj='"+SqlText(SearchNj1.njValue)+"'";
            // With only a start value, b.xh must match it exactly. With both values the match is
            // an inclusive range (>= and <=).
            if (StudentIdFrom.Text.Trim() != "")
            {
                if (StudentIdTo.Text.Trim() == "")
                    strSql = strSql + " and b.xh='" + SqlText(StudentIdFrom.Text) + "'";
                else
                    strSql = strSql + " and b.xh>='" + SqlText(StudentIdFrom.Text) + "' and b.xh<='" + SqlText(StudentIdTo.Text) + "'";
            }

            // sqrq follows the same pattern: one value gives equality, and two give an inclusive
            // BETWEEN.
            if (DateFrom.Text.Trim() != "")
            {
                if (DateTo.Text.Trim() == "")
                    strSql = strSql + " and sqrq='" + SqlText(DateFrom.Text) + "'";
                else
                    strSql = strSql + " and sqrq between '" + SqlText(DateFrom.Text) + "' and '" + SqlText(DateTo.Text) + "'";
            }

            // With no radio item selected, SelectedValue is empty, so only rows whose sftg equals
            // '' match.
            strSql = strSql + " and sftg='" + SqlText(this.drostatus.SelectedValue) + "'";

            return strSql;
        }

     

        private void cmdRefresh_Click(object sender, System.EventArgs e)
        {
            this.BindData();
        }

        /// <summary>
        /// DataGrid page indexes are zero-based, so 1 is added to keep the session value 1-based,
        /// as BindData expects.
        /// </summary>
        private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
        {
            this.Session["ktbgsh_cxxgpage"] = e.NewPageIndex + 1;
            this.BindData();
        }

        private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            // ItemIndex is -1 for header, footer and pager items, so only data rows get the hover
            // colours.
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
            LinkButton Linkbtn;
            // Rows without LinkButton2 give null and are skipped. On the delete button, a false
            // result from confirm stops the postback.
            Linkbtn = (LinkButton)e.Item.FindControl("LinkButton2");
            if (Linkbtn != null)
                Linkbtn.Attributes.Add("onclick", "return confirm('开题申请、开题结果都将被删除，确定吗?')");
        }

        private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {

            // Clicking the same column twice toggles the direction: "sqrq" becomes "sqrq desc". A
            // third click compares "sqrq desc" with "sqrq", finds them different and returns to
            // ascending. The stored page number is left as it is.
            if (ts.IsNull(Session["ktbgxgsort"], "").ToString() == e.SortExpression)
                Session["ktbgxgsort"] = e.SortExpression + " desc";
            else
                Session["ktbgxgsort"] = e.SortExpression;

            this.BindData();
        }

        private void Image2_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            this.BindData();
        }

        private void droStatus_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.BindData();
        }

        private void drostatus_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.BindData();
        }

        /// <summary>
        /// Reads xxdm from the first syspara row, which must exist, and compares it with one fixed
        /// code to choose the edit page. The first cell's text is passed as xh.
        /// </summary>
        private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            DataSet objD;
            objD = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select xxdm from syspara");
            string xxdm = objD.Tables[0].Rows[0]["xxdm"].ToString();
            if(xxdm=="10856")
                Response.Redirect("ktbgsh_edit1.aspx?xh=" + e.Item.Cells[0].Text);
            else
                Response.Redirect("ktbgsh_edit.aspx?xh=" + e.Item.Cells[0].Text);
        }

        private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            // Both deletes use the xh in the first cell. The rebind that follows relies on the
            // retry in BindData if the current page is now empty.
            SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "delete from xw_lwktbgsqb where xh='" + SqlText(e.Item.Cells[0].Text) + "'");
            SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "delete from py_ktbg where xh='" + SqlText(e.Item.Cells[0].Text) + "'");
            this.BindData();
        }

        private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
        {
            // NewPageIndex is stored as given, because BindData uses the session value directly as
            // the pager's index.
            this.Session["ktbgsh_cxxgpage"] = e.NewPageIndex;
            this.BindData();
        }
	}
}
