/*
 * Lists grade rows from py_cj for one course and one term chosen from two dropdowns, with the
 * courses limited to py_kkbj rows whose zjjsbh equals the logged-in user id in Session. On first
 * load the term list is filled, then the course list for the selected term, then the grid.
 * Changing the term refills the courses and rebinds, and changing the course only rebinds. The
 * grid's 0-based page index is kept in Session "page", and the sort is kept in
 * "xlscjcxkcbprinthsort". Printing reuses BuildSQL and BuildParms and hands the report definition
 * over through Session "bjxscxReport".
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
	public class xls_cjcx_jsfw : Belbedor.Common.PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.DropDownList droxq;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.DropDownList drpkc;
		protected System.Web.UI.WebControls.LinkButton linkPrint;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
			{
				BindDrop();
				BindData();	
			}
			
		}


		/// <summary>
		/// The term list must be bound first, because the course query reads droxq.SelectedValue,
		/// which on first load is the highest termCode.
		/// </summary>
		private void BindDrop()
		{						
			droxq.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select termCode,termName from py_tabterm order by termcode desc").Tables[0].DefaultView;
			droxq.DataTextField="termName";
			droxq.DataValueField="termCode";
			droxq.DataBind();

			// Each course shows as kcbh, a space and kcmc; an unset login id is sent as an empty
			// string.
			drpkc.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select distinct kcbh+' '+kcmc kcmc,kcbh from py_kkbj where zjjsbh=@zjjsbh and termcode=@termcode", new SqlParameter[]{new SqlParameter("@zjjsbh", ts.IsNull(Session["Gmis_LoginUserId"],"").ToString()), new SqlParameter("@termcode", droxq.SelectedValue)});
			drpkc.DataTextField="kcmc";
			drpkc.DataValueField="kcbh";
			drpkc.DataBind();
		}

		private void BindData()
		{						
			DataView	dv = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, BuildSQL(false), BuildParms()).Tables[0].DefaultView;

			lblNum.Text= "(共:"+dv.Table.Rows.Count.ToString()+"人)";
		
			//分页
			dgData.CurrentPageIndex = int.Parse(ts.IsNull(Session["page"], "0").ToString());
			dv.Sort =ts.IsNull(Session["xlscjcxkcbprinthsort"],"").ToString();
			// The page size comes from the shared setting PageBase.sPageSize, which must parse as
			// an int.
			dgData.PageSize=int.Parse(Belbedor.Common.PageBase.sPageSize);
			dgData.DataSource=dv;
			try
			{
				// When the stored index is beyond the new result's pages, the exception is caught
				// and the grid is rebound on its last page.
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex = dgData.PageCount-1;
				dgData.DataBind();
			}
			
		}

		/// <summary>
		/// The print flag does not change the SQL. xwk '1' and '0' become 是 and 否, and any other
		/// value becomes NULL. When the course's sj is '1', the grade is replaced by its name from
		/// cjlrfs; otherwise it is converted to varchar.
		/// </summary>
		public string BuildSQL(bool print)
		{
			string sql="select a.id,a.xh,c.xm,a.kcxf,a.xwk,case a.xwk when '1' then'是' when '0' then '否' end xwk1,a.xxxq,a.bz,d.cjsx,a.kslx cjsxm,";
			sql+="case when isnull((select sj from py_kc where kcbh=@kcbh),'')='1' then (select mc from cjlrfs where lrcj=a.cj) else convert(varchar,a.cj) end cj ";
			sql+="from py_cj a left join py_kc b on a.kcbh=b.kcbh";
			sql+=" left join xj c on a.xh=c.xh left join dm_cjsx d on a.kslx=d.cjsxm where 1=1";
			sql+=" and a.kcbh=@kcbh";
			sql+=" and termcode=@termcode";
			sql+=" and c.xsfl like '1%'";
			// The SQL orders by xh, but a non-empty DataView sort in BindData overrides this order
			// in the grid.
			sql+=" order by a.xh";
			return sql;
		}

		private SqlParameter[] BuildParms()
		{
			SqlParameter[] parms = new SqlParameter[2];
			parms[0] = new SqlParameter("@kcbh", SqlDbType.NVarChar);
			parms[1] = new SqlParameter("@termcode", SqlDbType.NVarChar);
			parms[0].Value=drpkc.SelectedValue;
			parms[1].Value=droxq.SelectedValue;
			return parms;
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
			this.droxq.SelectedIndexChanged += new System.EventHandler(this.droxq_SelectedIndexChanged);
			this.drpkc.SelectedIndexChanged += new System.EventHandler(this.drpkc_SelectedIndexChanged);
			this.linkPrint.Click += new System.EventHandler(this.linkPrint_Click);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// A new query starts on the first page, but the sort is kept.
			Session["page"]=0;
			BindData();			
		}
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			Response.Write("<script>location.href='"+Request.CurrentExecutionFilePath+"'</script>");			
		}
	

	
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)					 
		{
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			System.Web.UI.WebControls.LinkButton Linkbutton1=(System.Web.UI.WebControls.LinkButton)e.Item.FindControl("LinkButton1");
			// Every delete link found in an item gets a confirmation prompt, and clicking Cancel
			// stops the postback.
			if(Linkbutton1!=null)Linkbutton1.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')"); 


		}

	

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// The sort toggles between ascending and " desc" on repeated clicks of the same
			// column, in the same way as in xls_cjcx.
			if(ts.IsNull(Session["xlscjcxkcbprinthsort"], "").ToString()== e.SortExpression)
				Session["xlscjcxkcbprinthsort"]=e.SortExpression+" desc";
			else
				Session["xlscjcxkcbprinthsort"]=e.SortExpression;
			
			//重新绑定
			BindData();	
		}


		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// NewPageIndex is already 0-based, which matches the way BindData reads it.
			Session["page"]=e.NewPageIndex;
			BindData();		
		
		}

		private void linkPrint_Click(object sender, System.EventArgs e)
		{
			QueryDefBean qdb = new QueryDefBean();
			ArrayList rsList = new ArrayList();			
			ArrayList dataItems = new ArrayList();	
			System.Data.DataTable resultDT = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, BuildSQL(true), BuildParms()).Tables[0];
			rsList.Add(resultDT);

			int [] arraywidth = {10,10,5,5,20,10,10,30};
			// The loop count is fixed at 8, matching the eight widths, so the grid must have at
			// least eight leading BoundColumns whose fields exist in the result.
			for(int m=0;m<8;m++)
			{
				QueryDataItemBean item = new QueryDataItemBean();
				BoundColumn tempColumn=(BoundColumn)dgData.Columns[m];
				item.setItemID(0);
				item.setItemName(tempColumn.DataField);
				item.setLabel(tempColumn.HeaderText);	

				System.Type dataT = resultDT.Columns[tempColumn.DataField.ToString()].DataType;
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
			qdb = qm.dataToArray(qdb);

			// When no course is selected, SelectedItem is null and the course name is left empty.
			qdb.setQueryName(Belbedor.Common.PageBase.ApplicationTitle.ToString()+ts.IsNull(drpkc.SelectedItem==null?"":drpkc.SelectedItem.Text,"").ToString()+"选修学生成绩表");
			qdb.setQueryType(1L);
			qdb.setPrintPara("1,45,true");

			qdb.setHeaderCenterText("");
			qdb.setFooterLeftText("");
			qdb.setFooterCenterText("共&S页 第&P页 打印日期:&D");
			qdb.setFooterRightText("");
			qdb.setColNumber(1);
			qdb.setColSpace(2);
			qdb.setPageSize(0);		
			qdb.setBeginText("");
			qdb.setEndText("");
			qdb.setReportType(0);
			qdb.setGroupItems("");
			qdb.setRowItems("");
			qdb.setColItems("");
			qdb.setTempUrl("");
			qdb.setTitle(Belbedor.Common.PageBase.ApplicationTitle.ToString()+"研究生课程选修名单");
		

			// This key must match reportID in the URL that opens the print page.
			Session["bjxscxReport"] =qdb;	
			Page.RegisterStartupScript("1","<script language=javascript>window.open('"+UrlBase+"/BelbedorReport/doPrint.aspx?reportID=bjxscxReport')</script>");
	
		}

		private void droxq_SelectedIndexChanged(object sender, System.EventArgs e)
		{

			// This repeats the course query from BindDrop for the newly selected term; Session
			// "page" is not reset, so an out-of-range page falls back through the catch in
			// BindData.
			drpkc.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select distinct kcbh+' '+kcmc kcmc,kcbh from py_kkbj where zjjsbh=@zjjsbh and termcode=@termcode", new SqlParameter[]{new SqlParameter("@zjjsbh", ts.IsNull(Session["Gmis_LoginUserId"],"").ToString()), new SqlParameter("@termcode", droxq.SelectedValue)});
			drpkc.DataTextField="kcmc";
			drpkc.DataValueField="kcbh";
			drpkc.DataBind();

			BindData();		
		}

		private void drpkc_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Changing the course rebinds without resetting the page or the sort.
			BindData();
		}

	}
}
