/*
 * Shows the records of table zdxk_ndjhzj for the subject picked in a dropdown, in a DataGrid paged
 * 15 rows at a time and with an AspNetPager that shows the totals. BindData reruns the query on
 * every call and reads the page number and sort expression from Session keys "zdxkjbxx_jhzj_page"
 * and "zdxkjbxx_jhzj_sort". The page, sort and search handlers update those keys and then call
 * BindData. Add and edit redirect to zdxkjbxx_ndjhzjwhdbd.aspx, with an id only when editing, and
 * delete runs a SQL delete and then rebinds.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using Infragistics.WebUI.UltraWebGrid;
using Nsoft.Common;
using GmisData;

namespace Gmis.DesignatedCourses
{
	public class ZdxkAnnualPlanList : PageBase
	{
        protected System.Web.UI.WebControls.Label lblNum;
        protected System.Web.UI.WebControls.LinkButton cmdRefresh;
        protected System.Web.UI.WebControls.LinkButton cmdAdd;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.DataGrid dgData;
        protected System.Web.UI.WebControls.ImageButton btnSearch;
        protected System.Web.UI.WebControls.DropDownList drpzdxk;
        protected Wuqi.Webdiyer.AspNetPager pager;


		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack) 
			{
                // The dropdown is filled before BindData runs. After the placeholder item goes in
                // at index 0, it is the selected item, so the first query filters on xkdm = ''.
                drpzdxk.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select id,xkmc from xk_xkxx order by id");
                drpzdxk.DataTextField="xkmc";
                drpzdxk.DataValueField="id";
                drpzdxk.DataBind();
                drpzdxk.Items.Insert(0, new System.Web.UI.WebControls.ListItem("--请选择--", ""));
				BindData();

                // ExecuteScalar returns the group-membership count, which is compared as a string
                // with "0". Both conditions must hold before the add button and grid column 6 are
                // hidden.
                if (ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select xxdm from syspara"), "").ToString() == "10340"
                    && (SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select count(*) from t_comm_useringroup where groupcode='js' and userid='" + SqlText(ts.IsNull(Session["Gmis_LoginUserId"], "")) + "'")).ToString() != "0")
                {
                    //经济所教授，不能修改 新增经费记录
                    cmdAdd.Visible = false;
                    dgData.Columns[6].Visible = false;
                }
			}
		}

        /// <summary>
        /// Doubles single quotes so a value can sit inside a quoted SQL literal, for example O'Neil
        /// becomes O''Neil; null becomes "".
        /// </summary>
        private static string SqlText(object value)
        {
            return value == null ? "" : value.ToString().Replace("'", "''");
        }

		private void BindData() 
		{			
			DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL()).Tables[0].DefaultView;
            lblNum.Text = "(共:" + dv.Table.Rows.Count.ToString() + "条记录)";
			pager.PageSize=15;
			pager.RecordCount=dv.Count;	
			// Session holds a 1-based page number that defaults to "1". The pager takes it as is,
			// and the DataGrid subtracts one, so a stored 3 gives pager page 3 and grid index 2.
			pager.CurrentPageIndex=int.Parse(ts.IsNull(Session["zdxkjbxx_jhzj_page"],"1").ToString());
			pager.CustomInfoText = "记录总数：<font color='blue'><b>" + pager.RecordCount.ToString() + "</b></font>";
			pager.CustomInfoText += " 总页数：<font color='blue'><b>" + pager.PageCount.ToString() +"</b></font>";
			pager.CustomInfoText += " 当前页：<font color='red'><b>" + pager.CurrentPageIndex.ToString() +"</b></font>";
			pager.CustomInfoText += " 每页：<font color='blue'><b>" + pager.PageSize.ToString() +"</b></font>条记录";

			dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["zdxkjbxx_jhzj_page"],"1").ToString())-1;
			// The stored value is a column name with an optional " desc", for example "nd" or "nd
			// desc"; an empty string leaves the view unsorted.
			dv.Sort=ts.IsNull(Session["zdxkjbxx_jhzj_sort"],"").ToString();
			dgData.DataSource = dv;	
			try
			{
				dgData.DataBind();	
			}
			catch
			{
				// If binding fails, for example when the stored page is past the end after rows
				// were deleted, the grid moves to its last page and binds again.
				dgData.CurrentPageIndex = dgData.PageCount-1;
				dgData.DataBind();	
			}
		}
		
        public string  BuildSQL()
        {
            string ls;

            ls = "select id,nd,gzjh,gzzj,bz from zdxk_ndjhzj where 1=1";

            ls = ls + " and xkdm='" + SqlText(drpzdxk.SelectedValue) + "'";

            ls = ls + " order by id";
            return ls;
        }
		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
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
            this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
            this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
            this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
            this.dgData.ItemCreated+=new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged+=new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
            this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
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
            Response.Redirect("zdxkjbxx_ndjhzjwhdbd.aspx");
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The DataGrid's NewPageIndex is 0-based, so one is added to keep the stored value
			// 1-based.
			Session["zdxkjbxx_jhzj_page"]=e.NewPageIndex+1;
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Only data rows have an ItemIndex of 0 or more, so header, footer and pager rows get
			// no hover colours.
			if (e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}

			System.Web.UI.WebControls.LinkButton lnk=(System.Web.UI.WebControls.LinkButton)e.Item.FindControl("LinkButton1");
			// If the user cancels the confirm dialog, the onclick returns false and no delete
			// postback is sent.
			if (lnk!=null) lnk.Attributes.Add("onclick","return confirm('确定要删除该信息吗?')");
		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{       
			string id=dgData.DataKeys[e.Item.ItemIndex].ToString();

            // The row is matched by the text of its first cell.
            SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "delete from zdxk_ndjhzj where id='" + SqlText(e.Item.Cells[0].Text) + "'");

            BindData();
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clicking the same column again switches between ascending and descending: "nd"
			// becomes "nd desc", and a later click stores "nd" again because "nd desc" no longer
			// matches.
			if (ts.IsNull(Session["zdxkjbxx_jhzj_sort"],"").ToString()==e.SortExpression)
				Session["zdxkjbxx_jhzj_sort"]=e.SortExpression + " desc";
			else
				Session["zdxkjbxx_jhzj_sort"]=e.SortExpression;
			
			BindData();
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}


		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
            // The first cell's text is passed as the id, so the form page opens that record;
            // cmdAdd_Click redirects without an id.
            Response.Redirect("zdxkjbxx_ndjhzjwhdbd.aspx?id=" + e.Item.Cells[0].Text);
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// The pager's NewPageIndex is stored unchanged, since the 1-based convention above
			// already matches it.
			Session["zdxkjbxx_jhzj_page"]=e.NewPageIndex;
			BindData();
		}
	}
}
