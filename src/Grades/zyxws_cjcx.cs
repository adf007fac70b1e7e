/*
 * Shows a paged, sortable list of grades from the stored procedure p_xszcjcxdy_proc, filtered by
 * department, major, year and a student-number range. The same result can be sent to a print
 * report, or one student's detail page can be opened. Page_Load fills the filter dropdowns only on
 * the first request. The query button, the pager, grid paging and grid sorting all end in
 * BindData, which reruns the query each time. The current page and sort order live in session
 * under zyxws_cjcxpage and zyxws_cjcxsort, so they carry across postbacks and across new queries.
 */
namespace Gmis.Grades
{
		using System;

		public class zyxws_cjcx : Nsoft.Common.PageBase
		{
			#region 申明控件
			protected System.Web.UI.WebControls.Label lblNum;
			protected System.Web.UI.WebControls.LinkButton cmdRefresh;
			protected System.Web.UI.WebControls.LinkButton Linkbutton1;
			protected System.Web.UI.WebControls.HyperLink lnkExit;
			protected System.Web.UI.WebControls.DataGrid dgData;
			protected System.Web.UI.WebControls.TextBox xh;
			protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
			protected System.Web.UI.WebControls.TextBox xm;
			protected SearchYxZy1 SearchYxZy1;
			protected System.Web.UI.WebControls.TextBox txtbxh;
			protected System.Web.UI.WebControls.TextBox txtexh;
			protected Wuqi.Webdiyer.AspNetPager pager;
			protected SearchNj SearchNj1;
			#endregion
			#region Nsoft Page Load
			private void Page_Load(object sender, System.EventArgs e)
			{
				//page is first time load?
				if (!Page.IsPostBack)
				{
					//the first time load
					//初始化下拉框
					BindDrop();
				}
			}
			//用来给下拉框赋值
			private void BindDrop()
			{
				// Called only on the first request, so a postback keeps what the user selected in
				// both search controls.
				SearchYxZy1.BindDrop(true);
				SearchNj1.BindDrop(true);
			}
			//绑定数据
			private void BindData()
			{
				// Builds the same six parameters as Linkbutton1_Click, so the grid and the printed
				// report show the same rows; a change to one must be made in both.
				System.Data.SqlClient.SqlParameter[] param= new System.Data.SqlClient.SqlParameter[6];
				param[0]=new System.Data.SqlClient.SqlParameter("@fl",System.Data.SqlDbType.VarChar);
				param[1]=new System.Data.SqlClient.SqlParameter("@yx",System.Data.SqlDbType.VarChar);
				param[2]=new System.Data.SqlClient.SqlParameter("@zy",System.Data.SqlDbType.VarChar);
				param[3]=new System.Data.SqlClient.SqlParameter("@nj",System.Data.SqlDbType.VarChar);
				param[4]=new System.Data.SqlClient.SqlParameter("@qsxh",System.Data.SqlDbType.VarChar);
				param[5]=new System.Data.SqlClient.SqlParameter("@jzxh",System.Data.SqlDbType.VarChar);
				param[0].Value="20";
				// An empty department or major selection is sent as '%' rather than as an empty
				// string.
				if(SearchYxZy1.yxValue!="")param[1].Value=SearchYxZy1.yxValue;
				else param[1].Value="%";
				if(SearchYxZy1.zyValue!="")param[2].Value=SearchYxZy1.zyValue;
				else param[2].Value="%";
				param[3].Value=SearchNj1.njValue;
				// A student-number bound is set only when its box holds more than whitespace, and
				// then the untrimmed text is sent; otherwise the parameter is left without an
				// assigned value.
				if(txtbxh.Text.Trim()!="")param[4].Value=txtbxh.Text;
				if(txtexh.Text.Trim()!="")param[5].Value=txtexh.Text;
				System.Data.DataTable dt=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),System.Data.CommandType.StoredProcedure,"p_xszcjcxdy_proc",param).Tables[0];
				System.Data.DataView dv=dt.DefaultView;
				// The count shown is the total number of rows in the whole result, not just the
				// rows on the current page.
				lblNum.Text="(共:"+dv.Table.Rows.Count.ToString()+"人)";
				pager.PageSize=15;
				pager.RecordCount=dv.Count;
				// The session holds a 1-based page number, and "1" is used before any paging has
				// happened.
				pager.CurrentPageIndex=int.Parse(ts.IsNull((Session["zyxws_cjcxpage"]),"1").ToString());
				pager.CustomInfoText = "记录总数："+ "<font color='blue'><b>" + pager.RecordCount.ToString() + "</b></font>";
				pager.CustomInfoText += " 总页数："+ "<font color='blue'><b>" + pager.PageCount.ToString() + "</b></font>" ;
				pager.CustomInfoText += " 当前页："+ "<font color='red'><b>" + pager.CurrentPageIndex.ToString() + "</b></font>" ;
				pager.CustomInfoText += " 每页：" + "<font color='blue'><b>" + pager.PageSize.ToString() + "</b></font>条记录" ; 
				// The grid index is zero-based, so a stored page 3 becomes grid index 2.
				dgData.CurrentPageIndex=int.Parse(ts.IsNull((Session["zyxws_cjcxpage"]),"1").ToString())-1;
				// The sort expression is the one written by dgData_SortCommand, for example "xh"
				// or "xh desc"; an empty string leaves the rows in the order the procedure
				// returned them.
				dv.Sort=ts.IsNull((Session["zyxws_cjcxsort"]),"").ToString();
				dgData.DataSource=dv;
				try{
					dgData.DataBind();
				}catch{
					// If the stored page lies beyond what the new result can fill, for example a
					// page kept from an earlier, larger query, the first bind throws and the grid
					// retries on its last page.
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
				// InitializeComponent runs before base.OnInit so that the handlers, Page_Load
				// among them, are attached before the page raises Load.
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
				this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
				this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
				this.Load += new System.EventHandler(this.Page_Load);

			}
			#endregion

			#region 查询
			private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
			{
				BindData();
			}
			#endregion

			#region 刷新按钮
			private void cmdRefresh_Click(object sender, System.EventArgs e)
			{
				// Reloads the page by its file path without the query string, which gives a fresh
				// first request that rebinds the dropdowns; the session page and sort values stay
				// as they were.
				Response.Write("<script>location.href='"+Request.CurrentExecutionFilePath+"'</script>");
			}
			#endregion

			#region DataGrid翻页
			/// <summary>
			/// The grid's NewPageIndex is zero-based, so one is added to match the 1-based value
			/// BindData reads.
			/// </summary>
			private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
			{
				//switch the page index
				this.Session["zyxws_cjcxpage"]=e.NewPageIndex+1;
				//Execute the query
				BindData();
			}

			/// <summary>
			/// Reruns the same query, builds a report definition from the grid's columns, stores it
			/// in session and opens the print page in a new window.
			/// </summary>
			private void Linkbutton1_Click(object sender, System.EventArgs e)
			{
				NsoftReport.QueryDefBean vo=new NsoftReport.QueryDefBean();
				System.Collections.ArrayList arrdata=new System.Collections.ArrayList();
				System.Collections.ArrayList arritems=new System.Collections.ArrayList();
				System.Data.SqlClient.SqlParameter[] param= new System.Data.SqlClient.SqlParameter[6];
				param[0]=new System.Data.SqlClient.SqlParameter("@fl",System.Data.SqlDbType.VarChar);
				param[1]=new System.Data.SqlClient.SqlParameter("@yx",System.Data.SqlDbType.VarChar);
				param[2]=new System.Data.SqlClient.SqlParameter("@zy",System.Data.SqlDbType.VarChar);
				param[3]=new System.Data.SqlClient.SqlParameter("@nj",System.Data.SqlDbType.VarChar);
				param[4]=new System.Data.SqlClient.SqlParameter("@qsxh",System.Data.SqlDbType.VarChar);
				param[5]=new System.Data.SqlClient.SqlParameter("@jzxh",System.Data.SqlDbType.VarChar);
				param[0].Value="20";
				if(this.SearchYxZy1.yxValue!="")param[1].Value=this.SearchYxZy1.yxValue;
				else param[1].Value="%";
				if(this.SearchYxZy1.zyValue!="")param[2].Value=this.SearchYxZy1.zyValue;
				else param[2].Value="%";
				param[3].Value=SearchNj1.njValue;
				if(txtbxh.Text.Trim()!="")param[4].Value=txtbxh.Text;
				if(txtexh.Text.Trim()!="")param[5].Value=txtexh.Text;
				System.Data.DataTable dt=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),System.Data.CommandType.StoredProcedure,"p_xszcjcxdy_proc",param).Tables[0];
				arrdata.Add(dt);
				// Display widths are indexed by column position; nine are assigned, and column i
				// of the loop below takes wid[i].
				int[] wid=new int[10];
				wid[0]=10;wid[1]=10;wid[2]=5;wid[3]=15;wid[4]=25;wid[5]=20;wid[6]=10;wid[7]=12;wid[8]=14;	
				// Creates one report item per grid column except the last. Each of these columns
				// must be a BoundColumn whose DataField exists in the result table, or the cast or
				// the column lookup throws.
				for(int i=0;i<dgData.Columns.Count-1;i++)
				{
					NsoftReport.QueryDataItemBean item=new NsoftReport.QueryDataItemBean();
					System.Web.UI.WebControls.BoundColumn col=(System.Web.UI.WebControls.BoundColumn)dgData.Columns[i];
					item.setItemID(0);
					item.setItemName(col.DataField);
					item.setLabel(col.HeaderText);
					Type type=dt.Columns[col.DataField.ToString()].DataType;
					// Int16, Int32, Int64, Double and Decimal columns share one data type code,
					// and every other column type gets the other code.
					switch(type.ToString())
					{
						case "System.Int16":
							item.setDataType(2L);
							break;
						case "System.Int32":
							item.setDataType(2L);
							break;
						case "System.Int64":
							item.setDataType(2L);
							break;
						case "System.Double":
							item.setDataType(2L);
							break;
						case "System.Decimal":
							item.setDataType(2L);
							break;
						default:
							item.setDataType(12L);
							break;
					}

					item.setDisplayWidth(wid[i]);
					item.setDisplayMask("");
					// A column bound to GPICKLIST stays in the report definition but is hidden.
					if(col.DataField.Equals("GPICKLIST"))
						item.setVisible(false);
					else
						item.setVisible(true);
					arritems.Add(item);
				}
				vo.setDataItems(arritems);
				vo.setResultSets(arrdata);
					NsoftReport.QueryModule querymodel=new NsoftReport.QueryModule();
					// The definition returned by dataToArray replaces the one built above and is
					// the one configured and stored from here on.
					vo=querymodel.dataToArray(vo);
					vo.setQueryName("专业学位生成绩查询");
					vo.setQueryType(1);
					vo.setPrintPara("1,45,true");
					vo.setHeaderCenterText("");
					vo.setFooterLeftText("");
					vo.setFooterCenterText("共&S页 第&P页 打印日期:&D");					
					vo.setFooterRightText("");
					vo.setColNumber(0);
					vo.setPageSize(0);
					vo.setBeginText("");
					vo.setEndText("");
					vo.setReportType(0);
					vo.setGroupItems("");
					vo.setRowItems("");
					vo.setColItems("");
					vo.setTempUrl("");
					vo.setTitle("专业学位生成绩查询");
					// This session key must match the reportID passed to doPrint.aspx on the next
					// line.
					this.Session["wjxstjReport"]=vo;
					Page.RegisterStartupScript("1","<script language=javascript>window.open('"+UrlBase+"/NsoftReport/doPrint.aspx?reportID=wjxstjReport')</script>");
			}
			#endregion

			private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
			{
				//execute when item is exist.
				if (e.Item.ItemIndex>=0){
					// ItemIndex is -1 for header, footer and pager items, so only data rows get
					// the hover highlight.
					e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
					e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
				}
			}

			private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
			{
				// Clicking the same column twice switches it to descending, "xh" then "xh desc". A
				// third click finds "xh desc", which differs from "xh", so the sort goes back to
				// ascending.
				if(ts.IsNull(Session["zyxws_cjcxsort"],"").ToString()==e.SortExpression)
					Session["zyxws_cjcxsort"]=e.SortExpression+" desc";
				else
					Session["zyxws_cjcxsort"]=e.SortExpression;
				//the data sort refreshing and query oper.
				//any sort refreshing
				BindData();
			}
			/// <summary>
			/// Treats the row's update command as a view action. The student number in the first
			/// cell drives three lookups, for department name, major name and student name, and the
			/// results are passed to the detail page opened in a new window.
			/// </summary>
			private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
			{
				string xsname =ts.IsNull(GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(),System.Data.CommandType.Text,"select xsmc from py_xs where xsbh=(select yxsh from xj where xh=@xh)",new System.Data.SqlClient.SqlParameter[]{new System.Data.SqlClient.SqlParameter("@xh",e.Item.Cells[0].Text)}),"").ToString();
				// The major id is built from the first character of xsfl followed by zydm.
				string zyname =ts.IsNull(GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(),System.Data.CommandType.Text,"select zymc from v_zy where id=(select left(xsfl,1)+zydm from xj where xh=@xh)",new System.Data.SqlClient.SqlParameter[]{new System.Data.SqlClient.SqlParameter("@xh",e.Item.Cells[0].Text)}),"").ToString();
				string xm =ts.IsNull(GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(),System.Data.CommandType.Text,"select xm from xj where xh=@xh",new System.Data.SqlClient.SqlParameter[]{new System.Data.SqlClient.SqlParameter("@xh",e.Item.Cells[0].Text)}),"").ToString();
				string wUrl="";
				wUrl="zyxws_cjcx_mx.aspx?studentid="+UrlParam(e.Item.Cells[0].Text)+"&xsmc="+UrlParam(xsname)+"&zymc="+UrlParam(zyname)+"&xm="+UrlParam(xm);
				Response.Write("<script language=javascript>window.open('"+wUrl+"')</script>");
			}
			private string UrlParam(string value)
			{
				// UrlEncode leaves apostrophes as they are, and these URLs are placed inside
				// single-quoted JavaScript strings, so each ' is encoded as %27 to keep the script
				// intact.
				return System.Web.HttpUtility.UrlEncode(value, Response.ContentEncoding).Replace("'", "%27");
			}
			/// <summary>
			/// The pager reports a 1-based page, so it is stored as is, unlike the grid handler,
			/// which adds one.
			/// </summary>
			private void pager_PageChanged(object src,Wuqi.Webdiyer.PageChangedEventArgs e) 
			{
				//switch the page index
				this.Session["zyxws_cjcxpage"]=e.NewPageIndex;
				//Execute the query
				BindData();
			}
		}
}
