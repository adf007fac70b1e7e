/*
 * Lists, for each course, the highest, lowest and average score in py_cj. Only positive scores
 * count, only for students whose xj.xsfl starts with 1, and the list can be limited to one term
 * and one faculty. BindData builds the query with BuildSQL, binds it to dgData and sets up the
 * external pager. Both controls share the one-based page kept in session under kcpjcjcxpage, and
 * the sort expression under kcpjcjcxsort.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using Nsoft.Common;
using GmisData;
using LogicLayer;
using Wuqi.Webdiyer;


namespace Gmis.Grades
{
	public class CourseAverageQueryPage : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected searchterm searchterm1;
		protected SearchYx SearchYx1;
		protected AspNetPager pager;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
			if (!Page.IsPostBack)
			{
				BindDrop();
				BindData();
			}
		}
		#region 绑定各下拉列表
		private void BindDrop()
		{
			searchterm1.BindDrop(false);
			SearchYx1.BindDrop(false);

		}
		#endregion
		//绑定
		private void BindData()
		{
			SqlParameter[] pp=new SqlParameter[2];
			pp[0]=new SqlParameter("@termcode",SqlDbType.NVarChar);
			pp[0].Value=searchterm1.termValue;
			pp[1]=new SqlParameter("@yxsh",SqlDbType.NVarChar);
			pp[1].Value=SearchYx1.yxValue;
			// Both parameters are always passed, but BuildSQL refers to each one only when its
			// filter is non-empty.
			DataView tb = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL(),pp).Tables[0].DefaultView;
			this.lblNum.Text = "(共:"+tb.Table.Rows.Count.ToString()+"人)";
			this.pager.PageSize = 14;
			this.pager.RecordCount = tb.Count;
			// Session holds a one-based page; dgData_PageIndexChanged adds one to the grid's
			// zero-based index to match, and the grid line below subtracts it again.
			this.pager.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["kcpjcjcxpage"],"1").ToString());
			this.pager.CustomInfoText="记录总数：<font color='blue'><b>"+this.pager.RecordCount.ToString()+"</b></font>";
			this.pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+this.pager.PageCount.ToString()+"</b></font>";
			this.pager.CustomInfoText+=" 当前页：<font color='red'><b>"+this.pager.CurrentPageIndex.ToString()+"</b></font>";
			this.pager.CustomInfoText+=" 每页：<font color='blue'><b>"+this.pager.PageSize.ToString()+"</b></font>条记录";			

			//绑定
			this.dgData.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["kcpjcjcxpage"],"1").ToString())-1;
			tb.Sort=ts.IsNull(this.Session["kcpjcjcxsort"],"").ToString();
			dgData.PageSize=int.Parse(sPageSize);
			dgData.DataSource = tb;
			try
			{
				dgData.DataBind();
			}
			catch 
			{
				// If the stored page no longer exists, DataBind throws and the grid falls back to
				// its last page.
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
		}
		public string BuildSQL()
		{
			// convert(decimal, …) has scale 0 by default, so the maximum, minimum and average come
			// back as whole numbers.
			string strSql="select a.kcbh,b.kcmc,convert(decimal,max(a.cj)) zdcj,";
			strSql+="convert(decimal,min(a.cj))zxcj,convert(decimal,avg(cj)) pjcj from py_cj a";
			// The WHERE test on xj.xsfl drops score rows with no matching xj student, so this left
			// join acts as an inner join.
			strSql+=" join py_kc b on a.kcbh=b.kcbh left join xj on a.xh=xj.xh where xj.xsfl like '1%'";
			if(searchterm1.termValue!="") {strSql+=" and a.termcode=@termcode";}
			if(SearchYx1.yxValue!="") {strSql+=" and b.yxsh=@yxsh";}
			// Zero, negative and null scores are left out of all three figures.
			strSql+=" and cj>0";
			strSql+=" group by a.kcbh,b.kcmc";
			return strSql;
		}				
#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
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
			this.Session["kcpjcjcxpage"]=e.NewPageIndex+1;
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have a negative ItemIndex, so only data rows get the
			// hover highlight.
			if (e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// A second click on the same column sorts descending. A third click finds 'kcbh desc'
			// unequal to 'kcbh' and goes back to ascending.
			if (ts.IsNull(this.Session["kcpjcjcxsort"],"").ToString()==e.SortExpression)
			{
				this.Session["kcpjcjcxsort"] = e.SortExpression +" desc";
			}
			else
			{
				this.Session["kcpjcjcxsort"] = e.SortExpression;
			}
			BindData();		
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// The pager's index is already one-based, so it is stored as is.
			this.Session["kcpjcjcxpage"]=e.NewPageIndex ;
			BindData();
		}		
	}
}
