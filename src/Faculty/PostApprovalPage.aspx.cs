/*
 * Lists students' post assessment records for approval and lets a reviewer set a row's assessment
 * status to '3'. BindDrop fills the term and post type lists once, BuildSQL turns the current
 * filter controls into one query, and BindData runs that query and binds the grid using the page
 * index and sort expression kept in Session. The filter, paging, sort, radio and update handlers
 * each end by calling BindData, so the grid reflects the controls of that postback.
 * Session["page"] is the same key that PostAssessmentPage uses for its grid page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Microsoft.Web.UI.WebControls;
using System.Data.SqlClient;
using Nsoft.Common;
using GmisData;

namespace Gmis.Faculty
{
	/// <summary>
	/// PostApprovalPage 岗位考核审核
	/// </summary>
	/// 
	public class PostApprovalPage : PageBase
	{
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.LinkButton Linkbutton1;
		protected System.Web.UI.WebControls.DropDownList drpTerm;
		protected System.Web.UI.WebControls.DropDownList drpPostType;
		protected System.Web.UI.WebControls.RadioButton rdosh;
		protected System.Web.UI.WebControls.RadioButton rdosh1;
		protected SearchYx SearchYx1;
	
		#region Page_Load
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
			{
				//设置页码返回时停留位置
				drpTerm.SelectedIndex = int.Parse(ts.IsNull(Session["szgwffshindex"],"0").ToString());
				drpPostType.SelectedIndex = int.Parse(ts.IsNull(Session["szgwffshlxindex"],"0").ToString());
				//绑定字典
				BindDrop();
				//绑定数据
				BindData();
			}
		}
		#endregion 

		#region BindDrop
		//绑定字典对象
		private void BindDrop()
		{
		
			//绑定院系
			SearchYx1.BindDrop(true);
			// Terms are listed newest code first, and each item's value is its termcode, which
			// both BuildSQL and the update compare against termcode.
			DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,
				"select * from PY_tabTerm order by termcode desc ").Tables[0].DefaultView;
			drpTerm.DataSource =dv;
			drpTerm.DataTextField="termname";
			drpTerm.DataValueField="termcode";
			drpTerm.DataBind();
			// No empty "all" item is added here, so after binding the first post type is selected
			// and BuildSQL filters on it.
			drpPostType.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,
				"select szlb,szlbm from dm_szlb order by szlbm").Tables[0].DefaultView;
			drpPostType.DataTextField="szlb";
			drpPostType.DataValueField="szlbm";
			drpPostType.DataBind();

		}
		#endregion 

		#region BindData
		/// <summary>
		/// 绑定数据列表
		/// </summary>
		private void BindData()
		{
			//建立SQL语句
			string strSql=BuildSQL();
			//执行查询
			DataSet ds=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strSql);
			// The label counts every row the query returned, not only the rows on the current grid
			// page.
			DataView dv=ds.Tables[0].DefaultView;

			//显示记录条数
			lblNum.Text="(共:"+dv.Table.Rows.Count.ToString()+"条记录)";

			//页索引值
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["page"],"0").ToString());
			//排序方式
			dv.Sort=ts.IsNull(Session["szjtffshsort"],"").ToString();
			dgData.DataSource=dv;
			
			// The saved page index can exceed the new result, e.g. page index 4 is stored but the
			// filters now give 3 pages; DataBind then throws, and the catch moves to the last page
			// (index 2) and binds again.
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
		#endregion 

		#region BuildSQL
		/// <summary>
		/// 生成SQL语句
		/// </summary>
		public string BuildSQL()
		{
	
			string strSql="select a.xh,a.gwid,a.status status1,b.xm,gwlb=(select szlb from dm_szlb where szlbm=c.gwlx),d.ffje,";
			strSql +="yx=(select xsmc from py_xs where xsbh=b.yxsh),c.gwxx,convert(varchar(10),sqrq,120) sqrq,";
			strSql +="zy=(select zymc from v_zy where id=left(b.xsfl,1)+b.zydm),";
			strSql +="a.status status1,dsxm=(select dsxm from xk_dsxx where dsbh=b.dsbh) from sz_xsgwsqb a";
			// The left joins keep application rows with no matching assessment, but the status
			// condition on d added below then excludes them, because NULL never equals a status
			// value.
			strSql +=" left join xj b on a.xh=b.xh left join sz_bmgwsbb c on a.gwid=c.gwid left join sz_xsgwkhb d on a.gwid=d.gwid and a.xh=d.xh where 1=1";
			// Each filter is appended only when its value is non-empty; "where 1=1" lets every
			// condition begin with " and".
			if(SearchYx1.yxValue!="")strSql=strSql+" and b.yxsh='"+SqlEscape(SearchYx1.yxValue)+"'";

			if(drpTerm.SelectedValue!="")strSql=strSql+" and a.termcode='"+SqlEscape(drpTerm.SelectedValue)+"'";
			if(drpPostType.SelectedValue!="")strSql=strSql+" and c.gwlx='"+SqlEscape(drpPostType.SelectedValue)+"'";
			// Only rdosh is tested: when it is checked, rows whose assessment status is '3' (the
			// value dgData_UpdateCommand writes) are listed; otherwise rows with status '2'.
			if(rdosh.Checked)strSql += " and d.status='3'";
			else strSql += " and d.status='2'";
			strSql+=" order by a.gwid";
			return strSql;
		}
		#endregion 

		#region SqlEscape
		/// <summary>
		/// 转义SQL字符串中的单引号
		/// </summary>
		private static string SqlEscape(string value)
		{
			// Doubles single quotes so the value stays inside its quoted literal, e.g. a'b becomes
			// a''b; null gives an empty string.
			return value==null?"":value.Replace("'","''");
		}
		#endregion 

		#region 事件
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
		
			BindData();
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The new index is stored first because BindData reads the page index only from
			// Session.
			Session["page"] = e.NewPageIndex;
			BindData();
		}
		#endregion 

		#region dgData_ItemCreated
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have ItemIndex -1, so only data rows get the hover
			// colours.
			if (e.Item.ItemIndex >= 0)
			{
				//注册客户端鼠标移动到所在行之上时显示特效
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			LinkButton lb = (LinkButton) e.Item.FindControl("LinkUpdate");
			// Returning the confirm result cancels the postback when the reviewer declines, so
			// dgData_UpdateCommand runs only after confirmation.
			if (lb != null) lb.Attributes.Add("onclick", "return confirm('确定要考核通过吗?')");
		}
		#endregion 

		#region dgData_SortCommand
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clicking the same column twice toggles direction: "xh" becomes "xh desc"; a third
			// click sees that "xh desc" differs from "xh" and sorts ascending again.
			if (ts.IsNull(Session["szjtffshsort"],"").ToString()== e.SortExpression)
				Session["szjtffshsort"] = e.SortExpression + " desc";
			else
				Session["szjtffshsort"] = e.SortExpression;
			BindData();
		}
		#endregion 


		#region 搜索控件事件 cmdQuery_ServerClick

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		#endregion 

		#region 事件

		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//保存学期选择位置
			Session["szgwffshindex"] = drpTerm.SelectedIndex;
			BindData();
		}
		#endregion

		#region dgData_UpdateCommand 发放
		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The row's data key is used as xh, the tenth cell's text is bound as @gwid, and the
			// term is whatever drpTerm currently shows.
			string strXh= dgData.DataKeys[e.Item.ItemIndex].ToString();
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"update sz_xsgwkhb set status='3' where xh='"+SqlEscape(strXh)+"' and termcode='"+SqlEscape(drpTerm.SelectedValue)+"' and gwid=@gwid",new SqlParameter("@gwid",e.Item.Cells[9].Text));
			BindData();

		}
		#endregion 
	
		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs before base.OnInit, so the handlers are attached before
			// Load and the postback events fire.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.rdosh.CheckedChanged += new System.EventHandler(this.rdosh_CheckedChanged);
			this.rdosh1.CheckedChanged += new System.EventHandler(this.rdosh1_CheckedChanged);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void rdosh1_CheckedChanged(object sender, System.EventArgs e)
		{
		
			// Both radio handlers only rebind; BuildSQL reads rdosh.Checked to choose the status
			// filter.
			BindData();
		}

		private void rdosh_CheckedChanged(object sender, System.EventArgs e)
		{
		
			BindData();
		}

	}
}
