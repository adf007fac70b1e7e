/*
 * Shows the xk_xkxx records for the department chosen in the SearchYx1 control, 15 per page. An
 * AspNetPager and the DataGrid's own paging both write the current page to
 * Session["zdxkjbxx_page"]. Column sorting toggles Session["zdxkjbxx_sort"]. BindData rebuilds the
 * query through BuildSQL on every request and reapplies both session values.
 */
using System;
using System.ComponentModel;
using System.Data;
using GmisData;
using LogicLayer;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;

namespace Gmis.DesignatedCourses
{
	/// <summary>
	///       zdxkjbxxSearch 的摘要说明。
	/// </summary>
	public class zdxkjbxxSearch : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected SearchYx SearchYx1;
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected Wuqi.Webdiyer.AspNetPager pager;
	
		#region Page_Load
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!IsPostBack)
			{
				SearchYx1.BindDrop(true);
			}
			// Binding runs on every request, including postbacks. Page_Load fires before the
			// pager, sort and search events, so those handlers bind a second time with their
			// updated session values.
			BindData();
		}
			
		#endregion

		#region 绑定数据
		private void BindData()
		{
			string sql=BuildSQL();
			DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sql).Tables[0].DefaultView;
			lblNum.Text="(共:"+dv.Table.Rows.Count+"条记录)";
			// The page size is set before RecordCount so that the pager's PageCount is computed
			// from 15-row pages.
			pager.PageSize=15;
			pager.RecordCount=dv.Count;
			// The pager's index is 1-based and defaults to 1.
			pager.CurrentPageIndex=int.Parse(ts.IsNull(Session["zdxkjbxx_page"],"1").ToString());
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount+"</b></font>";
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex+"</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize+"</b></font>条记录";

			// The grid is 0-based, so the same stored value is reduced by one. For example, a
			// stored 3 shows grid page 2.
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["zdxkjbxx_page"],"1").ToString())-1;

			// A non-empty sort here overrides the query's ORDER BY id. An empty string keeps the
			// query order.
			dv.Sort=ts.IsNull(Session["zdxkjbxx_sort"],"").ToString();
			dgData.DataSource=dv;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// If the stored page exceeds the grid's page count, DataBind throws and the grid
				// binds to its last page instead.
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
		}
		#endregion 

		//构造查询语句
		public string BuildSQL()
		{
			// The yx column is the department name, looked up in py_xs by matching xsbh to the
			// row's yxsh. "where 1=1" lets each filter be appended starting with " and".
			string sql="select id,xkdm,xkmc,yx=(select xsmc from py_xs where xsbh=xk_xkxx.yxsh),xklb,Xgyjxkmc,pc,fwh,sqs,zqjcbg,qmjcbg from xk_xkxx where 1=1";
			// Concatenating with "" turns a null yxValue into an empty string before Replace runs.
			// Doubled quotes keep the value inside the literal.
			sql+=" and yxsh='"+(""+SearchYx1.yxValue).Replace("'","''")+"'";
			
			//排序
			sql+=" order by id";    
			return sql;			
		}

		#region WebControl 事件定义
		override protected void OnInit(EventArgs e)			
		{
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}


		#endregion 

		#region dgData事件
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			//记录返回当前页面
			Session["zdxkjbxx_page"]=e.NewPageIndex;
			//绑定数据
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex>=0)
			{
				//更改光亮显示
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");

			}			
				
		}

		/// <summary>
		/// Clicking the same column twice sorts it descending. A third click finds "xkdm desc"
		/// stored, which does not equal "xkdm", so the sort returns to ascending.
		/// </summary>
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			//排序
			if (ts.IsNull(Session["zdxkjbxx_sort"],"").ToString()==e.SortExpression) 
				Session["zdxkjbxx_sort"]=e.SortExpression+" desc";
			else
				Session["zdxkjbxx_sort"]=e.SortExpression;
			//绑定数据
			BindData();
		}

		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		/// <summary>
		/// The pager's NewPageIndex is stored as given. BindData reads it as a 1-based pager index
		/// and subtracts one for the grid.
		/// </summary>
		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			//记录返回当前页面
			Session["zdxkjbxx_page"]=e.NewPageIndex;
			//绑定数据
			BindData();
		}
		#endregion
	}
}
