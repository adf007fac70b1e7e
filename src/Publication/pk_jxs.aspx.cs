/*
 * Lists rows of py_kkbj_jxs in a paged, sortable DataGrid, filtered by the SearchYx1 value and an
 * exact kcbh match, and lets the user delete a row, export the grid or build a print report. Every
 * action rebinds through BindData, which runs BuildSQL, so the query always reflects the filters
 * currently on screen. The page index and sort expression are kept in Session under "page" and
 * "jxspksort" so they survive postbacks. The report path stores its definition in
 * Session["pkqkReport"] and opens doPrint.aspx with that key as reportID.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Infragistics.WebUI.UltraWebGrid;
using GmisData;
using LogicLayer;
using System.Data.SqlClient;
using Belbedor.Common;
namespace Gmis.Publication
{
	public class pk_jxs : Belbedor.Common.PageBase
	{

		
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.TextBox txtkcbh;
		protected System.Web.UI.WebControls.LinkButton Linkbutton1;
		protected System.Web.UI.WebControls.LinkButton Linkbutton2;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected Gmis.SearchYx SearchYx1;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Only the first request fills the SearchYx1 dropdown; the grid stays empty until a
			// search, refresh or other handler calls BindData.
			if (!Page.IsPostBack)
				this.BindDrop();
		}
		private void BindDrop()
		{
			SearchYx1.BindDrop(true);
		}

		private void BindData()
		{
			DataView myDataView = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL()).Tables[0].DefaultView;

			// This counts every row the query returned, not just the rows on the current grid
			// page.
			lblNum.Text="(共:"+myDataView.Table.Rows.Count.ToString()+"条记录)";
			// Session "page" is written only by dgData_PageIndexChanged; when it is absent the
			// grid starts on page 0.
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["page"],"0").ToString());//恢复到原来的页
			// An empty sort string leaves rows in the query's order, which is by kcbh.
			myDataView.Sort=ts.IsNull(this.Session["jxspksort"],"").ToString();
																						   
			dgData.DataSource=myDataView; 
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// DataBind throws when the restored page index is past the last page, e.g. after
				// deleting the only row on the last page; rebinding on the last existing page
				// recovers. If the list is empty, PageCount is 0 and the index becomes 0.
				dgData.CurrentPageIndex = Math.Max(0, dgData.PageCount - 1);                            //当发生删除情况，当前页自动跳转到上一页：
				dgData.DataBind();
			}
		}
		
		/// <summary>
		/// Doubles single quotes so a value can sit inside the quoted literals built in BuildSQL
		/// and in the delete statement; null becomes an empty string.
		/// </summary>
		private static string SqlQuote(string value)
		{
			return value==null ? "" : value.Replace("'","''");
		}

		public string BuildSQL()
		{
			
			// "where 1=1" lets each optional filter be appended as " and ..." whichever filters
			// apply; zjjsmc and jsdz are looked up per row by subqueries.
			string s_SQL="select id,bjmc,kcbh,kcmc,sksj,zjjsmc=(select jsxm from py_rkjs where jsbh=py_kkbj_jxs.zjjsbh )," +
				"jsdz=(select dz from py_jsjbxx where jslbh=py_kkbj_jxs.jsbh),rnrs,xkrs from py_kkbj_jxs where 1=1";

			if(this.SearchYx1.yxValue!="")
				s_SQL=s_SQL+" and yx='"+SqlQuote(this.SearchYx1.yxValue)+"'";
			// Trim is used only for the emptiness test, and the untrimmed text is what gets
			// compared.
			if(txtkcbh.Text.Trim()!="")
				s_SQL=s_SQL+" and kcbh='"+SqlQuote(txtkcbh.Text)+"'";
			s_SQL=s_SQL+" order by kcbh ";
			return(s_SQL);


		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs first so its handlers, including Page_Load on Load, are
			// attached before the base class continues initialisation.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所必需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.Linkbutton2.Click += new System.EventHandler(this.Linkbutton2_Click);
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			this.BindData();
		}

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("pk_jxsedit.aspx");
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			this.Session["page"]=e.NewPageIndex;
			BindData();      
		}
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have an ItemIndex of -1, so only data rows get the
			// hover colours.
			if(e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");    
			}
			// FindControl returns null on items without the delete button, such as the header, so
			// the check avoids attaching the confirm there.
			LinkButton btnDel=(LinkButton)e.Item.FindControl("LinkButton1");
			if (btnDel!=null)
				btnDel.Attributes.Add("onclick","return confirm('该课程的学生选课记录将同时被删除，确定要删除该记录吗?')");
		}
		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
		
			// DataKeys is indexed by the row's position within the current page.
			string id = this.dgData.DataKeys[e.Item.ItemIndex].ToString();
			py_kkbj_jx jx=new py_kkbj_jx(); 
			jx.Delete(id); 
			// The related py_kkbj_xkjg_jxs rows are removed by bjid after the main record, and the
			// grid is rebound so the deleted row disappears.
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"delete from py_kkbj_xkjg_jxs where bjid='"+SqlQuote(id)+"'");
			this.BindData(); 

		}
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clicking the same column toggles the sort. For example, "kcbh" becomes "kcbh desc";
			// the next click compares "kcbh desc" with "kcbh", finds them different, and returns
			// to ascending.
			if(ts.IsNull(this.Session["jxspksort"],"").ToString()==e.SortExpression)
				this.Session["jxspksort"] =e.SortExpression+" desc"; 
			else
				this.Session["jxspksort"] =e.SortExpression; 
			this.BindData();
		}
		//搜索响应
		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.BindData();
		}

		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.BindData();
		}


		private void chkrs_CheckedChanged(object sender, System.EventArgs e)
		{
			this.BindData();
		}

		private void Linkbutton2_Click(object sender, System.EventArgs e)
		{
			BelbedorReport.QueryDefBean defBean=new  BelbedorReport.QueryDefBean();
			ArrayList results=new ArrayList();
			ArrayList dataItems=new ArrayList();
			DataTable dt_gr=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,this.BuildSQL()).Tables[0];
			results.Add(dt_gr);

			// The widths are indexed by column position, so the loop below can cover at most ten
			// columns.
			int[] widths=new int[10]{10,10,10,30,10,10,10,10,10,10};
			
			
			
			// The last three grid columns are left out. Each earlier column is cast to
			// BoundColumn, and its DataField must exist in the query result.
			for(int i=0;i<dgData.Columns.Count-3;i++)
			{
				BelbedorReport.QueryDataItemBean item=new BelbedorReport.QueryDataItemBean();
				BoundColumn bd=(BoundColumn)dgData.Columns[i];
				item.setItemID(0);
				item.setItemName(bd.DataField);
				item.setLabel(bd.HeaderText);
				Type t=dt_gr.Columns[bd.DataField.ToString()].DataType;
				// The numeric CLR types (Int16, Int32, Int64, Double and Decimal) map to data type
				// 2; all other types map to 12.
				switch(t.ToString())
				{
					case "System.Int16":
						item.setDataType(2);
						break;
					case "System.Int32":
						item.setDataType(2);
						break;
					case "System.Int64":
						item.setDataType(2);
						break;
					case "System.Double":
						item.setDataType(2);
						break;
					case "System.Decimal":
						item.setDataType(2);
						break;
					default:
						item.setDataType(12);
						break;

				}
				item.setDisplayWidth(widths[i]);
				item.setDisplayMask("");
				if(bd.DataField.Equals("GPICKLIST"))
					item.setVisible(false);
				else
					item.setVisible(true);
				dataItems.Add(item);
			}
			defBean.setDataItems(dataItems);
			defBean.setResultSets(results);

			BelbedorReport.QueryModule report=new BelbedorReport.QueryModule();
			// This call is made only after the data items and result set have been set on the
			// bean.
			defBean=report.dataToArray(defBean);
			defBean.setQueryName("进修生排课情况");
			defBean.setQueryType(1);
			defBean.setPrintPara("1,45,true");
			
			defBean.setFooterLeftText("");
			defBean.setFooterCenterText("共&S页 第&P页 打印日期:&D");
			defBean.setFooterRightText("");
			defBean.setColNumber(0);
			defBean.setPageSize(0);
			defBean.setBeginText("");
			defBean.setEndText("");
			defBean.setReportType(0);
			defBean.setGroupItems("");
			defBean.setRowItems("");
			defBean.setColItems("");
			defBean.setTempUrl("");			
			defBean.setTitle("进修生排课情况");
			
			// The session key matches the reportID passed in the URL opened below.
			Session["pkqkReport"]=defBean;

			this.Page.RegisterStartupScript("1","<script language=javascript>window.open('" +UrlBase+ "/BelbedorReport/doPrint.aspx?reportID=pkqkReport')</script>");


		}

		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			this.BindData();
			// BindData runs first so the grid holds the current filtered data before columns 0
			// through Count-3 are exported.
			Response.Write(PageCtrl.ExportDvToCsvFile(this,dgData,0,dgData.Columns.Count-3,"进修生排课情况"));
		}

	}
}
