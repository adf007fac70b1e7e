/*
 * Lists allocation records from xj_jxjxsfpjlb for review and toggles each record's shjg flag.
 * BuildSQL turns the search controls into SQL and picks the joined settings table by award type.
 * BindData runs that SQL with the page and sort stored in the session keys page and jxjsbshsort.
 * ItemDataBound labels each row's button from the shjg text the query produces, and UpdateCommand
 * flips the flag. Every search, filter, paging and sort handler ends in BindData.
 */
namespace Gmis.Scholarship
{
    using GmisData;
    using LogicLayer;
    using Nsoft.Common;
    using System;
    using System.Data;
    using System.Drawing;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public class ScholarshipReview : PageBase
    {
        protected ImageButton btnSearch;
        protected DropDownList YearDrop;
        protected DropDownList AwardTypeDrop;
        protected DropDownList drpCode1;
        protected DropDownList drpCode2;
        protected DataGrid dgData;
        protected Label lblNum;
        protected LinkButton cmdRefresh;
        protected HyperLink lnkExit;
        private CourseRepository pykc = new CourseRepository();
        protected RadioButtonList rdoState;
        protected SearchYx SearchYx1;
        protected TextBox txtxhValue;
        protected TextBox StudentNameBox;

        private void Page_Load(object sender, EventArgs e)
        {
            // The lists are bound before the data because BuildSQL reads their selections, which
            // default to each list's first item after binding.
            if (!this.Page.IsPostBack)
            {
                this.BindDrop();
                this.BindData();
            }
        }

        private void BindDrop()
        {
            this.SearchYx1.BindDrop(true);
            // Code '10' is left out, so the award type handed to BuildSQL from this list is always
            // another code.
            this.AwardTypeDrop.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "SELECT lbdm,lbmc from dm_jxjlbdmb where lbdm<>'10'");
            this.AwardTypeDrop.DataTextField = "lbmc";
            this.AwardTypeDrop.DataValueField = "lbdm";
            this.AwardTypeDrop.DataBind();
            // Offers only years that already appear in allocation records.
            this.YearDrop.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "SELECT distinct fpnd from xj_jxjxsfpjlb ");
            this.YearDrop.DataTextField = "fpnd";
            this.YearDrop.DataValueField = "fpnd";
            this.YearDrop.DataBind();
        }

        private void BindData()
        {
            DataView defaultView = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, this.BuildSQL(this.AwardTypeDrop.SelectedValue)).Tables[0].DefaultView;
            // Counts all matching rows, not just the current page.
            this.lblNum.Text = "(共:" + defaultView.Table.Rows.Count.ToString() + "条记录)";
            this.dgData.CurrentPageIndex = int.Parse(ts.IsNull(this.Session["page"], "0").ToString());
            defaultView.Sort = ts.IsNull(this.Session["jxjsbshsort"], "").ToString();
            this.dgData.PageSize = int.Parse(sPageSize);
            this.dgData.DataSource = defaultView;
            try
            {
                this.dgData.DataBind();
            }
            catch
            {
                // Falls back to the last page when the stored page index is past the end, for
                // example after a narrower filter.
                this.dgData.CurrentPageIndex = this.dgData.PageCount - 1;
                this.dgData.DataBind();
            }
        }

        public string BuildSQL(string status)
        {
            // The CASE maps shjg '1' and '0' to two display labels and anything else to ''.
            // dgData_ItemDataBound compares rows against the '1' label, so the two strings must
            // stay identical.
            string sql = "select a.id,a.xh,a.xm,a.jxjlb,a.gznx,a.jxjje,a.bz,c.xsmc,d.zymc,case a.shjg when '1' then '己审核' when '0' then '未审核' else '' end shjg,e.fpszmc  from xj_jxjxsfpjlb a";
            // status is the award type code. Codes 20, 30 and 50 take e.fpszmc from dm_yxjxjfpszb,
            // and code 40 takes it from dm_zxjxjfpbzszb. Both cases match a.jxjlb to e.fpszdm and
            // join v_zy on the first character of xsfl followed by zydm.
            switch (status)
            {
                case "20":
                case "30":
                case "50":
                    sql += " left join xj b on a.xh=b.xh left join py_xs c on b.yxsh=c.xsbh left join v_zy d on left(b.xsfl,1)+b.zydm=d.id left join dm_yxjxjfpszb e on a.jxjlb=e.fpszdm";
                    break;
                case "40":
                    sql += " left join xj b on a.xh=b.xh left join py_xs c on b.yxsh=c.xsbh left join v_zy d on left(b.xsfl,1)+b.zydm=d.id left join dm_zxjxjfpbzszb e on a.jxjlb=e.fpszdm";
                    break;
            }
            sql += " where 1=1";
            // Each filter is added only when its control has a value. Starting from "where 1=1"
            // lets every filter begin with " and".
            if (this.SearchYx1.yxValue != "")
            {
                sql = sql + " and a.ssyx='" + EscapeSql(this.SearchYx1.yxValue) + "'";
            }
            if (this.AwardTypeDrop.SelectedValue != "")
            {
                // Only the first character of the award code is compared, so choosing 20 keeps
                // every jxjlb that starts with 2, such as 201.
                sql = sql + " and left(a.jxjlb,1)='" + EscapeSql(this.AwardTypeDrop.SelectedValue.Substring(0, 1)) + "'";
            }
            if (this.YearDrop.SelectedValue != "")
            {
                sql = sql + " and a.fpnd='" + EscapeSql(this.YearDrop.SelectedValue) + "'";
            }
            if (this.rdoState.SelectedValue != "")
            {
                sql = sql + " and a.shjg='" + EscapeSql(this.rdoState.SelectedValue) + "'";
            }
            if (this.txtxhValue.Text != "")
            {
                // An operator containing "like" wraps the text in % signs, so like with 2019 gives
                // b.xh like '%2019%'. An operator such as = gives b.xh = '2019 ', with a space
                // before the closing quote.
                bool like = this.drpCode1.SelectedValue.IndexOf("like") >= 0;
                sql = sql + " and b.xh " + this.drpCode1.SelectedValue + (like ? " '%" : " '") + EscapeSql(this.txtxhValue.Text) + (like ? "%'" : " '");
            }
            if (this.StudentNameBox.Text != "")
            {
                bool like = this.drpCode2.SelectedValue.IndexOf("like") >= 0;
                // Applies the same rule to the name, using drpCode2's operator against b.xm.
                sql = sql + " and b.xm " + this.drpCode2.SelectedValue + (like ? " '%" : " '") + EscapeSql(this.StudentNameBox.Text) + (like ? "%'" : " '");
            }
            return sql;
        }

        private static string EscapeSql(string value)
        {
            // Doubles single quotes so each value stays inside its SQL literal, and returns null
            // unchanged.
            return (value == null) ? value : value.Replace("'", "''");
        }

        #region Web 窗体设计器生成的代码
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            this.InitializeComponent();
            base.OnInit(e);
        }
        
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {    
            this.btnSearch.Click += new ImageClickEventHandler(this.btnSearch_Click);
            this.rdoState.SelectedIndexChanged += new EventHandler(this.rdoState_SelectedIndexChanged);
            this.cmdRefresh.Click += new EventHandler(this.cmdRefresh_Click);
            this.dgData.ItemCreated += new DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.SortCommand += new DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.dgData.UpdateCommand += new DataGridCommandEventHandler(this.dgData_UpdateCommand);
            this.dgData.ItemDataBound += new DataGridItemEventHandler(this.dgData_ItemDataBound);
            this.Load += new EventHandler(this.Page_Load);

        }
        #endregion

        private void cmdRefresh_Click(object sender, EventArgs e)
        {
            this.BindData();
        }

        private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
        {
            this.Session["page"] = e.NewPageIndex;
            this.BindData();
        }

        private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C6D7E7';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#F0F0E8';");
            }
            LinkButton btn = (LinkButton) e.Item.FindControl("LinkButton1");
            // Declining the confirm cancels the postback, so no shjg toggle runs.
            if (btn != null) btn.Attributes.Add("onclick", "return confirm('是否确定此次操作?')");
        }

        private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
        {
            // Repeating the stored column adds " desc". A further click stores the bare column
            // again, so the sort alternates.
            if (ts.IsNull(this.Session["jxjsbshsort"], "").ToString() == e.SortExpression)
            {
                this.Session["jxjsbshsort"] = e.SortExpression + " desc";
            }
            else
            {
                this.Session["jxjsbshsort"] = e.SortExpression;
            }
            this.BindData();
        }

        private void cmdQuery_ServerClick(object sender, ImageClickEventArgs e)
        {
            this.BindData();
        }

        private void dgData_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
            if ((e.Item.ItemType == ListItemType.Item) || (e.Item.ItemType == ListItemType.AlternatingItem))
            {
                LinkButton button = (LinkButton) e.Item.FindControl("LinkButton1");
                if (button != null)
                {
                    // Rows showing the reviewed label get a black button. Every other row,
                    // including rows with an empty label, turns red and gets the red button text.
                    if (((DataRowView) e.Item.DataItem)["shjg"].ToString() == "己审核")
                    {
                        button.Text = "<font color=black><img src='../images/edit.gif' border=0>未通过</font>";
                    }
                    else
                    {
                        e.Item.ForeColor = Color.Red;
                        button.Text = "<font color=red><img src='../images/edit.gif' border=0>通过</font>";
                    }
                }
            }
        }

        private void dgData_UpdateCommand(object source, DataGridCommandEventArgs e)
        {
            // The id is read from the first cell's text, so that column must render a.id as plain
            // bound text.
            string id = e.Item.Cells[0].Text;
            try
            {
                // Flips '1' to '0' and turns anything else, including '0' and NULL, into '1'. Any
                // exception is discarded and the grid rebinds either way.
                SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "update xj_jxjxsfpjlb set shjg=case when shjg='1' then '0' else '1' end where id='" + EscapeSql(id) + "'");
            }
            catch
            {
            }
            this.BindData();
        }

        private void btnSearch_Click(object sender, ImageClickEventArgs e)
        {
            this.BindData();
        }

        private void rdoState_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Rebinds with the new shjg filter but keeps the stored page. An out-of-range page
            // falls back through BindData's catch.
            this.BindData();
        }
    }
}
