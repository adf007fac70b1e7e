/*
 * Lists a subcommittee's students, filtered by degree committee, degree type, year, batch and
 * review result, and lets a row be sent back into a failed-records table. On the first request
 * BindDrop fills the filter lists before BindData, because BuildSQL and BuildParameters read the
 * current selections to build a parameterised query. Each filter change rebinds the grid. A year
 * or committee change first refills the dependent year and batch lists. The page index and sort
 * key are kept in session between postbacks. The chosen committee index is kept in a cookie.
 */
namespace Gmis.Degree
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Belbedor.Common;

	public class SubcommitteeReviewPage : PageBase
	{
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.DropDownList DegreeDropDown;
		protected System.Web.UI.WebControls.DropDownList YearDropDown;
		protected System.Web.UI.WebControls.DropDownList BatchDropDown;
		protected System.Web.UI.WebControls.RadioButtonList droshjg;
		protected System.Web.UI.WebControls.DropDownList DegreeTypeDropDown;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
			{
                // A non-empty status value in the query string only triggers the message; the
                // lists and grid still load.
                if (ts.IsNull(Request.QueryString["status"], "").ToString() != "")
                    PageCtrl.ShowMessage(this, "分委会信息表中没有该学生讨论信息！");
                BindDrop();
                BindData();
            }

		}

		private void BindDrop()
		{
            // With a college code in session, the list holds only enabled committees linked to
            // that college through xw_fwh_yx. Otherwise it shows every enabled committee.
            if (ts.IsNull(Session["Gmis_LoginUserYx"], "").ToString() != "")
            {
                this.DegreeDropDown.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, "select xwhbh,xwhmc from xk_xwh where qybz='1' and xwhbh in(select fwhbh from xw_fwh_yx where yxsh=@yxsh)", new SqlParameter[] { new SqlParameter("@yxsh", ts.IsNull(Session["Gmis_LoginUserYx"], "").ToString()) });
                this.DegreeDropDown.DataValueField = "xwhbh";
                this.DegreeDropDown.DataTextField = "xwhmc";
                this.DegreeDropDown.DataBind();
                HttpCookie xwhcookie = Request.Cookies["XwhIndex"];
                int xwhIndex;
                // Restores the committee index saved by SaveSelCookie, ignoring a missing cookie,
                // non-numeric text or an index outside the rebuilt list.
                if (xwhcookie != null && int.TryParse(xwhcookie.Values["xwhselectindex"], out xwhIndex) && xwhIndex >= 0 && xwhIndex < this.DegreeDropDown.Items.Count)
                    this.DegreeDropDown.SelectedIndex = xwhIndex;
            }
            else
            {
                this.DegreeDropDown.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, "select xwhbh,xwhmc from xk_xwh where qybz='1'");
                this.DegreeDropDown.DataValueField = "xwhbh";
                this.DegreeDropDown.DataTextField = "xwhmc";
                this.DegreeDropDown.DataBind();
           }
            this.DegreeTypeDropDown.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, "select * from dm_xwlx");
            this.DegreeTypeDropDown.DataTextField = "xwlx";
            this.DegreeTypeDropDown.DataValueField = "xwlxm";
            this.DegreeTypeDropDown.DataBind();
                      
            // Years are sorted newest first, so the batch query below uses the newest year, which
            // is selected by default after binding.
            this.YearDropDown.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, "select distinct synd from xw_fwhxx where synd<>''   order by synd desc");
			this.YearDropDown.DataValueField = "synd";
			this.YearDropDown.DataTextField = "synd";
			this.YearDropDown.DataBind();
			this.BatchDropDown.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, "select distinct pc from xw_fwhxx where pc <>'' and synd=@synd order by pc", new SqlParameter[] { new SqlParameter("@synd", this.YearDropDown.SelectedValue) });
			this.BatchDropDown.DataValueField = "pc";
			this.BatchDropDown.DataTextField = "pc";
			this.BatchDropDown.DataBind();
		}
        /// <summary>
        /// Called from BuildSQL, so every query writes the current committee index to the cookie
        /// that BindDrop reads on the next first load.
        /// </summary>
        private void SaveSelCookie()
        {
            HttpCookie myCookie = new HttpCookie("XwhIndex");
            myCookie.Values.Add("XwhSelectIndex", DegreeDropDown.SelectedIndex.ToString());
            Response.AppendCookie(myCookie);
        }
		private void BindData()
		{
			DataTable table = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, BuildSQL(), BuildParameters()).Tables[0];
            // Uses the same Session["page"] key as ReviewSummaryDetailPage, so a page index set
            // there carries over here.
            dgData.CurrentPageIndex = int.Parse(ts.IsNull(Session["page"], "0").ToString());
            lblNum.Text = "(共" + (table.Rows.Count).ToString() + "人)";
            table.DefaultView.Sort = ts.IsNull(Session["fwhtljgscsort"], "").ToString();  
			this.dgData.DataSource = table.DefaultView;
			try
			{
				this.dgData.DataBind();
			}
			catch
			{
				// If the stored page index is beyond the result, rebinding on PageCount-1 shows
				// the last page instead of failing.
				this.dgData.CurrentPageIndex = this.dgData.PageCount-1;
				this.dgData.DataBind();
			}
		}
		public string BuildSQL()
		{
            SaveSelCookie();
            // The ndpc column joins year and batch with one space, the same format the delete in
            // dgData_DeleteCommand matches against.
            string SqlStr = "select xw_fwhxx.xh,xw_fwhxx.xm,xw_fwhxx.xwlx,xw_fwhxx.dsxm,xw_fwhxx.zymc,synd+' '+pc ndpc,";
            SqlStr += " case shjg when '1' then '通过' when '0' then '未通过' end shjg,py_xs.xsmc";
            SqlStr += " from xw_fwhxx left join xj on xw_fwhxx.xh=xj.xh left join py_xs on xj.yxsh=py_xs.xsbh where 1=1";
            // A code whose third and fourth characters are "00" stands for a group. For example,
            // "1200" matches every xwhdm starting with "12", and BuildParameters shortens the
            // value to "12" to fit.
            if (DegreeDropDown.SelectedValue.Length >= 4 && DegreeDropDown.SelectedValue.Substring(2, 2) == "00")
            {
                SqlStr = SqlStr + " and left(xw_fwhxx.xwhdm,2) = @xwhdm";
            }
            else
            {
                SqlStr = SqlStr + " and xw_fwhxx.xwhdm=@xwhdm";
            }

            SqlStr = SqlStr + " and xw_fwhxx.shjg=@shjg";
			SqlStr = SqlStr + " and synd=@synd and pc=@pc";
            // An empty degree type adds no condition; @xwlx is still passed by BuildParameters but
            // is then unused.
            if (DegreeTypeDropDown.SelectedValue != "")
            {
                SqlStr = SqlStr + " and xj.xslb in(select xslbm from dm_xslb where xwlx=@xwlx)";
            }
            SqlStr = SqlStr + " order by xw_fwhxx.xh";
			return SqlStr;
        }
		private SqlParameter[] BuildParameters()
		{
            string xwhdm = DegreeDropDown.SelectedValue;
            // Must follow the same test as BuildSQL, or the prefix match would compare two
            // characters against the full code.
            if (xwhdm.Length >= 4 && xwhdm.Substring(2, 2) == "00")
                xwhdm = xwhdm.Substring(0, 2);
            return new SqlParameter[] {
                new SqlParameter("@xwhdm", xwhdm),
                new SqlParameter("@shjg", droshjg.SelectedValue),
                new SqlParameter("@synd", YearDropDown.SelectedValue),
                new SqlParameter("@pc", BatchDropDown.SelectedValue),
                new SqlParameter("@xwlx", DegreeTypeDropDown.SelectedValue)
            };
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
            this.DegreeDropDown.SelectedIndexChanged += new System.EventHandler(this.drpxwhdm_SelectedIndexChanged);
            this.YearDropDown.SelectedIndexChanged += new System.EventHandler(this.drpnf_SelectedIndexChanged);
            this.BatchDropDown.SelectedIndexChanged += new System.EventHandler(this.drppc_SelectedIndexChanged);
            this.droshjg.SelectedIndexChanged += new System.EventHandler(this.droshjg_SelectedIndexChanged);
            this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
            this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
            this.DegreeTypeDropDown.SelectedIndexChanged += new System.EventHandler(this.droxwlx_SelectedIndexChanged);
            this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
            Session["page"] = e.NewPageIndex;
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
            LinkButton DelButton = (LinkButton)e.Item.FindControl("LinkButton1");
            if (DelButton != null)
            {
                // The confirm box returns false when cancelled, which stops the postback, so the
                // send-back in dgData_DeleteCommand runs only after the user agrees.
                DelButton.Attributes.Add("onclick", "return confirm('打回后该学生将参加下一批分委会讨论，确定吗?')");
            }
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
            // Clicking the same column twice toggles direction. "xh" becomes "xh desc", and a
            // third click sets "xh" again because "xh desc" no longer equals the expression.
            if (ts.IsNull(Session["fwhtljgscsort"], "").ToString() == e.SortExpression)
                Session["fwhtljgscsort"] = e.SortExpression + " desc";
			else
                Session["fwhtljgscsort"] = e.SortExpression;
			BindData();
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void droshjg_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void dgData_DeleteCommand(object source,System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The row's data key is used as the student number for every statement below.
			string xh=dgData.DataKeys[e.Item.ItemIndex].ToString();
			string SqlStr="update xj_dblwxxb set status='3',xwtltg='0' where xh=@xh";
			// Removing any earlier failed copy for the same year and batch before the insert keeps
			// that table from holding duplicates for this student.
			SqlStr=SqlStr+" delete from xw_fwhxx_wtg where synd+' '+pc=@ndpc and xh=@xh";
			//写入未通过的学生
			SqlStr=SqlStr+"  insert into xw_fwhxx_wtg select * from xw_fwhxx where xh=@xh";
			// The copy into xw_fwhxx_wtg comes first, so the row still exists when it is read;
			// after this delete the student leaves this list.
			SqlStr=SqlStr+"  delete from xw_fwhxx where xh=@xh";
			SqlStr=SqlStr+" delete from xw_fwh_tlmdscb where xh=@xh";
			// @ndpc is the text of the seventh cell, which must show the "year batch" value in the
			// same format as synd+' '+pc.
			GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(), CommandType.Text, SqlStr, new SqlParameter[] { new SqlParameter("@xh", xh), new SqlParameter("@ndpc", e.Item.Cells[6].Text) });
			BindData();
		}

		private void drpnf_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Batches depend on the year, so the list is refilled for the new year before the grid
			// is bound with it.
			this.BatchDropDown.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, "select distinct pc from xw_fwhxx where pc <>'' and synd=@synd  order by pc", new SqlParameter[] { new SqlParameter("@synd", this.YearDropDown.SelectedValue) });
			this.BatchDropDown.DataValueField = "pc";
			this.BatchDropDown.DataTextField = "pc";
			this.BatchDropDown.DataBind();
			BindData();
		}

		private void drpxwhdm_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Years are reloaded here in ascending order, so after a committee change the earliest
			// year is selected and the batches follow it.
			this.YearDropDown.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, "select distinct synd from xw_fwhxx where synd<>''  order by synd");
			this.YearDropDown.DataValueField = "synd";
			this.YearDropDown.DataTextField = "synd";
			this.YearDropDown.DataBind();
			this.BatchDropDown.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, "select distinct pc from xw_fwhxx where pc <>'' and synd=@synd  order by pc", new SqlParameter[] { new SqlParameter("@synd", this.YearDropDown.SelectedValue) });
			this.BatchDropDown.DataValueField = "pc";
			this.BatchDropDown.DataTextField = "pc";
			this.BatchDropDown.DataBind();
			BindData();
		}

		private void drppc_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

        private void droxwlx_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            BindData();
        }
	}
}
