/*
 * Lists xj_dblwxxb rows joined to table xj in a paged, sortable grid and lets each row be edited
 * or deleted. Rows are filtered by the SearchYx1 selection, a student id and a defense date range.
 * BindData uses BuildSQL and BuildParameters as a pair: each adds its condition or parameter under
 * the same test, so placeholders and parameters stay in step. The page number and sort expression
 * are kept in session across postbacks. Delete is refused once xw_lwdbxx has a row for the xh, and
 * Update redirects to one of two edit pages chosen by the last character of xj.xsfl.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;


namespace Gmis.Degree
{
	public class Edit_lwdbxx : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.TextBox StudentIdBox;
		protected System.Web.UI.WebControls.TextBox DefenseDateFromBox;
		protected System.Web.UI.WebControls.TextBox DefenseDateToBox;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected SearchYx SearchYx1;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!this.Page.IsPostBack)
			{
				// SearchYx1 is bound first because BuildSQL and BuildParameters read its yxValue.
				BindDrop();
				BindData();
			}
		}
		private void BindDrop()
		{
			SearchYx1.BindDrop(true);
		}
		
		private void BindData()
		{
			System.Data.DataTable dt=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,BuildSQL(),BuildParameters()).Tables[0];
			lblNum.Text="(共"+dt.Rows.Count.ToString()+"条)";
			pager.PageSize=15;
			pager.RecordCount=dt.Rows.Count;
			// The session page is 1-based like the pager, so the DataGrid index below subtracts
			// one.
			pager.CurrentPageIndex=int.Parse(ts.IsNull(Session["edit_lwdbxxpage"],"1").ToString());
			pager.CustomInfoText="记录总数："+"<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>"+" 总页数："+"<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>"+" 当前页："+"<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>"+" 每页："+"<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["edit_lwdbxxpage"],"1").ToString())-1;
			dt.DefaultView.Sort=ts.IsNull(Session["xsdblwxsort"],"").ToString(); 
			dgData.DataSource=dt.DefaultView;
			// If the stored page lies beyond the new page count, DataBind throws and the grid is
			// rebound on its last page.
			try{dgData.DataBind();}catch{dgData.CurrentPageIndex=dgData.PageCount-1;dgData.DataBind();}
		}

		public string BuildSQL()
		{
			// Every optional filter below is appended to this base query as one more "and"
			// condition.
			string sql="select b.xh,b.xm,yxmc=(select xsmc from py_xs where xsbh=b.yxsh),a.lwtm,a.dbdd from xj_dblwxxb a,xj b where a.xh=b.xh and 1=1";
			if(this.SearchYx1.yxValue!="")
				sql=sql+" and b.yxsh=@yxsh";
			if(StudentIdBox.Text.Trim()!="")
				sql=sql+" and a.xh=@xh";
			// The end date only counts when there is a start date. A start date alone gives an
			// exact lwdbrq match, both dates give an inclusive between, and an end date alone is
			// ignored.
			if(DefenseDateFromBox.Text.Trim()!="")
			{
				if(DefenseDateToBox.Text.Trim()=="")
					sql +=" and lwdbrq=@dbrq";
				else
					sql=sql+" and lwdbrq between @dbrq and @dbrq1";
			}
			return sql;
		}

		private SqlParameter[] BuildParameters()
		{
			// Parameters are added under the same tests as in BuildSQL, so only placeholders
			// present in the SQL are supplied; with only a start date, for example, the array
			// holds just @dbrq.
			ArrayList list=new ArrayList();
			if(this.SearchYx1.yxValue!="")
				list.Add(new SqlParameter("@yxsh",this.SearchYx1.yxValue));
			if(StudentIdBox.Text.Trim()!="")
				list.Add(new SqlParameter("@xh",StudentIdBox.Text));
			if(DefenseDateFromBox.Text.Trim()!="")
			{
				list.Add(new SqlParameter("@dbrq",DefenseDateFromBox.Text));
				if(DefenseDateToBox.Text.Trim()!="")
					list.Add(new SqlParameter("@dbrq1",DefenseDateToBox.Text));
			}
			return (SqlParameter[])list.ToArray(typeof(SqlParameter));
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
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.UpdateCommand+=new DataGridCommandEventHandler(dgData_UpdateCommand);
			this.dgData.DeleteCommand+=new DataGridCommandEventHandler(dgData_DeleteCommand);
			this.pager.PageChanged+=new Wuqi.Webdiyer.PageChangedEventHandler(pager_PageChanged);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["edit_lwdbxxpage"]=e.NewPageIndex+1;
			BindData();
		}
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");				
			}
			 
			// FindControl returns null for items without a LinkButton2, such as the header. In
			// data rows the confirm dialog cancels the delete postback when the user declines.
			LinkButton deletebtn=(LinkButton)e.Item.FindControl("LinkButton2");  
			if (deletebtn!=null)  
				deletebtn.Attributes.Add("onclick","return confirm('是否确定删除该记录，确定吗?')");
		}
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			if(ts.IsNull(Session["xsdblwxsort"],"").ToString()==e.SortExpression)
				Session["xsdblwxsort"]=e.SortExpression+" desc";
			else
				Session["xsdblwxsort"]=e.SortExpression;
			BindData();
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Cells[1].Text serves as the xh key here and in the update handler. If xw_lwdbxx has
			// any row for it, an alert is written and nothing is deleted or rebound; otherwise
			// every xj_dblwxxb row for that xh is removed.
			if(GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(),CommandType.Text,"select count(*) from xw_lwdbxx where xh=@xh",new SqlParameter[]{new SqlParameter("@xh",e.Item.Cells[1].Text)}).ToString()!="0")
				Response.Write("<SCRIPT>alert('该学生已提交答辩讨论结果，答辩申请信息不可以删除！')</SCRIPT>");
			else
			{
				GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(),CommandType.Text,"delete from xj_dblwxxb where xh=@xh",new SqlParameter[]{new SqlParameter("@xh",e.Item.Cells[1].Text)});
				BindData();
			}
		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The last character of xj.xsfl picks the edit page: "0" or "2" go to
			// EditdbxxInfo.aspx and any other value goes to EditdbxxInfo_bs.aspx. The same query
			// runs once for each comparison.
			if(ts.IsNull(GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(),CommandType.Text,"select right(xsfl,1) from xj where xh=@xh",new SqlParameter[]{new SqlParameter("@xh",e.Item.Cells[1].Text)}),"").ToString()=="0"||ts.IsNull(GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(),CommandType.Text,"select right(xsfl,1) from xj where xh=@xh",new SqlParameter[]{new SqlParameter("@xh",e.Item.Cells[1].Text)}),"").ToString()=="2")
				Response.Redirect("EditdbxxInfo.aspx?xh="+e.Item.Cells[1].Text+"&user=gly");
			else
				Response.Redirect("EditdbxxInfo_bs.aspx?xh="+e.Item.Cells[1].Text+"&user=gly");
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// The value is stored without adjustment, unlike in the DataGrid handler, because
			// BindData feeds it straight back into pager.CurrentPageIndex.
			Session["edit_lwdbxxpage"]=e.NewPageIndex;
			this.BindData();
		}
	}
}
