/*
 * Lists student records from the xj table, filtered by grade, the SearchYx1 picker, student number
 * and whether the student number has a row in py_xsyymxmd, and lets a grid row insert or delete
 * that py_xsyymxmd row. Every handler ends in BindData, which rebuilds the query from the current
 * control values through BindSQL. Sort order and page index live in Session under
 * "englistNoStudySort" and "page", so they carry across postbacks. The two radio buttons also
 * switch which of grid columns 4 and 5 is shown.
 */
using System;
using System.Data;
using System.IO.Compression;
using System.Web.Mail;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using LogicLayer;
using Nsoft.Common;
using GmisData;
namespace Gmis.Scheduling
{
	/// <summary>
	///EnglishExemptionAudit 的摘要说明。
	/// </summary>
    public class EnglishExemptionAudit : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.TextBox StudentIdBox;
        protected System.Web.UI.WebControls.ImageButton btnSearch;
        protected System.Web.UI.WebControls.Label lblRightID;
        protected System.Web.UI.WebControls.LinkButton cmdRefresh;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.DropDownList GradeDropDown;
        protected System.Web.UI.WebControls.DataGrid dgData;
        /// <summary>
        /// When checked, BindSQL keeps only students whose number appears in py_xsyymxmd, and
        /// column 5 is shown instead of column 4.
        /// </summary>
        protected System.Web.UI.WebControls.RadioButton rdotg;
        /// <summary>
        /// When checked, BindSQL keeps only students whose number is absent from py_xsyymxmd, and
        /// column 4 is shown instead of column 5.
        /// </summary>
        protected System.Web.UI.WebControls.RadioButton NotPassedRadio;
        protected Gmis.SearchYx SearchYx1;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // The column choice and both bindings run only on the first request; later requests
            // depend on the handlers to rebind.
            if (!this.Page.IsPostBack)
            {
                if (rdotg.Checked)
                {
                    dgData.Columns[5].Visible = true;
                    dgData.Columns[4].Visible = false;
                }
                else
                {
                    dgData.Columns[5].Visible = false;
                    dgData.Columns[4].Visible = true;
                }
                BindDrop();
                BindData();
            }
        }

        #region Web 窗体设计器生成的代码
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // InitializeComponent runs before base.OnInit, so the Load and control handlers are
            // attached before those events can fire.
            base.OnInit(e);
        }
		
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.rdotg.CheckedChanged += new System.EventHandler(this.rdotg_CheckedChanged);
            this.NotPassedRadio.CheckedChanged += new System.EventHandler(this.rdowtg_CheckedChanged);
            this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
            this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        private void BindDrop()
        {
            // Fills the grade list with distinct non-empty grades from 2000 up, newest first.
            this.GradeDropDown.DataSource = SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text, "SELECT DISTINCT nj FROM xj where nj<>'' and nj>=2000 order by nj desc");
            this.GradeDropDown.DataTextField = "nj";
            this.GradeDropDown.DataValueField = "nj";
            this.GradeDropDown.DataBind();

            this.SearchYx1.BindDrop(true);
        }

        private void BindData()
        {
            DataView dv = SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text, BindSQL()).Tables[0].DefaultView;
            // The count is the total number of matching rows before paging, not the rows shown on
            // the current page.
            lblRightID.Text = "记录数共有：(" + dv.Count + ")条";//获取记录数
            dv.Sort = DataQueryClass.IsNull(Session["englistNoStudySort"],"").ToString();//排序
            dgData.CurrentPageIndex = int.Parse(DataQueryClass.IsNull(Session["page"], "0").ToString());//获取页数
            dgData.DataSource = dv;
            // A saved page index can exceed the page count once the filter shrinks the result, for
            // example page 3 kept when only 2 pages remain; the bind then throws, so the index
            // moves to the last page and the bind is retried.
            try { dgData.DataBind(); }
            catch
            {
                dgData.CurrentPageIndex = dgData.PageCount - 1;
                dgData.DataBind();
            }
        }
        private string BindSQL()
        {
            string strsql = "select a.xh,a.xm,xsmc=(select xsmc from py_xs where xsbh=a.yxsh),";
            strsql += "zymc=(select zymc from v_zy where id=left(a.xsfl,1)+a.zydm) from xj a ";
            // Every query starts with this base condition; each optional filter below is appended
            // with "and" only when its control is not blank.
            strsql += " where (xsfl in('11','31') or (len(a.zydm)='3' and right(a.zydm,1)='2'))";
            // Single quotes are doubled before each value is embedded in the SQL literal.
            if (GradeDropDown.SelectedValue != "") strsql = strsql + " and a.nj='" + GradeDropDown.SelectedValue.Replace("'", "''") + "'";
            if (SearchYx1.yxValue != "") strsql = strsql + " and a.yxsh='" + SearchYx1.yxValue.Replace("'", "''") + "'";
            if (StudentIdBox.Text.Trim() != "") strsql = strsql + " and a.xh='" + StudentIdBox.Text.Replace("'", "''") + "'";
            if (this.rdotg.Checked) strsql += " and a.xh in(select xh from py_xsyymxmd)";//过
            if (this.NotPassedRadio.Checked) strsql += " and a.xh not in(select xh from py_xsyymxmd)";//未过
            return strsql;
        }

        private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            BindData();
        }

        private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            // Clicking the same column again toggles direction: "xh" becomes "xh desc"; a third
            // click finds "xh desc" not equal to "xh" and stores "xh" again.
            if (DataQueryClass.IsNull(Session["englistNoStudySort"], "").ToString() == e.SortExpression)
                Session["englistNoStudySort"] = e.SortExpression + " desc";
            else
                Session["englistNoStudySort"] = e.SortExpression;

            BindData();
        }

        private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            Session["page"] = e.NewPageIndex;
            BindData();
        }

        private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            System.Web.UI.WebControls.Label lbluserid = (System.Web.UI.WebControls.Label)e.Item.FindControl("lbluserid");
            // Adds a py_xsyymxmd row for this student with the fixed code 'B00002', so the student
            // now matches the rdotg filter and drops out of the NotPassedRadio list.
            SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(),CommandType.Text, "insert into py_xsyymxmd values('" + lbluserid.Text.Replace("'", "''") + "','B00002',null)");
            BindData();
        }

        private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            // Header, footer and pager items have an ItemIndex of -1, so only data rows get the
            // hover colouring.
            if(e.Item.ItemIndex>=0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
        }

        private void rdotg_CheckedChanged(object sender, System.EventArgs e)
        {
            dgData.Columns[5].Visible = true;
            dgData.Columns[4].Visible = false;
            BindData();
        }

        private void rdowtg_CheckedChanged(object sender, System.EventArgs e)
        {
            dgData.Columns[5].Visible = false;
            dgData.Columns[4].Visible = true;
            BindData();
        }

        private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            System.Web.UI.WebControls.Label lbluserid = (System.Web.UI.WebControls.Label)e.Item.FindControl("lbluserid");
            // Removes every py_xsyymxmd row for this student number, not just one.
            SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(),CommandType.Text, "delete from py_xsyymxmd where xh='" + lbluserid.Text.Replace("'", "''") + "'");
            BindData();
        }
    }
}
