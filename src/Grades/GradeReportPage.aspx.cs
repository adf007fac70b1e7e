/*
 * Lets a user pick a 年级 value (required) and an optional 院系 value through two search controls,
 * choose one of three report modes with RadioButtonList1, and view the results in paged DataGrids.
 * Each mode calls its own stored procedure in BindData: mode "1" fills dgData1 to dgData4, mode
 * "2" fills dgData7, and mode "3" fills dgData6. Each grid's page index is kept in Session
 * ("page1" to "page4", "page6", "page7"). The paging handlers write that key and then call
 * BindData, which reads it back. RadioButtonList1_SelectedIndexChanged decides which table group
 * is visible, and the link buttons export a grid through PageCtrl.ExportDvToCsvFile.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using GmisData;
using LogicLayer;
using NsoftReport;
using Microsoft.Web.UI.WebControls;

namespace Gmis.Grades
{
	/// <summary>
	/// Page whose grids are rebuilt by BindData on each query, page change or export rather than
	/// kept as data between requests.
	/// </summary>
	public class GradeReportPage : PageBase
	{
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.HtmlControls.HtmlTable DetailTable;
		protected System.Web.UI.WebControls.TextBox TxtMinGradeA;
		protected System.Web.UI.WebControls.TextBox TxtMinGradeB;
		protected System.Web.UI.WebControls.TextBox TxtFailCount;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData2;
		protected System.Web.UI.WebControls.DataGrid dgData3;
		protected System.Web.UI.WebControls.DataGrid dgData4;
		protected System.Web.UI.WebControls.RadioButtonList RadioButtonList1;
		protected System.Web.UI.HtmlControls.HtmlTable Group1Table;
		protected System.Web.UI.HtmlControls.HtmlTable SummaryTable;
		protected System.Web.UI.WebControls.DataGrid dgData1;
		protected System.Web.UI.HtmlControls.HtmlTable Group2Table;
		protected System.Web.UI.WebControls.LinkButton Linkbutton1;
		protected System.Web.UI.WebControls.HyperLink Hyperlink1;
		protected System.Web.UI.WebControls.DataGrid dgData7;
		protected System.Web.UI.WebControls.LinkButton Linkbutton2;
		protected System.Web.UI.WebControls.HyperLink Hyperlink2;
		protected System.Web.UI.WebControls.DataGrid dgData6;
		protected System.Web.UI.HtmlControls.HtmlTable Group3Table;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected System.Web.UI.WebControls.LinkButton Linkbutton3;
		protected System.Web.UI.WebControls.LinkButton Linkbutton4;
		/// <summary>
		/// Its values "1" to "4" choose which of dgData1 to dgData4 lnkToExcel_Click exports.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList ExportChoiceDropDown;
		protected SearchNj SearchNj1;
		protected SearchYx SearchYx1;

		/// <summary>
		/// Page_Load runs only because InitializeComponent subscribes it to Load.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
			{
				// First request only: the visibility set here matches mode "1". Postbacks keep
				// whatever RadioButtonList1_SelectedIndexChanged or Linkbutton1_Click last set.
				SummaryTable.Visible=true;
                Group1Table.Visible=true;
                Group2Table.Visible=false;
                Group3Table.Visible=false;
                BindDrop();
			}
		}

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // InitializeComponent must run before base.OnInit so that every handler, including
            // Page_Load, is attached before later page events fire.
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.RadioButtonList1.SelectedIndexChanged += new System.EventHandler(this.RadioButtonList1_SelectedIndexChanged);
            this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
            this.dgData1.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData1_ItemCreated);
            this.dgData1.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData1_PageIndexChanged);
            this.dgData2.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData2_ItemCreated);
            this.dgData2.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData2_PageIndexChanged);
            this.dgData3.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData3_ItemCreated);
            this.dgData3.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData3_PageIndexChanged);
            this.dgData4.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData4_ItemCreated);
            this.dgData4.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData4_PageIndexChanged);
            this.Linkbutton1.Click += new System.EventHandler(this.Linkbutton1_Click);
            this.Linkbutton3.Click += new System.EventHandler(this.Linkbutton3_Click);
            this.dgData7.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData7_ItemCreated);
            this.dgData7.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData7_PageIndexChanged);
            this.Linkbutton2.Click += new System.EventHandler(this.Linkbutton2_Click);
            this.Linkbutton4.Click += new System.EventHandler(this.Linkbutton4_Click);
            this.dgData6.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData6_ItemCreated);
            this.dgData6.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData6_PageIndexChanged);
            this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // An empty 年级 stops the query with a message, so BindData is never reached without a
            // 年级 value from this button.
            if(SearchNj1.njValue=="")
            {
                PageCtrl.ShowMessage(this,"年级必须选择");
                return;
            }
            // Syncs table visibility with the current radio choice before binding, in case the
            // user changed the mode without a SelectedIndexChanged postback.
            RadioButtonList1_SelectedIndexChanged(sender,e);
            BindData();
        }

        private void Linkbutton1_Click(object sender, System.EventArgs e)
        {
            SummaryTable.Visible=false;
            // DetailTable is only ever made visible here. Page_Load and the radio handler never
            // hide it again.
            DetailTable.Visible=true;
        }

        void BindDrop()
        {
            // Both search controls are filled with the same false argument. Page_Load calls this
            // only on the first request.
            this.SearchYx1.BindDrop(false);
            this.SearchNj1.BindDrop(false);
        }

        void BindData()
        {
            // Any value other than "1", "2" or "3" falls through the switch and binds nothing.
            switch(RadioButtonList1.SelectedValue)
            {
                case "1":
                {
                    //查询条件限定
                    SqlParameter[] parms = new SqlParameter[6];
                    parms[0] = new SqlParameter("@yx",SqlDbType.VarChar);
                    if(this.SearchYx1.yxValue!="")
                    {
                        parms[0].Value = this.SearchYx1.yxValue;
                    }
                    else
                    {
                        // When no 院系 is chosen, "%" is sent instead of an empty string.
                        parms[0].Value = "%";
                    }
                    parms[1] = new SqlParameter("@xsfl",SqlDbType.VarChar);
                    // Every mode sends the fixed value "10" in its second parameter.
                    parms[1].Value = "10";
                    parms[2] = new SqlParameter("@nj",SqlDbType.Int);
                    // In this mode @nj is declared Int while the value is the control's string.
                    // Modes "2" and "3" declare it VarChar.
                    parms[2].Value = SearchNj1.njValue;
                    parms[3] = new SqlParameter("@gfd",SqlDbType.Int);
                    // Each of the three threshold boxes goes through int.Parse, so non-numeric
                    // text throws a FormatException before the procedure runs.
                    parms[3].Value = int.Parse(ts.IsStringEmpty(TxtMinGradeA.Text,"0"));
                    parms[4] = new SqlParameter("@dfd",SqlDbType.Int);
                    parms[4].Value = int.Parse(ts.IsStringEmpty(TxtMinGradeB.Text,"0"));
                    parms[5] = new SqlParameter("@bjgfs",SqlDbType.Int);
                    parms[5].Value = int.Parse(ts.IsStringEmpty(TxtFailCount.Text,"0"));
                    // The procedure must return at least four result sets, one per grid below, or
                    // the Tables indexes throw.
                    DataSet ds = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.StoredProcedure,"p_zqkhsx_gghcj",parms);  

                    // Each grid's saved page is restored before binding. These Session keys are
                    // written only by the PageIndexChanged handlers.
                    this.dgData1.CurrentPageIndex = int.Parse(ts.IsNull(Session["page1"],"0").ToString());
                    this.dgData2.CurrentPageIndex = int.Parse(ts.IsNull(Session["page2"],"0").ToString());
                    this.dgData3.CurrentPageIndex = int.Parse(ts.IsNull(Session["page3"],"0").ToString());
                    this.dgData4.CurrentPageIndex = int.Parse(ts.IsNull(Session["page4"],"0").ToString());

                    // Table order is fixed: result set 0 goes to dgData1, 1 to dgData2, 2 to
                    // dgData3 and 3 to dgData4.
                    dgData1.DataSource = ds.Tables[0].DefaultView;
                    dgData2.DataSource = ds.Tables[1].DefaultView;
                    dgData3.DataSource = ds.Tables[2].DefaultView;
                    dgData4.DataSource = ds.Tables[3].DefaultView;

                    //绑定前检查当前页是否大于页数
                    try
                    {
                        // DataGrid throws when CurrentPageIndex is not below its PageCount. This
                        // happens when a new query returns fewer pages than the page index stored
                        // in Session.
                        dgData1.DataBind();
                        dgData2.DataBind();
                        dgData3.DataBind();
                        dgData4.DataBind();
                    }
                    catch
                    {
                        // On any failure, all four grids are moved to their last page and bound
                        // again, including grids that had bound successfully. For example, a
                        // stored page1 of 4 with a result of 2 pages gives index 1. Session is not
                        // updated, so the next bind clamps again.
                        dgData1.CurrentPageIndex = dgData1.PageCount-1;
                        dgData1.DataBind();

                        dgData2.CurrentPageIndex = dgData2.PageCount-1;
                        dgData2.DataBind();

                        dgData3.CurrentPageIndex = dgData3.PageCount-1;
                        dgData3.DataBind();

                        dgData4.CurrentPageIndex = dgData4.PageCount-1;
                        dgData4.DataBind();
                    }

                    break;
                }
                // Mode "2" uses a single grid, dgData7, with its own Session key "page7".
                case "2":
                {
                    //查询条件限定
                    SqlParameter[] parms = new SqlParameter[3];
                    parms[0] = new SqlParameter("@yx",SqlDbType.VarChar);
                    if(this.SearchYx1.yxValue!="")
                    {
                        parms[0].Value = this.SearchYx1.yxValue;
                    }
                    else
                    {
                        parms[0].Value = "%";
                    }
                    parms[1] = new SqlParameter("@xsfl",SqlDbType.VarChar);
                    parms[1].Value = "10";
                    parms[2] = new SqlParameter("@nj",SqlDbType.VarChar);
                    parms[2].Value = SearchNj1.njValue;

                    // Only result set 0 of this procedure is used.
                    DataSet ds = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.StoredProcedure,"p_zqkh_bjgxsmx",parms);  

                    this.dgData7.CurrentPageIndex = int.Parse(ts.IsNull(Session["page7"],"0").ToString());

                    dgData7.DataSource = ds.Tables[0].DefaultView;

                    //绑定前检查当前页是否大于页数
                    try
                    {
                        dgData7.DataBind();
                    }
                    catch
                    {
                        // Same clamp as mode "1", limited to dgData7.
                        dgData7.CurrentPageIndex = dgData7.PageCount-1;
                        dgData7.DataBind();
                    }

                    break;
                }
                // Mode "3" binds dgData6. Its second parameter is named @fl rather than @xsfl.
                case "3":
                {
                    //查询条件限定
                    SqlParameter[] parms = new SqlParameter[3];
                    parms[0] = new SqlParameter("@yx",SqlDbType.VarChar);
                    if(this.SearchYx1.yxValue!="")
                    {
                        parms[0].Value = this.SearchYx1.yxValue;
                    }
                    else
                    {
                        parms[0].Value = "%";
                    }
                    parms[1] = new SqlParameter("@fl",SqlDbType.VarChar);
                    parms[1].Value = "10";
                    parms[2] = new SqlParameter("@nj",SqlDbType.VarChar);
                    parms[2].Value = SearchNj1.njValue;

                    DataSet ds = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.StoredProcedure,"p_zqkh_wwcxfsx",parms);  

                    // Restores the page saved by dgData6_PageIndexChanged under "page6".
                    this.dgData6.CurrentPageIndex = int.Parse(ts.IsNull(Session["page6"],"0").ToString());

                    dgData6.DataSource = ds.Tables[0].DefaultView;

                    //绑定前检查当前页是否大于页数
                    try
                    {
                        dgData6.DataBind();
                    }
                    catch
                    {
                        // Same last-page fallback as the other modes, applied only to dgData6.
                        dgData6.CurrentPageIndex = dgData6.PageCount-1;
                        dgData6.DataBind();
                    }

                    break;
                }
            }
        }

        private void dgData1_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
	        // Header, footer and pager rows have a negative ItemIndex, so only data rows get the
	        // hover colours.
	        if(e.Item.ItemIndex>=0)
	        {
		        e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
		        e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");	
	        }
        }

        private void dgData1_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            // The new index must be stored before BindData, because BindData takes
            // CurrentPageIndex from Session rather than from the event.
            Session["page1"] = e.NewPageIndex;
            BindData();
        }

        private void RadioButtonList1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Exactly one of Group1Table to Group3Table is shown per mode. SummaryTable appears
            // only with mode "1". Other values leave visibility unchanged.
            switch(RadioButtonList1.SelectedValue)
            {
                case "1":
                    SummaryTable.Visible=true;
                    Group1Table.Visible=true;
                    Group2Table.Visible=false;
                    Group3Table.Visible=false;
                    break;
                case "2":
                    SummaryTable.Visible=false;
                    Group1Table.Visible=false;
                    Group2Table.Visible=true;
                    Group3Table.Visible=false;
                    break;
                case "3":
                    SummaryTable.Visible=false;
                    Group1Table.Visible=false;
                    Group2Table.Visible=false;
                    Group3Table.Visible=true;
                    break;
            }
        }

        private void dgData2_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            // Paging dgData2 reruns the whole mode "1" query, which rebinds all four grids. Each
            // grid takes its page from its own Session key.
            Session["page2"] = e.NewPageIndex;
            BindData();
        }

        private void dgData2_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
	        if(e.Item.ItemIndex>=0)
	        {
		        e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
		        e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");	
	        }
        }

        private void dgData3_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            // Writes "page3" before BindData, which reads it back for dgData3.
            Session["page3"] = e.NewPageIndex;
            BindData();
        }

        private void dgData3_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
	        if(e.Item.ItemIndex>=0)
	        {
		        e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
		        e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");	
	        }
        }

        private void dgData4_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            // Writes "page4" before BindData, which reads it back for dgData4.
            Session["page4"] = e.NewPageIndex;
            BindData();
        }

        private void dgData4_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
	        if(e.Item.ItemIndex>=0)
	        {
		        e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
		        e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");	
	        }
        }

        private void dgData7_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            // Writes "page7" before BindData, which reads it back for dgData7 in mode "2".
            Session["page7"] = e.NewPageIndex;
            BindData();
        }

        private void dgData7_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
	        if(e.Item.ItemIndex>=0)
	        {
		        e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
		        e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");	
	        }
        }

        private void dgData6_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            // Writes "page6" before BindData, which reads it back for dgData6 in mode "3".
            Session["page6"] = e.NewPageIndex;
            BindData();
        }

        private void dgData6_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
	        if(e.Item.ItemIndex>=0)
	        {
		        e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
		        e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");	
	        }
        }

        private void Linkbutton2_Click(object sender, System.EventArgs e)
        {
	        // Reruns the current mode's query without the 年级 check that cmdQuery_ServerClick
	        // performs.
	        BindData();
        }

        private void lnkToExcel_Click(object sender, System.EventArgs e)
        {
	        // BindData runs first so the grids hold the current query results when they are handed
	        // to the exporter.
	        this.BindData();
	        // Export covers columns 0 through the last column of the chosen grid. The file name is
	        // the fixed title passed here. Values outside "1" to "4" export nothing.
	        switch(ExportChoiceDropDown.SelectedValue)
	        {
		        case "1":
			        Response.Write(PageCtrl.ExportDvToCsvFile(this,dgData1,0,dgData1.Columns.Count-1,"规格化成绩高分段名单"));
			        break;
		        case "2":
			        Response.Write(PageCtrl.ExportDvToCsvFile(this,dgData2,0,dgData2.Columns.Count-1,"规格化成绩中分段名单"));
			        break;
		        case "3":
			        Response.Write(PageCtrl.ExportDvToCsvFile(this,dgData3,0,dgData3.Columns.Count-1,"规格化成绩低分段名单"));
			        break;
		        case "4":
			        Response.Write(PageCtrl.ExportDvToCsvFile(this,dgData4,0,dgData4.Columns.Count-1,"学位课两门以上不及格名单"));
			        break;
	        }

        }

        private void Linkbutton3_Click(object sender, System.EventArgs e)
        {
	        // Exports only while mode "2" is selected. Unlike lnkToExcel_Click, it does not call
	        // BindData before exporting.
	        if(RadioButtonList1.SelectedValue=="2")
	        {
		        Response.Write(PageCtrl.ExportDvToCsvFile(this,dgData7,0,dgData7.Columns.Count-1,"未完成课程筛选名单 "));
	        }
        }

        private void Linkbutton4_Click(object sender, System.EventArgs e)
        {
	        // Exports only while mode "3" is selected, again without calling BindData first.
	        if(RadioButtonList1.SelectedValue=="3")
	        {
		        Response.Write(PageCtrl.ExportDvToCsvFile(this,dgData6,0,dgData6.Columns.Count-1,"未完成学分筛选名单 "));
	        }
        }

    }
}
