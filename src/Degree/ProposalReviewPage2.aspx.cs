/*
 * Shows the same filtered list of thesis-proposal applications as ProposalReviewEditPage, with
 * single approve, approve-all and send-back actions that set sftg. On the first request it first
 * reads xxdm from syspara, and for one xxdm value it redirects to ProposalReviewEditPage instead.
 * Otherwise, BuildSQL builds the query from the filters and the login user's advisor mapping, and
 * BindData binds the grid and pager. Handlers store paging and sorting in Session keys
 * ktbgsh_tdxlspage and tdxlsktbgshsort and then rebind.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Nsoft.Common;
using GmisData;

namespace Gmis.Degree
{
	public class ProposalReviewPage2 : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected Gmis.SearchYx SearchYx1;
		protected System.Web.UI.WebControls.CheckBox ImmediateOpenCheck;
		protected System.Web.UI.WebControls.LinkButton ApproveAllButton;
		protected System.Web.UI.WebControls.RadioButtonList drostatus;
		protected System.Web.UI.WebControls.TextBox StudentIdToBox;
		protected System.Web.UI.WebControls.TextBox StudentIdFromBox;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected Gmis.SearchNj SearchNj1;


		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!this.Page.IsPostBack)
			{
				// The query must return a row, because ToString is called on the result directly.
				string xxdm=SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xxdm from syspara").ToString();
				// Response.Redirect with a single argument ends the response, so nothing after it
				// runs for this xxdm value.
				if(xxdm == "10462")
				{
					Response.Redirect("ProposalReviewEditPage.aspx");
				}

				if(ImmediateOpenCheck.Checked)
				{
					ApproveAllButton.Attributes.Add("onclick","return confirm('是否确定全部审核通过，审核通过后系统立即开题，确定吗？')");
				}
				else
				{
					ApproveAllButton.Attributes.Add("onclick","return confirm('是否确定全部审核通过，确定吗？')");
				}

				// Column 17 starts hidden, matching the layout used for any status other than "1".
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
			// Each bind queries the database again, so approvals and send-backs show at once.
			DataTable xs=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL()).Tables[0];
			foreach (DataRow row in xs.Rows)
				row["xm"]=NameLink(UrlBase,row["xh"],row["xm"]);
			lblNum.Text="(共有"+xs.Rows.Count.ToString()+"人)";

			//************	分页设定		*************
			pager.PageSize=5;
			// With five rows per page, 12 matching rows give 3 pager pages.
			pager.RecordCount=xs.Rows.Count;
			// An absent session value means page 1; the number is 1-based, so the grid index below
			// subtracts one.
			pager.CurrentPageIndex=int.Parse(ts.IsNull(Session["ktbgsh_tdxlspage"],"1").ToString());
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount+"</b></font>";
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount+"</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex+"</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize+"</b></font>条记录";

			dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["ktbgsh_tdxlspage"],"1").ToString())-1;
			// An empty sort string keeps the order the query returned.
			xs.DefaultView.Sort=ts.IsNull(Session["tdxlsktbgshsort"],"").ToString();
			dgData.DataSource=xs.DefaultView;
			// If the stored page is past the end after the result shrinks, DataGrid throws on bind
			// and the catch rebinds on the last page.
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

		private static string SqlText(object value)
		{
			// Null turns into an empty string and single quotes are doubled, so O'Neil becomes
			// O''Neil inside the quoted literal.
			return value==null ? "" : value.ToString().Replace("'","''");
		}

		private static string NameLink(string baseUrl, object xh, object xm)
		{
			// Apostrophes become %27 so the encoded xh cannot end the single-quoted JavaScript
			// string.
			string url=baseUrl+"/Degree/StudentBasicInfoPage.aspx?xh="+HttpUtility.UrlEncode(Convert.ToString(xh)).Replace("'","%27")+"&Action=view";
			// The URL is attribute-encoded for the onclick value and the name is HTML-encoded as
			// link text.
			return "<a href=# onclick=\"javascript:window.open('"+HttpUtility.HtmlAttributeEncode(url)+"','','')\">"+HttpUtility.HtmlEncode(Convert.ToString(xm))+"</a>";
		}

		public string BuildSQL()
		{
			// An empty result, from no login or no mapping, means no advisor filter is added
			// below.
			string dsbh=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select dsbh from jsbh_dsbh where jsbh='"+SqlText(ts.IsNull(Session["Gmis_LoginUserId"],""))+"'"),"").ToString();
			//为了显示姓名加个连接
			string sqlStr="select b.xm xm,";
			sqlStr+="yxmc=(select xsmc from py_xs where xsbh=b.yxsh),convert(varchar(10),a.sqrq,120) sqrq,a.bz ktdd,";
			sqlStr+="a.xh,b.xm,dsxm=(select dsxm from xk_dsxx where dsbh=b.dsbh),lwtm,tmly,lwlx=(select lwlx from dm_lwlx where lwlxm=a.lwlx),";
			sqlStr+="case when ywht='1' then '有' else '无' end ywht,jfs,lwksny,lwjzny,cxrs,tgrs,btgrs,zzxm,xzzcry,a.bz";
			sqlStr+=" from xw_lwktbgsqb a,xj b where a.xh=b.xh";

			if (this.SearchYx1.yxValue!="" )
				sqlStr=sqlStr+" and b.yxsh='"+SqlText(this.SearchYx1.yxValue)+"'";

			if (this.SearchNj1.njValue!="" )
				sqlStr=sqlStr+" and b.nj='"+SqlText(this.SearchNj1.njValue)+"'";
			
			// Only the "from" box gives an exact match; both boxes give an inclusive range, such
			// as 2001 to 2005 keeping both ends; only the "to" box is ignored.
			if (StudentIdFromBox.Text.Trim()!="")
				if (StudentIdToBox.Text.Trim()== "")
					sqlStr=sqlStr+" and b.xh='"+SqlText(StudentIdFromBox.Text)+"'";
				else
					sqlStr = sqlStr+" and b.xh>='"+SqlText(StudentIdFromBox.Text)+"' and b.xh<='"+SqlText(StudentIdToBox.Text)+"'";

			// The status filter is always present, so only rows whose sftg equals the selected
			// radio value are listed.
			sqlStr+=" and sftg='"+SqlText(this.drostatus.SelectedValue)+"'";
			sqlStr+=" and b.xsfl in('30','31')";


			if (dsbh!="" )
				sqlStr=sqlStr+" and b.dsbh='"+SqlText(dsbh)+"' ";
			
			return sqlStr;
		}


		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			InitializeComponent();
			// Handlers, including Page_Load, are attached before base.OnInit so they are in place
			// for later page events.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.ImmediateOpenCheck.CheckedChanged += new System.EventHandler(this.chkkt_CheckedChanged);
			this.drostatus.SelectedIndexChanged += new System.EventHandler(this.drostatus_SelectedIndexChanged);
			this.ApproveAllButton.Click += new System.EventHandler(this.btnqbshtg_Click);
			this.dgData.ItemCreated += new DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.UpdateCommand += new DataGridCommandEventHandler(dgData_UpdateCommand);
			this.dgData.DeleteCommand += new DataGridCommandEventHandler(dgData_DeleteCommand);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Image2.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image2_ServerClick);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}
		
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Adding one turns the grid's 0-based index into the 1-based number BindData reads.
			Session["ktbgsh_tdxlspage"]=e.NewPageIndex+1;
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have a negative ItemIndex and get no hover colours.
			if (e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			LinkButton btn=(LinkButton)e.Item.FindControl("LinkButton1");
			//给操作列(单一审核按钮)加默认选取选过的和不选取的
			if (btn!=null)
			{
				if (ImmediateOpenCheck.Checked==true)
					btn.Attributes.Add("onclick","return confirm('是否确定审核通过，确定吗？')");
				else
					btn.Attributes.Add("onclick","return confirm('是否确定审核通过，确定吗？')");
			}

		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Repeating the same expression flips "xh" to "xh desc"; a third click stores "xh"
			// again, since "xh desc" no longer matches.
			if (ts.IsNull(Session["tdxlsktbgshsort"],"").ToString()==e.SortExpression)
				Session["tdxlsktbgshsort"]=(e.SortExpression+" desc");
			else
				Session["tdxlsktbgshsort"]=e.SortExpression;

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


		#region 论文题目审核
		/// <summary>
		/// 当下拉列表选择状态是未审核的时候就只显示审核按钮了，删除列不显示
		/// 如果下拉列表选择是状态为已审核，就把论文题目审核列不显示
		/// </summary>
		private void drostatus_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			
			// Every value other than "1", including no selection, gets the review layout.
			if(drostatus.SelectedValue == "1")		//已经审核
			{
				dgData.Columns[16].Visible=false;		//把"论文题目审核"那一列删除不显示
				dgData.Columns[17].Visible=true;		//显示"操作"列
				ApproveAllButton.Visible = false;				//"审核通过"按钮不显示				
			}
			else
			{
				dgData.Columns[16].Visible=true;		//显示"论文题目审核"列
				dgData.Columns[17].Visible=false;		//不显示"操作"列
				ApproveAllButton.Visible = true;				//显示"审核通过"按钮	
			}

			BindData();
		}

		#endregion
		#region 单个论文题目通过审核被执行
		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			string xh=e.Item.Cells[0].Text;
			// Every application row with the first cell's xh gets sftg '1'.
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"update xw_lwktbgsqb set sftg='1' where xh='"+SqlText(xh)+"'");

			BindData();

		}
		#endregion
		#region 论文题目全部审核
		/// <summary>
		/// 将查询出的论文题目全部改为审核通过
		/// </summary>
		private void btnqbshtg_Click(object sender, System.EventArgs e)
		{
			// Every row of the filtered result is approved, not only the grid's current page.
			int i=0;
			// The current filters, advisor restriction and selected status decide which students
			// are changed.
			DataTable dtAll=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL()).Tables[0];
			if(ImmediateOpenCheck.Checked==true)
			{
				//将论文状态改为审核通过，并立即开题(创建缺省开题信息)
				for(i=0;i<dtAll.Rows.Count;i++)
				{
					string xh=dtAll.Rows[i]["xh"].ToString();
					SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"update xw_lwktbgsqb set sftg='1' where xh='"+SqlText(xh)+"'");
					// The delete before the insert keeps one py_ktbg row per student on repeated
					// runs; each call runs on its own, so students done before an exception stay
					// changed.
					SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"delete from py_ktbg where xh=@xh insert into py_ktbg values(@xh,@ktrq)",new SqlParameter("@xh",xh),new SqlParameter("@ktrq",DateTime.Today));
				}
			}
			else
				//不启动论文开题管理模块，仅仅是更改论文状态为为审核通过
			{
				for(i=0;i<dtAll.Rows.Count;i++)
				{
					string xh=dtAll.Rows[i]["xh"].ToString();
					SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"update xw_lwktbgsqb set sftg='1' where xh='"+SqlText(xh)+"'");
				}
			}

			// With a status other than "1" selected, the approved rows disappear from the rebound
			// list.
			BindData();
				
		}
		#endregion
		#region 复选框改变时调用事件chkkt_CheckedChanged：重设全部审核通过和单个审核通过按钮的弹出选项
		private void chkkt_CheckedChanged(object sender, System.EventArgs e)
		{
			int i =0;
			if(this.ImmediateOpenCheck.Checked==true)
			{
				//1、改变“是否确定全部审核通过按钮”的弹出选项
				this.ApproveAllButton.Attributes.Clear();
				// Clearing first means the new prompt replaces the previous one rather than adding
				// to it.
				this.ApproveAllButton.Attributes.Add("onclick","return confirm('是否确定全部审核通过， 确定吗？')");
				//2、改变“是否确定单个审核通过按钮”的弹出选项
				for(i=0;i<this.dgData.Items.Count;i++)
				{
					// No null check here, so each current grid item must hold LinkButton1.
					LinkButton btn = (LinkButton)this.dgData.Items[i].FindControl("LinkButton1");
					btn.Attributes.Clear();
					btn.Attributes.Add("onclick","return confirm('是否确定审核通过， 确定吗？')");
				}
			}
			else
			{
				this.ApproveAllButton.Attributes.Clear();
				this.ApproveAllButton.Attributes.Add("onclick","return confirm('是否确定全部审核通过，确定吗？')");
				for(i=0;i<this.dgData.Items.Count;i++)
				{
					LinkButton btn = (LinkButton)this.dgData.Items[i].FindControl("LinkButton1");
					btn.Attributes.Clear();
					btn.Attributes.Add("onclick","return confirm('是否确定全部审核通过，确定吗？')");
				}
			}
		}
		#endregion
		#region 分页事件：(实现论文开题管理列表的分页)
		/// <summary>
		/// 分页事件
		/// </summary>
		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// Kept as is, since BindData passes the session value directly to
			// pager.CurrentPageIndex.
			Session["ktbgsh_tdxlspage"]=e.NewPageIndex;
			BindData();	
		}
		#endregion
		#region 单个论文题目被打回
		/// <summary>
		/// 论文题目打回事件,打回后将sftg设置成 '0'
		/// </summary>
		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			string xh=e.Item.Cells[0].Text;
			// Every application row of the first cell's student is set back to sftg '0'.
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"update xw_lwktbgsqb set sftg='0' where xh='"+SqlText(xh)+"'");

			BindData();
		}
		#endregion
	}
}
