/*
 * Lists the grades recorded for one course, filtered by an optional term and limited to students
 * whose xsfl starts with "1". The list can also be sent to the report printer. BuildSQL and
 * BuildParameters produce the query used by both the grid (BindData) and the print path
 * (linkPrint_Click). The current page index and sort expression live in Session["page"] and
 * Session["xlscjcxkcbprinthsort"] and survive between requests. The sort, page and query handlers
 * all call BindData, which reads those session values back.
 */
namespace Gmis.Grades
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
    using Nsoft.Common;
    using System.Data.SqlClient;

	public class xls_cjcx_kcbhprint : PageBase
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
			// Dropdowns and the grid are filled only on the first request. Postbacks keep the
			// dropdown items from view state and rebind the grid through the event handlers.
			if(!Page.IsPostBack)
			{
				BindDrop();
				BindData();
			}
		}
		private void BindDrop()
		{
			droxq.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select termCode,termName from py_tabterm order by termcode desc").Tables[0].DefaultView;
			droxq.DataTextField="termName";
			droxq.DataValueField="termCode";
			droxq.DataBind();
			// The blank-valued first item is what tells BuildSQL to leave out the termcode
			// condition.
			droxq.Items.Insert(0,new ListItem("--请选择--",""));

			// Courses are limited to py_kkbj rows whose yx equals Session["Gmis_LoginUserYx"].
			// With no blank item, the first course is selected by default, so the first BindData
			// already filters on a kcbh.
			drpkc.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select kcbh,kcbh+' '+kcmc kcmc from py_kkbj where yx=@yx  order by kcbh",new SqlParameter[]{new SqlParameter("@yx",ts.IsNull(Session["Gmis_LoginUserYx"],"").ToString())}).Tables[0].DefaultView;
			drpkc.DataTextField="kcmc";
			drpkc.DataValueField="kcbh";
			drpkc.DataBind();
		}
		private void BindData() 
		{
			string strSQL;				
			strSQL=BuildSQL(false);
			DataView dv=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,strSQL,BuildParameters()).Tables[0].DefaultView;
			// The count is taken from the whole result, not from the page being shown.
			lblNum.Text="(共:"+dv.Table.Rows.Count.ToString()+"人)";
            // Restores the page index saved by dgData_PageIndexChanged. On a first visit with no
            // saved value, it starts at page 0.
            dgData.CurrentPageIndex =int.Parse( ts.IsNull(Session["page"],"0").ToString());
            dv.Sort = ts.IsNull(Session["xlscjcxkcbprinthsort"],"").ToString();
			dgData.PageSize = int.Parse(sPageSize);
			dgData.DataSource=dv;		
			// A page index from an earlier, larger result can be out of range for the current one.
			// Example: saved page 5, 30 rows and a page size of 10 give PageCount 3. The first
			// bind throws, so the index is moved to page 2 and the grid is bound again.
			// Session["page"] still holds 5, so later binds repeat this fallback.
			try
			{
                dgData.DataBind();
			}
			catch
			{
                dgData.CurrentPageIndex = dgData.PageCount-1;
				dgData.DataBind();
			}
		}
		
		public string  BuildSQL(bool print)
		{
            // Grades are rounded to whole numbers. xwk '1' and '0' become 是 and 否; any other value
            // gives null in xwk1.
            string strSQL = " select a.id,a.xh,c.xm,a.kcxf,convert(int,round(a.cj,0)) cj,a.gghcj,a.xwk,case a.xwk when '1' then'是' when '0' then '否' end xwk1,a.xxxq,a.bz,d.cjsx,a.kslx cjsxm from py_cj a left join py_kc b on a.kcbh=b.kcbh";
            // The where clause later tests c.xsfl, so py_cj rows with no matching xj row drop out
            // despite the left join.
            strSQL+=" left join xj c on a.xh=c.xh left join dm_cjsx d on a.kslx=d.cjsxm where 1=1";
            strSQL = strSQL + " and a.kcbh=@kcbh";
			if(droxq.SelectedValue!="")
                strSQL=strSQL+" and termcode=@termcode";
            // Keeps only students whose xsfl begins with "1".
            strSQL += " and c.xsfl like '1%'";
            return strSQL+=" order by a.xh";
		}

		private SqlParameter[] BuildParameters()
		{
			// Both parameters are always sent, whether or not the SQL refers to @termcode.
			return new SqlParameter[] {
				new SqlParameter("@kcbh", drpkc.SelectedValue),
				new SqlParameter("@termcode", droxq.SelectedValue)
			};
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
			this.linkPrint.Click+=new EventHandler(linkPrint_Click);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.dgData.ItemCreated+=new DataGridItemEventHandler(dgData_ItemCreated);
			this.dgData.PageIndexChanged+=new DataGridPageChangedEventHandler(dgData_PageIndexChanged);
			this.dgData.SortCommand+=new DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.cmdQuery.ServerClick+=new System.Web.UI.ImageClickEventHandler(cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
		
			BindData();
		}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
            // Reloads the page by its path with a fresh GET, dropping any query string. IsPostBack
            // is then false and both dropdowns are rebuilt. The session page and sort values are
            // not cleared.
            Response.Write("<script>location.href='"+Request.CurrentExecutionFilePath+"'</script>");
		}

		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			// Header, footer and pager items have ItemIndex -1, so only data rows get the hover
			// highlight.
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
			
			}
			// Attaches a confirm prompt to any LinkButton1 in the row. Cancelling the prompt stops
			// its postback.
			LinkButton l=(LinkButton )e.Item.FindControl("LinkButton1") ;
			if(l!=null)
				l.Attributes.Add("onclick", "return confirm('确定要删除该记录吗?')");                   

		}
		private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
		{
            // Clicking the same column twice toggles the direction. Example: xh gives "xh", the
            // next click gives "xh desc", and a third click gives "xh" again because "xh desc" no
            // longer matches.
            if (ts.IsNull(Session["xlscjcxkcbprinthsort"], "").ToString() == e.SortExpression)
                Session["xlscjcxkcbprinthsort"] = e.SortExpression + " desc";
			else
                Session["xlscjcxkcbprinthsort"] = e.SortExpression;
			BindData();
			
		}

		private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
            // The new index goes to the session, not straight to the grid, because BindData reads
            // the grid's page index from Session["page"].
            Session["page"] = e.NewPageIndex;
			BindData();
		}

		private void linkPrint_Click(object sender, EventArgs e)
		{
			//打印功能实现
            NsoftReport.QueryDefBean bean = new NsoftReport.QueryDefBean();
            System.Collections.ArrayList arrList = new System.Collections.ArrayList();
            System.Collections.ArrayList arrDataItems = new System.Collections.ArrayList();
         
            System.Data.DataTable dt=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,BuildSQL(true),BuildParameters()).Tables[0];
            arrList.Add(dt);

			// One width for each of the eight grid columns the loop copies. The loop bound and
			// this array must stay the same length.
			int[] displayWidthArr={10,10,5,5,20,10,10,30};
            for (int i = 0; i < 8; i++)
            {
                NsoftReport.QueryDataItemBean bean2 = new NsoftReport.QueryDataItemBean();
                // The first eight dgData columns must be BoundColumns, and each DataField must
                // exist in dt, or the cast or the column lookup fails.
                BoundColumn bc = (BoundColumn)dgData.Columns[i];
                bean2.setItemID(0);
                bean2.setItemName(bc.DataField);
                bean2.setLabel(bc.HeaderText);


                Type t = dt.Columns[bc.DataField.ToString()].DataType;
                // Numeric CLR column types get data type 2 and all others get 12. Example: cj
                // comes from convert(int, ...) and arrives as System.Int32, so it gets 2, while xm
                // gets 12.
                switch (t.ToString())
                {
                    case "System.Int16":
                    case "System.Int32":
                    case "System.Int64":
                    case "System.Double":
                    case "System.Decimal":
                        bean2.setDataType(2);
                        break;
                    default:
                        bean2.setDataType(12);
                        break;
                }

                bean2.setDisplayWidth(displayWidthArr[i]);
                bean2.setDisplayMask("");

                if (bc.DataField.Equals("GPICKLIST"))
                    bean2.setVisible(false);
                else
                    bean2.setVisible(true);

                arrDataItems.Add(bean2);
            }
            bean.setDataItems(arrDataItems);
            bean.setResultSets(arrList);

            NsoftReport.QueryModule queryModule = new NsoftReport.QueryModule();
            // dataToArray returns the bean that is configured and stored from here on, so data
            // items and result sets must be set before this call.
            bean = queryModule.dataToArray(bean);
            bean.setQueryName(ApplicationTitle.ToString()+(drpkc.SelectedItem==null?"":drpkc.SelectedItem.Text)+"选修学生成绩表");
            bean.setQueryType(1);
            bean.setPrintPara("1,45,true");
            bean.setHeaderCenterText("");
            bean.setFooterLeftText("");
            bean.setFooterCenterText("共&S页 第&P页 打印日期:&D");
            bean.setFooterRightText("");//页脚右部文本
            bean.setColNumber(1);//栏数
            bean.setColSpace(2);//栏间距
            bean.setPageSize(0);//一页行数
            bean.setBeginText("");//列文本前缀
            bean.setEndText("");//列文本后缀
            bean.setReportType(0);
            bean.setGroupItems("");
            bean.setRowItems("");
            bean.setColItems("");
            bean.setTempUrl("");
            bean.setTitle(ApplicationTitle.ToString() + "研究生课程选修名单");
            // The session key must match the reportID in the URL opened below; otherwise
            // doPrint.aspx will not find this bean.
            Session["bjxscxReport"] = bean;

            this.Page.RegisterStartupScript("1", "<script language=javascript>window.open('" + UrlBase + "/NsoftReport/doPrint.aspx?reportID=bjxscxReport')</script>");
		}

	}
}
