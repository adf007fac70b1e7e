/*
 * Lists course records that match a department selector, code and name boxes and an open-status
 * dropdown, and pages them in a DataGrid alongside a separate pager control. BindData is the
 * single refresh path: it runs the query from BuildSQL, sets the pager totals, and restores the
 * page and sort from session keys that the paging and sorting handlers write. Adding and editing
 * redirect to other pages. Before leaving for the edit page, the current filters go into session
 * so the next first load can refill the code and name boxes. Deleting removes a course's category
 * rows before the course itself.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using Nsoft.Common;
using LogicLayer;
using GmisData;
using ICSharpCode.SharpZipLib.Core; 
using System.Web.Mail;

namespace Gmis.SysMsg
{
	public class CourseList : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected SearchYx SearchYx1;
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected System.Web.UI.WebControls.TextBox txtkcmc;
		protected System.Web.UI.WebControls.TextBox txtkcbh;
        /// <summary>
        /// Repository used here only to delete a course by its grid data key.
        /// </summary>
        CourseRepository pykc = new CourseRepository();

		protected global::Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.DropDownList OpenStatusDropDown;
		private void Page_Load(object sender, EventArgs e)
		{
			// Filters are restored and the grid bound only on first load, so a postback keeps what
			// the user typed; each event handler rebinds on its own.
			if( !Page.IsPostBack)
			{
				this.BindDrop();
                if (ts.IsNull(Session["kckgl_kcbh"],"").ToString() != "")
                    this.txtkcbh.Text = Session["kckgl_kcbh"].ToString();
                if (ts.IsNull(Session["kckgl_kcmc"],"").ToString() != "")
                    this.txtkcmc.Text = Session["kckgl_kcmc"].ToString();
                this.BindData();
			}
		}
		//绑定下拉列表
		private void BindDrop()
		{
            SearchYx1.BindDrop(true);
		}
		/// <summary>
		/// Doubles every single quote so a value can sit inside a quoted SQL literal, e.g. O'Neil
		/// becomes O''Neil; null passes through unchanged.
		/// </summary>
		private static string EscapeSql(string value)
		{
			return value == null ? value : value.Replace("'", "''");
		}
		private void BindData()
		{
            string xxdm = SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select xxdm from syspara").ToString();
            // Column 3 is visible only when the xxdm value read from syspara equals this one code;
            // any other value hides it.
            if (xxdm == "10759")
                dgData.Columns[3].Visible = true;
            else
                dgData.Columns[3].Visible = false;

            DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, BuildSQL()).Tables[0].DefaultView;
			// The label counts all matching rows, not just the rows on the current page.
			lblNum.Text = "(共:"+dv.Table.Rows.Count.ToString()+"条记录)";
			
            pager.PageSize = 15;
            pager.RecordCount = dv.Count;

            // The session page number is 1-based and defaults to 1; the grid receives it minus one
            // because DataGrid pages start at 0.
            pager.CurrentPageIndex = int.Parse(ts.IsNull(Session["dmwh_kcpage"],"1").ToString());
            pager.CustomInfoText = "记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
            pager.CustomInfoText += " 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
            pager.CustomInfoText += " 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
            pager.CustomInfoText += " 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";
            this.dgData.CurrentPageIndex = int.Parse(ts.IsNull(Session["dmwh_kcpage"],"1").ToString()) - 1;
			//排序
            dv.Sort = ts.IsNull(Session["dmwh_kcsort"],"").ToString();

			dgData.DataSource = dv;
			try
			{
				dgData.DataBind();
			}
			catch
			{
                // If binding throws, for example because the saved page index is beyond the page
                // count after a narrower search, the grid falls back to its last page and binds
                // again; a second failure propagates.
                dgData.CurrentPageIndex = dgData.PageCount - 1;
				dgData.DataBind();
			}
		}
		
	 	//-------------------------------------------------------			
		//  获取SQL字符串
		//--------------------------------------------------------			
		public string BuildSQL()
		{
            // Codes are turned into labels in SQL: kkjj '0', '1' and '2' map to season names and
            // any other value gives NULL. pybj '1' and '0' map to open and not-open labels and
            // anything else to a third label, while the raw pybj is kept as pybj1 for ordering.
            string strSQL = "select kcbh,kcmc,kcywmc,case when kkjj='0' then '春季'";
            strSQL += " when kkjj='2' then '春秋季' when kkjj='1' then '秋季' end kkjj,";
            strSQL += "case when pybj='1' then '开课' when pybj='0' then '不开课' else '永不开课' end pybj,pybj pybj1,kcxf,kczxs,";
            strSQL += "kclb=(select kclb from dm_kclb where kclbm=py_kc.kclbm),";
            strSQL += "kkjj,syzxs,jsxm=(select jsxm from py_rkjs where py_rkjs.jsbh=py_kc.jsbh) from py_kc where 1=1";
            // The where 1=1 lets each optional filter append " and ..." without tracking which
            // condition comes first.
            if (SearchYx1.yxValue != "")
            {
                strSQL += " and yxsh='" + EscapeSql(SearchYx1.yxValue) + "'";
            }
			if(txtkcbh.Text.Trim()!="")
			{
				strSQL += " and kcbh='"+ EscapeSql(txtkcbh.Text) +"'";
			}
			if(txtkcmc.Text.Trim()!="")
			{
				// The name filter is a substring LIKE match, while the code filter above is exact.
				strSQL += " and kcmc like'%"+ EscapeSql(txtkcmc.Text) +"%'";
			}
            if (OpenStatusDropDown.SelectedValue != "")
            {
                strSQL += " and pybj='" + EscapeSql(OpenStatusDropDown.SelectedValue) + "'";
            }
            // Rows sort by the raw open-status code and then by course code, not by the translated
            // labels.
            strSQL += " order by pybj1,kcbh";
            return strSQL;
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

            this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
            this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
            this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
            this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
            this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
            this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
            this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			this.BindData();
        }
        /// <summary>
        /// 获取主讲教师
        /// </summary>
        public string GetZjjs(string jsbh)
        {
            // Returns the teacher's name for the given number, or an empty string when no row
            // matches.
            return ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select jsxm from py_rkjs where jsbh='" + EscapeSql(jsbh) + "'"), "").ToString();
        }

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("dmwh_kcedit.aspx");
		}

		private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			// DataGrid page indexes start at 0, so one is added to keep the session value 1-based.
			this.Session["dmwh_kcpage"] = e.NewPageIndex + 1;
			this.BindData();
		}

		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			// Header, footer and pager items have a negative ItemIndex, so only data rows get the
			// hover colours.
			if(e.Item.ItemIndex>=0) 
			{    
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
			}
            LinkButton lnkDel = (LinkButton)e.Item.FindControl("LinkButton1");
            if (lnkDel != null)
                lnkDel.Attributes.Add("onclick", "return confirm('如果删除该课程，所有与本课程相关的信息将会丢失，确定要删除该课程吗?')");
		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
            string strID = dgData.DataKeys[e.Item.ItemIndex].ToString();
            // Category links are removed first, matched by the text in cell 0, and then the course
            // row is removed by its data key.
            SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "delete from py_kc_xslb where kcbh='" + EscapeSql(((DataGridItem)(e.Item)).Cells[0].Text) + "'");
            pykc.Delete(strID);
			this.BindData();
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
            // Choosing the same expression again flips it to descending: "kcbh" becomes "kcbh
            // desc". A third choice compares "kcbh desc" with "kcbh", finds them unequal, and
            // returns to ascending.
            if (ts.IsNull(this.Session["dmwh_kcsort"], "").ToString() == e.SortExpression)
                this.Session["dmwh_kcsort"] = e.SortExpression + " desc";
            else
                this.Session["dmwh_kcsort"] = e.SortExpression;
			this.BindData();
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.BindData();
		}

		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.BindData();
		}

		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
            this.BindData();
            // Rebinds first so the export follows the current filters, then writes whatever
            // PageCtrl.ExportDvToCsvFile returns for columns 0 through Count minus 3, under the
            // name kcxxb.
            Response.Write(PageCtrl.ExportDvToCsvFile(this, this.dgData, 0, this.dgData.Columns.Count - 3, "kcxxb"));
		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
            // Filters are stored in session for the return trip, and the clicked row number is
            // stored 1-based under pageIndex.
            Session["kckgl_kcbh"] = txtkcbh.Text;
            Session["kckgl_kcmc"] = txtkcmc.Text;
            Session["kckgl_yxsh"] = SearchYx1.yxValue;
            Session["kckgl_sfkk"] = OpenStatusDropDown.SelectedValue;
			Session["pageIndex"] = e.Item.ItemIndex + 1;
			Response.Redirect("dmwh_kcedit1.aspx");
		}
		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// The pager already reports 1-based page numbers, so the value is stored unchanged.
			this.Session["dmwh_kcpage"] = e.NewPageIndex;
			this.BindData();				
		}

	}
}
