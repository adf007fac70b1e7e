/*
 * Lists students who have a row in xw_lwktbgsqb, with their proposal date from py_ktbg and a
 * status column, filtered by the SearchYx and SearchNj controls and a student number. BuildSQL
 * builds the query and BindData binds it; cmdQuery, paging, UpdateCommand and DeleteCommand all
 * call BindData. The first load only fills the two search controls, so the grid stays empty until
 * a query runs. UpdateCommand saves a date for one student by inserting or updating that student's
 * py_ktbg row, and DeleteCommand removes the row. The current page is kept in Session["page"], the
 * same key the batch page in this document uses.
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
    public class py_ktbg : PageBase
    {
        protected System.Web.UI.WebControls.Label lblNum;
        protected System.Web.UI.WebControls.DataGrid dgData;
        protected System.Web.UI.WebControls.TextBox txtxh;
        protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
        protected System.Web.UI.WebControls.LinkButton cmdRefresh;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected SearchYx SearchYx1;
        protected SearchNj SearchNj1;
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
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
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
            SearchYx1.BindDrop(false);
            this.SearchNj1.BindDrop(false);
        }
        /// <summary>
        /// Restores the page index from Session["page"], defaulting to 0. lblNum counts every
        /// matching row, not only those on the current page.
        /// </summary>
        private void BindData()
        {

            DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, BuildSQL()).Tables[0].DefaultView;
            lblNum.Text = "(共:" + dv.Table.Rows.Count.ToString() + "人)";
            dgData.CurrentPageIndex = int.Parse(PageBase.ts.IsNull(Session["page"], "0").ToString());
            dgData.DataSource = dv;
            // If the stored page is past the last page, for instance because a new filter returns
            // fewer rows, binding throws and the grid rebinds on its last page.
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
        /// Doubles each single quote so the value can sit inside a quoted SQL literal; null stays
        /// null.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// "where 1=1" lets each optional filter begin with " and", and a filter is added only for
        /// a non-empty value. sfkt becomes '未开题' when ktrq is null or empty and '己开题' otherwise.
        /// Style 120 with varchar(10) formats ktrq as yyyy-mm-dd.
        /// </summary>
        public string BuildSQL()  //查询所要的记录
        {
            //检索开题报告
            string strsql = "select a.xh,a.xm,b.xsmc,c.zymc zymc,convert(varchar(10),d.ktrq,120) ktrq, case when (d.ktrq ='' or d.ktrq is null) then '未开题' else '己开题' end sfkt from";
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
            if (txtxh.Text.Trim() != "")
            {
                strsql = strsql + " and a.xh='" + SqlText(txtxh.Text) + "'";
            }
            // Only students with a row in xw_lwktbgsqb are listed, whatever the other filters.
            strsql += " and a.xh in(select xh from xw_lwktbgsqb)";
            return strsql + " order by a.xh";
        }
        /// <summary>
        /// Keeping the index in the session lets later binds from a query, update or delete stay on
        /// the chosen page.
        /// </summary>
        private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            Session["page"] = e.NewPageIndex;
            this.BindData();

        }

        /// <summary>
        /// Only data rows, which have ItemIndex 0 or more, get the hover colours. The confirm on
        /// LinkButton1 cancels the delete postback unless the user accepts.
        /// </summary>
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
        /// The student number is read from the row's third cell, so the grid's columns must keep it
        /// there.
        /// </summary>
        private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            string strxh = e.Item.Cells[2].Text;
            SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "delete from py_ktbg where xh=@xh", new SqlParameter("@xh", strxh));
            this.BindData();
        }

        /// <summary>
        /// In data rows, the checkbox is disabled when the fifth cell reads '己开题' and enabled
        /// otherwise.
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
                        if (e.Item.Cells[4].Text == "己开题")
                        {
                            chk.Enabled = false;
                        }
                        else
                        {
                            chk.Enabled = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Accepts the date only when DateTime.Parse succeeds and the text has neither 年 nor 日
        /// after its first character. So 2005-01-01 passes, while 2005年1月1日 is rejected even if it
        /// parses. Any failure writes an alert script and stops.
        /// </summary>
        private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            TextBox txtktrq = new TextBox();
            txtktrq = (TextBox)e.Item.FindControl("txtktrq");
            if (txtktrq !=null)
            {
                if (txtktrq.Text.Trim() == "")
                {
                    PageCtrl.ShowMessage(this, "开题日期不可以为空!");
                    return;
                }
                else
                {
                    try
                    {
                        DateTime d1 = DateTime.Parse(txtktrq.Text.Trim());
                        string strd1 = d1.ToString("yyyy-MM-dd");

                        if (txtktrq.Text.IndexOf("年") > 0)
                            throw new Exception();
                        if (txtktrq.Text.IndexOf("日") > 0)
                            throw new Exception();
                    }
                    catch
                    {
                        this.Response.Write("<script>alert('请输入正确的日期格式,如(2005-01-01)');</script>");
                        return;
                    }
                // Without a proposal row the student gets one only when the application passed,
                // as py_ktbg_yx checks before it inserts.
                if (PageBase.ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select isnull(sftg,'0') from xw_lwktbgsqb where xh=@xh and not exists(select 1 from py_ktbg where xh=@xh)", new SqlParameter("@xh", e.Item.Cells[2].Text)), "").ToString() == "0")
                {
                    // The scalar has a value only when the student has an application row and no
                    // py_ktbg row. A student who already has a py_ktbg row therefore reaches the
                    // update without this check.
                    PageCtrl.ShowMessage(this, "学号为：" + e.Item.Cells[2].Text + "的学生，开题申请未审核通过，不可以开题!");
                    return;
                }
                // Upserts on the student number and stores the trimmed text as entered.
                SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "if exists(select 1 from py_ktbg where xh=@xh) update py_ktbg set ktrq=@ktrq where xh=@xh else insert into py_ktbg(xh,ktrq) values(@xh,@ktrq)",
                    new SqlParameter("@ktrq", txtktrq.Text.Trim()), new SqlParameter("@xh", e.Item.Cells[2].Text));
                // Rebinding before the alert shows the saved date in the grid.
                this.BindData();
                this.Response.Write("<script>alert('修改成功!');</script>");              
                }
            }          

        }
    }
}
