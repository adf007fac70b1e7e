/*
 * Lists messages for the logged-in user, with drpsearch choosing all, received or sent ones, and
 * supports sorting, paging and delete. BindData builds its query from the dropdown, applies the
 * sort and page index kept in session, and binds the grid. Each grid event updates session state
 * or data and then calls BindData. For every row, dgData_ItemDataBound replaces the sender id with
 * a name, blanks columns according to the same dropdown value, and fills in a reply count.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Nsoft.Common;
using GmisData;

namespace Gmis.brirezo
{
    /// <summary>
    /// 消息列表
    /// </summary>
    public class msglist : PageBase
    {
        protected System.Web.UI.WebControls.Label lblNum;
        protected System.Web.UI.WebControls.LinkButton lnkToExcel;
        protected System.Web.UI.WebControls.LinkButton cmdRefresh;
        protected System.Web.UI.WebControls.LinkButton cmdAdd;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.DataGrid dgData;
        protected System.Web.UI.WebControls.DropDownList drpsearch;
        protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // Binds only on the first request; on postbacks the query, sort, paging and delete
            // handlers do the rebinding.
            if (!Page.IsPostBack)
                BindData();
        }

        private void BindData()
        {
            string strSql = "";

            // Value 0 takes messages the user sent, received through message_jsr, or that have
            // fw='1'; value 1 drops those the user only sent; value 2 keeps only sent ones.
            switch(drpsearch.SelectedValue)
            {
                case "0":
                    strSql = "select * from message where fsr=@userid or (id in (select msgid from message_jsr where jsr=@userid) or fw='1')";
                    break;
                case "1":
                    strSql = "select * from message where id in (select msgid from message_jsr where jsr=@userid) or fw='1'";
                    break;
                case "2":
                    strSql = "select * from message where fsr=@userid";
                    break;
            }  
            DataSet ds = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strSql,
                new SqlParameter[] { new SqlParameter("@userid", Session["Gmis_LoginUserId"].ToString()) });
            DataView dv = ds.Tables[0].DefaultView;
            // Counts every matched row, not just the rows on the current page.
            lblNum.Text = "(共:" + dv.Table.Rows.Count.ToString() + "条)";
            // Shares Session["page"] with msgdetail, which reads this index but never writes it.
            dgData.CurrentPageIndex = Int32.Parse(ts.IsNull(Session["page"], "0").ToString());
            dv.Sort = ts.IsNull(Session["msglistsort"], "").ToString(); //排序
            dgData.PageSize = Int32.Parse(sPageSize); //每页行数
            dgData.DataSource = dv; //绑定数据
            // A stored page past the end makes binding throw, and the retry binds the last page.
            // Example: 25 rows at page size 10 with a stored index of 4 end on index 2.
            try
            {
                dgData.DataBind(); //绑定当前页
            }
            catch
            {
                dgData.CurrentPageIndex = dgData.PageCount - 1; //绑定最后一页
                dgData.DataBind(); //绑定当前页
            }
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
            this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
            this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
            this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            // Repeated clicks on one column alternate between "col" and "col desc"; the choice is
            // kept under msglistsort and used by BindData.
            if (ts.IsNull(Session["msglistsort"], "").ToString() == e.SortExpression)
                Session["msglistsort"] = e.SortExpression + " desc";
            else
                Session["msglistsort"] = e.SortExpression;
            BindData();
        }

        private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            // Stored in session so the index survives the rebind and later requests.
            Session["page"] = e.NewPageIndex;
            BindData();
        }

        private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            if (e.Item.ItemIndex > 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
            System.Web.UI.WebControls.LinkButton linkDel = (System.Web.UI.WebControls.LinkButton)e.Item.FindControl("linkDel");
            if (linkDel != null)
                linkDel.Attributes.Add("onclick", "return confirm('该记录可能已有回复消息，确定要删除该记录吗?')");
        }

        private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            if (e.Item.ItemType == System.Web.UI.WebControls.ListItemType.Item || e.Item.ItemType == System.Web.UI.WebControls.ListItemType.AlternatingItem)
            {     
                //状态及发送人
                DataRowView drv = (DataRowView)e.Item.DataItem; 
                string strSql=""; 
                strSql = "select * from sys_user where userid=@userid";
                DataSet ds=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strSql,
                    new SqlParameter[] { new SqlParameter("@userid", drv["fsr"].ToString()) });
                if (ds.Tables[0].Rows.Count != 0)
                   e.Item.Cells[1].Text =ds.Tables[0].Rows[0]["username"].ToString();
                // When the sender id also matches xj, that name overwrites the sys_user name
                // already placed in cell 1.
                strSql = "select * from xj where xh=@xh";
                DataSet ds1 = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strSql,
                    new SqlParameter[] { new SqlParameter("@xh", drv["fsr"].ToString()) });
                if (ds1.Tables[0].Rows.Count != 0)
                    e.Item.Cells[1].Text = ds1.Tables[0].Rows[0]["xm"].ToString(); 

                // Follows the same dropdown value as BindData: mode 0 blanks cells 5 and 6, mode 1
                // blanks cell 5, and mode 2 keeps both.
                switch (drpsearch.SelectedValue)
                {
                    case "0":
                        e.Item.Cells[5].Text = "";
                        e.Item.Cells[6].Text = ""; 
                        break;
                    case "1":
                          e.Item.Cells[5].Text = "";
                        break;
                    case "2":
                          break;
                } 
                // count(*) returns one row even for a message without replies, so Rows[0][0]
                // exists and shows 0. Together with the two name lookups, each row runs three
                // queries.
                strSql = "select count(*) from message_hf where msgid=@msgid";
                DataSet ds2 = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strSql,
                    new SqlParameter[] { new SqlParameter("@msgid", drv["id"].ToString()) });
                e.Item.Cells[4].Text = ds2.Tables[0].Rows[0][0].ToString(); 
            }
        }

        private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            BindData();
        }

        private void cmdAdd_Click(object sender, System.EventArgs e)
        {
            Response.Redirect("sendmsg.aspx");
        }

        private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            string strSql="";
            // Replies and recipient rows are removed before the message itself, so none is left
            // pointing at a removed id; the three deletes are separate calls, and if a later one
            // fails the earlier deletions remain.
            strSql = "delete from message_hf where msgid=@id"; 
            SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, strSql,
                new SqlParameter[] { new SqlParameter("@id", dgData.DataKeys[e.Item.ItemIndex].ToString()) });
            strSql = "delete from message_jsr where msgid=@id";
            SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, strSql,
                new SqlParameter[] { new SqlParameter("@id", dgData.DataKeys[e.Item.ItemIndex].ToString()) });
            strSql = "delete from message where id=@id";
            SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, strSql,
                new SqlParameter[] { new SqlParameter("@id", dgData.DataKeys[e.Item.ItemIndex].ToString()) });
            BindData();
        }
    }
}
