/*
 * Thesis proposal review list like ThesisProposalReviewPage, but without the startup redirect,
 * since it is the page that one redirects to. BuildSQL turns the department, grade, student-number
 * range and status filters plus the login user's jsbh_dsbh mapping into one query; BindData runs
 * it and pages the result with the AspNetPager and the DataGrid. The page number and sort order
 * are kept in Session under the same keys the other page uses. Row commands approve, reject or
 * open a detail window, and approve-all here changes only the rows on the grid's current page.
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

using ICSharpCode.SharpZipLib.Zip;
using LogicLayer;
namespace Gmis.Scheduling
{
	/// <summary>
	/// 开题报告审核
	/// </summary>
	public class ktbgsh_fxls_dradatra : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		/// <summary>
		/// Its selected value is compared with sftg, and "1" switches the grid to the approved
		/// layout.
		/// </summary>
		protected System.Web.UI.WebControls.RadioButtonList drostatus;
		/// <summary>
		/// Lower bound of the student-number range; without txtxh2 it becomes an exact match.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtxh1;
		protected Gmis.SearchYx SearchYx1;
		protected System.Web.UI.WebControls.CheckBox chkkt;
		protected System.Web.UI.WebControls.LinkButton btnqbshtg;
		protected System.Web.UI.WebControls.TextBox txtxh2;
		/// <summary>
		/// Paging bar whose 1-based page number is mirrored into Session.
		/// </summary>
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected Gmis.SearchNj SearchNj1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
			{
				// A browser confirm guards the approve-all postback.
				if (this.chkkt.Checked) { this.btnqbshtg.Attributes.Add("onclick","return confirm('是否确定全部审核通过，确定吗？')");}
				else { this.btnqbshtg.Attributes.Add("onclick","return confirm('是否确定全部审核通过，确定吗？')");}

				// Column 17 starts hidden and trades places with column 16 when the status
				// changes.
				dgData.Columns[17].Visible = false;
				
				// The filters are bound first because BuildSQL reads them.
				BindDrop();
				BindData();
			}
		}

		private void BindDrop()
		{
			SearchYx1.BindDrop(true);
			SearchNj1.BindDrop(true);
		}
		/// <summary>
		/// 绑定数据到表格
		/// </summary>
		private void BindData()
		{
			// All matching rows are loaded, and paging happens in memory.
			DataSet ds = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL());
			DataTable dt = ds.Tables[0];	

			this.lblNum.Text="(共有"+dt.Rows.Count.ToString()+"人)";
	
			this.pager.PageSize = 5;		//设置分页控件每页显示的记录数
			pager.RecordCount = dt.Rows.Count;
			// The 1-based page comes from Session and defaults to 1.
			pager.CurrentPageIndex = int.Parse(ts.IsNull(Session["ktbhsh_fxlspage"],"1").ToString());
			pager.CustomInfoText = "记录总数：<font color='blue'><b>"+pager.RecordCount+"</b></font>";
			pager.CustomInfoText +=" 总页数：<font color='blue'><b>"+pager.PageCount+"</b></font>";
			pager.CustomInfoText +=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex+"</b></font>";
			pager.CustomInfoText +=" 每页：<font color='blue'><b>"+pager.PageSize+"</b></font>条记录";

			// The grid index is the stored page minus one, so page 2 becomes index 1.
			dgData.CurrentPageIndex = int.Parse(ts.IsNull(Session["ktbhsh_fxlspage"],"1").ToString()) - 1; //指示从DataGrid的第几页显示数据（CurrentPageIndex的取值从0开始)
			// An empty value keeps query order; otherwise the sort text is set by
			// dgData_SortCommand.
			dt.DefaultView.Sort = ts.IsNull(Session["fxlsktbgshsort"],"").ToString();
			dgData.DataSource =dt.DefaultView;
			// When the saved page is past the end, binding throws and the grid falls back to its
			// last page.
			try
			{
				dgData.DataBind();	
			}
			catch
			{
				dgData.CurrentPageIndex = dgData.PageCount-1;
				dgData.DataBind();
			}
			
		}

		
		public string BuildSQL()
		{
			// An empty dsbh from jsbh_dsbh leaves out the dsbh filter.
			string dsbh = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select dsbh from jsbh_dsbh where jsbh='"+ ts.IsNull(Session["Gmis_LoginUserId"],"").ToString().Replace("'","''") +"'"),"").ToString();

			string sql = "select yxmc=(select xsmc from py_xs where xsbh=b.yxsh),convert(varchar(10),a.sqrq,120) sqrq,a.bz ktdd,";

			sql+="a.xh,b.xm,dsxm=(select dsxm from xk_dsxx where dsbh=b.dsbh),lwtm,tmly,lwlx=(select lwlx from dm_lwlx where lwlxm=a.lwlx),";
			// ywht '1' is shown as 有, and anything else as 无.
			sql+="case when ywht='1' then '有' else '无' end ywht,jfs,lwksny,lwjzny,cxrs,tgrs,btgrs,zzxm,xzzcry,a.bz";
			sql+=" from xw_lwktbgsqb a,xj b where a.xh=b.xh";
			// Optional filters have single quotes doubled before they are embedded.
			if(SearchYx1.yxValue!="") {sql+=" and b.yxsh='"+SearchYx1.yxValue.Replace("'","''")+"'";}
			if(SearchNj1.njValue != "") { sql+=" and b.nj='"+SearchNj1.njValue.Replace("'","''")+"'";}
			if(this.txtxh1.Text.Trim()!="")
			{
				if(this.txtxh2.Text.Trim()=="")
				{
					sql+=" and b.xh='"+this.txtxh1.Text.Replace("'","''")+"'";
				}
				else
				{
					// Inclusive string comparison on student numbers; filling only txtxh2 adds no
					// filter.
					sql+=" and b.xh>='"+this.txtxh1.Text.Replace("'","''")+"' and b.xh<='"+this.txtxh2.Text.Replace("'","''")+"'";
				}
			}
			// The status filter is always present, so one status is listed at a time.
			sql+=" and sftg='"+this.drostatus.SelectedValue.Replace("'","''")+"'";



			// Fixed student category applied to every query.
			sql += " and b.xsfl='20'";
			if(dsbh!="") {sql+=" and b.dsbh='"+dsbh.Replace("'","''")+"' ";}	//如果不是管理员，就要进行授权过滤
			return sql;
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// The handlers, including Load, are attached before base.OnInit.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.chkkt.CheckedChanged += new System.EventHandler(this.chkkt_CheckedChanged);
			this.drostatus.SelectedIndexChanged += new System.EventHandler(this.drostatus_SelectedIndexChanged);
			this.btnqbshtg.Click += new System.EventHandler(this.btnqbshtg_Click);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Image2.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image2_ServerClick);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_EditCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
            this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		//刷新
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{BindData();}

		//页码发生更改时，响应的事件
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Converts the grid's 0-based index to the 1-based page kept in Session.
			Session["ktbhsh_fxlspage"] = e.NewPageIndex + 1;
			BindData();
		}

		//attributes
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Only data rows, with ItemIndex 0 or more, get the hover colours.
			if (e.Item.ItemIndex >=0)
			{
			
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			// Items without LinkButton1 return null and get no prompt.
			LinkButton ctrl = (LinkButton)e.Item.FindControl("LinkButton1");
			if(ctrl!=null)
			if(this.chkkt.Checked)
			{
				//如果成功开题，那么绑定OnClick事件，弹出一个提示框			
				ctrl.Attributes.Add("onclick","return confirm('是否确定审核通过，确定吗？')");
			}
			else
			{
				//如果没有成功开题，那么绑定OnClick事件，弹出一个提示框			
				ctrl.Attributes.Add("onclick","return confirm('是否确定审核通过，确定吗？')");
			}
		}
		//排序
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Repeating a sort expression appends " desc"; a different one starts ascending again.
			if(ts.IsNull(Session["fxlsktbgshsort"],"").ToString()== e.SortExpression)
				Session["fxlsktbgshsort"] = e.SortExpression + " desc";
			else
				Session["fxlsktbgshsort"] = e.SortExpression;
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
						
			// The approved view hides column 16 and approve-all and shows column 17.
			if (drostatus.SelectedValue == "1")	//如果是选择的是已通过
			{
				dgData.Columns[16].Visible = false;
				dgData.Columns[17].Visible = true;
				btnqbshtg.Visible = false; 
			}
			else
			{			
				dgData.Columns[16].Visible = true;
				dgData.Columns[17].Visible = false;
				btnqbshtg.Visible = true;
			}
			
			// Rebinds so BuildSQL uses the new status.
			BindData();	
		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Approves the student whose number is in cell 0.
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"update xw_lwktbgsqb set sftg='1' where xh='"+e.Item.Cells[0].Text.Replace("'","''")+"'");
			BindData();
		}

		private void btnqbshtg_Click(object sender, System.EventArgs e)
		{
			int i=0;
			// Loops over dgData.Items, which holds only the rows bound on the current grid page,
			// so with 5 rows shown only those 5 students are updated.
			if(this.chkkt.Checked)
			{
				for(i=0;i<this.dgData.Items.Count;i++)
					{SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"update xw_lwktbgsqb set sftg='1' where xh='"+this.dgData.Items[i].Cells[0].Text.Replace("'","''")+"'");}
			}
			else
			{
				for(i=0;i<this.dgData.Items.Count;i++)
					{SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"update xw_lwktbgsqb set sftg='1' where xh='"+this.dgData.Items[i].Cells[0].Text.Replace("'","''")+"'");}
			}
			// Rebinding may leave the saved page past the end, and BindData's catch then shows the
			// last page.
			BindData();
		}

		private void chkkt_CheckedChanged(object sender, System.EventArgs e)
		{
			int i=0;
			if(this.chkkt.Checked)
			{
			
				// Clear drops every attribute before the confirm is added back.
				this.btnqbshtg.Attributes.Clear();
				this.btnqbshtg.Attributes.Add("onclick","return confirm('是否确定全部审核通过，确定吗？')");

				for(i=0;i<this.dgData.Items.Count;i++)
				{
					// Each item is expected to hold LinkButton1, since the cast is used without a
					// null check.
					LinkButton ctrl = (LinkButton)this.dgData.Items[i].FindControl("LinkButton1");
					ctrl.Attributes.Clear();
					ctrl.Attributes.Add("onclick","return confirm('是否确定审核通过，确定吗？')");
				}
			}
			else
			{
				this.btnqbshtg.Attributes.Clear();
				this.btnqbshtg.Attributes.Add("onclick","return confirm('是否确定全部审核通过，确定吗？')");
				for(i=0;i<this.dgData.Items.Count;i++)
				{
					LinkButton ctrl = (LinkButton)this.dgData.Items[i].FindControl("LinkButton1");
					ctrl.Attributes.Clear();
					ctrl.Attributes.Add("onclick","return confirm('是否确定全部审核通过，确定吗？')");
				}
			}
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// The pager's page is already 1-based and is stored unchanged.
			Session["ktbhsh_fxlspage"] = e.NewPageIndex;
			BindData();
		}

		/// <summary>
		/// Rejects the row's student by setting sftg to '0'.
		/// </summary>
		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			//选择未通过的话，更新审核未通过
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"update xw_lwktbgsqb set sftg='0' where xh='"+e.Item.Cells[0].Text.Replace("'","''")+"'");
			BindData();
		}

		/// <summary>
		/// Writes an inline script that opens ktbgshdetail.aspx in a new window, passing cell 0's
		/// text as the xh query value.
		/// </summary>
		private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			//打开一个单页，显示详细信息
			Response.Write("<script language=javascript>window.open('ktbgshdetail.aspx?xh="+e.Item.Cells[0].Text+"','','top=0,left=0, toolbar=no, menubar=no, scrollbars=yes, resizable=yes,location=no, status=no')</script>");

		}
	}
}
