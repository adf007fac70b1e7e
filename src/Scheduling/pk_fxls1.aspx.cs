/*
 * Lists rows of py_kkbj for the selected term, optionally narrowed to one department from
 * SearchYx1, and limited to courses whose student category has xsfl '20'. On the first request,
 * the term list and the department control are filled before BindData runs, because BuildSQL reads
 * both selections. The grid's page index and sort expression are kept in Session between
 * postbacks, and each search, refresh, page or sort event rebinds through BindData. Linkbutton2
 * reruns the same SQL, describes each grid column for the report module, stores the result in
 * Session and opens a print window.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using NsoftReport;
using Nsoft.Common;
namespace Gmis.Scheduling
{
	public class pk_fxls1 : PageBase
	{
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.DropDownList drpxq;
		protected System.Web.UI.WebControls.LinkButton Linkbutton2;
		protected SearchYx SearchYx1;

		//窗体初始化事件
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Binding only on the first request keeps the user's term choice, because rebinding on
			// a postback would reset drpxq to its first item.
			if(!Page.IsPostBack)
			{
				BindDrop();
				BindData();
			}
		}
		//数据绑定
		private void BindDrop()
		{
			this.SearchYx1.BindDrop(true);
			//学期
			DataView drpdv=null;
			// Terms are sorted by termcode in descending order, so the highest code is selected by
			// default after DataBind.
			drpdv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from PY_tabTerm order by termcode desc ").Tables[0].DefaultView;
			drpxq.DataSource=drpdv;
			drpxq.DataTextField="termname";
			drpxq.DataValueField="termcode";
			drpxq.DataBind();
		}
		//--数据绑定
		private void BindData()
		{
			DataView dv=null;
			dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL()).Tables[0].DefaultView;
			// The count covers every returned row, not just the visible page.
			lblNum.Text="(共:"+dv.Table.Rows.Count.ToString()+"条记录)";
			// The page index defaults to 0 when no index has been stored in Session.
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["page"],"0").ToString());
			// An empty sort expression leaves the rows in the query's kcbh order.
			dv.Sort=ts.IsNull(Session["pkfxlssort"],"").ToString();
			dgData.DataSource=dv;
			// If the stored page index is past the new page count, DataBind throws and the grid
			// falls back to the last page; for example, a stored index of 5 with a PageCount of 2
			// becomes index 1.
			try{dgData.DataBind();}catch{dgData.CurrentPageIndex=dgData.PageCount-1;dgData.DataBind();}
		}
		public string BuildSQL()
		{
			string strSQL="select id,termcode,bjmc,kcbh,yx,kcmc,kccs,kcxf,kczxs,zjjsbh,fjjs,jsbh,case when kkfs='1' then '网上选课' when kkfs='0' then '人工安排' end kkfs,rnrs,rnbxrs,rnxxrs,xkrs,sksj,bz,";
			strSQL+="jsdz=(select dz from py_jsjbxx where jslbh=py_kkbj.jsbh),";
			strSQL+="  zjjsmc=(select jsxm from py_rkjs where jsbh=py_kkbj.zjjsbh ),sksj";
			strSQL+=" from py_kkbj";
			// Single quotes are doubled so the term value stays inside the SQL string literal.
			strSQL+="  where termcode='"+(drpxq.SelectedValue ?? "").Replace("'","''")+"'";
			// An empty department value adds no department filter.
			if(this.SearchYx1.yxValue!="") strSQL+=" and yx='"+(this.SearchYx1.yxValue ?? "").Replace("'","''")+"'";
			// Keeps only course numbers whose category in py_kc_xslb maps through dm_xslb to xsfl
			// '20'.
			strSQL+=" and kcbh in(select distinct kcbh from py_kc_xslb where xslb in(select xslbm from dm_xslb where xsfl='20'))";
			strSQL+=" order by kcbh ";
			return strSQL;
		}
		//--代码生成器产生
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.Linkbutton2.Click += new System.EventHandler(this.Linkbutton2_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		//--刷新
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}
		//--页码控制
		private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			// The new index is stored before rebinding because BindData reads the page index from
			// Session.
			Session["page"]=e.NewPageIndex;
			BindData();
		}
		//--排序控制
		private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
		{
			// Clicking the same column toggles the sort: "kcbh" becomes "kcbh desc", and a third
			// click compares "kcbh desc" with "kcbh", finds them different and sorts ascending
			// again.
			if(ts.IsNull(Session["pkfxlssort"],"").ToString()==e.SortExpression)Session["pkfxlssort"]=e.SortExpression+" desc";
			else Session["pkfxlssort"]=e.SortExpression;
			BindData();
		}
		//--查询
		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}
		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}
		private void chkrs_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void Linkbutton2_Click(object sender, System.EventArgs e)
		{
			QueryDefBean queryBean=new QueryDefBean();
			//填充数据项
			ArrayList resultSets = new ArrayList();
			ArrayList dataItems = new ArrayList();
			DataTable dt;
			dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL()).Tables[0];
			resultSets.Add(dt);
			// Widths are taken by column position, so itemWids needs an entry for each grid
			// column.
			int[] itemWids={10,10,10,30,10,10,10,10,10,10};
			for(int i=0;i<this.dgData.Columns.Count;i++)
			{
				QueryDataItemBean queryDataItem = new QueryDataItemBean();
				//表格列定义
				DataGridColumn dgColumn=(DataGridColumn)(BoundColumn)this.dgData.Columns[i];
				//数据字段
				queryDataItem.setItemID(0);
				queryDataItem.setItemName(((BoundColumn)dgColumn).DataField);
				//字段httmlable
				queryDataItem.setLabel(dgColumn.HeaderText);
				// The type is looked up by DataField, so each bound field must be present in the
				// BuildSQL result.
				Type colType=dt.Columns[((BoundColumn)dgColumn).DataField.ToString()].DataType;
				
				// Int16, Int32, Int64, Double and Decimal columns map to data type 2, and every
				// other type maps to 12.
				switch(colType.ToString())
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
				//显示数据时的列宽度
				queryDataItem.setDisplayWidth(itemWids[i]);
				//格式化掩码
				queryDataItem.setDisplayMask("");
				//字段是否显示
				if(((BoundColumn)dgColumn).DataField.Equals("GPICKLIST"))
					queryDataItem.setVisible(false);
				else
					queryDataItem.setVisible(true);
				dataItems.Add(queryDataItem);
			}
			
			//设置queryBean
			queryBean.setDataItems(dataItems);
			queryBean.setResultSets(resultSets);
			QueryModule qm = new QueryModule();
			//把要输出的报表数据的各项，以queryBean的形式隔离开
			queryBean = qm.dataToArray(queryBean);
			queryBean.setQueryName("院系排课情况");
			queryBean.setQueryType(1);
			queryBean.setPrintPara("1,45,true");
			queryBean.setFooterLeftText("");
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
			queryBean.setTitle("排课情况");
			//把queryBean放到Session里，以便输出到控件
			Session["fxlspkqkReport"]=queryBean;

			// The reportID in the URL equals the Session key that holds queryBean.
			Page.RegisterStartupScript("1","<script language=javascript>window.open('" + UrlBase + "/NsoftReport/doPrint.aspx?reportID=fxlspkqkReport')</script>");
		}
		}
}
