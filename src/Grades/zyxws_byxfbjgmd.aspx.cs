/*
 * Lists students who fail the graduation credit check, from the stored procedure p_cj_byxfsh,
 * filtered by a category from the SearchZyxwsXslb control, a grade year and a class. The class
 * list depends on the selected year and is reloaded when the year changes. One session key holds a
 * 1-based page number that both the external pager and the grid paging write, and BindData
 * subtracts one to get the grid's index. Print builds a report definition from the same procedure
 * call and passes it to the print page through the session.
 */
using System;

namespace Gmis.Grades
{
	/// <summary>
	/// 名称：zyxws_byxfbjgmd.cs
	/// 模块：成绩管理→毕业学分不合格名单
	/// </summary>
	public class zyxws_byxfbjgmd : Belbedor.Common.PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.LinkButton Linkbutton1;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.DropDownList drpnj;
		protected System.Web.UI.WebControls.DropDownList drpbj;
		//分页控件变量
		protected Wuqi.Webdiyer.AspNetPager pager;
		/// <summary>
		/// This control supplies the category through xslbValue and its display text through
		/// xslbText.
		/// </summary>
		protected SearchZyxwsXslb SearchZyxwsXslb1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				BindDrop();
				BindData();
			}
		}
		private void BindDrop()
		{
            // The year list gets no blank item, so the newest year, which comes first because of
            // the descending order, is selected and used to load the class list.
            SearchZyxwsXslb1.BindDrop(true);
			drpnj.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),System.Data.CommandType.Text,"select distinct nj from xj order by nj desc");
			drpnj.DataTextField = "nj";
			drpnj.DataValueField= "nj";			
			drpnj.DataBind();

			System.Data.SqlClient.SqlParameter[] njParm = { new System.Data.SqlClient.SqlParameter("@nj", drpnj.SelectedValue) };
			drpbj.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),System.Data.CommandType.Text,"select bjmc,bjbh from xj_zyxwbjxx where nj=@nj",njParm);
			drpbj.DataTextField = "bjmc";
			drpbj.DataValueField= "bjbh";			
			drpbj.DataBind();
		}
		private void BindData()
		{
			string SqlStr="p_cj_byxfsh";

			// Arguments are passed by position: category, year, null for the third parameter, and
			// class.
			System.Data.DataView dataView = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),SqlStr,SearchZyxwsXslb1.xslbValue,drpnj.SelectedValue,null,drpbj.SelectedValue).Tables[0].DefaultView;
			
			lblNum.Text="(共:" + dataView.Table.Rows.Count.ToString()+"人)";
            //设置分页控件
            pager.PageSize = 14;
            pager.RecordCount = dataView.Count;
            //改变显示页码样式
            pager.CurrentPageIndex = int.Parse(ts.IsNull(Session["zyxws_byxfbjgmdpage"], "1").ToString());
            pager.CustomInfoText = "记录总数：<font color='blue'><b>" + pager.RecordCount.ToString() + "</b></font>";
            pager.CustomInfoText += " 总页数：<font color='blue'><b>" + pager.PageCount.ToString() + "</b></font>";
            pager.CustomInfoText += " 当前页：<font color='red'><b>" + pager.CurrentPageIndex.ToString() + "</b></font>";
            pager.CustomInfoText += " 每页：<font color='blue'><b>" + pager.PageSize.ToString() + "</b></font>条记录";
			// This converts to the grid's 0-based index; for example, stored page 3 becomes index
			// 2.
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["zyxws_byxfbjgmdpage"],"1").ToString())-1;	
			dataView.Sort=ts.IsNull(this.Session["zyxws_byxfbjgmdsort"],"").ToString();
			dgData.DataSource=dataView;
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

		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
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
			this.drpnj.SelectedIndexChanged += new System.EventHandler(this.drpnj_SelectedIndexChanged);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.Linkbutton1.Click += new System.EventHandler(this.Linkbutton1_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(pager_PageChanged);
            this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();		
		}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			Response.Write("<script>location.href='"+Request.CurrentExecutionFilePath+"'</script>");			
		}

		/// <summary>
		/// The DataGrid reports a 0-based NewPageIndex, but BindData reads this key as 1-based.
		/// The index is therefore stored plus one, matching what the pager stores.
		/// </summary>
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			this.Session["zyxws_byxfbjgmdpage"]=e.NewPageIndex+1;
			BindData();
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clicking the same column again sorts it descending, and the next click sorts it
			// ascending again.
			if(ts.IsNull(this.Session["zyxws_byxfbjgmdsort"],"").ToString()==e.SortExpression)
				this.Session["zyxws_byxfbjgmdsort"]=e.SortExpression+" desc";
			else
				this.Session["zyxws_byxfbjgmdsort"]=e.SortExpression;
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Only data rows have ItemIndex 0 or above, so header and footer rows get no hover
			// colours.
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");				
			}	
		}

		private void Linkbutton1_Click(object sender, System.EventArgs e)
		{
			BelbedorReport.QueryDefBean __queryDef = new BelbedorReport.QueryDefBean();
			//设置数据源
			System.Collections.ArrayList __dataSources = new  System.Collections.ArrayList();
			System.Collections.ArrayList __dataItems = new  System.Collections.ArrayList ();

			//取数据
			string SqlStr="p_cj_byxfsh";

			System.Data.DataTable dtSource= GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),SqlStr,SearchZyxwsXslb1.xslbValue,drpnj.SelectedValue,null,drpbj.SelectedValue).Tables[0];
			__dataSources.Add(dtSource);
			
			// Widths are matched by position, so the grid needs at most nine BoundColumns, each
			// with a DataField present in the result.
			int[] __displayWidth = {8,8,14,20,13,13,14,14,8};
			for(int i=0;i<this.dgData.Columns.Count;i++)
			{
				BelbedorReport.QueryDataItemBean __qitem = new BelbedorReport.QueryDataItemBean();
				System.Web.UI.WebControls.BoundColumn __bc = (System.Web.UI.WebControls.BoundColumn) this.dgData.Columns[i];
				__qitem.setItemID(0);
				__qitem.setItemName(__bc.DataField);
				__qitem.setLabel(__bc.HeaderText);
				System.Type __fieldType = dtSource.Columns[__bc.DataField.ToString()].DataType; 
				// Integer, Double and Decimal columns get type code 2; all other types get 12.
				switch(__fieldType.ToString())
				{
					case "System.Int16":
						__qitem.setDataType(2);
						break;
					case "System.Int32":
						__qitem.setDataType(2);
						break;
					case "System.Int64":
						__qitem.setDataType(2);
						break;
					case "System.Double":
						__qitem.setDataType(2);
						break;
					case "System.Decimal":
						__qitem.setDataType(2);
						break;
					default:
						__qitem.setDataType(12);
						break;
				}
				__qitem.setDisplayWidth(__displayWidth[i]);
				__qitem.setDisplayMask("");
				if (__bc.DataField.Equals("GPICKLIST")) {
					__qitem.setVisible(false);
				} else {
					__qitem.setVisible(true);
				}
				__dataItems.Add(__qitem);
			}
			__queryDef.setDataItems(__dataItems);
			__queryDef.setResultSets(__dataSources);
			//处理数据集
			BelbedorReport.QueryModule __qm = new BelbedorReport.QueryModule();
			// The returned definition replaces __queryDef before the format settings below are
			// applied.
			__queryDef = __qm.dataToArray(__queryDef);
			
			//设置报表格式信息
			__queryDef.setQueryName("毕业学分不合格名单");
			__queryDef.setQueryType(1);
			__queryDef.setPrintPara("1,45,true");
			// The header uses the category control's display text, not its value.
			__queryDef.setHeaderLeftText("学生类别:"+SearchZyxwsXslb1.xslbText);
			__queryDef.setHeaderCenterText("年级:"+this.drpnj.SelectedValue);
			__queryDef.setFooterLeftText("");
			__queryDef.setFooterCenterText("共&S页 第&P页 打印日期:&D");
			__queryDef.setFooterRightText("");
			__queryDef.setColNumber(0);
			__queryDef.setPageSize(0);
			__queryDef.setBeginText("");
			__queryDef.setEndText("");
			__queryDef.setReportType(0);
			__queryDef.setGroupItems("");
			__queryDef.setRowItems("");
			__queryDef.setColItems("");
			__queryDef.setTempUrl("");
			__queryDef.setTitle("不及格学生名单");
		
			//报表输出
			this.Session["wjxstjReport"] = __queryDef;
			// The wjxstjReport key is shared with the failed-course page, so whichever page last
			// built a report decides what the print page shows.
			this.Page.RegisterStartupScript("1","<script language=javascript>window.open('"+Belbedor.Common.PageBase.UrlBase+"/BelbedorReport/doPrint.aspx?reportID=wjxstjReport')</script>");
		}

		private void drpnj_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Repeats BindDrop's class query for the new year, with no blank item, so the first
			// class is selected.
			System.Data.SqlClient.SqlParameter[] njParm = { new System.Data.SqlClient.SqlParameter("@nj", drpnj.SelectedValue) };
			drpbj.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),System.Data.CommandType.Text,"select bjmc,bjbh from xj_zyxwbjxx where nj=@nj",njParm);
			drpbj.DataTextField = "bjmc";
			drpbj.DataValueField= "bjbh";			
			drpbj.DataBind();
		}

        private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
        {
            // The pager's NewPageIndex is already 1-based, so it is stored unchanged, which is
            // what BindData expects.
            this.Session["zyxws_byxfbjgmdpage"] = e.NewPageIndex;
            BindData();
        }
	}
}
