/*
 * A grid page that works like the pending list but is keyed on different session entries and
 * filters on rows whose xsfl starts with '1'. When syspara's xxdm holds one particular code, the
 * first request is redirected elsewhere. When xxdm() returns another code, tmly is looked up in
 * dm_lwxtly and the SearchYx1 filter is skipped. Approve-all rewrites py_ktbg for every row
 * whether or not OpenTopicCheck is checked, while the single-row update does so only when it is
 * checked.
 */
namespace Gmis.Scheduling
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using GmisData;
	using Belbedor.Common;

	public class OpenReportReviewPage : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		protected System.Web.UI.WebControls.RadioButtonList drostatus;
		protected System.Web.UI.WebControls.TextBox StudentIdFrom;
		protected Gmis.SearchYx SearchYx1;
		protected System.Web.UI.WebControls.CheckBox OpenTopicCheck;
		protected System.Web.UI.WebControls.LinkButton ApproveAllButton;
		protected System.Web.UI.WebControls.TextBox StudentIdTo;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected Gmis.SearchNj SearchNj1;

		/// <summary>
		/// Doubles single quotes for SQL literals and maps null to an empty string; each filter
		/// value and xh placed into SQL below goes through it.
		/// </summary>
		private static string SqlText(string value)
		{
			return value == null ? "" : value.Replace("'", "''");
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack) 
			{

				// Runs before any binding. Response.Redirect ends the response, so on a match none
				// of the code below runs.
				if(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xxdm from syspara").ToString()=="10462")
				{
					Response.Redirect("ktbgktjgsh_dradatra.aspx");
				}

				// This prompt has to agree with the checkbox, because chkkt_CheckedChanged only
				// updates it when the box changes.
				if(OpenTopicCheck.Checked)
					ApproveAllButton.Attributes.Add("onclick","return confirm('是否确定全部审核通过，审核通过后系统立即开题，确定吗？')");
				else
					ApproveAllButton.Attributes.Add("onclick","return confirm('是否确定全部审核通过，确定吗？')");
				
				// Column 17 starts hidden, which is how drostatus_SelectedIndexChanged leaves it
				// for any status other than "2".
				dgData.Columns[17].Visible=false;
				BindDrop();
				BindData();
			}		
		}

		private void BindDrop()
		{
			SearchYx1.BindDrop(true);
			SearchNj1.BindDrop(true);
		}


		private void BindData() 
		{
			// Reads all matching rows; the count label and pager total cover every row, and paging
			// happens in memory.
			DataSet ds = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, this.BuildSQL());
			DataTable dt=ds.Tables[0];
			lblNum.Text="(共有"+dt.Rows.Count.ToString()+"人)";
		
			pager.PageSize=5; // 设置每页的记录数
			pager.RecordCount=dt.Rows.Count;
			// A 1-based page number from session, defaulting to 1; the grid gets this value minus
			// one on the next lines.
			pager.CurrentPageIndex= int .Parse( ts.IsNull(Session["ktbhktjgshpage"],"1").ToString());
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";
			
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["ktbhktjgshpage"],"1").ToString())-1; 
			dt.DefaultView.Sort=ts.IsNull(Session["ktbgktjgshsort"],"").ToString() ;
			dgData.DataSource=dt.DefaultView;
			// If the stored page lies past the last page, for example page 4 with 12 rows at 5 per
			// page, binding throws and the retry binds the grid's last page.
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

		public string  BuildSQL()
		{
			// Users without a jsbh_dsbh row get "" and see all dsbh values; otherwise results are
			// limited to their dsbh.
			string dsbh=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text, "select dsbh from jsbh_dsbh where jsbh='"+SqlText(ts.IsNull(Session["Gmis_LoginUserId"],"").ToString())+"'"),"").ToString();
			string str ="select yxmc=(select xsmc from py_xs where xsbh=b.yxsh),convert(varchar(10),a.sqrq,120) sqrq,a.bz ktdd," ;
			str+="a.xh,b.xm,dsxm=(select dsxm from xk_dsxx where dsbh=b.dsbh),lwtm,lwlx=(select lwlx from dm_lwlx where lwlxm=a.lwlx),";
			str+="case when ywht='1' then '有' else '无' end ywht,jfs,lwksny,lwjzny,cxrs,tgrs,btgrs,zzxm,xzzcry,a.bz,";
            // Picks between the tmly text from dm_lwxtly and the raw tmly column; both paths keep
            // the column name tmly.
            if (xxdm().ToString() == "10856")
                str += " tmly=(select lwxtly from dm_lwxtly where lwxtlym=a.tmly ) ";
            else
                str += " tmly ";
			str+=" from xw_lwktbgsqb a,xj b where a.xh=b.xh and b.status='1' "; 

            // Under the same xxdm() code, the SearchYx1 selection is ignored.
            if (xxdm().ToString() != "10856" && SearchYx1.yxValue!="")
				str=str+" and b.yxsh='" + SqlText(SearchYx1.yxValue) +"'";			
			if (SearchNj1.njValue != "")
				str = str +" and b.nj='" + SqlText(SearchNj1.njValue) +"'" ;				
			// From alone matches one xh exactly, and From and To give an inclusive string range;
			// To without From adds nothing.
			if(StudentIdFrom.Text.Trim()!="")
				if(StudentIdTo.Text.Trim()=="")
					str =str+" and b.xh='"+SqlText(StudentIdFrom.Text)+"'";
				else
					str =str+" and b.xh>='"+SqlText(StudentIdFrom.Text)+"' and b.xh<='"+SqlText(StudentIdTo.Text)+"'";
			str =str+" and sftg='"+SqlText(drostatus.SelectedValue)+"'";
			// Compares only the first character of xsfl, where the pending page compares the whole
			// value.
			str+=" and left(b.xsfl,1)='1'";
			if (dsbh != ""  )
				str =str +" and b.dsbh='" + SqlText(dsbh) +"' ";
			
			
			return str;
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
			this.OpenTopicCheck.CheckedChanged += new System.EventHandler(this.chkkt_CheckedChanged);
			this.drostatus.SelectedIndexChanged += new System.EventHandler(this.drostatus_SelectedIndexChanged);
			this.ApproveAllButton.Click += new System.EventHandler(this.btnqbshtg_Click);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Image2.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image2_ServerClick);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();    }
		
		
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Converts the grid's 0-based NewPageIndex to the 1-based number kept in session.
			this.Session["ktbhktjgshpage"]=e.NewPageIndex+1;
			BindData();    }
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Only data items have ItemIndex 0 or above, so headers and footers get no hover
			// colour.
			if (e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';"); 
			}
            LinkButton lnkBut = (LinkButton) e.Item.FindControl("LinkButton1");
            if (lnkBut != null)
			{
				if(OpenTopicCheck.Checked)
					lnkBut.Attributes.Add("onclick","return confirm('是否确定审核通过，审核通过后系统立即开题，确定吗？')");
				else
					lnkBut.Attributes.Add("onclick","return confirm('是否确定审核通过，确定吗？')");
			}
		}
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Sorting on the same column twice switches to " desc"; a third time the stored "col
			// desc" no longer equals "col" and sorting goes back to ascending.
			if( ts.IsNull(Session["ktbgktjgshsort"],"").ToString()==e.SortExpression) 
                Session["ktbgktjgshsort"]=e.SortExpression+" desc";
			else                                    
                Session["ktbgktjgshsort"]=e.SortExpression;
			BindData();    }
		

		private void Image2_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			 BindData();
		}

		private void droStatus_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void drostatus_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Status "2" hides column 16, shows 17 and hides ApproveAllButton; any other status
			// reverses this before the rebind.
			if(drostatus.SelectedValue=="2")
			{
				dgData.Columns[16].Visible=false;
				dgData.Columns[17].Visible=true;
				ApproveAllButton.Visible=false;
			}
			else
			{
				dgData.Columns[16].Visible=true;
				dgData.Columns[17].Visible=false;
				ApproveAllButton.Visible=true;
			}
			BindData();

		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The item's first cell text is used as the xh.
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"update xw_lwktbgsqb set sftg='2' where xh='"+SqlText(e.Item.Cells[0].Text)+"'");
			// Only when OpenTopicCheck is on, py_ktbg rows for the xh are deleted and a row dated
			// today is inserted in one batch.
			if(OpenTopicCheck.Checked)
				SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"delete from py_ktbg where xh='"+SqlText(e.Item.Cells[0].Text)+"'  insert into py_ktbg values('"+SqlText(e.Item.Cells[0].Text)+"','"+DateTime.Now.ToString("yyyy-MM-dd")+"')");

			BindData();
		}

		private void btnqbshtg_Click(object sender, System.EventArgs e)
		{
			int i=0;
			// Re-runs BuildSQL, so every row matching the current filters is updated, not only the
			// visible page; each one also gets its py_ktbg rows replaced.
			DataTable dtAll=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, this.BuildSQL()).Tables[0];
			for(i=0;i<dtAll.Rows.Count;i++)
			{
				string xh=dtAll.Rows[i]["xh"].ToString();
				SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"update xw_lwktbgsqb set sftg='2' where xh='"+SqlText(xh)+"'");
				SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"delete from py_ktbg where xh='"+SqlText(xh)+"' insert into py_ktbg values('"+SqlText(xh)+"','"+DateTime.Now.ToString("yyyy-MM-dd")+"')");
			}

			BindData();
		}

		private void chkkt_CheckedChanged(object sender, System.EventArgs e)
		{
			int i=0;
			if(OpenTopicCheck.Checked)
			{
				// Items built earlier keep the prompt from dgData_ItemCreated, so each onclick is
				// cleared and set again to match the new checkbox state.
				ApproveAllButton.Attributes.Clear();
				ApproveAllButton.Attributes.Add("onclick","return confirm('是否确定全部审核通过，审核通过后系统立即开题，确定吗？')");
				for(i=0;i<dgData.Items.Count;i++)
				{
					LinkButton lnkBut1 = (LinkButton) dgData.Items[i].FindControl("LinkButton1");
					lnkBut1.Attributes.Clear();
					lnkBut1.Attributes.Add("onclick","return confirm('是否确定审核通过，审核通过后系统立即开题，确定吗？')");
				}
			}
			else
			{
				ApproveAllButton.Attributes.Clear();
				ApproveAllButton.Attributes.Add("onclick","return confirm('是否确定全部审核通过，确定吗？')");
				for(i=0;i<dgData.Items.Count;i++)
				{
					LinkButton lnkBut1 = (LinkButton) dgData.Items[i].FindControl("LinkButton1");
					lnkBut1.Attributes.Clear();
					lnkBut1.Attributes.Add("onclick","return confirm('是否确定全部审核通过，确定吗？')");
				}
			}
			
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// The pager's NewPageIndex is already the 1-based number BindData expects.
			this.Session["ktbhktjgshpage"]=e.NewPageIndex;
			BindData();

		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Sets sftg back to '1' for the item's xh and leaves py_ktbg as it is.
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"update xw_lwktbgsqb set sftg='1' where xh='"+SqlText(e.Item.Cells[0].Text)+"'");
			BindData();
		}


	}
}
