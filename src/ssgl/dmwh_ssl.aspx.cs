/*
 * Lists, filters, edits in place, adds and deletes rows of the building table xg_ssgl_slw through
 * a single paged DataGrid. Every handler that changes data or grid state ends by calling BindData.
 * BindData rebuilds the query from the search box, reads the page index kept in Session["page"]
 * and rebinds. Page_Load binds only on the first request because the postback handlers rebind
 * themselves. UpdateCommand serves both editing a row and adding one, telling them apart by
 * EditItemIndex; on edit, the new code comes from one textbox and the row is matched by the value
 * of a second one.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using  Nsoft.Common;
using GmisData;
namespace Gmis.ssgl
{
    /// <summary>
    /// dmwh_ssl 的摘要说明。
    /// </summary>
    public class dmwh_ssl : PageBase
    {
        protected System.Web.UI.WebControls.Label lblNum;
        protected System.Web.UI.WebControls.LinkButton cmdRefresh;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
        /// <summary>
        /// Search text used by BindData as a prefix on code or name; it is read on every rebind,
        /// including those after edit or delete, not only when the search button is clicked.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtsslbhmc;
        protected System.Web.UI.WebControls.DataGrid dgData;
        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            if (!Page.IsPostBack)
                BindData();
        }

        /// <summary>
        /// Runs the query, writes the row count, applies the saved page index and binds. It never
        /// touches EditItemIndex, so callers set that before calling it.
        /// </summary>
        private void BindData()
        {
            //动态构造sql子句
            string sql;
            // The 1=1 lets the optional filter be appended with a leading and.
            sql = "select sslbh,sslmc,ssldz,bz from xg_ssgl_slw where 1=1";			
            // Prefix match on either column with single quotes doubled: typing A gives sslbh like
            // 'A%' or sslmc like 'A%', and O'B becomes 'O''B%'.
            if (txtsslbhmc.Text.Trim()!="")
                sql=sql+" and (sslbh like '"+txtsslbhmc.Text.Trim().Replace("'","''")+"%' or sslmc like '"+txtsslbhmc.Text.Trim().Replace("'","''")+"%')";

            DataView dv;
            // Only the first result table is used; its default view feeds both the count label and
            // the grid.
            dv = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sql).Tables[0].DefaultView;					
            //记数
            lblNum.Text = "信息共有：(" + dv.Count + ")条";
            //页面索引
            dgData.CurrentPageIndex= int.Parse(ts.IsNull(Session["page"],"0").ToString());

            dgData.DataSource = dv;
            // After a filter or delete shrinks the data, the saved page can lie past the end and
            // DataBind throws; the catch retries on PageCount-1, so with 3 pages it binds index 2.
            try
            {
               dgData.DataBind();
            }
            catch
            {
               dgData.CurrentPageIndex = dgData.PageCount-1;
               dgData.DataBind();
            }
        }

        /// <summary>
        /// Leaves edit mode without saving; an EditItemIndex of -1 means no row renders its edit
        /// template.
        /// </summary>
        private void dgData_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            dgData.EditItemIndex=-1;
            this.BindData(); //刷新列表
        }

        /// <summary>
        /// The index is the row's position on the current page; the rebind renders that row with
        /// its edit controls.
        /// </summary>
        private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            dgData.EditItemIndex=e.Item.ItemIndex;
            this.BindData(); //刷新列表
        }

        /// <summary>
        /// Saves either an edited row or a new one. With a row in edit mode the textboxes come from
        /// that row's edit template; otherwise they are the add boxes on the item that raised the
        /// command. Validation, the duplicate check, the SQL and the rebind run in that order, and
        /// any early return leaves the grid in its current mode.
        /// </summary>
        private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            TextBox txtsslbh;
            TextBox txtsslbh1;
            TextBox txtsslmc;
            TextBox txtldjc;
            TextBox txtbz;
            if(dgData.EditItemIndex>=0 && e.Item.ItemIndex>=0)
            {
                //先判断是否正确的行索引
                if(e.Item.ItemIndex<0 || e.Item.ItemIndex >= dgData.Items.Count)
                    return;
                // txtsslbh1 supplies the new code for SET, while the txtsslbh11 box supplies the
                // value matched in WHERE, which lets the code itself be changed.
                txtsslbh=(TextBox)e.Item.FindControl("txtsslbh1");
                txtsslbh1=(TextBox)e.Item.FindControl("txtsslbh11");		
                txtsslmc=(TextBox)e.Item.FindControl("txtsslmc1");
                txtldjc=(TextBox)e.Item.FindControl("txtssldz1");	
                txtbz=(TextBox)e.Item.FindControl("txtbz1");

            }
            else
            { //表示添加
                // In add mode both variables point at the same box, so only the insert path uses
                // them.
                txtsslbh=(TextBox)e.Item.FindControl("txtsslbh");
                txtsslbh1=(TextBox)e.Item.FindControl("txtsslbh");		
                txtsslmc=(TextBox)e.Item.FindControl("txtsslmc");
                txtldjc=(TextBox)e.Item.FindControl("txtssldz");	
                txtbz=(TextBox)e.Item.FindControl("txtbz");
            }
            //进行客户端验证
            if(txtsslbh.Text=="")
            {
                PageCtrl.ShowMessage(this,"宿舍楼编号不可为空!");
                return;
            }
            if(txtsslmc.Text=="")
            {
                PageCtrl.ShowMessage(this,"宿舍楼名称不可为空!");
                return;
            }
            try
            {
                string sql="";
                // Same test as above picks update or insert. The update trims sslbh, sslmc and
                // ssldz but not bz, and matches on the untrimmed key box.
                if(dgData.EditItemIndex>=0 && e.Item.ItemIndex>=0) //修改，生成修改sql
                    sql="update xg_ssgl_slw set sslbh='"+txtsslbh.Text.Trim().Replace("'","''")+"',sslmc='"+txtsslmc.Text.Trim().Replace("'","''")+"',ssldz='"+txtldjc.Text.Trim().Replace("'","''")+"',bz='"+txtbz.Text.Replace("'","''")+"' where sslbh='"+txtsslbh1.Text.Replace("'","''")+"'";
                else   //添加，生成添加sql
                {
                    
                    // On add, counts rows already holding the entered code and refuses the insert
                    // if there is at least one.
                    int result=int.Parse(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select  count(*) from xg_ssgl_slw where sslbh='"+txtsslbh.Text.Replace("'","''")+"'").ToString());
                    if(result>0)
                    {
                        PageCtrl.ShowMessage(this,"宿舍楼编号己经存在,请重新输入!");
                        return ;
                    }
                    else
                    {//没有则插入
                        // INSERT with SELECT of literal values adds exactly one row; values are
                        // untrimmed, with quotes doubled.
                        sql="insert into xg_ssgl_slw(sslbh,sslmc,ssldz,bz) select '"+txtsslbh.Text.Replace("'","''")+"','"+txtsslmc.Text.Replace("'","''")+"','"+txtldjc.Text.Replace("'","''")+"','"+txtbz.Text.Replace("'","''")+"'";
                    }
                }
                SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, sql);
            }
            catch(Exception ee)
            {
                // Any database error, including from the count query, becomes a message, and the
                // grid stays in edit mode because EditItemIndex is not reset.
                PageCtrl.ShowMessage(this,ee.Message);
                return;
            }
            //执行相关操作后，刷新表格
            dgData.EditItemIndex=-1;
            BindData();
        }

        /// <summary>
        /// Deletes by the code shown in the row's lblsslbh label, then rebinds; if the current page
        /// has emptied, BindData falls back to the last page.
        /// </summary>
        private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            //获取Label
            Label label=(Label) e.Item.FindControl("lblsslbh");
            //组合成删除的语句 
            string sql="delete xg_ssgl_slw where sslbh='"+ label.Text.Replace("'","''")+"'";
            //执行删除动作
            SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, sql);
            //数据作了更新动作后，重新绑定
            BindData();
        }

        private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            // Data rows have ItemIndex 0 or more; header, footer and pager items have -1 and get
            // no hover colours.
            if(e.Item.ItemIndex>=0)
            {
                e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
            }
            // Items without LinkButton1 return null and are skipped; where present, a false answer
            // to the browser confirm cancels the delete postback.
            LinkButton lb=(LinkButton)e.Item.FindControl("LinkButton1");
            if(lb!=null)
                lb.Attributes.Add("onclick","return confirm('确定要删除该宿舍楼吗?')");
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// Handlers are attached before base.OnInit, so they are in place before Load and the
        /// postback events fire.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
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
            this.dgData.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_CancelCommand);
            this.dgData.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_EditCommand);
            this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
            this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
            this.Image2.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image2_ServerClick);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            // BindData reads the index from Session["page"], so it must be stored there; the room
            // list page reads the same key, so paging here also moves its saved page.
            Session["page"]=e.NewPageIndex;
            BindData();
        }

        private void cmdRefresh_Click(object sender, System.EventArgs e)
        {
            // Writes a script that reloads the page at its own path with no query string, giving a
            // fresh non-postback request that Page_Load binds again.
            Response.Write("<script>location.href='"+Request.CurrentExecutionFilePath+"'</script>");
        }

        /// <summary>
        /// Search button: rebinds with whatever is in the search box.
        /// </summary>
        private void Image2_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            this.BindData();
        }

    }
}
