/*
 * Reports, per course, the highest, lowest and average grade for students whose xsfl starts with
 * '2', narrowed by the term and yx pickers. Page_Load fills the pickers once and binds once. After
 * that, every paging, sorting, query or refresh handler first writes the page number or sort
 * expression to session keys prefixed zyxws_kcpjcjcx. It then calls BindData, which rebuilds the
 * whole view from a fresh query.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;

namespace Gmis.Grades
{
	/// <summary>
	/// zyxws_kcpjcjcx 的摘要说明。
	/// </summary>
	public class zyxws_kcpjcjcx : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected Gmis.SearchYx SearchYx1;
		/// <summary>
		/// Page numbers here are one-based, and BindData derives the grid's zero-based index from
		/// the same stored number.
		/// </summary>
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected Gmis.searchterm searchterm1;
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
			{
				BindDrop();
				BindData();
			}
		}
		private void BindDrop()
		{
			searchterm1.BindDrop(false);
			SearchYx1.BindDrop(false);
		}
		/// <summary>
		/// 绑定数据到列表中
		/// </summary>
		private void BindData()
		{
			DataView objds;
			// The query runs again on every bind, and the DataView lets the session sort apply
			// without changing the SQL.
			objds=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL()).Tables[0].DefaultView;
			lblNum.Text="(共:"+objds.Table.Rows.Count.ToString()+"人)";
			pager.PageSize=14;
			pager.RecordCount=objds.Count;
			pager.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["zyxws_kcpjcjcxpage"],"1").ToString());
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";
			// The grid index is the stored pager number minus one, so a stored 3 shows grid page
			// 2, which is the third page.
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["zyxws_kcpjcjcxpage"],"1").ToString())-1;
			objds.Sort=ts.IsNull(this.Session["zyxws_kcpjcjcxsort"],"").ToString();
			dgData.DataSource=objds;
			// A stored page past the end, for example after a narrower query, makes the bind
			// throw. The catch moves to the grid's last page and binds once more, and a second
			// failure is not caught.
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
			string strsql;
			strsql="select a.kcbh,b.kcmc,convert(decimal,max(a.cj)) zdcj,";
			strsql+="convert(decimal,min(a.cj))zxcj,convert(decimal,avg(cj)) pjcj from py_cj a";
			strsql+=" join py_kc b on a.kcbh=b.kcbh left join xj on a.xh=xj.xh where xj.xsfl like '2%'";
			// An empty picker value adds no condition, and quotes in picked values are doubled
			// before they go inside the SQL literal.
			if(searchterm1.termValue!="")
				strsql+=" and a.termcode='"+searchterm1.termValue.Replace("'","''")+"'";
			if(SearchYx1.yxValue!="")
				strsql+="and b.yxsh='"+SearchYx1.yxValue.Replace("'","''")+"'";
			// Grades of zero or below are dropped before grouping, so they affect neither the
			// extremes nor the average.
			strsql+=" and cj>0";
			strsql+=" group by a.kcbh,b.kcmc";
			return strsql;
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
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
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

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			this.Session["zyxws_kcpjcjcxpage"]=e.NewPageIndex;
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");			
			}
		}
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clicking the same column twice switches to descending. A third click finds "col
			// desc" in session, which no longer matches, so the sort returns to ascending.
			if(ts.IsNull(this.Session["zyxws_kcpjcjcxsort"],"").ToString()==e.SortExpression)
				this.Session["zyxws_kcpjcjcxsort"]=e.SortExpression+" desc";
			else
				this.Session["zyxws_kcpjcjcxsort"]=e.SortExpression;
			BindData();
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			this.Session["zyxws_kcpjcjcxpage"]=e.NewPageIndex;
			BindData();
		}




	}
}
