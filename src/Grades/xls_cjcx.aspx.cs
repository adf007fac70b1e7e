/*
 * Looks up student rows through the stored procedure p_xszcjcxdy_proc, using the filter controls,
 * and shows them in a paged, sortable grid that can also be sent to a print report. On first load
 * only the dropdowns are filled, and the grid stays empty until the query button is clicked. The
 * 1-based page number and the sort expression are kept in Session under "xls_cjcxpage" and
 * "xls_cjcxsort". The paging and sorting handlers write those keys first and then call BindData,
 * which reads them back. Printing runs the same procedure again and passes a report definition to
 * a print page through Session, and the grid's update command opens a detail window for one row.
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
using System.Data.SqlClient;
using BelbedorReport;

namespace  Gmis.Grades
{
	public class xls_cjcx : Belbedor.Common.PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.LinkButton Linkbutton1;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.DropDownList dronj;
		protected System.Web.UI.WebControls.TextBox txtbxh;
		protected System.Web.UI.WebControls.TextBox txtexh;
		protected System.Web.UI.WebControls.DropDownList drpxsfl;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected SearchYxZy SearchYxZy1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)BindDrop();
		}


		private void BindDrop()
		{			
			this.SearchYxZy1.BindDrop(true);

			// The list is sorted by nj descending, so on first load the largest nj is the selected
			// default.
			dronj.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select distinct nj from xj order by nj desc");
			dronj.DataTextField="nj";
			dronj.DataValueField="nj";
			dronj.DataBind();
		}

		/// <summary>
		/// Runs the procedure with the current filters, sets the head-count label and the external
		/// pager, then binds the grid using the page and sort stored in Session.
		/// </summary>
		private void BindData()
		{	
			// Linkbutton1_Click builds these same six parameters separately, so any filter change
			// made here must be repeated there.
			SqlParameter[] parms = new SqlParameter[6];
			parms[0] = new SqlParameter("@fl", SqlDbType.NVarChar);
			parms[1] = new SqlParameter("@yx", SqlDbType.NVarChar);						
			parms[2] = new SqlParameter("@zy", SqlDbType.NVarChar);
			parms[3] = new SqlParameter("@nj", SqlDbType.NVarChar);
			parms[4] = new SqlParameter("@qsxh", SqlDbType.NVarChar);
			parms[5] = new SqlParameter("@jzxh", SqlDbType.NVarChar);

			parms[0].Value=drpxsfl.SelectedValue;
			// An empty yx or zy selection is sent as "%" instead of an empty string.
			if(this.SearchYxZy1.yxValue!="")
				parms[1].Value =this.SearchYxZy1.yxValue;
			else
				parms[1].Value ="%";
			if (this.SearchYxZy1.zyValue!="")
				parms[2].Value =this.SearchYxZy1.zyValue;
			else
				parms[2].Value ="%";

			parms[3].Value =dronj.SelectedValue;
			// The range parameters get a value only when the box is not blank, and otherwise Value
			// stays null; the check trims the text, but the text is sent untrimmed.
			if(txtbxh.Text.Trim()!="")parms[4].Value=txtbxh.Text;
			if(txtexh.Text.Trim()!="")parms[5].Value=txtexh.Text;

			DataView	dv = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.StoredProcedure, "p_xszcjcxdy_proc",parms).Tables[0].DefaultView;	
         
			// The count is taken from every row returned, not from the rows on the current page.
			lblNum.Text= "(共:"+dv.Table.Rows.Count.ToString()+"人)";
		
			//分页
			pager.PageSize = 14;				
			pager.RecordCount=dv.Count;
			// Session holds a 1-based page number and defaults to "1" when unset; for example, a
			// stored 3 gives pager page 3 here and grid index 2 below.
			pager.CurrentPageIndex = int.Parse(ts.IsNull(Session["xls_cjcxpage"], "1").ToString());
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>" +pager.PageSize.ToString()+"</b></font>条记录";


			// The DataGrid index is 0-based, hence the subtraction of 1 from the same Session
			// value.
			dgData.CurrentPageIndex = int.Parse(ts.IsNull(Session["xls_cjcxpage"], "1").ToString())-1;		
			// An empty sort string leaves rows in the order the procedure returned them.
			dv.Sort =ts.IsNull(Session["xls_cjcxsort"],"").ToString();
			dgData.DataSource=dv;
			try
			{
				// If the stored page is past the end of a smaller result (for example, 5 stored
				// but only 2 pages now), DataBind throws. The grid is then rebound on its last
				// page, while the Session value stays unchanged.
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex = dgData.PageCount-1;
				dgData.DataBind();
			}			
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
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.Linkbutton1.Click += new System.EventHandler(this.Linkbutton1_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Only this button binds without writing Session, so the page and sort from the previous
		/// query carry over to the new one.
		/// </summary>
		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();	

		}
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// Reloads the page by a client-side redirect to its own path, which drops the postback
			// state; the Session page and sort survive the reload.
			Response.Write("<script>location.href='"+Request.CurrentExecutionFilePath+"'</script>");			
		}	
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The grid reports a 0-based index, so 1 is added to keep the 1-based form that
			// BindData expects.
			Session["xls_cjcxpage"]=e.NewPageIndex+1;
			BindData();				
		}

		/// <summary>
		/// Builds a print report from the full, unpaged and unsorted procedure result, with one
		/// report item for each grid column except the last.
		/// </summary>
		private void Linkbutton1_Click(object sender, System.EventArgs e)
		{
			QueryDefBean qdb = new QueryDefBean();
			ArrayList rsList = new ArrayList();			
			ArrayList dataItems = new ArrayList();	
			
			SqlParameter[] parms = new SqlParameter[6];
			parms[0] = new SqlParameter("@fl", SqlDbType.NVarChar);
			parms[1] = new SqlParameter("@yx", SqlDbType.NVarChar);						
			parms[2] = new SqlParameter("@zy", SqlDbType.NVarChar);
			parms[3] = new SqlParameter("@nj", SqlDbType.NVarChar);
			parms[4] = new SqlParameter("@qsxh", SqlDbType.NVarChar);
			parms[5] = new SqlParameter("@jzxh", SqlDbType.NVarChar);

			parms[0].Value=drpxsfl.SelectedValue;
			if(this.SearchYxZy1.yxValue!="")
				parms[1].Value =this.SearchYxZy1.yxValue;
			else
				parms[1].Value ="%";
			if (this.SearchYxZy1.zyValue!="")
				parms[2].Value =this.SearchYxZy1.zyValue;
			else
				parms[2].Value ="%";

			parms[3].Value =dronj.SelectedValue;
			if(txtbxh.Text.Trim()!="")parms[4].Value=txtbxh.Text;
			if(txtexh.Text.Trim()!="")parms[5].Value=txtexh.Text;
			System.Data.DataTable resultDT = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.StoredProcedure, "p_xszcjcxdy_proc",parms).Tables[0];
			
			rsList.Add(resultDT);

			// Widths are indexed by column position, so there must be at least Columns.Count-1
			// entries; these 7 cover a grid of up to 8 columns.
			int [] arraywidth = {10,10,5,15,25,20,10};

			for(int m=0;m<dgData.Columns.Count-1;m++)
			{
				QueryDataItemBean item = new QueryDataItemBean();
				// Each column used must be a BoundColumn whose DataField exists in resultDT, or
				// the cast or the column lookup fails.
				BoundColumn tempColumn=(BoundColumn)dgData.Columns[m];
				item.setItemID(0);
				item.setItemName(tempColumn.DataField);
				item.setLabel(tempColumn.HeaderText);	

				System.Type dataT = resultDT.Columns[tempColumn.DataField.ToString()].DataType;
				// Integer, double and decimal columns get data type 2, and every other type gets
				// 12.
				switch(dataT.ToString())
				{
					case "System.Int16":
					case "System.Int32":
					case "System.Int64":
					case "System.Double":
					case "System.Decimal":
						item.setDataType(2L);
						break;
					default:
						item.setDataType(12L);
						break;
				}
		
				item.setDisplayWidth(arraywidth[m]);										
				item.setDisplayMask("");		
				if(tempColumn.DataField.Equals("GPICKLIST"))
					item.setVisible(false);	
				else
					item.setVisible(true);	
				dataItems.Add(item);					
			}	
					
			qdb.setDataItems(dataItems);
			qdb.setResultSets(rsList);		

			QueryModule qm = new QueryModule();
			// The returned bean replaces qdb, so every setting below is applied to the converted
			// object.
			qdb = qm.dataToArray(qdb);

			qdb.setQueryName("学历生成绩查询");
			qdb.setQueryType(1L);
			qdb.setPrintPara("1,45,true");

			qdb.setHeaderCenterText("");
			qdb.setFooterLeftText("");
			qdb.setFooterCenterText("共&S页 第&P页 打印日期:&D");
			qdb.setFooterRightText("");
			qdb.setColNumber(0);
			qdb.setPageSize(0);		
			qdb.setBeginText("");
			qdb.setEndText("");
			qdb.setReportType(0);
			qdb.setGroupItems("");
			qdb.setRowItems("");
			qdb.setColItems("");
			qdb.setTempUrl("");
			qdb.setTitle("学历生成绩查询");

			// The Session key must equal the reportID in the URL opened next, because that is how
			// the print page finds the definition.
			Session["wjxstjReport"] =qdb;	
			Page.RegisterStartupScript("1","<script language=javascript> window.open('"+UrlBase+"/BelbedorReport/doPrint.aspx?reportID=wjxstjReport')</script>");
	
		}


		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)					 
		{
			if(e.Item.ItemIndex>=0)
			{
				// Only data rows have ItemIndex >= 0; header, footer and pager items have -1 and
				// get no hover colouring.
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clicking the same column toggles direction: "xh" becomes "xh desc", and a further
			// click stores "xh" again because "xh desc" differs from "xh". The page number is left
			// as it is.
			if(ts.IsNull(Session["xls_cjcxsort"], "").ToString()== e.SortExpression)
				Session["xls_cjcxsort"]=e.SortExpression+" desc";
			else
				Session["xls_cjcxsort"]=e.SortExpression;
			
			//重新绑定
			BindData();	
		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The first cell's text is used as the xh key for three separate lookups, and a lookup
			// that finds nothing yields "".
			string xsmc=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xsmc from py_xs where xsbh=(select yxsh from xj where xh=@xh)",new SqlParameter[]{new SqlParameter("@xh",e.Item.Cells[0].Text)}),"").ToString();
			string zymc=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select zymc from v_zy where id=(select left(xsfl,1)+zydm from xj where xh=@xh)",new SqlParameter[]{new SqlParameter("@xh",e.Item.Cells[0].Text)}),"").ToString();
			string xm=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xm from xj where xh=@xh",new SqlParameter[]{new SqlParameter("@xh",e.Item.Cells[0].Text)}),"").ToString();
			string str="";
			// The value of xxdm in syspara decides which detail page is opened; both URLs carry
			// the same four query values.
			if(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xxdm from syspara").ToString()=="10530")
			{
				str="xjgl_mx1.aspx?studentid="+QueryValue(e.Item.Cells[0].Text)+"&xsmc="+QueryValue(xsmc)+"&zymc="+QueryValue(zymc)+"&xm="+QueryValue(xm);
			}
			else
			{
				str="xls_cjcx_mx.aspx?studentid="+QueryValue(e.Item.Cells[0].Text)+"&xsmc="+QueryValue(xsmc)+"&zymc="+QueryValue(zymc)+"&xm="+QueryValue(xm);
			}
			Response.Write ("<script language=javascript>window.open('"+ str+ "')</script>");
		}

		/// <summary>
		/// UrlEncode leaves apostrophes as they are, so they are replaced with %27 to keep the
		/// value from ending the single-quoted string passed to window.open.
		/// </summary>
		private string QueryValue(string value)
		{
			return HttpUtility.UrlEncode(value, Request.ContentEncoding).Replace("'", "%27");
		}

		private void pager_PageChanged(Object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{

			// The pager's index is stored without adjustment, whereas the grid handler adds 1;
			// BindData treats the stored value as 1-based.
			Session["xls_cjcxpage"]=e.NewPageIndex;
			BindData();
		}
	}
}
