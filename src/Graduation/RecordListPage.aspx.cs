/*
 * Lists LXGCXXB rows filtered by a date range and a keyword, in a paged, sortable grid with
 * per-row delete. Every refresh, query, page, sort and delete path ends in BindData, which runs
 * the BuildSQL text through lxgcxxb.GetList and binds the result. The current page index and sort
 * order live in Session["page"] and Session["lxtgxxlrsort"]. Handlers write those values before
 * rebinding, so they survive postbacks. Session["page"] is the same key the other list pages here
 * use.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;

namespace Gmis.Graduation
{
	public class RecordListPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox txtFDate;
		protected System.Web.UI.WebControls.TextBox txtTDate;
		protected System.Web.UI.WebControls.DropDownList dropKeyword;
		protected System.Web.UI.WebControls.TextBox txtKeyword;
		protected System.Web.UI.WebControls.Label lblRightID;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		private Nsoft.Common.Tools ts=new Nsoft.Common.Tools();
		private LogicLayer.LXGCXXB lxgcxxb = new LogicLayer.LXGCXXB();

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
			{
				BindData();
			}
		}

		private void BindData()
		{
			DataView dv = lxgcxxb.GetList(BuildSQL()).Tables[0].DefaultView;
			// With no stored page this starts at page 0.
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["page"],"0").ToString());
			dv.Sort = ts.IsNull(Session["lxtgxxlrsort"],"").ToString();
			dgData.DataSource = dv;
			// If the stored page index is past the last page, DataBind throws and the catch
			// retries on the last page. For example, a stored index of 4 with a new filter that
			// leaves 2 pages rebinds at index 1.
			try{dgData.DataBind();} 
			catch
			{
				dgData.CurrentPageIndex = dgData.PageCount-1;
				dgData.DataBind();
			}
			
		}

        public string BuildSQL()
        {
            string sql = "select * from LXGCXXB where 1=1";
            // Both dates give an inclusive BETWEEN. One date gives an open-ended bound, and no
            // dates add no date filter. Quotes are doubled to keep them inside the SQL literals.
            if (txtFDate.Text != "" && txtTDate.Text != "")
                sql = sql + " and SJ between '" + txtFDate.Text.Replace("'", "''") + "' and '" + txtTDate.Text.Replace("'", "''") + "'";
            else if (txtFDate.Text != "")
                sql = sql + " and SJ >= '" + txtFDate.Text.Replace("'", "''") + "'";
            else if (txtTDate.Text != "")
                sql = sql + " and SJ <= '" + txtTDate.Text.Replace("'", "''") + "'";
            // A selector value of "1" searches XH, and any other value searches KTMC. The keyword
            // is trimmed first, so " ab " becomes "XH like '%ab%'".
            if (txtKeyword.Text != "")
                if (dropKeyword.SelectedValue == "1")
                    sql = sql + " and XH like '%" + txtKeyword.Text.Trim().Replace("'", "''") + "%'";
                else
                    sql = sql + " and KTMC like '%" + txtKeyword.Text.Trim().Replace("'", "''") + "%'";
            return sql;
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
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("TrainingRecordAddPage.aspx");
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["page"]=e.NewPageIndex;
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header and footer items have ItemIndex -1, so only data rows get the hover colours.
			if(e.Item.ItemIndex >= 0)
			{	
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			// Rows without a "LinkButton1" control, such as the header, return null and are
			// skipped.
			LinkButton StatusButton = (LinkButton) e.Item.FindControl("LinkButton1"); 
			if (StatusButton != null)
				StatusButton.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')"); 
		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
            // DataKeys is indexed by the row's position on the current page, which matches
            // e.Item.ItemIndex.
            string kth = dgData.DataKeys[e.Item.ItemIndex].ToString();
			lxgcxxb.Delete(kth);
			BindData();
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clicking the same column twice stores "X desc". A third click compares "X desc" with
			// "X", finds no match and goes back to ascending.
			if (ts.IsNull(Session["lxtgxxlrsort"],"").ToString()==e.SortExpression)
				Session["lxtgxxlrsort"]=e.SortExpression+" desc";
			else Session["lxtgxxlrsort"]=e.SortExpression;
			BindData();
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}


	}
}
