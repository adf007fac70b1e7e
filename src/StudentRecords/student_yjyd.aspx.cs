/*
 * Shows student status-change records in a sortable, paged grid, filtered by a date range, a
 * change category, a college selector, a student number and a year list. On the first request
 * Page_Load fills the college and category lists, restores the last filters from a cookie named
 * after the page, and then binds the grid. Every search, filter change, sort, delete and export
 * rebinds through BindData, which also saves the filters back to that cookie. The sort expression
 * and page index are kept in the session keys "ydeditsort" and "page". Adding a record and the
 * batch action redirect to other pages.
 */
namespace Gmis.StudentRecords
{
    using Gmis;
    using GmisData;
    using Infragistics.WebUI.WebDataInput;
    using LogicLayer;
    using System;
    using System.Collections;
    using System.Data;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class student_yjyd : Page
    {
        protected Button btnplyd;
        protected ImageButton btnSearch;
        protected DataGrid dgData;
        protected DataGrid dgStudent;
        protected DropDownList dlistyd;
        protected DropDownList drpnx;
        protected HyperLink lnkExit;
        protected LinkButton lnkToExcel;
        protected Label Label1;
        protected Label Label2;
        protected Label lblnx;
        protected Label lblRightID;
        protected LinkButton cmdAdd;
        protected SearchYx SearchYx1;
        protected Panel Panel1;
        public Hashtable table;
        protected TextBox txtxh;
        protected WebDateTimeEdit txtRq1;
        protected WebDateTimeEdit txtRq2;

        /// <summary>
        /// The cookie name comes from the last path segment of the raw URL, up to its first dot, so
        /// "/a/student_yjyd.aspx?x=1" gives "student_yjydSearchValue". SaveCookie builds the same
        /// name. With no cookie, the controls keep their defaults.
        /// </summary>
        private void AutoIni()
        {
            string rawUrl = base.Request.RawUrl;
            char[] separator = new char[] { '/' };
            string[] strArray = rawUrl.Split(separator);
            string str2 = strArray[strArray.Length - 1];
            separator = new char[] { '.' };
            string[] strArray2 = str2.Split(separator);
            string str3 = strArray2[0];
            HttpCookie cookie = base.Request.Cookies[str3 + "SearchValue"];
            if (cookie != null)
            {
                PageCtrl.SetDrpValue(this.dlistyd, cookie.Values["yd"]);
                this.txtRq1.Text = cookie.Values["rq1"];
                this.txtRq2.Text = cookie.Values["rq2"];
                this.txtxh.Text = cookie.Values["xh"];
            }
        }

        private void BindData()
        {
            // Saving first means the cookie holds the filters of this query, including those of
            // sort, delete and export rebinds.
            this.SaveCookie();
            DataView dv = DataQueryClass.GetStudent_YDXX(this.txtRq1.Text, this.txtRq2.Text, this.SearchYx1.yxValue, this.dlistyd.SelectedValue.Trim(), this.txtxh.Text, this.drpnx.SelectedValue);
            this.lblRightID.Text = "记录数共有：(" + dv.Count + ")条";
            // With no stored sort the empty expression leaves the view in query order.
            dv.Sort = DataQueryClass.IsNull(this.Session["ydeditsort"], "").ToString();
            // When the session has no page index, binding starts on page 0.
            this.dgData.CurrentPageIndex = int.Parse(DataQueryClass.IsNull(this.Session["page"], "0").ToString());
            this.dgData.DataSource = dv;

            // A stored page index can point past the last page after the filters shrink the
            // result, and then DataBind throws. For example, index 5 against 3 pages retries on
            // page PageCount - 1 = 2.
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

        private void BindYD()
        {
            this.dlistyd.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select ydlbm,ydlb from dm_xjyd");
            this.dlistyd.DataTextField = "ydlb";
            this.dlistyd.DataValueField = "ydlbm";
            this.dlistyd.DataBind();
            // The item is inserted after DataBind so that binding does not drop it and it stays
            // first. Its empty value is what the query receives for that filter.
            this.dlistyd.Items.Insert(0, new ListItem("全部", ""));
        }

        private void BindYX()
        {
            this.SearchYx1.BindDrop(true);
        }

        private void btnplyd_Click(object sender, EventArgs e)
        {
            base.Response.Redirect("student_xjydpl.aspx?Action=0");
        }

        private void btnSearch_Click(object sender, ImageClickEventArgs e)
        {
            this.BindData();
        }

        private void cmdAdd_Click(object sender, EventArgs e)
        {
            base.Response.Redirect("student_yjydAction.aspx?Action=0");
        }

        private void drpnx_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.BindData();
        }

        private void dgData_DeleteCommand(object source, DataGridCommandEventArgs e)
        {
            // The item index picks the matching key from the grid's DataKeys, which is the id used
            // to delete the row.
            string str = this.dgData.DataKeys[e.Item.ItemIndex].ToString();
            SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "delete xj_xjyd where id='" + str.Replace("'", "''") + "'");
            this.BindData();
        }

        private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            // Header, footer and separator items have negative indexes, so only data rows get the
            // hover colors.
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
            LinkButton button = (LinkButton) e.Item.FindControl("LinkButton1");
            if (button != null)
            {
                // When confirm returns false the click is cancelled, so the postback and
                // DeleteCommand run only after the user agrees.
                button.Attributes.Add("onclick", "return confirm('确定要删除该记录吗?')");
            }
        }

        private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
        {
            // Sorting the same column again toggles the order: "name" becomes "name desc". A
            // further click compares "name desc" with "name", finds no match and goes back to
            // ascending.
            if (DataQueryClass.IsNull(this.Session["ydeditsort"], "").ToString() == e.SortExpression)
            {
                this.Session["ydeditsort"] = e.SortExpression + " desc";
            }
            else
            {
                this.Session["ydeditsort"] = e.SortExpression;
            }
            this.BindData();
        }

        private void dlistyd_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only this value shows the year label, the year list and grid column 9; any other
            // value hides them.
            if (this.dlistyd.SelectedValue == "101")
            {
                this.lblnx.Visible = true;
                this.drpnx.Visible = true;
                this.dgData.Columns[9].Visible = true;
            }
            else
            {
                this.lblnx.Visible = false;
                this.drpnx.Visible = false;
                this.dgData.Columns[9].Visible = false;
            }
            this.BindData();
        }

        private void InitializeComponent()
        {
            this.dlistyd.SelectedIndexChanged += new EventHandler(this.dlistyd_SelectedIndexChanged);
            this.btnSearch.Click += new ImageClickEventHandler(this.btnSearch_Click);
            this.lnkToExcel.Click += new EventHandler(this.lnkToExcel_Click);
            this.cmdAdd.Click += new EventHandler(this.cmdAdd_Click);
            this.dgData.ItemCreated += new DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.SortCommand += new DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.dgData.DeleteCommand += new DataGridCommandEventHandler(this.dgData_DeleteCommand);
            this.btnplyd.Click += new EventHandler(this.btnplyd_Click);
            base.Load += new EventHandler(this.Page_Load);
        }

        private void lnkToExcel_Click(object sender, EventArgs e)
        {
            // Rebinding first fills the grid with the current filtered rows before they are
            // written out.
            this.BindData();
            base.Response.Write(PageCtrl.ExportDvToCsvFile(this, this.dgData, 0, this.dgData.Columns.Count - 4, "学生学籍异动信息"));
        }

        protected override void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
        }

        private void Page_Load(object sender, EventArgs e)
        {
            // On postbacks view state keeps the lists and grid, and each event handler rebinds on
            // its own.
            if (!this.Page.IsPostBack)
            {
                this.BindYX();
                this.BindYD();
                this.AutoIni();
                this.BindData();
            }
        }

        private void SaveCookie()
        {
            string rawUrl = base.Request.RawUrl;
            char[] separator = new char[] { '/' };
            string[] strArray = rawUrl.Split(separator);
            string str2 = strArray[strArray.Length - 1];
            separator = new char[] { '.' };
            string[] strArray2 = str2.Split(separator);
            string str3 = strArray2[0];
            // No expiry is set, so this is a session cookie that the browser drops when it closes.
            HttpCookie cookie = new HttpCookie(str3 + "SearchValue");
            cookie.Values.Add("yd", this.dlistyd.SelectedValue);
            cookie.Values.Add("rq1", this.txtRq1.Text);
            cookie.Values.Add("rq2", this.txtRq2.Text);
            cookie.Values.Add("xh", this.txtxh.Text);
            base.Response.AppendCookie(cookie);
        }
    }
}
