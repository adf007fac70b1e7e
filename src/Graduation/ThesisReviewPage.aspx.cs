/*
 * Lists xj_dblwxxb records joined to xj, restricted to the login's dsbh mapping and filtered by
 * yx/zy and by the status picked in drostatus, and lets a row's status be set to 1 or back to 0.
 * Page_Load binds only on the first request. Each handler stores its page, sort or filter change
 * and calls BindData, which runs BuildSQL, turns each xm into a popup link and binds both the
 * AspNetPager and the grid. Session["xlsdbshpage"] holds a one-based page number read by both
 * pagers, and Session["xlsdbshsort"] is the same sort key ThesisAchievementPage uses.
 */
namespace Gmis.Graduation
{
    using GmisData;
    using Nsoft.Common;
    using System;
    using System.Data;
    using System.Web;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using System.Text;
    using Wuqi.Webdiyer;

    public class ThesisReviewPage : PageBase
    {
        protected Label lblNum;
        protected LinkButton cmdRefresh;
        protected HyperLink lnkExit;
        protected DataGrid dgData;
        protected AspNetPager pager;
        protected LinkButton SearchButton;
        protected RadioButtonList drostatus;
        protected SearchYxZy SearchYxZy1;

        private void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                // Column 12 starts hidden; drostatus_SelectedIndexChanged later toggles columns 11
                // and 12 as a pair.
                dgData.Columns[12].Visible = false;
                BindDrop();
                BindData();
            }
        }

        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            SearchButton.Click += new EventHandler(SearchButton_Click);
            dgData.ItemCreated += new DataGridItemEventHandler(dgData_ItemCreated);
            dgData.PageIndexChanged += new DataGridPageChangedEventHandler(dgData_PageIndexChanged);
            dgData.SortCommand += new DataGridSortCommandEventHandler(dgData_SortCommand);
            dgData.UpdateCommand += new DataGridCommandEventHandler(dgData_UpdateCommand);
            dgData.DeleteCommand += new DataGridCommandEventHandler(dgData_DeleteCommand);
            pager.PageChanged += new PageChangedEventHandler(pager_PageChanged);
            drostatus.SelectedIndexChanged += new System.EventHandler(drostatus_SelectedIndexChanged);
            this.Load += new EventHandler(Page_Load);

        }

        /// <summary>
        /// 绑定下拉列表
        /// </summary>
        private void BindDrop()
        {
            this.SearchYxZy1.BindDrop(false);
        }
        #region 绑定数据
        private void BindData()
        {
            DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, BuildSQL()).Tables[0];
            foreach (DataRow row in dt.Rows)
            {
                row["xm"] = StudentLink(row["xh"], row["xm"]);
            }

            lblNum.Text = "(共有" + dt.Rows.Count.ToString() + "条)";

            // Page size, record count and current page are set before the info text is built
            // because PageCount is derived from them, e.g. 12 rows at 5 per page give 3 pages.
            pager.PageSize = 5;
            pager.RecordCount = dt.Rows.Count;
            // The session value is one-based and defaults to 1 when unset.
            pager.CurrentPageIndex = int.Parse(ts.IsNull(Session["xlsdbshpage"], "1").ToString());
            pager.CustomInfoText = "记录总数：<font color='blue'><b>" + pager.RecordCount.ToString() + "</b></font>";
            pager.CustomInfoText += " 总页数：<font color='blue'><b>" + pager.PageCount.ToString() + "</b></font>";
            pager.CustomInfoText += " 当前页：<font color='red'><b>" + pager.CurrentPageIndex.ToString() + "</b></font>";
            pager.CustomInfoText += " 每页：<font color='blue'><b>" + pager.PageSize.ToString() + "</b></font>条记录";
            // The DataGrid index is zero-based, so one is subtracted from the same session value.
            dgData.CurrentPageIndex = int.Parse(ts.IsNull(Session["xlsdbshpage"], "1").ToString())-1;
            dt.DefaultView.Sort = ts.IsNull(Session["xlsdbshsort"], "").ToString();
            dgData.DataSource = dt.DefaultView;
            try
            {
                dgData.DataBind();
            }
            catch
            {
                // If the stored page no longer exists after a filter change, DataBind throws and
                // binding is retried on the grid's last page.
                dgData.CurrentPageIndex = dgData.PageCount - 1;
                dgData.DataBind();
            }
        }
        #endregion

        private static string Quote(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        private string StudentLink(object xh, object xm)
        {
            string script = "javascript:window.open('" + HttpUtility.JavaScriptStringEncode(UrlBase + "/Graduation/xlsdbxx.aspx?studentid=" + HttpUtility.UrlEncode(Convert.ToString(xh)) + "&Action=view") + "','','')";
            return "<a href=# onclick=\"" + HttpUtility.HtmlAttributeEncode(script) + "\" >" + HttpUtility.HtmlEncode(Convert.ToString(xm)) + "</a>";
        }

        /// <summary>
        /// 生成查询语句
        /// </summary>
        /// <returns></returns>
        private string BuildSQL()
        { 
            //从主导师表中取主导师编号
            string me_id = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select dsbh from jsbh_dsbh where jsbh='" + Quote(ts.IsNull(Session["Gmis_LoginUserId"], "").ToString()) + "'"), "").ToString();
           
            // me_id is the dsbh mapped from the session's login id in jsbh_dsbh, or empty when no
            // row matches; it is applied at the end of the query.
            StringBuilder sb = new StringBuilder();
            sb.Append("select b.xh,b.xm xm,b.xb,"); 
            // The subselects replace lwlx and lwxtly codes with text from their dm_ tables, and
            // CONVERT style 20 cut to ten characters keeps only the yyyy-mm-dd part of each date.
            sb.Append("lwlx=(select lwlx from dm_lwlx where lwlxm=a.lwlx),lwxtly=(select lwxtly from dm_lwxtly where lwxtlym=a.lwxtly),a.lwtm,a.ywlwtm,a.dbdd,convert(varchar(10),a.lwdbrq,20) lwdbrq,convert(varchar(10),a.lwksrq,20) lwksrq,convert(varchar(10),a.lwjsrq,20) lwjsrq from xj_dblwxxb  a,  xj b where  a.xh=b.xh  and left(b.xsfl,1)='1'  ");
            if (SearchYxZy1.yxValue != "")
            {
                sb.Append(" and b.yxsh='" + Quote(SearchYxZy1.yxValue) + "'");
            }

            if (SearchYxZy1.zyValue != "")
            {
                sb.Append(" and b.zydm='" + Quote(SearchYxZy1.zyValue) + "'");
            }
            // Any value other than "1", including no selection, lists status '0' rows.
            if (drostatus.SelectedValue == "1")
            {
                sb.Append(" and a.status='1' ");
            }

            else
            {
                sb.Append(" and a.status='0'");
            }
            // An empty me_id adds no dsbh condition, so a login with no jsbh_dsbh mapping sees
            // rows for every dsbh.
            if ( me_id!= "")
            {
                sb.Append(" and b.dsbh='" + Quote(me_id) + "' ");
            }
            return sb.ToString();
        }
        private void cmdAdd_Click(object sender, System.EventArgs e)
        {
            Response.Redirect("DefenseCommitteePage.aspx");
        }

        private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
        {           
            // The DataGrid gives a zero-based index; adding one keeps the session value in the
            // one-based form that BindData expects.
            Session["xlsdbshpage"] = e.NewPageIndex + 1;
            BindData();        
        }

        private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
        {
            // A repeat click on the same column sets descending; a further click finds no match
            // with the desc form and returns to ascending.
            if (ts.IsNull(Session["xlsdbshsort"], "").ToString() == e.SortExpression)
            {
                Session["xlsdbshsort"] = e.SortExpression + " desc";
            }
            else
            {
                Session["xlsdbshsort"] = e.SortExpression;
            }
            BindData();
        }

        private void dgData_UpdateCommand(object source, DataGridCommandEventArgs e)
        {
            // ItemIndex counts within the displayed page, as do the DataKeys entries.
            string bh = dgData.DataKeys[e.Item.ItemIndex].ToString();
            SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "update  xj_dblwxxb set status='1' where xh='" + Quote(bh) + "'");

            // With status now '1', the row drops out of the status-'0' list on this rebind.
            BindData();
        }

        private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            // Only data rows have an ItemIndex of zero or more, so header, footer and pager items
            // get no hover colours.
            if (e.Item.ItemIndex >= 0)
            {           
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }

            // The confirm prompt returns false on cancel, which stops the button's postback.
            LinkButton lb = (LinkButton)e.Item.FindControl("LinkButton1");
            if (lb != null)
                lb.Attributes.Add("onclick", "return confirm('是否确认?')");
        }

        private void pager_PageChanged(object src, PageChangedEventArgs e)
        {
            // AspNetPager reports a one-based page, so it is stored unchanged.
            Session["xlsdbshpage"] = e.NewPageIndex;
            BindData();
        }

        private void SearchButton_Click(object sender, System.EventArgs e)
        {
            BindData();
        }

        private void dgData_DeleteCommand(object source, DataGridCommandEventArgs e)
        {
            string bh = dgData.DataKeys[e.Item.ItemIndex].ToString();
            // This reverses dgData_UpdateCommand by setting the row's status back to '0', so the
            // row leaves the status-'1' list.
            SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "update  xj_dblwxxb set status='0' where xh='" + Quote(bh) + "'");
            BindData();
        }

        private void drostatus_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (drostatus.SelectedValue == "1")
            {
                // Status '1' rows show column 12 in place of column 11; any other choice swaps
                // them back.
                dgData.Columns[11].Visible = false;
                dgData.Columns[12].Visible = true;
              
            }
            else
            {
                dgData.Columns[11].Visible = true;
                dgData.Columns[12].Visible = false;
              
            }
            BindData();
        }
    }
}
