/*
 * Lists the doctoral thesis applications stored in yxlwsqb and lets a reviewer approve them.
 * BuildSQL turns the department/major picker, the grade and student id boxes and the two status
 * radio buttons into a query. BindData runs that query and binds the grid, restoring the page
 * index and sort expression from session state. Paging, sorting, the radio buttons, refresh and
 * query all rebind the grid. Approving a row sets its status to 1 before rebinding, and each
 * student name links to the application view for that student.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI; 
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using GmisData;

namespace Gmis.Degree
{
	public class DoctorateReviewPage : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.TextBox GradeTextBox;
		protected System.Web.UI.WebControls.TextBox StudentIdTextBox;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.RadioButton rdogg;
		protected System.Web.UI.WebControls.RadioButton rdowgg;
		protected Gmis.SearchYxZy SearchYxZy1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack) 
			{
				BindDrop();
				BindData();
			} 
		}

		private void BindDrop()
		{
			SearchYxZy1.BindDrop(true);
		}

		private void BindData()
		{
			string strSql=this.BuildSQL();
			DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strSql).Tables[0].DefaultView;
			// The count is the full result size, not the rows on the current page.
			lblNum.Text = "(共:"+dv.Table.Rows.Count.ToString()+"人)";
			// The page index comes from session key "page", which MasterReviewPage also reads and
			// writes.
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["page"],"0").ToString());
			dv.Sort = ts.IsNull(this.Session["yxxwlw_bssort"],"").ToString();
			dgData.DataSource = dv;
			// If the stored index is past the last page of the new result, binding throws; the
			// catch moves to the last page and binds again.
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

		public string BuildSQL()
		{
			// Column 7 is hidden when only approved rows are listed; this happens as a side effect
			// of building the query.
			if(rdogg.Checked)
				dgData.Columns[7].Visible=false;
			else
				dgData.Columns[7].Visible=true;
			// Quotes doubled inside the SQL literal come out as single quotes in the generated
			// script. The name is HTML-escaped with & replaced first, so the entities added
			// afterwards are not escaped twice.
			string strSql=" select xh,'<a href=# onclick=javascript:window.open(''"+UrlBase+"/Degree/yxlwsq.aspx?studentid='+xh+'&Action=view'','''',''toolbar=no,scrollbar=yes;status=yes,resizable=yes'') >'+replace(replace(replace(xm,'&','&amp;'),'<','&lt;'),'>','&gt;')+'</a>' xm,zymc,yjfx,xwjb,dsxm,xsmc ";
			strSql+=" from yxlwsqb  where xwjb='学历博士'";
			
			// The major filter applies only when a department is chosen.
			if(SearchYxZy1.yxValue!="")
			{
				strSql+=" and  xsmc='"+SearchYxZy1.yxText.Replace("'","''")+"'";
				if(SearchYxZy1.zyValue!="")
					strSql+=" and zymc='"+SearchYxZy1.zyText.Replace("'","''")+"'";
			}

			// The grade is matched against the first four characters of the student id, e.g. 2005
			// matches 20050123.
			if(GradeTextBox.Text.Trim()!="")
				strSql+=" and left(xh,4)='"+GradeTextBox.Text.Replace("'","''")+"'";

			if(StudentIdTextBox.Text.Trim()!="")
				strSql+=" and xh='"+StudentIdTextBox.Text.Replace("'","''")+"'";

			// rdogg selects approved rows (status 1) and rdowgg pending rows (status 0); with
			// neither checked, no status filter is applied.
			if(rdogg.Checked)
				strSql+=" and status='1' ";

			if(rdowgg.Checked) 
				strSql+=" and status='0' ";
			
			return strSql;
		}
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["page"]=e.NewPageIndex;
			BindData();
		}
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have ItemIndex -1, so only data rows get the hover
			// colour.
			if(e.Item.ItemIndex >=0) 
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';"); 
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';"); 
			}
			LinkButton ltm;
			ltm =(LinkButton)e.Item.FindControl("LinkButton1");
			// Returning false from the confirm cancels the postback, so the update runs only when
			// the user agrees.
			if (ltm!=null)
				ltm.Attributes.Add("onclick","return confirm('确定要审核通过吗?')");
		}
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clicking the same column twice switches to descending: "xh" becomes "xh desc". A
			// third click compares "xh desc" with "xh", finds no match and goes back to "xh".
			if(ts.IsNull(this.Session["yxxwlw_bssort"],"").ToString()==e.SortExpression)
				this.Session["yxxwlw_bssort"] =e.SortExpression+" desc";
			else
				this.Session["yxxwlw_bssort"] =e.SortExpression;
			BindData();
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// A new query drops the saved sort order.
			this.Session["yxxwlw_bssort"]=null;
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
			this.rdogg.CheckedChanged += new System.EventHandler(this.rdogg_CheckedChanged);
			this.rdowgg.CheckedChanged += new System.EventHandler(this.rdowgg_CheckedChanged);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void rdogg_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void rdowgg_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The first cell of the row is taken as the student id whose application is marked
			// approved.
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,
				" update yxlwsqb set status='1' where xh='"+e.Item.Cells[0].Text.Replace("'","''")+"'");
			BindData();
		}


	}
}
