/*
 * Lists rows from the xj table that pass fixed status and xsfl filters, optionally narrowed by
 * conditions typed against xh and xm, in a paged, sortable DataGrid. The page index and sort
 * expression are kept in Session so they survive postbacks. Every handler (refresh, query, paging,
 * sorting, delete) ends by calling BindData, which rebuilds the SQL from the current control
 * values, runs it and rebinds the grid. Adding redirects to pts.aspx, and deleting passes the
 * first cell's text to LogicLayer.Student2.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Gmis.StudentRecords
{
    public class ptslist : Belbedor.Common.PageBase
    {
        protected Label lblNum;
        protected LinkButton cmdRefresh;
        protected LinkButton cmdAdd;
        protected HyperLink lnkExit;
        protected HtmlInputImage cmdQuery;
        protected TextBox txtxmvalue;
        protected DropDownList drpCode2;
        protected TextBox txtxhValue;
        protected DropDownList drpCode1;
        protected DataGrid dgData;

        private void Page_Load(object sender, EventArgs e)
        {
            //在此处放置用户代码以初始化页面
            if (!Page.IsPostBack)
            {
                BindData();
            }
        }

        private void BindData()
        {
            // Every matching row is fetched on each bind; paging and sorting then happen in memory
            // on the DataView, not in the query.
            DataTable dt = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, BuildSQL()).Tables[0];
            DataView dv = dt.DefaultView;
            // The count is the full row count before paging, not the number of rows on the current
            // page.
            lblNum.Text = "(共:" + dv.Table.Rows.Count.ToString() + "人)";

            dgData.CurrentPageIndex = int.Parse((ts.IsNull(Session["page"], "0")).ToString());
            dv.Sort = (ts.IsNull(Session["ptslistsort"], "")).ToString();
            dgData.PageSize = int.Parse(sPageSize);
            dgData.DataSource = dv;
            // If the stored page index is past the end, for example index 2 after a narrower query
            // leaves only 2 pages, DataBind throws and the retry binds the last page, PageCount -
            // 1 = 1.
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

        public string BuildSQL()
        {
            
            // Conversion style 120 gives yyyy-mm-dd hh:mi:ss, and varchar(10) keeps only the
            // yyyy-mm-dd part.
            string sqlstr = "select xh,xm,xb,rxrq=convert(varchar(10),rxrq,120),gzdw,lxdh  from xj";
            // A row passes when status is NULL, '1' or empty, and xsfl starts with '4'.
            sqlstr = sqlstr + " where (isnull(status,'1')='1' or status='') and left(xsfl,1)='4'";
            if (txtxhValue.Text != "")
            {
                // The dropdown value is used as the comparison operator, and single quotes in the
                // typed text are doubled. When the operator contains "like", the text is wrapped
                // for a substring match: operator "like" with text "12" appends " and xh like
                // '%12%'".
                sqlstr = sqlstr + " and xh " + drpCode1.SelectedValue + ((drpCode1.SelectedValue.IndexOf("like") >= 0) ? " '%" : " '") + txtxhValue.Text.Replace("'", "''") + ((drpCode1.SelectedValue.IndexOf("like") >= 0) ? "%'" : " '");
            }
            if (txtxmvalue.Text != "")
            {
                // Same construction as the xh condition, using drpCode2 against xm.
                sqlstr = sqlstr + " and xm " + drpCode2.SelectedValue + ((drpCode2.SelectedValue.IndexOf("like") >= 0) ? " '%" : " '") + txtxmvalue.Text.Replace("'", "''") + ((drpCode2.SelectedValue.IndexOf("like") >= 0) ? "%'" : " '");
            }
           
            return sqlstr;
        }

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的.
            //
            InitializeComponent();
            base.OnInit(e);
        }
		
        // <summary>
        // 设计器支持所需的方法 - 不要使用代码编辑器 
        // 修改此方法的内容.
        // </summary>
        private void InitializeComponent()
        {    
            this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
            this.cmdAdd.Click += new EventHandler(cmdAdd_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
            this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        private void cmdRefresh_Click(object sender, EventArgs e)
        {
            BindData();
        }

        void cmdAdd_Click(object sender, EventArgs e)
        {
            Response.Redirect("pts.aspx");
        }
        private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
        {
            Session["page"] = e.NewPageIndex;
            BindData();
        }
        private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
            // Returning false from the confirm cancels the postback, so DeleteCommand only fires
            // when the user accepts.
            LinkButton btn = (LinkButton)e.Item.FindControl("LinkButton1");
            if (btn != null)
            {
                btn.Attributes.Add("onclick", "return confirm('确定要删除该记录吗?')");
            }
        }

        private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
        {
            // Clicking the same column twice switches to descending. A third click compares "col
            // desc" with "col", finds no match and returns to ascending.
            if ((ts.IsNull(Session["ptslistsort"], "")).ToString() == e.SortExpression)
                Session["ptslistsort"] = e.SortExpression + " desc";
            else
                Session["ptslistsort"] = e.SortExpression;

            BindData();
        }

        private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            BindData();
        }

        private void dgData_DeleteCommand(object source, DataGridCommandEventArgs e)
        {
            // The identifier is the rendered text of the first grid column, so that column must
            // display the key that Delete receives.
            string id = e.Item.Cells[0].Text;
            new LogicLayer.Student2().Delete(id);
            BindData();
        }
    }


}
