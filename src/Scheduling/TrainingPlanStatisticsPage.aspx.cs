/*
 * Lets a user filter a course statistics grid by department, grade, course type, a term range and
 * a row-count value, and then open one course's details. On first load BindDrop fills the
 * department, grade and two term lists and reselects what Session last held, and only after that
 * does BindData read those controls into stored-procedure parameters, so the order matters.
 * Searching copies the filters into Session. The grid's update command copies them again, using
 * "%" for empty choices, and redirects to the detail page, which reads them back. Sorting and
 * paging keep their state in Session and rebind, and the export link rebinds and writes the grid
 * out as CSV.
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
	public class TrainingPlanStatisticsPage : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.CheckBox CourseTypeCheckBox;
		protected System.Web.UI.WebControls.TextBox RowCountTextBox;
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.DropDownList DepartmentDropDown;
		protected System.Web.UI.WebControls.DropDownList drpterm1;
		protected System.Web.UI.WebControls.DropDownList drpterm2;
		protected System.Web.UI.WebControls.DropDownList GradeDropDown;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
            if (!Page.IsPostBack)
            {
                // Session "kclx" holds "1" or "0" as written by the search and update handlers;
                // any other value leaves the box unchecked.
                if (ts.IsNull(Session["kclx"], "").ToString() == "1") CourseTypeCheckBox.Checked = true;
                else CourseTypeCheckBox.Checked = false;
                // BindDrop must run first because BindData takes its parameters from the
                // selections that BindDrop restores.
                BindDrop();
                BindData();
            }
		}

        private void BindDrop()
        {
            // Grades are listed newest first with no blank entry, so a grade is always selected
            // whenever the list has items.
            GradeDropDown.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, "select distinct nj from xj   order by nj desc");
            GradeDropDown.DataTextField = "nj";
            GradeDropDown.DataValueField = "nj";
            GradeDropDown.DataBind();
            // The grade values come from a distinct query, so at most one item matches the saved
            // grade.
            if (ts.IsNull(Session["nj"], "").ToString() != "")
            {
                for (int i = 0; i < GradeDropDown.Items.Count; i++)
                {
                    if (GradeDropDown.Items[i].Value == Session["nj"].ToString()) GradeDropDown.Items[i].Selected = true;
                }
            }

            //院系
            System.Data.DataTable dt;
            dt = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, "select xsmc,xsbh from py_xs order by xsmc").Tables[0];
            DepartmentDropDown.DataSource = dt.DefaultView;
            DepartmentDropDown.DataTextField = "xsmc";
            DepartmentDropDown.DataValueField = "xsbh";
            DepartmentDropDown.DataBind();
            if (ts.IsNull(Session["yx"], "").ToString() != "")
            {
                for (int i = 0; i < DepartmentDropDown.Items.Count; i++)
                {
                    if (DepartmentDropDown.Items[i].Value == Session["yx"].ToString()) DepartmentDropDown.Items[i].Selected = true;
                }
            }
            //学期
            dt = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, "select * from py_tabterm  order by termcode ").Tables[0];
            drpterm1.DataSource = dt.DefaultView;
            drpterm1.DataTextField = "termname";
            drpterm1.DataValueField = "termcode";
            drpterm1.DataBind();
            // A blank entry is inserted at the top after binding, so an unset term has the value
            // "" and BindData sends it as "%".
            drpterm1.Items.Insert(0, new ListItem("--请选择--", ""));
            if (ts.IsNull(Session["term1"], "").ToString() != "")
            {
                for (int i = 0; i < drpterm1.Items.Count; i++)
                {
                    if (drpterm1.Items[i].Value == Session["term1"].ToString()) drpterm1.Items[i].Selected = true;
                }
            }
            // The second term list runs its own query and gets a separate data source from the
            // first.
            dt = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, "select * from py_tabterm order by termcode ").Tables[0];
            drpterm2.DataSource = dt.DefaultView;
            drpterm2.DataTextField = "termname";
            drpterm2.DataValueField = "termcode";
            drpterm2.DataBind();
            drpterm2.Items.Insert(0, new ListItem("--请选择--", ""));
            if (ts.IsNull(Session["term2"], "").ToString() != "")
            {
                for (int i = 0; i < drpterm2.Items.Count; i++)
                {
                    if (drpterm2.Items[i].Value == Session["term2"].ToString()) drpterm2.Items[i].Selected = true;
                }
            }
        }

        /// <summary>
        /// Builds the six parameters from the controls as they stand on this postback, not from
        /// Session, so unsaved filter changes still affect the grid.
        /// </summary>
        private void BindData()
        {
            SqlParameter[] parm = new SqlParameter[6];
            parm[0] = new SqlParameter("@yx", SqlDbType.NVarChar);
            parm[1] = new SqlParameter("@nj", SqlDbType.NVarChar);
            parm[2] = new SqlParameter("@kclx", SqlDbType.NVarChar);
            parm[3] = new SqlParameter("@term1", SqlDbType.NVarChar);
            parm[4] = new SqlParameter("@term2", SqlDbType.NVarChar);
            parm[5] = new SqlParameter("@xxrs", SqlDbType.NVarChar);
            // An empty department or term is sent as "%" instead of ""; the grade is passed as
            // selected, with no such fallback.
            if (DepartmentDropDown.SelectedValue != "") parm[0].Value = DepartmentDropDown.SelectedValue;
            else parm[0].Value = "%";
            parm[1].Value = GradeDropDown.SelectedValue;
            if (CourseTypeCheckBox.Checked) parm[2].Value = "1";
            else parm[2].Value = "0";
            if (drpterm1.SelectedValue != "") parm[3].Value = drpterm1.SelectedValue;
            else parm[3].Value = "%";
            if (drpterm2.SelectedValue != "") parm[4].Value = drpterm2.SelectedValue;
            else parm[4].Value = "%";
            // The row-count box text is passed unchanged as NVarChar, and no numeric parsing
            // happens here.
            parm[5].Value = RowCountTextBox.Text;
            DataSet ds = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.StoredProcedure, "p_pyjhtj_proc", parm);
            lblNum.Text = "课程列表共：" + ds.Tables[0].Rows.Count.ToString() + "条记录";
            DataView dv = ds.Tables[0].DefaultView;
            // The page index and sort expression use Session keys separate from the detail page's,
            // so each grid remembers its own state.
            dgData.CurrentPageIndex = int.Parse(ts.IsNull(Session["page"], "0").ToString());
            dv.Sort = ts.IsNull(Session["pyjhSearchSort"], "").ToString();
            dgData.PageSize = int.Parse(sPageSize);
            dgData.DataSource = dv;
            // If the saved page index is beyond the last page of the new result, DataBind throws,
            // and the catch moves to the last page and binds again. For example, 25 rows at a page
            // size of 10 give 3 pages, so a saved index of 5 falls back to index 2.
            try
            {
                dgData.DataBind();
            }
            catch
            {
                dgData.CurrentPageIndex = dgData.PageCount - 1;
                dgData.DataBind();
            }
        }

        private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
        }

        private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            // Same toggle as the detail page: a repeat click on a column appends " desc", and the
            // next click goes back to ascending.
            if (ts.IsNull(Session["pyjhSearchSort"], "").ToString() == e.SortExpression) Session["pyjhSearchSort"] = e.SortExpression + " desc";
            else Session["pyjhSearchSort"] = e.SortExpression;
            BindData();
        }

        private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            Session["page"] = e.NewPageIndex;
            BindData();
        }

        /// <summary>
        /// Only this button and the update command commit the filters to Session; here empty
        /// selections are saved as "" rather than "%".
        /// </summary>
        private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            Session["yx"] = DepartmentDropDown.SelectedValue;
            Session["nj"] = GradeDropDown.SelectedValue;
            Session["term1"] = drpterm1.SelectedValue;
            Session["term2"] = drpterm2.SelectedValue;
            if (CourseTypeCheckBox.Checked) Session["kclx"] = "1";
            else Session["kclx"] = "0";

            BindData();
        }

        /// <summary>
        /// The update command works as a drill-down link: it saves the filters the detail page
        /// reads and redirects with the clicked row's course code and name.
        /// </summary>
        private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            if (DepartmentDropDown.SelectedValue != "") Session["yx"] = DepartmentDropDown.SelectedValue;
            else Session["yx"] = "%";

            if (CourseTypeCheckBox.Checked) Session["kclx"] = "1";
            else Session["kclx"] = "0";
            if (drpterm1.SelectedValue != "") Session["term1"] = drpterm1.SelectedValue;
            else Session["term1"] = "%";
            if (drpterm2.SelectedValue != "") Session["term2"] = drpterm2.SelectedValue;
            else Session["term2"] = "%";
            // Cells 1 and 2 of the clicked row hold the course code and name, and their rendered
            // text goes straight into the query string.
            string sRedirectUrl = "TrainingPlanDetailPage.aspx?kcbh=" + e.Item.Cells[1].Text + "&kcmc=" + e.Item.Cells[2].Text;
            Response.Redirect(sRedirectUrl);

		}
        /// <summary>
        /// Rebinding first means the export sees the grid bound with the current filters, sort and
        /// page, and all of its columns from 0 to the last are exported.
        /// </summary>
        private void lnkToExcel_Click(object sender, System.EventArgs e)
        {
            BindData();
            Response.Write(PageCtrl.ExportDvToCsvFile(this, dgData, 0, dgData.Columns.Count - 1, "教学任务统计"));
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
            this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
            this.GradeDropDown.SelectedIndexChanged += new System.EventHandler(this.GradeDropDown_SelectedIndexChanged);
            this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
            this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

        /// <summary>
        /// Narrows both term lists to terms whose name starts with the selected grade; for example,
        /// grade "2019" keeps only names beginning "2019". Any term chosen earlier is lost, and the
        /// grid itself is not rebound until the next search or page action.
        /// </summary>
        private void GradeDropDown_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            SqlParameter[] term1Parm = new SqlParameter[1];
            term1Parm[0] = new SqlParameter("@nj", SqlDbType.NVarChar);
            term1Parm[0].Value = GradeDropDown.SelectedValue;
            drpterm1.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, "select * from py_tabterm where termname like @nj + '%' order by termcode ", term1Parm).Tables[0].DefaultView;
            drpterm1.DataTextField = "termname";
            drpterm1.DataValueField = "termcode";
            drpterm1.DataBind();
            drpterm1.Items.Insert(0, new ListItem("--请选择--", ""));

            SqlParameter[] term2Parm = new SqlParameter[1];
            term2Parm[0] = new SqlParameter("@nj", SqlDbType.NVarChar);
            term2Parm[0].Value = GradeDropDown.SelectedValue;
            drpterm2.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, "select * from py_tabterm where termname like @nj + '%' order by termcode ", term2Parm).Tables[0].DefaultView;
            drpterm2.DataTextField = "termname";
            drpterm2.DataValueField = "termcode";
            drpterm2.DataBind();
            drpterm2.Items.Insert(0, new ListItem("--请选择--", ""));
        }
	}
}
