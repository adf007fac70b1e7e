/*
 * Lists student discipline records from xj_cfxx in a paged, sortable grid, joined to the
 * penalty-type, student, department, major and supervisor tables, and filtered by the
 * department/major picker, a penalty-type drop-down and a date range. The first request fills the
 * filters in BindDrop and then binds through BindData, which runs BuildSQL. The query and refresh
 * buttons rebind with whatever the filters currently hold. Page index and sort expression live in
 * Session under "page" and "wjxstjsort", so they last across postbacks. Linkbutton1_Click runs a
 * parallel query, describes every grid column for the NsoftReport print page, stores the result in
 * Session and opens that page in a new window.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using NsoftReport;
using Nsoft.Common;
using GmisData;

namespace Gmis.StudentRecords
{
	/// <summary>
	/// StudentDisciplineStatistics 的摘要说明。
	/// </summary>
	public class StudentDisciplineStatistics : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		/// <summary>
		/// Penalty-type filter; its value is a dm_cf code, and an empty value means no type filter.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList droTJ;
		/// <summary>
		/// Lower and upper bounds on the penalty date, passed into the SQL as typed text.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtRqb;
		protected System.Web.UI.WebControls.TextBox txtRqe;
		protected System.Web.UI.WebControls.LinkButton Linkbutton1;
		protected SearchYxZy SearchYxZy1;

	
		#region Web 窗体设计器生成的代码
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit so the Load and click handlers are attached
		/// before those events fire.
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
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
      this.Linkbutton1.Click += new EventHandler(Linkbutton1_Click);
      this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
      this.Load += new System.EventHandler(this.Page_Load);
    }
		#endregion
		#endregion
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Only the first request binds; on postbacks the controls keep their state and the
			// click handlers do the rebinding.
			if(!Page.IsPostBack)
			{
        BindDrop();
				BindData();
			}
		}


    private void BindDrop()
    {
      this.SearchYxZy1.BindDrop(true); 
      // CF is the text shown and CFM the code that BuildSQL compares with xj_cfxx.cfm.
      DataView view = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select cfm,cf from dm_cf").Tables[0].DefaultView;
      droTJ.DataSource = view;
      droTJ.DataTextField = "CF";
      droTJ.DataValueField = "CFM";
      droTJ.DataBind();
      // The prompt has an empty value, so leaving it selected adds no penalty-type condition.
      droTJ.Items.Insert(0,new ListItem("--请选择--", ""));
    }


		private void BindData()
		{
      
      DataView view = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,BuildSQL()).Tables[0].DefaultView;
      // Counts every matching row before paging, so 57 matches show "(共:57人)" on every page.
      lblNum.Text = "(共:"+view.Table.Rows.Count.ToString()+"人)";
			// A missing Session value means page 0.
			dgData.CurrentPageIndex = int.Parse(ts.IsNull(Session["page"],"0").ToString());
      // Holds the last sort chosen in dgData_SortCommand, such as "cfrq desc"; an empty value
      // keeps the query's order.
      view.Sort = ts.IsNull(Session["wjxstjsort"],"").ToString();
			dgData.PageSize = int.Parse(PageBase.sPageSize);
			dgData.DataSource = view;
			// If the stored page no longer exists, DataBind throws and the catch binds page
			// PageCount-1 instead; for example, Session holds page 4 but narrower filters leave 2
			// pages, so page 1 is shown.
			try
			{
				dgData.DataBind();
			}
			catch
			{
				//当前页无数据,执行模拟点击末页代码
				dgData.CurrentPageIndex = dgData.PageCount-1;
				dgData.DataBind();
			}	
		}

    /// <summary>
    /// Starts from "where 1=1" so each filter can be appended as " and ...". Student and supervisor
    /// names come back as ready-made links that open their detail pages in a new window. Dates use
    /// SQL Server style 120 cut to ten characters, i.e. yyyy-mm-dd.
    /// </summary>
    public string BuildSQL()
    {
      string strSql = "select dm_cf.cf,xj_cfxx.cfyy,xj_cfxx.cfwh,cfrq=convert(varchar(10),xj_cfxx.cfrq,120),xj_cfxx.bz,convert(varchar(10),xj_cfxx.cxrq,120) cxrq,xj_cfxx.cxwh,xj.xh,";
          strSql += "'<a href=student_info1.aspx?studentid='+xj.xh+'&Action=view target=_blank>'+xj.xm+'</a>' xm,py_xs.xsmc,";
          strSql += "py_zy.mc zymc,xk_dsxx.dsbh,";
          strSql +="'<a href=../xkjsb/ssdsjbxx/ssdsjbxx.aspx?id='+xk_dsxx.dsbh+'&Action=view target=_blank>'+xk_dsxx.dsxm+";
          strSql +="'</a>' dsxm from xj_cfxx left join dm_cf on xj_cfxx.cfm=dm_cf.cfm left join xj on xj_cfxx.xh=xj.xh left ";
          strSql +="join py_xs on xj.yxsh=py_xs.xsbh left join py_zy on xj.zydm=py_zy.zydm left join xk_dsxx on xj.dsbh=xk_dsxx.dsbh where 1=1";
      // Each filter is added only when non-empty, and single quotes are doubled so a value such as
      // O'Neil stays inside its literal as 'O''Neil'.
      if (SearchYxZy1.yxValue!="")
          strSql = strSql + " and xj.yxsh='" + SearchYxZy1.yxValue.Replace("'", "''") + "'";
      if (SearchYxZy1.zyValue!="")
          strSql = strSql + " and xj.zydm='" + SearchYxZy1.zyValue.Replace("'", "''") + "'";
      if (droTJ.SelectedValue != "")
        strSql = strSql + " and xj_cfxx.cfm='" + droTJ.SelectedValue.Replace("'", "''") + "'";
      if (txtRqb.Text!="")
        strSql = strSql + "and xj_cfxx.cfrq>='" + txtRqb.Text.Replace("'", "''") + "'";
      if (txtRqe.Text != "")
        strSql = strSql + " and xj_cfxx.cfrq<='" + txtRqe.Text.Replace("'", "''") + "'";
      return strSql;
    }
	
	
		/// <summary>
		/// Rebinds with the current filters; the stored page and sort are kept.
		/// </summary>
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}

		/// <summary>
		/// Stores the new page first because BindData reads the page index from Session.
		/// </summary>
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["page"]=e.NewPageIndex;
      BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager rows have ItemIndex -1, so only data rows get the hover
			// colour.
			if(e.Item.ItemIndex>=0)
			{
        e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
        e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
			}
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
      // Clicking the same column twice flips it: stored "cfrq" and clicked "cfrq" give "cfrq
      // desc". A third click finds "cfrq desc" unequal to "cfrq" and returns to ascending.
      if(ts.IsNull(Session["wjxstjsort"],"").ToString()==e.SortExpression)
				Session["wjxstjsort"]=e.SortExpression+" desc";
			else
        Session["wjxstjsort"]=e.SortExpression;
      BindData();
		}

    private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
    {
      // The page index is not reset here; BindData's catch handles an index past the new last
      // page.
      BindData();
    }

    private void Linkbutton1_Click(object sender, EventArgs e)
    {
      QueryDefBean queryDefBean = new QueryDefBean();
      ArrayList resultSets = new ArrayList();
      ArrayList dataItems = new ArrayList();
      // Uses the same filters as BuildSQL but returns plain names without link markup, an
      // unformatted cxrq, and cfrq in style 111, yyyy/mm/dd. A change to one filter list must be
      // made in both.
      string strSql = "select dm_cf.cf,xj_cfxx.cfyy,xj_cfxx.cfwh,cxrq,cxwh,cfrq=convert(varchar,xj_cfxx.cfrq,111),xj_cfxx.bz,xj.xh,";
      strSql += "xm,py_xs.xsmc,";
      strSql += "py_zy.mc zymc,xk_dsxx.dsbh,";
      strSql += " xk_dsxx.dsxm from xj_cfxx left join dm_cf on xj_cfxx.cfm=dm_cf.cfm left join xj on xj_cfxx.xh=xj.xh left ";
      strSql += "join py_xs on xj.yxsh=py_xs.xsbh left join py_zy on xj.zydm=py_zy.zydm left join xk_dsxx on xj.dsbh=xk_dsxx.dsbh where 1=1";
      if (SearchYxZy1.yxValue != "")
          strSql = strSql + " and xj.yxsh='" + SearchYxZy1.yxValue.Replace("'", "''") + "'";
      if (SearchYxZy1.zyValue != "")
          strSql = strSql + " and xj.zydm='" + SearchYxZy1.zyValue.Replace("'", "''") + "'";
      if (droTJ.SelectedValue != "")
        strSql = strSql + " and xj_cfxx.cfm='" + droTJ.SelectedValue.Replace("'", "''") + "'";
      if (txtRqb.Text != "")
        strSql = strSql + "and xj_cfxx.cfrq>='" + txtRqb.Text.Replace("'", "''") + "'";
      if (txtRqe.Text != "")
        strSql = strSql + " and xj_cfxx.cfrq<='" + txtRqe.Text.Replace("'", "''") + "'";
        DataTable theTable = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strSql).Tables[0];
      // The report gets this table as its only result set.
      resultSets.Add(theTable);

      // Each grid column becomes one report item. Every column must be a BoundColumn, or the cast
      // throws, and its DataField must name a column of theTable, or the lookup in the switch
      // returns null and throws.
      for(int i =0;i<dgData.Columns.Count;i++)
      {
        QueryDataItemBean queryDataItem = new QueryDataItemBean();
        BoundColumn column = (BoundColumn)dgData.Columns[i];
        queryDataItem.setItemID(0);
        queryDataItem.setItemName(column.DataField);
        queryDataItem.setLabel(column.HeaderText);
        // The five numeric CLR types get code 2; strings, dates and every other type get 12.
        switch (theTable.Columns[column.DataField.ToString()].DataType.ToString())
        {
          case "System.Int16":
            queryDataItem.setDataType(2);
            break;
          case "System.Int32":
            queryDataItem.setDataType(2);
            break;
          case "System.Int64":
            queryDataItem.setDataType(2);
            break;
          case "System.Double":
            queryDataItem.setDataType(2);
            break;
          case "System.Decimal":
            queryDataItem.setDataType(2);
            break;
          default:
            queryDataItem.setDataType(12);
            break;
        }
        queryDataItem.setDisplayWidth(10);
        queryDataItem.setDisplayMask("");
        // A GPICKLIST field, if present, is carried in the report but hidden.
        if (column.DataField.Equals("GPICKLIST"))
          queryDataItem.setVisible(false);
        else
          queryDataItem.setVisible(true);
        dataItems.Add(queryDataItem);
      }
      queryDefBean.setDataItems(dataItems);
      queryDefBean.setResultSets( resultSets);
      QueryModule qm = new QueryModule();
      // Later calls use the bean that dataToArray returns, not the one passed in.
      queryDefBean = qm.dataToArray(queryDefBean);
      queryDefBean.setQueryName("学生违纪处分统计");
      queryDefBean.setQueryType(1);
      queryDefBean.setPrintPara("1,45,true");

      // Bounds appear as typed; with both empty the header reads "违纪日期:-".
      queryDefBean.setHeaderLeftText("违纪日期:" + txtRqb.Text + "-" + txtRqe.Text);
      queryDefBean.setHeaderCenterText("");
      // With no type chosen, this shows the "--请选择--" prompt text.
      queryDefBean.setHeaderRightText("违纪类别:" + droTJ.SelectedItem.Text);
      queryDefBean.setFooterLeftText("");
      queryDefBean.setFooterCenterText("共&S页 第&P页 打印日期:&D");
      queryDefBean.setFooterRightText("");
      queryDefBean.setColNumber(0);
      queryDefBean.setPageSize(0);
      queryDefBean.setBeginText("");
      queryDefBean.setEndText("");
      queryDefBean.setReportType(0);
      queryDefBean.setGroupItems("");
      queryDefBean.setRowItems("");
      queryDefBean.setColItems("");
      queryDefBean.setTempUrl("");
      queryDefBean.setTitle("学生违纪处分统计");
      // doPrint.aspx finds the report through this Session key, named in the reportID of the URL
      // below.
      Session["wjxstjReport"] = queryDefBean;
      // The script runs when the returned page loads in the browser and opens the print page in a
      // new window.
      this.Page.RegisterStartupScript("1", "<script language=javascript>window.open('" + PageBase.UrlBase + "/NsoftReport/doPrint.aspx?reportID=wjxstjReport')</script>");
    }
}
  
}
