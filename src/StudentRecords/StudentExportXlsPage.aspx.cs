/*
 * Lists and exports rows of the xj table whose xsfl starts with '1' and whose xh has a row in
 * xj_xszcxx with shzt '1', narrowed further by SearchYx1 and six SeachSel controls. The first
 * request binds the search controls and the field checklist. Each later action calls BindData,
 * which builds the query, binds the grid and sets up the pager. BuildSQL must run before
 * setDataGrid, because GetSelField, reached through BuildSQL, writes the chosen columns to
 * Session["field"] and Session["fieldtext"], and setDataGrid reads them to build the grid columns.
 * Page number and sort order are also kept in session, so they survive postbacks.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;

namespace Gmis.StudentRecords
{
	/// <summary>
	/// StudentExportXlsPage 的摘要说明。
	/// </summary>
	public class StudentExportXlsPage : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected iOfficeWebControls.CheckedListBox chkSelField;
		protected SeachSel SeachSel1;
		protected SeachSel SeachSel2;
		protected SeachSel SeachSel3;
		protected SeachSel SeachSel4;
		protected SeachSel SeachSel5;
		protected SeachSel SeachSel6;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected System.Web.UI.WebControls.CheckBox CheckBox1;
		protected Wuqi.Webdiyer.AspNetPager pager;			
		protected SearchYx SearchYx1;		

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
			this.CheckBox1.CheckedChanged += new System.EventHandler(this.CheckBox1_CheckedChanged);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Runs only on the first request, so postbacks do not rebind the controls and reset
			// the user's choices.
			if(!Page.IsPostBack)
			{
				BindDrop();
			}
		}

		/// <summary>
		/// 绑定下拉列表框
		/// </summary>
		private void BindDrop()
		{			
			SeachSel1.TableName = "xj";
			SeachSel2.TableName = "xj";
			SeachSel3.TableName = "xj";
			SeachSel4.TableName = "xj";
			SeachSel5.TableName = "xj";
			SeachSel6.TableName = "xj";
			// TableName is assigned on all six controls before SeachSelIni, so the bind calls see
			// it.
			SeachSelIni();
				
			SearchYx1.BindDrop(false);

			BindSelField();
		}

		private void BindSelField()
		{
			// Each row's field is fieldsel, falling back to fieldid only when fieldsel is an empty
			// string; a NULL fieldsel fails the comparison and stays NULL.
			System.Data.DataTable dt = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),System.Data.CommandType.Text,"select case when fieldsel='' then fieldid else fieldsel end field,fieldname,'' fieldsum from common_table_field where tableid = 'xj'   ").Tables[0];
			chkSelField.DataSource = dt;
			chkSelField.DataBind();
			// Preselects at most the first six fields; a shorter list is selected in full.
			for(int i = 0;i<chkSelField.Items.Count && i<6;i++)
				chkSelField.Items[i].Selected = true;						
		}

		/// <summary>
		/// 显示记录
		/// </summary>
		private void BindData()
		{
			// BuildSQL also refreshes the session field lists that setDataGrid reads below, so
			// this order must stay.
			string sSql = BuildSQL();

			System.Data.DataView dv = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),System.Data.CommandType.Text,sSql).Tables[0].DefaultView;		
			// Counts every returned row, not only the rows on the current page.
			lblNum.Text = "(共:"+dv.Table.Rows.Count.ToString()+"人)";			
			setDataGrid();

			// The pager is fixed at 14 rows per page, apart from the grid's page size, which comes
			// from PageBase.sPageSize below.
			this.pager.PageSize=14;
			this.pager.RecordCount=dv.Count;
			// The session value is a one-based page number, shared with the grid index set below.
			this.pager.CurrentPageIndex=Int32.Parse(ts.IsNull(Session["lqmdsb_xlspage"],"1").ToString());
			this.pager.CustomInfoText="记录总数：<font color='blue'><b>"+this.pager.RecordCount.ToString()+"</b></font>"+" 总页数：<font color='blue'><b>"+this.pager.PageCount.ToString()+"</b></font>"+" 当前页：<font color='red'><b>"+this.pager.CurrentPageIndex.ToString()+"</b></font>"+" 每页：<font color='blue'><b>"+this.pager.PageSize.ToString()+"</b></font>条记录";	
			
			// The grid index is zero-based, hence the minus one: stored page 3 gives grid index 2.
			this.dgData.CurrentPageIndex = Int32.Parse(ts.IsNull(Session["lqmdsb_xlspage"],"1").ToString()) -1;
			// Holds a column name, or the name plus " desc", as written by dgData_SortCommand; an
			// empty string leaves rows in query order.
			dv.Sort = ts.IsNull(Session["lqmdsbxlssort"],"").ToString();
			this.dgData.PageSize = int.Parse(Nsoft.Common.PageBase.sPageSize);
			this.dgData.DataSource = dv;
			try
			{
				// DataBind throws when CurrentPageIndex is past the last page, for example after a
				// narrower search: stored page 5 with only 2 pages of rows lands on index 1 in the
				// catch.
				dgData.DataBind();
			}
			catch
			{
				//当最后一页无数据时不能显示，往前移1页
				dgData.CurrentPageIndex = (dgData.PageCount) -1;
				dgData.DataBind();
			}
		}

		/// <summary>
		/// 生成dataGrid
		/// </summary>
		private void setDataGrid()
		{
			// Columns are rebuilt on every bind, so they match the latest field selection.
			dgData.Columns.Clear();
			this.dgData.AllowPaging = true;
			this.dgData.PageSize = int.Parse(Nsoft.Common.PageBase.sPageSize);
			this.dgData.AllowSorting = true;
			this.dgData.AutoGenerateColumns = false;
			if(ts.IsNull(Session["fieldtext"],"").ToString() != "")
			{
				// Both lists are built by GetSelField in the same item order, so entry i of one
				// belongs with entry i of the other.
				string[] sfieldtext = Session["fieldtext"].ToString().Split(',');
				string[] sfield = Session["field"].ToString().Split(',');

				int i=0;
				// If the header list is shorter than the field list, the index error ends the loop
				// and the columns added so far are kept.
				try
				{
					for(i=0;i<sfield.Length;i++)
					{	
						// An item written as alias=expression binds by its alias: "abc=xyz" gives
						// DataField "abc". An "=" at position 0 is left in place.
						if(sfield[i].IndexOf("=")>0)
							sfield[i] = sfield[i].Substring(0,sfield[i].IndexOf("="));
						
						BoundColumn bc = new BoundColumn();
						bc.DataField = sfield[i];
						bc.HeaderText = sfieldtext[i];
						bc.HeaderStyle.Wrap = false;
						bc.ItemStyle.Wrap  = false;
						bc.SortExpression =  sfield[i];
						dgData.Columns.Add(bc);
					}
				}
				catch{}
			}
		}

		/// <summary>
		/// 生成查询语句
		/// </summary>
		/// <returns></returns>
		public string BuildSQL()
		{
			string sSql = " select ";
			sSql += GetSelField();
			// Four date columns are wrapped in CONVERT style 112, an eight-digit yyyymmdd string,
			// and keep their names as aliases. The session copy still holds the plain names the
			// grid binds to. Replace is a plain substring match, so any selected item whose text
			// contains one of these names is rewritten as well.
			sSql = sSql.Replace("csrq","convert(varchar(8),csrq,112)csrq");
			sSql = sSql.Replace("rxrq","convert(varchar(8),rxrq,112)rxrq");
			sSql = sSql.Replace("sxwrq","convert(varchar(8),sxwrq,112)sxwrq");
			sSql = sSql.Replace("bysj","convert(varchar(8),bysj,112)bysj");
			sSql += " from xj";
			// "1=1" lets each condition below start with " and ".
			sSql += " where 1=1 ";
			// An empty yxValue adds no yxsh condition.
			if(SearchYx1.yxValue != "")
				sSql = sSql + " and xj.yxsh='"+SqlEscape(SearchYx1.yxValue)+"'";
			// These two conditions are applied on every query, whatever the search controls hold.
			sSql += " and left(xsfl,1)='1'";
			sSql += " and xj.xh in  (select xh from xj_xszcxx where shzt='1')";
			// Each QuerySql text is appended as it stands, in the order 5, 6, 3, 4, 1, 2.
			sSql = sSql + SeachSel5.QuerySql + SeachSel6.QuerySql + SeachSel3.QuerySql + SeachSel4.QuerySql + SeachSel1.QuerySql + SeachSel2.QuerySql;
			return sSql;
		}

		/// <summary>
		/// 转义SQL字符串中的单引号
		/// </summary>
		/// <param name="sValue"></param>
		/// <returns></returns>
		private static string SqlEscape(string sValue)
		{
			// Doubles each single quote so the value fits inside a quoted SQL literal: "a'b"
			// becomes "a''b". Null becomes an empty string.
			return sValue == null ? "" : sValue.Replace("'","''");
		}

		/// <summary>
		/// 刷新并查询
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}

		/// <summary>
		/// 新增新生
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("student_info1.aspx?returnPage=xlslist.aspx");
		}


		/// <summary>
		/// 翻页
		/// </summary>
		/// <param name="source"></param>
		/// <param name="e"></param>
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The DataGrid reports a zero-based index, but the session stores a one-based page
			// number, so index 0 is saved as 1.
			Session["lqmdsb_xlspage"] = e.NewPageIndex + 1;
			BindData();
		}

		/// <summary>
		/// 鼠标定位
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager rows have an ItemIndex of -1, so only data rows get the
			// hover colours.
			if(e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';"); 
			}
		}

		/// <summary>
		/// 删除记录
		/// </summary>
		/// <param name="source"></param>
		/// <param name="e"></param>
		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
		}

		/// <summary>
		/// 排序
		/// </summary>
		/// <param name="source"></param>
		/// <param name="e"></param>
		private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
		{
			// Clicking the same column twice switches it to descending. A third click compares
			// "name desc" with "name", finds no match, and goes back to ascending.
			if(ts.IsNull(Session["lqmdsbxlssort"],"").ToString() == e.SortExpression)
				Session["lqmdsbxlssort"] = e.SortExpression + " desc";
			else
				Session["lqmdsbxlssort"] = e.SortExpression;

			BindData();
		}
						
		/// <summary>
		/// 查询
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}
		
		private void SeachSelIni()
		{
			SeachSel3.BindField(false);
			SeachSel4.BindField(false);		
			SeachSel1.BindField(false);
			SeachSel2.BindField(false);
			SeachSel5.BindField(false);	
			SeachSel6.BindField(false);		
		}
		/// <summary>
		/// 保存高级查询的条件
		/// </summary>
		private void SaveSelCookie()
		{
		}

		/// <summary>
		/// 设置查询字段以及标题
		/// </summary>
		/// <returns></returns>
		private string GetSelField()
		{
			int i;
			string sField = "";
			string sFieldText = "";
			System.Data.DataTable dtField = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),System.Data.CommandType.Text,"select case when fieldsel='' then fieldid else fieldsel end field,fieldname,'' fieldsum from common_table_field where tableid = 'xj'   ").Tables[0];
			// Keeps only checked items whose value appears in the field column of
			// common_table_field, in list order.
			for(i=0;i < chkSelField.Items.Count;i++)
			{
				if(chkSelField.Items[i].Selected && IsListedField(dtField,chkSelField.Items[i].Value))
				{
					sField = sField + chkSelField.Items[i].Value + ",";
					sFieldText = sFieldText + chkSelField.Items[i].Text + ",";
				}				
			}
			// Trims the trailing comma, so "a,b," becomes "a,b". When nothing is kept, both lists
			// fall back to " * ", which selects every column.
			if(sField != "")
			{
				sField = sField.Substring(0,sField.Length-1);				
				sFieldText = sFieldText.Substring(0,sFieldText.Length-1);
			}
			else
			{
				sField = " * ";
				sFieldText = " * ";
			}			
			

			Session.Remove("fieldtext");
			Session.Remove("field");

			// ZyxwsStudentListPage writes the same two keys; each page rewrites them in BuildSQL
			// before setDataGrid reads them.
			Session["fieldtext"]=sFieldText;
			Session["field"]=sField;			

			return sField;
		}

		/// <summary>
		/// 判断字段是否在字段表中
		/// </summary>
		/// <param name="dt"></param>
		/// <param name="sValue"></param>
		/// <returns></returns>
		private static bool IsListedField(System.Data.DataTable dt, string sValue)
		{
			// Uses an exact, case-sensitive match against each row; an empty table gives false.
			foreach(System.Data.DataRow dr in dt.Rows)
				if(dr["field"].ToString() == sValue)
					return true;
			return false;
		}
		
		/// <summary>
		/// 设置字段显示格式
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void CheckBox1_CheckedChanged(object sender, System.EventArgs e)
		{
			// The first field stays selected whatever the checkbox state, and the rest follow
			// CheckBox1. The list needs at least one item.
			chkSelField.Items[0].Selected = true;
			for(int i=1;i<chkSelField.Items.Count;i++)
				chkSelField.Items[i].Selected = CheckBox1.Checked;	
		}

		/// <summary>
		/// 导出excel
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			// Also refreshes the grid and the session field lists before the export query is built
			// again below.
			BindData();//执行查询
			// Each export gets a new 32-hex-digit folder name, so separate exports do not write
			// into the same directory.
			string exportDir = Guid.NewGuid().ToString("N");
			string sDbfFile = Server.MapPath("../out/" + exportDir + "/");
			System.IO.Directory.CreateDirectory(sDbfFile);
			LogicLayer.DbFileMapDataSet ds = new LogicLayer.DbFileMapDataSet(sDbfFile,"xls",LogicLayer.DbFileMapDataSet.TableType.Txt);
			System.Data.DataSet myDs = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), System.Data.CommandType.Text, BuildSQL());
			string sOutUrl = "";
			if(ds.Convert(myDs))
			{
				// The link points at xls.dbf inside the new folder. When Convert returns false, a
				// message is shown instead and nothing is opened.
				sOutUrl = UrlBase+"/out/"+exportDir+"/xls.dbf";
				Response.Write("<script language=javascript>window.open('"+sOutUrl+"')</script>");
			}
			else
				PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");
			
		}

		/// <summary>
		/// 翻页
		/// </summary>
		/// <param name="src"></param>
		/// <param name="e"></param>
		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e) 
		{
			// AspNetPager reports a one-based page number, so it is stored unchanged.
			Session["lqmdsb_xlspage"]=e.NewPageIndex;
			BindData();	
		}
						
	}
}
