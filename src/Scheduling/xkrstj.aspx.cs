/*
 * Lists course classes held in one or two chosen semesters with their summed xkrs. When the
 * login's Session value is non-empty it filters on a.yx, and it can filter by course code.
 * BuildSQL and BuildParams are shared by the paged, sortable grid and the print handler, so both
 * show the same rows. Page and sort state live in the Session keys "xkrstjpage" and "xkrstjsort".
 * Printing stores a report definition in Session under "xkrsReport" and opens doPrint.aspx to
 * render it.
 */
using Nsoft.Common;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI;
using System.Web.UI.WebControls;
using GmisData;

namespace Gmis.Scheduling
{
	public class CourseEnrollmentStats : PageBase
	{
		protected ImageButton btnSearch;
		protected Label lblNum;
		protected LinkButton cmdRefresh;
		protected HyperLink lnkExit;
		protected DropDownList ddlSemester;
		protected TextBox txtCourseCode;
		protected LinkButton Linkbutton1;
		protected DropDownList ddlSecondSemester;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected DataGrid dgData;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.Page.IsPostBack)
			{
				BindDrop();
				BindData();
			}
		}
		#region 绑定下拉列表框
		private void BindDrop()
		{
			// Both lists show every term, unsorted, with a "" placeholder first. Leaving both on
			// it makes the query match only termcode ''.
			ddlSemester.DataSource= SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select termCode,termName from py_tabterm");
			ddlSemester.DataTextField="termName";
			ddlSemester.DataValueField="termCode";
			ddlSemester.DataBind();
			ddlSemester.Items.Insert(0,new ListItem("--请选择--",""));

			ddlSecondSemester.DataSource= SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select termCode,termName from py_tabterm");
			ddlSecondSemester.DataTextField="termName";
			ddlSecondSemester.DataValueField="termCode";
			ddlSecondSemester.DataBind();
			ddlSecondSemester.Items.Insert(0,new ListItem("--请选择--",""));
		}
		#endregion

		#region 绑定数据表格dgData
		/// <summary>
		/// Pages and sorts the same way as the other statistics grid: a 1-based Session page, 14
		/// rows per page, and a retry on the last page if binding throws.
		/// </summary>
		private void BindData()
		{
			DataView temp;
			temp=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL(),BuildParams()).Tables[0].DefaultView;
			lblNum.Text="(共:"+temp.Table.Rows.Count.ToString()+"条记录)";
			pager.PageSize=14;
			pager.RecordCount=temp.Count;
			pager.CurrentPageIndex=int.Parse(ts.IsNull(Session["xkrstjpage"],"1").ToString());
			pager.CustomInfoText="记录总数：<font color='blue'><b>" + pager.RecordCount.ToString() + "</b></font>";
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>" + pager.PageCount.ToString() + "</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>" + pager.CurrentPageIndex.ToString() + "</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>" + pager.PageSize.ToString() + "</b></font>条记录";
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["xkrstjpage"],"1").ToString())-1;
			temp.Sort=ts.IsNull(Session["xkrstjsort"],"").ToString();
			dgData.DataSource=temp;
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
		#endregion 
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
			this.btnSearch.Click +=new ImageClickEventHandler(this.btnSearch_Click);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.Linkbutton1.Click +=new System.EventHandler(this.Linkbutton1_Click);  
			this.dgData.ItemCreated += new DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.pager.PageChanged+=new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		#region 刷新
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}
		#endregion
		#region 页索引改变
		private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			// The grid's index is 0-based; the Session value is 1-based.
			Session["xkrstjpage"]=e.NewPageIndex+1;
			BindData();
		}
		#endregion
		#region 行高亮
		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}
		#endregion
		#region 数据排序
		private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
		{
			// A repeated click on a column adds " desc", and any other click starts ascending on
			// the new column.
			if(ts.IsNull(Session["xkrstjsort"],"").ToString()==e.SortExpression)
				Session["xkrstjsort"]=e.SortExpression + " desc";
			else
				Session["xkrstjsort"]=e.SortExpression;
			BindData();
		}
		#endregion
		#region 查询
		private void btnSearch_Click(object sender,System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}
		#endregion
		#region 打印
		/// <summary>
		/// Reruns the grid query and describes each grid column for the report engine, so the
		/// printed columns follow the grid's column order.
		/// </summary>
		private void Linkbutton1_Click(object sender, System.EventArgs e)
		{
			NsoftReport.QueryDefBean objQueryDef=new NsoftReport.QueryDefBean();
			System.Collections.ArrayList ResultSets=new System.Collections.ArrayList();
			System.Collections.ArrayList DataItems=new System.Collections.ArrayList();
			DataTable temp;
			temp=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL(),BuildParams()).Tables[0];//数据源
			ResultSets.Add(temp);
			// Widths are taken by grid column position, so the grid must have at most eight
			// columns.
			int[] s=new int[8]{10,15,20,10
								 ,10,20,10,10};
			for(int i=0;i<dgData.Columns.Count;i++)
			{
				NsoftReport.QueryDataItemBean item=new NsoftReport.QueryDataItemBean();
				// Every grid column must be a BoundColumn whose DataField names a column of the
				// query result, or the cast or lookup fails.
				System.Web.UI.WebControls.BoundColumn bou=((System.Web.UI.WebControls.BoundColumn)(dgData.Columns[i]));
				item.setItemID(0);
				item.setItemName(bou.DataField);
				item.setLabel(bou.HeaderText);  
				Type aType=temp.Columns[bou.DataField.ToString()].DataType; 
				// Int16, Int32, Int64, Double and Decimal columns get type 2 and all others 12;
				// for example the summed xkrs column gets 2.
				switch(aType.ToString())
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
				item.setDisplayWidth(s[i]);
				item.setDisplayMask("");
				// A column bound to GPICKLIST is passed to the report but hidden.
				if(bou.DataField.Equals("GPICKLIST"))
					item.setVisible(false);
				else
					item.setVisible(true);
				DataItems.Add(item);
					
			}
			objQueryDef.setDataItems(DataItems);
			objQueryDef.setResultSets(ResultSets);
			NsoftReport.QueryModule queryModule=new NsoftReport.QueryModule();
			// The definition returned here replaces the one built above, and the remaining
			// settings are applied to it.
			objQueryDef=queryModule.dataToArray(objQueryDef);
			objQueryDef.setQueryName("选课人数统计");	
			objQueryDef.setQueryType(1);
			objQueryDef.setPrintPara("1,45,true");
			objQueryDef.setFooterLeftText("");
			objQueryDef.setFooterCenterText("共&S页 第&P页 打印日期:&D");
			objQueryDef.setFooterRightText("");
			objQueryDef.setColNumber(0);
			objQueryDef.setPageSize(0);
			objQueryDef.setBeginText("");
			objQueryDef.setEndText("");
			objQueryDef.setReportType(0);
			objQueryDef.setGroupItems("");
			objQueryDef.setRowItems("");
			objQueryDef.setColItems("");
			objQueryDef.setTempUrl("");
			objQueryDef.setTitle("选课人数统计");
			// This Session key must match the reportID in the URL opened below.
			this.Session["xkrsReport"]=objQueryDef;
			this.Page.RegisterStartupScript("1","<script language=javascript>window.open('"+PageBase.UrlBase+"/NsoftReport/doPrint.aspx?reportID=xkrsReport')</script>");
		}
		#endregion

		#region 分页
		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			Session["xkrstjpage"]=e.NewPageIndex;
			BindData();
		}
		#endregion
		#region 返回检索条件
		public string BuildSQL()
		{
			// sum(xkrs) adds the counts inside a group, so a class held in both semesters shows
			// the counts of both.
			string strsql="select distinct a.kcbh+a.bjmc,a.kcbh,a.kcmc,a.kczxs,a.kcxf,sum(a.xkrs) xkrs,b.xsmc,c.jsxm,e.bz from py_kkbj a left join py_xs";
			strsql+=" b on a.yx=b.xsbh left join py_rkjs c on a.zjjsbh=c.jsbh left join py_tabterm d on a.termCode=d.termCode";
			strsql+=" left join py_kc e on a.kcbh=e.kcbh where 1=1  ";
			// Rows from either chosen semester are included; choosing the same term in both lists
			// gives a single-semester result.
			strsql=strsql+" and (a.termcode=@xq or a.termcode=@xq1) ";
			// Only a non-empty login value adds the a.yx filter.
			if(Session["Gmis_LoginUserYx"].ToString()!="")
			{
				strsql=strsql+" and a.yx=@yx ";
			}
			if(txtCourseCode.Text.Trim()!="")
			{
				strsql=strsql+" and a.kcbh=@kcbh ";
			}
			// Grouping on kcbh+bjmc gives one row per class, and xkrs is summed within it.
			strsql=strsql+"group by a.kcbh,a.kcmc,a.kczxs,a.kcxf,b.xsmc,c.jsxm,e.bz,a.kcbh+a.bjmc ";
			return strsql;
		}

		private SqlParameter[] BuildParams()
		{
			// All four parameters are always sent, including ones BuildSQL left out, so the
			// parameter list does not have to track which conditions were added.
			SqlParameter[] param={
									 new SqlParameter("@xq",ddlSemester.SelectedValue),
									 new SqlParameter("@xq1",ddlSecondSemester.SelectedValue),
									 new SqlParameter("@yx",Session["Gmis_LoginUserYx"].ToString()),
									 new SqlParameter("@kcbh",txtCourseCode.Text)
								 };
			return param;
		}

		#endregion
	}
}
