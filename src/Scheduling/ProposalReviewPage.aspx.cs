/*
 * Lists rows of xw_lwktbgsqb joined to active xj students of one category. They can be filtered by
 * college, grade, student-number range and approval status, and limited to the logged-in user's
 * dsbh when one is mapped. From the grid a reviewer can approve one row, approve every matching
 * row, or set a row back. BuildSQL assembles the query from the controls and session, and BindData
 * runs it and binds the grid and pager; each action handler ends with BindData so the grid shows
 * the changed data. OpenAtOnceCheckBox decides whether approving also writes a default py_ktbg
 * record, and the confirm prompts are rewritten to match it.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
namespace Gmis.Scheduling
{
	public class ProposalReviewPage : Belbedor.Common.PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		protected System.Web.UI.WebControls.RadioButtonList drostatus;
		protected System.Web.UI.WebControls.TextBox StudentIdFromBox;
		protected SearchYx SearchYx1;
		protected System.Web.UI.WebControls.CheckBox OpenAtOnceCheckBox;
		protected System.Web.UI.WebControls.LinkButton ApproveAllButton;
		protected System.Web.UI.WebControls.TextBox StudentIdToBox;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected SearchNj SearchNj1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!this.IsPostBack)
			{
				// On first load, when the xxdm value read from syspara equals this code, the user
				// is sent to OpenReportPendingPage.aspx; Response.Redirect ends the response, so
				// nothing below runs in that case.
				if(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xxdm from syspara").ToString()=="10462")
					Response.Redirect("OpenReportPendingPage.aspx");
				// The approve-all prompt warns that the topic opens immediately only when
				// OpenAtOnceCheckBox is checked; OpenAtOnceCheckBox_CheckedChanged rewrites it
				// when the box changes later.
				if(OpenAtOnceCheckBox.Checked)
					ApproveAllButton.Attributes.Add("onclick","return confirm('是否确定全部审核通过，审核通过后系统立即开题，确定吗？')");
				else
					ApproveAllButton.Attributes.Add("onclick","return confirm('是否确定全部审核通过，确定吗？')");
					
				// Column 17 starts hidden to match the initial status;
				// drostatus_SelectedIndexChanged swaps columns 16 and 17 when the status changes.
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
			// The whole result set is loaded and paging happens in memory, so the count label and
			// the pager's record count cover all matching rows, not one page.
			DataTable dtbl=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,this.BuildSQL()).Tables[0];
			this.lblNum.Text="(共有"+dtbl.Rows.Count.ToString()+"人)";
			pager.PageSize=5;
			pager.RecordCount=dtbl.Rows.Count;
			// The pager treats the stored page number as 1-based, while the grid receives the same
			// number minus one, so a stored 3 shows the third page in both.
			pager.CurrentPageIndex = int.Parse(ts.IsNull(this.Session["ktbhjgsh_fxlspage"],"1").ToString());
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";
			dgData.CurrentPageIndex = int.Parse(ts.IsNull(this.Session["ktbhjgsh_fxlspage"],"1").ToString())-1;
			// Setting the sort on the DefaultView orders all rows before the grid takes its page
			// from them.
			dtbl.DefaultView.Sort=ts.IsNull(this.Session["fxlsktbgshsort"],"").ToString();
			dgData.DataSource=dtbl.DefaultView;
			// DataBind throws when CurrentPageIndex is past the last page, for example a stored
			// index of 3 after a filter leaves only two pages; the retry moves to the last page
			// the grid reports and binds again.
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

		public string BuildSQL()
		{
			// Looks up the dsbh mapped to the logged-in user in jsbh_dsbh; when one is found, the
			// query is limited to that dsbh's students at the end, otherwise students of every
			// dsbh are listed.
			string dd=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select dsbh from jsbh_dsbh where jsbh='"+ts.IsNull(this.Session["Gmis_LoginUserId"],"").ToString().Replace("'","''")+"'"),"").ToString();
			// Display columns such as yxmc, dsxm and lwlx come from correlated subqueries, and
			// ywht is turned into 有 or 无.
			string strSql="select yxmc=(select xsmc from py_xs where xsbh=b.yxsh),convert(varchar(10),a.sqrq,120) sqrq,a.bz ktdd,";
			strSql+="a.xh,b.xm,dsxm=(select dsxm from xk_dsxx where dsbh=b.dsbh),lwtm,tmly,lwlx=(select lwlx from dm_lwlx where lwlxm=a.lwlx),";
			strSql+="case when ywht='1' then '有' else '无' end ywht,jfs,lwksny,lwjzny,cxrs,tgrs,btgrs,zzxm,xzzcry,a.bz";
			// Only rows joined to an xj student with status '1' are included; each filter below
			// appends an AND clause, with single quotes doubled so values stay inside their string
			// literals.
			strSql+=" from xw_lwktbgsqb a,xj b where a.xh=b.xh and b.status='1'  ";
			if(this.SearchYx1.yxValue!="")
			{
				strSql+=" and b.yxsh='"+this.SearchYx1.yxValue.Replace("'","''")+"'";
			}
			if(SearchNj1.njValue!="")
			{
				strSql+=" and b.nj='"+this.SearchNj1.njValue.Replace("'","''")+"'";
			}
			// A from value alone matches that exact student number. With both boxes filled, the
			// range is inclusive and compared as strings, so from 2019001 to 2019050 takes both
			// ends and everything between. A to value without a from value is ignored.
			if(this.StudentIdFromBox.Text.Trim()!="")
			{
				if(this.StudentIdToBox.Text.Trim()=="")
				{
					strSql+=" and b.xh='"+this.StudentIdFromBox.Text.Replace("'","''")+"'";
				}
				else
				{
					strSql+=" and b.xh>='"+this.StudentIdFromBox.Text.Replace("'","''")+"' and b.xh<='"+this.StudentIdToBox.Text.Replace("'","''")+"'";
				}
			}

			// The selected status is always applied, so the grid shows only rows with that sftg
			// value; approving sets it to '2' and setting back sets it to '1'.
			strSql+=" and sftg='"+this.drostatus.SelectedValue.Replace("'","''")+"'";
			
			strSql+=" and b.xsfl='20'";

			if(dd!="")
			   strSql+=" and b.dsbh='"+dd.Replace("'","''")+"' ";
			return strSql;

		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit so the event handlers, Page_Load included,
		/// are attached before the page lifecycle goes on.
		/// </summary>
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
			this.OpenAtOnceCheckBox.CheckedChanged += new System.EventHandler(this.OpenAtOnceCheckBox_CheckedChanged);
			this.drostatus.SelectedIndexChanged += new System.EventHandler(this.drostatus_SelectedIndexChanged);
			this.ApproveAllButton.Click += new System.EventHandler(this.ApproveAllButton_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
            this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
            this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Image2.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image2_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
        
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			this.Session["ktbhjgsh_fxlspage"]=e.NewPageIndex;
			BindData();
		}

		/// <summary>
		/// ItemIndex is -1 for header, footer and pager rows, so only data rows get the hover
		/// colour. The row's approve prompt is set here because items are rebuilt on each bind and
		/// postback, and it reads the checkbox state at that moment.
		/// </summary>
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
			}
			LinkButton lbtn = (LinkButton)e.Item.FindControl("LinkButton1");
			if(lbtn!=null)
			{
			   if(this.OpenAtOnceCheckBox.Checked)
				  lbtn.Attributes.Add("onclick","return confirm('是否确定审核通过，审核通过后系统立即开题，确定吗？')");
			   else
				   lbtn.Attributes.Add("onclick","return confirm('是否确定审核通过，确定吗？')");
			   
			}
		}

		private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
		{
            if (ts.IsNull(this.Session["fxlsktbgshsort"], "").ToString() == e.SortExpression)
                this.Session["fxlsktbgshsort"] = e.SortExpression + " desc";
            else
                this.Session["fxlsktbgshsort"] = e.SortExpression;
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
		/// Status "2" lists already approved rows, so column 16 and approve-all are hidden and
		/// column 17 is shown; any other status shows the reverse.
		/// </summary>
		private void drostatus_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(this.drostatus.SelectedValue=="2")
			{
				this.dgData.Columns[16].Visible=false;
				this.dgData.Columns[17].Visible=true;
				this.ApproveAllButton.Visible=false;
			}
			else
			{
				this.dgData.Columns[16].Visible=true;
				this.dgData.Columns[17].Visible=false;
				this.ApproveAllButton.Visible=true;
			}
			BindData();
		}

		/// <summary>
		/// Approves the row whose first cell holds the student number by setting sftg to '2'. When
		/// OpenAtOnceCheckBox is checked, py_ktbg rows for that student are deleted and one new row
		/// with the number and today's date as yyyy-MM-dd is inserted in the same batch, so the
		/// student ends with a single record.
		/// </summary>
		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"update xw_lwktbgsqb set sftg='2' where xh='"+e.Item.Cells[0].Text.Replace("'","''")+"'");
			//创建缺省开题信息
			if(this.OpenAtOnceCheckBox.Checked)
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"delete from py_ktbg where xh='"+e.Item.Cells[0].Text.Replace("'","''")+"'"+
				"  insert into py_ktbg values('"+e.Item.Cells[0].Text.Replace("'","''")+"','"+System.DateTime.Now.ToString("yyyy-MM-dd")+"')");

			BindData();
		}

		/// <summary>
		/// Reruns BuildSQL, so approval covers every row matching the current filters and status,
		/// not just the visible page. Each row costs one update, plus one delete-and-insert batch
		/// when the box is checked, so 40 matching rows give 40 or 80 statements.
		/// </summary>
		private void ApproveAllButton_Click(object sender, System.EventArgs e)
		{
			int i=0;
			DataTable dtAll=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, this.BuildSQL()).Tables[0];
			if(this.OpenAtOnceCheckBox.Checked)
			{
				for(i=0;i<dtAll.Rows.Count;i++)
				{
					SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"update xw_lwktbgsqb set sftg='2' where xh='"+dtAll.Rows[i]["xh"].ToString().Replace("'","''")+"'");
					//创建缺省开题信息
					SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"delete from py_ktbg where xh='"+dtAll.Rows[i]["xh"].ToString().Replace("'","''")+"'"+
						" insert into py_ktbg values('"+dtAll.Rows[i]["xh"].ToString().Replace("'","''")+"','"+System.DateTime.Now.ToString("yyyy-MM-dd")+"')");
				}
			}
			else
			{
				for(i=0;i<dtAll.Rows.Count;i++)
					SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"update xw_lwktbgsqb set sftg='2' where xh='"+dtAll.Rows[i]["xh"].ToString().Replace("'","''")+"'");
			}
			BindData();
		}

		/// <summary>
		/// Rewrites the confirm prompt on the approve-all button and on each row button already in
		/// the grid to match the new checkbox state; rows built later get theirs from
		/// dgData_ItemCreated.
		/// </summary>
		private void OpenAtOnceCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			int i=0;
			if(this.OpenAtOnceCheckBox.Checked)
			{
				this.ApproveAllButton.Attributes.Clear();
				this.ApproveAllButton.Attributes.Add("onclick","return confirm('是否确定全部审核通过，审核通过后系统立即开题，确定吗？')");	
			
				for(i=0;i<this.dgData.Items.Count;i++)
				{
					LinkButton lbtn=(LinkButton)this.dgData.Items[i].FindControl("LinkButton1");					
					lbtn.Attributes.Clear();
					lbtn.Attributes.Add("onclick","return confirm('是否确定审核通过，审核通过后系统立即开题，确定吗？')");	
				}
			}
			else
			{
				this.ApproveAllButton.Attributes.Clear();
				this.ApproveAllButton.Attributes.Add("onclick","return confirm('是否确定全部审核通过，确定吗？')");	

				for(i=0;i<this.dgData.Items.Count;i++)
				{
					LinkButton lbtn=(LinkButton)this.dgData.Items[i].FindControl("LinkButton1");					
					lbtn.Attributes.Clear();
					lbtn.Attributes.Add("onclick","return confirm('是否确定审核通过，确定吗？')");	
				}
			}
		}

		/// <summary>
		/// The pager's new page number goes into the session key BindData reads, so the page
		/// survives later postbacks and filter changes.
		/// </summary>
		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			this.Session["ktbhjgsh_fxlspage"]=e.NewPageIndex;
			BindData();		
		}

		/// <summary>
		/// Sets the row's sftg back to '1', moving it out of the approved list; py_ktbg rows are
		/// not touched here.
		/// </summary>
		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"update xw_lwktbgsqb set sftg='1' where xh='"+e.Item.Cells[0].Text.Replace("'","''")+"'");

			BindData();
		}
	}
}
