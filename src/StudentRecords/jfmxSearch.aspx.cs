/*
 * Runs a filtered query over the xj table, joined to xj_xsjfjlb when rdosh is checked, shows the
 * rows in a paged DataGrid and can send the same rows to the NsoftReport print page. On the first
 * request the dropdowns are filled and the grid is bound. After that, the query button, the
 * refresh button, every radio change and every page change call BindData, which runs BuildSQL
 * again with the current control values. The current page is stored one-based in
 * Session["jfmxSearchpage"], and the pager and the grid both read and write it.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using NsoftReport;
namespace Gmis.StudentRecords
{
	public class jfmxSearch : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.RadioButton rdosh;
		protected System.Web.UI.WebControls.RadioButton rdosh1;
		protected System.Web.UI.WebControls.RadioButton rdoxls;
		protected System.Web.UI.WebControls.RadioButton rdozyxws;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.DropDownList drpnj;
		protected System.Web.UI.WebControls.DropDownList drpnd;
		protected System.Web.UI.WebControls.DropDownList drpfylb;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.LinkButton Linkbutton1;
		protected Wuqi.Webdiyer.AspNetPager pager;
	
		protected SearchYx SearchYx1;
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!IsPostBack) 
			{
				// The dropdowns are filled before BindData because BuildSQL reads their selected
				// values.
				BindDrop();
				BindData();
			}
		}
		private void BindDrop()
		{
			this.SearchYx1.BindDrop(true);
			drpfylb.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from dm_xffylb");
			drpfylb.DataTextField="dmmc";
			drpfylb.DataValueField="dm";
			drpfylb.DataBind();
			// The first item has an empty value, and BuildSQL treats an empty value as no filter;
			// the same holds for drpnj and drpnd below.
			drpfylb.Items.Insert(0,new ListItem("--请选择--",""));
			drpnj.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select distinct nj from xj");
			drpnj.DataTextField="nj";
			drpnj.DataValueField="nj";
			drpnj.DataBind();
			drpnj.Items.Insert(0,new ListItem("--请选择--",""));
			drpnd.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select distinct nd from xj_xsjfjlb");
			drpnd.DataTextField="nd";
			drpnd.DataValueField="nd";
			drpnd.DataBind();
			drpnd.Items.Insert(0,new ListItem("--请选择--",""));
		}
		//刷新数据，绑定至datagrid控件
		private void BindData()
		{ 
			DataView dv;
			// The query runs again on every bind, so changed filters show up at once.
			dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL()).Tables[0].DefaultView;
			lblNum.Text="(共:"+dv.Table.Rows.Count+"条)";

			pager.PageSize=15;
			pager.RecordCount = dv.Count;
			// With no stored page the value falls back to "1", so the pager starts on page one;
			// the pager uses one-based indexes.
			pager.CurrentPageIndex= int.Parse(ts.IsNull(Session["jfmxSearchpage"],"1").ToString());
			pager.CustomInfoText = "记录总数：<font color='blue'><b>"+pager.RecordCount+"</b></font>"
				+ " 总页数：<font color='blue'><b>"+pager.PageCount+"</b></font>"
				+ " 当前页：<font color='red'><b>"+pager.CurrentPageIndex+"</b></font>"
				+ " 每页：<font color='blue'><b>"+pager.PageSize+"</b></font>条记录";
			// The DataGrid index is zero-based, so a stored page of 3 becomes grid index 2.
			dgData.CurrentPageIndex =int.Parse(ts.IsNull(Session["jfmxSearchpage"],"1").ToString())-1;
			dgData.DataSource=dv;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// If the first bind fails, for example because the stored page is past the end of
				// a smaller result, the grid moves to its last page and binds again.
				dgData.CurrentPageIndex = dgData.PageCount-1;
				dgData.DataBind();
			}
		}

		//转义SQL字符串中的单引号
		private static string SqlText(string value)
		{
			// Doubles each single quote, so O'Neil becomes O''Neil; null becomes an empty string.
			return value==null?"":value.Replace("'","''");
		}

		//根据查询条件组建SQL语句

		public string BuildSQL()
		{
			string sql;
			// When rdosh is checked, each joined xj_xsjfjlb row whose jfje passes the check
			// becomes a row in the result.
			if(this.rdosh.Checked)
			{
				sql="select a.xh, a.xm,yxmc=(select xsmc from py_xs where xsbh=a.yxsh),zymc=(select zymc from v_zy where id=left(a.xsfl,1)+a.zydm),";
				sql+="b.nd,convert(varchar(10),b.jfrq,20) jfrq,b.jfje,fylb=(select dmmc from dm_xffylb where dm=b.fylb) from xj a,xj_xsjfjlb b where 1=1 and a.xh=b.xh and a.status='1' ";
				sql+="and b.jfje>'0'";
				// Each filter is appended only when its control value is not empty.
				if(this.SearchYx1.yxValue!="") sql+=" and a.yxsh='"+SqlText(this.SearchYx1.yxValue)+"'";
				if(drpnj.SelectedValue.ToString()!="")	sql+="and a.nj='"+SqlText(drpnj.SelectedValue.ToString())+"'";
				if(drpnd.SelectedValue.ToString()!="")	sql+="and b.nd='"+SqlText(drpnd.SelectedValue.ToString())+"'"; 
				if(drpfylb.SelectedValue.ToString()!="")	sql+="and b.fylb='"+SqlText(drpfylb.SelectedValue.ToString())+"'";
				// rdoxls and rdozyxws limit rows by the first character of xsfl, '1' or '2'; if
				// neither is checked, all values pass.
				if(this.rdoxls.Checked)sql+="and left(a.xsfl,1)='1'";
				if(this.rdozyxws.Checked)sql+="and left(a.xsfl,1)='2'";
		
				return sql;
			}
			else
			{
				sql="select a.xh, a.xm,yxmc=(select xsmc from py_xs where xsbh=a.yxsh),zymc=(select zymc from v_zy where id=left(a.xsfl,1)+a.zydm),";
				// Without rdosh, only xj rows with qfbj='1' are returned, and empty nd, jfrq, jfje
				// and fylb columns are added so the result has the same column names in both
				// modes.
				sql+=" ''nd,'' jfrq,''jfje,''fylb  from xj a  where 1=1 and a.status='1' ";
				sql+="and a.qfbj='1'";
				if(this.SearchYx1.yxValue!="") sql+=" and a.yxsh='"+SqlText(this.SearchYx1.yxValue)+"'";
				if(drpnj.SelectedValue.ToString()!="")	sql+="and a.nj='"+SqlText(drpnj.SelectedValue.ToString())+"'";
				if(this.rdoxls.Checked)sql+="and left(a.xsfl,1)='1'";
				if(this.rdozyxws.Checked)sql+="and left(a.xsfl,1)='2'";
				return sql;
			}
			
			
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent attaches the event handlers before base.OnInit runs.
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
			this.rdosh.CheckedChanged += new System.EventHandler(this.rdosh_CheckedChanged);
			this.rdosh1.CheckedChanged += new System.EventHandler(this.rdosh1_CheckedChanged);
			this.rdoxls.CheckedChanged += new System.EventHandler(this.rdoxls_CheckedChanged);
			this.rdozyxws.CheckedChanged += new System.EventHandler(this.rdozyxws_CheckedChanged);
			this.Linkbutton1.Click += new System.EventHandler(this.Linkbutton1_Click);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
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
			BindData();
		}

		private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		
		}
		private void Linkbutton1_Click(object sender, System.EventArgs e)
		{
			QueryDefBean queryBean = new QueryDefBean();

			ArrayList resultSets = new ArrayList();
			ArrayList dataItems = new ArrayList();
			// Runs the query again instead of using the grid's page, so the report holds every
			// matching row and not just the current page.
			DataTable myTable = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL()).Tables[0];
			resultSets.Add(myTable);
			
			// 初始化列宽，保证与页面相同
			int[] colWidth = new int[8];
			colWidth[0] = 10;
			colWidth[1] = 15;
			colWidth[2] = 10;
			colWidth[3] = 20;
			colWidth[4] = 10;
			colWidth[5] = 10;
			colWidth[6] = 10;
			colWidth[7] = 10;
			
			
			
			// colWidth is indexed by grid column position, so the grid must have at most eight
			// columns. Each column must be a BoundColumn whose DataField exists in myTable.
			for(int i=0;i<dgData.Columns.Count;i++)
			{
				QueryDataItemBean dataItem = new QueryDataItemBean();
				BoundColumn col = (BoundColumn)dgData.Columns[i];
				dataItem.setItemID(0);
				dataItem.setItemName(col.DataField);
				dataItem.setLabel(col.HeaderText);
				Type dataType = myTable.Columns[col.DataField.ToString()].DataType;
				//获取数据类型
				switch(dataType.ToString())
				{
					// Numeric CLR types get data type code 2; all other types get 12.
					case "System.Int16"   :
					case "System.Int32"   :
					case "System.Int64"   :
					case "System.Double"   :
					case "System.Decimal"   :dataItem.setDataType(2);break;

					default:	dataItem.setDataType(12);break;
				}
				dataItem.setDisplayWidth(colWidth[i]);
				dataItem.setDisplayMask("");
                //隐藏列，比如主键。如果不隐藏则将成为空白列，影响美观。
					if(col.DataField.Equals("GPICKLIST"))
						dataItem.setVisible(false);
					else 
						dataItem.setVisible(true);
				dataItems.Add(dataItem); 
			}
			
			queryBean.setDataItems(dataItems);
			queryBean.setResultSets(resultSets);
			QueryModule QModule = new QueryModule();
			// dataToArray is called only after the data items and result sets have been set on
			// queryBean.
			queryBean = QModule.dataToArray(queryBean);

			//打印Form表格
			queryBean.setQueryType(1); // 本报表采用Form表格
			queryBean.setPrintPara("1,45,true");
			queryBean.setHeaderCenterText("");
			queryBean.setFooterLeftText("");
			// The footer text reads "page &P of &S, print date: &D", with placeholders filled in
			// by the report module.
			queryBean.setFooterCenterText("共&S页 第&P页 打印日期:&D");
			queryBean.setFooterRightText("");
			queryBean.setColNumber(0);
			queryBean.setPageSize(0);
			queryBean.setBeginText("");
			queryBean.setEndText("");
			queryBean.setReportType(0);
			queryBean.setGroupItems("");
			queryBean.setRowItems("");
			queryBean.setColItems("");
			queryBean.setTempUrl("");
			// This session key must match the reportID in the URL opened below.
			Session["zyxwsjfmxReport"] = queryBean;

			// The print window is opened by a startup script, so it opens once the page has loaded
			// in the browser.
			this.Page.RegisterStartupScript("1","<script language=javascript>window.open('" + UrlBase + "/NsoftReport/doPrint.aspx?reportID=zyxwsjfmxReport')</script>");
		}
		private void rdosh_CheckedChanged(object sender, System.EventArgs e)
		{
			// Radio changes rebind with the page stored in the session; if that page is now too
			// far, BindData's retry shows the last page.
			BindData();
		
		}

		private void rdosh1_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void rdoxls_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		
		}

		private void rdozyxws_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		#region 控件事件处理
		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// The pager reports a one-based index, so it is stored unchanged.
			Session["jfmxSearchpage"]=e.NewPageIndex;
			BindData();
		}
		private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			// The grid reports a zero-based index, so adding 1 keeps the session value one-based.
			Session["jfmxSearchpage"]=e.NewPageIndex+1;
			BindData();
		}
		#endregion
	}
}
