/*
 * Lists xw_fwhxx records in a paged, sortable DataGrid, filtered by committee, year, batch, degree
 * type and a choice between two xwhbjjg values. On first load Page_Load fills the committee list,
 * BindDrop fills the other lists, and BindData runs the query that BuildSQL assembles from the
 * current selections. Every filter change, page change, sort click or query click rebinds through
 * BindData. The page index and sort expression persist in Session between postbacks, and each
 * query build also writes the committee selection index to a cookie. The delete command moves a
 * student's records to xw_fwhxx_wtg and rebinds.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using System.Data.SqlClient;
using Nsoft.Common;
using GmisData;
using System.Web.UI;
namespace Gmis.Degree
{
    /// <summary>
    /// xwhtljgSearch 的摘要说明。
    /// </summary>
    public class xwhtljgSearch : PageBase
    {
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.Label lblNum;
        protected System.Web.UI.WebControls.DropDownList drpxwhdm;
        protected System.Web.UI.WebControls.DropDownList droxwlx;
        protected System.Web.UI.WebControls.DropDownList drpnf;
        protected System.Web.UI.WebControls.DropDownList drppc;
        protected System.Web.UI.WebControls.Label lblydrs;
        protected System.Web.UI.WebControls.TextBox txtcxrs;
        protected System.Web.UI.WebControls.DataGrid dgData;
        protected System.Web.UI.WebControls.RadioButton rdotg;
        protected System.Web.UI.WebControls.RadioButton rdowtg;
        protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;

        /// <summary>
        /// 页面加载
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            // Lists are filled only on the first request; on postbacks they keep their items and
            // selection, and the change handlers rebind whatever depends on them.
            if (!Page.IsPostBack)
            {
                // Only rows with qybz='1' are listed; xwhbh becomes each item's value, which
                // BuildSQL slices by character position.
                drpxwhdm.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select xwhbh,xwhmc from xk_xwh where qybz='1'  ");
                drpxwhdm.DataValueField = "xwhbh";
                drpxwhdm.DataTextField = "xwhmc";
                drpxwhdm.DataBind();
                BindDrop();
                BindData();
            }


        }
        /// <summary>
        /// 绑定下拉列表
        /// </summary>
        private void BindDrop()
        {
           


            droxwlx.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from dm_xwlx");
            droxwlx.DataTextField = "xwlx";
            droxwlx.DataValueField = "xwlxm";
            droxwlx.DataBind();


            // Years are listed newest first, and blank nd values are left out.
            drpnf.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select distinct nd from xw_fwh_tlmdscb where nd<>''   order by nd desc");
            drpnf.DataValueField = "nd";
            drpnf.DataTextField = "nd";
            drpnf.DataBind();
            newitem(drpnf);

            // The batch list is built after the year list so that its choices match the year
            // selected at that moment; doubling quotes keeps an apostrophe in the value inside the
            // SQL string literal.
            drppc.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select distinct pc from xw_fwh_tlmdscb where pc <>'' and nd='" + drpnf.SelectedValue.Replace("'", "''") + "'   order by pc");
            drppc.DataValueField = "pc";
            drppc.DataTextField = "pc";
            drppc.DataBind();
            newitem(drppc);
        }
        /// <summary>
        /// 保存查询条件
        /// </summary>

        private void SaveSelCookie()
        {
            // No expiry is set, so the browser keeps this cookie only for its session; it holds
            // the committee list's selected index, not its value.
            HttpCookie cookie = new HttpCookie("XwhIndex");
            cookie.Values.Add("xwhselectindex", drpxwhdm.SelectedIndex.ToString());

            // Set the cookie value.
            Response.AppendCookie(cookie);
        }
        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindData()
        {

            // BuildSQL runs here, so each bind also rewrites the committee cookie.
            DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, BuildSQL()).Tables[0];



            // Restores the page chosen in dgData_PageIndexChanged; with no stored page the grid
            // starts at index 0.
            dgData.CurrentPageIndex = int.Parse(ts.IsNull(Session["page"], "0").ToString());
            // The count covers all matching rows, not only the rows on the current page.
            lblNum.Text = "学生清单(共" + dt.Rows.Count.ToString() + "人)";
            // An empty expression keeps the query's order by xh; dgData_SortCommand stores values
            // such as "xm" or "xm desc".
            dt.DefaultView.Sort = ts.IsNull(Session["xwhlrxxSearchsort"], "").ToString();
            dgData.DataSource = dt.DefaultView;
            // A stored page index can exceed the page count once a new filter returns fewer rows;
            // if the bind throws, it is retried on the last page. Session["page"] is not changed
            // here, so the next bind starts from the stored index again.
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
        /// Returns the full query text for the current selections; the fixed where 1=1 lets every
        /// filter be appended as an "and" clause, and the optional ones are added only when their
        /// list has a non-empty value.
        /// </summary>
        public string BuildSQL()
        {
            SaveSelCookie();

            // ndpc joins synd and pc with a space, the same synd+' '+pc form that the delete
            // command compares against a grid cell.
            string strSql = "select xw_fwhxx.xh,xw_fwhxx.xm,xw_fwhxx.xwlx,xw_fwhxx.dsxm,xw_fwhxx.zymc,synd+' '+pc ndpc,xw_fwhxx.xwhcxrs,xw_fwhxx.xwhtyrs,xw_fwhxx.xwhbtyrs,xw_fwhxx.xwhqqrs,xwhbjjg,py_xs.xsmc";

            strSql += " from xw_fwhxx left join xj on xw_fwhxx.xh=xj.xh left join py_xs on xj.yxsh=py_xs.xsbh where 1=1";

            // The committee value must have at least four characters. When characters three and
            // four are "00", every committee sharing its first two characters matches: "1200"
            // gives left(xwhdm,2)='12', while "1203" gives xwhdm='1203'.
            if (drpxwhdm.SelectedValue.Substring(2, 2) == "00")
                strSql += " and left(xw_fwhxx.xwhdm,2) = '" + drpxwhdm.SelectedValue.Substring(0, 2).ToString().Replace("'", "''") + "'";
            else
                strSql += " and xw_fwhxx.xwhdm='" + drpxwhdm.SelectedValue.Replace("'", "''") + "'";

            // Only records with shjg='1' are ever listed.
            strSql += " and xw_fwhxx.shjg='1'";


            if(drpnf.SelectedValue != "")
               strSql = strSql + " and synd='" + drpnf.SelectedValue.Replace("'", "''") + "'";

            if (drppc.SelectedValue != "")
                strSql = strSql + " and pc='" + drppc.SelectedValue.Replace("'", "''") + "'";

            // Degree type filters through dm_xslb: a student matches when the xslb in xj maps to
            // the chosen xwlx.
            if (droxwlx.SelectedValue != "")
                strSql = strSql + " and xj.xslb in(select xslbm from dm_xslb where xwlx='" + droxwlx.SelectedValue.Replace("'", "''") + "')";

            // One of the two values is always applied: when rdotg is unchecked the other xwhbjjg
            // value is used, so both results are never listed together.
            if (rdotg.Checked)
                strSql += " and xwhbjjg='通过'";
            else
                strSql += " and xwhbjjg='未通过'";

            strSql += " order by xw_fwhxx.xh";

            return strSql;
        }


        /// <summary>
        /// Handlers are attached before base.OnInit so that the Load handler is in place when Load
        /// fires.
        /// </summary>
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
            this.drpxwhdm.SelectedIndexChanged += new System.EventHandler(this.drpxwhdm_SelectedIndexChanged);
            this.droxwlx.SelectedIndexChanged += new System.EventHandler(this.droxwlx_SelectedIndexChanged);                 
            this.drpnf.SelectedIndexChanged += new System.EventHandler(this.drpnf_SelectedIndexChanged);
            this.drppc.SelectedIndexChanged += new System.EventHandler(this.drppc_SelectedIndexChanged);                  
            this.rdotg.CheckedChanged += new System.EventHandler(this.rdotg_CheckedChanged);
            this.rdowtg.CheckedChanged += new System.EventHandler(this.rdowtg_CheckedChanged);
            
            
            this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        /// <summary>
        /// The new index is stored first because BindData reads the page from Session, not from the
        /// event.
        /// </summary>
        private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
        {
            Session["page"] = e.NewPageIndex;
            BindData();
        }


        /// <summary>
        /// 创建数据行
        /// </summary>
        private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            // Header, footer and pager items have ItemIndex -1, so only data rows get the hover
            // colours.
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");

            }

        }
        /// <summary>
        /// Clicking the same column twice toggles direction: "xh" becomes "xh desc". A third click
        /// compares "xh desc" with "xh", finds no match and returns to ascending.
        /// </summary>
        private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
        {
            if (ts.IsNull(Session["xwhlrxxSearchsort"], "").ToString().Equals(e.SortExpression))
                Session["xwhlrxxSearchsort"] = e.SortExpression + " desc";
            else
                Session["xwhlrxxSearchsort"] = e.SortExpression;

            BindData();
        }

      

        private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            BindData();
        }
        

        /// <summary>
        /// Reloads the batches for the newly chosen year before rebinding, so the batch filter in
        /// BuildSQL uses a value from that year.
        /// </summary>
        private void drpnf_SelectedIndexChanged(object sender, EventArgs e)
        {
         

            drppc.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select distinct pc from xw_fwh_tlmdscb where pc <>'' and nd='" + drpnf.SelectedValue.Replace("'", "''") + "'  order by pc");
            drppc.DataValueField = "pc";
            drppc.DataTextField = "pc";
            drppc.DataBind();
           
            BindData();
        }

        /// <summary>
        /// The year query does not depend on the committee, so the year list is rebuilt with the
        /// same content; the batches then follow whichever year is selected.
        /// </summary>
        private void drpxwhdm_SelectedIndexChanged(object sender, EventArgs e)
        {

            drpnf.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select distinct nd from xw_fwh_tlmdscb where nd<>''   order by nd desc");
            drpnf.DataValueField = "nd";
            drpnf.DataTextField = "nd";
            drpnf.DataBind();
         
            
            drppc.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select distinct pc from xw_fwh_tlmdscb where pc <>'' and nd='" + drpnf.SelectedValue.Replace("'", "''") + "'   order by pc");
            drppc.DataValueField = "pc";
            drppc.DataTextField = "pc";
            drppc.DataBind();

            BindData();
        }

        private void droxwlx_SelectedIndexChanged(object sender, EventArgs e)
        {
            BindData();
        }

       
        private void drppc_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            BindData();
        }

        /// <summary>
        /// Removes one student from the listing in a single SQL batch, in this order: marks
        /// xj_dblwxxb, clears any earlier xw_fwhxx_wtg copy for the same year and batch, copies the
        /// current xw_fwhxx rows there, then deletes them from xw_fwhxx and xw_fwh_tlmdscb.
        /// </summary>
        private void dgData_DeleteCommand(object source, DataGridCommandEventArgs e)
        {
            // The row's DataKeys entry is used as the student number xh in every statement.
            string str = dgData.DataKeys[e.Item.ItemIndex].ToString().Replace("'", "''");


            string strSql = "update xj_dblwxxb set status='3',xwtltg='0' where xh='" + str + "'";

            // Cells[6] must hold the ndpc text (synd+' '+pc); changing the grid's column order
            // changes what this delete matches.
            strSql = strSql + " delete from xw_fwhxx_wtg where synd+' '+pc='" + e.Item.Cells[6].Text.Replace("'", "''") + "' and xh='" + str + "'";
            // The copy must run before the delete from xw_fwhxx below, since it reads from that
            // table; the delete just above keeps a repeated removal from leaving two copies for
            // the same year and batch.
            strSql = strSql + "  insert into xw_fwhxx_wtg select * from xw_fwhxx where xh='" + str + "'";
            strSql = strSql + "  delete from xw_fwhxx where xh='" + str + "' delete from xw_fwh_tlmdscb where xh='" + str + "'";




            SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, strSql);         

            BindData();

        }
        private void rdotg_CheckedChanged(object sender, System.EventArgs e)
        {
            BindData();
        }

        private void rdowtg_CheckedChanged(object sender, System.EventArgs e)
        {
            BindData();
        }
    }
}
