/*
 * Lists course-offering rows for one term and department, and optionally one course code, in a
 * paged, sortable grid, and sends the same rows to a print report or a CSV export. BuildSQL builds
 * the query from the term list, the SearchYx1 department picker and the course-code box. BindData
 * runs that query, and the grid, search and export handlers each end by calling BindData or
 * BuildSQL. The saved search, page index and sort expression are kept in session state, so they
 * carry across postbacks.
 */
using GmisData;
using Nsoft.Common;

using System;
using System.Data;
using System.Collections;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using NsoftReport;
namespace Gmis.Scheduling
{
	public class CourseSchedulePage : PageBase
	{
		protected System.Web.UI.WebControls.ImageButton btnSearch;
	
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.DropDownList TermDropDown;
		protected System.Web.UI.WebControls.TextBox CourseCodeBox;
		protected System.Web.UI.WebControls.LinkButton Linkbutton2;
		
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;

		protected SearchYx SearchYx1;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!this.Page.IsPostBack)
			{
				// On first load, the term index and course code saved by btnSearch_Click are put
				// back into the controls before binding.
				this.TermDropDown.SelectedIndex=int.Parse(ts.IsNull(this.Session["pk_xqindex"],"0").ToString());
				this.CourseCodeBox.Text=ts.IsNull(this.Session["pk_kcbh"],"").ToString();
				BindDrop();
				BindData();
			}
		}
		private void BindDrop()
		{
			this.SearchYx1.BindDrop(true);
			// Terms are listed with the highest termcode first.
			DataSet ds=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from PY_tabTerm order by termcode desc ");
			DataView dv=ds.Tables[0].DefaultView;
			this.TermDropDown.DataSource=dv;
			this.TermDropDown.DataTextField="termname";
			this.TermDropDown.DataValueField="termcode";
			this.TermDropDown.DataBind();

		}
		private void BindData()
		{
			DataSet ds=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,this.BuildSQL());
			DataView dv=ds.Tables[0].DefaultView;
			// The count covers every returned row, not only the rows on the current page.
			this.lblNum.Text="(共:" +dv.Table.Rows.Count.ToString () +"条记录)";
				this.dgData.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["page"],"0").ToString());
			// The sort is applied to the view before binding, so paging walks through the rows in
			// sorted order.
			dv.Sort=ts.IsNull(this.Session["pksort"],"").ToString();
			this.dgData.DataSource=dv;
			try
			{
				this.dgData.DataBind();
			}
			catch
			{
				// DataBind throws when the saved page index is past the last page. For example, if
				// index 5 is saved and a narrower search yields 3 pages, the grid is rebound on
				// index 2, the last page.
				this.dgData.CurrentPageIndex=dgData.PageCount-1;
				this.dgData.DataBind();
			}
		}

		/// <summary>
		/// Doubles single quotes so the value can sit inside a SQL string literal, and turns null
		/// into an empty string.
		/// </summary>
		private static string SqlText(string value)
		{
			return value==null ? "" : value.Replace("'","''");
		}
		
		public string  BuildSQL()
		{
			// kkfs is turned into a text label for codes '1' and '0', and any other code yields
			// NULL. jsdz and zjjsmc are looked up for each row by correlated subqueries on jsbh
			// and zjjsbh.
			string sql="select id,termcode,bjmc,kcbh,yx,kcmc,kccs,kcxf,kczxs,zjjsbh,fjjs,jsbh,"
				+"case when kkfs='1' then '网上选课' when kkfs='0' then '人工安排' end kkfs,rnrs,rnbxrs,rnxxrs,xkrs,sksj,bz,";
			sql+="jsdz=(select dz from py_jsjbxx where jslbh=py_kkbj.jsbh),";
			sql+="  zjjsmc=(select jsxm from py_rkjs where jsbh=py_kkbj.zjjsbh ),sksj";
			sql+=" from py_kkbj";
			sql=sql+"  where termcode='" + SqlText(this.TermDropDown.SelectedValue) +"'";
			sql=sql +" and yx='"+SqlText(this.SearchYx1.yxValue) +"'";
			
			// The course-code filter is added only when the box holds non-blank text.
			if (this.CourseCodeBox.Text.Trim()!="")
			sql=sql +" and kcbh='"+ SqlText(this.CourseCodeBox.Text) +"'" ;
			sql+=" order by kcbh ";
			return sql;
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
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.Linkbutton2.Click += new System.EventHandler(this.Linkbutton2_Click);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{			
			BindData();
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The new index is stored in session because BindData reads the page index from there.
			this.Session["page"]=e.NewPageIndex;
			BindData();
		}
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// A second click on the same column stores "x desc". A third click compares "x desc"
			// with "x", finds them different, and goes back to ascending.
			if (ts.IsNull(this.Session["pksort"],"").ToString()==e.SortExpression)
				this.Session["pksort"]=e.SortExpression  +" desc";
			else
				this.Session["pksort"]=e.SortExpression;
			BindData();
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();

		}

		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{                       
			// These are the values Page_Load restores the next time the page is first loaded.
			this.Session["pk_xqindex"]=this.TermDropDown.SelectedIndex;
			this.Session["pk_kcbh"]=this.CourseCodeBox.Text.Trim ();
			BindData();
		}

		private void chkrs_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void Linkbutton2_Click(object sender, System.EventArgs e)
		{
			QueryDefBean queryDefBean=new QueryDefBean();
			ArrayList al=new ArrayList();
			ArrayList qi=new ArrayList();
			// The report runs its own query with the same filters, so it holds all matching rows
			// rather than one grid page.
			DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,this.BuildSQL()).Tables[0];
			al.Add(dt);
			// Display widths are matched to grid columns by position.
			int[] cw=new int[]{10,10,10,30,10,10,10,10,10,10};

			for (int i=0;i<this.dgData.Columns.Count ;i++ )
			{
				NsoftReport.QueryDataItemBean queryDataItemBean=new NsoftReport.QueryDataItemBean();
				BoundColumn col= (BoundColumn)this.dgData.Columns[i];
				queryDataItemBean.setItemID(0);
				queryDataItemBean.setItemName(col.DataField);
				queryDataItemBean.setLabel(col.HeaderText);
				
				// The type is read from the result table, so each grid DataField must exist as a
				// column of the query.
				System.Type dt1=dt.Columns[col.DataField.ToString()].DataType;
				// Int16, Int32, Int64, Double and Decimal columns get type code 2, and all other
				// types get 12.
				switch (dt1.ToString())
				{
					case "System.Int16":
						queryDataItemBean.setDataType(2);
						break;
					case "System.Int32":
						queryDataItemBean.setDataType(2);
						break;
					case "System.Int64":
						queryDataItemBean.setDataType(2);
						break;
					case "System.Double":
						queryDataItemBean.setDataType(2);
						break;
					case "System.Decimal":
						queryDataItemBean.setDataType(2);
						break;
					default:
						queryDataItemBean.setDataType(12);
						break;
				}
				queryDataItemBean.setDisplayWidth(cw[i]);
				queryDataItemBean.setDisplayMask("");
				if (col.DataField.Equals("GPICKLIST"))
					queryDataItemBean.setVisible(false);
				else
					queryDataItemBean.setVisible(true);
				qi.Add(queryDataItemBean);
			}
			
			queryDefBean.setDataItems(qi);
			queryDefBean.setResultSets(al);
			NsoftReport.QueryModule qm=new NsoftReport.QueryModule();
			queryDefBean=qm.dataToArray(queryDefBean);
			queryDefBean.setQueryName("院系排课情况");
			queryDefBean.setQueryType(1);
			queryDefBean.setPrintPara("1,45,true");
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
			queryDefBean.setTitle("排课情况");
			// The report definition is handed over through session, and the popup below names it
			// by the same key.
			this.Session["pkqkReport"]=queryDefBean;
			string prnScript = "<script language=javascript>window.open('"+PageBase.UrlBase+"/NsoftReport/doPrint.aspx?"+"reportID=pkqkReport')</script>";
			Page.RegisterStartupScript("1",prnScript);
		}

		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			// The grid is rebound first because the CSV export reads its rows from dgData.
			this.BindData ();
			Response.Write(PageCtrl.ExportDvToCsvFile(this,this.dgData,0,this.dgData.Columns.Count-3,this.SearchYx1.yxText)); 			
		}

	}
}
