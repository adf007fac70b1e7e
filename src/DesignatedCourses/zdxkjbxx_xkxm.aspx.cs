/*
 * Lists the projects of one key discipline in a paged grid and lets users refresh the list, open
 * the editor to add or change a row, or delete a row. Page_Load fills the discipline dropdown
 * once, and every handler then funnels into BindData, which queries by the selected discipline
 * through BuildSQL. The page number and sort expression are kept in session under
 * zdxkjbxx_xkxm_page and zdxkjbxx_xkxm_sort, so they survive the round trip to the editor and
 * back. For one particular school code in syspara, members of group 'js' see the list without the
 * add button and without one grid column.
 */
using System;
using System.Data; 
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using GmisData;
using LogicLayer;
using Wuqi.Webdiyer;
namespace Gmis.DesignatedCourses 
{
	/// <summary>
	///		重点学科项目列表
	/// </summary>
	public class zdxkjbxx_xkxm : PageBase  
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;		
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.ImageButton btnSearch;	
		protected System.Web.UI.WebControls.DropDownList drpzdxk;
		protected AspNetPager pager;
	
		private void Page_Load(object sender, System.EventArgs e)
		{

			if (!this.Page.IsPostBack)
			{
				// Runs only on first load so the selection survives postbacks in view state; the
				// placeholder is inserted after DataBind because binding clears the list's items.
				drpzdxk.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select id,xkmc from xk_xkxx order by id");
				drpzdxk.DataTextField="xkmc";
				drpzdxk.DataValueField="id";
				drpzdxk.DataBind();
				drpzdxk.Items.Insert(0,new ListItem("--请选择--",""));
				BindData();
				// Both conditions must hold: the school code read from syspara must equal this
				// exact value, and the logged-in user id from session, or an empty string if
				// absent, must appear at least once in group 'js'.
				if(ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xxdm from syspara"),"").ToString()=="10340" && 
					SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select count(*) from t_comm_useringroup where groupcode='js' and userid=@userid",
						new SqlParameter("@userid",ts.IsNull(Session["Gmis_LoginUserId"],"").ToString())).ToString()!="0" )
				{
					this.cmdAdd.Visible=false;
					// Column indexes are zero-based, so this hides the eleventh column; reordering
					// columns in the markup changes which one is hidden.
					this.dgData.Columns[10].Visible=false;
				}

			}
		}
		private void BindData()
		{
			DataView dv;
			// The dropdown value goes in as @xkdm; with the placeholder selected it is an empty
			// string, so only rows whose xkdm equals '' come back.
			dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL(),new SqlParameter("@xkdm",this.drpzdxk.SelectedValue)).Tables[0].DefaultView;
			this.lblNum.Text="(共:"+dv.Table.Rows.Count+"条记录)";
			this.pager.PageSize=15;
			// The pager derives its page count from this; for example 31 rows at 15 per page gives
			// 3 pages.
			this.pager.RecordCount = dv.Count;		
			// Session holds a 1-based page number and defaults to 1 when nothing is stored.
			this.pager.CurrentPageIndex=int.Parse(ts.IsNull(Session["zdxkjbxx_xkxm_page"],"1").ToString());
			this.pager.CustomInfoText="记录总数："+"<font color='blue'><b>"+this.pager.RecordCount+"</b></font>"+" 总页数：";
			this.pager.CustomInfoText+="<font color='blue'><b>"+this.pager.PageCount+"</b></font>"+" 当前页：";
			this.pager.CustomInfoText+="<font color='red'><b>"+this.pager.CurrentPageIndex+"</b></font>";
			this.pager.CustomInfoText+=" 每页：<font color='blue'><b>"+this.pager.PageSize+"</b></font>"+"条记录";
			// The grid index is zero-based, so stored page 2 becomes index 1.
			this.dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["zdxkjbxx_xkxm_page"],"1").ToString())-1;
			// An empty sort expression leaves rows in the query's order by id.
			dv.Sort =ts.IsNull(Session["zdxkjbxx_xkxm_sort"],"").ToString();
			dgData.DataSource = dv;	
		    // If the stored page lies past the end, for example after deleting the only row of the
		    // last page, binding throws and the grid retries at PageCount minus one.
		    try{
			  	dgData.DataBind();
			}catch{
				dgData.CurrentPageIndex =this.dgData.PageCount -1;
				dgData.DataBind();
			}		
 		}

		public string BuildSQL()
		{
			string strSql="select id,xmpzh,xmmc,xmfzr,fzrszdw,qsn,";
			// Only sfjt = '1' shows as 是; any other value, including NULL, falls to the else
			// branch and shows 否.
			strSql+="qsy,zzn,zzy,xmzjf,case when sfjt='1' then '是' else '否' end sfjt,"; 
			strSql+="jtn,jty,xmdkqk,xmzcy from xk_xkxx_xkxm where 1=1";
			strSql=strSql+" and xkdm=@xkdm";
			strSql+=" order by id";
			return strSql;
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器 
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);	
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}		

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("zdxkjbxx_xkxm_edit.aspx");
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// DataGrid page indexes are zero-based, so one is added to store the same 1-based
			// number the pager uses.
			Session["zdxkjbxx_xkxm_page"]=e.NewPageIndex+1;
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemIndex >= 0)
			{
				//栏目表格中的行在鼠标移动时发生颜色变化
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			//删除前提示
			
			LinkButton delBtn = (LinkButton)e.Item.FindControl("LinkButton1");
			if(delBtn != null)
			{
				delBtn.Attributes.Add("onclick","return confirm('确定要删除该信息吗?')");
			}
				
		}
		//删除操作
		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			string DataKey = dgData.DataKeys[e.Item.ItemIndex].ToString();//主表Id
			//executing the delete operation
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"delete from xk_xkxx_xkxm where id=@id",new SqlParameter("@id",e.Item.Cells[0].Text));
			BindData();
			return;
		}
		
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{	
			// Clicking the same column twice switches it to descending; a third click compares "x
			// desc" with "x", finds them different and returns to ascending.
			if(ts.IsNull(Session["zdxkjbxx_xkxm_sort"],"").ToString()==e.SortExpression)
				Session["zdxkjbxx_xkxm_sort"]=e.SortExpression+" desc";
            else
				Session["zdxkjbxx_xkxm_sort"]=e.SortExpression;
		    BindData();
		}
		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			string id=e.Item.Cells[0].Text;
			// The first cell's text becomes the id query value, which switches the editor into
			// update mode.
			Response.Redirect("zdxkjbxx_xkxm_edit.aspx?id="+id);
		}

		private void pager_PageChanged(object src, PageChangedEventArgs e)
		{
		  // The pager already reports a 1-based page, so it is stored unchanged.
		  Session["zdxkjbxx_xkxm_page"]=e.NewPageIndex;
		  BindData();
		}
	}
}
