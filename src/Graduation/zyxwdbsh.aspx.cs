/*
 * Lists professional-degree defense thesis records for review and lets the user switch a record's
 * status between '0' and '1'. BuildSQL filters by student category, department, major, status and,
 * when the logged-in user maps to a supervisor number, by that supervisor. BindData feeds both an
 * AspNetPager and the DataGrid from the same rows. The page is kept in Session["zyxwdbshpage"] and
 * the sort in Session["zyxwdbshsort"]. The grid's Update and Delete commands set status to '1' and
 * '0', and the status radio list swaps which of columns 8 and 9 is shown.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using GmisData;

namespace Gmis.Graduation
{
	public class ProfessionalDegreeDefenseReview : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DropDownList drpxslb;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.LinkButton LinkButton2;
		protected System.Web.UI.WebControls.LinkButton LinkButton1;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.RadioButtonList drostatus;
		protected SearchYxZy1 SearchYxZy1;
		
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
			{
				// Starts with column 8 shown and column 9 hidden. drostatus_SelectedIndexChanged
				// produces the same state for any status other than "1".
				dgData.Columns[9].Visible = false;
				BindDrop();
				BindData();
			}
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.LinkButton1.Click += new System.EventHandler(this.LinkButton1_Click);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.drostatus.SelectedIndexChanged += new System.EventHandler(this.drostatus_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		
		private void BindDrop()
		{
			// Offers only categories whose xsfl starts with 2. BuildSQL further limits rows to
			// xsfl '20'.
			drpxslb.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select xslbm,xslb from dm_xslb where left(xsfl,1)='2' ").Tables[0].DefaultView;
			drpxslb.DataTextField = "xslb";              
			drpxslb.DataValueField = "xslbm";
			drpxslb.DataBind();
			SearchYxZy1.BindDrop(false);
		}
		private void BindData()
		{
			DataView dv;
			DataTable dt;
			dt = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL()).Tables[0];
			lblNum.Text = "(共有" + dt.Rows.Count.ToString() +"条)"; 
			// The page size is fixed at 5. The pager takes the stored page number with a default
			// of 1, and the grid index below is the same number minus 1. For example, a stored 3
			// gives pager page 3 and grid index 2.
			pager.PageSize=5;
			pager.RecordCount = dt.Rows.Count ;
			pager.CurrentPageIndex=int.Parse(ts.IsNull(Session["zyxwdbshpage"],"1").ToString());
			// Built after RecordCount and PageSize are set, so the PageCount shown reflects them.
			pager.CustomInfoText="记录总数：<font color='blue'><b>" + pager.RecordCount.ToString() + "</b></font>";
			pager.CustomInfoText=pager.CustomInfoText + " 总页数：<font color='blue'><b>" + pager.PageCount.ToString() + "</b></font>";
			pager.CustomInfoText=pager.CustomInfoText + " 当前页：<font color='red'><b>" + pager.CurrentPageIndex.ToString() + "</b></font>";
			pager.CustomInfoText=pager.CustomInfoText + " 每页：<font color='blue'><b>" + pager.PageSize.ToString() + "</b></font>条记录";
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["zyxwdbshpage"],"1").ToString())-1;
			dv=dt.DefaultView;  
			dv.Sort =ts.IsNull(Session["zyxwdbshsort"],"").ToString();
			dgData.DataSource = dv; 
			// If the index is past the last page, the bind fails and falls back to the last page.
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

		private string BuildSQL()
		{
			string ssql="",sdsbh;
			// Maps the logged-in user to a supervisor number. If one is found, only that
			// supervisor's students are listed. If none is found, no supervisor filter applies.
			sdsbh=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select dsbh from jsbh_dsbh where jsbh='" + SqlText(ts.IsNull(Session["Gmis_LoginUserId"],"").ToString()) + "'"),"").ToString();
			System.Text.StringBuilder sSQL = new System.Text.StringBuilder();
			// The name column is built in SQL as an HTML link that opens the student info page in
			// a new window. & is escaped first so the entities added afterwards are not escaped
			// again; for example, A&B< becomes A&amp;B&lt;. Quotes are doubled because the script
			// text sits inside a SQL literal.
			sSQL.Append(" select a.xh,'<a href=# onclick=javascript:window.open(''" + UrlBase + "/xjgl/student_info1.aspx?studentid='+a.xh+'&Action=view'','''',''toolbar=yes,scrollbar=yes;status=yes,resizable=yes'') >'+replace(replace(replace(replace(xm,'&','&amp;'),'<','&lt;'),'>','&gt;'),'\"','&quot;')+'</a>' xm,b.xb, ");
			sSQL.Append(" a.lwtm,a.lwksrq,a.lwjsrq,a.lwdbrq,a.dbdd");
			sSQL.Append(" from xj_dblwxxb a ");
			sSQL.Append(" join xj b on a.xh=b.xh ");
			sSQL.Append(" where b.xslb='" + SqlText(this.drpxslb.SelectedValue) + "' and b.xsfl='20'  ");
			if(this.SearchYxZy1.yxValue!="")
				sSQL.Append(" and b.yxsh='" + SqlText(SearchYxZy1.yxValue) + "'");
			if(this.SearchYxZy1.zyValue!="")
				sSQL.Append(" and b.zydm='" + SqlText(SearchYxZy1.zyValue) + "'");
			// Any selection other than "1", including no selection, shows status '0' records.
			if(drostatus.SelectedValue=="1")
				sSQL.Append(" and a.status='1' ");
			else
				sSQL.Append(" and a.status='0'");
			if(sdsbh!="")
				sSQL.Append(" and b.dsbh='" + SqlText(sdsbh) + "' ");
			// Sets the initial order. A sort stored in Session is applied later by the DataView
			// and takes precedence.
			ssql=sSQL.ToString() + " order by a.xh";
			return ssql;
		}

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("DefenseCommitteePage.aspx");
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["zyxwdbshpage"]=e.NewPageIndex;
			BindData();
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			if (ts.IsNull(Session["zyxwdbshsort"],"").ToString() == e.SortExpression ) 
				Session["zyxwdbshsort"] = e.SortExpression + " desc";
			else
				Session["zyxwdbshsort"] = e.SortExpression;
			BindData();
		}

		private void LinkButton1_Click(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The row key comes from DataKeys. Setting status '1' and rebinding moves the record
			// out of the status '0' list.
			string sID = dgData.DataKeys[e.Item.ItemIndex].ToString();
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"update  xj_dblwxxb set status='1' where xh='" + SqlText(sID) + "'");
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemIndex >=0 )
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
			}
			// Adds a browser confirm to the row's LinkButton2, so choosing Cancel stops the
			// postback.
			LinkButton ib = (LinkButton)e.Item.FindControl("LinkButton2");
			if (ib != null)
				ib.Attributes.Add("onclick","return confirm('是否确认?')");
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			Session["zyxwdbshpage"]=e.NewPageIndex;
			BindData();
		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			string sID = dgData.DataKeys[e.Item.ItemIndex].ToString();
			// This is the reverse of dgData_UpdateCommand: it puts the record back to status '0'.
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"update  xj_dblwxxb set status='0' where xh='" + SqlText(sID) + "'");
			BindData();
		}

		/// <summary>
		/// Shows column 9 for status "1" and column 8 otherwise, then rebinds with the new status
		/// filter.
		/// </summary>
		private void drostatus_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (drostatus.SelectedValue == "1" )
			{
				dgData.Columns[8].Visible = false;
				dgData.Columns[9].Visible = true;
			}
			else
			{
				dgData.Columns[8].Visible = true;
				dgData.Columns[9].Visible = false;
			}
			BindData();
		}

		/// <summary>
		/// Doubles each single quote for use inside a SQL literal. Null becomes an empty string.
		/// </summary>
		private static string SqlText(string value)
		{
			return value == null ? "" : value.Replace("'", "''");
		}
	}
}
