/*
 * Shows the result of one stored procedure, titled 毕业学分不合格名单 in its print report, filtered by
 * college and grade user controls and a student-flag list, and can send that result to the print
 * report. The grid stays empty on first load, because BindDrop only fills the two user controls.
 * Rows appear through the query button, grid sorting and paging, and each of these runs BindData.
 * Paging is shown by a separate pager control whose 1-based page number lives in a session key and
 * is turned into the grid's 0-based index. Sort order lives in a second session key and toggles
 * between ascending and descending.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using LogicLayer;
using NsoftReport;
using Nsoft.Common;

namespace Gmis.Grades
{
	/// <summary>
	/// 毕业学分不合格名单
	/// </summary>
	public class GraduationCreditFailPage : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.LinkButton Linkbutton1;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.DropDownList StudentFlagList;
		/// <summary>
		/// The grade and college user controls expose their choices as njValue and yxValue.
		/// </summary>
		protected SearchNj SearchNj1;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected SearchYx SearchYx1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.Page.IsPostBack)
			{
				BindDrop();
			}
		}

		#region  绑定
		/// <summary>
		/// 绑定下拉菜单
		/// </summary>
		private void BindDrop()
		{
			SearchYx1.BindDrop(true);
			SearchNj1.BindDrop(true);
		}

		private void BindData()
		{
			SqlParameter[] parms = new SqlParameter[3];
			parms[0] = new SqlParameter("@yx",SqlDbType.VarChar);
			// An empty college choice is sent as "%" instead of an empty string.
			if(SearchYx1.yxValue!="")
				parms[0].Value = SearchYx1.yxValue;
			else
				parms[0].Value = "%";

			parms[1] = new SqlParameter("@fl",SqlDbType.VarChar);
			parms[1].Value = StudentFlagList.SelectedValue;
			parms[2] = new SqlParameter("@nj",SqlDbType.VarChar);
			// Passed as is; cmdQuery_ServerClick blocks an empty grade before BindData runs.
			parms[2].Value = SearchNj1.njValue;

			DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.StoredProcedure,"p_zqkh_wwcxfsx",parms).Tables[0].DefaultView;
			lblNum.Text="(共:"+dv.Table.Rows.Count.ToString()+"人)";

			// The grid's own PageSize is not set here, so the pager and the grid agree only if the
			// grid also shows 15 rows.
			pager.PageSize = 15;
			pager.RecordCount = dv.Count;
			// The session value is a 1-based page number with a default of 1; page 3 shows as page
			// 3 here and becomes grid index 2 below.
			pager.CurrentPageIndex = int.Parse(PageBase.ts.IsNull(Session["xls_byxfbhgmdpage"],"1").ToString());
			pager.CustomInfoText = "记录总数：<font color='blue'><b>"+pager.RecordCount+"</b></font>";
			pager.CustomInfoText += " 总页数：<font color='blue'><b>"+pager.PageCount+"</b></font>";
			pager.CustomInfoText += " 当前页：<font color='red'><b>"+pager.CurrentPageIndex+"</b></font>";
			pager.CustomInfoText += " 每页：<font color='blue'><b>"+pager.PageSize+"</b></font>条记录";

			dgData.CurrentPageIndex = int.Parse(PageBase.ts.IsNull(Session["xls_byxfbhgmdpage"],"1").ToString())-1;
			dv.Sort = PageBase.ts.IsNull(Session["xls_byxfbhgmdsort"],"") .ToString();
			dgData.DataSource = dv;

			try
			{			
				dgData.DataBind();
			}
			catch
			{
				// If the saved page is past the end of a smaller result, DataBind throws and the
				// retry shows the last page.
				dgData.CurrentPageIndex = dgData.PageCount - 1;
				dgData.DataBind();
			}
		}
		#endregion

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Flag and grade are both required. Otherwise the page alerts and reloads by URL,
			// which resets the filters.
			if (StudentFlagList.SelectedValue.Equals("") || (SearchNj1.njValue).Equals(""))
			{
				Response.Write("<script>alert('请选择学生类别和年级')</script>");
				Response.Write("<script>location.href='"+ Request.CurrentExecutionFilePath+"'</script>");
			}
			else
				BindData();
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
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(pager_PageChanged);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);



		}
		#endregion

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			Response.Write("<script>location.href='"+ Request.CurrentExecutionFilePath+"'</script>");
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clicking the same column again appends " desc"; any other click stores the plain
			// expression.
			if(PageBase.ts.IsNull(Session["xls_byxfbhgmdsort"],"").ToString()==e.SortExpression)
				Session["xls_byxfbhgmdsort"]=e.SortExpression+" desc";
			else
				Session["xls_byxfbhgmdsort"]=e.SortExpression;

			BindData();
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The DataGrid passes a 0-based index, but BindData reads this key as 1-based, so the
			// index is stored plus 1.
			Session["xls_byxfbhgmdpage"]=e.NewPageIndex+1;
			BindData();
		}
		

		private void Linkbutton1_Click(object sender, System.EventArgs e)
		{
			QueryDefBean qdb=new QueryDefBean();
			ArrayList arrayData=new ArrayList();
			ArrayList arrInfo=new ArrayList();

			// The same three parameters as BindData, so both must change together.
			SqlParameter[] parms = new SqlParameter[3];
			parms[0] = new SqlParameter("@yx",SqlDbType.VarChar);
			if(SearchYx1.yxValue!="")
				parms[0].Value = SearchYx1.yxValue;
			else
				parms[0].Value = "%";

			parms[1] = new SqlParameter("@fl",SqlDbType.VarChar);
			parms[1].Value = StudentFlagList.SelectedValue;
			parms[2] = new SqlParameter("@nj",SqlDbType.VarChar);
			parms[2].Value = SearchNj1.njValue;

			DataTable ds=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.StoredProcedure,"p_zqkh_wwcxfsx",parms).Tables[0];
			arrayData.Add(ds);


			// Widths are matched to grid columns by position, so the grid may have at most nine
			// columns.
			int[] intw = new int[]{8,8,14,20,13,13,14,14,8};
			
			for(int i=0;i<dgData.Columns.Count;i++)
			{
				QueryDataItemBean qdib=new QueryDataItemBean();
				BoundColumn bcol=(BoundColumn)dgData.Columns[i];
				qdib.setItemID(0);
				qdib.setItemName(bcol.DataField);
				qdib.setLabel(bcol.HeaderText);
				switch(ds.Columns[bcol.DataField.ToString()].DataType.ToString())
				{  
					case "System.Int16":qdib.setDataType(2);break; 
					case "System.Int32":qdib.setDataType(2);break; 
					case "System.Int64":qdib.setDataType(2);break; 
					case "System.Double":qdib.setDataType(2);break; 
					case "System.Decimal":qdib.setDataType(2);break; 
					default:qdib.setDataType(12);break; 
				}
				qdib.setDisplayWidth(intw[i]);
				qdib.setDisplayMask("");

				
				if(bcol.DataField.Equals("GPICKLIST"))
					qdib.setVisible(false);
				else
					qdib.setVisible(true);

				arrInfo.Add(qdib);
			}

			qdb.setDataItems(arrInfo);
			qdb.setResultSets(arrayData);

			QueryModule qm =new NsoftReport.QueryModule();
			qdb=qm.dataToArray(qdb);
			qdb.setQueryName("毕业学分不合格名单");
			qdb.setQueryType(1);

			qdb.setPrintPara("1,45,true");
			qdb.setHeaderLeftText("学生类别:"+StudentFlagList.SelectedItem.Text);
			qdb.setHeaderCenterText("年级:"+SearchNj1.njValue);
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
			qdb.setTitle("不及格学生名单");

			// The print page reads this session key; the failing-students page writes the same
			// key.
			Session["wjxstjReport"]=qdb;
			this.Page.RegisterStartupScript("1","<script language=javascript>window.open('"+PageBase.UrlBase+"/NsoftReport/doPrint.aspx?reportID=wjxstjReport')</script>");
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// The pager's page number is already 1-based, so it is stored unchanged, unlike the
			// grid's index.
			Session["xls_byxfbhgmdpage"]=e.NewPageIndex;			
			this.BindData();
		}

	}
}
