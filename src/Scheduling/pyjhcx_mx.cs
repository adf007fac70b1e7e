/*
 * Lists the py_pyjh rows for one kcbh taken from the query string, joined to xj and optionally
 * narrowed to one nj, and can export the same rows to a file. Page_Load fills the two labels and
 * calls BindData on first load. The paging and sorting handlers store their state in the session
 * under the pyjhcx_mx keys and rebind, so BindData rebuilds the query from the query string each
 * time and reapplies that state. lnkToExcel_Click repeats the same SQL text, so a change to one
 * query has to be copied to the other.
 */
namespace Gmis.Scheduling
{
    using GmisData;
    using LogicLayer;
    using Nsoft.Common;
    using System;
    using System.Data;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;

    public class pyjhcx_mx : PageBase
    {
        protected Label lblNum;
        protected HyperLink lnkExit;
        protected DataGrid dgData;
        protected Label lblkcbh;
        protected LinkButton lnkToExcel;
        protected Label lblkcmc;

        private void BindData()
        {
            string strSQL = "";
            // zymc comes from a subquery keyed by the first character of xsfl followed by zydm:
            // xsfl '2x' with zydm '0101' looks up id '20101'. zt tests whether py_cj already holds
            // a row whose xh+kcbh equals this row's.
            strSQL = strSQL + "select a.xh,b.xm,b.nj,zymc=(select zymc from v_zy where id=left(b.xsfl,1)+b.zydm),a.xxxq,case when a.xklx='1' then '学位课' else '非学位课' end xklx,";
            strSQL = strSQL + "case when (select count(xh) from py_cj where xh+kcbh=a.xh+a.kcbh)>0 then '己修' else '未修' end zt from py_pyjh a,xj b where a.xh=b.xh";
            // Doubling each single quote keeps the query-string value inside the SQL literal.
            strSQL = (strSQL + " and kcbh='" + ts.IsNull(base.Request.QueryString["kcbh"], "").ToString().Replace("'", "''") + "'");
            if (ts.IsNull(base.Request.QueryString["nj"], "").ToString() == "")
            {
                // With no nj given, LIKE '%' keeps every row whose nj is not NULL, so rows with a
                // NULL nj are still left out.
                strSQL = strSQL + " and b.nj like '%'";
            }
            else
            {
                strSQL = strSQL + " and b.nj='" + ts.IsNull(base.Request.QueryString["nj"], "").ToString().Replace("'", "''") + "'";
            }
            strSQL = strSQL + " order by b.nj,a.xh";
            DataSet ds = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strSQL);
            DataView dvOrder = ds.Tables[0].DefaultView;
            this.dgData.CurrentPageIndex = int.Parse(ts.IsNull(base.Session["pyjhcx_mxpage"], "0").ToString());
            dvOrder.Sort = ts.IsNull(base.Session["pyjhcx_mxSort"], "").ToString();
            this.dgData.PageSize = int.Parse(PageBase.sPageSize);
            this.dgData.DataSource = dvOrder;
            // DataBind throws when the saved page index is past the last page, for example index 4
            // after the result shrinks to 3 pages. The catch then moves to the last page (index 2)
            // and binds again.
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

        private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
        }

        private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
        {
            base.Session["pyjhcx_mxpage"] = e.NewPageIndex;
            this.BindData();
        }

        private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
        {
            // Clicking the same column twice stores "col desc". A third click no longer matches
            // the stored text, so it falls back to ascending.
            if (ts.IsNull(base.Session["pyjhcx_mxSort"], "").ToString() == e.SortExpression)
            {
                base.Session["pyjhcx_mxSort"] = e.SortExpression + " desc";
            }
            else
            {
                base.Session["pyjhcx_mxSort"] = e.SortExpression;
            }
            this.BindData();
        }

        protected override void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.dgData.ItemCreated += new DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.SortCommand += new DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.lnkToExcel.Click+=new EventHandler(lnkToExcel_Click);
            base.Load += new EventHandler(this.Page_Load);
        }

        private void lnkToExcel_Click(object sender, EventArgs e)
        {
            // Each export gets its own folder named by a 32-character hex GUID without hyphens, so
            // exports made at the same time do not write into one directory.
            string exportDir = Guid.NewGuid().ToString("N");
            System.IO.Directory.CreateDirectory(base.Server.MapPath("../out/" + exportDir + "/"));
            LogicLayer.DbFileMapDataSet dbFile = new LogicLayer.DbFileMapDataSet(base.Server.MapPath("../out/" + exportDir + "/"), "pyjhxx", LogicLayer.DbFileMapDataSet.TableType.Lotus123);
            string strSQL = "";
            strSQL = strSQL + "select a.xh,b.xm,b.nj,zymc=(select zymc from v_zy where id=left(b.xsfl,1)+b.zydm),a.xxxq,case when a.xklx='1' then '学位课' else '非学位课' end xklx,";
            strSQL = strSQL + "case when (select count(xh) from py_cj where xh+kcbh=a.xh+a.kcbh)>0 then '己修' else '未修' end zt from py_pyjh a,xj b where a.xh=b.xh";
            strSQL = strSQL + " and kcbh='" + ts.IsNull(base.Request.QueryString["kcbh"], "").ToString().Replace("'", "''") + "'";
            if (ts.IsNull(base.Request.QueryString["nj"], "").ToString() == "")
            {
                strSQL = strSQL + " and b.nj like '%'";
            }
            else
            {
                strSQL = strSQL + " and b.nj='" + ts.IsNull(base.Request.QueryString["nj"], "").ToString().Replace("'", "''") + "'";
            }
            strSQL = strSQL + " order by b.nj,a.xh";
            DataSet ds = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strSQL);
            string strFileName = "";
            // Convert reports success as a bool. Only on success is a script written into the
            // response that opens the generated file in a new window through PageBase.UrlBase.
            if (dbFile.Convert(ds))
            {
                strFileName = PageBase.UrlBase + "/out/" + exportDir + "/pyjhxx.dbf";
                base.Response.Write("<script language=javascript>window.open('" + strFileName + "')</script>");
            }
            else
            {
                PageCtrl.ShowMessage(this, "导出失败，请联系管理员!");
            }
        }

        private void Page_Load(object sender, EventArgs e)
        {
            if (!base.Page.IsPostBack)
            {
                // The query-string values are HTML-encoded before going into the labels, since
                // Label renders its Text as given.
                this.lblkcbh.Text = HttpUtility.HtmlEncode(ts.IsNull(base.Request.QueryString["kcbh"], "").ToString());
                this.lblkcmc.Text = HttpUtility.HtmlEncode(ts.IsNull(base.Request.QueryString["kcmc"], "").ToString());
                this.BindData();
            }
        }
    }
}
