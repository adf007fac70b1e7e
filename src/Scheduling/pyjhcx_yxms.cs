/*
 * Shows the py_pyjh rows of the xh passed as the id query-string value, with kcmc and hours joined
 * from py_kc, and puts that xh and its xm from xj into two labels. On first load Page_Load checks
 * the returnUrl parameter with IsLocalUrl before using it as the exit link, then calls BindData.
 * The sort order is kept in the session, and each sort click toggles it and rebinds.
 */
namespace Gmis.Scheduling
{
    using GmisData;
    using Nsoft.Common;
    using System;
    using System.Data;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class pyjhcx_yxms : PageBase
    {
        protected HyperLink lnkExit;
        protected Label lblxh;
        protected Label lblxm;
        protected DataGrid dgData;

        private void BindData()
        {
            string strSQL = "";
            strSQL = strSQL + " select case a.xklx when '1' then  '学位课' else '非学位课' end xklx,a.kcbh,b.kcmc,a.kcxf,";
            // isnull turns a missing kczxs into 0. This includes a kcbh that has no py_kc row
            // under the left join.
            strSQL = (strSQL + " isnull(b.kczxs,0) kcxs,a.xxxq,a.bz from py_pyjh a left join py_kc b on a.kcbh=b.kcbh where xh='" + ts.IsNull(base.Request.QueryString["id"], "").ToString().Replace("'", "''") + "' order by xklx desc");
            // A second SELECT follows in the same batch, so the DataSet receives two tables; it
            // totals counts and kcxf per xklx value, and the grid below binds only Tables[0].
            strSQL = strSQL + " select ";
            strSQL = strSQL + " sum(case when xklx=1 then 1 else 0 end) xwknum,";
            strSQL = strSQL + " sum(case when xklx=1 then kcxf else 0 end) xwkxf,";
            strSQL = strSQL + " sum(case when xklx=0 then 1 else 0 end) fxwknum,";
            strSQL = strSQL + " sum(case when xklx=0 then kcxf else 0 end) fxwkxf,";
            strSQL = strSQL + " sum(kcxf) zxf";
            strSQL = (strSQL + " from py_pyjh where xh='" + ts.IsNull(base.Request.QueryString["id"], "").ToString().Replace("'", "''") + "'");
            DataSet ds = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strSQL);
            DataView dvOrder = ds.Tables[0].DefaultView;
            // The page index is read from the plain session key "page", so any page that writes
            // that key changes where this grid starts. Out-of-range values fall back to the last
            // page in the catch below.
            this.dgData.CurrentPageIndex = int.Parse(ts.IsNull(base.Session["page"], "0").ToString());
            dvOrder.Sort = ts.IsNull(base.Session["sortpyjhcx_yxms"], "").ToString();
            this.dgData.PageSize = int.Parse(PageBase.sPageSize);
            this.dgData.DataSource = dvOrder;
            try
            {
                this.dgData.DataBind();
            }
            catch
            {
                this.dgData.CurrentPageIndex = this.dgData.PageCount - 1;
                this.dgData.DataBind();
            }
        }

        protected override void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.dgData.ItemCreated += new DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.SortCommand += new DataGridSortCommandEventHandler(this.dgData_SortCommand);
            base.Load += new EventHandler(this.Page_Load);
        }

        private void Page_Load(object sender, EventArgs e)
        {
            if (!base.Page.IsPostBack)
            {
                string returnUrl = ts.IsNull(base.Request.QueryString["returnUrl"], "").ToString();
                this.lnkExit.NavigateUrl = IsLocalUrl(returnUrl) ? returnUrl : "";
                // Rows[0] expects the id to match a row in xj; with no match the indexer throws
                // before anything is bound.
                DataTable dtxj = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select xm,xh from xj where xh='" + ts.IsNull(base.Request.QueryString["id"], "").ToString().Replace("'", "''") + "'").Tables[0];
                this.lblxh.Text = dtxj.Rows[0]["xh"].ToString();
                this.lblxm.Text = dtxj.Rows[0]["xm"].ToString();
                this.BindData();
            }
        }

        private static bool IsLocalUrl(string url)
        {
            // An empty returnUrl counts as local and leaves the exit link without a target.
            if (url.Length == 0)
            {
                return true;
            }
            // Browsers read prefixes such as //host or /\host as pointing to another host, so they
            // are refused even though they look relative.
            if (url.StartsWith("//") || url.StartsWith("/\\") || url.StartsWith("\\"))
            {
                return false;
            }
            return Uri.IsWellFormedUriString(url, UriKind.Relative);
        }

        private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
        }

        private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
        {
            if (ts.IsNull(base.Session["sortpyjhcx_yxms"], "").ToString() == e.SortExpression)
            {
                base.Session["sortpyjhcx_yxms"] = e.SortExpression + " desc";
            }
            else
            {
                base.Session["sortpyjhcx_yxms"] = e.SortExpression;
            }
            this.BindData();
        }
    }
}
