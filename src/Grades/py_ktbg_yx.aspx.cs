/*
 * Lists students who have a row in xw_lwktbgsqb with their proposal status, filtered by SearchYx,
 * SearchNj and either one student number or a range. It also starts proposals for checked students
 * in one batch. BuildSQL builds the query, and BindData binds it using the page size from
 * PageBase.sPageSize and the page index in Session["page"]; paging, querying, deleting and the
 * batch button all rebind. btnkt_Click gets the checked student numbers through GetChkID and
 * checks each for an approved application before inserting any. It then inserts a py_ktbg row
 * dated today for each student inside one transaction.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using Nsoft.Common;

namespace Gmis.Grades
{
    /// <summary>
    /// 开题报告管理
    /// </summary>
    public class py_ktbg_yx : PageBase
    {
	protected System.Web.UI.WebControls.Label lblNum;
        protected System.Web.UI.WebControls.DataGrid dgData;
        protected System.Web.UI.WebControls.LinkButton cmdRefresh;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
	protected System.Web.UI.WebControls.LinkButton btnkt;	
	protected SearchNj SearchNj1;
	protected System.Web.UI.WebControls.TextBox txtxh1;
	protected System.Web.UI.WebControls.TextBox txtxh;
	protected SearchYx SearchYx1;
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
        /// 设计器支持所需的方法 － 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
	    this.btnkt.Click += new System.EventHandler(this.btnkt_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
            this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
	    this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);                              
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            if (!Page.IsPostBack) //不是POST回来的,初始显示
            {
                BindDrop();
            }
        }
        private void BindDrop()
        {
            SearchYx1.BindDrop(true);
            this.SearchNj1.BindDrop(true);
        }
        /// <summary>
        /// Page size is set before binding so the stored page index is measured against it. A page
        /// past the end makes DataBind throw, and the grid falls back to its last page.
        /// </summary>
        private void BindData()
        {

            DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, BuildSQL()).Tables[0].DefaultView;
            lblNum.Text = "(共:" + dv.Table.Rows.Count.ToString() + "人)";
            dgData.CurrentPageIndex = int.Parse(PageBase.ts.IsNull(Session["page"], "0").ToString());
            dgData.PageSize = int.Parse(PageBase.sPageSize);
            dgData.DataSource = dv;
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

        /// <summary>
        /// Doubles single quotes so the value can go inside a quoted SQL literal; null stays null.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        public string BuildSQL()  //查询所要的记录
        {
            //检索开题报告
            string strsql = "select a.xh,a.xm,b.xsmc,c.zymc,convert(varchar(10),d.ktrq,120) ktrq, case when (d.ktrq ='' or d.ktrq is null) then '未开题' else '己开题' end sfkt from";
            strsql += " xj a left join py_xs b on a.yxsh=xsbh left join v_zy c";
            strsql += " on left(a.xsfl,1)+a.zydm=c.id left join py_ktbg d on a.xh=d.xh where 1=1";
            if (this.SearchYx1.yxValue  != "")
            {
                strsql = strsql + " and a.yxsh='" + SqlText(this.SearchYx1.yxValue) + "'";
            }
            if (SearchNj1.njValue != "")
            {
                strsql = strsql + " and a.nj='" + SqlText(SearchNj1.njValue) + "'";
            }
            // With only the first box filled, the match is exact. With both filled, it is an
            // inclusive string range: 2005001 and 2005050 give a.xh >= '2005001' and a.xh <=
            // '2005050'. The second box alone adds no filter.
            if (txtxh.Text.Trim() != "")
            {
                if (txtxh1.Text.Trim() == "")
                {
                    strsql = strsql + " and a.xh ='" + SqlText(txtxh.Text.Trim()) + "'";
                }
                else
                {
                    strsql = strsql + " and a.xh >='" + SqlText(txtxh.Text.Trim()) + "' and a.xh<= '" + SqlText(txtxh1.Text) + "'";
                }
            }
            // Restricts the list to students with a row in xw_lwktbgsqb.
            strsql += " and a.xh in(select xh from xw_lwktbgsqb)";
            return strsql + " order by a.xh";
        }
        private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            Session["page"] = e.NewPageIndex;
            this.BindData();

        }

        private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            if (e.Item.ItemIndex >= 0)
            {
                //鼠标经过时，行背景色变 
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
                //鼠标移开时，行背景色变 
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
            LinkButton lnkDel = (LinkButton)e.Item.FindControl("LinkButton1");
            if (lnkDel != null)
                lnkDel.Attributes.Add("onclick", "return confirm('确定要删除该记录吗?')");
        }

        private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            this.BindData();
        }

        /// <summary>
        /// On this page the student number sits in the fourth cell, one column to the right of the
        /// other proposal page.
        /// </summary>
        private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            string strxh = e.Item.Cells[3].Text;
            SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "delete from py_ktbg where xh=@xh", new SqlParameter("@xh", strxh));
            this.BindData();
        }

	//获取选中项的学号信息
	private string GetChkID()
	{

            // Walks only the rows of the current page and joins the fourth cell of each checked
            // row with commas, then drops the trailing comma. Checked rows 2005001 and 2005003
            // give "2005001,2005003", and no checked rows give "".
            int i = 0;
            //获取详细信息
            string strID = "";
            for (i = 0; i < dgData.Items.Count; i++)
            {
                DataGridItem li = dgData.Items[i];
                CheckBox chkSelect = (CheckBox)li.FindControl("chkSel");
                if (chkSelect.Checked)
                {
                    strID = strID + li.Cells[3].Text + ",";
                }
            }
            if (strID != "")
            {
                strID = strID.Substring(0, strID.Length - 1);
            }
            return strID;
	}

        /// <summary>
        /// A row whose sixth cell reads '己开题' already has a date, so its checkbox is disabled and
        /// the row cannot be picked for a new batch.
        /// </summary>
        private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
            {
                CheckBox chk = (CheckBox)e.Item.FindControl("chkSel");
                if (chk != null)
                {
                    for (int i = 0; i <= dgData.Items.Count; i++)
                    {
                        if (e.Item.Cells[5].Text == "己开题")
                        {
                            chk.Enabled = false;
                        }
						else
						{chk.Enabled=true;}
                    }
                }
            }
        }
	private void btnkt_Click(object sender, System.EventArgs e)
        {
            string strid = "";
            strid = GetChkID();
            // An empty selection still splits into one empty element, so the empty-string test
            // below has to run before the array is used.
            string[] xh = strid.Split(',');
            //打开数据库
            System.Data.SqlClient.SqlConnection conn=new System.Data.SqlClient.SqlConnection (GmisData.DbConfig.GetSetting());
	          conn.Open();
            // The transaction is opened before the selection is tested. The empty branch only
            // closes the connection.
            System.Data.SqlClient.SqlTransaction myTrans =conn.BeginTransaction();
            if (strid == "")
            {
                this.Response.Write("<SCRIPT>alert('请选择学生!')</SCRIPT>");
                conn.Close();
            }
            else
            {
                try
                {
                    // The approval check runs on its own connection outside the transaction, and a
                    // null result counts as "0" through the IsNull default. The first unapproved
                    // student stops the whole batch before any insert. The return still passes
                    // through finally, which closes the connection.
                    for (int i = 0; i < xh.Length; i++)
                    {
                        //检查学生是否通过开题申请
                        if (PageBase.ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), System.Data.CommandType.Text, "select sftg from xw_lwktbgsqb where xh=@xh", new SqlParameter("@xh", xh[i])), "0").ToString() == "0")
                        {
                            PageCtrl.ShowMessage(this, "学号为：" + xh[i] + "的学生，开题申请未审核通过，不可以开题!");
                            return;
                        }
                    }

                    #region 插入开题信息表
                    // Each insert is positional, so py_ktbg's columns must be the student number
                    // and then the date. The date is today's, formatted yyyy-MM-dd.
                    for (int i = 0; i < xh.Length; i++)
                    {
                     SqlData.ExecuteNonQuery(myTrans, CommandType.Text, "insert into py_ktbg values(@xh,@ktrq)",
                         new SqlParameter("@xh", xh[i]), new SqlParameter("@ktrq", DateTime.Now.ToString("yyyy-MM-dd")));
                    }
                    #endregion
                    // The commit runs only after every insert has succeeded. An exception from any
                    // insert rolls back all rows written by this click and shows its message as an
                    // alert.
                    myTrans.Commit();
                    this.BindData();
                }
                catch (Exception ex)
                {
                    myTrans.Rollback();
                    this.Response.Write("<script language=javascript>alert('发生错误," + PageBase.ts.StringToAlert(ex.Message) + "');</script>");
                }
                finally
                {
                    conn.Close();
                }
            }
           
        }
    }
}
