/*
 * Lists application records from xw_lwktbgsqb joined to xj and lets the user approve them
 * (sftg='1') or revoke them (sftg='0'), one row at a time or all at once. The search controls, the
 * status radio list and the logged-in user's mapped dsbh filter the list. When chkkt is checked,
 * approving also writes a py_ktbg row stamped with today's date. The page index and sort
 * expression are kept in the Session keys ktbhshpage and ktbgshsort. Every handler changes data or
 * state and then calls BindData, which reruns BuildSQL and rebinds both the pager and the grid.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using Nsoft.Common;
namespace Gmis.Scheduling
{
	public class ProposalApprovalPage : PageBase
	{







		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		protected System.Web.UI.WebControls.RadioButtonList drostatus;
		protected System.Web.UI.WebControls.TextBox txtxh1;
		protected SearchYx SearchYx1;
		protected System.Web.UI.WebControls.CheckBox chkkt;
		protected System.Web.UI.WebControls.LinkButton btnqbshtg;
		protected System.Web.UI.WebControls.TextBox txtxh2;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected SearchNj SearchNj1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// On the first request only, the bulk-approve confirm prompt is chosen by chkkt, and
			// column 18 is hidden so the grid shows the column set that
			// drostatus_SelectedIndexChanged gives for a status other than "1".
			if (!Page.IsPostBack)
			{
				if(chkkt.Checked)
					btnqbshtg.Attributes.Add("onclick","return confirm('"+"是否确定全部审核通过，审核通过后系统立即开题，确定吗？"+"')");
				else
					btnqbshtg.Attributes.Add("onclick","return confirm('"+"是否确定全部审核通过，确定吗？"+"')");
				this.dgData.Columns[18].Visible=false;
				BindDrop();
				BindData();

			}

		}
		private void BindDrop()
		{
			this.SearchYx1.BindDrop(true);
			SearchNj1.BindDrop(true);
		}
		/// <summary>
		/// Loads every matching row, not just one page, and sizes the pager from that total at five
		/// per page. The stored page is 1-based (default 1), so the grid index is one less: a
		/// stored 3 gives pager page 3 and grid index 2.
		/// </summary>
		private void BindData()
		{
			
			
			DataTable dt= SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,this.BuildSQL()).Tables[0];
			lblNum.Text="(共有"+dt.Rows.Count.ToString()+"人)";
			pager.PageSize=5;
			pager.RecordCount=dt.Rows.Count;
			pager.CurrentPageIndex=int.Parse(ts.IsNull(Session["ktbhshpage"],"1").ToString());
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+this.pager.RecordCount.ToString()+"</b></font> 总页数：<font color='blue'><b>"+this.pager.PageCount.ToString()+"</b></font> 当前页：<font color='red'><b>"+this.pager.CurrentPageIndex.ToString()+"</b></font> 每页：<font color='blue'><b>"+this.pager.PageSize.ToString()+"</b></font>条记录";

			dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["ktbhshpage"],"1").ToString())-1;
			// An empty sort expression leaves the view in query order.
			dt.DefaultView.Sort=ts.IsNull(Session["ktbgshsort"],"").ToString();
			dgData.DataSource=dt.DefaultView;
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
		/// <summary>
		/// Also used by btnqbshtg_Click, so bulk approval acts on every row the current filters
		/// list across all pages. The first query maps the login user id to a dsbh; when no mapping
		/// exists the result is "", and no dsbh filter is added.
		/// </summary>
		public string BuildSQL()
		{
			string dwzgh=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select dsbh from jsbh_dsbh where jsbh='"+ts.IsNull(Session["Gmis_LoginUserId"],"")+"'"),"").ToString();
			string sql="select yxmc=(select xsmc from py_xs where xsbh=b.yxsh),convert(varchar(10),a.sqrq,120) sqrq,a.bz ktdd,";
			sql+="a.xh,b.xm,dsxm=(select dsxm from xk_dsxx where dsbh=b.dsbh),lwtm,lwlx=(select lwlx from dm_lwlx where lwlxm=a.lwlx),";
			sql+="case when ywht='1' then '有' else '无' end ywht,jfs,lwksny,lwjzny,cxrs,tgrs,btgrs,zzxm,xzzcry,a.bz,";
			// For this xxdm value, tmly is replaced by its text from dm_lwxtly, and below the yxsh
			// filter is skipped.
			if (PageBase.xxdm().ToString()=="10856")
				sql+=" tmly=(select lwxtly from dm_lwxtly where lwxtlym=a.tmly ) ";
			else
				sql+=" tmly ";
			sql+=" from xw_lwktbgsqb a,xj b where a.xh=b.xh";
			if (PageBase.xxdm().ToString()!="10856")
				if(SearchYx1.yxValue!="")
					sql=sql+" and b.yxsh='"+SearchYx1.yxValue+"'";
			if(SearchNj1.njValue!="")
				sql=sql+" and b.nj='"+SearchNj1.njValue+"'";
			// With only the first box filled, xh must match exactly; with both filled, xh must
			// fall in the inclusive range, e.g. "2020001" to "2020010". Single quotes are doubled.
			if(txtxh1.Text.Trim()!="")
				if(txtxh2.Text.Trim()=="")
					sql=sql+" and b.xh='"+txtxh1.Text.Replace("'","''")+"'";
				else
					sql=sql+" and b.xh>='"+txtxh1.Text.Replace("'","''")+"' and b.xh<='"+txtxh2.Text.Replace("'","''")+"'";
			// Status filter; the approve and revoke handlers flip this same sftg column between
			// '1' and '0'.
			sql = sql+" and sftg='"+drostatus.SelectedValue+"'";
			sql+=" and b.xsfl in('10','11')";
			if(dwzgh!="")
				sql=sql+" and b.dsbh='"+dwzgh+"' ";
			return sql;	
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
			this.chkkt.CheckedChanged += new System.EventHandler(this.chkkt_CheckedChanged);
			this.drostatus.SelectedIndexChanged += new System.EventHandler(this.drostatus_SelectedIndexChanged);
			this.btnqbshtg.Click += new System.EventHandler(this.btnqbshtg_Click);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Image2.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image2_ServerClick);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_EditCommand);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.DeleteCommand += new DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.Load += new System.EventHandler(this.Page_Load);

		}


		#endregion

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["ktbhshpage"]=e.NewPageIndex;
			BindData();
		}


		/// <summary>
		/// Also wired to ItemDataBound. ItemIndex is -1 for header and footer items, so only data
		/// rows get the hover colours.
		/// </summary>
		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			if (e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			LinkButton lbtn = (LinkButton)e.Item.FindControl("LinkButton1");
			if (lbtn!=null)
				if(chkkt.Checked)
					lbtn.Attributes.Add("onclick","return confirm('"+"是否确定审核通过，确定吗？"+"')");
				else
					lbtn.Attributes.Add("onclick","return confirm('"+"是否确定审核通过，确定吗？"+"')");
		}

		/// <summary>
		/// Clicking the same column twice switches to descending. A third click finds "x desc"
		/// stored, which differs from "x", so the order goes back to ascending.
		/// </summary>
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			if(ts.IsNull(Session["ktbgshsort"],"").ToString()==e.SortExpression)
				Session["ktbgshsort"]=e.SortExpression+" desc";
			else
				Session["ktbgshsort"]=e.SortExpression;
			BindData();
		}

		private void Image2_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void droStatus_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		/// <summary>
		/// Status "1" hides column 17, shows column 18 and hides bulk approve; any other value
		/// reverses all three.
		/// </summary>
		private void drostatus_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (drostatus.SelectedValue=="1")
			{
				dgData.Columns[17].Visible=false;
				dgData.Columns[18].Visible=true;
				btnqbshtg.Visible=false;
			}
			else
			{
				dgData.Columns[17].Visible=true;
				dgData.Columns[18].Visible=false;
				btnqbshtg.Visible=true;
			}
			BindData();
		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The key is the text of the row's first cell. When chkkt is checked, any existing
			// py_ktbg row for the student is deleted before the insert, so approving again
			// replaces it with today's date.
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"update xw_lwktbgsqb set sftg='1' where xh='"+e.Item.Cells[0].Text+"'");
			if(chkkt.Checked) SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"delete from py_ktbg where xh=@xh insert into py_ktbg values(@xh,@ktrq)",new System.Data.SqlClient.SqlParameter("@xh",e.Item.Cells[0].Text),new System.Data.SqlClient.SqlParameter("@ktrq",DateTime.Today));
			BindData();
		}

		private void btnqbshtg_Click(object sender, System.EventArgs e)
		{
			int i=0;
			// Reruns the current query, including the status filter, and approves each returned xh
			// with the same steps as dgData_UpdateCommand.
			DataTable dtAll=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, this.BuildSQL()).Tables[0];
			for(i=0;i<dtAll.Rows.Count;i++)
			{
				SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"update xw_lwktbgsqb set sftg='1' where xh='"+dtAll.Rows[i]["xh"].ToString().Replace("'","''")+"'");
				if(chkkt.Checked) SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"delete from py_ktbg where xh=@xh insert into py_ktbg values(@xh,@ktrq)",new System.Data.SqlClient.SqlParameter("@xh",dtAll.Rows[i]["xh"].ToString()),new System.Data.SqlClient.SqlParameter("@ktrq",DateTime.Today));
			}
			BindData();


		}

		/// <summary>
		/// Rewrites the bulk button's prompt and each grid row's LinkButton1 prompt. Clear runs
		/// first so only one onclick remains. Every grid item is expected to contain LinkButton1.
		/// </summary>
		private void chkkt_CheckedChanged(object sender, System.EventArgs e)
		{
			int i=0;
			if(chkkt.Checked)
			{
				btnqbshtg.Attributes.Clear();
				btnqbshtg.Attributes.Add("onclick","return confirm('"+"是否确定全部审核通过，审核通过后系统立即开题，确定吗？"+"')");
				for(i=0;i<dgData.Items.Count;i++)
				{
					LinkButton LinkButton1=(LinkButton)dgData.Items[i].FindControl("LinkButton1");
					LinkButton1.Attributes.Clear();
					LinkButton1.Attributes.Add("onclick","return confirm('"+"是否确定审核通过，审核通过后系统立即开题，确定吗？"+"')");
				}
			}
			else
			{
				btnqbshtg.Attributes.Clear();
				btnqbshtg.Attributes.Add("onclick","return confirm('"+"是否确定全部审核通过，确定吗？"+"')");
				for(i=0;i<dgData.Items.Count;i++)
				{
					LinkButton LinkButton1=(LinkButton)dgData.Items[i].FindControl("LinkButton1");
					LinkButton1.Attributes.Clear();
					LinkButton1.Attributes.Add("onclick","return confirm('"+"是否确定全部审核通过，确定吗？"+"')");
				}
			}
		}

		/// <summary>
		/// Stores the new page number for BindData to read back.
		/// </summary>
		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			Session["ktbhshpage"] = e.NewPageIndex;
			BindData();
		}

		private void dgData_DeleteCommand(object source, DataGridCommandEventArgs e)
		{
			// Revoking only resets sftg; py_ktbg rows written on approval are left as they are.
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"update xw_lwktbgsqb set sftg='0' where xh='"+e.Item.Cells[0].Text+"'");
			BindData();
		}

		private void dgData_EditCommand(object source, DataGridCommandEventArgs e)
		{
			// Opens the detail page in a new window, passing the row's first-cell text as xh.
			Response.Write("<script language=javascript>window.open('ktbgshdetail.aspx?"+"xh="+e.Item.Cells[0].Text+"','',"+"'top=0,left=0, toolbar=no, menubar=no, scrollbars=yes, resizable=yes,"+"location=no, status=no')</script>");
		}

	}
}
