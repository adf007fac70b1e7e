/*
 * Four Web Forms pages read and maintain records through SqlData, using both text SQL and stored
 * procedures. dsexp builds a select over xk_dsxx from the fields checked in chkSelField and from
 * the filter controls. It shows the result in a paged, sortable grid whose columns are rebuilt on
 * each request, and can export the same query to a dBASE file. Its handlers share state through
 * the Session keys dsexppage, dsexpsort, fielddstext and fieldvalue, and GetSelField must rewrite
 * the last two before setDataGrid reads them. dsjf and dsjf_tdxy pass their selections to stored
 * procedures, and dsjf_tdxy merges first-column cells across rows. dsjf_talraro loads and saves
 * one xk_dsjf row per nd.
 */
namespace Gmis.Enrollment
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Nsoft.Common;
	using GmisData;
	using LogicLayer;
    using System.Data.SqlClient;

	/// <summary>
	/// Every data refresh goes through BindData, which calls BuildSQL first so that the session
	/// field lists match the checked fields before the grid columns are rebuilt from them.
	/// </summary>
	public class dsexp : PageBase
    {
        protected System.Web.UI.WebControls.Label lblNum;
        protected System.Web.UI.WebControls.LinkButton cmdRefresh;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.DataGrid dgData;
        protected iOfficeWebControls.CheckedListBox chkSelField;
        protected SeachSel SeachSel1;
        protected SeachSel SeachSel2;
        protected SeachSel SeachSel3;
        protected SeachSel SeachSel4;
        protected SeachSel SeachSel5;
        protected SeachSel SeachSel6;
        protected System.Web.UI.WebControls.LinkButton lnkToExcel;
        protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
        protected System.Web.UI.WebControls.DropDownList drpdslb, drpzzxx;
        protected System.Web.UI.WebControls.CheckBox CheckBox1;
        protected Wuqi.Webdiyer.AspNetPager pager;
        protected SearchYx SearchYx1;

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			if (IsPostBack)
				setDataGrid();	// the grid's columns are built in code: again, before its header links post back
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            this.CheckBox1.CheckedChanged += new System.EventHandler(this.CheckBox1_CheckedChanged);
            this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
            this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
            this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
            this.Load += new System.EventHandler(this.Page_Load);

        }
		#endregion

		/// <summary>
		/// Drop-downs and the field list are bound only on the first request; on postbacks their
		/// items and selections come back from view state.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
            if (!Page.IsPostBack)
                this.BindDrop();
		}

        /// <summary>
        /// All six SeachSel controls get the table name xk_dsxx before SeachSelIni calls BindField
        /// on each of them.
        /// </summary>
        private void BindDrop()
        {
            this.SeachSel1.TableName = "xk_dsxx";
            this.SeachSel2.TableName = "xk_dsxx";
            this.SeachSel3.TableName = "xk_dsxx";
            this.SeachSel4.TableName = "xk_dsxx";
            this.SeachSel5.TableName = "xk_dsxx";
            this.SeachSel6.TableName = "xk_dsxx";

            SeachSelIni();

            this.SearchYx1.BindDrop(false);

            BindSelField();
        }

        private void BindSelField()
        {
            // Each field's value is fieldsel, or fieldid when fieldsel is empty. A fieldsel such
            // as "c=a+b" is a T-SQL "alias = expression" item, so its result column is named c,
            // and setDataGrid later binds to the part before '='.
            DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, @"select case when fieldsel='' then fieldid else fieldsel end field,fieldname,'' fieldsum from common_table_field where tableid = 'xk_dsxx'   ").Tables[0];
            this.chkSelField.DataSource = dt;
            this.chkSelField.DataBind();
            // Every field starts checked, so the first query selects all listed fields.
            for (int i = 0; i < this.chkSelField.Items.Count; i++)
                this.chkSelField.Items[i].Selected = true;
        }

        private void BindData()
        {
            string strSql = this.BuildSQL();
            DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strSql).Tables[0].DefaultView;
            // The count covers every row returned, not just the page on screen.
            lblNum.Text = "(共:" + dv.Table.Rows.Count + "人)";

            pager.PageSize = 15;
            pager.RecordCount = dv.Count;
            // The pager uses 1-based pages, and Session["dsexppage"] stores them that way. Both
            // paging handlers write it.
            pager.CurrentPageIndex =int.Parse(ts.IsNull(Session["dsexppage"],"1").ToString());
            pager.CustomInfoText = "记录总数：<font color='blue'><b>" + pager.RecordCount + "</b></font>";
            pager.CustomInfoText += " 总页数：<font color='blue'><b>" + pager.PageCount + "</b></font>";
            pager.CustomInfoText += " 当前页：<font color='red'><b>" + pager.CurrentPageIndex + "</b></font>";
            pager.CustomInfoText += " 每页：<font color='blue'><b>" + pager.PageSize + "</b></font>条记录";

            setDataGrid();

            // When no field is checked, GetSelField stores " * ". setDataGrid then adds no
            // columns, so the pager is hidden and the count is shown as zero.
            if (ts.IsNull(Session["fielddstext"], "").ToString() == " * ")
            {
                pager.Visible = false;
                this.lblNum.Text = "(共:0人)";
            }
            else
                pager.Visible = true;

            // DataGrid pages are zero-based, so the stored page is reduced by one. For example, a
            // stored page of 3 becomes index 2.
            dgData.CurrentPageIndex = int.Parse(ts.IsNull(Session["dsexppage"], "1").ToString()) - 1;
            // An empty sort string leaves the rows in query order. Otherwise it holds what
            // dgData_SortCommand stored, such as "a" or "a desc".
            dv.Sort = ts.IsNull(Session["dsexpsort"], "").ToString();
            this.dgData.DataSource = dv;
            // If the stored page lies past the last page, for example page 5 after a filter leaves
            // only 2 pages, DataBind throws. The grid then binds the last page instead, while
            // Session["dsexppage"] keeps its old value.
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

        /// <summary>
        /// Clears the grid's columns and adds one bound column per entry of Session["fieldvalue"],
        /// paired by position with the header texts in Session["fielddstext"].
        /// </summary>
        private void setDataGrid()
        {
            dgData.Columns.Clear();
            dgData.AllowPaging = true;
            dgData.AllowSorting = true;
            dgData.AutoGenerateColumns = false;
            if (ts.IsNull(Session["fielddstext"], "").ToString() != "" && ts.IsNull(Session["fielddstext"], "").ToString() != " * ")
            {
                // a1 and a2 line up because GetSelField appends each checked item's text and value
                // in the same loop.
                string[] a1 = Session["fielddstext"].ToString().Split(',');
                string[] a2 = Session["fieldvalue"].ToString().Split(',');
                // If a1 holds fewer entries than a2, the loop stops at the first missing header,
                // and the columns added up to that point stay in the grid.
                try
                {
                    for (int i = 0; i < a2.Length; i++)
                    {
                        // Only text before an '=' at position 1 or later is kept. For example,
                        // "c=a+b" becomes "c", while a value without '=' is used whole.
                        if (a2[i].IndexOf("=") > 0)
                            a2[i] = a2[i].Substring(0, a2[i].IndexOf("="));

                        BoundColumn DataCol = new BoundColumn();
                        DataCol.DataField = a2[i];
                        DataCol.HeaderText = a1[i];
                        DataCol.HeaderStyle.Wrap = false;
                        DataCol.ItemStyle.Wrap = false;
                        DataCol.SortExpression = a2[i];
                        dgData.Columns.Add(DataCol);
                    }

                }
                catch
                {
                }
            }
        }


        /// <summary>
        /// The select list comes from GetSelField, which also overwrites the session field lists on
        /// every call, including the export's call. "where 1=1" lets each filter begin with " and".
        /// The three drop-down filters are quoted through SqlEscape, and the SeachSel fragments are
        /// appended in the order 5, 6, 3, 4, 1, 2.
        /// </summary>
        public string BuildSQL()
        {
            // 返回 SQL 语句。
            string strSql = @" select ";
            strSql += GetSelField();

            strSql += " from xk_dsxx";
            
            strSql += " where 1=1 ";

            if (SearchYx1.yxValue != "")
                strSql += @" and xk_dsxx.yxsh='" + SqlEscape(this.SearchYx1.yxValue) + "'";

            if (this.drpzzxx.SelectedValue != "")
                strSql += @" and xk_dsxx.zgxx='" + SqlEscape(this.drpzzxx.SelectedValue) + "'";

            if (this.drpdslb.SelectedValue != "")
                strSql += @" and xk_dsxx.dslbm='" + SqlEscape(this.drpdslb.SelectedValue) + "'";


            strSql += "" + this.SeachSel5.QuerySql + "" + this.SeachSel6.QuerySql + "" + this.SeachSel3.QuerySql + "" + this.SeachSel4.QuerySql;
            strSql += this.SeachSel1.QuerySql + this.SeachSel2.QuerySql;

            // The replacement runs over the whole statement, select list included. For example, a
            // fragment " and xj.a='1'" becomes " and xk_dsxx.a='1'".
            strSql = strSql.Replace("xj.", "xk_dsxx.");

            return strSql;
        }

        /// <summary>
        /// Doubles each single quote so a value stays inside its quoted literal. For example, a'b
        /// becomes a''b; null is returned as null.
        /// </summary>
        private static string SqlEscape(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        private void cmdRefresh_Click(object sender, System.EventArgs e)
        {
            BindData();
        }

        private void cmdAdd_Click(object sender, System.EventArgs e)
        {
            Response.Redirect("student_info1.aspx?returnPage=xlslist.aspx");
        }

        /// <summary>
        /// The DataGrid's zero-based index is stored plus one, to match the 1-based pager
        /// convention that BindData reads back.
        /// </summary>
        private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            Session["dsexppage"] = e.NewPageIndex + 1;
            BindData();
        }

        /// <summary>
        /// Header, footer and pager items have an ItemIndex of -1, so only data rows get the hover
        /// colours.
        /// </summary>
        private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
        }

        private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
        }

        /// <summary>
        /// Clicking the same column twice toggles the direction. A first click stores "a", a second
        /// stores "a desc", and a third stores "a" again because "a desc" no longer equals "a".
        /// </summary>
        private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            if (ts.IsNull(Session["dsexpsort"], "").ToString() == e.SortExpression)
                Session["dsexpsort"] = e.SortExpression + " desc";
            else
                Session["dsexpsort"] = e.SortExpression;

            BindData();
        }

        private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            BindData();
        }

        private void SeachSelIni()
        {
            //初始化查询条件
            this.SeachSel3.BindField(false);
            this.SeachSel4.BindField(false);
            this.SeachSel1.BindField(false);
            this.SeachSel2.BindField(false);

            this.SeachSel5.BindField(false);
            this.SeachSel6.BindField(false);
        }

 

        private void SaveSelCookie()
        {
        }

        /// <summary>
        /// Joins the checked values and texts with commas and drops the trailing comma. For
        /// example, checked items with values a and b give "a,b". With nothing checked, both lists
        /// become " * ", which selects every column of xk_dsxx.
        /// </summary>
        private string GetSelField()
        {
            string strField = "";
            string strName = "";
            for (int i = 0; i < chkSelField.Items.Count; i++)
            {
                if (chkSelField.Items[i].Selected)
                {
                    strField += chkSelField.Items[i].Value + ",";
                    strName += chkSelField.Items[i].Text + ",";
                }
            }
            if (strField != "")
            {
                strField = strField.Substring(0, strField.Length - 1);
                strName = strName.Substring(0, strName.Length - 1);
            }
            else
            {
                strField = " * ";
                strName = " * ";
            }
            Session.Remove("fielddstext");
            Session.Remove("fieldvalue");
            Session["fielddstext"] = strName;
            Session["fieldvalue"] = strField;
            return strField;
        }


        /// <summary>
        /// Item 0 is always set to selected, and the rest follow CheckBox1. Unchecking it with five
        /// fields leaves only the first one selected.
        /// </summary>
        private void CheckBox1_CheckedChanged(object sender, System.EventArgs e)
        {
            this.chkSelField.Items[0].Selected = true;
            for (int i = 1; i < chkSelField.Items.Count; i++)
                this.chkSelField.Items[i].Selected = this.CheckBox1.Checked;
        }

        /// <summary>
        /// BindData runs first so the grid and the session field lists reflect the current
        /// selections. The export then re-runs BuildSQL for all matching rows, not just one page.
        /// Each export writes into its own directory named by a new GUID under ../out, so separate
        /// exports do not share a dsexp.dbf path. On success a script opens that file's URL.
        /// </summary>
        private void lnkToExcel_Click(object sender, System.EventArgs e)
        {
            BindData();
            string exportDir = Guid.NewGuid().ToString("N");
            System.IO.Directory.CreateDirectory(Server.MapPath("../out/" + exportDir + "/"));
            DbFileMapDataSet dds = new DbFileMapDataSet(Server.MapPath("../out/" + exportDir + "/"), @"dsexp", DbFileMapDataSet.TableType.dBASE3Exp);
            DataSet ds = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, this.BuildSQL());
            string url = "";
            if (dds.Convert(ds))
            {
                url = PageBase.UrlBase + @"/out/" + exportDir + @"/dsexp.dbf";
                Response.Write("<script language=javascript>window.open('" + url + "')</script>");
            }
            else PageCtrl.ShowMessage(this, "导出失败，请联系管理员!");
        }

        /// <summary>
        /// AspNetPager page indexes are already 1-based, so the new index is stored unchanged,
        /// unlike in dgData_PageIndexChanged.
        /// </summary>
        private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
        {
            Session["dsexppage"] = e.NewPageIndex;
            BindData();
        }
	}


    /// <summary>
    /// Runs the stored procedure p_xkjsb_dsjf with the selected yxValue and the year typed in
    /// TextBox1, and keeps the result in the protected ds field. The yx and year fields are set on
    /// every request for use by the page.
    /// </summary>
    public class dsjf : PageBase
    {
        protected DataSet ds = new DataSet();
        protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
        protected System.Web.UI.WebControls.TextBox TextBox1;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;

        protected SearchYx SearchYx1;
        protected System.Web.UI.HtmlControls.HtmlInputButton Button1;
        protected string yx, year;
        private void Page_Load(object sender, System.EventArgs e)
        {
            if (!Page.IsPostBack)
                SearchYx1.BindDrop(false);
            // These run on every request, after BindDrop has filled SearchYx1 on the first load.
            this.yx = SearchYx1.yxText;
            this.year = this.TextBox1.Text;
        }

        private void BindData()
        {
            SqlParameter[] sp = new SqlParameter[2];
            sp[0] = new SqlParameter("@yx", SqlDbType.VarChar);
            sp[0].Value = SearchYx1.yxValue;
            sp[1] = new SqlParameter("@year", SqlDbType.VarChar);
            sp[1].Value = TextBox1.Text;

            // Both parameters are sent as varchar; an empty year is passed as an empty string.
            ds = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.StoredProcedure, "p_xkjsb_dsjf", sp);
            string str="";
            for (int j = 0; j < ds.Tables[0].Columns.Count; j++)
            {
                str= ds.Tables[0].Columns[j].DataType.ToString();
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
            this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
            this.Button1.ServerClick += new System.EventHandler(this.Button1_ServerClick);
            this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

        private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            BindData();
        }

        private void Button1_ServerClick(object sender, System.EventArgs e)
        {
            this.Response.Redirect("../index.aspx");
        }
    }

    /// <summary>
    /// Lets the user pick an nj and a py_xs entry, runs p_dsjfcx_tdxy for them, and shows the rows
    /// with equal first cells merged.
    /// </summary>
    public class dsjf_tdxy : PageBase
    {
        protected System.Web.UI.WebControls.Label lblNum;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.DataGrid dgData;
        protected System.Web.UI.WebControls.DropDownList drpnj;
        protected System.Web.UI.WebControls.DropDownList drpyx;
        protected System.Web.UI.WebControls.LinkButton linkPrint;
        protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
        protected DataTable dt;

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
            this.linkPrint.Click += new System.EventHandler(this.linkPrint_Click);
            this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        private void Page_Load(object sender, System.EventArgs e)
        {
            if (!Page.IsPostBack)
                BindYx();
        }

        private void BindYx()
        {
            string strSql = " select distinct nj from xj order by nj desc ";
            drpnj.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strSql).Tables[0].DefaultView;
            drpnj.DataTextField = "nj";
            drpnj.DataValueField = "nj";
            drpnj.DataBind();

            strSql = " select * from py_xs where 1=1 ";
           // Session["Gmis_LoginUserYx"] must be present, since ToString is called on it. A
           // non-empty value is used as a LIKE pattern on xsbh; an empty one lists every row and
           // adds a blank first item.
           if (Session["Gmis_LoginUserYx"].ToString()!="")
                strSql += " and xsbh like '"+Session["Gmis_LoginUserYx"].ToString().Replace("'", "''")+"' ";
            strSql += " order by xsbh";
            drpyx.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strSql).Tables[0].DefaultView ;
            drpyx.DataTextField = "xsmc";
            drpyx.DataValueField = "xsbh";
            drpyx.DataBind();
            if (Session["Gmis_LoginUserYx"].ToString() == "")
                drpyx.Items.Insert(0, new ListItem("--请选择--", ""));
        }

        private void BindData()
        {
            SqlParameter[] sp = new SqlParameter[2];
            sp[0] = new SqlParameter ("@nj",SqlDbType.VarChar );
            sp[1] = new SqlParameter("@yxsh", SqlDbType.VarChar);

            sp[0].Value = drpnj.SelectedValue;
            // A blank selection is sent as "%" rather than as an empty string.
            if (drpyx.SelectedValue != "")
                sp[1].Value = drpyx.SelectedValue;
            else
                sp[1].Value = "%";

            dt = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.StoredProcedure ,"p_dsjfcx_tdxy",sp).Tables[0];
            lblNum .Text = "信息列表（共："+dt.Rows.Count .ToString ()+"条记录）";
            dgData.DataSource = dt.DefaultView;
            // The same retry as in dsexp: if the grid's current page is out of range, the last
            // page is bound instead.
            try
            {
                dgData.DataBind();
            }
            catch
            {
                dgData.CurrentPageIndex = dgData.PageCount - 1;
                dgData.DataBind();
            }
            // Cell 8 holds the number of rows in a group. The first row of each run of equal
            // cell-0 text spans that many rows, and the others hide cell 0. For example, with
            // three equal rows whose cell 8 is "3", row 0 spans 3 and rows 1 and 2 hide theirs.
            // This assumes the rows arrive grouped and cell 8 parses as an integer.
            if (dt.Rows.Count > 0)
            {
                int i = 0;
                dgData.Items[0].Cells[0].RowSpan = int.Parse(dgData.Items[0].Cells[8].Text);
                for (i = 1; i < dgData.Items.Count; i++)
                {
                    if (dgData.Items[i].Cells[0].Text == dgData.Items[i - 1].Cells[0].Text)
                        dgData.Items[i].Cells[0].Visible = false;
                    else
                        dgData.Items[i].Cells[0].RowSpan = int.Parse(dgData.Items[i].Cells[8].Text);
                }
            }
  
        }

        private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            BindData();
        }

        /// <summary>
        /// Opens the print page in a new window, passing the selected nj and yxsh in the query
        /// string.
        /// </summary>
        private void linkPrint_Click(object sender, System.EventArgs e)
        {
            this.Page.RegisterStartupScript ("1","<script language=javascript>window.open('jfcx_tyxy_dy.aspx?nj="+drpnj.SelectedValue +"&yxsh="+drpyx.SelectedValue +"')</script>");
        }

    }

    /// <summary>
    /// Edits the single xk_dsjf row for a chosen nd: five amount boxes and five matching note
    /// boxes, loaded by BindData and saved by Linkbutton6_Click.
    /// </summary>
    public class dsjf_talraro : PageBase
    {
        protected System.Web.UI.WebControls.HyperLink Hyperlink1;
        protected System.Web.UI.WebControls.DropDownList drpnd;
        protected System.Web.UI.WebControls.LinkButton Linkbutton6;
        protected System.Web.UI.WebControls.TextBox ssyjf;
        protected System.Web.UI.WebControls.TextBox ssysm;
        protected System.Web.UI.WebControls.TextBox ssejf;
        protected System.Web.UI.WebControls.TextBox ssesm;
        protected System.Web.UI.WebControls.TextBox bsyjf;
        protected System.Web.UI.WebControls.TextBox bsysm;
        protected System.Web.UI.WebControls.TextBox bsejf;
        protected System.Web.UI.WebControls.TextBox bsesm;
        protected System.Web.UI.WebControls.TextBox bssjf;

        protected System.Web.UI.WebControls.TextBox bsssm;
        protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;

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
            this.Linkbutton6.Click += new System.EventHandler(this.Linkbutton6_Click);
            this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        /// <summary>
        /// On the first load the blank item is selected, so BindData queries nd='' before any year
        /// is chosen.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                BindDrop();
                BindData();
            }
        }

        private void BindDrop()
        {
            this.drpnd.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, " select distinct nj from xj order by nj desc").Tables[0].DefaultView;
            this.drpnd.DataTextField = "nj";
            this.drpnd.DataValueField = "nj";
            this.drpnd.DataBind();
            // The blank first item forces a choice, and Linkbutton6_Click rejects it.
            this.drpnd.Items.Insert(0, new ListItem("--请选择--", ""));
        }


        private void BindData()
        {
            // Only the first matching row is read. When none matches, the text boxes keep whatever
            // they held, which is why cmdQuery_ServerClick clears them first.
            string strSql = " select * from xk_dsjf  where nd='" + drpnd.SelectedValue.Replace("'", "''") + "' ";
            DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strSql).Tables[0];
            if (dt.Rows.Count > 0)
            {
                DataRow dr = dt.Rows[0];
                ssyjf.Text = dr["ssyjf"].ToString();
                ssejf.Text = dr["ssejf"].ToString();
                bsyjf.Text = dr["bsyjf"].ToString();
                bsejf.Text = dr["bsejf"].ToString();
                bssjf.Text = dr["bssjf"].ToString();

                ssysm.Text = dr["ssysm"].ToString();
                ssesm.Text = dr["ssesm"].ToString();
                bsysm.Text = dr["bsysm"].ToString();
                bsesm.Text = dr["bsesm"].ToString();
                bsssm.Text = dr["bsssm"].ToString();
            }
        }

              

        private void Linkbutton6_Click(object sender, System.EventArgs e)
        {
            // Only the first failing check shows its message. The year and the five amount boxes
            // are required, but the note boxes may be empty.
            if (drpnd.SelectedValue == "")
                PageCtrl.ShowMessage(this, "请选择年度!");
            else if (ssyjf.Text == "")
                PageCtrl.ShowMessage(this, "一年级硕士经费不可为空!");
            else if (ssejf.Text == "")
                PageCtrl.ShowMessage(this, "二年级硕士经费不可为空!");
            else if (bsyjf.Text == "")
                PageCtrl.ShowMessage(this, "一年级博士经费不可为空!");
            else if (bsejf.Text == "")
                PageCtrl.ShowMessage(this, "二年级博士经费不可为空!");
            else if (bssjf.Text == "")
                PageCtrl.ShowMessage(this, "三年级博士经费不可为空!");

            else
            {
                // The delete and insert go in one batch, so saving a year again replaces its row
                // instead of adding a second one. Every value is inserted as a quoted string, with
                // single quotes doubled.
                string strSql = " delete from xk_dsjf  where nd='" + drpnd.SelectedValue.Replace("'", "''") + "' ";
                strSql += @" insert into xk_dsjf(nd,ssyjf,ssejf,bsyjf,bsejf,bssjf,ssysm,ssesm,bsysm,bsesm,bsssm)  ";
                strSql += @" select '" + drpnd.SelectedValue.Replace("'", "''") + "','" + ssyjf.Text.Replace("'", "''") + "','" + ssejf.Text.Replace("'", "''") + "','" + bsyjf.Text.Replace("'", "''") + @"',
                  '" + bsejf.Text.Replace("'", "''") + "','" + bssjf.Text.Replace("'", "''") + "','" + ssysm.Text.Replace("'", "''") + "','" + ssesm.Text.Replace("'", "''") + "','" + bsysm.Text.Replace("'", "''") + @"',
                  '" + bsesm.Text.Replace("'", "''") + "','" + bsssm.Text.Replace("'", "''") + "' ";
                SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, strSql);
                PageCtrl.ShowMessage(this, "保存成功！");
            }
        }

        /// <summary>
        /// Clearing first ensures a year with no saved row shows empty boxes rather than the
        /// previous year's values.
        /// </summary>
        private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            this.ssyjf.Text = "";
            this.ssejf.Text = "";
            this.bsyjf.Text = "";
            this.bsejf.Text = "";
            this.bssjf.Text = "";
            this.ssysm.Text = "";
            this.ssesm.Text = "";
            this.bsysm.Text = "";
            this.bsesm.Text = "";
            this.bsssm.Text = "";

            BindData();
        }

    }

}
