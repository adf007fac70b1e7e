/*
 * Counts student status changes by change type, optionally also by a grouping column chosen in
 * drpGroup, and shows the counts as a grid and a chart. BuildSQL builds a grouped count query.
 * BindData runs it, passes the table through PageCtrl.GetNewDsSum, creates one grid column per
 * table column, and then calls ChartSet, which plots values read back from the bound grid. ViewSet
 * prepares a per-day folder for chart image files on the first load. The print button repeats the
 * query and grid binding, then stores a report definition under the session key "wjxstjReport" and
 * opens doPrint.aspx to show it.
 */
using Dundas.Charting.WebControl;
namespace Gmis.StudentRecords
{
	#region 引用
	using System;
	using System.Data;
	using System.Collections;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.IO;
	using NsoftReport;
	using Nsoft.Common;
	#endregion

	/// <summary>
	/// 学生异动情况统计
	/// </summary>
	public class StatusChangeSummary : PageBase
	{
		//校院系
		protected SearchYxZy SearchYxZy1;
		/// <summary>
		/// Holds the series that ChartSet creates; it is replaced each time the chart is built.
		/// </summary>
		private Series series;
		/// <summary>
		/// 起始日期
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtRqb;
		/// <summary>
		/// 截止日期
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtRqe;		
		protected System.Web.UI.WebControls.Label Label1;
		/// <summary>
		/// 返回
		/// </summary>
		protected System.Web.UI.WebControls.HyperLink lnkExit;		
		/// <summary>
		/// 统计信息
		/// </summary>
		protected System.Web.UI.WebControls.Label Label12;
		/// <summary>
		/// 按校、院、系、专业、年级进行组合统计(可单选)
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList drpGroup;		
		/// <summary>
		/// 数据
		/// </summary>
		protected System.Web.UI.WebControls.DataGrid dgdData;
		/// <summary>
		/// 数据图表
		/// </summary>
		protected System.Web.UI.WebControls.Label Label13;
		/// <summary>
		/// 选择显示图型
		/// </summary>
		protected System.Web.UI.WebControls.RadioButtonList radGraph;
		/// <summary>
		/// 查询
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		/// <summary>
		/// 汇总统计
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlTable tblSum;
		/// <summary>
		/// 打印
		/// </summary>
		protected System.Web.UI.WebControls.LinkButton LinkButton1;
		/// <summary>
		/// Chart1
		/// </summary>
		protected Dundas.Charting.WebControl.Chart Chart1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// The grid and the summary table are made visible on every request, postbacks
			// included.
			tblSum.Visible=true;			
			dgdData.Visible=true;
			if(!Page.IsPostBack)
			{				
				SearchYxZy1.BindDrop(false);
				ViewSet();
				
			}
		}	
		//绑定数据
		private void BindData()
		{			
			
			dgdData.Visible=true;			
			// Columns are rebuilt from scratch on each bind because the table's columns depend on
			// the chosen grouping.
			dgdData.Columns.Clear();
			DataTable dtbSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text, this.BuildSQL()).Tables[0];
			// With no rows the method stops after clearing the columns, so the grid shows nothing
			// and ChartSet is not called.
			if(dtbSource.Rows.Count==0) return;
			//按用户选择统计
			dtbSource=PageCtrl.GetNewDsSum(drpGroup.SelectedValue,dtbSource);
			//生成列
			for(int intColIndex=0;intColIndex<dtbSource.Columns.Count;intColIndex++)
			{
				// The header text is the raw column name, and ChartSet later uses these headers as
				// the chart's X labels.
				BoundColumn col=new BoundColumn();
				col.DataField=dtbSource.Columns[intColIndex].ColumnName;
				col.HeaderText=dtbSource.Columns[intColIndex].ColumnName;
				dgdData.Columns.Add(col);
			}
			//绑定数据
			dgdData.DataSource=dtbSource;
			dgdData.DataBind();
			//生成图像
			ChartSet();
			
		}
		//转义SQL字符串中的单引号
		private static string EscapeSql(string value)
		{
			return value==null ? value : value.Replace("'","''");
		}
		//查询名单
		public string BuildSQL()
		{
			string strSQL;
			strSQL="";
			//按用户选择统计
			strSQL="select ";
			// The chosen grouping value is written directly into both the select list and the
			// group by clause, so it must be a column expression that is valid in both. For
			// example, xj.yxsh gives "select xj.yxsh, type=…, dscount=count(*) … group by
			// xj.yxsh,dm_xjyd.ydlb"; with no grouping there is one row per change type.
			strSQL+=drpGroup.SelectedValue=="" ?"":drpGroup.SelectedValue+",";			
			// Records with no matching change type have a null ydlb, so they fall into one group
			// and are labelled 其他.
			strSQL+=" type=isnull(dm_xjyd.ydlb,'其他'),";
			strSQL+=" dscount=count(*)  ";
			strSQL+="  from xj_xjyd";
			strSQL+=" left join dm_xjyd on xj_xjyd.ydm=dm_xjyd.ydlbm left join xj on xj_xjyd.xh=xj.xh left join py_xs on xj.yxsh=py_xs.xsbh left join py_zy on xj.zydm=py_zy.zydm left join xk_dsxx on xj.dsbh=xk_dsxx.dsbh where xjydbj='1'";
			if(SearchYxZy1.yxValue!="")
				strSQL=strSQL+" and xj.yxsh='"+EscapeSql(SearchYxZy1.yxValue)+"'";
			if(SearchYxZy1.zyValue!="")
				strSQL=strSQL+" and xj.zydm='"+EscapeSql(SearchYxZy1.zyValue)+"'";
			// Dates are compared as the text typed in the boxes, and SQL Server converts that text
			// for the comparison with ydrq.
			if(txtRqb.Text!="")
				strSQL=strSQL+"and xj_xjyd.ydrq>='"+EscapeSql(txtRqb.Text)+"'";
			if(txtRqe.Text!="")
				strSQL=strSQL+" and xj_xjyd.ydrq<='"+EscapeSql(txtRqe.Text)+"'";
			
			// The group by clause must repeat the grouping expression from the select list, or the
			// query is rejected.
			if(drpGroup.SelectedValue!="")
				strSQL+=" group by "+drpGroup.SelectedValue+",dm_xjyd.ydlb";
			else
				strSQL+=" group by dm_xjyd.ydlb ";

				
			return strSQL;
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
			this.radGraph.SelectedIndexChanged += new System.EventHandler(this.radGraph_SelectedIndexChanged);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.LinkButton1.Click += new System.EventHandler(this.LinkButton1_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion	
		//查询
		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{				
			BindData();
		}
		//生成图表
		private void ChartSet()
		{
			// When grouping is on, the first column holds the group value rather than a count, so
			// plotting starts at column 1.
			int intBt=drpGroup.SelectedValue!="" ? 1:0;
			//饼图不显示图例
			int inRadGraph=radGraph.SelectedIndex;
			// The legend is shown only when the first radio option is selected.
			if(inRadGraph==0)
			{
				Chart1.Legend.Enabled=true;				
			}
			else
				Chart1.Legend.Enabled=false;

			Chart1.Title="学历生违纪情况统计 日期:"+System.DateTime.Now.ToString("yyyy-MM-dd");
			Chart1.Series.Clear();		
			// With an empty grid, the chart is left with no series.
			if(dgdData.Items.Count==0) return;
			series=Chart1.Series.Add("Default");
			// The chart type comes from the radio list's item value, so each value in that list
			// must be a chart type name that the control accepts.
			series.ChartType=radGraph.SelectedValue;
			series.MarkerImage= "../images/mans.gif";
			// #VALX, #VAL and #PERCENT are chart keywords that are replaced, for each point, by
			// its X label, its value and its share of the total.
			series.ToolTip="#VALX:#VAL 人 百分比:#PERCENT";
			series.LegendToolTip="#VALX:#VAL 人 百分比:#PERCENT";

			// Adds one point per column from the second-to-last grid row. That row's cells must
			// hold integer text, and the grid needs at least two rows.
			for(int i=intBt;i<dgdData.Columns.Count;i++)
			{
				series.Points.AddXY(dgdData.Columns[i].HeaderText, new object[] {Int32.Parse(dgdData.Items[dgdData.Items.Count-2].Cells[i].Text)});
			}			
		}
		//设置图表临时文件目录
		private void ViewSet()
		{
			// The folder is named by today's date, so each day gets its own chart image folder
			// under uploadfiles/temp.
			string strFilePath="../uploadfiles/temp/"+DateTime.Now.ToString("yyyyMMdd")+"/";
			// An existing folder is removed with its contents. Errors such as files still in use
			// are ignored, and CreateDirectory then leaves any remaining folder in place.
			if(Directory.Exists( Server.MapPath(strFilePath)))//如果文件夹已经存在则删除原来产生的文件
			{
				try
				{
					Directory.Delete(Server.MapPath(strFilePath),true);
				}
				catch{}			
				
			}
			Directory.CreateDirectory(Server.MapPath(strFilePath));
			
			// The #SEQ keyword makes the chart control give its image files sequence-numbered
			// names within this folder.
			Chart1.ImageUrl = strFilePath+"/ChartPic_#SEQ(300,38)";
			
		}

		private void radGraph_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Rebinding rebuilds the grid as well as the chart, because ChartSet reads its values
			// from the grid.
			BindData();
		}
		//生成导出报表参数
		private void LinkButton1_Click(object sender, System.EventArgs e)
		{
			QueryDefBean defineBean = new QueryDefBean();
			ArrayList arraylist = new ArrayList();
			ArrayList dataitems = new ArrayList();
			// Repeats BindData's query, GetNewDsSum step and column building so that the report
			// columns match the grid; with no rows, no report is produced.
			DataTable dtb=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text, this.BuildSQL()).Tables[0];
			if(dtb.Rows.Count==0) return;
			dtb=PageCtrl.GetNewDsSum(drpGroup.SelectedValue,dtb);
			arraylist.Add(dtb);
			dgdData.Visible=true;
			dgdData.Columns.Clear();
			//生成列
			for(int intColIndex=0;intColIndex<dtb.Columns.Count;intColIndex++)
			{
				BoundColumn col=new BoundColumn();
				col.DataField=dtb.Columns[intColIndex].ColumnName;
				col.HeaderText=dtb.Columns[intColIndex].ColumnName;
				dgdData.Columns.Add(col);
			}
			
			//绑定数据
			dgdData.DataSource=dtb;
			dgdData.DataBind();


			//DataGrid输出到WebReport
			for(int i=0;i<dgdData.Columns.Count;i++)
			{
				QueryDataItemBean item = new QueryDataItemBean();	
				BoundColumn dgcol = (BoundColumn)dgdData.Columns[i];
				item.setItemID(0);
				item.setItemName(dgcol.DataField);		
				item.setLabel(dgcol.HeaderText);
				// Integer, Double and Decimal columns get type 2 and all others get 12, as on the
				// record list page.
				Type typProType=dtb.Columns[dgcol.DataField.ToString()].DataType;
				switch(typProType.ToString())
				{
					
					case "System.Int16":item.setDataType(2);
						break;
					case "System.Int32":item.setDataType(2);
						break;
					case "System.Int64":item.setDataType(2);
						break;
					case "System.Double":item.setDataType(2);
						break;
					case "System.Decimal":item.setDataType(2);
						break;
					default:item.setDataType(12);
						break;
				}
				// Every report column gets the same width of 15, since the number of columns
				// varies with the grouping.
				item.setDisplayWidth(15);
				item.setDisplayMask("");
				if(dgcol.DataField.Equals("GPICKLIST")) item.setVisible(false);
				else item.setVisible(true);
				dataitems.Add(item);

			}
			defineBean.setDataItems(dataitems);
			defineBean.setResultSets(arraylist);

			QueryModule service=new QueryModule();
			defineBean=service.dataToArray(defineBean);
			defineBean.setQueryName("学生异动情况统计");								//报表名称
			defineBean.setQueryType(1);											//选择打印格式
			defineBean.setPrintPara("1,45,true");								//套打
			// The left header shows the college alone, or the college and the major; it is not set
			// when no college is chosen.
			if(!SearchYxZy1.yxValue.Equals(""))
				if(!SearchYxZy1.zyValue.Equals(""))
					defineBean.setHeaderLeftText("院系:"+SearchYxZy1.yxText+"-专业:"+SearchYxZy1.zyText);		//页眉左
				else
					defineBean.setHeaderLeftText("院系:"+SearchYxZy1.yxText);		//页眉左
			defineBean.setHeaderCenterText("");									//页眉中
			// The left footer shows only the dates that were entered: the start date, the end
			// date, or both; with neither it is not set.
			if(txtRqb.Text.Equals(""))
			{
				if(!txtRqe.Text.Equals(""))
					defineBean.setFooterLeftText("截止时间"+txtRqe.Text);
			}
			else
			{
				if(txtRqe.Text.Equals(""))					
					defineBean.setFooterLeftText("起始时间"+txtRqb.Text);   //页脚左
				else
					defineBean.setFooterLeftText("起始时间"+txtRqb.Text+"截止时间"+txtRqe.Text);
			}
			defineBean.setFooterCenterText("共&S页 第&P页 打印日期:&D");			//页脚中
			defineBean.setFooterRightText("");									//页脚右  
			defineBean.setColNumber(0);											//总列数
			defineBean.setPageSize(0);											//纸型大小
			defineBean.setBeginText("");                                        //前缀文字
			defineBean.setEndText("");                                          //后缀文字
			defineBean.setReportType(0);										//报表类型
			defineBean.setGroupItems("");
			defineBean.setRowItems("");             							//列表头
			defineBean.setColItems("");											//列头
			defineBean.setTempUrl("");											//存放模版相对路径
			defineBean.setTitle("学生异动情况统计");                                       //报表标题	
			// This is the same session key the record list page uses, so the print window shows
			// the definition stored last.
			Session["wjxstjReport"]=defineBean;
            Page.RegisterStartupScript("1", "<script language=javascript>window.open('" + UrlBase + "/NsoftReport/doPrint.aspx?reportID=wjxstjReport')</script>");
		}
	}


}
