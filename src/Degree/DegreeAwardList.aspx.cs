/*
 * Lists xw_fwhxx rows filtered by committee, year, batch and degree type, and feeds the same query
 * to a grid, a CSV export and a print report. The drop-downs are filled only on the first request;
 * Button1 then calls BindData, which runs the text from BuildSQL and applies the page index and
 * sort kept in Session["page"] and Session["sssxxgssort"]. The paging and sort handlers write
 * those session values and rebind. The print link runs BuildSQL again and builds a QueryDefBean
 * from the grid's columns, stores it in Session["sssxxgsReport"] and opens doPrint.aspx with that
 * key.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using GmisData;
using NsoftReport;

namespace Gmis.Degree
{
	/// <summary>
	/// DegreeAwardList 的摘要说明。
	/// </summary>
	public class DegreeAwardList : PageBase
	{
		protected System.Web.UI.WebControls.DropDownList CommitteeList;
		protected System.Web.UI.WebControls.DropDownList YearList;
		protected System.Web.UI.WebControls.DropDownList BatchList;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.LinkButton Linkbutton1;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected System.Web.UI.WebControls.DropDownList DegreeTypeList;
		protected System.Web.UI.WebControls.Button Button1;
		/// <summary>
		/// Only the first request fills the lists, and the grid stays empty until Button1 or the
		/// export calls BindData; later postbacks rely on the items bound here.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
			{
				BindDrop();
			}
		}
		/// <summary>
		/// The degree-type list leaves out xwlxm '2' and '4', the same values BuildSQL always
		/// excludes, and gets an empty-valued first item so BuildSQL skips the type filter until a
		/// type is chosen. The committee list gets no empty item, so its first row is selected by
		/// default.
		/// </summary>
		private void BindDrop()
		{
			CommitteeList.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from xk_xwh where qybz='1'");
			CommitteeList.DataValueField = "xwhbh";
			CommitteeList.DataTextField = "xwhmc";
			CommitteeList.DataBind();

			YearList.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select distinct synd from xw_fwhxx where synd<>'' order by synd");
			YearList.DataValueField = "synd";
			YearList.DataTextField = "synd";
			YearList.DataBind();
			PageBase.newitem(YearList);

			BatchList.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select distinct pc from xw_fwhxx where pc <>'' order by pc");
			BatchList.DataValueField = "pc";
			BatchList.DataTextField = "pc";
			BatchList.DataBind();
			PageBase.newitem(BatchList);

			DataView sDV;
			sDV=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from DM_XWLX where  xwlxm<>'2' and xwlxm<>'4'").Tables[0].DefaultView;
			DegreeTypeList.DataSource=sDV;
			DegreeTypeList.DataTextField="XWLX";
			DegreeTypeList.DataValueField="XWLXM";
			DegreeTypeList.DataBind();
			ListItem sItem=new ListItem("--请选择--","");
			DegreeTypeList.Items.Insert(0,sItem);
		}
		/// <summary>
		/// Restores the page index from Session["page"] (0 when absent), a key the other list pages
		/// here also read and write. If binding throws because that index lies past the last page,
		/// for example stored index 4 with 23 rows at 10 per page giving PageCount 3, the index is
		/// set to PageCount-1, here 2, and binding is retried.
		/// </summary>
		private void BindData()
		{
			DataTable sDV=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, BuildSQL()).Tables[0];
			
			dgData.CurrentPageIndex = int.Parse(PageBase.ts.IsNull(Session["page"], "0").ToString());

			lblNum.Text="(共"+sDV.Rows.Count.ToString()+"人)";

			sDV.DefaultView.Sort=PageBase.ts.IsNull(Session["sssxxgssort"], "").ToString();

			dgData.DataSource=sDV.DefaultView;

			try 
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex =dgData.PageCount-1;
				dgData.DataBind();
			}
		}

		/// <summary>
		/// The base clause keeps rows whose xwlxm is not '2' or '4', whose cjtprs is non-zero,
		/// whose tyrs/cjtprs is at least 0.666666666666666667 and whose shjg is 1. Each further
		/// selection adds one AND condition, and rows are ordered by xh.
		/// </summary>
		public string BuildSQL()
		{
			string sqlStr="";
			sqlStr="select tyrs/cjtprs,* from xw_fwhxx where xwlxm<>'2' and xwlxm<>'4' and isnull(cjtprs,0)<>0 and (case when isnull(cjtprs,0)=0 then 1 else tyrs/cjtprs end)>=0.666666666666666667 and shjg=1";
			// The committee value needs at least four characters or Substring throws. If its third
			// and fourth characters are "00", every code sharing its first two characters matches:
			// "1200" adds left(xwhdm,2) = '12', while "1203" adds xwhdm='1203'.
			if(CommitteeList.SelectedValue.Substring(2,2)=="00")
				sqlStr=sqlStr+" and left(xwhdm,2) = '"+CommitteeList.SelectedValue.Substring(0,2).ToString()+"'";
			else
				sqlStr=sqlStr+" and xwhdm='"+CommitteeList.SelectedValue+"'";
			// An empty year, batch or type value adds no condition, so those filters are optional,
			// while the committee filter always applies.
			if (YearList.SelectedValue!="")
				sqlStr=sqlStr+" and synd = '"+YearList.SelectedValue+"'";
			if(BatchList.SelectedValue!="")
				sqlStr=sqlStr+" and pc = '"+BatchList.SelectedValue+"'";
			// Degree type is matched indirectly: xh must belong to an xj row whose xslb is listed
			// in dm_xslb for the chosen xwlx.
			if(DegreeTypeList.SelectedValue!="")
				sqlStr=sqlStr+" and xh in(select xh from xj where  xslb in(select xslbm from dm_xslb where xwlx='"+DegreeTypeList.SelectedValue+"')) ";
			sqlStr=sqlStr+" order by xh";
			return sqlStr;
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

		/// <summary>
		/// The new index goes to the session rather than straight to the grid, because BindData
		/// reads it back from Session["page"].
		/// </summary>
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["page"] = e.NewPageIndex;
			BindData();
		}

		/// <summary>
		/// Header, footer and pager rows have ItemIndex below zero and are skipped. Cell 0 of each
		/// data row shows ItemIndex+1, and because ItemIndex counts within the current page, the
		/// numbering restarts at 1 on every page.
		/// </summary>
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			int intkey=0;
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
				intkey=e.Item.ItemIndex+1;
				e.Item.Cells[0].Text=intkey.ToString();
			}
		}

		/// <summary>
		/// Clicking xh stores "xh", clicking it again stores "xh desc", and a third click finds "xh
		/// desc" unequal to "xh" and stores "xh" again. A different column always starts ascending.
		/// </summary>
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{   
			if(ts.IsNull(Session["sssxxgssort"],"").ToString()==e.SortExpression)
				Session["sssxxgssort"]=e.SortExpression+" desc";
			else
				Session["sssxxgssort"]=e.SortExpression;
			BindData();
		}	

		private void Button1_Click(object sender, System.EventArgs e)
		{
			BindData();
		}

		/// <summary>
		/// The report uses the same filters as the grid but the whole result, without paging or the
		/// session sort.
		/// </summary>
		private void Linkbutton1_Click(object sender, System.EventArgs e)
		{
		
				QueryDefBean q = new QueryDefBean();
				System.Collections.ArrayList results = new System.Collections.ArrayList();
				System.Collections.ArrayList ite = new System.Collections.ArrayList();

				System.Data.DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL()).Tables[0];
				results.Add( dt );

				// Widths are taken by column position through width[i], so the grid must have at
				// most five columns.
				int[] width = {10,10,10,20,40};
			
				for(int i=0; i<dgData.Columns.Count; ++i ) 
				{
					QueryDataItemBean item = new QueryDataItemBean();
					// Each grid column must be a BoundColumn whose DataField names a column of the
					// query result, or the cast or the DataType lookup fails.
					BoundColumn col = (BoundColumn)(dgData.Columns[i]);

					item.setItemID(0);
					item.setItemName(col.DataField);
					item.setLabel(col.HeaderText);
						
					System.Type var=dt.Columns[col.DataField.ToString()].DataType;
						
						
						// Int16, Int32, Int64, Double and Decimal columns are typed 2, and every
						// other type, strings and dates included, is typed 12.
						switch(var.ToString())
						{
							case "System.Int16":
								item.setDataType(2); //数值型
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
							default: //字符串型
								item.setDataType(12);
								break;
						}

					item.setDisplayWidth(width[i]);
				
					item.setDisplayMask("");
					// A column bound to GPICKLIST stays in the definition but is hidden.
					if(col.DataField.Equals("GPICKLIST"))
						item.setVisible(false);
					else
						item.setVisible(true);
					ite.Add(item);
				}

				q.setDataItems(ite);
				q.setResultSets(results);

				QueryModule m = new QueryModule();
				// The settings that follow are applied to the object dataToArray returns.
				q = m.dataToArray(q);
					
				// With no degree type chosen, the name uses a fixed degree word; otherwise the
				// selected type's text goes between the batch and the rest of the name.
				if(DegreeTypeList.SelectedValue=="")
					q.setQueryName( YearList.SelectedItem.Text.ToString()+"年"+BatchList.SelectedItem.Text.ToString()+"硕士学位授予公示名单" );
				else
					q.setQueryName( YearList.SelectedItem.Text.ToString()+"年"+BatchList.SelectedItem.Text.ToString()+PageBase.ts.IsNull(DegreeTypeList.SelectedItem.Text,"")+"学位授予公示名单" );

				q.setQueryType( 1 );
				q.setPrintPara("1,45,true");
				q.setFooterLeftText( "" );
				q.setFooterCenterText( "共&S页 第&P页 打印日期:&D" );
				q.setFooterRightText( "" );
				q.setColNumber( 0 );
				q.setHeaderLeftText(lblNum.Text.ToString());
				q.setPageSize( 0 );
				q.setBeginText( "" );
				q.setEndText( "" );
				q.setReportType( 0 );
				q.setGroupItems( "" );
				q.setRowItems( "" );
				q.setColItems( "" );	
				q.setTempUrl( "" );
			
					
				q.setTitle(YearList.SelectedItem.Text.ToString()+"年"+BatchList.SelectedItem.Text.ToString()+(DegreeTypeList.SelectedValue==""?"硕士":DegreeTypeList.SelectedItem.Text)+"学位授予公示名单" );

				// The session key matches the reportID in the URL below, which is how doPrint.aspx
				// finds this definition.
				Session["sssxxgsReport"] = q;
				this.Page.RegisterStartupScript("1", "<script language=javascript>window.open('"+UrlBase+"/NsoftReport/doPrint.aspx?reportID=sssxxgsReport')</script>");
				
			
		}

		/// <summary>
		/// BindData runs first so that the grid reflects the current filters and sort when
		/// ExportDvToCsvFile reads columns 0 to Count-1; the returned string is written to the
		/// response.
		/// </summary>
		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			BindData();
			Response.Write( PageCtrl.ExportDvToCsvFile(this,dgData,0,dgData.Columns.Count-1,PageBase.ts.IsNull(DegreeTypeList.SelectedItem.Text,"")+"公示名单") );
		}			

		/// <summary>
		/// Limits the batch list to batches of the selected year, so the next query combines a
		/// matching year and batch; the grid itself is not rebound.
		/// </summary>
		private void drpnf_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BatchList.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select distinct pc from xw_fwhxx where pc <>'' and synd='"+YearList.SelectedValue+"' order by pc");
			BatchList.DataValueField = "pc";
			BatchList.DataTextField = "pc";
			BatchList.DataBind();
		}

	}
}
