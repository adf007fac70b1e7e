/*
 * Lists student status-change records on a paged, sortable grid and can pass the same rows to a
 * print report or an export. BuildSQL turns the college/major picker, the change-type list and the
 * two date boxes into one query, and BindData runs it and binds the grid. The page index and sort
 * expression live in the session keys "xsydtjpage" and "xsydtjsort": the paging and sort handlers
 * write them, the query button clears them, and BindData reads them back on every bind. Printing
 * stores a report definition under the session key "wjxstjReport" and opens doPrint.aspx in a new
 * window to read it.
 */
namespace Gmis.StudentRecords
{
	#region 引用
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Drawing.Imaging;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.HtmlControls;
	using System.Web.UI.WebControls;
	using System.Web.UI.WebControls.WebParts;
	using System.Collections;
	using Infragistics.WebUI.WebDataInput;
	using NsoftReport;
	using Nsoft.Common;

	#endregion

	/// <summary>
	/// 学生学籍异动信息查询。
	/// </summary>
	public class StatusChangeReport : PageBase
	{
		/// <summary>
		/// 异动类别
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList TransferTypeList;
		/// <summary>
		/// 记录数
		/// </summary>
		protected System.Web.UI.WebControls.Label lblNum;
		/// <summary>
		/// 返回
		/// </summary>
		protected System.Web.UI.WebControls.HyperLink lnkExit;		
		/// <summary>
		/// 显示异动记录
		/// </summary>
		protected System.Web.UI.WebControls.DataGrid dgData;
		/// <summary>
		/// 开始异动日期
		/// </summary>
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtRqb;
		/// <summary>
		/// 结束异动日期
		/// </summary>
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtRqe;	
		/// <summary>
		/// 查询
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		/// <summary>
		/// 打印
		/// </summary>
		protected System.Web.UI.WebControls.LinkButton Linkbutton1;
		/// <summary>
		/// 导出
		/// </summary>
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		/// <summary>
		/// 校院系
		/// </summary>
		protected SearchYxZy SearchYxZy1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// The lists and the grid are bound only on the first request; on postbacks the
			// controls keep their state, and the event handlers rebind the grid when needed.
			if(!Page.IsPostBack)
			{				
				BindDrop();				
				BindData();
			}
		}
		//绑定下拉列表
		private void BindDrop()
		{
			//绑定类别
			this.SearchYxZy1.BindDrop(true);

			// Change types come from dm_xjyd: ydlbm is the value that BuildSQL compares with
			// xj_xjyd.ydm, and ydlb is the text shown.
			DataSet ds1 = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text, "select ydlbm,ydlb from dm_xjyd");
			TransferTypeList.DataSource = ds1.Tables[0].DefaultView;
			TransferTypeList.DataTextField = "ydlb";
			TransferTypeList.DataValueField = "ydlbm";
			TransferTypeList.DataBind();
			// The empty-valued first item means no type filter, because BuildSQL skips the
			// condition when SelectedValue is "".
			TransferTypeList.Items.Insert(0, new ListItem("--请选择--", ""));
		}
				
		//绑定数据
		private void BindData()
		{			
			DataView dvPeople = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text, this.BuildSQL(false)).Tables[0].DefaultView;
			// The count is taken from all returned rows, not just the rows on the current page.
			lblNum.Text="(共:"+dvPeople.Table.Rows.Count.ToString()+"人)";
			// The page index is saved by the paging handler and cleared by a new query.
			dgData.CurrentPageIndex = int.Parse(ts.IsNull(Session["xsydtjpage"],"0").ToString());
			// Sorting is applied to the DataView in memory, so the query itself needs no ORDER BY.
			dvPeople.Sort = ts.IsNull(Session["xsydtjsort"],"").ToString();
			dgData.PageSize=int.Parse(sPageSize);
			dgData.DataSource=dvPeople;
			// If binding fails, for instance because the saved page index lies past the last page
			// after a narrower query, the grid falls back to the last page. With 25 rows and a
			// page size of 10 there are 3 pages, so a saved index of 4 becomes 2.
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}			
		}
		//转义SQL字符串中的单引号
		private static string EscapeSql(string value)
		{
			// Doubling single quotes keeps a value inside its quoted SQL literal, so O'Neil
			// becomes O''Neil; null is returned unchanged.
			return value==null ? value : value.Replace("'","''");
		}
		//查询名单
		public string BuildSQL(bool print)
		{
			// Each filter is appended only when its control holds a value, so empty controls widen
			// the result, while the base condition xjydbj='1' is always kept. Linkbutton1_Click
			// looks up these result columns by the grid's DataField names, so the aliases here
			// must match them.
			string strSQL;			
			//取名单
			strSQL="select dm_xjyd.ydlb,xj_xjyd.ydyy,xj_xjyd.ydwh,ydrq=convert(varchar,xj_xjyd.ydrq,111),";
			if(print) strSQL+="xj_xjyd.bz,xj.xh,xj.xm xm,py_xs.xsmc,py_zy.mc zymc,";//打印时有格式的导出
			else strSQL+="xj_xjyd.bz,xj.xh,xj.xm,py_xs.xsmc,py_zy.mc zymc,";
			if(print) strSQL+="xk_dsxx.dsbh,xk_dsxx.dsxm dsxm from xj_xjyd";
			else strSQL+="xk_dsxx.dsbh,xk_dsxx.dsxm from xj_xjyd";
			// Left joins keep change records whose type, student, department, major or advisor has
			// no match; those columns then come back null.
			strSQL+=" left join dm_xjyd on xj_xjyd.ydm=dm_xjyd.ydlbm left join xj on xj_xjyd.xh=xj.xh left join py_xs on xj.yxsh=py_xs.xsbh left join py_zy on xj.zydm=py_zy.zydm left join xk_dsxx on xj.dsbh=xk_dsxx.dsbh where xjydbj='1'";
			if(SearchYxZy1.yxValue!="")
				strSQL=strSQL+" and xj.yxsh='"+EscapeSql(SearchYxZy1.yxValue)+"'";
			if(SearchYxZy1.zyValue!="")
				strSQL=strSQL+" and xj.zydm='"+EscapeSql(SearchYxZy1.zyValue)+"'";
			if(TransferTypeList.SelectedValue!="")
				strSQL=strSQL+" and xj_xjyd.ydm='"+EscapeSql(TransferTypeList.SelectedValue)+"'";
			// The dates are compared as the text typed in the editors, and SQL Server converts
			// that text for the comparison with ydrq.
			if(txtRqb.Text!="")
				strSQL=strSQL+"and xj_xjyd.ydrq>='"+EscapeSql(txtRqb.Text)+"'";
			if(txtRqe.Text!="")
				strSQL=strSQL+" and xj_xjyd.ydrq<='"+EscapeSql(txtRqe.Text)+"'";
			
			
			return strSQL;
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs before base.OnInit so that the handlers, Page_Load
			// included, are attached before the page raises Load.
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion			
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Only the new index is stored here; BindData reads it back and applies it.
			Session["xsydtjpage"] = e.NewPageIndex;
			BindData();
		}
		//用户浏览产生事件
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager rows have ItemIndex -1, so only data rows get the hover
			// colours.
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}			
		}
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clicking the same column again toggles the direction. A first click on xh stores
			// "xh" and a second stores "xh desc"; a third click no longer matches "xh desc", so it
			// stores "xh" again.
			if(ts.IsNull(Session["xsydtjsort"],"").ToString()==e.SortExpression)
				Session["xsydtjsort"]=e.SortExpression+" desc";
			else
				Session["xsydtjsort"]=e.SortExpression;
			BindData();
		}
		//查询
		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// A new query starts on the first page with no sort, since a leftover page index could
			// point past the new result.
			Session["xsydtjsort"]=null;
			Session["xsydtjpage"]=null;
			BindData();
		}

		private void Linkbutton1_Click(object sender, System.EventArgs e)
		{
			QueryDefBean defineBean = new QueryDefBean();
			ArrayList arraylist = new ArrayList();
			ArrayList dataitems = new ArrayList();
			// Runs the query again with print set and wraps the table in the result-set list that
			// the report bean takes.
			DataTable dtb=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text, this.BuildSQL(true)).Tables[0];
			arraylist.Add(dtb);
			// Widths are looked up by grid column position, so every grid column needs an entry in
			// this array.
			int[] intWidth={10,10,20,20,10,20,20,15,12,12,20};
			//DataGrid输出到WebReport
			for(int i=0;i<dgData.Columns.Count;i++)
			{
				QueryDataItemBean item = new QueryDataItemBean();	
				BoundColumn dgcol = (BoundColumn)dgData.Columns[i];
				item.setItemID(0);
				item.setItemName(dgcol.DataField);		
				item.setLabel(dgcol.HeaderText);
				// The report data type is chosen from the DataTable column behind each grid
				// column: Int16, Int32, Int64, Double and Decimal columns get 2, and anything else
				// gets 12.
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
				item.setDisplayWidth(intWidth[i]);
				item.setDisplayMask("");
				// A grid column bound to GPICKLIST is still passed to the report but marked
				// hidden.
				if(dgcol.DataField.Equals("GPICKLIST")) item.setVisible(false);
				else item.setVisible(true);
				dataitems.Add(item);

			}
			defineBean.setDataItems(dataitems);
			defineBean.setResultSets(arraylist);

			QueryModule service=new QueryModule();
			// The items and result sets must be set before dataToArray runs, and the bean it
			// returns is the one configured and stored below.
			defineBean=service.dataToArray(defineBean);
			defineBean.setQueryName("学生异动信息");								//报表名称
			defineBean.setQueryType(1);											//选择打印格式
			defineBean.setPrintPara("1,45,true");								//套打
			defineBean.setHeaderLeftText("异动日期:"+txtRqb.Text+"-"+txtRqe.Text);      //页眉左
			defineBean.setHeaderCenterText("");									//页眉中
			// The right header names the change type only when one is selected.
			if(!TransferTypeList.SelectedValue.Equals(""))
				defineBean.setHeaderRightText("异动类别:"+TransferTypeList.SelectedItem.Text);   //页眉右
			defineBean.setFooterLeftText("");									//页脚左
			defineBean.setFooterCenterText("共&S页 第&P页 打印日期:&D");			//页脚中
			defineBean.setFooterRightText("");			//页脚右  
			defineBean.setColNumber(0);											//总列数
			defineBean.setPageSize(0);											//纸型大小
			defineBean.setBeginText("");                                        //前缀文字
			defineBean.setEndText("");                                          //后缀文字
			defineBean.setReportType(0);										//报表类型
			defineBean.setGroupItems("");
			defineBean.setRowItems("");             							//列表头
			defineBean.setColItems("");											//列头
			defineBean.setTempUrl("");											//存放模版相对路径
			defineBean.setTitle("学生异动信息");                                       //报表标题	
			// The print window finds the definition through the reportID in its URL, which must
			// equal this session key. The summary page writes the same key, so the print window
			// shows whichever definition was stored last in this session.
			Session["wjxstjReport"]=defineBean;
            Page.RegisterStartupScript("1", "<script language=javascript>window.open('" + UrlBase + "/NsoftReport/doPrint.aspx?reportID=wjxstjReport')</script>");
		}
		//导出Execl文件
		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			BindData();
			// The grid is rebound first so that the export reflects the current query, page and
			// sort; columns 0 through the last are exported.
			Response.Write(PageCtrl.ExportDvToCsvFile(this,dgData,0,dgData.Columns.Count-1,"学生学籍异动信息"));
		}		
	}
}
