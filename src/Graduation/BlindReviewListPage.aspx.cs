/*
 * Lists the students placed under blind review by joining the review table db_msxsxx with the
 * student table xj, and lets a user add or remove entries. Page_Load fills the filter drop-downs
 * and binds the grid once. After that, each search, paging, sort, delete or save postback rebuilds
 * the SQL text from the current filter controls through BuildSQL and rebinds through BindData. The
 * page index and sort order are kept in Session under "page" and "bydbmscxsort", so they carry
 * across postbacks and are reapplied on every bind. The add panel is shown by btnAdd and hidden
 * again by btnClose or by a successful save.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;


using Microsoft.Web.UI.WebControls;


using Wuqi.Webdiyer;

namespace Gmis.Graduation
{
    public class BlindReviewListPage : Belbedor.Common.PageBase
    {
        protected System.Web.UI.WebControls.Label lblNum;
        protected System.Web.UI.WebControls.LinkButton cmdRefresh;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.DataGrid dgData;
        protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
        protected System.Web.UI.WebControls.RadioButton StudentTypeRadio1;
        protected System.Web.UI.WebControls.RadioButton StudentTypeRadio2;
        protected SearchNj SearchNj1;
        protected System.Web.UI.WebControls.TextBox txtxhValue;
        protected System.Web.UI.WebControls.DropDownList drpCode1;
        protected System.Web.UI.WebControls.TextBox NameFilterText;
        protected System.Web.UI.WebControls.DropDownList drpCode2;
        protected System.Web.UI.WebControls.ImageButton btnAdd;
        protected System.Web.UI.WebControls.Label StudentIdLabel;
        protected System.Web.UI.WebControls.Button btnSave;
        protected System.Web.UI.WebControls.TextBox StudentIdText;
        protected System.Web.UI.WebControls.Button btnClose;
        protected System.Web.UI.WebControls.RadioButton StudentTypeRadio3;
        /// <summary>
        /// Filled from dm_mslbdm in BindDrop; its selected value is stored as mslb when a student
        /// is saved and must not be empty.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList BlindReviewTypeList;
        protected System.Web.UI.WebControls.Label BlindReviewTypeLabel;
        protected SearchYx SearchYx1;
            
        
        /// <summary>
        /// Binding happens only on the first request, so postback handlers see the user's filter
        /// choices and the drop-down items restored from view state rather than freshly rebound
        /// lists.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                BindDrop();
                BindData();

            }

        }


        private void BindDrop()
        {
            this.SearchYx1.BindDrop(true);
           
            SearchNj1.BindDrop(true);
            // Review types come from the code table dm_mslbdm: dmmc is the displayed text and dm
            // is the value that gets stored.
            BlindReviewTypeList.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text,"select * from dm_mslbdm").Tables[0].DefaultView;
            BlindReviewTypeList.DataTextField = "dmmc";
            BlindReviewTypeList.DataValueField = "dm";
            BlindReviewTypeList.DataBind();
            // The blank-valued item is inserted after DataBind so binding does not remove it;
            // btnSave_Click refuses to save while it is selected.
            BlindReviewTypeList.Items.Insert(0, new ListItem("--请选择--", ""));
        }
        /// <summary>
        /// Runs the query from BuildSQL, shows the total row count, then restores the page index
        /// and sort order from Session before binding the grid.
        /// </summary>
        private void BindData()
        {
            DataTable dt =GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, BuildSQL()).Tables[0];
            
            // The count covers every matching row, not only the rows on the visible page.
            lblNum.Text = "共：" +dt.Rows.Count + "人";
            // Session "page" holds the 0-based DataGrid index written by dgData_PageIndexChanged;
            // when it is absent the grid starts at index 0.
            dgData.CurrentPageIndex = int.Parse(Belbedor.Common.PageBase.ts.IsNull(Session["page"], "0").ToString());
           // The sort string is a column name, optionally followed by " desc", as built by
           // dgData_SortCommand; an empty string keeps the query's own row order.
           dt.DefaultView.Sort = Belbedor.Common.PageBase.ts.IsNull(Session["bydbmscxsort"], "").ToString();
            dgData.DataSource=dt.DefaultView;
            // If the stored index is past the new page count, DataBind throws and the catch binds
            // the last page instead. For example, index 2 was saved but a narrower filter now
            // gives one page, so index 0 is bound.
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
        #region 组合SQL
        /// <summary>
        /// Builds the list query as plain SQL text. A student-type IN list chosen by the radio
        /// buttons comes first, then optional college, grade, student-number and name conditions
        /// joined with AND. The review type name is looked up in dm_mslbdm. The major name comes
        /// from v_zy, using an id made from the first character of xsfl followed by zydm.
        /// </summary>
        public string BuildSQL()
        {
            string strxsfl = "";
            // The radio checks run in order, so the last checked one wins; each supplies a
            // complete parenthesised list ready for the IN clause.
            if (StudentTypeRadio1.Checked)
                strxsfl = "('10')";
            if (StudentTypeRadio2.Checked)
                strxsfl = "('20','30','31')";
            if (StudentTypeRadio3.Checked)
                strxsfl = "('11')";
                   string strsql = "";
                   strsql += "select a.xh,b.xm,xsmc=(select xsmc from py_xs where xsbh=b.yxsh),zymc=(select zymc from v_zy where id=left(b.xsfl,1)+b.zydm),";
        strsql += "dsxm=(select dsxm from xk_dsxx where b.dsbh=dsbh),mslb=(select dmmc from dm_mslbdm where dm=a.mslb)";
        strsql += " from db_msxsxx a left join xj b on a.xh=b.xh where xsfl in " + strxsfl + " ";
       
        // An empty value from SearchYx1 or SearchNj1 means no college or grade condition is added.
        if (this.SearchYx1.yxValue != "")
            strsql += " and b.yxsh='" + this.SearchYx1.yxValue + "'";
        if (SearchNj1.njValue != "")
            strsql += " and nj='" + SearchNj1.njValue + "'";
        // The comparison operator is drpCode1's selected value. When it contains "like", the text
        // is wrapped in % wildcards, so the value "like" with the text 2021 gives " and b.xh like
        // '%2021%'". Single quotes in the typed text are doubled before it is embedded.
        if (txtxhValue.Text != "")
            strsql += " and  b.xh " + this.drpCode1.SelectedValue + (this.drpCode1.SelectedValue.IndexOf("like") >= 0 ? " '%" : " '") + txtxhValue.Text.Replace("'", "''") + (this.drpCode1.SelectedValue.IndexOf("like") >= 0 ? "%'" : " '");
        // Same construction for the name filter, with drpCode2 supplying the operator.
        if (NameFilterText.Text != "")
            strsql += " and b.xm " + this.drpCode2.SelectedValue + (this.drpCode2.SelectedValue.IndexOf("like") >= 0 ? " '%" : " '") + NameFilterText.Text.Replace("'", "''") + (this.drpCode2.SelectedValue.IndexOf("like") >= 0 ? "%'" : " '");
            return strsql;
        }
        #endregion

        #region Web 窗体设计器生成的代码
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
            this.btnAdd.Click += new System.Web.UI.ImageClickEventHandler(this.btnAdd_Click);
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
            this.Image2.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image2_ServerClick);
            this.Load += new System.EventHandler(this.Page_Load);


        }
        #endregion

        /// <summary>
        /// Rebinds with the current filters; the page index and sort order stored in Session are
        /// kept.
        /// </summary>
        private void cmdRefresh_Click(object sender, System.EventArgs e)
        {
            BindData();
        }

        //分页
        private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            // Stores the grid's 0-based page index where BindData reads it, then rebinds so the
            // change takes effect.
            Session["page"] = e.NewPageIndex;
            BindData();
        }

        private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {//加鼠标经过行背景色
            // Header, footer and pager items have an ItemIndex of -1, so only data rows get the
            // hover colour.
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");

            }
            // FindControl returns null on items without a LinkButton1, such as the header, hence
            // the null check; the confirm lets the delete postback happen only if the user
            // accepts.
            LinkButton linkbutton = (LinkButton)e.Item.FindControl("LinkButton1");
            if (linkbutton != null)
                linkbutton.Attributes.Add("onclick", "return confirm('确定要删除该记录吗?')");

        }

        private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            // Clicking the same column repeatedly toggles the direction. Stored "xh" equals "xh",
            // so it becomes "xh desc". The next click finds "xh desc" unequal to "xh" and sets
            // ascending "xh" again.
            if (Belbedor.Common.PageBase.ts.IsNull(Session["bydbmscxsort"], "").ToString() == e.SortExpression)
                Session["bydbmscxsort"] = e.SortExpression + " desc";//交换升，降序
            else
                Session["bydbmscxsort"] = e.SortExpression;
            BindData();
        }

        private void Image2_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            BindData();
        }

        private void droStatus_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            BindData();
        }

        private void drostatus_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            BindData();
        }

        private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            // The student number is read from the grid's first cell, so the key column must stay
            // at index 0; only the review entry is removed, and the xj record is left as is.
            GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(), CommandType.Text, "delete from db_msxsxx where xh='" + e.Item.Cells[0].Text + "'");
            BindData();
        }

        /// <summary>
        /// Validates in order: the number exists in xj, it is not already in db_msxsxx, and a
        /// review type is chosen. It stops at the first failure with a message; otherwise it
        /// inserts the entry, closes the add panel and rebinds.
        /// </summary>
        private void btnSave_Click(object sender, System.EventArgs e)
        {
            //输入学号后　第一先验证学号是否存在
            string strresult;
            // A count of "0" means the typed number has no row in xj.
            strresult = Belbedor.Common.PageBase.ts.IsNull(GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(), CommandType.Text, "select count(*) from xj where xh='" + this.StudentIdText.Text.Replace("'", "''") + "'"), "").ToString();
            if (strresult == "0")
            {
                PageCtrl.ShowMessage(this, "请输入正确的学号！");
                return;
            }
            //在验证该学号是否已经被抽检
            strresult = Belbedor.Common.PageBase.ts.IsNull(GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(), CommandType.Text, "select count(*) from db_msxsxx where xh='" + this.StudentIdText.Text.Replace("'", "''") + "'"), "").ToString();
            // Only a count of exactly "1" is treated as already sampled.
            if (strresult == "1")
            {
                PageCtrl.ShowMessage(this, "该学生已经抽检过，请重新输入学号！");
                return;
            }
            if (this.BlindReviewTypeList.SelectedValue == "")
            {
                PageCtrl.ShowMessage(this, "请输入盲审类别");
                return;
            }
            //最后才能保存
            GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(), CommandType.Text, "insert into db_msxsxx (xh,mslb) values('" + StudentIdText.Text.Replace("'", "''") + "','"+this.BlindReviewTypeList.SelectedValue+"')");
            //最后控件隐藏
            StudentIdLabel.Visible = false;
            StudentIdText.Visible = false;
            BlindReviewTypeLabel.Visible = false;
            BlindReviewTypeList.Visible = false;
            btnSave.Visible = false;
            btnClose.Visible = false;
            // Rebinding before the message refreshes the grid, so the new entry is listed if it
            // matches the active filters.
            BindData();
            PageCtrl.ShowMessage(this, "保存成功！");


        }

        private void btnClose_Click(object sender, System.EventArgs e)
        {
            // Hides the add panel without saving anything, using the same set of controls that
            // btnAdd_Click shows.
            StudentIdLabel.Visible = false;
            StudentIdText.Visible = false;
            BlindReviewTypeLabel.Visible = false;
            BlindReviewTypeList.Visible = false;
            btnSave.Visible = false;
            btnClose.Visible = false;
        }

        private void btnAdd_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Shows the six add-panel controls; nothing is written until btnSave is clicked.
            StudentIdLabel.Visible = true;
            StudentIdText.Visible = true;
            BlindReviewTypeLabel.Visible = true;
            BlindReviewTypeList.Visible = true;
            btnSave.Visible = true;
            btnClose.Visible = true;
        }
    }
}
