/*
 * Counts discipline records per penalty type for students whose xsfl starts with '1', optionally
 * split by a grouping column chosen in drpGroup, and shows the counts as a grid and a chart.
 * BindData runs BuildSQL, passes the rows and grouping value through PageCtrl.GetNewDsSum and
 * rebuilds the grid columns from the returned table. It then calls ChartSet, which reads values
 * back out of the bound grid, so the grid must be bound first. ViewSet runs on the first request
 * to prepare a dated folder for the chart images. LinkButton1_Click rebuilds the grid the same way
 * and hands it to the NsoftReport print page through Session.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Dundas.Charting.WebControl;
using NsoftReport;
using System.IO;
using Nsoft.Common;
using GmisData;


namespace Gmis.StudentRecords
{
	/// <summary>
	/// wjxstotal 的摘要说明。
	/// </summary>
	public class wjxstotal : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.Label Label12;
    /// <summary>
    /// Its value is a column expression placed into both the select list and the group by; an empty
    /// value means counts by penalty type only.
    /// </summary>
    protected System.Web.UI.WebControls.DropDownList drpGroup;
    protected System.Web.UI.WebControls.DataGrid dgdData;
		protected HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.TextBox txtRqb;
    protected System.Web.UI.WebControls.TextBox txtRqe;
	  protected HtmlTable tblSum;
    protected SearchYxZy SearchYxZy1;
    /// <summary>
    /// Set by ChartSet each time it draws and used only there.
    /// </summary>
    private Series series;
    protected System.Web.UI.WebControls.Label Label13;
    /// <summary>
    /// Its value is used directly as the chart type name, and index 0 also turns the legend on.
    /// </summary>
    protected System.Web.UI.WebControls.RadioButtonList radGraph;
    protected LinkButton LinkButton1;
    protected Dundas.Charting.WebControl.Chart Chart1;
	
		#region Web 窗体设计器生成的代码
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
			
			this.LinkButton1.Click += new EventHandler(LinkButton1_Click);
			this.radGraph.SelectedIndexChanged += new EventHandler(radGraph_SelectedIndexChanged);
    
    this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
      this.Load += new System.EventHandler(this.Page_Load);
    }
		#endregion
		#endregion
		private void Page_Load(object sender, System.EventArgs e)
		{
      // Set on every request, before any handler can rebind.
      tblSum.Visible = true;
      dgdData.Visible = true;
			if(!Page.IsPostBack)
			{
        this.SearchYxZy1.BindDrop(false);
        this.ViewSet();
			}
		}
    private void BindData()
    {
      dgdData.Visible = true;
      // Columns are rebuilt each time because their number and names depend on the table
      // GetNewDsSum returns.
      this.dgdData.Columns.Clear();
      DataTable Groupdt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, BuildSQL()).Tables[0];
      // With no matching records it returns after clearing the columns, so nothing is bound and
      // the chart is not redrawn.
      if (Groupdt.Rows.Count == 0)
        return;
      Groupdt = PageCtrl.GetNewDsSum(drpGroup.SelectedValue,Groupdt);
      for (int i = 0;i<Groupdt.Columns.Count ; i++)
      {
        BoundColumn column = new BoundColumn();
        column.DataField = Groupdt.Columns[i].ColumnName;
        // Headers are the raw column names, which ChartSet later uses as x labels.
        column.HeaderText = Groupdt.Columns[i].ColumnName;
        this.dgdData.Columns.Add(column);
      }
      dgdData.DataSource = Groupdt;
      this.dgdData.DataBind();
      // Must follow DataBind, since ChartSet reads dgdData.Items.
      this.ChartSet();
    }
    public string BuildSQL()
    {
      string strSql = "";
      strSql = "select ";
      // With group "py_xs.xsmc" the query reads "select py_xs.xsmc, type=isnull(dm_cf.cf,'其他'),
      // dscount=count(*) ... group by py_xs.xsmc,dm_cf.cf".
      strSql += drpGroup.SelectedValue == "" ? "" : drpGroup.SelectedValue + ",";
      // Records whose code has no dm_cf row are counted under the label 其他.
      strSql += " type=isnull(dm_cf.cf,'其他'),";
      strSql += " dscount=count(*)  ";
      strSql += "  from xj_cfxx left join dm_cf on xj_cfxx.cfm=dm_cf.cfm left join xj on xj_cfxx.xh=xj.xh left ";
      strSql += "join py_xs on xj.yxsh=py_xs.xsbh left join py_zy on xj.zydm=py_zy.zydm left join xk_dsxx on xj.dsbh=xk_dsxx.dsbh where left(xsfl,1)='1'";
      if (SearchYxZy1.yxValue != "")
        strSql = strSql + " and xj.yxsh='" + SearchYxZy1.yxValue.Replace("'", "''") + "'";
      if (SearchYxZy1.zyValue != "")
        strSql = strSql + " and xj.zydm='" + SearchYxZy1.zyValue.Replace("'", "''") + "'";
      if (txtRqb.Text!="")
        strSql = strSql + "and xj_cfxx.cfrq>='" + txtRqb.Text.Replace("'", "''") + "'";
      if (txtRqe.Text != "")
        strSql = strSql + " and xj_cfxx.cfrq<='" + txtRqe.Text.Replace("'", "''") + "'";

      if (drpGroup.SelectedValue != "")
        strSql = strSql + " group by " + drpGroup.SelectedValue + ",dm_cf.cf";
      else
        strSql += " group by dm_cf.cf ";
      return strSql;
    }
    private void ChartSet()
    {
      // When grouping, the first grid column holds the group value rather than a count, so
      // charting starts at column 1.
      int iFirst = drpGroup.SelectedValue != ""?1:0;
      int col;
      if(radGraph.SelectedIndex==0)
        Chart1.Legend.Enabled = true;
      else
        Chart1.Legend.Enabled = false;
      Chart1.Title = "学历生违纪情况统计 日期:" + System.DateTime.Now.ToString("yyyy-MM-dd");
      Chart1.Series.Clear();
      // A grid without rows leaves the chart with no series.
      if (dgdData.Items.Count == 0)
        return;
      this.series = Chart1.Series.Add("Default");
      series.ChartType = radGraph.SelectedValue;
      series.MarkerImage = "../images/mans.gif";
      // #VALX, #VAL and #PERCENT are chart keywords, replaced by each point's x label, value and
      // share of the total.
      series.ToolTip = "#VALX:#VAL 人 百分比:#PERCENT";
      series.LegendToolTip = "#VALX:#VAL 人 百分比:#PERCENT";
      for (col = iFirst; col < dgdData.Columns.Count; col++)
      {
        // Each column header becomes an x label, with its value parsed from the second-to-last
        // grid row. The grid therefore needs at least two rows, and those cells must hold whole
        // numbers, or int.Parse throws.
        series.Points.AddXY(dgdData.Columns[col].HeaderText, int.Parse(dgdData.Items[dgdData.Items.Count - 2].Cells[col].Text));
      }

    }
    /// <summary>
    /// Removes today's temp folder with everything in it, ignoring failures such as files in use,
    /// then creates it again so the day's chart images land there.
    /// </summary>
    private void ViewSet()
    {
      string filePath = "../uploadfiles/temp/" + System.DateTime.Now.ToString("yyyyMMdd")+"/";
      if (System.IO.Directory.Exists(Server.MapPath(filePath)))
      {
        try
        {
          System.IO.Directory.Delete(Server.MapPath(filePath), true);
        }
        catch
        { }
      }
      System.IO.Directory.CreateDirectory(Server.MapPath(filePath));
      // The #SEQ pattern in the file name makes the chart control number its image files.
      Chart1.ImageUrl = filePath + "/ChartPic_#SEQ(300,38)";
    }
  private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
  {
    BindData();
  }

  /// <summary>
  /// Rebinding redraws the chart with the newly chosen type.
  /// </summary>
  private void radGraph_SelectedIndexChanged(object sender, EventArgs e)
  {
    BindData();
  }

  private void LinkButton1_Click(object sender, EventArgs e)
  {
    QueryDefBean queryDefBean = new QueryDefBean();
    ArrayList resultSets = new ArrayList();
    ArrayList dataItems = new ArrayList();
    
    // Same query and reshaping as BindData, so the printout matches the grid.
    DataTable theTable = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,BuildSQL()).Tables[0];
    if(theTable.Rows.Count==0)return;
    theTable = PageCtrl.GetNewDsSum(drpGroup.SelectedValue,theTable);
    resultSets.Add(theTable);
    this.dgdData.Visible = true;
    this.dgdData.Columns.Clear();
    for (int i = 0;i<theTable.Columns.Count ; i++)
    {
      BoundColumn column = new BoundColumn();
      column.DataField = theTable.Columns[i].ColumnName;
      column.HeaderText = theTable.Columns[i].ColumnName;
      this.dgdData.Columns.Add(column);
    }
    dgdData.DataSource = theTable;
    this.dgdData.DataBind();
    // Every column was created above as a BoundColumn, so the cast holds; numeric types get code 2
    // and every other type gets 12.
    for(int i =0;i<dgdData.Columns.Count;i++)
    {
      QueryDataItemBean queryDataItem = new QueryDataItemBean();
      BoundColumn column = (BoundColumn)dgdData.Columns[i];
      queryDataItem.setItemID(0);
      queryDataItem.setItemName(column.DataField);
      queryDataItem.setLabel(column.HeaderText);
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
      queryDataItem.setDisplayWidth(15);
      queryDataItem.setDisplayMask("");
      if (column.DataField.Equals("GPICKLIST"))
        queryDataItem.setVisible(false);
      else
        queryDataItem.setVisible(true);
      dataItems.Add(queryDataItem);
    }
    queryDefBean.setDataItems(dataItems);
    queryDefBean.setResultSets( resultSets);
    QueryModule qm = new QueryModule();
    queryDefBean = qm.dataToArray(queryDefBean);
    queryDefBean.setQueryName("学生违纪情况统计");
    queryDefBean.setQueryType(1);
    queryDefBean.setPrintPara("1,45,true");

    // A chosen department, with its major if one is chosen, goes in the left header; with no
    // department the left header is not set.
    if (!SearchYxZy1.yxValue.Equals("") )
    {
      if (!SearchYxZy1.zyValue.Equals(""))
        queryDefBean.setHeaderLeftText("院系:" + SearchYxZy1.yxText + "-专业:" + SearchYxZy1.zyText);
      else
        queryDefBean.setHeaderLeftText("院系:" + SearchYxZy1.yxText);
    }
    queryDefBean.setHeaderCenterText("");
    // The left footer depends on which bounds are filled. Only an end date gives "截止时间" plus that
    // date, only a start date gives "起始时间" plus it, both give both, and neither gives no text.
    if (txtRqb.Text.Equals("") && txtRqe.Text.Equals(""))
    { }
    else if (txtRqb.Text.Equals(""))
      queryDefBean.setFooterLeftText("截止时间" + txtRqe.Text);
    else if (txtRqe.Text.Equals(""))
      queryDefBean.setFooterLeftText("起始时间" + txtRqb.Text);
    else
      queryDefBean.setFooterLeftText("起始时间" + txtRqb.Text + "截止时间" + txtRqe.Text);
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
    queryDefBean.setTitle("学生违纪情况统计");
    // The discipline list page uses the same key, so each print replaces the report stored by the
    // other.
    Session["wjxstjReport"] = queryDefBean;
    this.Page.RegisterStartupScript("1", "<script language=javascript>window.open('" + PageBase.UrlBase + "/NsoftReport/doPrint.aspx?reportID=wjxstjReport')</script>");
  }
  }
}
