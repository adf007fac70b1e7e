/*
 * Counts student records by a category chosen in drpSum, optionally split by a grouping column
 * from drpGroup, and shows the counts in a grid and a chart, with a CSV export. Page_Load prepares
 * the filter controls and the chart image folder on the first request only. The query button, the
 * chart-type radio list and the export link each call BindData, which passes the category to
 * BindSumGrid. BindSumGrid runs the SQL from BuildSQL, reshapes the rows through
 * PageCtrl.GetNewDsSum and builds the grid columns. ChartSet then reads the bound grid back to
 * plot one series, so the chart and the export both depend on the grid being bound first.
 */
namespace Gmis.StudentRecords
{
	using System;
	using System.Data;
	using System.Web.UI.WebControls;
	using GmisData;
	using Belbedor.Common;
	using Dundas.Charting.WebControl;
	


	/// <summary>
	/// xlstotal 的摘要说明。
	/// </summary> 
	public class xlstotal : PageBase
	{
	
		protected System.Web.UI.WebControls.Label Label12;
		protected System.Web.UI.WebControls.DropDownList drpGroup;
		protected System.Web.UI.WebControls.Label lblSum;
		protected System.Web.UI.WebControls.DropDownList drpSum;
		protected System.Web.UI.WebControls.RequiredFieldValidator reqSum;
		protected System.Web.UI.WebControls.DataGrid dgdData;
		protected System.Web.UI.WebControls.Label Label13;
		protected System.Web.UI.WebControls.RadioButtonList radGraph;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected SeachSel SeachSel1;
		protected SeachSel SeachSel2;
		protected SeachSel SeachSel3;
		protected SeachSel SeachSel4;
		protected SearchYxZy SearchYxZy1;
		/// <summary>
		/// Holds the series that ChartSet creates; ChartSet replaces it on each chart build.
		/// </summary>
		Series series;
		protected Dundas.Charting.WebControl.Chart Chart1; 
		protected System.Web.UI.HtmlControls.HtmlTable tblSum;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected System.Web.UI.HtmlControls.HtmlTable tblChart;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			
			// This runs before the IsPostBack check, so these three are made visible on every
			// request, postbacks included.
			tblSum.Visible = true;
			tblChart.Visible = true;
			dgdData.Visible = true;
			
			if (!this.Page.IsPostBack) 
			{
				
				// Runs only on the first request: the filter controls get their table and fields,
				// and ViewSet sets the chart image folder. Postbacks do not repeat this setup.
				this.SeachSelIni();
				this.QueryIni();
				ViewSet();
			}
			
		}

		private void QueryIni()
		{
		}

		//数据绑定
		private void BindData()
		{
			// An empty drpSum value makes BindSumGrid clear the grid without querying the
			// database.
			BindSumGrid(drpSum.SelectedValue) ;
		}

		/// <summary>
		/// Doubles each single quote so the value can sit inside a '...' SQL literal. For example,
		/// O'Neil becomes O''Neil. A null value is returned as null.
		/// </summary>
		private static string SqlText(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}
		
		/// <summary>
		/// 生成Sql语句
		/// </summary> 
		/// <returns>查询Sql语句</returns>
		public  string BuildSQL()
		{
			// This query returns no rows; it is used only when drpSum holds a value that no case
			// below matches.
			string strSQL="select * from xj where 1=2";
			switch(drpSum.SelectedValue)
			{
				// With no category, the query counts rows by the grouping column alone, has no
				// type column and omits the status and xsfl conditions the other cases add. "where
				// 1=1" lets every later filter start with " and".
				case "":
					strSQL="select "+((drpGroup.SelectedValue=="")?"":drpGroup.SelectedValue+",")+
						" dscount=count(*) from xj "+
						" left join py_xs on xj.yxsh = py_xs.xsbh " +
						" left join py_zy on xj.zydm = py_zy.zydm " +
						" where 1=1 ";
					// The college and major filters are added only when their selector value is
					// non-empty, and each is quote-escaped by SqlText.
					if(SearchYxZy1.yxValue!="")
						strSQL+=" and xj.yxsh='"+SqlText(SearchYxZy1.yxValue)+"'";
					if(SearchYxZy1.zyValue!="")
						strSQL+=" and xj.zydm='"+SqlText(SearchYxZy1.zyValue)+"'";
					// Each of the four filter controls' QuerySql text is appended as it is after
					// the WHERE conditions, so whatever it returns becomes part of the WHERE
					// clause.
					strSQL+=SeachSel1.QuerySql+SeachSel2.QuerySql+SeachSel3.QuerySql+SeachSel4.QuerySql;

					// The drpGroup value is used as a column name in select, group by and order
					// by. With no grouping column, the query returns one total row.
					if(drpGroup.SelectedValue!="")
					strSQL+=" group by "+drpGroup.SelectedValue+" order by "+drpGroup.SelectedValue;
					break;
				case "xb"://性别
					// Each category case below follows this pattern: the optional grouping column,
					// a type label with null replaced by '其他', and a count, limited to rows whose
					// status is null, empty or '1' and whose xsfl starts with '1'. With grouping
					// column g, this case ends "group by g,xb order by g"; without one, it ends
					// "group by xb".
					strSQL="select "+((drpGroup.SelectedValue=="")?"":drpGroup.SelectedValue+",")+
						" type=isnull(xb,'其他'),"+
						" dscount=count(*) from xj "+
						" left join py_xs on xj.yxsh = py_xs.xsbh " +
						" left join py_zy on xj.zydm = py_zy.zydm " +
						" where (isnull(status,'1')='1' or status='') and left(xsfl,1)='1' ";
					if(SearchYxZy1.yxValue!="")
						strSQL+=" and xj.yxsh='"+SqlText(SearchYxZy1.yxValue)+"'";
					if(SearchYxZy1.zyValue!="")
						strSQL+=" and xj.zydm='"+SqlText(SearchYxZy1.zyValue)+"'";
					strSQL+=SeachSel1.QuerySql+SeachSel2.QuerySql+SeachSel3.QuerySql+SeachSel4.QuerySql;

					if(drpGroup.SelectedValue!="")
						strSQL+=" group by "+drpGroup.SelectedValue+",xb order by "+drpGroup.SelectedValue;
					else
						strSQL+=" group by xb ";
					break;
				case "xslb"://学生类别
					// The left join turns the code into a name from the lookup table. A student
					// whose code has no match gets null, which shows as the fallback label.
					strSQL="select "+((drpGroup.SelectedValue=="")?"":drpGroup.SelectedValue+",")+
						" type=isnull(dm_xslb.xslb,'其他'),"+
						" dscount=count(*) from xj "+
						" left join dm_xslb on dm_xslb.xslbm=xj.xslb " +
						" left join py_xs on xj.yxsh = py_xs.xsbh " +
						" left join py_zy on xj.zydm = py_zy.zydm " +
						" where (isnull(status,'1')='1' or status='') and left(xj.xsfl,1)='1' ";
					if(SearchYxZy1.yxValue!="")
						strSQL+=" and xj.yxsh='"+SqlText(SearchYxZy1.yxValue)+"'";
					if(SearchYxZy1.zyValue!="")
						strSQL+=" and xj.zydm='"+SqlText(SearchYxZy1.zyValue)+"'";
					strSQL+=SeachSel1.QuerySql+SeachSel2.QuerySql+SeachSel3.QuerySql+SeachSel4.QuerySql;

					if(drpGroup.SelectedValue!="")
						strSQL+=" group by "+drpGroup.SelectedValue+",dm_xslb.xslb order by "+drpGroup.SelectedValue;
					else
						strSQL+=" group by dm_xslb.xslb ";
					break;
				case "gj"://国籍
					strSQL="select "+((drpGroup.SelectedValue=="")?"":drpGroup.SelectedValue+",")+
						" type=isnull(dm_gb.gb,'其他'),"+
						" dscount=count(*) from xj "+
						" left join dm_gb on dm_gb.gbm=xj.gbm " +
						" left join py_xs on xj.yxsh = py_xs.xsbh " +
						" left join py_zy on xj.zydm = py_zy.zydm " +
						" where (isnull(status,'1')='1' or status='') and left(xsfl,1)='1' ";
					if(SearchYxZy1.yxValue!="")
						strSQL+=" and xj.yxsh='"+SqlText(SearchYxZy1.yxValue)+"'";
					if(SearchYxZy1.zyValue!="")
						strSQL+=" and xj.zydm='"+SqlText(SearchYxZy1.zyValue)+"'";
					strSQL+=SeachSel1.QuerySql+SeachSel2.QuerySql+SeachSel3.QuerySql+SeachSel4.QuerySql;

					if(drpGroup.SelectedValue!="")
						strSQL+=" group by "+drpGroup.SelectedValue+",dm_gb.gb order by "+drpGroup.SelectedValue;
					else
						strSQL+=" group by dm_gb.gb ";
					break;
				case "zzmm"://政治面貌
					strSQL="select "+((drpGroup.SelectedValue=="")?"":drpGroup.SelectedValue+",")+
						" type=isnull(dm_zzmm.zzmm,'其他'),"+
						" dscount=count(*) from xj "+
						" left join dm_zzmm on dm_zzmm.zzmmm=xj.zzmmm " +
						" left join py_xs on xj.yxsh = py_xs.xsbh " +
						" left join py_zy on xj.zydm = py_zy.zydm " +
						" where (isnull(status,'1')='1' or status='') and left(xsfl,1)='1' ";
					if(SearchYxZy1.yxValue!="")
						strSQL+=" and xj.yxsh='"+SqlText(SearchYxZy1.yxValue)+"'";
					if(SearchYxZy1.zyValue!="")
						strSQL+=" and xj.zydm='"+SqlText(SearchYxZy1.zyValue)+"'";
					strSQL+=SeachSel1.QuerySql+SeachSel2.QuerySql+SeachSel3.QuerySql+SeachSel4.QuerySql;

					if(drpGroup.SelectedValue!="")
						strSQL+=" group by "+drpGroup.SelectedValue+",dm_zzmm.zzmm order by "+drpGroup.SelectedValue;
					else
						strSQL+=" group by dm_zzmm.zzmm ";
					break;
				case "xsly"://生源地
					strSQL="select "+((drpGroup.SelectedValue=="")?"":drpGroup.SelectedValue+",")+
						" type=isnull(dm_xsly.xsly,'其他'),"+
						" dscount=count(*) from xj "+
						" left join dm_xsly on dm_xsly.xslym=xj.kslym " +
						" left join py_xs on xj.yxsh = py_xs.xsbh " +
						" left join py_zy on xj.zydm = py_zy.zydm " +
						" where (isnull(status,'1')='1' or status='') and left(xsfl,1)='1' ";
					if(SearchYxZy1.yxValue!="")
						strSQL+=" and xj.yxsh='"+SqlText(SearchYxZy1.yxValue)+"'";
					if(SearchYxZy1.zyValue!="")
						strSQL+=" and xj.zydm='"+SqlText(SearchYxZy1.zyValue)+"'";
					strSQL+=SeachSel1.QuerySql+SeachSel2.QuerySql+SeachSel3.QuerySql+SeachSel4.QuerySql;

					if(drpGroup.SelectedValue!="")
						strSQL+=" group by "+drpGroup.SelectedValue+",dm_xsly.xsly order by "+drpGroup.SelectedValue;
					else
						strSQL+=" group by dm_xsly.xsly ";
					break;
				case "rxfs"://入学方式
					strSQL="select "+((drpGroup.SelectedValue=="")?"":drpGroup.SelectedValue+",")+
						" type=isnull(dm_rxfs.rxfs,'其他'),"+
						" dscount=count(*) from xj "+
						" left join dm_rxfs on dm_rxfs.rxfsm=xj.rxfsm " +
						" left join py_xs on xj.yxsh = py_xs.xsbh " +
						" left join py_zy on xj.zydm = py_zy.zydm " +
						" where (isnull(status,'1')='1' or status='') and left(xsfl,1)='1' ";
					if(SearchYxZy1.yxValue!="")
						strSQL+=" and xj.yxsh='"+SqlText(SearchYxZy1.yxValue)+"'";
					if(SearchYxZy1.zyValue!="")
						strSQL+=" and xj.zydm='"+SqlText(SearchYxZy1.zyValue)+"'";
					strSQL+=SeachSel1.QuerySql+SeachSel2.QuerySql+SeachSel3.QuerySql+SeachSel4.QuerySql;

					if(drpGroup.SelectedValue!="")
						strSQL+=" group by "+drpGroup.SelectedValue+",dm_rxfs.rxfs order by "+drpGroup.SelectedValue;
					else
						strSQL+=" group by dm_rxfs.rxfs ";
					break;
				case "mz"://民族
					strSQL="select "+((drpGroup.SelectedValue=="")?"":drpGroup.SelectedValue+",")+
						" type=isnull(dm_mz.mz,'其他'),"+
						" dscount=count(*) from xj "+
						" left join dm_mz on dm_mz.mzm=xj.mzm " +
						" left join py_xs on xj.yxsh = py_xs.xsbh " +
						" left join py_zy on xj.zydm = py_zy.zydm " +
						" where (isnull(status,'1')='1' or status='') and left(xsfl,1)='1' ";
					if(SearchYxZy1.yxValue!="")
						strSQL+=" and xj.yxsh='"+SqlText(SearchYxZy1.yxValue)+"'";
					if(SearchYxZy1.zyValue!="")
						strSQL+=" and xj.zydm='"+SqlText(SearchYxZy1.zyValue)+"'";
					strSQL+=SeachSel1.QuerySql+SeachSel2.QuerySql+SeachSel3.QuerySql+SeachSel4.QuerySql;

					if(drpGroup.SelectedValue!="")
						strSQL+=" group by "+drpGroup.SelectedValue+",dm_mz.mz order by "+drpGroup.SelectedValue;
					else
						strSQL+=" group by dm_mz.mz ";
					break;
				case "wj":
					// This case builds the same query as the "mz" case, with the same join, type
					// column and grouping.
					strSQL="select "+((drpGroup.SelectedValue=="")?"":drpGroup.SelectedValue+",")+
						" type=isnull(dm_mz.mz,'其他'),"+
						" dscount=count(*) from xj "+
						" left join dm_mz on dm_mz.mzm=xj.mzm " +
						" left join py_xs on xj.yxsh = py_xs.xsbh " +
						" left join py_zy on xj.zydm = py_zy.zydm " +
						" where (isnull(status,'1')='1' or status='') and left(xsfl,1)='1' ";
					if(SearchYxZy1.yxValue!="")
						strSQL+=" and xj.yxsh='"+SqlText(SearchYxZy1.yxValue)+"'";
					if(SearchYxZy1.zyValue!="")
						strSQL+=" and xj.zydm='"+SqlText(SearchYxZy1.zyValue)+"'";
					strSQL+=SeachSel1.QuerySql+SeachSel2.QuerySql+SeachSel3.QuerySql+SeachSel4.QuerySql;

					if(drpGroup.SelectedValue!="")
						strSQL+=" group by "+drpGroup.SelectedValue+",dm_mz.mz order by "+drpGroup.SelectedValue;
					else
						strSQL+=" group by dm_mz.mz ";
					break;
				case "csrq"://年龄
					// datediff(yy,...) counts calendar-year boundaries crossed, not completed
					// years. Someone born on the last day of a year is counted a year older the
					// next day, so the bands follow birth year rather than exact age.
					strSQL="select "+((drpGroup.SelectedValue=="")?"":drpGroup.SelectedValue+",")+
						" type=case "+
						" when csrq is null then '其它' "+
						" when datediff(yy,csrq,getdate())<25 then '[25岁以下]' "+
						" when datediff(yy,csrq,getdate())<30 and datediff(yy,csrq,getdate())>=25 then '[25至29岁]' "+
						" when datediff(yy,csrq,getdate())<35 and datediff(yy,csrq,getdate())>=30 then '[30至34岁]' "+
						" when datediff(yy,csrq,getdate())<40 and datediff(yy,csrq,getdate())>=35 then '[35至40岁]' "+
						" when datediff(yy,csrq,getdate())>=40 then '[40岁以上]' "+
						" end, "+
						" dscount=count(*) from xj "+
						" left join py_xs on xj.yxsh = py_xs.xsbh " +
						" left join py_zy on xj.zydm = py_zy.zydm " +
						" where (isnull(status,'1')='1' or status='') and left(xsfl,1)='1' ";
					if(SearchYxZy1.yxValue!="")
						strSQL+=" and xj.yxsh='"+SqlText(SearchYxZy1.yxValue)+"'";
					if(SearchYxZy1.zyValue!="")
						strSQL+=" and xj.zydm='"+SqlText(SearchYxZy1.zyValue)+"'";
					strSQL+=SeachSel1.QuerySql+SeachSel2.QuerySql+SeachSel3.QuerySql+SeachSel4.QuerySql;

					if(drpGroup.SelectedValue!="")
					{
						// SQL Server cannot group by the select alias "type", so the CASE
						// expression is repeated word for word. Both copies must be changed
						// together, or the query fails because the selected expression is not
						// grouped. This case adds no order by.
						strSQL+=" group by "+drpGroup.SelectedValue+",";
						strSQL+=" case when csrq is null then '其它' "+
							" when datediff(yy,csrq,getdate())<25 then '[25岁以下]' "+
							" when datediff(yy,csrq,getdate())<30 and datediff(yy,csrq,getdate())>=25 then '[25至29岁]' "+
							" when datediff(yy,csrq,getdate())<35 and datediff(yy,csrq,getdate())>=30 then '[30至34岁]' "+
							" when datediff(yy,csrq,getdate())<40 and datediff(yy,csrq,getdate())>=35 then '[35至40岁]' "+
							" when datediff(yy,csrq,getdate())>=40 then '[40岁以上]' "+
							" end ";
					}
					else
					{
						strSQL+=" group by   ";
						strSQL+=" case when csrq is null then '其它' "+
							" when datediff(yy,csrq,getdate())<25 then '[25岁以下]' "+
							" when datediff(yy,csrq,getdate())<30 and datediff(yy,csrq,getdate())>=25 then '[25至29岁]' "+
							" when datediff(yy,csrq,getdate())<35 and datediff(yy,csrq,getdate())>=30 then '[30至34岁]' "+
							" when datediff(yy,csrq,getdate())<40 and datediff(yy,csrq,getdate())>=35 then '[35至40岁]' "+
							" when datediff(yy,csrq,getdate())>=40 then '[40岁以上]' "+
							" end ";
					}
					break;
				case "yxsh":
					// The type label here is the college name from py_xs, grouped by that name.
					strSQL="select "+((drpGroup.SelectedValue=="")?"":drpGroup.SelectedValue+",")+
						" type=isnull(py_xs.xsmc,'其他'),"+
						" dscount=count(*) from xj "+
						" left join dm_xslb on dm_xslb.xslbm=xj.xslb " +
						" left join py_xs on xj.yxsh = py_xs.xsbh " +
						" left join py_zy on xj.zydm = py_zy.zydm " +
						" where (isnull(status,'1')='1' or status='') and left(xj.xsfl,1)='1' ";
					if(SearchYxZy1.yxValue!="")
						strSQL+=" and xj.yxsh='"+SqlText(SearchYxZy1.yxValue)+"'";
					if(SearchYxZy1.zyValue!="")
						strSQL+=" and xj.zydm='"+SqlText(SearchYxZy1.zyValue)+"'";
					strSQL+=SeachSel1.QuerySql+SeachSel2.QuerySql+SeachSel3.QuerySql+SeachSel4.QuerySql;

					if(drpGroup.SelectedValue!="")
						strSQL+=" group by "+drpGroup.SelectedValue+",py_xs.xsmc order by "+drpGroup.SelectedValue;
					else
						strSQL+=" group by py_xs.xsmc ";
					break;
				case "zydm"://专业分类
					// The type label here is the major name from py_zy, grouped by that name.
					strSQL="select "+((drpGroup.SelectedValue=="")?"":drpGroup.SelectedValue+",")+
						" type=isnull(py_zy.mc,'其他'),"+
						" dscount=count(*) from xj "+
						" left join dm_xslb on dm_xslb.xslbm=xj.xslb " +
						" left join py_xs on xj.yxsh = py_xs.xsbh " +
						" left join py_zy on xj.zydm = py_zy.zydm " +
						" where (isnull(status,'1')='1' or status='') and left(xj.xsfl,1)='1' "+" ";
					if(SearchYxZy1.yxValue!="")
						strSQL+=" and xj.yxsh='"+SqlText(SearchYxZy1.yxValue)+"'";
					if(SearchYxZy1.zyValue!="")
						strSQL+=" and xj.zydm='"+SqlText(SearchYxZy1.zyValue)+"'";
					strSQL+=SeachSel1.QuerySql+SeachSel2.QuerySql+SeachSel3.QuerySql+SeachSel4.QuerySql;

					if(drpGroup.SelectedValue!="")
						strSQL+=" group by "+drpGroup.SelectedValue+",py_zy.mc order by "+drpGroup.SelectedValue;
					else
						strSQL+=" group by py_zy.mc ";
					break;
			}
			return strSQL;
		}
		//绑定Grid
		private void BindSumGrid(string sType)
		{
			// Columns are cleared on every bind because they are rebuilt from whatever columns the
			// current result table has.
			dgdData.Visible = true;

			dgdData.Columns.Clear();
			
			if (sType != "")
			{
				// Uses the first table of the result. When it has no rows, the method returns
				// before rebinding and ChartSet is skipped.
				DataTable dtbl = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, BuildSQL()).Tables[0];
				if (dtbl.Rows.Count==0)
					return;
				// ChartSet later relies on the reshaped table: the grouping column comes first
				// when grouping is set, the count columns follow, and the row it plots is second
				// to last.
				dtbl=PageCtrl.GetNewDsSum(drpGroup.SelectedValue,dtbl);
				for (int i = 0; i < dtbl.Columns.Count; i++) 
				{
					// One bound column per result column, headed by the column name. Chart labels
					// and export headers therefore come from GetNewDsSum's column names.
					BoundColumn bc = new BoundColumn();
					bc.DataField = dtbl.Columns[i].ColumnName;
					bc.HeaderText = dtbl.Columns[i].ColumnName;
					dgdData.Columns.Add(bc);
				}
				dgdData.DataSource = dtbl;
				dgdData.DataBind();

				// The chart is built after DataBind because ChartSet reads dgdData.Items and the
				// column headers.
				ChartSet();
			}
			else
			{
				// An empty string binds as a sequence with no items, so the grid shows no rows.
				dgdData.DataSource = "";
				dgdData.DataBind();
			}
		}


		private  void ChartSet()
		{
			// Index of the first column to plot: 1 skips the grouping column, and 0 is used when
			// no grouping is selected.
			int count =drpGroup.SelectedValue!=""?1:0;

			switch(radGraph.SelectedIndex)
			{				
				// Only the first chart-type option shows the legend.
				case 0:
					Chart1.Legend.Enabled=true;
					break;
				default:
					Chart1.Legend.Enabled=false;
					break;
			}
			
			// The drpSum text is used as the title only when the view state entry "tabindex" reads
			// "1"; otherwise the title starts empty before the date suffix is added.
			switch (ts.IsNull(ViewState["tabindex"],"0").ToString()) 
			{
				case "1":
					Chart1.Title=drpSum.SelectedItem.Text;
					break;
				default:
					Chart1.Title="";
					break;
			}
			Chart1.Title+="统计     日期:"+DateTime.Now.ToString("yyyy-MM-dd");

			// Series are cleared so that a rebind does not add a second series to the chart.
			Chart1.Series.Clear();
			
			
			if (dgdData.Items.Count==0)
				return;
			series=Chart1.Series.Add("Default");
			// The radio value is assigned directly as the chart type name, so each radGraph value
			// must be a chart type the charting library accepts.
			series.ChartType=radGraph.SelectedValue;



			series.MarkerImage="../images/mans.gif";
			// The charting library replaces #VALX, #VAL and #PERCENT for each point with its x
			// label, its value and its share of the series total.
			series.ToolTip="#VALX:#VAL 人 百分比:#PERCENT";
			series.LegendToolTip="#VALX:#VAL 人 百分比:#PERCENT";
			
			for(int i=count;i<dgdData.Columns.Count;i++)
			{
				// Adds one point per column from count onward. The x value is the column header
				// and the y value is the parsed second-to-last row cell, whose text must be an
				// integer. With grouping set and columns g, M and F, the loop starts at 1 and
				// plots M and F.
				series.Points.AddXY(dgdData.Columns[i].HeaderText,int.Parse(dgdData.Items[dgdData.Items.Count-2].Cells[i].Text) );
			}

		}
		
		
		/// <summary>
		/// 初始化查询条件对象。
		/// </summary> 
		private void SeachSelIni() 
		{
			//表名
			SeachSel1.TableName="xj";
			// All four filter controls use table xj, the same table as the FROM clause in
			// BuildSQL.
			SeachSel2.TableName="xj";
			SeachSel3.TableName="xj";
			SeachSel4.TableName="xj";
			

			//查询
			SeachSel1.BindField(false);
			SeachSel2.BindField(false);
			SeachSel3.BindField(false);
			SeachSel4.BindField(false);
			// This selector supplies the yxValue and zyValue that BuildSQL filters on.
			this.SearchYxZy1.BindDrop(false);
		}
		
		/// <summary>
		/// Control 类将派生类进行分类，然后为它们提供公共功能。启动 Init 事件以初始化服务器控件。
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			// The handlers, including Page_Load on Load, are attached here before base.OnInit, so
			// they are in place before the page raises those events.
			InitializeComponent();
			base.OnInit(e);
		}
		
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.radGraph.SelectedIndexChanged+= new System.EventHandler(this.radGraph_SelectedIndexChanged);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}

		/// <summary>
		/// Picks the folder for chart images: a fixed folder when xxdm() returns the code shown,
		/// otherwise a per-day folder under temp. CreateDirectory does nothing if the folder
		/// already exists.
		/// </summary>
		void ViewSet()
		{
			String filepath;

			if(xxdm()=="10542")
				filepath = "../uploadfiles/temp/xlstj";
			else
				filepath = "../uploadfiles/temp/"+ DateTime.Now.ToString("yyyyMMdd")+"/";
			
			System.IO.Directory.CreateDirectory( Server.MapPath( filepath ) ) ; 
			// The chart control expands the #SEQ(...) token into a sequence number, so successive
			// chart images get distinct file names in that folder.
			Chart1.ImageUrl=filepath+"/ChartPic_#SEQ(300,38)";
		}
		#endregion
		
		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.BindData();
		}

		private void radGraph_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Changing the chart type reruns the whole query, because the grid and its columns are
			// rebuilt on each bind.
			this.BindData();
		}

		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			BindData();
			// Rebinds first so the grid holds current data, then exports columns 0 through the
			// last one and writes the text PageCtrl returns into the response.
			Response.Write(PageCtrl.ExportDvToCsvFile(this,this.dgdData,0,dgdData.Columns.Count-1,"信息统计表"));  
		}	
	}
}
