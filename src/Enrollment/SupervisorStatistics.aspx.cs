/*
 * Lists supervisors from xk_dsxx with gender text, unit name and a count of xj rows sharing their
 * dsbh. The list can be filtered by unit (drossyx) and by supervisor. Choosing a unit refills the
 * supervisor list, and the query button rebinds the grid. The page index and sort expression live
 * in the session keys "page" and "dssdxstjsort" and are reapplied on every bind.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using GmisData;
using LogicLayer;

namespace Gmis.Enrollment
{
	public class SupervisorStatistics : PageBase
	{
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.DropDownList SupervisorDropDown;
		protected System.Web.UI.WebControls.DropDownList drossyx;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.Page.IsPostBack)
			{
				this.BindDrop();
				this.BindData();
			}
		}

		private void BindDrop()
		{
			// No empty item is added, so unless the markup supplies one, a unit is selected and
			// the first grid is already filtered by it.
			this.drossyx.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select xsbh,xsmc from py_xs");
			drossyx.DataTextField="xsmc";
			drossyx.DataValueField="xsbh";
			drossyx.DataBind();
		}
		private void BindData()
		{
			DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BindSql()).Tables[0];
			
			// Defaults to page 0 when the session holds no index.
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["page"],"0").ToString());
			dt.DefaultView.Sort=ts.IsNull(Session["dssdxstjsort"],"").ToString();
			this.dgData.DataSource=dt;
			// A stored index past the end makes DataBind throw. The retry jumps to the last page;
			// for example, index 5 with a new filter giving 2 pages shows index 1.
			try
			{this.dgData.DataBind();}
			catch
			{
				this.dgData.CurrentPageIndex=this.dgData.PageCount-1; 
				this.dgData.DataBind();
			}
			
		}
		private string BindSql()
		{
			// xbm '1' and '2' map to the two gender labels; any other value gives NULL.
			string strSql = "select a.dsbh,a.dsxm,case a.xbm when '1' then '男' when '2' then '女' end xb,";
			// The left join keeps supervisors with no matching unit. "where 1=1" lets each filter
			// be appended with "and".
			strSql=strSql + " b.xsmc,sdxs=(select count(dsbh) from xj where a.dsbh=xj.dsbh) from xk_dsxx a left join py_xs b on a.yxsh=b.xsbh where 1=1";
			if(drossyx.SelectedValue!="")
				strSql = strSql + " and b.xsbh='" + drossyx.SelectedValue.Replace("'", "''") +"'";
			if(SupervisorDropDown.SelectedValue!="")
				strSql = strSql + " and a.dsbh='" + SupervisorDropDown.SelectedValue.Replace("'", "''") +"'";
			return strSql;
			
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
			this.drossyx.SelectedIndexChanged += new System.EventHandler(this.drossyx_SelectedIndexChanged);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		
		#endregion

		private void drossyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Rebuilds the supervisor list for the chosen unit only; the grid is not rebound here.
			string strSql="select dsbh,dsxm from xk_dsxx where yxsh='"+drossyx.SelectedValue.Replace("'", "''")+"'";
			SupervisorDropDown.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strSql);
			SupervisorDropDown.DataTextField="dsxm";
			SupervisorDropDown.DataValueField="dsbh";
			SupervisorDropDown.DataBind();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex >= 0) 
			{ 
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';"); 
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';"); 
			} 
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clicking the same column again switches to " desc". A third click compares "x desc"
			// with "x", finds them unequal, and returns to ascending.
			if(ts.IsNull(Session["dssdxstjsort"],"").ToString()==e.SortExpression)
				Session["dssdxstjsort"]=e.SortExpression + " desc";
			else
				Session["dssdxstjsort"]=e.SortExpression;
			this.BindData();
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["page"] = e.NewPageIndex;
			this.BindData();
		}



		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.BindData();
		}
}
}
