/*
 * Lists students whose thesis rows in xj_dblwxxb have status '2' and bydbtg '1'. The list is
 * filtered by the chosen student category and by the department and major picked in SearchYxZy1,
 * when set. BindData runs the SQL from BuildSQL and binds it to dgData. It takes the page number
 * and sort order from session keys that the paging and sort handlers write. The grid's update
 * command sets a row's status to '4', which removes it from the list on the rebind that follows.
 */
namespace Gmis.Degree
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Web;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using NsoftReport;
    using Nsoft.Common;
    using GmisData;

    public class ThesisAuditPage :PageBase
    {
        protected System.Web.UI.WebControls.DropDownList drpxslb;
        protected System.Web.UI.WebControls.LinkButton LinkButton1;
        protected System.Web.UI.WebControls.Label lblNum;
        protected System.Web.UI.WebControls.LinkButton cmdRefresh;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.DataGrid dgData;
        protected SearchYxZy SearchYxZy1;


        private void Page_Load(object sender, System.EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                this.BindDrop();
                this.BindData();
            }
        }

        #region Web Form Designer generated code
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
            this.LinkButton1.Click += new System.EventHandler(this.LinkButton1_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
        private void BindDrop()
        {
            // Only categories whose xsfl starts with '3' are offered. Whichever is selected first
            // drives the first listing.
            drpxslb.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,"select xslbm,xslb from dm_xslb where left(xsfl,1)='3' ").Tables[0].DefaultView;
            drpxslb.DataTextField = "xslb";
            drpxslb.DataValueField = "xslbm";
            drpxslb.DataBind();
            this.SearchYxZy1.BindDrop(false);
        }
        private void BindData()
        {
            // All three parameters are always passed. BuildSQL uses @yxsh and @zydm only when the
            // matching filter is non-empty, so an empty filter widens the search instead of
            // matching "".
            DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, this.BuildSQL(),
                new SqlParameter("@xslb", drpxslb.SelectedValue),
                new SqlParameter("@yxsh", ts.IsNull(this.SearchYxZy1.yxValue, "")),
                new SqlParameter("@zydm", ts.IsNull(this.SearchYxZy1.zyValue, ""))).Tables[0];
            // The count covers every matching row, not only the rows on the current page.
            lblNum.Text="(共有"+dt.Rows.Count.ToString()+"条)";
            // The page index and sort are read from session, so they survive rebinds after
            // postbacks. The sort text goes straight into DataView.Sort, e.g. "lwtm desc".
            dgData.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["page"],"0").ToString());
            dt.DefaultView.Sort = ts.IsNull(this.Session["xlsdbshsort"], "").ToString();
            dgData.DataSource=dt.DefaultView;
            // If the stored page no longer exists, DataBind throws and the grid moves to the last
            // page. For example, page index 4 with a filter that now yields 2 pages becomes index
            // 1. Any other binding error also takes this path.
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
        private string BuildSQL()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            // The xm column comes back as an anchor that opens the student view in a new window.
            // The name's & is replaced first, so the &lt; and &gt; added afterwards are not
            // escaped a second time. Doubled single quotes are SQL literal escapes.
            sb.Append(" select a.xh,'<a href=# onclick=javascript:window.open(''" + PageBase.UrlBase + "/xjgl/student_info1.aspx?studentid='+a.xh+'&Action=view'','''',''toolbar=yes,scrollbar=yes;status=yes,resizable=yes'') >'+replace(replace(replace(xm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>' xm,b.xb, ");
            // Style 111 gives yyyy/mm/dd, and cutting it to 7 characters keeps yyyy/mm, so lwrq
            // reads as yyyy/mm-yyyy/mm.
            sb.Append(" a.lwtm,a.lwlx,a.lwztc,convert(varchar(7),lwksrq,111)+'-'+convert(varchar(7),lwjsrq,111) lwrq, ");
            sb.Append(" convert(varchar,lwdbrq,111) lwdbrq,ywlwtm,ywztc ");
            sb.Append(" from xj_dblwxxb a ");
            sb.Append(" join xj b on a.xh=b.xh");
            sb.Append(" where b.xslb=@xslb");
            if (this.SearchYxZy1.yxValue != "")
                sb.Append(" and b.yxsh=@yxsh");
            if (this.SearchYxZy1.zyValue != "")
                sb.Append(" and b.zydm=@zydm");

            // isnull treats a missing status as '0', so only rows with status '2' remain. Rows set
            // to '4' by dgData_UpdateCommand leave the list.
            sb.Append(" and isnull(a.status,'0')='2' and bydbtg='1'");
            return sb.ToString();
        }

        private void cmdAdd_Click(object sender, System.EventArgs e)
        {
            Response.Redirect("../Graduation/DefenseCommitteePage.aspx");
           
        }
        private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            // BindData reads the page index from session on every call, so storing it there is
            // what makes the new page appear.
            Session["page"] = e.NewPageIndex;
            this.BindData();
        }
        private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            // Clicking the same column twice adds " desc". A third click compares "x desc" with
            // "x", finds them different, and returns to ascending.
            if (ts.IsNull(this.Session["xlsdbshsort"], "").ToString() == e.SortExpression)
                this.Session["xlsdbshsort"] = e.SortExpression + " desc";
            else
                this.Session["xlsdbshsort"] = e.SortExpression;
            this.BindData();
        }
        private void LinkButton1_Click(object sender, System.EventArgs e)
        {
            this.BindData();
        }

        private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            // The DataKeys entry of the clicked row is used as the xh of the xj_dblwxxb row to
            // update.
            string pkvalue = dgData.DataKeys[e.Item.ItemIndex].ToString();
            SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "update  xj_dblwxxb set status='4' where xh=@xh", new SqlParameter("@xh", pkvalue));
            this.BindData();
        }

        private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            // Header, footer and pager items have index -1, so only data rows get the hover
            // colours.
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");

            }
            // FindControl searches inside the grid row, not the page field of the same name. Rows
            // without such a button return null and are skipped. Because the confirm returns false
            // on Cancel, the click is dropped before any postback.
            System.Web.UI.WebControls.LinkButton lnkbtn = (System.Web.UI.WebControls.LinkButton)e.Item.FindControl("LinkButton1");
            if (lnkbtn != null)
            {
                lnkbtn.Attributes.Add("onclick", "return confirm('是否确认?')");
            }

        }
    }
}
