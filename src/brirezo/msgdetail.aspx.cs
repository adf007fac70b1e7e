/*
 * Shows one message, chosen by the id query value, marks it read for the logged-in user, and lets
 * that user add, edit, sort and delete replies to it. Page_Load loads the message and its replies
 * through BindData and then stamps the user's message_jsr row as read. It does this on every
 * request, postbacks included. The button and grid handlers change data or session state and then
 * call BindData again. txthfid carries edit state between postbacks: dgData_UpdateCommand fills it
 * with a reply id, and Button1_Click updates that reply when it is set and inserts a new one when
 * it is empty.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Nsoft.Common;
using GmisData;

namespace Gmis.brirezo
{
    /// <summary>
    /// 消息管理
    /// </summary>
    public class msgdetail : PageBase
    {
        protected System.Web.UI.WebControls.TextBox txtbt;
        protected System.Web.UI.WebControls.Button Button1;
        protected System.Web.UI.WebControls.Button Button2;
        protected System.Web.UI.WebControls.DataGrid dgData;
        protected System.Web.UI.HtmlControls.HtmlTable Table5;
        protected System.Web.UI.WebControls.TextBox txtfsr;
        protected System.Web.UI.WebControls.TextBox txthfbt;
        protected System.Web.UI.WebControls.TextBox txthfnr;
        protected System.Web.UI.WebControls.TextBox txthfid;
        protected System.Web.UI.WebControls.TextBox txtfsrxm;
        protected System.Web.UI.WebControls.TextBox txtnr;

        /// <summary>
        /// There is no IsPostBack check, so every button or grid postback rebinds here first and
        /// rewrites cksj with the current time; the event handler then runs and may call BindData a
        /// second time.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            if (ts.IsNull(Request.QueryString["id"], "").ToString() != "")
            {
                // Hidden before binding so that it stays hidden unless BindData finds at least one
                // reply and shows it again.
                Table5.Visible = false; 
                BindData();
                // Runs after BindData and matches only a message_jsr row where the current user is
                // a recipient; opening a message the user only sent updates no rows.
                SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "update message_jsr set ckbz='1',cksj=@cksj where msgid=@msgid and jsr=@jsr",
                    new SqlParameter[] {
                        new SqlParameter("@cksj", DateTime.Now.ToString()),
                        new SqlParameter("@msgid", ts.IsNull(Request.QueryString["id"], "").ToString()),
                        new SqlParameter("@jsr", Session["Gmis_LoginUserId"].ToString()) });
            }
        }

        private void BindData()
        {
            // The message is returned only when the user sent it, it has fw='1', or the user has a
            // message_jsr row for it; with no match the method returns early and leaves every
            // field and the grid as they were.
            DataSet pData = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from message where id=@id and (fsr=@userid or fw='1' or exists(select 1 from message_jsr where message_jsr.msgid=message.id and message_jsr.jsr=@userid))",
                new SqlParameter[] {
                    new SqlParameter("@id", ts.IsNull(Request.QueryString["id"], "").ToString()),
                    new SqlParameter("@userid", Session["Gmis_LoginUserId"].ToString()) });
            if (pData.Tables[0].Rows.Count == 0)
                return;
            txtbt.Text = pData.Tables[0].Rows[0]["bt"].ToString();
            txtnr.Text = pData.Tables[0].Rows[0]["nr"].ToString();
            txtfsr.Text = pData.Tables[0].Rows[0]["fsr"].ToString(); 
            string strSql = "";
            DataSet ds = new DataSet();
            // The sender id is looked up in two tables in turn; when both match, the xj name
            // assigned second wins, and when neither matches txtfsrxm keeps its earlier text.
            strSql = "select * from sys_user where userid=@userid";
            ds = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strSql,
                new SqlParameter[] { new SqlParameter("@userid", pData.Tables[0].Rows[0]["fsr"].ToString()) });
            if (ds.Tables[0].Rows.Count != 0)
                txtfsrxm.Text = ds.Tables[0].Rows[0]["username"].ToString(); 
            strSql = "select * from xj where xh=@xh";
            ds = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strSql,
                new SqlParameter[] { new SqlParameter("@xh", pData.Tables[0].Rows[0]["fsr"].ToString()) });
            if (ds.Tables[0].Rows.Count != 0)
                txtfsrxm.Text = ds.Tables[0].Rows[0]["xm"].ToString();        
                 
            // Only replies the user wrote (hfr) or received (fsr) are listed, newest hfsj first; a
            // non-empty sort kept in Session["msghfsort"] replaces that order.
            string str = "select * from message_hf where msgid=@msgid and (hfr=@userid or fsr=@userid) order by hfsj desc";
            DataSet dsmessage = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, str,
                new SqlParameter[] {
                    new SqlParameter("@msgid", ts.IsNull(Request.QueryString["id"], "").ToString()),
                    new SqlParameter("@userid", Session["Gmis_LoginUserId"].ToString()) });
            if (dsmessage.Tables[0].Rows.Count != 0)
            {
                Table5.Visible = true; 
                // Reads the same "page" session key that msglist's paging handler writes; this
                // page never sets it, so the list's current page index carries over to this grid.
                dgData.CurrentPageIndex = Int32.Parse(ts.IsNull(Session["page"], "0").ToString());
                dsmessage.Tables[0].DefaultView.Sort = ts.IsNull(Session["msghfsort"], "").ToString(); 
                dgData.PageSize = Int32.Parse(sPageSize); 
                dgData.DataSource = dsmessage.Tables[0].DefaultView; 
                // Binding throws when the page index is past the last page, and the retry binds
                // the last page instead. Example: 12 replies at page size 10 give 2 pages, so a
                // stored index of 5 falls back to index 1.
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
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
            this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
            this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
            this.Button1.Click += new System.EventHandler(this.Button1_Click);
            this.Button2.Click += new System.EventHandler(this.Button2_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        private void Button2_Click(object sender, System.EventArgs e)
        {
            Response.Write("<Script>window.close();</script>");
        }

        private void Button1_Click(object sender, System.EventArgs e)
        {
            string str = "";
            SqlParameter[] parms;
            // A non-empty txthfid means dgData_UpdateCommand loaded an existing reply, so that
            // reply is updated; otherwise a new reply row is inserted.
            if (txthfid.Text != "")
            {
                // Matches only when the current user wrote or received the reply, then makes that
                // user the writer and stores hfsj as the server's current time in string form.
                str = "update message_hf set bt=@bt,nr=@nr,hfr=@hfr,hfsj=@hfsj where id=@id and (hfr=@hfr or fsr=@hfr)";
                parms = new SqlParameter[] {
                    new SqlParameter("@bt", txthfbt.Text),
                    new SqlParameter("@nr", txthfnr.Text),
                    new SqlParameter("@hfr", Session["Gmis_LoginUserId"].ToString()),
                    new SqlParameter("@hfsj", DateTime.Now.ToString()),
                    new SqlParameter("@id", txthfid.Text) };
            }
            else
            {
                // The new reply is addressed to txtfsr, the message's sender, which BindData
                // filled in Page_Load before this handler ran.
                str = "insert into message_hf(msgid,bt,nr,hfr,hfsj,fsr) values(@msgid,@bt,@nr,@hfr,@hfsj,@fsr)";
                parms = new SqlParameter[] {
                    new SqlParameter("@msgid", ts.IsNull(Request.QueryString["id"], "").ToString()),
                    new SqlParameter("@bt", txthfbt.Text),
                    new SqlParameter("@nr", txthfnr.Text),
                    new SqlParameter("@hfr", Session["Gmis_LoginUserId"].ToString()),
                    new SqlParameter("@hfsj", DateTime.Now.ToString()),
                    new SqlParameter("@fsr", txtfsr.Text) };
            }
            SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, str, parms);
            // Clearing the id makes the next save insert a new reply instead of updating this one
            // again.
            txthfid.Text = "";
            txthfbt.Text = "";
            txthfnr.Text = "";
            BindData();
        }

        private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            // Clicking the same column toggles the order: the first click stores "bt", the second
            // "bt desc", and the third "bt" again, because "bt desc" no longer equals "bt".
            if (ts.IsNull(Session["msghfsort"], "").ToString() == e.SortExpression)
                Session["msghfsort"] = e.SortExpression + " desc";
            else
                Session["msghfsort"] = e.SortExpression;
            BindData();
        }

        private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            // The reply id comes from the grid's DataKeys at the clicked row's index.
            SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "delete from message_hf where id=@id",
                new SqlParameter[] { new SqlParameter("@id", dgData.DataKeys[e.Item.ItemIndex].ToString()) });
            BindData();
        }

        private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            // Header and footer rows have ItemIndex -1, and this test also leaves row 0 without
            // the hover colours.
            if (e.Item.ItemIndex > 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
            System.Web.UI.WebControls.LinkButton linkDel = (System.Web.UI.WebControls.LinkButton)e.Item.FindControl("linkDel");
            // Only rows whose template holds linkDel get the prompt; cancelling it stops the
            // delete postback.
            if (linkDel != null)
                linkDel.Attributes.Add("onclick", "return confirm('确定要删除该记录吗?')");
        }
        private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            // Each bound reply row runs two lookups, and cell 2 ends up with the xj name when that
            // table matches, otherwise with the sys_user name.
            if (e.Item.ItemType == System.Web.UI.WebControls.ListItemType.Item || e.Item.ItemType == System.Web.UI.WebControls.ListItemType.AlternatingItem)
            {     
                DataRowView drv = (DataRowView)e.Item.DataItem; 
                string strSql="";
                strSql = "select * from sys_user where userid=@userid";
                DataSet ds=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strSql,
                    new SqlParameter[] { new SqlParameter("@userid", drv["hfr"].ToString()) });
                if (ds.Tables[0].Rows.Count != 0)
                   e.Item.Cells[2].Text =ds.Tables[0].Rows[0]["username"].ToString();
                strSql = "select * from xj where xh=@xh";
                DataSet ds1 = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strSql,
                    new SqlParameter[] { new SqlParameter("@xh", drv["hfr"].ToString()) });
                if (ds1.Tables[0].Rows.Count != 0)
                    e.Item.Cells[2].Text = ds1.Tables[0].Rows[0]["xm"].ToString(); 
            }
        }

        private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            string str = "";
            str = "select * from message_hf where id=@id";
            DataSet pData = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, str,
                new SqlParameter[] { new SqlParameter("@id", dgData.DataKeys[e.Item.ItemIndex].ToString()) });
            // Fills the reply editor and sets txthfid, which switches Button1_Click to update
            // mode; this query has no user filter, but the later update has one.
            if (pData.Tables[0].Rows.Count != 0)
            {
                txthfbt.Text = pData.Tables[0].Rows[0]["bt"].ToString();
                txthfnr.Text = pData.Tables[0].Rows[0]["nr"].ToString();
                txthfid.Text = pData.Tables[0].Rows[0]["id"].ToString(); 
            }
        }
    }
}
