/*
 * Lists thesis-result rows from xw_lwcg joined to student records, for review. The list is
 * filtered by student category, by the department and major picker, and by the review status in
 * xj_dblwxxb, plus the logged-in user's dsbh when one exists. The grid's Update and Delete
 * commands set that status to '1' or '0'. The current page and sort order live in Session under
 * tdxlsdbshpage and tdxlsdbshsort. Each handler writes those keys and then calls BindData, which
 * runs BuildSQL again and rebinds.
 */
namespace Gmis.Graduation 
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Text;
	using Nsoft.Common;
	using GmisData;

	public class tdxlsdbsh : PageBase
	{
        protected System.Web.UI.WebControls.DropDownList drpxslb;
        protected System.Web.UI.WebControls.Label lblNum;
        protected System.Web.UI.WebControls.LinkButton cmdRefresh;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.DataGrid dgData;
        protected Wuqi.Webdiyer.AspNetPager pager;
        protected System.Web.UI.WebControls.RadioButtonList drostatus;
        protected System.Web.UI.WebControls.LinkButton btncx;
        protected SearchYxZy SearchYxZy1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!Page.IsPostBack) 
			{
				// BindDrop must run first because BuildSQL reads drpxslb.SelectedValue. On
				// postbacks the grid is rebound only by the event handlers.
				BindDrop();
				BindData();
			}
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
            this.btncx.Click += new System.EventHandler(this.btncx_Click);
            this.drostatus.SelectedIndexChanged += new System.EventHandler(this.drostatus_SelectedIndexChanged);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
            this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
            this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
            this.Load += new System.EventHandler(this.Page_Load);
        }
		#endregion

		private void BindDrop()
		{
			// Only categories whose xsfl starts with '3' are offered.
			this.drpxslb.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select xslbm,xslb from dm_xslb where left(xsfl,1)='3' ").Tables[0].DefaultView;
			this.drpxslb.DataTextField="xslb";
			this.drpxslb.DataValueField="xslbm";
			this.drpxslb.DataBind();
			this.SearchYxZy1.BindDrop(false);
		}

		private void BindData()
		{
			// The whole result set is loaded, and the DataGrid pages it in memory, five rows per
			// page.
			DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL()).Tables[0];
			lblNum.Text = "(共有" + dt.Rows.Count.ToString() + "条)";
			
			this.pager.PageSize=5;
			this.pager.RecordCount=dt.Rows.Count;
			// The pager is one-based and the grid is zero-based, hence the minus one below. For
			// example, a stored value of 3 shows pager page 3 and grid index 2. With nothing
			// stored, both start on the first page.
			this.pager.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["tdxlsdbshpage"],"1").ToString());
			this.pager.CustomInfoText="记录总数：<font color='blue'><b>" + pager.RecordCount.ToString()+"</b></font>";
			this.pager.CustomInfoText+=" 总页数：<font color='blue'><b>" + pager.PageCount.ToString()+"</b></font>";
			this.pager.CustomInfoText+=" 当前页：<font color='red'><b>" + pager.CurrentPageIndex.ToString()+"</b></font>";
			this.pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";
			this.dgData.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["tdxlsdbshpage"],"1").ToString())-1;
			
			// An empty sort string keeps the query's row order.
			dt.DefaultView.Sort = ts.IsNull(this.Session["tdxlsdbshsort"], "").ToString();
			dgData.DataSource = dt.DefaultView;
			// If the stored page is now past the end, for example after a status change removed
			// rows, DataBind throws and the grid falls back to its last page. The pager keeps the
			// index it was given.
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

		private string BuildSQL()
		{
			// When there is no logged-in user id or no matching jsbh_dsbh row, this is empty and
			// no dsbh filter is added.
			string strOper = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select dsbh from jsbh_dsbh where jsbh='"+ts.IsNull(Session["Gmis_LoginUserId"],"").ToString().Replace("'","''")+"'"),"").ToString();
			
			StringBuilder sb = new StringBuilder();
			
			// The xm column is replaced by a link to the student view page, with the name
			// HTML-escaped inside SQL. Single quotes are doubled because the link is built inside
			// a SQL literal.
			sb.Append(" select a.xh,'<a href=# onclick=javascript:window.open(''"+PageBase.UrlBase+"/StudentRecords/tdxlsjbxx.aspx?xh='+a.xh+'&Action=view'','''','''') >'+replace(replace(replace(replace(xm,'&','&amp;'),'<','&lt;'),'>','&gt;'),'\"','&quot;')+'</a>' xm,b.xb, " );
			sb.Append(" a.*,c.fblb");
			sb.Append(" from xw_lwcg a ");
			sb.Append(" join xj b on a.xh=b.xh left join dm_lwfblb c on a.fbnb=c.fblbm");
			sb.Append(" where b.xslb='"+this.drpxslb.SelectedValue.Replace("'","''")+"'");
			if(this.SearchYxZy1.yxValue!="")	sb.Append(" and b.yxsh='"+this.SearchYxZy1.yxValue.Replace("'","''")+"'");
			if(this.SearchYxZy1.zyValue!="")	sb.Append(" and b.zydm='"+this.SearchYxZy1.zyValue.Replace("'","''")+"'");
			//只查询所选状态的(待审核或已审核)
			sb.Append(" and a.xh in(select xh from xj_dblwxxb where status='"+(this.drostatus.SelectedValue=="1"?"1":"0")+"')");
			if(strOper!="")
			{
				sb.Append(" and b.dsbh='"+strOper.Replace("'","''")+"' ");
			}
			return sb.ToString();
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			this.Session["tdxlsdbshpage"] = e.NewPageIndex;
			BindData();
		}
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clicking a column sorts it ascending, a second click sorts "expr desc", and a third
			// click compares unequal and returns to ascending.
			if(ts.IsNull(Session["tdxlsdbshsort"],"").ToString()==e.SortExpression)
				Session["tdxlsdbshsort"]=e.SortExpression+" desc";
			else
				Session["tdxlsdbshsort"]=e.SortExpression;
			BindData();
		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The data key is used as xh in the update.
			string tempid = dgData.DataKeys[e.Item.ItemIndex].ToString();
			// Setting status '1' moves the row out of the list while status '0' is being shown.
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"update  xj_dblwxxb set status='1' where xh='"+tempid.Replace("'","''")+"'");
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header and footer items have ItemIndex -1, so only data rows get the hover colours.
			if(e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}

			LinkButton lbtDel = (LinkButton)e.Item.FindControl("LinkButton1");
			if(lbtDel	!= null)
			{
				// Any item containing LinkButton1 asks for confirmation before posting back.
				lbtDel.Attributes.Add("onclick","return confirm('是否确认?')");
			}
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			this.Session["tdxlsdbshpage"] = e.NewPageIndex;
			BindData();
		}

		private void btncx_Click(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void drostatus_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Columns 15 and 16 are swapped, so only one of them shows for the chosen status.
			if(this.drostatus.SelectedValue=="1")
			{
				this.dgData.Columns[15].Visible=false;
				this.dgData.Columns[16].Visible=true;
			}
			else
			{
				this.dgData.Columns[15].Visible=true;
				this.dgData.Columns[16].Visible=false;
			}
			this.BindData();
		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			string tempid = dgData.DataKeys[e.Item.ItemIndex].ToString();
			// The Delete command does not remove rows. It sets the status back to '0'.
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"update  xj_dblwxxb set status='0' where xh='"+tempid.Replace("'","''")+"'");
			BindData();
		}
	}
}
