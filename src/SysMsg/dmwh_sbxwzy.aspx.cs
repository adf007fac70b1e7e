/*
 * Lists the rows of xk_sbxwzy joined to the category names in xk_gclydm, with an optional category
 * filter, sorting and paging. BindDrop must run before BindData because BuildSQL reads the
 * dropdown's selected value. Sort order and page index live in the session, so every rebind from
 * query, refresh, sort, page change or delete keeps them. Adding opens the edit page, and deleting
 * goes through the XK_SBXWZY logic object.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using GmisData;
using Nsoft.Common;
using LogicLayer;

namespace Gmis.SysMsg
{
	/// <summary>
	/// dmwh_sbxwzy 的摘要说明。
	/// </summary>
	public class dmwh_sbxwzy : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.DropDownList drplylb;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
	
		#region Page_Load
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				BindDrop();
				BindData();
			}
		}
		#endregion

		#region 绑定列表
		private void BindDrop()
		{   
			DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from xk_gclydm  order by dm").Tables[0].DefaultView;
			drplylb.DataSource = dv;
			drplylb.DataTextField="dmmc";
			drplylb.DataValueField="dm";
			drplylb.DataBind();
			// The placeholder's empty value is what tells BuildSQL to leave out the category
			// filter.
			drplylb.Items.Insert(0,new ListItem("--请选择--",""));
		}

		private void BindData()
		{
			DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL()).Tables[0].DefaultView;		
			// The count is the number of rows returned by the filtered query, not the size of the
			// table.
			lblNum.Text = "(共:" + dv.Table.Rows.Count.ToString() + "条记录)";
			dgData.CurrentPageIndex = int.Parse(ts.IsNull(Session["page"],"0").ToString());
			// An empty sort string leaves the view in query order.
			dv.Sort = ts.IsNull(Session["dmwh_sbxwzysort"],"").ToString();
			dgData.DataSource = dv;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// If the stored page is beyond the new page count, for example after filtering
				// down to fewer rows, binding fails and the grid drops to the last page.
				dgData.CurrentPageIndex = dgData.PageCount-1;
				dgData.DataBind();
			}
		}

		public string BuildSQL()
		{
			// The inner join drops rows whose lbdm has no match in xk_gclydm, and the category
			// name is aliased as lbmc.
			string sql="select a.xwzydm,a.xwzymc,a.jc,a.ywmc,a.jwzydm,b.dmmc lbmc,a.xz from xk_sbxwzy a, xk_gclydm b where a.lbdm=b.dm";
			if (drplylb.SelectedValue!="")
				sql =sql + " and lbdm='"+drplylb.SelectedValue.Replace("'","''")+"'";
			return sql;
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

		#region 刷新按钮
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}
		#endregion
		
		#region 增加按钮
		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("dmwh_sbxwzyedit.aspx");
		}
		#endregion
		
		#region 定义 Datagrid 的 翻页
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["page"] = e.NewPageIndex;
			BindData();	
		}
		#endregion

		#region 定义 Datagrid 的 ItemCreated事件
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemIndex >= 0) 
			{ 
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';"); 
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';"); 
			}

			LinkButton btn= (LinkButton)e.Item.FindControl("LinkButton1"); 
			if( btn!= null) 
				btn.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')"); //删除时确认 
		}
		#endregion	

		#region DataGrid的ItemCommand事件
		private void dgData_DeleteCommand(object source, DataGridCommandEventArgs e)
		{
			// The key comes from DataKeys at the clicked row's position on the current page.
			string sID = dgData.DataKeys[e.Item.ItemIndex].ToString();
			xk_sbxwzy.Delete(sID);
			BindData();
		}

		private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e) 
		{
			// Clicking the same column twice switches to descending. For example, "xwzydm", then
			// "xwzydm desc", and a third click compares "xwzydm desc" with "xwzydm", finds no
			// match and goes back to ascending.
			if (ts.IsNull(Session["dmwh_sbxwzysort"],"").ToString() == e.SortExpression)
				Session["dmwh_sbxwzysort"] = e.SortExpression + " desc";
			else
				Session["dmwh_sbxwzysort"] = e.SortExpression;
			BindData();
		}
		#endregion	
		/// <summary>
		/// A single logic-layer instance is created per page object and is used only for deletes.
		/// </summary>
		private XK_SBXWZY xk_sbxwzy=new XK_SBXWZY();

		#region 查询按钮的Click事件
		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();	
		}
		#endregion
	}
}
