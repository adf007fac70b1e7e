/*
 * Lists students from xj with a non-empty xwzh, joined to their lookup names. It filters by the
 * degree type picked in cboXWLX and, when both are chosen, by one synd and pc pair found in
 * xw_fwhxx. BindDrop fills the three drop-downs once, then BindData runs BuildSQL and shows the
 * rows in a paged, sortable grid. Page and sort order are kept in Session["page"] and
 * Session["gxwzsmdsort"] between postbacks. The print button turns the same query into an
 * NsoftReport definition stored in session for a popup, and the export button writes the grid as
 * CSV. hzgjpPrint also reads and writes Session["page"].
 */
namespace Gmis.Degree
{
	using System;
    using System.Data;
    using GmisData;
    using Nsoft.Common;
	using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;

	/// <summary>
	/// DegreeRosterPrint 的摘要说明。
	/// </summary>
	public class DegreeRosterPrint : Nsoft.Common.PageBase
	{
		/// <summary>
		/// Holds the row count of the last query; the print button reuses this text as the report
		/// header.
		/// </summary>
		protected System.Web.UI.WebControls.Label lblRightID;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.DropDownList cboXWLX;
        protected System.Web.UI.WebControls.LinkButton Linkbutton1;
        protected System.Web.UI.WebControls.LinkButton lnkToExcel;
        protected System.Web.UI.WebControls.DropDownList drond;
        protected DropDownList dropc;
        protected HtmlInputImage cmdQuery;

        /// <summary>
        /// Drop-downs and grid are filled only on the first request; later requests rebind through
        /// the event handlers.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                BindDrop();
                BindData();
            }
        }
        /// <summary>
        /// Fills the degree type list from DM_XWLX with a leading placeholder, then fills the synd
        /// and pc lists with the distinct non-empty values in xw_fwhxx, each sorted.
        /// </summary>
        private void BindDrop()
        {
            string sSql4 = "select * from DM_XWLX";
            DataSet ds4 = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sSql4);
            DataView dv = ds4.Tables[0].DefaultView;
            this.cboXWLX.DataSource = dv;
            this.cboXWLX.DataTextField = "XWLX";
            this.cboXWLX.DataValueField = "XWLXM";
            this.cboXWLX.DataBind();
            // The placeholder's value is empty, and BuildSQL still compares xwlx with it, so the
            // first load queries with an empty type code.
            ListItem lt = new ListItem("--请选择--", "");
            this.cboXWLX.Items.Insert(0, lt);

            //年度
            this.drond.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, "select distinct synd from xw_fwhxx where synd<>'' order by synd");
            drond.DataValueField = "synd";
            drond.DataTextField = "synd";
            drond.DataBind();
            PageBase.newitem(this.drond);
            //批次
            dropc.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, "select distinct pc from xw_fwhxx where pc <>'' order by pc");
            dropc.DataValueField = "pc";
            dropc.DataTextField = "pc";
            dropc.DataBind();
            PageBase.newitem(dropc);
        }
        /// <summary>
        /// Runs BuildSQL and shows the count, then restores the page index and sort order from
        /// session before binding.
        /// </summary>
        private void BindData()
        {
            
            DataTable dataTable = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,this.BuildSQL()).Tables[0];
            this.lblRightID.Text = "(共:" + dataTable.Rows.Count.ToString() + "人)";
            // A stored page past the end is reset to 0 so DataBind never gets an index beyond the
            // last page. With a page size of 20 and 45 rows, page 2 (rows 40 to 44) is kept, while
            // page 3 gives 60 >= 45 and is reset.
            int iPage = int.Parse(PageBase.ts.IsNull(Session["page"], "0").ToString());
            if (iPage > 0 && iPage * int.Parse(PageBase.sPageSize) >= dataTable.Rows.Count)
            {
                iPage = 0;
                Session["page"] = 0;
            }
            dgData.CurrentPageIndex = iPage;
            // An empty string keeps the query's own row order.
            dataTable.DefaultView.Sort = PageBase.ts.IsNull(Session["gxwzsmdsort"], "").ToString();
            dgData.PageSize = int.Parse(PageBase.sPageSize);				
            this.dgData.DataSource = dataTable.DefaultView;
            this.dgData.DataBind();

        }
	
		/// <summary>
		/// Builds the roster query by string concatenation. The xwlx condition is always present,
		/// while the xw_fwhxx subquery is added only when both synd and pc are non-empty, so
		/// choosing just one of them filters by neither. mlmc is filled only for xwlx values '1'
		/// and '2'.
		/// </summary>
		private string BuildSQL()
		{
            string sSql = "select a.xh,a.xm,convert(varchar(10),a.csrq,120) csrq,a.jg,a.yxsh,convert(varchar(10),a.sxwrq,120) sxwrq,c.xwlx,a.xwzh,b.zymc,d.xsmc,case when a.xwlx='1' or a.xwlx='2' then xk_ml.mlmc else '' end mlmc";
            sSql += ",'' as qs, bz=(select left(lqlb,1) from dm_lqlb where lqlbm=a.pylbm) ";
            sSql+=" from xj a left join v_zy b on left(a.xsfl,1) +a.zydm=b.id left join xk_ml on left(b.jwzydm,2)=xk_ml.mldm left join dm_xwlx c on a.xwlx=c.xwlxm left join py_xs d on a.yxsh=d.xsbh";
            sSql= sSql + " where xwzh<>'' and xslb in(select xslbm from dm_xslb where xwlx='"+EscapeSql(this.cboXWLX.SelectedValue)+"')";
            if (this.drond.SelectedValue != "" && this.dropc.SelectedValue != "")
            {
                sSql = sSql + " and a.xh in(select xh from xw_fwhxx where synd='" + EscapeSql(this.drond.SelectedValue) + "' and pc='" + EscapeSql(this.dropc.SelectedValue) + "')";
            }
            
			return sSql.ToString();
		}

        /// <summary>
        /// Doubles each single quote so a selected value stays inside its quoted literal; null
        /// becomes an empty string.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        public string DropML(string str)
        {
            return LogicLayer.CommonData.GetML(str);

        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent runs before base.OnInit so the Load handler and control events are
        /// attached before the page raises them.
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
            this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
            this.Linkbutton1.Click += new System.EventHandler(this.Linkbutton1_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
            this.drond.SelectedIndexChanged += new System.EventHandler(this.drond_SelectedIndexChanged);
            this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

        private void cmdRefresh_Click(object sender, System.EventArgs e)
        {
            BindData();
        }
        private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            Session["page"] = e.NewPageIndex;
            BindData();
        }
        /// <summary>
        /// ItemIndex is -1 for header, footer and pager rows, so only data rows get the hover
        /// colour.
        /// </summary>
        private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }

        }
        /// <summary>
        /// Clicking the same column again flips it to descending: "xm" becomes "xm desc". A third
        /// click compares "xm desc" with "xm", finds them different and goes back to ascending.
        /// </summary>
        private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            if (PageBase.ts.IsNull(Session["gxwzsmdsort"], "").ToString() == e.SortExpression)
                Session["gxwzsmdsort"] = e.SortExpression + " desc";
            else
                Session["gxwzsmdsort"] = e.SortExpression;
            BindData();
        }
        private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            BindData();
        }

        /// <summary>
        /// Re-runs the query and describes each grid column for NsoftReport. It then stores the
        /// definition in Session["gxwzsmdReport"] and opens doPrint.aspx in a new window with that
        /// key as reportID, so the session key and the query string must match.
        /// </summary>
        private void Linkbutton1_Click(object sender, System.EventArgs e)
        {
            NsoftReport.QueryDefBean qdb = new NsoftReport.QueryDefBean();
            System.Collections.ArrayList results = new System.Collections.ArrayList();
            System.Collections.ArrayList items = new System.Collections.ArrayList();

            DataTable dataTable = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, this.BuildSQL()).Tables[0];

            results.Add(dataTable);
            // One width per grid column by position; the grid must have at most 13 columns or the
            // lookup below throws.
            int[] iWidth = { 7, 7, 12, 14, 5, 26, 7, 12, 9, 7,5,5,5};
            for (int i = 0; i < this.dgData.Columns.Count; i++)
            {
                NsoftReport.QueryDataItemBean itemBean = new NsoftReport.QueryDataItemBean();

                // Every grid column must be a BoundColumn whose DataField names a column of the
                // query result, otherwise the cast or the type lookup throws.
                System.Web.UI.WebControls.BoundColumn col = (System.Web.UI.WebControls.BoundColumn)dgData.Columns[i];
                itemBean.setItemID(0);
                itemBean.setItemName(col.DataField);
                itemBean.setLabel(col.HeaderText);
                // Int16, Int32, Int64, Double and Decimal columns get type 2; every other type,
                // including strings and dates, gets 12.
                switch (dataTable.Columns[col.DataField.ToString()].DataType.ToString())
                {
                    case "System.Int16":
                        itemBean.setDataType(2);
                        break;
                    case "System.Int32":
                        itemBean.setDataType(2);
                        break;
                    case "System.Int64":
                        itemBean.setDataType(2);
                        break;
                    case "System.Double":
                        itemBean.setDataType(2);
                        break;
                    case "System.Decimal":
                        itemBean.setDataType(2);
                        break;

                    default:
                        itemBean.setDataType(12);
                        break;
                }
                // 页面显示信息			
                itemBean.setDisplayWidth(iWidth[i]);
                itemBean.setDisplayMask("");
                // A GPICKLIST column, if present, is passed to the report but hidden.
                if (col.DataField.Equals("GPICKLIST"))
                    itemBean.setVisible(false);
                else
                    itemBean.setVisible(true);

                items.Add(itemBean);
            }



            qdb.setDataItems(items);
            qdb.setResultSets(results);
            NsoftReport.QueryModule qm = new NsoftReport.QueryModule();
            qdb = qm.dataToArray(qdb);


            // The title reads the selected text of drond, dropc and cboXWLX, so each list needs a
            // selected item when this runs.
            qdb.setQueryName(this.drond.SelectedItem.Text.ToString() + "年" + this.dropc.SelectedItem.Text.ToString() + PageBase.ts.IsNull(this.cboXWLX.SelectedItem.Text, "").ToString() + "学位证书名单");
            qdb.setQueryType(1);
            qdb.setPrintPara("1,45,true");
            qdb.setFooterLeftText(""); 
            qdb.setFooterCenterText("共&S页 第&P页 打印日期:&D");
            qdb.setFooterRightText("");

            qdb.setHeaderLeftText(this.lblRightID.Text);
            qdb.setColNumber(0);
            qdb.setPageSize(0);

            qdb.setBeginText("");
            qdb.setEndText("");
            qdb.setReportType(0);
            qdb.setGroupItems("");
            qdb.setRowItems("");
            qdb.setColItems("");
            qdb.setTempUrl("");

            qdb.setTitle(this.drond.SelectedItem.Text.ToString() + "年" + this.dropc.SelectedItem.Text.ToString() + PageBase.ts.IsNull(this.cboXWLX.SelectedItem.Text, "").ToString() + "学位证书名单");

            this.Session["gxwzsmdReport"] = qdb;
        

            this.Page.RegisterStartupScript("1", "<script language=javascript>window.open('" + PageBase.UrlBase + "/NsoftReport/doPrint.aspx?reportID=gxwzsmdReport'" + ")</script>");
        }
        /// <summary>
        /// Rebinds first so the export reflects the current filters, page and sort, then writes
        /// every grid column from the first to the last.
        /// </summary>
        private void lnkToExcel_Click(object sender, EventArgs e)
        {
            this.BindData();
            this.Response.Write(PageCtrl.ExportDvToCsvFile(this, this.dgData, 0, this.dgData.Columns.Count - 1, PageBase.ts.IsNull(this.cboXWLX.SelectedItem.Text, "").ToString() + "证书名单"));
        }

        /// <summary>
        /// Narrows the pc list to values stored with the chosen synd. Unlike BindDrop it does not
        /// call PageBase.newitem, and the grid is not rebound until the next query.
        /// </summary>
        private void drond_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.dropc.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, "select distinct pc from xw_fwhxx where pc <>'' and synd='"+EscapeSql(this.drond.SelectedValue)+"' order by pc");
            dropc.DataValueField = "pc";
            dropc.DataTextField = "pc";
            dropc.DataBind();
        }
  
     
    }
}
