/*
 * Queries subcommittee discussion results for degree students and shows them in a paged, sortable
 * grid. On first load the committee list is filled and the last chosen committee is restored from
 * a cookie. After that, every query, refresh, page change, sort or result-filter change calls
 * BindData. BindData runs the SQL from BuildSQL, which also writes the cookie, and then applies
 * the page index and sort order kept in session state.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using Nsoft.Common;

namespace Gmis.Degree
{
    /// <summary>
    /// 分委员会讨论结果查询。
    /// </summary>
    public class fwhtlclcx : PageBase
    {
        protected LinkButton cmdRefresh;
        protected HyperLink lnkExit;
        protected DataGrid dgData;
        protected DropDownList drpCode1;
        protected TextBox txtxhValue;
        protected DropDownList drpCode2;
        protected TextBox txtxmvalue;
        protected Label lblNum;
        protected DropDownList drpxwhdm;
        protected RadioButtonList droshjg;
        protected HtmlInputImage cmdQuery;

        private void Page_Load(object sender, EventArgs e)
        {
            // Postbacks skip binding here, because each event handler rebinds after the posted
            // filter values are loaded.
            if(!Page.IsPostBack)
            {
                BindDrop();
                BindData();
            }
        }

        private void BindDrop()
        {
            string strSql="select * from xk_xwh where qybz='1'";
            this.drpxwhdm.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strSql);
            this.drpxwhdm.DataValueField="xwhbh";
            this.drpxwhdm.DataTextField="xwhmc";
            this.drpxwhdm.DataBind();
            // 恢复上次选择的分委员会
            HttpCookie cookie=Request.Cookies["XwhIndex"];
            int xwhindex;
            // The stored index is used only if it parses and lies within the current item count,
            // so a stale cookie from a longer list leaves the default selection.
            if(cookie!=null && int.TryParse(cookie.Values["xwhselectindex"],out xwhindex) && xwhindex>=0 && xwhindex<this.drpxwhdm.Items.Count)
                this.drpxwhdm.SelectedIndex=xwhindex;
        }

        /// <summary>
        /// Stores the list position rather than the committee code, so if the list is reordered the
        /// saved position restores a different committee.
        /// </summary>
        private void SaveSelCookie()
        {
            HttpCookie cookie=new HttpCookie("XwhIndex");
            cookie.Values.Add("XwhSelectIndex",this.drpxwhdm.SelectedIndex.ToString());
            Response.AppendCookie(cookie);
        }

        private void BindData()
        {
            DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL()).Tables[0];
            // The page index comes from session and defaults to 0; it is set before binding so the
            // grid opens on that page.
            dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["page"],"0").ToString());
            // The count covers every matched row, not just the rows on the current page.
            lblNum.Text="(共"+dt.Rows.Count.ToString()+"人)";
            dt.DefaultView.Sort=ts.IsNull(Session["fwhtlclcxsort"],"").ToString();
            dgData.DataSource=dt.DefaultView;
            // If the stored page no longer exists, for example page 5 when a narrower filter
            // leaves 2 pages, binding throws and the grid falls back to its last page.
            try
            {
                dgData.DataBind();
            }
            catch
            {
                dgData.CurrentPageIndex=dgData.PageCount-1;
                dgData.DataBind();
            }
        }

        /// <summary>
        /// Every call also saves the committee cookie, so each rebind records the current
        /// selection.
        /// </summary>
        public string BuildSQL()
        {
            SaveSelCookie();
            string strSql="select xw_fwhxx.xh,xw_fwhxx.xm,xw_fwhxx.xwlx,xw_fwhxx.dsxm,xw_fwhxx.zymc,";
            strSql+=" case shjg when '1' then '通过' when '0' then '未通过' end shjg,py_xs.xsmc";
            strSql+=" from xw_fwhxx left join xj on xw_fwhxx.xh=xj.xh left join py_xs on xj.yxsh=py_xs.xsbh where 1=1";
            if(txtxhValue.Text!="")
            {
                // Operators containing like wrap the text in % wildcards. Single quotes are
                // doubled so the literal stays intact.
                bool isLike=drpCode1.SelectedValue.IndexOf("like")>=0;
                strSql+=" and xw_fwhxx.xh "+drpCode1.SelectedValue+(isLike?" '%":" '")+txtxhValue.Text.Replace("'","''")+(isLike?"%'":" '");
            }
            if(txtxmvalue.Text!="")
            {
                bool isLike=drpCode2.SelectedValue.IndexOf("like")>=0;
                strSql+=" and xw_fwhxx.xm "+drpCode2.SelectedValue+(isLike?" '%":" '")+txtxmvalue.Text.Replace("'","''")+(isLike?"%'":" '");
            }
            // 以00结尾的代码表示整个学科门类
            if(drpxwhdm.SelectedValue.Substring(2,2)=="00")
                strSql+=" and left(xw_fwhxx.xwhdm,2) = '"+drpxwhdm.SelectedValue.Substring(0,2)+"'";
            else
                strSql+=" and xw_fwhxx.xwhdm='"+drpxwhdm.SelectedValue+"'";
            //审核结果 1：通过，0：没有通过
            if(droshjg.SelectedValue=="1")
                strSql+=" and xw_fwhxx.shjg='"+droshjg.SelectedValue+"'";
            if(droshjg.SelectedValue=="0")
                strSql+=" and xw_fwhxx.shjg='"+droshjg.SelectedValue+"'";
            // Result values other than 1 or 0 add no condition, so both passed and failed rows are
            // listed.
            return strSql;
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
            this.droshjg.SelectedIndexChanged += new System.EventHandler(this.droshjg_SelectedIndexChanged);
            this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        private void cmdRefresh_Click(object sender, System.EventArgs e)
        {
            BindData();
        }

        private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            // Kept in session because BindData reads the page index from there.
            Session["page"]=e.NewPageIndex;
            BindData();
        }

        private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            // Header, footer and pager rows have negative indexes, so they get no hover highlight.
            if(e.Item.ItemIndex>=0)
            {
                e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
            }
        }

        private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            // A second click on the same column adds desc. A third click finds "x desc" unequal to
            // "x" and returns to ascending order.
            if(ts.IsNull(Session["fwhtlclcxsort"],"").ToString()==e.SortExpression)
                Session["fwhtlclcxsort"]=e.SortExpression+" desc";
            else
                Session["fwhtlclcxsort"]=e.SortExpression;
            BindData();
        }

        private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            BindData();
        }

        private void droshjg_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            BindData();
        }
    }
}
