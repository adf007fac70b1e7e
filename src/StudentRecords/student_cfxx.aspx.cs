/*
 * Lists records from LogicLayer.DataQueryClass.GetStudent_CFXX, filtered by a date range, the
 * SearchYx1 selection, the dlistcf choice and the txtxh text. An AspNetPager drives the DataGrid's
 * page, and a sort expression is kept in Session. On first load the dropdowns are filled, AutoIni
 * restores the last filters from a cookie named after the page, and every BindData call writes the
 * current filters back to that cookie before querying. Rows are deleted directly from xj_cfxx by
 * their DataKeys value, and the export link rebinds and then writes the grid out through
 * PageCtrl.ExportDvToCsvFile.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
namespace Gmis.StudentRecords
{
    public class student_cfxx : Belbedor.Common.PageBase
    {
        protected TextBox txtxh;
        protected ImageButton btnSearch;
        protected HyperLink lnkExit;
        protected DropDownList dlistcf;
        public Hashtable table;
        protected Label lblRightID;
        protected DataGrid dgData;
        protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtRq1;
        protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtRq2;
        protected Wuqi.Webdiyer.AspNetPager pager;
        protected LinkButton lnkToExcel;
        protected LinkButton cmdAdd;
        protected SearchYx SearchYx1;

        private void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // The order matters. The dropdowns must hold items before AutoIni selects a saved
                // value, and AutoIni must run before BindData, whose SaveCookie would otherwise
                // overwrite the cookie with empty filters.
                BindYX();

                BindCF();

                AutoIni();

                BindData();
            }
        }


        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的.
            //
            InitializeComponent();
            base.OnInit(e);
        }

        // <summary>
        // 设计器支持所需的方法 - 不要使用代码编辑器 
        // 修改此方法的内容.
        // </summary>
        private void InitializeComponent()
        {
            this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
            this.lnkToExcel.Click += new EventHandler(lnkToExcel_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
            this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
            this.cmdAdd.Click += new EventHandler(cmdAdd_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
        private void BindYX()
        {
            SearchYx1.BindDrop(true);
        }

        private void BindCF()
        {
            dlistcf.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, "select cfm,cf from dm_cf");
            dlistcf.DataTextField = "cf";
            dlistcf.DataValueField = "cfm";
            dlistcf.DataBind();

            // The "all" item with an empty value is inserted after DataBind, because binding would
            // replace it.
            dlistcf.Items.Insert(0, new ListItem("全部", ""));
        }

        private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            BindData();
        }

        private void BindData()
        {
            // The filters are saved on every bind, so the cookie always reflects the last query
            // run.
            SaveCookie();
            DataView dv = LogicLayer.DataQueryClass.GetStudent_CFXX(txtRq1.Text, txtRq2.Text, SearchYx1.yxValue, dlistcf.SelectedValue.Trim(),txtxh.Text);
            lblRightID.Text = "记录数：" + dv.Count.ToString();


            dv.Sort = LogicLayer.DataQueryClass.IsNull(Session["cfeditsort"], "").ToString();
            pager.PageSize = 14;
            pager.RecordCount = dv.Count;
            // The pager works with 1-based page numbers and defaults to 1 when nothing is stored.
            pager.CurrentPageIndex = int.Parse(ts.IsNull(Session["student_cfxxpage"], "1").ToString());
            pager.CustomInfoText = "记录总数：<font color='blue'><b>" + pager.RecordCount.ToString() + "</b></font>";
            pager.CustomInfoText += " 总页数：<font color='blue'><b>" + pager.PageCount.ToString() + "</b></font>";
            pager.CustomInfoText += " 当前页：<font color='red'><b>" + pager.CurrentPageIndex.ToString() + "</b></font>";
            pager.CustomInfoText += " 每页：<font color='blue'><b>" + pager.PageSize.ToString() + "</b></font>条记录";


            // The DataGrid is 0-based, so a stored page of 3 becomes grid index 2, the third page.
            dgData.CurrentPageIndex = int.Parse((LogicLayer.DataQueryClass.IsNull(Session["student_cfxxpage"], "1")).ToString())-1;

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



        private void dgData_DeleteCommand(object source, DataGridCommandEventArgs e)
        {
            // The key comes from DataKeys at the clicked row's index and is compared to id as a
            // quoted string with single quotes doubled.
            string id = dgData.DataKeys[e.Item.ItemIndex].ToString();
            GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(), CommandType.Text, "delete xj_cfxx where id='" + id.ToString().Replace("'", "''") + "'");
            BindData();
        }

        private void cmdAdd_Click(object sender, EventArgs e)
        {
            Response.Redirect("student_jlxxAction.aspx?Action=0");
        }

        private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
            LinkButton btn = (LinkButton)e.Item.FindControl("LinkButton1");
            if (btn != null)
            {
                btn.Attributes.Add("onclick", "return confirm('确定要删除该记录吗?')");
            }
        }

        private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
        {
            Session["student_cfxxpage"] = e.NewPageIndex;
            BindData();
        }

        private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
        {
            // Repeating a column click switches to descending; a different column, or a third
            // click, gives ascending.
            if (LogicLayer.DataQueryClass.IsNull(Session["cfeditsort"], "").ToString() == e.SortExpression) Session["cfeditsort"] = e.SortExpression + " desc";
            else Session["cfeditsort"] = e.SortExpression;
            BindData();
        }

        private void AutoIni()
        {
            // The page name comes from the last URL segment up to its first dot. For
            // "/StudentRecords/student_cfxx.aspx?x=1" that is "student_cfxx", giving the cookie
            // "student_cfxxSearchValue" and dropping any query string.
            string[] stemp_url = Request.RawUrl.Split(new char[] { '/' });
            string aspxPage = stemp_url[stemp_url.Length - 1];
            string[] stemp_htmlurl = aspxPage.Split(new char[] { '.' });
            string htmlPage = stemp_htmlurl[0];


            //读取对应页面cookie
            HttpCookie cookies = Request.Cookies[htmlPage + "SearchValue"];
            // With no cookie, as on a first visit, the controls keep their defaults.
            if (cookies != null)
            {
                PageCtrl.SetDrpValue(dlistcf, cookies.Values["cf"]);

                txtRq1.Text = cookies.Values["rq1"];
                txtRq2.Text = cookies.Values["rq2"];
                txtxh.Text = cookies.Values["xh"];
            }

        }

        private void SaveCookie()
        {
            //获取当前页面名
            string[] stemp_url = Request.RawUrl.Split(new char[] { '/' });
            string aspxPage = stemp_url[stemp_url.Length - 1];
            string[] stemp_htmlurl = aspxPage.Split(new char[] { '.' });
            string htmlPage = stemp_htmlurl[0];

            //设置需要保存的cookie
            HttpCookie cookies = new HttpCookie(htmlPage + "SearchValue");
            cookies.Values.Add("cf", dlistcf.SelectedValue);
            cookies.Values.Add("rq1", txtRq1.Text);
            cookies.Values.Add("rq2", txtRq2.Text);
            cookies.Values.Add("xh", txtxh.Text);
            //保存cookie
            Response.AppendCookie(cookies);
        }

        private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
        {
            Session["student_cfxxpage"] = e.NewPageIndex;
            BindData();
        }

        private void lnkToExcel_Click(object sender, EventArgs e)
        {
            // Rebinding first fills the grid with the current filtered and sorted data before its
            // columns, 0 through the last, are exported.
            BindData();

            Response.Write(PageCtrl.ExportDvToCsvFile(this, dgData, 0, dgData.Columns.Count - 1, "奖惩情况统计"));
        }
    }


}
