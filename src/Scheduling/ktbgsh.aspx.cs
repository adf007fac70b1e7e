/*
 * Lists thesis proposal applications for review, filtered by department, grade, student-number
 * range, review status and the login user's supervisor link. BuildSQL assembles the query from
 * those controls; BindData runs it, fills the count label and the pager, and binds the grid.
 * Session keys hold the page number and sort expression across postbacks. Approving a row or
 * approving all sets the status flag to '1', and when the checkbox is ticked also writes a row
 * stamped with today's date into py_ktbg. Rejecting a row sets the flag back to '0'.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Belbedor.Common;
using GmisData;
using Wuqi.Webdiyer;


namespace Gmis.Scheduling
{
	/// <summary>
	/// Every filter, sort and paging handler ends by calling BindData, so the grid always reflects
	/// the current control and session state.
	/// </summary>
	public class ProposalReviewPage2 : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		/// <summary>
		/// The selected value is matched directly against the sftg column, and it also switches
		/// which of columns 16 and 17 is shown.
		/// </summary>
		protected System.Web.UI.WebControls.RadioButtonList drostatus;
		protected System.Web.UI.WebControls.TextBox StudentIdFromBox;
		protected SearchYx SearchYx1;
		protected System.Web.UI.WebControls.CheckBox OpenTopicCheckBox;
		protected System.Web.UI.WebControls.LinkButton ApproveAllButton;
		protected System.Web.UI.WebControls.TextBox StudentIdToBox;
		protected AspNetPager pager;
		protected SearchNj SearchNj1;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			if( !this.Page.IsPostBack )
			{
				// When the system parameter equals this fixed code, the request goes to another
				// page, and Response.Redirect ends it before any binding runs.
				if (SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xxdm from syspara").ToString()=="10462"){
					Response.Redirect("ProposalApprovalPage.aspx");
				}
				if(OpenTopicCheckBox.Checked) ApproveAllButton.Attributes.Add("onclick","return confirm('是否确定全部审核通过，审核通过后系统立即开题，确定吗？')");
				else ApproveAllButton.Attributes.Add("onclick","return confirm('是否确定全部审核通过，确定吗？')");
				// The first load shows the pending view, so the column meant for the approved
				// status starts hidden.
				dgData.Columns[17].Visible  = false;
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
			DataTable dt;
			string sql=BuildSQL();
			dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sql).Tables[0];
			// The count covers every matching row, not just the rows on the current page.
			lblNum.Text="(共有"+dt.Rows.Count.ToString()+"人)";
			this.pager.PageSize=5;
			//根据Table的Rows计数设置AspnetPager的记录总数   
			this.pager.RecordCount=dt.Rows.Count;   
			//根据Session["page"]的值设置AspnetPager当前页  
			this.pager.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["ktbhshpage"],"1").ToString());		
			//设置自定义页码信息,  
			this.pager.CustomInfoText="记录总数：<font color='blue'><b>"+this.pager.RecordCount.ToString()+"</b></font>";  
			this.pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+this.pager.PageCount.ToString()+"</b></font>";     
			this.pager.CustomInfoText+=" 当前页：<font color='red'><b>"+this.pager.CurrentPageIndex.ToString()+"</b></font>";     
			this.pager.CustomInfoText+=" 每页：<font color='blue'><b>"+this.pager.PageSize.ToString()+"</b></font>条记录";
		
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["ktbhshpage"],"1").ToString())-1;
			dt.DefaultView.Sort=ts.IsNull(this.Session["ktbgshsort"],"").ToString();
			dgData.DataSource=dt.DefaultView;
			// If binding fails, for example because the stored page is past the end after rows
			// were removed, the grid retries on its last page.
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
		#region 组合查询语句
	
		public string  BuildSQL()
		{
			// When the login user maps to a dsbh, the result is later limited to that dsbh; with
			// no mapping the value is empty and no such limit is added.
			string dsbh=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select dsbh from jsbh_dsbh where jsbh='"+ts.IsNull(this.Session["Gmis_LoginUserId"],"").ToString().Replace("'","''")+"'"),"").ToString();
			
			string sqlselect="select yxmc=(select xsmc from py_xs where xsbh=b.yxsh),convert(varchar(10),a.sqrq,120) sqrq,a.bz ktdd,";
			sqlselect+="a.xh,b.xm,dsxm=(select dsxm from xk_dsxx where dsbh=b.dsbh),lwtm,lwlx=(select lwlx from dm_lwlx where lwlxm=a.lwlx),";

			sqlselect+="case when ywht='1' then '有' else '无' end ywht,jfs,lwksny,lwjzny,cxrs,tgrs,btgrs,zzxm,xzzcry,a.bz,";
			if(xxdm()=="10856")  sqlselect+=" tmly=(select lwxtly from dm_lwxtly where lwxtlym=a.tmly ) ";
			else sqlselect+=" tmly ";			
			sqlselect+=" from xw_lwktbgsqb a,xj b where a.xh=b.xh"; 
			// With no braces, this condition governs only the department filter below it, and the
			// grade filter always applies.
			if(xxdm().ToString()!="10856")

				if(SearchYx1.yxValue!="") sqlselect+=" and b.yxsh='"+SearchYx1.yxValue.Replace("'","''")+"'" ;
			if(SearchNj1.njValue!="") sqlselect+=" and b.nj='"+SearchNj1.njValue.Replace("'","''")+"'" ;




			// A start number alone gives an exact match. A start and an end give an inclusive
			// string range. An end alone is ignored.
			if(this.StudentIdFromBox.Text.Trim()!="")
				if(this.StudentIdToBox.Text.Trim()=="")
				sqlselect=sqlselect+" and b.xh='"+StudentIdFromBox.Text.Replace("'","''")+"'";
				else
				
				sqlselect=sqlselect+" and b.xh>='"+StudentIdFromBox.Text.Replace("'","''")+"' and b.xh<='"+StudentIdToBox.Text.Replace("'","''")+"'";
			sqlselect=sqlselect+" and sftg='"+drostatus.SelectedValue.Replace("'","''")+"'";
			// Only students whose xsfl is 10 or 11 are listed.
			sqlselect+=" and b.xsfl in('10','11')";
			if(dsbh!="") sqlselect=sqlselect+" and b.dsbh='"+dsbh.Replace("'","''")+"' ";
			return sqlselect;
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
			this.OpenTopicCheckBox.CheckedChanged += new System.EventHandler(this.chkkt_CheckedChanged);
			this.drostatus.SelectedIndexChanged += new System.EventHandler(this.drostatus_SelectedIndexChanged);
			this.ApproveAllButton.Click += new System.EventHandler(this.btnqbshtg_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Image2.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image2_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();			
		}

		private void dgData_PageIndexChanged(object source,DataGridPageChangedEventArgs e)
		{
		
			Session["ktbhshpage"]=e.NewPageIndex;
			BindData();

		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{


			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			LinkButton lkb =(LinkButton)e.Item.FindControl("LinkButton1");
			if(lkb!=null)
			if(OpenTopicCheckBox.Checked) 
				lkb.Attributes.Add("onclick","return confirm('是否确定审核通过，确定吗？')");
			else 
				lkb.Attributes.Add("onclick","return confirm('是否确定审核通过，确定吗？')");
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clicking the same column twice switches between ascending and descending. For
			// example, "xh" becomes "xh desc", and a third click compares "xh" with "xh desc",
			// finds no match and stores "xh" again.
			if(ts.IsNull(this.Session["ktbgshsort"],"").ToString()==e.SortExpression)
				this.Session["ktbgshsort"]=e.SortExpression+" desc";
			else
				this.Session["ktbgshsort"]=e.SortExpression;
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

		private void drostatus_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Value "1" shows the approved rows, so the approve-all button and column 16 are
			// hidden. Every other value reverses this.
			if(drostatus.SelectedValue=="1")
			{
				dgData.Columns[16].Visible  = false;
				dgData.Columns[17].Visible  = true;
				ApproveAllButton.Visible=false;
			}
			else
			{
				dgData.Columns[16].Visible  = true;
				dgData.Columns[17].Visible  = false;
				ApproveAllButton.Visible=true;
			}
			BindData();
		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{

			// The row's key is read from the text of its first cell, so column 0 must hold xh.
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"update xw_lwktbgsqb set sftg='1' where xh='"+e.Item.Cells[0].Text.Replace("'","''")+"'");
			// Deleting before inserting keeps this path to one py_ktbg row per student, dated
			// today.
			if(OpenTopicCheckBox.Checked) SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"delete from py_ktbg where xh=@xh insert into py_ktbg values(@xh,@ktrq)",new System.Data.SqlClient.SqlParameter("@xh",e.Item.Cells[0].Text),new System.Data.SqlClient.SqlParameter("@ktrq",DateTime.Today));

			BindData();
		}
	
		private void btnqbshtg_Click(object sender, System.EventArgs e)
		{
			int i=0;
			// The query is run again rather than read from the grid, so approve-all acts on every
			// row matching the current filters, not only the five on screen.
			DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL()).Tables[0];
				for(i=0;i<dt.Rows.Count;i++)
				{
					
					SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"update xw_lwktbgsqb set sftg='1' where xh='"+dt.Rows[i]["xh"].ToString().Replace("'","''")+"'");
					if(OpenTopicCheckBox.Checked) SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"delete from py_ktbg where xh=@xh insert into py_ktbg values(@xh,@ktrq)",new System.Data.SqlClient.SqlParameter("@xh",dt.Rows[i]["xh"].ToString()),new System.Data.SqlClient.SqlParameter("@ktrq",DateTime.Today));
				}

				BindData();
		
		}

		private void chkkt_CheckedChanged(object sender, System.EventArgs e)
		{	int i=0;
			// Each postback rebuilds the confirm prompts for the approve-all button and for every
			// row button to match the checkbox.
			if(OpenTopicCheckBox.Checked) 
				{	ApproveAllButton.Attributes.Clear();
					ApproveAllButton.Attributes.Add("onclick","return confirm('是否确定全部审核通过，审核通过后系统立即开题，确定吗？')");
					for(i=0;i<dgData.Items.Count;i++)
					{
				
						// The cast result is used without a null check, so every grid item must
						// contain LinkButton1.
						LinkButton lkb =(LinkButton)dgData.Items[i].FindControl("LinkButton1");
						lkb.Attributes.Clear();
						lkb.Attributes.Add("onclick","return confirm('是否确定审核通过，审核通过后系统立即开题，确定吗？')");
					}
				
				}
			else 
			{	ApproveAllButton.Attributes.Clear();
				ApproveAllButton.Attributes.Add("onclick","return confirm('是否确定全部审核通过，确定吗？')");
					for(i=0;i<dgData.Items.Count;i++)
					{
				
						LinkButton lkb =(LinkButton)dgData.Items[i].FindControl("LinkButton1");
						lkb.Attributes.Clear();
						lkb.Attributes.Add("onclick","return confirm('是否确定全部审核通过，确定吗？')");
					}
				}
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// The pager's new page number is stored for BindData to read back on this and later
			// postbacks.
			Session["ktbhshpage"]=e.NewPageIndex;
			BindData();
		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Rejecting sets the flag back to '0' and leaves any py_ktbg row untouched.
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"update xw_lwktbgsqb set sftg='0' where xh='"+e.Item.Cells[0].Text.Replace("'","''")+"'");

			BindData();
		}

		
	}
}
