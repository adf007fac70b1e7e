/*
 * Lists ZS_PublishInfo rows with one fixed lxm value in a paged, sortable DataGrid, filtered by an
 * fbrq date range and by a keyword in bt or xxnr, and deletes rows on request. Every handler ends
 * in BindData, which runs the SQL that BuildSQL builds from the current filter boxes. The page
 * index and sort expression live in Session["page"] and Session["fbrcxxInfosort"]; the paging and
 * sort handlers write them before rebinding, so they persist across postbacks.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Nsoft.Common;
using LogicLayer;
using GmisData;

namespace Gmis.Publication
{
    /// <summary>
    /// fbrcxxSearch 的摘要说明。
    /// </summary>
    public class fbrcxxSearch : PageBase
    {

        protected System.Web.UI.WebControls.TextBox txtFDate;
        protected System.Web.UI.WebControls.TextBox txtTDate;
        protected System.Web.UI.WebControls.DropDownList dropKeyword;
        protected System.Web.UI.WebControls.TextBox txtKeyword;
        protected System.Web.UI.WebControls.Label lblRightID;
        protected System.Web.UI.WebControls.LinkButton cmdRefresh;
        protected System.Web.UI.WebControls.LinkButton cmdAdd;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.DataGrid dgData;
        protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;

        private void Page_Load(object sender, System.EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                BindData();
            }
        }

        private void BindData()
        {
            DataView dvdata = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, BuildSQL()).Tables[0].DefaultView;
            dgData.CurrentPageIndex = int.Parse(PageBase.ts.IsNull(Session["page"], "0").ToString());
            dvdata.Sort = PageBase.ts.IsNull(Session["fbrcxxInfosort"], "").ToString();
            dgData.DataSource = dvdata;
            try
            {
                dgData.DataBind();
            }
            catch
            {
                // If binding throws, for example because the stored page index points past the
                // last page after a filter shrank the result, it retries on the last page.
                dgData.CurrentPageIndex = dgData.PageCount - 1;
                dgData.DataBind();
            }
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. O'Hara
        /// becomes O''Hara; null yields an empty string.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        public string BuildSQL()
        {
            string strSQL = string.Empty;
            // BT comes back as a ready-made anchor that opens fbrcxxView.aspx for the row id in a
            // new window; & is escaped first so the entities added after it are not escaped twice.
            // Style 111 returns fbrq as yyyy/mm/dd text.
            strSQL =@" select ID,a.LXM,b.lx lxmc,XXNR,FJ,convert(varchar,FBRQ,111) fbrq,FBDW,'<a href=# onclick=javascript:window.open(''" + UrlBase + @"/Publication/fbrcxxView.aspx?id='+convert(varchar,id)+'&Action=view'','''',''toolbar=yes,scrollbar=yes;status=yes,resizable=yes'') >'+replace(replace(replace(replace(BT,'&','&amp;'),'<','&lt;'),'>','&gt;'),'""','&quot;')+'</a>' BT from ZS_PublishInfo a,ZS_InfoClass b where a.lxm=b.lxm ";
            // The date range applies only when both boxes are filled; between includes both end
            // dates.
            if (txtFDate.Text != "" && txtTDate.Text != "")
            {
                strSQL = strSQL + "and fbrq between '" + SqlText(txtFDate.Text) + "' and '" + SqlText(txtTDate.Text) + "'";
            }
            if (txtKeyword.Text != "")
            {
                // Value "1" searches bt; any other value searches xxnr.
                if (dropKeyword.SelectedValue == "1")
                    strSQL = strSQL + " and bt like '%" + SqlText(txtKeyword.Text.Trim()) + "%'";
                else
                    strSQL = strSQL + " and xxnr like '%" + SqlText(txtKeyword.Text.Trim()) + "%'";
            }
            strSQL = strSQL + " and b.lxm='6' order by fbrq desc";
            return strSQL;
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
            this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
            this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
            this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
        private void cmdRefresh_Click(object sender, System.EventArgs e)
        {
            BindData();
        }

        private void cmdAdd_Click(object sender, System.EventArgs e)
        {
            Response.Redirect("PublishAddPage.aspx");
        }

        /// <summary>
        /// BindData reads the page index from the session, so it must be stored before rebinding.
        /// </summary>
        private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            Session["page"] = e.NewPageIndex;
            BindData();
        }

        private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            // Header, footer and pager items have ItemIndex -1, so only data rows get the hover
            // colors.
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
        }

        private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            string id = dgData.DataKeys[e.Item.ItemIndex].ToString();
            _publishInfo.Delete(id);
            BindData();
        }

        private LogicLayer.PublishInfo _publishInfo = new LogicLayer.PublishInfo();

        private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            // Clicking the stored column again switches to descending; any other click, including
            // one after a descending sort, sets ascending. Example: BT, then BT desc, then BT
            // again.
            if (PageBase.ts.IsNull(Session["fbrcxxInfosort"], "").ToString() == e.SortExpression)
                Session["fbrcxxInfosort"] = e.SortExpression + " desc";
            else
                Session["fbrcxxInfosort"] = e.SortExpression;
            BindData();
        }

        private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            BindData();
        }



    }
}
