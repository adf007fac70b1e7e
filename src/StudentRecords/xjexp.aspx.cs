/*
 * Lets a user choose which columns of the xj table to show, filter its rows with search controls
 * and two radio lists, view the result in a sortable, paged grid, and export it to a DBF file.
 * BuildSQL builds the select list through GetSelField, which also stores the chosen columns and
 * headers in Session. setDataGrid reads those Session values to rebuild the grid columns, so
 * BuildSQL has to run before setDataGrid, and BindData calls them in that order. The current page
 * and sort expression live in Session under xjexppage and xjexpsort. Each user action ends by
 * calling BindData to query again and rebind.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using Nsoft.Common;
namespace Gmis.StudentRecords
{
	/// <summary>
	/// Page that exports xj rows with columns the user selects.
	/// </summary>
	public class xjexp : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		/// <summary>
		/// Its checked items decide both the select list and the grid headers.
		/// </summary>
		protected iOfficeWebControls.CheckedListBox chkSelField;
		/// <summary>
		/// Its selected value must equal status, where a null status counts as '1'.
		/// </summary>
		protected System.Web.UI.WebControls.RadioButtonList RadioButtonList1;
		protected SeachSel SeachSel1;
		protected SeachSel SeachSel2;
		protected SeachSel SeachSel3;
		protected SeachSel SeachSel4;
		protected SeachSel SeachSel5;
		protected SeachSel SeachSel6;
		/// <summary>
		/// Its selected value must equal the first character of xsfl.
		/// </summary>
		protected System.Web.UI.WebControls.RadioButtonList Radiobuttonlist2;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected System.Web.UI.WebControls.CheckBox CheckBox1;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected SearchYx SearchYx1;
	
		/// <summary>
		/// A first request only prepares the controls; no data is queried until the user clicks
		/// query or refresh.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
				BindDrop();
		}

		private void BindDrop()
		{
			// TableName is set on all six search controls before SeachSelIni calls BindField on
			// them.
			SeachSel1.TableName = "xj";
			SeachSel2.TableName = "xj";
			SeachSel3.TableName = "xj";
			SeachSel4.TableName = "xj";
			SeachSel5.TableName = "xj";
			SeachSel6.TableName = "xj";
			SeachSelIni();
			SearchYx1.BindDrop(false);
			BindSelField();
		}		

		private void BindSelField()
		{
			// An option's value is fieldsel when that is non-empty, otherwise fieldid, and its
			// text is fieldname; GetSelField pastes the value into the select list.
			DataSet ds = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select case when fieldsel='' then fieldid else fieldsel end field,fieldname,'' fieldsum from common_table_field where tableid = 'xj'   ");
			chkSelField.DataSource = ds.Tables[0];
			chkSelField.DataBind();
			// Pre-checks at most the first six options, so a list with fewer than six is checked
			// in full.
			for(int i = 0; i < chkSelField.Items.Count && i < 6 ;i++)
				chkSelField.Items[i].Selected = true;
		}

		private void BindData()
		{
			DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,this.BuildSQL()).Tables[0].DefaultView;
			lblNum.Text = "(共:"+ dv.Table.Rows.Count.ToString()+ "人)";
			setDataGrid();
			// With nothing checked, GetSelField stores " * " and setDataGrid adds no columns, so
			// the count is forced to zero and the pager is hidden.
			if (ts.IsNull(Session["fieldtext"],"").ToString() == " * ")
			{
				pager.Visible = false;
				lblNum.Text = "(共:"+ 0 + "人)";
			}
			else
				pager.Visible = true;  
			pager.PageSize = 14;
			pager.RecordCount = dv.Count;
			// The stored page is 1-based: the pager uses it as is, and the grid below gets one
			// less. With no stored page, the pager shows 1 and the grid index is 0.
			pager.CurrentPageIndex = int.Parse(ts.IsNull(Session["xjexppage"],"1").ToString());
			pager.CustomInfoText = "记录总数：<font color='blue'><b>" + pager.RecordCount.ToString() + "</b></font>";
			pager.CustomInfoText += " 总页数：<font color='blue'><b>" + pager.PageCount.ToString() + "</b></font>";
			pager.CustomInfoText += " 当前页：<font color='red'><b>" + pager.CurrentPageIndex.ToString() + "</b></font>";
			pager.CustomInfoText += " 每页：<font color='blue'><b>" + pager.PageSize.ToString() + "</b></font>条记录";
			
			dgData.CurrentPageIndex = int.Parse(ts.IsNull(Session["xjexppage"],"1").ToString())-1;
			// The sort is set on the view, so it orders the whole result before the grid cuts out
			// a page.
			dv.Sort = ts.IsNull(Session["xjexpsort"],"").ToString();
			dgData.PageSize = int.Parse(sPageSize);
			dgData.DataSource = dv;
			// If the stored page index is past the last page, DataBind throws, and the grid falls
			// back to its last page.
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex = dgData.PageCount - 1;
				dgData.DataBind();
			}
		}
		/// <summary>
		/// Clears and rebuilds the columns on every bind from the parallel comma-separated Session
		/// lists field (data names) and fieldtext (headers).
		/// </summary>
		private void setDataGrid()
		{
			dgData.Columns.Clear();
			dgData.AllowPaging = true;
			dgData.PageSize = int.Parse(sPageSize);
			dgData.AllowSorting = true;
			dgData.AutoGenerateColumns = false;
			BoundColumn bc;
			if(ts.IsNull(Session["fieldtext"],"").ToString() != "" && ts.IsNull(Session["fieldtext"],"").ToString() != " * ")
			{
				string[] field;
				field = Session["fieldtext"].ToString().Split(',');
				string[] fieldname;
				fieldname = Session["field"].ToString().Split(','); 
				// Any exception while adding columns is swallowed, and the columns added before it
				// stay.
				try
				{
					for(int i = 0; i < fieldname.Length;i++)
					{
						// A select item written as alias=expression is cut down to the alias, the
						// name the query returns, e.g. "nl=datediff(...)" gives "nl".
						if(fieldname[i].IndexOf("=") > 0)
						{
							fieldname[i] = fieldname[i].Substring(0,fieldname[i].IndexOf("="));
						}
						bc = new BoundColumn();
						bc.DataField = fieldname[i];
						bc.HeaderText = field[i];
						bc.HeaderStyle.Wrap = false;
						bc.ItemStyle.Wrap = false;
						bc.SortExpression = fieldname[i];
						dgData.Columns.Add(bc);
					}
				}
				catch
				{
				}

			}
		}
		#region 查询SQL
        /// <summary>
        /// Keeps the college filter only when one is chosen. It always filters on the first
        /// character of xsfl and on status, then appends each search control's QuerySql text
        /// unchanged.
        /// </summary>
        public string BuildSQL()
        {
            string sql = " select ";
            sql += GetSelField();
            sql += " from xj";
            sql += " where 1=1 ";
            if (SearchYx1.yxValue != "")
                sql = sql + " and xj.yxsh='" + SqlQuote(SearchYx1.yxValue) + "'";
            sql = sql + " and left(xsfl,1)='" + SqlQuote(Radiobuttonlist2.SelectedValue) + "'";
            sql = sql + " and isnull(status,'1') = '" + SqlQuote(RadioButtonList1.SelectedValue) + "'";
            sql = sql + SeachSel5.QuerySql + SeachSel6.QuerySql + SeachSel3.QuerySql + SeachSel4.QuerySql + SeachSel1.QuerySql + SeachSel2.QuerySql;

            // Every occurrence of xj.csrq, xj.rxrq, xj.sxwrq and xj.bysj anywhere in the statement
            // is replaced by convert(varchar(8),col,112), which compares the date as yyyymmdd
            // text.
            string sql1 = sql.Replace("xj.csrq", "convert(varchar(8),csrq,112)");
            string sql2 = sql1.Replace("xj.rxrq", "convert(varchar(8),rxrq,112)");
            string sql3 = sql2.Replace("xj.sxwrq", "convert(varchar(8),sxwrq,112)");
            return sql3.Replace("xj.bysj", "convert(varchar(8),bysj,112)");      
        }

        /// <summary>
        /// Doubles single quotes so a value stays inside its quoted literal, e.g. a'b becomes a''b;
        /// null gives "".
        /// </summary>
        private static string SqlQuote(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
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

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();		
		}

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("student_info1.aspx?returnPage=xlslist.aspx");
		}

		/// <summary>
		/// Adds one so the Session value stays 1-based, as BindData expects.
		/// </summary>
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["xjexppage"] = e.NewPageIndex + 1;
			BindData();
		}

		/// <summary>
		/// Only data rows get the hover colours; header and footer items have a negative ItemIndex.
		/// </summary>
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");	

			}		
		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{

		}		

		/// <summary>
		/// A second click on the same column stores "col desc". A third click compares "col desc"
		/// with "col", finds them different, and goes back to ascending.
		/// </summary>
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			if(ts.IsNull(Session["xjexpsort"],"").ToString() == e.SortExpression)
			{
				Session["xjexpsort"] = e.SortExpression + " desc";
			}
			else
				Session["xjexpsort"] = e.SortExpression;
			BindData();
		}	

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
		private void SaveSelCookie()
		{
		}
		/// <summary>
		/// Joins the Values of checked items for the select list and their Texts for the headers,
		/// then drops the trailing comma.
		/// </summary>
		private string GetSelField()
		{
			int i;
			string field = "";
			string fieldname = "";
			for(i = 0 ; i < this.chkSelField.Items.Count ; i++)
			{
				if(chkSelField.Items[i].Selected)
				{
					field += chkSelField.Items[i].Value + ",";
					fieldname += chkSelField.Items[i].Text + ",";
				}
			}
			if(field != "")
			{
				field = field.Substring(0,field.Length-1);
				fieldname = fieldname.Substring(0,fieldname.Length-1);
			}
			else
			{			
				// With nothing checked, the query selects every column.
				field = " * ";
				fieldname = " * ";
			}
			Session.Remove("fieldtext");
			Session.Remove("field");
			Session["fieldtext"] = fieldname;
			Session["field"] = field;
			
			return field;
		}

		/// <summary>
		/// The first field is always kept checked; every other one follows CheckBox1.
		/// </summary>
		private void CheckBox1_CheckedChanged(object sender, System.EventArgs e)
		{
			chkSelField.Items[0].Selected = true;
			for(int i = 1; i < this.chkSelField.Items.Count;i++)
			{
				chkSelField.Items[i].Selected = CheckBox1.Checked;
			}
		}

		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			// BindData also refreshes the Session column lists. The query is then run again for
			// the file itself.
			BindData();
			// Each export writes its file into its own new folder under out, so exports do not
			// share a file.
			string exportDir = Guid.NewGuid().ToString("N");
			System.IO.Directory.CreateDirectory(Server.MapPath("../out/" + exportDir + "/"));
			LogicLayer.DbFileMapDataSet dbf = new LogicLayer.DbFileMapDataSet(Server.MapPath("../out/" + exportDir + "/"),"xjexp",LogicLayer.DbFileMapDataSet.TableType.DBF);
			DataSet ds = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, BuildSQL());
			string ww = "";
			// On success, a script written into the response opens the file in a new window;
			// otherwise an error message is shown.
			if(dbf.Convert(ds))
			{
				ww = UrlBase + "/out/" + exportDir + "/xjexp.dbf";
				Response.Write("<script language=javascript>window.open('"+ww+"')</script>");
			}
			else
				PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");
		}
		
		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// The pager's index is already 1-based, so it is stored as is.
			Session["xjexppage"] = e.NewPageIndex;
			BindData();
		}		



	}
}
