/*
 * Lists each supervisor who has at least one student with status '1', along with the specialty
 * name and counts of those students by years since enrollment, and can export the same figures to
 * Excel. BuildSQL supplies the grid query and BindData runs it. BindData then reapplies the page
 * index and sort order kept in Session, so every paging or sorting handler writes Session first
 * and then calls BindData. lnkToExcel_Click runs a parallel query with display column names and
 * passes the table to DataTable2Excel, which writes it as the entire response.
 */
namespace Gmis.Scheduling
{
    using GmisData;
    using Nsoft.Common;
    using System;
    using System.Data;
    using System.IO;
    using System.Text;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    /// <summary>
    ///SupervisorSummaryPage 的摘要说明。
    /// </summary>
    public class SupervisorSummaryPage : PageBase
    {
        protected Label lblNum;
        protected HyperLink lnkExit;
        protected DataGrid dgData;

        protected DropDownList DropDownDepartment;
        protected DropDownList drods;
        protected LinkButton lnkToExcel;
        protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;

        private void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
                BindData();
        }

        /// <summary>
        /// Rebinds from scratch on each call. Page index and sort live only in Session, under the
        /// keys "page" and "dssdxssearchsort", which dssdxsSearch in this document also reads and
        /// writes, so a value set on one page is picked up by the other.
        /// </summary>
        private void BindData()
        {
            #region 绑定数据

            DataView dvData = null;

            // The label counts every row of the result, not only those on the current page.
            dvData = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, BuildSQL()).Tables[0].DefaultView;
            lblNum.Text = "(共:" + dvData.Table.Rows.Count.ToString() + "条)";

            #region 绑定数据
            dgData.CurrentPageIndex = int.Parse(ts.IsNull(Session["page"], "0").ToString());

            dvData.Sort = ts.IsNull(Session["dssdxssearchsort"], "").ToString();

            dgData.DataSource = dvData;
            try
            {
                dgData.DataBind();
            }
            catch
            {
                // DataBind throws when the restored page index is past the end, for example index
                // 4 restored for a result that now fills 3 pages. The retry binds the last page
                // instead.
                dgData.CurrentPageIndex = dgData.PageCount - 1;
                dgData.DataBind();
            }

            #endregion

            #endregion
        }

        /// <summary>
        /// Builds the query from fixed text with no user input. Each year column subtracts the
        /// four-character year of rxrq from that of getdate(), both formatted with style 120
        /// (yyyy-mm-dd). A difference of 0 or 1 is summed into y1, 2 goes to y2 and 3 to y3, so a
        /// student whose enrollment year is two below the current year is counted in y2. xszs
        /// counts all status '1' students of the supervisor, so differences of 4 or more show up
        /// only there.
        /// </summary>
        public string BuildSQL()
        {
            string str;
            str = "select b.mc as zymc,a.dsxm,";

            str += "y1=(select count(xh) from xj where convert(int,left(convert(varchar(10),getdate(),120),4))-convert(int,left(convert(varchar(10),rxrq,120),4))=0 and dsbh=a.dsbh and status='1')+";

            str += "(select count(xh) from xj where convert(int,left(convert(varchar(10),getdate(),120),4))-convert(int,left(convert(varchar(10),rxrq,120),4))=1 and dsbh=a.dsbh and status='1'),";

            str += "y2=(select count(xh) from xj where convert(int,left(convert(varchar(10),getdate(),120),4))-convert(int,left(convert(varchar(10),rxrq,120),4))=2 and dsbh=a.dsbh and status='1'),";

            str += "y3=(select count(xh) from xj where convert(int,left(convert(varchar(10),getdate(),120),4))-convert(int,left(convert(varchar(10),rxrq,120),4))=3 and dsbh=a.dsbh and status='1'),";

            str += "xszs=(select count(xh) from xj where status='1' and dsbh=a.dsbh)";

            // The IN filter drops supervisors with no status '1' student, and rows are ordered by
            // specialty name.
            str += " from xk_dsxx a,py_zy b where a.cszym=b.zydm and dsbh in(select dsbh from xj where status='1') order by b.mc";

            return str;
        }

        #region Web 窗体设计器生成的代码

        protected override void OnInit(EventArgs e)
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
            this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
            this.dgData.ItemCreated += new DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.SortCommand += new DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.dgData.PageIndexChanged += new DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        private void cmdRefresh_Click(object sender, EventArgs e)
        {
            BindData();
        }

        //翻页
        private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
        {
            //改变当前页码

            #region 改变当前页码
            Session["page"] = e.NewPageIndex;

            #endregion

            BindData();

        }

        /// <summary>
        /// 动态添加鼠标事件
        /// </summary>
        private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            // Header, footer and pager items have ItemIndex -1, so only data rows get the hover
            // colour.
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
        }

        #region 排序

        private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
        {
            // If the stored sort is this column, it switches to descending. Any other stored
            // value, including "col desc" for the same column, resets it to ascending, so repeated
            // clicks alternate.
            if (ts.IsNull(Session["dssdxssearchsort"], "").ToString() == e.SortExpression)
                Session["dssdxssearchsort"] = e.SortExpression + " desc";
            else
                Session["dssdxssearchsort"] = e.SortExpression;

            BindData();
        }
        #endregion

        private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            BindData();
        }

        private void drozt_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            BindData();
        }

        private void lnkToExcel_Click(object sender, System.EventArgs e)
        {
            // Same counting rules as BuildSQL but with display column names, plus trailing
            // empty-string columns that appear blank in the spreadsheet. Both queries have to
            // change together.
            string strSql = "select b.mc as 专业名称,a.dsxm as 指导教师,";
            strSql += "指导研一学生数=(select count(xh) from xj where convert(int,left(convert(varchar(10),getdate(),120),4))-convert(int,left(convert(varchar(10),rxrq,120),4))=0 and dsbh=a.dsbh and status='1')+";
            strSql += "(select count(xh) from xj where convert(int,left(convert(varchar(10),getdate(),120),4))-convert(int,left(convert(varchar(10),rxrq,120),4))=1 and dsbh=a.dsbh and status='1'),";

            strSql += "指导研二学生数=(select count(xh) from xj where convert(int,left(convert(varchar(10),getdate(),120),4))-convert(int,left(convert(varchar(10),rxrq,120),4))=2 and dsbh=a.dsbh and status='1'),";

            strSql += "指导研三学生数=(select count(xh) from xj where convert(int,left(convert(varchar(10),getdate(),120),4))-convert(int,left(convert(varchar(10),rxrq,120),4))=3 and dsbh=a.dsbh and status='1'),";

            strSql += "指导学生总数=(select count(xh) from xj where status='1' and dsbh=a.dsbh),'' as 指导工作量,'' as 组长工作量,'' as 总工作量,'' as 津巾总额,'' as 扣税百分之五,'' 实发津贴";

            strSql += " from xk_dsxx a,py_zy b where a.cszym=b.zydm and dsbh in(select dsbh from xj where status='1') order by b.mc";

            DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strSql).Tables[0];

            DataTable2Excel(dt);
        }

        //输出EXCEL方法
        public void DataTable2Excel(DataTable dtData)
        {
            // Renders the table as an HTML table served with an Excel content type. A null table
            // leaves the response untouched, and the page renders normally.
            DataGrid dgExport = null;
            // 当前对话 
            HttpContext curContext = HttpContext.Current;
            // IO用于导出并返回excel文件 
            StringWriter strWriter = null;
            System.Web.UI.HtmlTextWriter htmlWriter = null;


            if (dtData != null)
            {
                // 设置编码和附件格式 
                curContext.Response.ContentType = "application/vnd.ms-excel";
                curContext.Response.ContentEncoding = Encoding.UTF8;
                curContext.Response.Charset = "";


                // 导出excel文件 
                strWriter = new StringWriter();
                htmlWriter = new System.Web.UI.HtmlTextWriter(strWriter);


                // 为了解决DataGrid中的分页问题，将DataGrid重新绑定一下，并不显示分页 
                dgExport = new DataGrid();
                dgExport.DataSource = dtData.DefaultView;
                dgExport.AllowPaging = false;
                dgExport.DataBind();


                //// 返回客户端 
                dgExport.RenderControl(htmlWriter);
                curContext.Response.Write(strWriter.ToString());
                // Ending the response stops page processing here, so the page's own markup is not
                // appended after the table.
                curContext.Response.End();
            }
        }
    }
}
