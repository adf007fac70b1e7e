/*
 * Searches all xw_lwcghjqk rows joined to xj and xk_dsxx. The filters are xh and xm with operators
 * chosen in dropdowns, a required value from SearchYx1 and an optional one from SearchNj1.
 * cmdQuery_Click saves the filter choices in Session, and Page_Load restores them on a first load,
 * so returning from StudentTechEntry keeps the last search. Edit redirects to StudentTechEntry for
 * the row's xh, and delete removes rows by the xh and cgmc shown in the grid cells.
 */
namespace Gmis.Degree
{
    using GmisData;
    using Nsoft.Common;
    using System;
    using System.Data;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class StudentTechQuery : PageBase
    {
        protected DataGrid dgData;
        protected LinkButton cmdQuery;
        protected HyperLink lnkExit;
        protected Label lblNum;
        protected TextBox txtxhValue;
        protected DropDownList drpCode1;
        protected TextBox txtxmvalue;
        protected DropDownList drpCode2;
        protected SearchNj SearchNj1;
        protected SearchYx SearchYx1;

        private static string SqlText(string value)
        {
            return (value ?? "").Replace("'", "''");
        }

        /// <summary>
        /// Same flow as the entry page's BindData, but the grid keeps its own PageSize, and the
        /// sort order comes from Session "xskjcgglsort".
        /// </summary>
        private void BindData()
        {
            DataTable defaultView = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, this.BuildSQL()).Tables[0];
            this.lblNum.Text = "共" + defaultView.Rows.Count + "条信息";
            this.dgData.CurrentPageIndex = int.Parse(ts.IsNull(this.Session["page"], "0").ToString());
            defaultView.DefaultView.Sort = ts.IsNull(this.Session["xskjcgglsort"], "").ToString();
            this.dgData.DataSource = defaultView.DefaultView;
            try
            {
                this.dgData.DataBind();
            }
            catch
            {
                this.dgData.CurrentPageIndex = this.dgData.PageCount - 1;
                this.dgData.DataBind();
            }

        }

        private void BindDrop()
        {
            this.SearchYx1.BindDrop(true);
            SearchNj1.BindDrop(true);
        }

        /// <summary>
        /// "where 1=1" lets each filter be appended as " and ...". The operator is the dropdown
        /// value inserted as it is, and a value containing "like" wraps the text in % signs.
        /// </summary>
        public string BuildSQL()
        {
            string cmdText = "";
            cmdText = "select a.*,b.xm,c.dsxm from xw_lwcghjqk a left join xj b on a.xh=b.xh left join xk_dsxx c on b.dsbh=c.dsbh where 1=1";
            if (this.txtxhValue.Text != "")
            {
                // Example: operator "like" with text 2021 gives " and a.xh like '%2021%'".
                // Operator "=" gives " and a.xh = '2021 '", and for = SQL Server's padded
                // comparison ignores the trailing space.
                cmdText = string.Concat(
                    new object[] { cmdText, " and a.xh ", this.drpCode1.SelectedValue, (this.drpCode1.SelectedValue.IndexOf("like") >= 0) ? " '%" : " '", SqlText(this.txtxhValue.Text), (this.drpCode1.SelectedValue.IndexOf("like") >= 0) ? "%'" : " '" });
            }
            if (this.txtxmvalue.Text != "")
            {
                cmdText = string.Concat(
                    new object[] { cmdText, " and b.xm ", this.drpCode2.SelectedValue, (this.drpCode2.SelectedValue.IndexOf("like") >= 0) ? " '%" : " '", SqlText(this.txtxmvalue.Text), (this.drpCode2.SelectedValue.IndexOf("like") >= 0) ? "%'" : " '" });
            }
            // The yx filter is always appended, while nj is added only when it is set.
            cmdText = cmdText + " and b.yxsh='" + SqlText(this.SearchYx1.yxValue) + "'";
            if (SearchNj1.njValue != "") cmdText = cmdText + " and b.nj='" + SqlText(this.SearchNj1.njValue) + "'";
            // No space is needed before Order By, because the yx clause always ends the string
            // with a closing quote.
            return (cmdText + "Order By a.xh");
        }

        /// <summary>
        /// Refuses to search without a yx value. Otherwise it saves the filters (Session.Add
        /// replaces existing keys) for Page_Load to restore, and binds.
        /// </summary>
        private void cmdQuery_Click(object sender, EventArgs e)
        {
            if (this.SearchYx1.yxValue == "")
            {
                base.Response.Write("<script language=javascript>alert('请选择院系!');</script>");
            }
            else
            {
                this.Session.Add("Code1_cg", this.drpCode1.SelectedValue);
                this.Session.Add("Code2_cg", this.drpCode2.SelectedValue);
                this.Session.Add("xhValue_cg", this.txtxhValue.Text);
                this.Session.Add("xmValue_cg", this.txtxmvalue.Text);
                this.BindData();
            }
        }

        /// <summary>
        /// Depends on the grid layout, with xh in cell 0 and cgmc in cell 3. It deletes every row
        /// that matches both values.
        /// </summary>
        private void dgData_DeleteCommand(object source, DataGridCommandEventArgs e)
        {
            string sqlStr = "delete from xw_lwcghjqk where xh='" + SqlText(e.Item.Cells[0].Text) + "' and cgmc='" + SqlText(e.Item.Cells[3].Text.Trim()) + "'";
            SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, sqlStr);
            this.BindData();
        }

        private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
            LinkButton button = (LinkButton)e.Item.FindControl("LinkButton2");
            if (button != null)
            {
                button.Attributes.Add("onclick", "return confirm('确定要删除该学生的科技成果记录吗?')");
            }
        }

        private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
        {
            this.Session["page"] = e.NewPageIndex;
            this.BindData();
        }

        /// <summary>
        /// Toggles between ascending and " desc" for a repeated column, like the entry page, but
        /// under its own Session key.
        /// </summary>
        private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
        {
            if (ts.IsNull(this.Session["xskjcgglsort"], "").ToString() == e.SortExpression)
            {
                this.Session["xskjcgglsort"] = e.SortExpression + " desc";
            }
            else
            {
                this.Session["xskjcgglsort"] = e.SortExpression;
            }
            this.BindData();
        }

        /// <summary>
        /// Opens the entry page for the xh in cell 0, where that student's rows are listed and
        /// edited.
        /// </summary>
        private void dgData_UpdateCommand(object source, DataGridCommandEventArgs e)
        {
            base.Response.Redirect("StudentTechEntry.aspx?xh=" + e.Item.Cells[0].Text);
        }

        private void InitializeComponent()
        {
            this.cmdQuery.Click += new EventHandler(this.cmdQuery_Click);
            this.dgData.UpdateCommand += new DataGridCommandEventHandler(this.dgData_UpdateCommand);
            this.dgData.DeleteCommand += new DataGridCommandEventHandler(this.dgData_DeleteCommand);
            this.dgData.PageIndexChanged += new DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.SortCommand += new DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.dgData.ItemCreated += new DataGridItemEventHandler(this.dgData_ItemCreated);
            base.Load += new EventHandler(this.Page_Load);
        }

        protected override void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// On a first load the dropdowns are bound before the saved values are applied, so that
        /// SetDrpValue can find the items.
        /// </summary>
        private void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                this.BindDrop();
                if (ts.IsNull(this.Session["Code1_cg"], "").ToString() != "")
                {
                    PageCtrl.SetDrpValue(drpCode1, this.Session["Code1_cg"].ToString());
                }
                if (ts.IsNull(this.Session["Code2_cg"], "").ToString() != "")
                {
                    PageCtrl.SetDrpValue(drpCode2, this.Session["Code2_cg"].ToString());
                }
                if (ts.IsNull(this.Session["xhValue_cg"], "").ToString() != "")
                {
                    this.txtxhValue.Text = this.Session["xhValue_cg"].ToString();
                }
                if (ts.IsNull(this.Session["xmValue_cg"], "").ToString() != "")
                {
                    this.txtxmvalue.Text = this.Session["xmValue_cg"].ToString();
                }
                this.BindData();
            }
        }
    }
}
