/*
 * Lists degree records from xw_fwhxx with xwlxm '2' or '4' and shjg=1, filtered by subject, year
 * and batch, and offers a printed report and a CSV export of the same list. On the first load
 * BindDrop fills the three filters, and choosing a year rebinds the batch list to that year. Every
 * query path goes through BuildSQL. BindData binds its result to the grid using a page index and a
 * sort expression kept in session, so paging and sorting survive postbacks. The print link passes
 * a report definition to a separate page through session under a fixed key.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using ICSharpCode.SharpZipLib.Zip;

using Nsoft.Common;
using LogicLayer;
using GmisData;
using Infragistics.WebUI.UltraWebGrid;
using NsoftReport;

namespace Gmis.Degree
{
	public class DoctoralDegreeAnnouncement : PageBase
	{
		protected System.Web.UI.WebControls.DropDownList SubjectList;
		protected System.Web.UI.WebControls.DropDownList YearList;
		protected System.Web.UI.WebControls.DropDownList BatchList;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.LinkButton Linkbutton1;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected System.Web.UI.WebControls.Button Button1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack) 
				BindDrop();	
		}

		/// <summary>
		/// Runs only on the first load. Subjects come from xk_xwh rows with qybz='1'. Years and
		/// batches are the distinct non-empty synd and pc values in xw_fwhxx, each with a
		/// PageBase.newitem entry inserted at the top. BuildSQL treats an empty selected year or
		/// batch as no filter.
		/// </summary>
		private void BindDrop()
		{
			SubjectList.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from xk_xwh where qybz='1'");
			SubjectList.DataValueField="xwhbh";
			SubjectList.DataTextField="xwhmc";
			SubjectList.DataBind();
			
			YearList.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select distinct synd from xw_fwhxx where synd<>'' order by synd");
			YearList.DataValueField="synd";
			YearList.DataTextField="synd";
			YearList.DataBind();
			this.YearList.Items.Insert(0,PageBase.newitem(YearList));

			BatchList.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select distinct pc from xw_fwhxx where pc <>'' order by pc");
			BatchList.DataValueField="pc";
			BatchList.DataTextField="pc";
			BatchList.DataBind();
			this.BatchList.Items.Insert(0,PageBase.newitem(BatchList));
		}

		/// <summary>
		/// Runs BuildSQL again on every call, then applies the session page index and the session
		/// sort before binding. The count label shows all matching rows, not only the current page.
		/// </summary>
		private void BindData()
		{
			DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,this.BuildSQL()).Tables[0];
			// Session["page"] is the same key GraduateTutorMaintenance writes, so a page index set
			// there carries over here within one session.
			dgData.CurrentPageIndex = int.Parse(PageBase.ts.IsNull(Session["page"],"0").ToString());
			lblNum.Text="(共"+dt.Rows.Count.ToString()+"人)";
			dt.DefaultView.Sort=PageBase.ts.IsNull(Session["bssxxgssort"],"").ToString();
			dgData.DataSource=dt.DefaultView;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// A stored page index can exceed the new page count, for example page 5 saved
				// before a filter cut the list to two pages. DataGrid then throws on bind, so the
				// grid falls back to its last page and binds again.
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}	
		}

		/// <summary>
		/// Builds the list query as plain text, doubling single quotes in every selected value
		/// before embedding it. Rows are ordered by xh.
		/// </summary>
		public string BuildSQL()
		{
			string strsql="";
			strsql="select * from xw_fwhxx where (xwlxm='2' or xwlxm='4')  and shjg=1";
			// The subject value needs at least four characters. If its third and fourth characters
			// are "00", every xwhdm with the same first two characters matches: "0100" selects all
			// xwhdm starting "01". Any other value, such as "0102", must match exactly.
			if(SubjectList.SelectedValue.Substring(2,2)=="00")
				strsql=strsql+" and left(xwhdm,2) = '"+SubjectList.SelectedValue.Substring(0,2).ToString().Replace("'","''")+"'";
			else
				strsql=strsql+" and xwhdm='"+SubjectList.SelectedValue.Replace("'","''")+"'";
			if(YearList.SelectedValue!="")
				strsql=strsql+" and synd = '"+YearList.SelectedValue.Replace("'","''")+"'";
			if(BatchList.SelectedValue!="")
				strsql=strsql+" and pc = '"+BatchList.SelectedValue.Replace("'","''")+"'";
			strsql=strsql+" order by xh";
			return strsql;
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
			this.YearList.SelectedIndexChanged += new System.EventHandler(this.drpnf_SelectedIndexChanged);
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.Linkbutton1.Click += new System.EventHandler(this.Linkbutton1_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			this.BindData();
		}
	

		private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			// The new index is stored before rebinding because BindData reads it only from
			// session.
			Session["page"] = e.NewPageIndex;
			BindData();
		}

		/// <summary>
		/// Header and footer items have ItemIndex -1 and are skipped. Each data row gets a hover
		/// highlight, and its first cell is overwritten with a 1-based number. ItemIndex counts
		/// within the current page, so numbering restarts at 1 on each page.
		/// </summary>
		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			Int32 i=0;
			if( e.Item.ItemIndex >= 0 )
			{            
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';" );
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';" );
				i=e.Item.ItemIndex+1;
				e.Item.Cells[0].Text=i.ToString();
			}

			
		}
		
		/// <summary>
		/// Toggles direction per column. Clicking the same column twice stores "expr desc". A third
		/// click no longer equals "expr", so the sort resets to ascending. Clicking a different
		/// column always starts ascending.
		/// </summary>
		private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
		{
			if(PageBase.ts.IsNull(Session["bssxxgssort"],"").ToString()==e.SortExpression)
				Session["bssxxgssort"]=e.SortExpression+" desc";
			else
				Session["bssxxgssort"]=e.SortExpression;
			BindData();
		}
		
		private void Button1_Click(object sender, System.EventArgs e)
		{
			BindData();
		}

		/// <summary>
		/// Builds a report definition from the grid's columns and a fresh run of BuildSQL, stores
		/// it in session, and opens the print page in a new window. The session sort is not applied
		/// here, so the report keeps BuildSQL's order by xh.
		/// </summary>
		private void Linkbutton1_Click(object sender, System.EventArgs e)
		{
			QueryDefBean parBean = new QueryDefBean();     
			System.Collections.ArrayList parResultBean = new System.Collections.ArrayList();
			System.Collections.ArrayList parDataItems = new System.Collections.ArrayList();
			DataTable dtTemp = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,this.BuildSQL()).Tables[0];
			parResultBean.Add(dtTemp);
			// Widths are taken by column position, so the grid may have at most five columns.
			// Every column must also be a BoundColumn whose DataField exists in the query result.
			int[] barwidth = {10,10,10,20,40};           
			for(int i=0;i<dgData.Columns.Count;i++)
			{
				QueryDataItemBean itemBean = new QueryDataItemBean();
				BoundColumn bc=(BoundColumn)dgData.Columns[i];
				itemBean.setItemID(0);				
				itemBean.setItemName(bc.DataField);
				itemBean.setLabel(bc.HeaderText);				
				Type colType=dtTemp.Columns[bc.DataField.ToString()].DataType;
				// Int16, Int32, Int64, Double and Decimal columns get data type 2; every other
				// type gets 12.
				switch(colType.ToString())
				{
					case "System.Int16":
					case "System.Int32":
					case "System.Int64":
					case "System.Double":
					case "System.Decimal":
						itemBean.setDataType(2);
						break;
					default:
						itemBean.setDataType(12);
						break;
				}
				itemBean.setDisplayWidth(barwidth[i]);
				itemBean.setDisplayMask("");
				// A column bound to GPICKLIST is passed to the report but hidden.
				if(bc.DataField.Equals("GPICKLIST"))
					itemBean.setVisible(false);
				else
					itemBean.setVisible(true);
				parDataItems.Add(itemBean);
			}			
			parBean.setDataItems(parDataItems);
			parBean.setResultSets(parResultBean);
			QueryModule module = new QueryModule();
			parBean = module.dataToArray(parBean);
			// The title and query name use the selected items' texts, so if the top entry is still
			// selected, its text appears in the title.
			parBean.setQueryName(YearList.SelectedItem.Text.ToString()+"年"+BatchList.SelectedItem.Text.ToString()+"博士学位授予公示名单");
			parBean.setQueryType(1);
			parBean.setPrintPara("1,45,true");    
			parBean.setFooterLeftText("");
			parBean.setFooterCenterText("共&S页 第&P页 打印日期:&D");
			parBean.setFooterRightText("");    
			parBean.setColNumber(0);
			parBean.setPageSize(0);
			parBean.setBeginText("");
			parBean.setEndText("");
			// Carries the row count text from the last BindData. Before any query has run, the
			// label still holds its initial text.
			parBean.setHeaderLeftText(lblNum.Text.ToString());
			parBean.setReportType(0);
			parBean.setGroupItems("");
			parBean.setRowItems("");
			parBean.setColItems("");
			parBean.setTempUrl("");
			parBean.setTitle(YearList.SelectedItem.Text.ToString()+"年"+BatchList.SelectedItem.Text.ToString()+"博士学位授予公示名单");
			// This session key must match the reportID passed to doPrint.aspx in the next line.
			Session["bssxxgsReport"] = parBean;
			this.Page.RegisterStartupScript("1","<script language=javascript>window.open('"+PageBase.UrlBase+"/NsoftReport/doPrint.aspx?reportID=bssxxgsReport')</script>");
		
		}

		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			// Rebinds first so the exported grid reflects the current filters, page and sort. The
			// export spans columns 0 through the last.
			BindData();
			this.Response.Write(PageCtrl.ExportDvToCsvFile(this,dgData,0,dgData.Columns.Count-1, "博士生公示名单"));
		}


		/// <summary>
		/// Handles a change of YearList's selection. Batches are rebound to those of the chosen
		/// year, or to all batches when the year is empty. The top entry is added back only in the
		/// empty case, so after choosing a year the first batch of that year is selected and
		/// BuildSQL filters by it.
		/// </summary>
		private void drpnf_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BatchList.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select distinct pc from xw_fwhxx where pc <>''"+(YearList.SelectedValue!="" ? " and synd='"+YearList.SelectedValue.Replace("'","''")+"'" : "")+"  order by pc");
			BatchList.DataValueField="pc";
			BatchList.DataTextField="pc";
			BatchList.DataBind();
			if(YearList.SelectedValue=="")
				this.BatchList.Items.Insert(0,PageBase.newitem(BatchList));
		}
	}
}
