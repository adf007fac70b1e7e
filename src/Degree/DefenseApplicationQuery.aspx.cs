/*
 * Lists defense records joined with their student rows, filtered by department, xh and a date or
 * date range on lwdbrq, and lets a row be deleted or opened in an edit page. Search text, page
 * index and sort order live in Session. cmdQuery stores the criteria and Page_Load restores them
 * on a fresh load. Every handler ends in BindData, which rebuilds the query through BuildSQL and
 * rebinds the grid.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using Nsoft.Common;

namespace Gmis.Degree
{
    public class DefenseApplicationQuery : Nsoft.Common.PageBase
    {
        protected System.Web.UI.WebControls.Label lblNum;
        protected System.Web.UI.WebControls.LinkButton cmdRefresh;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.DataGrid dgData;
        protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
        protected System.Web.UI.WebControls.TextBox txtxh;
        protected System.Web.UI.WebControls.TextBox txtdbrq;
        protected System.Web.UI.WebControls.TextBox txtdbrq1;
        protected SearchYx SearchYx1;

        private void Page_Load(object sender, System.EventArgs e)
        {
            //在此处放置用户代码以初始化页面
            if(!this.IsPostBack)
            {
                txtxh.Text=ts.IsNull(Session["xsdbsqxxSearch_xh"],"").ToString();
                txtdbrq.Text=ts.IsNull(Session["xsdbsqxxSearch_dbrq"],"").ToString();
                txtdbrq1.Text=ts.IsNull(Session["xsdbsqxxSearch_dbrq1"],"").ToString();			
                BindDrop();
                BindData();
            }
        }

        private static string SqlEscape(string value)
        {
            // Doubles each single quote so the value stays inside its quoted SQL literal: a'b
            // becomes a''b, and null becomes an empty string.
            return value==null?"":value.Replace("'","''");
        }

        private void BindDrop()
        {
            SearchYx1.BindDrop(true);

        }

        private void BindData()
        {
            DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),   CommandType.Text,BuildSQL()).Tables[0];
            // The stored index can point past the last page once the result shrinks, and DataBind
            // then throws; the catch retries on the last page. With 25 rows at ten per page there
            // are pages 0 to 2, so a stored 5 becomes 2.
            dgData.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["page"],"0").ToString());	
            lblNum.Text="(共"+dt.Rows.Count.ToString()+"条)";
            dt.DefaultView.Sort=ts.IsNull(this.Session["xsdblwxsort"],"").ToString();
            dgData.DataSource=dt.DefaultView;
            try
            {
                dgData.DataBind();
            }
            catch
            {
                dgData.CurrentPageIndex=dgData.PageCount-1;
                dgData.DataBind();
            }
        }


        public string BuildSQL()
        {

            // "1=1" lets each optional filter below start with " and".
            string sql = "select b.xh,b.xm,yxmc=(select xsmc from py_xs where xsbh=b.yxsh),a.lwtm,a.dbdd from xj_dblwxxb a,xj b where a.xh=b.xh and 1=1";
             
            if (SearchYx1.yxValue!="")
                sql=sql+" and b.yxsh='"+SqlEscape(SearchYx1.yxValue)+"'";
            // The emptiness test trims, but the untrimmed text is what is matched against a.xh.
            if (txtxh.Text.Trim()!="")
                sql=sql+" and a.xh='"+SqlEscape(txtxh.Text)+"'";
            // txtdbrq alone gives an exact match on lwdbrq, both boxes give an inclusive between,
            // and txtdbrq1 alone adds no date filter.
            if (txtdbrq.Text.Trim()!="")
    		{
                if(txtdbrq1.Text.Trim()=="")
                    sql=sql+" and lwdbrq='"+SqlEscape(txtdbrq.Text)+"'";
                else
                sql=sql+" and lwdbrq between '"+SqlEscape(txtdbrq.Text)+"' and '"+SqlEscape(txtdbrq1.Text)+"'";

            }

            
            return sql;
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
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
            this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
            this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        private void cmdRefresh_Click(object sender, System.EventArgs e)
        {
            BindData();
        }

        private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            this.Session["page"]=e.NewPageIndex;
            BindData();
        }

        private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            // Header, footer and pager items have ItemIndex -1, so only data rows get the hover
            // colours.
            if(e.Item.ItemIndex>=0)
            {
                e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
            }
            LinkButton l=(LinkButton)e.Item.FindControl("LinkButton2");
            if(l!=null)
                l.Attributes.Add("onclick","return confirm('是否确定删除该记录，确定吗?')");
		
        }

        private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            // The same column clicked twice flips to descending: "xh" then "xh desc". A third
            // click compares "xh desc" with "xh", finds them different and returns to "xh".
            if(ts.IsNull(this.Session["xsdblwxsort"],"").ToString()==e.SortExpression)
                this.Session["xsdblwxsort"]=e.SortExpression+" desc";
            else
                this.Session["xsdblwxsort"]=e.SortExpression;
            BindData();
        }

        private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Only xh and the two dates are saved; the department choice is not.
            this.Session["xsdbsqxxSearch_xh"]=txtxh.Text;
            this.Session["xsdbsqxxSearch_dbrq"]=txtdbrq.Text;
            this.Session["xsdbsqxxSearch_dbrq1"]=txtdbrq1.Text;
            BindData();
        }

        private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            // The xh is read from the grid's second cell, and every xj_dblwxxb row with that xh is
            // deleted.
            SqlData.ExecuteNonQuery(DbConfig.GetSetting(),   CommandType.Text, "delete from xj_dblwxxb where xh='"+SqlEscape(e.Item.Cells[1].Text)+"'");       
            this.BindData();
        }

        private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            // Response.Redirect ends the request with a ThreadAbortException, which is raised
            // again after this empty catch, so the redirect still happens. Database errors are
            // swallowed and leave the page as it was.
            try
            {
                // The last character of the student's xsfl picks the edit page: "0" or "2" opens
                // EditdbxxInfo.aspx, and anything else opens EditdbxxInfo_bs.aspx. The scalar is
                // queried once for each comparison.
                if(ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),   CommandType.Text, "select right(xsfl,1) from xj where xh='"+SqlEscape(e.Item.Cells[1].Text)+"'"),"").ToString()=="0" ||ts.IsNull( SqlData.ExecuteScalar(DbConfig.GetSetting(),  CommandType.Text, "select right(xsfl,1) from xj where xh='"+SqlEscape(e.Item.Cells[1].Text)+"'"),"").ToString()=="2")
            	Response.Redirect("EditdbxxInfo.aspx?xh="+e.Item.Cells[1].Text+"&user=cx");
            	else
            	Response.Redirect("EditdbxxInfo_bs.aspx?xh="+e.Item.Cells[1].Text+"&user=cx");
            }
            catch{}
        }
    }
}
