/*
 * Lists student status-change records for review and lets a reviewer approve one. On the first
 * request Page_Load fills the department picker and the change-type list, restores saved search
 * criteria from a cookie, then binds the grid. That order lets the restored change type be picked
 * from items that already exist, and lets the restored dates and student number reach the first
 * query. Every rebind goes through BindData, which first writes the current criteria back to the
 * cookie. Sort order and page index are read from session, and an approval updates the record and
 * rebinds.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using GmisData;

namespace Gmis.Finance
{
    public class StatusChangeReview : System.Web.UI.Page
    {


        #region Web 窗体设计器生成的代码
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.TextBox txtxh;
        protected System.Web.UI.WebControls.ImageButton btnSearch;
        protected System.Web.UI.WebControls.Panel Panel1;
        protected System.Web.UI.WebControls.DataGrid dgStudent;
        protected System.Web.UI.WebControls.LinkButton cmdAdd;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.DataGrid dgData;
        public Hashtable table;
        protected System.Web.UI.WebControls.DropDownList dlistyd;
        protected System.Web.UI.WebControls.Label lblRightID;
        protected System.Web.UI.WebControls.LinkButton lnkToExcel;
        protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtRq1;
        protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtRq2;
        protected System.Web.UI.WebControls.Label YearLabel;
        protected System.Web.UI.WebControls.DropDownList YearDropDown;
        protected System.Web.UI.WebControls.RadioButton rdosh;
        protected System.Web.UI.WebControls.RadioButton rdosh1;
        protected Gmis.SearchYx SearchYx1;


        private void Page_Load(object sender, System.EventArgs e)
        {
            // Postbacks skip this, so the user's current selections and the grid's view state are
            // not overwritten by fresh bindings.
            if (!Page.IsPostBack)
            {
                BindYX();
                BindYD();
                AutoIni();
                BindData();
            }
        }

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
            this.dlistyd.SelectedIndexChanged += new System.EventHandler(this.dlistyd_SelectedIndexChanged);
            this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
            this.rdosh.CheckedChanged += new System.EventHandler(this.rdosh_CheckedChanged);
            this.rdosh1.CheckedChanged += new System.EventHandler(this.rdosh1_CheckedChanged);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion


        private void BindYX()
        {
            SearchYx1.BindDrop(true);
        }

        private void BindYD()
        {

            // Items come straight from the dm_xjyd table, with the code column as the value and
            // the name column as the text.
            dlistyd.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select ydlbm,ydlb from dm_xjyd");
            dlistyd.DataTextField = "ydlb";
            dlistyd.DataValueField = "ydlbm";
            dlistyd.DataBind();
            // The inserted first item has an empty value, so choosing it passes an empty
            // change-type code to the query.
            dlistyd.Items.Insert(0, new ListItem("全部", ""));
        }

        private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            BindData();

        }

        private void BindData()
        {
            // Saving before querying means the cookie holds the criteria of the last grid bind,
            // including binds triggered by sorting or by the radios.
            SaveCookie();
            string xjshzt;
            // The review-state flag is "0" when rdosh is checked and "1" otherwise, so with
            // neither radio checked the query uses "1".
            if (rdosh.Checked) xjshzt = "0";
            else xjshzt = "1";

            DataView mydataview = LogicLayer.DataQueryClass.GetStudent_YDXX(txtRq1.Text, txtRq2.Text, SearchYx1.yxValue,
                dlistyd.SelectedValue.Trim(), txtxh.Text, YearDropDown.SelectedValue, xjshzt);
            lblRightID.Text = "记录数共有：(" + mydataview.Count + ")条";
            // An empty string leaves the view unsorted; otherwise the value is a column name,
            // optionally followed by " desc", as written by dgData_SortCommand.
            mydataview.Sort = LogicLayer.DataQueryClass.IsNull(Session["ydshsort"], "").ToString();
            // CurrentPageIndex is zero-based, so the default of "1" selects the second page, and a
            // non-numeric session value makes int.Parse throw.
            dgData.CurrentPageIndex = int.Parse(LogicLayer.DataQueryClass.IsNull(Session["page"], "1").ToString());
            dgData.DataSource = mydataview;
            try
            {
                dgData.DataBind();
            }
            catch
            {
                // If binding throws, the grid rebinds at the last page as counted by PageCount;
                // for example, with a PageCount of 3 the retry uses index 2, and with 1 it uses
                // index 0.
                dgData.CurrentPageIndex = dgData.PageCount - 1;
                dgData.DataBind();
            }
        }

        private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            // Header, footer and pager items have an ItemIndex of -1, so only data rows get the
            // hover highlight.
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
            // Only rows whose template contains linkSH get the prompt, and returning false from
            // confirm cancels the postback.
            LinkButton btnDel = (LinkButton)e.Item.FindControl("linkSH");
            if (btnDel != null)
            {
                btnDel.Attributes.Add("onclick", "return confirm('确定审核通过吗?')");
            }
        }

        private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {

            // Clicking the same column again toggles the order: a stored "name" plus a click on
            // "name" gives "name desc", and a further click compares "name desc" with "name",
            // finds no match and goes back to ascending "name".
            if (LogicLayer.DataQueryClass.IsNull(Session["ydshsort"], "").ToString() == e.SortExpression)
                Session["ydshsort"] = e.SortExpression + " desc";
            else
                Session["ydshsort"] = e.SortExpression;
            BindData();
        }

        private void dlistyd_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Only the change type with code "101" shows the year selector and grid column index
            // 9, the tenth column; any other choice hides them, and the grid is rebound with the
            // new filter.
            if (dlistyd.SelectedValue == "101")
            {
                this.YearLabel.Visible = true;
                this.YearDropDown.Visible = true;
                this.dgData.Columns[9].Visible = true;
            }
            else
            {
                this.YearLabel.Visible = false;
                this.YearDropDown.Visible = false;
                this.dgData.Columns[9].Visible = false;
            }
            BindData();
        }

        private void drpnx_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            BindData();
        }


        /// <summary>
        /// 初始化搜索条件
        /// </summary>
        private void AutoIni()
        {
            // The cookie name comes from the last URL segment: for
            // "/Finance/StatusChangeReview.aspx?a=1" the part before the first '.' is
            // "StatusChangeReview", giving "StatusChangeReviewSearchValue", the same name
            // SaveCookie writes.
            string RawUrl = Request.RawUrl;
            string[] sp, sp1;
            string CookieName;
            sp = RawUrl.Split('/');
            string lastname = sp[sp.Length - 1];
            sp1 = lastname.Split('.');
            CookieName = sp1[0];
            HttpCookie MyCookie = Request.Cookies[CookieName + "SearchValue"];
            //取得多个查询条件
            if (MyCookie != null)
            {
                // Only the change type, both dates and the student number are restored; the
                // department, the year and the review radios keep their defaults.
                PageCtrl.SetDrpValue(dlistyd, MyCookie.Values["yd"]);
                txtRq1.Text = MyCookie.Values["rq1"];
                txtRq2.Text = MyCookie.Values["rq2"];
                txtxh.Text = MyCookie.Values["xh"];
            }

        }


        private void SaveCookie()
        {
            // The name must be derived exactly as in AutoIni, so that both methods read and write
            // the same cookie.
            string RawUrl = Request.RawUrl;
            string[] sp, sp1;
            string CookieName;
            sp = RawUrl.Split('/');
            string lastname = sp[sp.Length - 1];
            sp1 = lastname.Split('.');
            CookieName = sp1[0];
            //**定义cookie对象
            HttpCookie MyCookie = new HttpCookie(CookieName + "SearchValue");
            //给cookie赋值
            MyCookie.Values.Add("yd", dlistyd.SelectedValue);
            MyCookie.Values.Add("rq1", txtRq1.Text);
            MyCookie.Values.Add("rq2", txtRq2.Text);
            MyCookie.Values.Add("xh", txtxh.Text);

            //追加cookie
            Response.AppendCookie(MyCookie);
        }

        /// <summary>
        /// Rebinds with the review-state flag that the new radio state selects in BindData.
        /// </summary>
        private void rdosh_CheckedChanged(object sender, System.EventArgs e)
        {
            BindData();
        }

        private void rdosh1_CheckedChanged(object sender, System.EventArgs e)
        {
            BindData();
        }

        private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            // DataKeys is indexed by the row's position on the current page and gives the id of
            // the record to update.
            string Id = dgData.DataKeys[e.Item.ItemIndex].ToString();
            TextBox txtshnr = (TextBox)e.Item.FindControl("txtshnr");
            using (SqlConnection conn = new SqlConnection(DbConfig.GetSetting()))
            {
                // Sets the record's status to '1' and stores the trimmed review text, passing both
                // values as parameters; the using block disposes the connection before the grid is
                // rebound.
                SqlCommand cmd = new SqlCommand("update xj_xjyd set status='1',shnr=@shnr where id=@id", conn);
                cmd.Parameters.AddWithValue("@shnr", txtshnr.Text.Trim());
                cmd.Parameters.AddWithValue("@id", Id);
                conn.Open();
                cmd.ExecuteNonQuery();
            }
            BindData();
        }
    }
}
