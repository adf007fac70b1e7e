/*
 * Lists the records in xk_ssdssqb_jbxx for one chosen application year, in a paged DataGrid,
 * keeping those whose status is '1' and that are not yet approved. BindDrop fills the year list
 * from the stored dates, and BindData runs BuildSQL with the selected year, restoring the page
 * from Session["page"]. Each row's LinkButton1 asks for confirmation. The grid's update command
 * then sets status to '0', which drops the row from this list when the grid is rebound.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using GmisData;
using Nsoft.Common;
namespace Gmis.ProjectApplication.SummaryPrint
{
	public class ssdssqbxwhsc : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.DropDownList drpnd;
		protected System.Web.UI.WebControls.Label lblNum;   
		///	<summary>
		///	页面初始化事件
		///	</summary>	
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				BindDrop();
				BindData();
			}
		}
		//绑定年份下拉菜单
		private void BindDrop()
		{
			// Style 120 writes a date as yyyy-mm-dd, so the first four characters are the year;
			// newest years come first, so the default selection is the latest year.
			drpnd.DataSource = ( SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text,"select distinct convert(varchar(4),sqrq,120) nd from xk_ssdssqb_jbxx order by nd desc"));
			drpnd.DataTextField ="nd";
			drpnd.DataValueField = "nd";
			drpnd.DataBind();
		}
		//根据分委会年份绑定数据
		private void BindData()
		{
			DataView dv =(SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text , BuildSQL(), new SqlParameter("@nd", drpnd.SelectedValue)) ).Tables[0].DefaultView;
			lblNum.Text="(共:"+dv.Table.Rows.Count.ToString()+"人)";
			// Session["page"] may hold a page number from a larger result; when it is past the
			// last page, DataBind throws and the catch moves to the final page.
			dgData.CurrentPageIndex = int.Parse(ts.IsNull(Session["page"],"0").ToString());
			dgData.DataSource = (dv);
			try
			{
				dgData.DataBind();
			}catch{
				dgData.CurrentPageIndex = dgData.PageCount-1;
				dgData.DataBind();
			}
		}
		//拼SQL串
		public  string BuildSQL()
		{
			string sql = "select a.fwhbjty,a.fwhbjbty,a.fwhbjqq,a.fwhbjrs,a.userid,a.xm,xsmc=(select xsmc from py_xs where xsbh=a.dw) ,convert(varchar(10),sqrq,120) sqrq,a.sqxkzymc,";
			// An xbm of '1' maps to 男, and any other value, including null, maps to 女.
			sql +="case a.xbm when '1' then '男' else '女' end xb,xw=(select xw from dm_zgxw where xwm=a.zgxw)";
			sql +="from xk_ssdssqb_jbxx a ";
			// @nd is compared with the same four-character year that fills drpnd, so each year
			// listed matches its own rows.
			sql = sql + " where isnull(a.pzzt,'0')<>'1' and convert(varchar(4),sqrq,120)=@nd and isnull(status,'0')='1' order by a.dw,a.sqxkzydm,sqrq";
			return sql;
		}
		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
		{
			//
			// 设计器支持所必需的
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		///	<summary>
		///	设计器支持所需的方法 - 不要使用代码编辑器修改
		///	此方法的内容。
		///	</summary>
		private void InitializeComponent()
		{
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			Session["page"] = e.NewPageIndex;
			this.BindData();
		}
		#region DataGrid祥细函数
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{ 
			// Header, footer and pager items have ItemIndex -1, so only data rows get the hover
			// colors.
			if (e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
			}

			//撤消按钮增加提示
			LinkButton button = (LinkButton)e.Item.FindControl("LinkButton1");
			if(button!=null)
			{
				button.Attributes.Add("onclick", "return confirm('打回后，需要分委会重新审核，确定吗？')");
			}
		}
		private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
		{
			// Clicking the same column twice in a row stores the expression with desc appended; a
			// third click no longer matches and resets it to ascending.
			if(ts.IsNull(Session["ssdssqbxwhscsort"],"").ToString()==e.SortExpression) Session["ssdssqbxwhscsort"]=e.SortExpression+ " desc";
			else Session["ssdssqbxwhscsort"]=e.SortExpression;
			BindData();
		}
		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}
		//撤消操作
		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{				  
			// DataKeys is indexed by the row's position on the current page, and its key is used
			// as the userid to update.
			string userid =  dgData.DataKeys[e.Item.ItemIndex].ToString();
			try { 
				SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(),CommandType.Text,"update xk_ssdssqb_jbxx set status='0' where userid=@userid",new SqlParameter("@userid",userid)); 
				BindData();
			}catch{}
		}
		#endregion
	}
}
