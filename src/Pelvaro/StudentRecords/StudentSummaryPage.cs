/*
 * Counts student records in table xj by a chosen category, optionally split by a second grouping
 * column, and shows the counts in a data grid and a chart. On the first request, Page_Load binds
 * the four field-filter controls and the school/major picker to xj, and resets the folder for
 * chart images. On a later postback, the query button or a change of chart type calls BindData,
 * which passes the selected summary value to BindSumGrid. BindSumGrid runs the SQL from BuildSQL,
 * reshapes the result through PageCtrl.GetNewDsSum, builds one grid column per result column and
 * then calls ChartSet. ChartSet reads its values back out of the bound grid, so the chart must
 * always be set up after the grid is bound.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using PelvaroData;
using Belbedor.Common;
namespace Pelvaro.StudentRecords
{
	/// <summary>
	/// 综合统计
	/// </summary>
	public class StudentSummaryPage : PageBase
	{

		#region 控件定义

		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.Label Label12;
		protected System.Web.UI.WebControls.DropDownList drpGroup;
		protected System.Web.UI.WebControls.Label lblSum;
		protected System.Web.UI.WebControls.DropDownList drpSum;
		protected System.Web.UI.WebControls.RequiredFieldValidator reqSum;
		protected System.Web.UI.WebControls.DataGrid dgdData;
		protected System.Web.UI.WebControls.Label Label13;
		protected System.Web.UI.WebControls.RadioButtonList radGraph;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.HtmlControls.HtmlTable tblSum;
		/// <summary>
		/// Each filter control supplies a QuerySql fragment that BuildSQL appends to the where
		/// clause; SeachSelIni points all four at table xj.
		/// </summary>
		protected Pelvaro.SeachSel SeachSel1,SeachSel2,SeachSel3,SeachSel4;
		protected Pelvaro.SearchYxZy1 SearchYxZy1;
		/// <summary>
		/// Rebuilt by ChartSet on each call; it is the chart's only series.
		/// </summary>
		Dundas.Charting.WebControl.Series series;
		protected Dundas.Charting.WebControl.Chart Chart1;
		#endregion

		protected System.Web.UI.HtmlControls.HtmlTable tblChart;
				
		#region 窗体加载

		private void Page_Load(object sender, EventArgs e)
		{
			// These are made visible on every request, postbacks included, before any binding
			// takes place.
			tblSum.Visible=true;
			tblChart.Visible=true;
			dgdData.Visible=true;
			// Filter binding and the image-folder reset run only on the first request; postbacks
			// reuse the controls' posted selections.
			if (!IsPostBack)
			{
				SeachSelIni();
				QueryIni();
				ViewSet();
			}

		}

		#endregion

		#region 初始状态

		private void QueryIni()
		{
		}

		#endregion

		#region 绑定数据
		
		/// <summary>
		/// Single entry point for both the query button and the chart-type change. The selected
		/// summary value decides the query, and an empty value leaves the grid with no rows.
		/// </summary>
		private void BindData()
		{
			BindSumGrid(drpSum.SelectedValue);
		}

		/// <summary>
		/// Every case builds the same shape: select [group column,] type=label, dscount=count(*)
		/// from xj with left joins, then filters, then group by. For example, summary "gj" with
		/// group column G gives "select G, type=isnull(dm_gb.gb,...), dscount=count(*) ... group by
		/// G,dm_gb.gb".
		/// </summary>
		public string BuildSQL()
		{
			// Returned unchanged when no case matches; where 1=2 gives an empty result.
			string sql="select * from xj where 1=2";
			string ss=drpSum.SelectedValue;
			switch (ss)
			{
				// Unlike the other cases, this one has no type column and no status or xsfl
				// filter, so it counts every joined row, per group column when one is chosen.
				case "":
					sql="select ";
					// When a group column is chosen, it leads the select list and also leads the
					// group by clause, so each output row is one (group, type) pair.
					sql+=(drpGroup.SelectedValue==""?"":drpGroup.SelectedValue+",");
					sql+=" dscount=count(*) from xj ";
					// Every case joins py_xs and XK_SBXWZY, so the group column and the filter
					// fragments can name columns from either table.
					sql+=" left join py_xs on xj.yxsh = py_xs.xsbh ";
					sql+=" left join XK_SBXWZY on xj.zydm = XK_SBXWZY.XWZYDM ";
					sql+=" where 1=1 ";
					// The picker values go through SqlText so that an embedded quote stays inside
					// the quoted literal.
					if(SearchYxZy1.yxValue!="")sql+=" and xj.yxsh='"+SqlText(SearchYxZy1.yxValue)+"'";
					if(SearchYxZy1.zyValue!="")sql+=" and xj.zydm='"+SqlText(SearchYxZy1.zyValue)+"'";
					// The fragments are appended directly after the where clause, so each one must
					// be empty or begin with its own connector such as "and".
					sql+=SeachSel1.QuerySql+SeachSel2.QuerySql+SeachSel3.QuerySql+SeachSel4.QuerySql;
					if(drpGroup.SelectedValue!="")sql+=" group by "+drpGroup.SelectedValue;
					break;
				case "xb"://性别
					sql="select ";
					sql+=(drpGroup.SelectedValue==""?"":drpGroup.SelectedValue+",");
					// A left join or missing value gives null; isnull turns it into a fixed label,
					// so those rows count in one bucket instead of under a null type.
					sql+=" type=isnull(xb,'其他'),";
					sql+=" dscount=count(*) from xj ";	
					sql+=" left join py_xs on xj.yxsh = py_xs.xsbh ";
					sql+=" left join XK_SBXWZY on xj.zydm = XK_SBXWZY.XWZYDM ";
					// isnull(status,'1')='1' accepts null and '1', and the or clause adds the
					// empty string. A row with status '0' is excluded, while null, '' and '1' all
					// pass.
					sql+=" where (isnull(status,'1')='1' or status='') and xj.xsfl='20' ";
					if(SearchYxZy1.yxValue!="")sql+=" and xj.yxsh='"+SqlText(SearchYxZy1.yxValue)+"'";
					if(SearchYxZy1.zyValue!="")sql+=" and xj.zydm='"+SqlText(SearchYxZy1.zyValue)+"'";
					sql+=SeachSel1.QuerySql+SeachSel2.QuerySql+SeachSel3.QuerySql+SeachSel4.QuerySql;
					// Group by must list the same non-aggregate expressions as the select list:
					// the group column plus xb, or xb alone.
					if(drpGroup.SelectedValue!="")sql+=" group by "+drpGroup.SelectedValue+",xb";
					else sql+=" group by xb ";
					break;
				case "xslb"://学生类别
					sql="select ";
					sql+=(drpGroup.SelectedValue==""?"":drpGroup.SelectedValue+",");
					sql+=" type=isnull(dm_xslb.xslb,'其他'),";
					sql+=" dscount=count(*) from xj ";
					// A left join keeps students whose code has no match in dm_xslb; they fall
					// under the isnull label.
					sql+=" left join dm_xslb on dm_xslb.xslbm=xj.xslb ";		
					sql+=" left join py_xs on xj.yxsh = py_xs.xsbh ";
					sql+=" left join XK_SBXWZY on xj.zydm = XK_SBXWZY.XWZYDM ";
					sql+=" where (isnull(status,'1')='1' or status='') and xj.xsfl='20' ";
					if(SearchYxZy1.yxValue!="")sql+=" and xj.yxsh='"+SqlText(SearchYxZy1.yxValue)+"'";
					if(SearchYxZy1.zyValue!="")sql+=" and xj.zydm='"+SqlText(SearchYxZy1.zyValue)+"'";
					sql+=SeachSel1.QuerySql+SeachSel2.QuerySql+SeachSel3.QuerySql+SeachSel4.QuerySql;
					if(drpGroup.SelectedValue!="")sql+=" group by "+drpGroup.SelectedValue+",dm_xslb.xslb";
					else sql+=" group by dm_xslb.xslb ";
					break;
				case "gj"://国籍
					sql="select ";
					sql+=(drpGroup.SelectedValue==""?"":drpGroup.SelectedValue+",");
					sql+=" type=isnull(dm_gb.gb,'其他'),";
					sql+=" dscount=count(*) from xj ";
					sql+=" left join dm_gb on dm_gb.gbm=xj.gbm ";		
					sql+=" left join py_xs on xj.yxsh = py_xs.xsbh ";
					sql+=" left join XK_SBXWZY on xj.zydm = XK_SBXWZY.XWZYDM ";
					sql+=" where (isnull(status,'1')='1' or status='') and xj.xsfl='20' ";
					if(SearchYxZy1.yxValue!="")sql+=" and xj.yxsh='"+SqlText(SearchYxZy1.yxValue)+"'";
					if(SearchYxZy1.zyValue!="")sql+=" and xj.zydm='"+SqlText(SearchYxZy1.zyValue)+"'";
					sql+=SeachSel1.QuerySql+SeachSel2.QuerySql+SeachSel3.QuerySql+SeachSel4.QuerySql;
					if(drpGroup.SelectedValue!="")sql+=" group by "+drpGroup.SelectedValue+",dm_gb.gb";
					else sql+=" group by dm_gb.gb ";
					break;
				case "zzmm":
					sql="select ";
					sql+=(drpGroup.SelectedValue==""?"":drpGroup.SelectedValue+",");
					sql+=" type=isnull(dm_zzmm.zzmm,'其他'),";
					sql+=" dscount=count(*) from xj ";
					sql+=" left join dm_zzmm on dm_zzmm.zzmmm=xj.zzmmm ";		
					sql+=" left join py_xs on xj.yxsh = py_xs.xsbh ";
					sql+=" left join XK_SBXWZY on xj.zydm = XK_SBXWZY.XWZYDM ";
					sql+=" where (isnull(status,'1')='1' or status='') and xj.xsfl='20' ";
					if(SearchYxZy1.yxValue!="")sql+=" and xj.yxsh='"+SqlText(SearchYxZy1.yxValue)+"'";
					if(SearchYxZy1.zyValue!="")sql+=" and xj.zydm='"+SqlText(SearchYxZy1.zyValue)+"'";
					sql+=SeachSel1.QuerySql+SeachSel2.QuerySql+SeachSel3.QuerySql+SeachSel4.QuerySql;
					if(drpGroup.SelectedValue!="")sql+=" group by "+drpGroup.SelectedValue+",dm_zzmm.zzmm";
					else sql+=" group by dm_zzmm.zzmm ";
					break;
				case "xsly":
					sql="select ";
					sql+=(drpGroup.SelectedValue==""?"":drpGroup.SelectedValue+",");
					sql+=" type=isnull(dm_xsly.xsly,'其他'),";
					sql+=" dscount=count(*) from xj ";
					sql+=" left join dm_xsly on dm_xsly.xslym=xj.kslym ";		
					sql+=" left join py_xs on xj.yxsh = py_xs.xsbh ";
					sql+=" left join XK_SBXWZY on xj.zydm = XK_SBXWZY.XWZYDM ";
					sql+=" where (isnull(status,'1')='1' or status='') and xj.xsfl='20' ";
					if(SearchYxZy1.yxValue!="")sql+=" and xj.yxsh='"+SqlText(SearchYxZy1.yxValue)+"'";
					if(SearchYxZy1.zyValue!="")sql+=" and xj.zydm='"+SqlText(SearchYxZy1.zyValue)+"'";
					sql+=SeachSel1.QuerySql+SeachSel2.QuerySql+SeachSel3.QuerySql+SeachSel4.QuerySql;
					if(drpGroup.SelectedValue!="")sql+=" group by "+drpGroup.SelectedValue+",dm_xsly.xsly";
					else sql+=" group by dm_xsly.xsly ";
					break;
				case "rxfs":
					sql="select ";
					sql+=(drpGroup.SelectedValue==""?"":drpGroup.SelectedValue+",");
					sql+=" type=isnull(dm_rxfs.rxfs,'其他'),";
					sql+=" dscount=count(*) from xj ";
					sql+=" left join dm_rxfs on dm_rxfs.rxfsm=xj.rxfsm ";		
					sql+=" left join py_xs on xj.yxsh = py_xs.xsbh ";
					sql+=" left join XK_SBXWZY on xj.zydm = XK_SBXWZY.XWZYDM ";
					sql+=" where (isnull(status,'1')='1' or status='') and xj.xsfl='20' ";
					if(SearchYxZy1.yxValue!="")sql+=" and xj.yxsh='"+SqlText(SearchYxZy1.yxValue)+"'";
					if(SearchYxZy1.zyValue!="")sql+=" and xj.zydm='"+SqlText(SearchYxZy1.zyValue)+"'";
					sql+=SeachSel1.QuerySql+SeachSel2.QuerySql+SeachSel3.QuerySql+SeachSel4.QuerySql;
					if(drpGroup.SelectedValue!="")sql+=" group by "+drpGroup.SelectedValue+",dm_rxfs.rxfs";
					else sql+=" group by dm_rxfs.rxfs ";
					break;
				case "mz":
					sql="select ";
					sql+=(drpGroup.SelectedValue==""?"":drpGroup.SelectedValue+",");
					sql+=" type=isnull(dm_mz.mz,'其他'),";
					sql+=" dscount=count(*) from xj ";
					sql+=" left join dm_mz on dm_mz.mzm=xj.mzm ";		
					sql+=" left join py_xs on xj.yxsh = py_xs.xsbh ";
					sql+=" left join XK_SBXWZY on xj.zydm = XK_SBXWZY.XWZYDM ";
					sql+=" where (isnull(status,'1')='1' or status='') and xj.xsfl='20' ";
					if(SearchYxZy1.yxValue!="")sql+=" and xj.yxsh='"+SqlText(SearchYxZy1.yxValue)+"'";
					if(SearchYxZy1.zyValue!="")sql+=" and xj.zydm='"+SqlText(SearchYxZy1.zyValue)+"'";
					sql+=SeachSel1.QuerySql+SeachSel2.QuerySql+SeachSel3.QuerySql+SeachSel4.QuerySql;
					if(drpGroup.SelectedValue!="")sql+=" group by "+drpGroup.SelectedValue+",dm_mz.mz";
					else sql+=" group by dm_mz.mz ";
					break;
				case "wj":
					sql="select ";
					sql+=(drpGroup.SelectedValue==""?"":drpGroup.SelectedValue+",");
					sql+=" type=isnull(dm_mz.mz,'其他'),";
					sql+=" dscount=count(*) from xj ";
					sql+=" left join dm_mz on dm_mz.mzm=xj.mzm ";		
					sql+=" left join py_xs on xj.yxsh = py_xs.xsbh ";
					sql+=" left join XK_SBXWZY on xj.zydm = XK_SBXWZY.XWZYDM ";
					sql+=" where (isnull(status,'1')='1' or status='') and xj.xsfl='20' ";
					if(SearchYxZy1.yxValue!="")sql+=" and xj.yxsh='"+SqlText(SearchYxZy1.yxValue)+"'";
					if(SearchYxZy1.zyValue!="")sql+=" and xj.zydm='"+SqlText(SearchYxZy1.zyValue)+"'";
					sql+=SeachSel1.QuerySql+SeachSel2.QuerySql+SeachSel3.QuerySql+SeachSel4.QuerySql;
					if(drpGroup.SelectedValue!="")sql+=" group by "+drpGroup.SelectedValue+",dm_mz.mz";
					else sql+=" group by dm_mz.mz ";
					break;
				// The age buckets use datediff(yy,...), which counts year boundaries crossed
				// rather than full years. A birth date on a year's last day, checked on the first
				// day of the year N years later, gives N. The when branches are tested in order,
				// and a null csrq gets its own label.
				case "csrq":
					sql="select ";
					sql+=(drpGroup.SelectedValue==""?"":drpGroup.SelectedValue+",");
					sql+=" type=case ";
					sql+=" when csrq is null then '其它' ";
					sql+=" when datediff(yy,csrq,getdate())<25 then '[25岁以下]' ";
					sql+=" when datediff(yy,csrq,getdate())<30 and datediff(yy,csrq,getdate())>=25 then '[25至29岁]' ";
					sql+=" when datediff(yy,csrq,getdate())<35 and datediff(yy,csrq,getdate())>=30 then '[30至34岁]' ";
					sql+=" when datediff(yy,csrq,getdate())<40 and datediff(yy,csrq,getdate())>=35 then '[35至40岁]' ";
					sql+=" when datediff(yy,csrq,getdate())>=40 then '[40岁以上]' ";
					sql+=" end, ";
					sql+=" dscount=count(*) from xj ";
					sql+=" left join py_xs on xj.yxsh = py_xs.xsbh ";
					sql+=" left join XK_SBXWZY on xj.zydm = XK_SBXWZY.XWZYDM ";
					sql+=" where (isnull(status,'1')='1' or status='') and xj.xsfl='20' ";
					if(SearchYxZy1.yxValue!="")sql+=" and xj.yxsh='"+SqlText(SearchYxZy1.yxValue)+"'";
					if(SearchYxZy1.zyValue!="")sql+=" and xj.zydm='"+SqlText(SearchYxZy1.zyValue)+"'";
					sql+=SeachSel1.QuerySql+SeachSel2.QuerySql+SeachSel3.QuerySql+SeachSel4.QuerySql;
					// SQL Server does not let a select-list alias stand in group by, so the full
					// case expression is repeated. Both copies must stay identical to the one in
					// the select list, or the query fails.
					if(drpGroup.SelectedValue!="")
					{
						sql+=" group by "+drpGroup.SelectedValue+",";
						sql+=" case when csrq is null then '其它' ";
						sql+=" when datediff(yy,csrq,getdate())<25 then '[25岁以下]' ";
						sql+=" when datediff(yy,csrq,getdate())<30 and datediff(yy,csrq,getdate())>=25 then '[25至29岁]' ";
						sql+=" when datediff(yy,csrq,getdate())<35 and datediff(yy,csrq,getdate())>=30 then '[30至34岁]' ";
						sql+=" when datediff(yy,csrq,getdate())<40 and datediff(yy,csrq,getdate())>=35 then '[35至40岁]' ";
						sql+=" when datediff(yy,csrq,getdate())>=40 then '[40岁以上]' ";
						sql+=" end ";
					}
					else
					{
						sql+=" group by   ";
						sql+=" case when csrq is null then '其它' ";
						sql+=" when datediff(yy,csrq,getdate())<25 then '[25岁以下]' ";
						sql+=" when datediff(yy,csrq,getdate())<30 and datediff(yy,csrq,getdate())>=25 then '[25至29岁]' ";
						sql+=" when datediff(yy,csrq,getdate())<35 and datediff(yy,csrq,getdate())>=30 then '[30至34岁]' ";
						sql+=" when datediff(yy,csrq,getdate())<40 and datediff(yy,csrq,getdate())>=35 then '[35至40岁]' ";
						sql+=" when datediff(yy,csrq,getdate())>=40 then '[40岁以上]' ";
						sql+=" end ";
					}
					break;
				// This groups by the name from py_xs; students whose yxsh has no match there are
				// counted under the fallback label.
				case "yxsh":
					sql="select ";
					sql+=(drpGroup.SelectedValue==""?"":drpGroup.SelectedValue+",");
					sql+=" type=isnull(py_xs.xsmc,'其他'),";
					sql+=" dscount=count(*) from xj ";
					sql+=" left join dm_xslb on dm_xslb.xslbm=xj.xslb ";		
					sql+=" left join py_xs on xj.yxsh = py_xs.xsbh ";
					sql+=" left join XK_SBXWZY on xj.zydm = XK_SBXWZY.XWZYDM ";
					sql+=" where (isnull(status,'1')='1' or status='') and xj.xsfl='20' ";
					if(SearchYxZy1.yxValue!="")sql+=" and xj.yxsh='"+SqlText(SearchYxZy1.yxValue)+"'";
					if(SearchYxZy1.zyValue!="")sql+=" and xj.zydm='"+SqlText(SearchYxZy1.zyValue)+"'";
					sql+=SeachSel1.QuerySql+SeachSel2.QuerySql+SeachSel3.QuerySql+SeachSel4.QuerySql;
					if(drpGroup.SelectedValue!="")sql+=" group by "+drpGroup.SelectedValue+",py_xs.xsmc";
					else sql+=" group by py_xs.xsmc ";
					break;
				case "XWZYDM":
					sql="select ";
					sql+=(drpGroup.SelectedValue==""?"":drpGroup.SelectedValue+",");
					sql+=" type=isnull(XK_SBXWZY.XWZYMC,'其他'),";
					sql+=" dscount=count(*) from xj ";
					sql+=" left join dm_xslb on dm_xslb.xslbm=xj.xslb ";		
					sql+=" left join py_xs on xj.yxsh = py_xs.xsbh ";
					sql+=" left join XK_SBXWZY on xj.zydm = XK_SBXWZY.xwzydm ";
					sql+=" where (isnull(status,'1')='1' or status='') and xj.xsfl='20'  ";
					if(SearchYxZy1.yxValue!="")sql+=" and xj.yxsh='"+SqlText(SearchYxZy1.yxValue)+"'";
					if(SearchYxZy1.zyValue!="")sql+=" and xj.zydm='"+SqlText(SearchYxZy1.zyValue)+"'";
					sql+=SeachSel1.QuerySql+SeachSel2.QuerySql+SeachSel3.QuerySql+SeachSel4.QuerySql;
					if(drpGroup.SelectedValue!="")sql+=" group by "+drpGroup.SelectedValue+",XK_SBXWZY.XWZYMC";
					else sql+=" group by XK_SBXWZY.XWZYMC ";
					break;
			}
			return sql;
		}

		/// <summary>
		/// Doubles each single quote so the value stays inside one quoted literal, e.g. O'Neil
		/// becomes O''Neil; null is passed through as null.
		/// </summary>
		private static string SqlText(string value)
		{
			return value==null?null:value.Replace("'","''");
		}

		//统计Grid数据
		private void BindSumGrid(string sType)
		{
			// Columns are built from each result, so the old ones are cleared to keep them from
			// stacking up alongside new ones.
			dgdData.Visible=true;
			dgdData.Columns.Clear();
			if(sType!="")
			{
				DataTable tb=PelvaroData.SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL()).Tables[0];
				// With no rows it returns early: the grid keeps its cleared columns and no binding
				// or chart setup happens.
				if (tb.Rows.Count==0) return;
				// The table returned here decides both the grid columns and the values ChartSet
				// plots.
				tb=PageCtrl.GetNewDsSum(drpGroup.SelectedValue,tb);
				// The column names become grid headers, and ChartSet later uses those headers as
				// the chart's x labels.
				for (int i=0;i<tb.Columns.Count;i++)
				{
					BoundColumn bc=new BoundColumn();
					bc.DataField=tb.Columns[i].ColumnName;
					bc.HeaderText=tb.Columns[i].ColumnName;
					dgdData.Columns.Add(bc);
				}
				dgdData.DataSource = tb;
				dgdData.DataBind();
				ChartSet();
			}
			else
			{
				// An empty string enumerates no items, so the grid binds with zero rows.
				dgdData.DataSource="";
				dgdData.DataBind();
			}

		}

		#endregion

		#region 统计图设置

		/// <summary>
		/// Plots the grid's bound data. When a group column is shown, gi skips the grid's first
		/// column, which holds group values rather than counts. With columns [G, A, B], only A and
		/// B become points.
		/// </summary>
		private void ChartSet()
		{
			int gi=drpGroup.SelectedValue!=""?1:0;
			// The legend is shown only for the first chart-type option.
			switch(radGraph.SelectedIndex)
			{
				case 0:
					Chart1.Legend.Enabled=true;
					break;
				default:
					Chart1.Legend.Enabled=false;
					break;
			}
			// The summary item's text goes into the title only when the view state tabindex value
			// comes out as "1".
			switch(PageBase.ts.IsNull(this.ViewState["tabindex"],"0").ToString())
			{
				case "1":
					Chart1.Title=this.drpSum.SelectedItem.Text;
					break;
				default :
					Chart1.Title="";
					break;
			}
			Chart1.Title+="统计     日期:"+DateTime.Now.ToString("yyyy-MM-dd");
			// The series are cleared before the early return, so an empty grid leaves the chart
			// with no series.
			Chart1.Series.Clear();
			if (dgdData.Items.Count==0) return;
			series=Chart1.Series.Add("Default");
			// The radio value string is used as the chart type, so each option's value must be a
			// chart type name the control accepts.
			series.ChartType=radGraph.SelectedValue;
			series.MarkerImage="../images/mans.gif";
			// The #VALX, #VAL and #PERCENT keywords are filled in by the chart control for each
			// point.
			series.ToolTip = "#VALX:#VAL 人 百分比:#PERCENT";
			series.LegendToolTip= "#VALX:#VAL 人 百分比:#PERCENT";
			for (int j=gi;j<dgdData.Columns.Count;j++)
			{
				// The values come from the second-to-last grid item; with 5 items, that is index
				// 3. Each cell's text must parse as an integer, or int.Parse throws.
				series.Points.AddXY(dgdData.Columns[j].HeaderText,int.Parse(dgdData.Items[dgdData.Items.Count-2].Cells[j].Text));
			}
		}

		#endregion
		#region 查询条件初始化

		private void SeachSelIni()
		{
			// TableName is set before BindField so that each control binds fields from xj.
			SeachSel1.TableName="xj";
			SeachSel2.TableName="xj";
			SeachSel3.TableName="xj";
			SeachSel4.TableName="xj";
			SeachSel1.BindField(false);
			SeachSel2.BindField(false);
			SeachSel3.BindField(false);
			SeachSel4.BindField(false);
			SearchYxZy1.BindDrop(false);
		}
		#endregion

		#region Web 窗体设计器生成的代码

		/// <summary>
		/// InitializeComponent attaches the Load handler before base.OnInit, so Page_Load runs when
		/// Load fires.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			InitializeComponent();
			base.OnInit(e);
		}

		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.radGraph.SelectedIndexChanged += new System.EventHandler(this.radGraph_SelectedIndexChanged);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region 页面加载统计图片初始化
		
		/// <summary>
		/// Picks the chart image folder, deletes it with its contents, recreates it empty and
		/// points the chart's image URL into it.
		/// </summary>
		private void ViewSet()
		{
			string path="";
			// For that xxdm value the folder is fixed; otherwise it is named by the current day in
			// yyyyMMdd form.
			if(PageBase.xxdm()=="10542")path="../uploadfiles/temp/xlstj";
			else path="../uploadfiles/temp/"+System.DateTime.Now.ToString("yyyyMMdd")+"/";
			//删除文件
			if (System.IO.Directory.Exists(Server.MapPath(path)))
			{
				// If the delete fails, the error is swallowed and CreateDirectory below does
				// nothing for a folder that still exists.
				try
				{
					System.IO.Directory.Delete(Server.MapPath(path),true);
				}
				catch{}
			}	
			System.IO.Directory.CreateDirectory(Server.MapPath(path));
			// The chart control expands the #SEQ(...) token into a sequence-numbered image file
			// name inside this folder.
			Chart1.ImageUrl=path+"/ChartPic_#SEQ(300,38)";
		}

		#endregion

		/// <summary>
		/// Re-runs the whole query, grid binding and chart setup.
		/// </summary>
		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void radGraph_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Changing the chart type also re-runs the SQL, not just the chart, because ChartSet
			// is reached only through BindSumGrid.
			BindData();
		}
	}
}
