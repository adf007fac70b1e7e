/*
 * Lists publication records with b.lxm='6' in a paged, sortable DataGrid, filtered by date range
 * and keyword. Every handler ends in BindData, which fetches rows through PublishInfo.GetList
 * using the condition string from BuildSQL. It then applies the page index and sort kept in
 * session under page and fbrcxxlistfosort. Paging and sorting update those session keys before
 * rebinding. Delete removes a row by its DataKeys ID and rebinds, and the add button redirects to
 * the add page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using LogicLayer;
using Nsoft.Common;

namespace Gmis.Publication
{
	public class PublishListPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox txtFDate;
		protected System.Web.UI.WebControls.TextBox txtTDate;
		protected System.Web.UI.WebControls.DropDownList dropKeyword;
		protected System.Web.UI.WebControls.TextBox txtKeyword;
		protected System.Web.UI.WebControls.Label lblRightID;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		Tools ts=new Tools();
		PublishInfo _publishInfo=new PublishInfo();

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!this.Page.IsPostBack)
				BindData();	
		}
		#region 绑定数据
		private void BindData()
		{
			// BuildSQL returns only conditions, each beginning with and, not a full query.
			DataView dv=_publishInfo.GetList(BuildSQL()).Tables[0].DefaultView;
			
			// A missing session value gives page 0; the key name page is not specific to this
			// page.
			dgData.CurrentPageIndex=Int32.Parse(ts.IsNull(Session["page"],"0").ToString());
			// An empty sort string leaves the view in query order.
			dv.Sort = ts.IsNull(Session["fbrcxxlistfosort"],"").ToString();
			
			dgData.DataSource=dv;
			// If the stored page index is past the last page, DataBind throws. For example, index
			// 4 after a filter leaves 3 pages: the catch moves to PageCount - 1 = 2 and binds
			// again.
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
		#endregion

		//转义SQL字符串中的单引号
		private static string SqlText(string s)
		{
			return s==null?"":s.Replace("'","''");
		}

		#region 组合查询语句
		public string BuildSQL()
		{
			string SQL="";
			// The date range applies only when both boxes are filled; one box alone is ignored.
			if(txtFDate.Text!="" && txtTDate.Text!="" )
				SQL=SQL+"and fbrq between '"+SqlText(this.txtFDate.Text)+"' and '"+SqlText(this.txtTDate.Text)+"'";
			// Dropdown value 1 searches bt and any other value searches xxnr. The keyword is
			// trimmed and wrapped in % for a contains match.
			if(txtKeyword.Text!="")
				if(dropKeyword.SelectedValue=="1")
					SQL=SQL+" and bt like '%"+SqlText(this.txtKeyword.Text.Trim())+"%'";
				else
					SQL=SQL+" and xxnr like '%"+SqlText(this.txtKeyword.Text.Trim())+"%'";
			
			// The lxm condition is always appended, so the string is never empty. For example,
			// keyword abc with option 1 gives " and bt like '%abc%' and b.lxm='6'".
			return SQL+" and b.lxm='6'";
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
		#region 刷新
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();	
		}
		#endregion

		#region 翻页
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["page"]=e.NewPageIndex;
			BindData();
		}
		#endregion
		#region ItemCreated 设置鼠标特效和删除提示
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// 动态添加鼠标指向和离开改变背景色,同时给某些列绑定事件脚本
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			
			// Rows without LinkButton1, such as the header, get no confirm; cancelling the confirm
			// stops the postback.
			LinkButton lb=(LinkButton)e.Item.FindControl("LinkButton1");
			if(lb!=null)
				lb.Attributes.Add("onclick", "return confirm('确定要删除该记录吗?')");
		}
		#endregion
		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// DataKeys is indexed by the item's position on the current page.
			string ID =dgData.DataKeys[e.Item.ItemIndex].ToString();
			_publishInfo.Delete(ID);
			BindData();
		}
		#region 列排序
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clicking the same column twice switches to descending. A third click compares
			// against "x desc", which differs, so it goes back to ascending.
			if(ts.IsNull(Session["fbrcxxlistfosort"],"").ToString()== e.SortExpression) 
				Session["fbrcxxlistfosort"]=e.SortExpression + " desc";
			else
				Session["fbrcxxlistfosort"]=e.SortExpression;		
			BindData();
		}
		#endregion

		#region 查询
		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}
		#endregion
		#region 增加
		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("PublishAddPage.aspx");
		}
		#endregion
	}
}
