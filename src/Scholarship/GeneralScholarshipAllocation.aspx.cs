/*
 * Lists records of xj_jxjxsfpjlb filtered by allocation year, grade and student type. It can also
 * run p_jxj_ptjxjfp_proc with those same three values. The query, page, sort, delete and procedure
 * handlers all end in BindData, which rebuilds its SQL from the current controls. The page index
 * and sort expression live in the session keys ptjxjfppage and ptjxjfpsort: handlers write them
 * and BindData reads them, so they survive postbacks. Only the grade list is filled on first load,
 * and the grid stays empty until a query runs.
 */
namespace Gmis.Scholarship
{
    using GmisData;
    using LogicLayer;
    using Nsoft.Common;
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public class GeneralScholarshipAllocation : PageBase
    {
        protected DataGrid dgData;
        protected DropDownList AwardTypeDrop;
        protected DropDownList drpCode1;
        protected DropDownList drpCode2;
        protected DropDownList StudentTypeDrop;
        protected DropDownList dronj;
        protected DropDownList SchoolDrop;
        protected HtmlInputImage cmdQuery;
        protected HtmlInputImage Image1;
        protected Label lblNum;
        protected LinkButton cmdRefresh;
        protected HyperLink lnkExit;
        protected TextBox YearBox;
        protected TextBox txtxhValue;
        protected TextBox StudentNameBox;

        private void Page_Load(object sender, EventArgs e)
        {
            PageCtrl.EnterCtrl(this, ts.IsNull(base.Request.QueryString["Action"], "").ToString());
            if (!this.Page.IsPostBack)
            {
                this.BindDrop();
            }
        }

        private void BindData()
        {
            // Joins each record to py_xs on ssyx and to xj_ptjxjfpszb on jxjlb. The subquery keeps
            // only students whose xj row has the chosen grade and student type.
            string sql = "select a.id,xh,xm,fpnd,b.xsmc,gznx,c.fpszmc jxjlb,jxjje,a.bz from xj_jxjxsfpjlb a,py_xs b,xj_ptjxjfpszb c  where ";

            sql = sql + "a.ssyx=b.xsbh and a.jxjlb=c.fpszdm and fpnd='" + EscapeSql(this.YearBox.Text) + "' and a.xh in(select xh from xj where nj='" + EscapeSql(this.dronj.SelectedValue) + "' and xsfl='" + EscapeSql(this.StudentTypeDrop.SelectedValue) + "')";

            sql = sql + " order by xh,ssyx";

            DataView defaultView = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sql).Tables[0].DefaultView;
            // A second query with the same filters gives the head count and the jxjje total for
            // the label. With no matching rows, the count is 0 and the SQL sum is NULL, which
            // ts.IsNull shows as an empty string.
            string str = "select count(a.id) num,sum(a.jxjje) jxjje from xj_jxjxsfpjlb a,py_xs b,xj_ptjxjfpszb c  where a.ssyx*=b.xsbh and a.jxjlb=c.fpszdm and fpnd='" + EscapeSql(this.YearBox.Text) + "' and a.xh in(select xh from xj where nj='" + EscapeSql(this.dronj.SelectedValue) + "' and xsfl='" + EscapeSql(this.StudentTypeDrop.SelectedValue) + "')";
            DataTable table = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, str).Tables[0];
            this.lblNum.Text = "信息列表：共" + ts.IsNull(table.Rows[0]["num"], "").ToString() + "人";
            Label label1 = this.lblNum;
            label1.Text = label1.Text + "统计金额：" + ts.IsNull(table.Rows[0]["jxjje"], "").ToString() + "元";
            // A missing session value means page 0 and no sort. ptjxjfppage holds the index from
            // PageIndexChanged, or null right after a new query.
            this.dgData.CurrentPageIndex = int.Parse(ts.IsNull(this.Session["ptjxjfppage"], "0").ToString());
            defaultView.Sort = ts.IsNull(this.Session["ptjxjfpsort"], "").ToString();
            this.dgData.PageSize = int.Parse(sPageSize);
            // Setting DataKeyField here means the DataKeys read by DeleteCommand hold a.id.
            this.dgData.DataKeyField = "id";
            this.dgData.DataSource = defaultView;
            try
            {
                this.dgData.DataBind();
            }
            catch
            {
                // DataBind throws when the stored page lies past the last page. For example, index
                // 3 may be stored while the rows now fill only two pages. The retry moves to the
                // last page, PageCount - 1.
                this.dgData.CurrentPageIndex = this.dgData.PageCount - 1;
                this.dgData.DataBind();
            }
        }

        private static string EscapeSql(string value)
        {
            // Doubles each single quote so the value stays inside its quoted SQL literal, e.g.
            // O'Neil becomes O''Neil. Null is returned as null.
            return (value == null) ? value : value.Replace("'", "''");
        }

        private void BindDrop()
        {            
            // Grades are sorted newest first, so the default first selection is the highest nj.
            this.dronj.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select Distinct nj from xj order by nj desc").Tables[0].DefaultView;
            this.dronj.DataTextField = "nj";
            this.dronj.DataValueField = "nj";
            this.dronj.DataBind();
        }

        private void cmdExit_Click(object sender, ImageClickEventArgs e)
        {
            base.Response.Redirect("../../index.aspx");
        }

        private void cmdQuery_ServerClick(object sender, ImageClickEventArgs e)
        {
            if (this.YearBox.Text.Trim() == "")
            {
                base.Response.Write("<script>alert('分配年度不可能为空');</script>");
            }
            else
            {
                // Clearing the stored page makes BindData start the new filter at page 0, while
                // the stored sort is kept.
                this.Session["ptjxjfppage"] = null;
                this.BindData();
            }
        }

        private void dgData_DeleteCommand(object source, DataGridCommandEventArgs e)
        {
            string id = this.dgData.DataKeys[e.Item.ItemIndex].ToString();
            // Deleting may leave the stored page past the end, and BindData's catch then falls
            // back to the last page.
            new xj_jxjxsfpjlb().Delete(id);
            this.BindData();
        }

        private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
        }

        #region Web 窗体设计器生成的代码
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            this.InitializeComponent();
            base.OnInit(e);
        }
        
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {    
            this.cmdRefresh.Click += new EventHandler(this.cmdRefresh_Click);
            this.dgData.ItemCreated += new DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.SortCommand += new DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.dgData.DeleteCommand += new DataGridCommandEventHandler(this.dgData_DeleteCommand);
            this.cmdQuery.ServerClick += new ImageClickEventHandler(this.cmdQuery_ServerClick);
            this.Image1.ServerClick += new ImageClickEventHandler(this.Image1_ServerClick);
            this.Load += new EventHandler(this.Page_Load);

        }
        #endregion

        private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
        {
            // The index is stored rather than set on the grid because BindData always reloads
            // CurrentPageIndex from session.
            this.Session["ptjxjfppage"] = e.NewPageIndex;
            this.BindData();
        }

        private void cmdRefresh_Click(object sender, EventArgs e)
        {
            this.BindData();
        }

        private void Linkbutton6_Click(object sender, EventArgs e)
        {
            if (this.YearBox.Text.Trim() == "")
            {
                base.Response.Write("<script>alert('分配年度不可能为空');</script>");
            }
            else
            {
                this.BindData();
            }           
        }

        private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
        {
            // Clicking the stored column appends " desc". The next click compares "xh desc" with
            // "xh", finds them different and stores "xh" again, so repeated clicks alternate
            // between ascending and descending.
            if (ts.IsNull(this.Session["ptjxjfpsort"], "").ToString() == e.SortExpression)
            {
                this.Session["ptjxjfpsort"] = e.SortExpression + " desc";
            }
            else
            {
                this.Session["ptjxjfpsort"] = e.SortExpression;
            }
            this.BindData();
        }

        private void Image1_ServerClick(object sender, ImageClickEventArgs e)
        {
            if (this.YearBox.Text.Trim() == "")
            {
                base.Response.Write("<script>alert('分配年度不可能为空');</script>");
            }
            else
            {
                // The procedure receives grade, student type and year as VarChar parameters, the
                // same values BindData filters on, so the rebind lists the same selection.
                SqlParameter[] parameterValues = new SqlParameter[]{new SqlParameter("@nj", SqlDbType.VarChar), new SqlParameter("@xsfl", SqlDbType.VarChar),new SqlParameter("@fpnd", SqlDbType.VarChar)};
                parameterValues[0].Value = this.dronj.SelectedValue;
                parameterValues[1].Value = this.StudentTypeDrop.SelectedValue;
                parameterValues[2].Value = this.YearBox.Text;
                SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.StoredProcedure, "p_jxj_ptjxjfp_proc", parameterValues);
                this.BindData();
            }
        }
    }
}
