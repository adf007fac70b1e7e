/*
 * Lists rows of by_dbwyhxx in a paged, sortable DataGrid, filtered by a department dropdown and a
 * bh text box, and deletes rows by their grid key. On the first request BindDrop fills the
 * dropdown from PY_XS and BindData binds the grid. Later postbacks only change session state or
 * the filters and then call BindData again. BuildSQL reads the live control values on every bind.
 * Session["page"] and Session["lwdbxxsort"] carry the page index and sort string between requests,
 * and the "page" key is also used by the other list pages in this document.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using Gmis;
using System.Data.SqlClient;
using GmisData;

namespace Gmis.Graduation
{
    public class CampusUnitListPage : Nsoft.Common.PageBase
    {
        protected System.Web.UI.WebControls.DropDownList dlistDept;
        protected System.Web.UI.WebControls.TextBox IdSearchBox;
        protected System.Web.UI.WebControls.Label lblNum;
        protected System.Web.UI.WebControls.LinkButton cmdRefresh;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.DataGrid dgData;
        protected System.Web.UI.WebControls.LinkButton LinkButton2;
        protected System.Web.UI.WebControls.LinkButton LinkButton1;
        protected System.Web.UI.WebControls.LinkButton cmdAdd;

        private void Page_Load(object sender, System.EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                BindDrop();
                BindData();
            }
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
            this.LinkButton1.Click += new System.EventHandler(this.LinkButton1_Click);
            this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion



        private void BindDrop()
        {
            // The blank-valued item goes in after DataBind because DataBind rebuilds Items. Its ""
            // value makes BuildSQL leave out the department filter, so it stands for all
            // departments.
            ListItem li = new ListItem("--请选择--", "");
            //院系
            string strSql = "Select * from PY_XS";
            dlistDept.DataSource = GmisData.SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strSql).Tables[0].DefaultView;
            dlistDept.DataTextField = "XSMC";
            dlistDept.DataValueField = "XSBH";
            dlistDept.DataBind();
            dlistDept.Items.Insert(0, li);
        }

        private void BindData()
        {
            DataView dvData = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, BuildSQL()).Tables[0].DefaultView;
            // The count is taken from the whole result table, so it shows every matching row, not
            // only those on the current page.
            lblNum.Text = "(共有" + dvData.Table.Rows.Count.ToString() + "条)";
            dgData.CurrentPageIndex = int.Parse(ts.IsNull(Session["page"], "0").ToString());
            dvData.Sort = ts.IsNull(Session["lwdbxxsort"], "").ToString();
            dgData.DataSource = dvData;
            // A stored page index can be beyond the new result, for example page 5 after a filter
            // leaves only 2 pages, and then DataBind throws. The catch moves to PageCount - 1,
            // which is index 1 here, and binds again.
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
        /// 根据院系编号取院系名称
        /// </summary>
        public string BindYX(string str)
        {
            // Finds the XSMC text for an XSBH code by loading every PY_XS row into a throwaway
            // DropDownList and scanning its items. An empty code returns "", and so does a code
            // with no match. The input is trimmed but item values are not, and if several items
            // match, the last one wins.
            string strResult = "";
            DropDownList rdo = new DropDownList();
            string strSQLYX = "select * from PY_XS";
            rdo.DataSource = GmisData.SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strSQLYX).Tables[0].DefaultView;
            rdo.DataTextField = "XSMC";
            rdo.DataValueField = "XSBH";
            rdo.DataBind();
            if (str != "")
            {
                for (int j = 0; j < rdo.Items.Count; j++)
                    if (rdo.Items[j].Value == str.Trim())
                        strResult = rdo.Items[j].Text;
            }

            return strResult;
        }

        /// <summary>
        /// Doubles single quotes so the value can sit inside a '...' SQL literal, so O'Neil becomes
        /// O''Neil. Null becomes "".
        /// </summary>
        private static string EscapeSql(string value)
        {
            if (value == null) return "";
            return value.Replace("'", "''");
        }

        private string BuildSQL()
        {

            // "where 1=1" lets each optional filter be appended as " and ..." without checking
            // whether it is the first condition. distinct collapses rows that repeat bh, mc and
            // ssyx.
            string strSQL = "select distinct bh,mc,ssyx from by_dbwyhxx where 1=1";

            if (dlistDept.SelectedValue != "")
            {
                strSQL = strSQL + " and ssyx='" + EscapeSql(dlistDept.SelectedValue) + "'";
            }
            if (IdSearchBox.Text.Trim() != "")
            {
                // The emptiness test trims the text, but the value put into the query is the raw
                // text.
                strSQL = strSQL + " and bh='" + EscapeSql(IdSearchBox.Text) + "'";
            }
            return strSQL;
        }

        private void cmdAdd_Click(object sender, System.EventArgs e)
        {

            Response.Redirect("DefenseCommitteePage.aspx");
        }


        private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            // DataKeys is indexed by the clicked item's position on the current page. Every
            // by_dbwyhxx row with that bh is deleted, and the rebind then recounts. If the last
            // row of the final page went, the catch in BindData falls back one page.
            string sid = dgData.DataKeys[e.Item.ItemIndex].ToString();
            string sql = "delete by_dbwyhxx where bh='" + EscapeSql(sid) + "'";
            GmisData.SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, sql);
            BindData();
        }

        private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            // The index must be in Session before BindData runs, because BindData reads it from
            // there and not from the event args.
            Session["page"] = e.NewPageIndex;
            BindData();
        }

        private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            // Clicking the same column twice flips the sort. The first click on "bh" stores "bh",
            // the second stores "bh desc", and a third stores "bh" again because "bh desc" no
            // longer equals "bh".
            if (ts.IsNull(Session["lwdbxxsort"], "").ToString() == e.SortExpression)
                Session["lwdbxxsort"] = e.SortExpression + " desc";
            else
                Session["lwdbxxsort"] = e.SortExpression;
            BindData();
        }

        private void LinkButton1_Click(object sender, System.EventArgs e)
        {
            // Rebinds with whatever filter values are now in the controls.
            BindData();
        }
    }
}
