/*
 * Shows a paged, sortable list of py_zxsbgdjb rows joined to xj, limited to students whose xj.dsbh
 * is linked in jsbh_dsbh to the user id in session Gmis_LoginUserId. Page and sort are kept under
 * their own session keys, xsbglist_dsshpage and xsbglist_dsshsort, apart from the other list.
 * Page_Load binds on every request, after choosing from rdoys which of grid columns 5 and 6 is
 * shown; event handlers then bind again. When xxdm() returns "10351", the status filter becomes a
 * check on zdjsyj.
 */
namespace Gmis.Scheduling
{
    using GmisData;
    using Infragistics.WebUI.UltraWebGrid;
    using Infragistics.WebUI.WebDataInput;
    using Nsoft.Common;
    using System;
    using System.Data;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using Wuqi.Webdiyer;

    public class StudentChangeReviewList : PageBase
    {
        protected HyperLink lnkExit;
        protected DataGrid dgData;
        protected HtmlInputImage cmdQuery;
        protected TextBox txtexh;
        protected TextBox txtbxh;
        protected RadioButton rdoys;
        protected RadioButton rdows;
        protected RadioButton Radiobutton1;
        protected RadioButton Radiobutton2;
        protected TextBox Textbox1;
        protected TextBox Textbox2;
        protected HtmlInputImage Image1;
        protected AspNetPager pager;
        protected SearchNj SearchNj1;
        protected System.Web.UI.WebControls.Label lblNum;

        private static string EscapeSql(string value)
        {
            return (value == null) ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Rewrites columns 2 and 3 the same way as the other list, except the count link passes
        /// rule=ds.
        /// </summary>
        private static void BuildLinks(DataTable table)
        {
            foreach (DataRow row in table.Rows)
            {
                string xh = row[0].ToString();
                string viewUrl = PageBase.UrlBase + "/Scheduling/ReportStatusPrint.aspx?xh=" + HttpUtility.UrlEncode(xh) + "&Action=view";
                row[2] = "<a href=# onclick=\"javascript:window.open('" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(viewUrl)) + "','','toolbar=yes,scrollbar=yes;status=yes,resizable=yes')\">" + HttpUtility.HtmlEncode(row[1].ToString()) + "</a>";
                row[3] = "<a href=\"ActivityContentReview.aspx?rule=ds&amp;xh=" + HttpUtility.UrlEncode(xh) + "\">" + HttpUtility.HtmlEncode(row[3].ToString()) + "</a>";
            }
            table.AcceptChanges();
        }

        /// <summary>
        /// Follows the same 1-based page rule: a stored 2 sets pager page 2 and grid page 1.
        /// </summary>
        private void BindData()
        {
            DataTable table = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, this.BindSQL()).Tables[0];
            BuildLinks(table);
            System.Data.DataView dataView = table.DefaultView;
            this.lblNum.Text = "(共:" + dataView.Table.Rows.Count.ToString() + "人)";
            this.pager.PageSize = 14;
            this.pager.RecordCount = dataView.Count;
            this.pager.CurrentPageIndex = int.Parse(PageBase.ts.IsNull(this.Session["xsbglist_dsshpage"], "1").ToString());
            this.pager.CustomInfoText = "记录总数：<font color='blue'><b>" + this.pager.RecordCount.ToString() + "</b></font>";
            this.pager.CustomInfoText = this.pager.CustomInfoText + " 总页数：<font color='blue'><b>" + this.pager.PageCount.ToString() + "</b></font>";
            this.pager.CustomInfoText = this.pager.CustomInfoText + " 当前页：<font color='red'><b>" + this.pager.CurrentPageIndex.ToString() + "</b></font>";
            this.pager.CustomInfoText = this.pager.CustomInfoText + " 每页：<font color='blue'><b>" + this.pager.PageSize.ToString() + "</b></font>条记录";
            this.dgData.CurrentPageIndex = int.Parse(PageBase.ts.IsNull(this.Session["xsbglist_dsshpage"], "1").ToString()) - 1;
            dataView.Sort = PageBase.ts.IsNull(this.Session["xsbglist_dsshsort"], "").ToString();
            this.dgData.DataSource = dataView;
            // Falls back to the grid's last page when the stored page is out of range and leaves
            // the session value unchanged.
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

        private string BindSQL()
        {
            string text = "select a.xh,b.xm,";
            text += "b.xm xm,";
            text += "(select convert(varchar(2),count(*)) from py_xscjxshddjb where xh=a.xh) cjcs,";
            text += "a.bgtm,xsmc=(select xsmc from py_xs where xsbh=b.yxsh)";
            text += " from py_zxsbgdjb a,xj b where a.xh=b.xh";
            // Keeps only students whose dsbh is mapped to the current user's jsbh. With no session
            // user id, an empty string is compared.
            text = text + " and b.dsbh in(select dsbh from jsbh_dsbh where jsbh='" + EscapeSql(PageBase.ts.IsNull(this.Session["Gmis_LoginUserId"], "").ToString()) + "')";
            if (this.SearchNj1.njValue != "")
            {
                text = text + " and b.nj='" + EscapeSql(this.SearchNj1.njValue) + "'";
            }
            // For this xxdm() value the radio choice tests zdjsyj instead of status. isnull turns
            // NULL into '', so datalength 0 means null or empty, and rdoys selects rows where
            // zdjsyj holds something.
            if (PageBase.xxdm() == "10351")
            {
                if (this.rdoys.Checked)
                {
                    text += " and datalength(isnull(a.zdjsyj,''))!=0 ";
                }
                else
                {
                    text += " and datalength(isnull(a.zdjsyj,''))=0 ";
                }
            }
            else if (this.rdoys.Checked)
            {
                text += " and a.status='1'";
            }
            else
            {
                text += " and a.status='0'";
            }
            // A begin xh alone matches exactly, begin and end give an inclusive range, and an end
            // alone adds no filter.
            if (this.txtbxh.Text.Trim() != "")
            {
                if (this.txtexh.Text == "")
                {
                    text = text + " and a.xh='" + EscapeSql(this.txtbxh.Text) + "'";
                }
                else
                {
                    text = string.Concat(new string[]
					{
						text, 
						" and a.xh>='", 
						EscapeSql(this.txtbxh.Text), 
						"' and a.xh<='", 
						EscapeSql(this.txtexh.Text), 
						"'"
					});
                }
            }
            return text;
        }

        private void BindDrop()
        {
            this.SearchNj1.BindDrop(true);
        }

        private void cmdQuery_ServerClick(object sender, ImageClickEventArgs e)
        {
            this.BindData();
        }

        /// <summary>
        /// Goes to the same page as the update command, passing the first cell's text as xh.
        /// </summary>
        private void dgData_DeleteCommand(object source, DataGridCommandEventArgs e)
        {
            base.Response.Redirect("ReportReviewDsPage.aspx?xh=" + e.Item.Cells[0].Text);
        }

        private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            // Only data rows, ItemIndex 0 or more, get the hover colours.
            if ((e.Item.ItemIndex >= 0))
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C6D7E7';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#F0F0E8';");
            }
        }

        private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
        {
            // NewPageIndex is 0-based, so 0 is stored as 1.
            this.Session["xsbglist_dsshpage"] = e.NewPageIndex + 1;
            this.BindData();
        }

        private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
        {
            // Repeating the stored expression appends desc. Any other value, including the stored
            // "x desc" against "x", starts ascending again.
            if ((PageBase.ts.IsNull(this.Session["xsbglist_dsshsort"], "").ToString() == e.SortExpression))
            {
                this.Session["xsbglist_dsshsort"] = e.SortExpression + " desc";
            }
            else
            {
                this.Session["xsbglist_dsshsort"] = e.SortExpression;
            }
            this.BindData();
        }

        private void dgData_UpdateCommand(object source, DataGridCommandEventArgs e)
        {
            base.Response.Redirect("ReportReviewDsPage.aspx?xh=" + e.Item.Cells[0].Text);
        }

        protected override void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            base.Load += new EventHandler(this.Page_Load);
            this.rdoys.CheckedChanged += new EventHandler(this.rdoys_CheckedChanged);
            this.rdows.CheckedChanged += new EventHandler(this.rdows_CheckedChanged);
            this.cmdQuery.ServerClick += new ImageClickEventHandler(this.cmdQuery_ServerClick);
            this.dgData.ItemCreated += new DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.SortCommand += new DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.dgData.UpdateCommand += new DataGridCommandEventHandler(this.dgData_UpdateCommand);
            this.dgData.DeleteCommand += new DataGridCommandEventHandler(this.dgData_DeleteCommand);
            this.pager.PageChanged += new PageChangedEventHandler(this.pager_PageChanged);
        }

        /// <summary>
        /// Posted radio values are loaded before Load runs, so the column switch already matches
        /// the user's new choice. Because BindData runs here on every request, a postback whose
        /// handler also binds binds twice, and the handler's result is what is shown.
        /// </summary>
        private void Page_Load(object sender, EventArgs e)
        {
            if (!base.IsPostBack)
            {
                this.BindDrop();
            }
            if (this.rdoys.Checked)
            {
                this.dgData.Columns[5].Visible = false;
                this.dgData.Columns[6].Visible = true;
            }
            else
            {
                this.dgData.Columns[5].Visible = true;
                this.dgData.Columns[6].Visible = false;
            }
            this.BindData();
        }

        private void pager_PageChanged(object src, PageChangedEventArgs e)
        {
            // Stored as-is because BindData uses this number directly for the pager and subtracts
            // 1 for the grid.
            this.Session["xsbglist_dsshpage"] = e.NewPageIndex;
            this.BindData();
        }

        /// <summary>
        /// Switching the radio can run both CheckedChanged handlers in one postback, each binding
        /// the same data.
        /// </summary>
        private void rdoys_CheckedChanged(object sender, EventArgs e)
        {
            this.BindData();
        }

        private void rdows_CheckedChanged(object sender, EventArgs e)
        {
            this.BindData();
        }
    }
}
