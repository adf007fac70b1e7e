/*
 * Lists rows of xw_lwcghjqk joined to xj students with status '1', narrowed by the search
 * controls, and lets a reviewer set each row's zt to '1' or '0'. Handlers all call BindData, which
 * runs BuildSQL with the current filter values, rewrites names as links to the student page and
 * binds every result row to the grid for its own paging. Page number and sort expression are kept
 * in session under xskycgshpage and xskycgshsort, so grid paging, the pager control and sorting
 * all read and write the same state. Export runs BuildSQL1 with the same filters and writes the
 * result as a dBase III file.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using Wuqi.Webdiyer;
using GmisData;
using LogicLayer;
using Infragistics.WebUI.UltraWebGrid;
using System.Text;

namespace Gmis.Graduation
{
	/// <summary>
	/// Derives from PageBase, whose UrlBase is the root for the student links and the exported
	/// file's URL.
	/// </summary>
	public class StudentResearchReview : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.DropDownList GradeList;
		protected System.Web.UI.WebControls.DropDownList StudentTypeList;
		protected System.Web.UI.WebControls.RadioButton RadioButton1;
		protected System.Web.UI.WebControls.RadioButton RadioButton2;
		protected System.Web.UI.WebControls.TextBox StudentIdBox;
		protected System.Web.UI.WebControls.TextBox StudentNameBox;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage Linkbutton3;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected SearchYx SearchYx1;

		/// <summary>
		/// Binding happens only on the first request; later postbacks keep control state and rely
		/// on each event handler calling BindData.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.Page.IsPostBack)
			{
				BindDrop();
				BindData();
			}					
		}
		/// <summary>
		/// 绑定下拉框
		/// </summary>
		private void BindDrop()
		{
			SearchYx1.BindDrop(false);
			GradeList.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select distinct nj from xj order by nj desc");
			GradeList.DataTextField = "nj";
			GradeList.DataValueField = "nj";
			GradeList.DataBind();
			// The empty-valued first entry stands for no grade filter, which BuildSQL skips.
			GradeList.Items.Insert(0, new ListItem("--请选择--",""));
			//绑定身份下拉框
			StudentTypeList.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select xslbm,xslb from dm_xslb  ").Tables[0].DefaultView;
			StudentTypeList.DataTextField = "xslb";
			StudentTypeList.DataValueField = "xslbm";
			StudentTypeList.DataBind();
			StudentTypeList.Items.Insert(0, new ListItem("--请选择--",""));
		}
		
		/// <summary>
		/// 绑定数据
		/// </summary>
		private void BindData()
		{
			// Columns 12 and 13 alternate so only one shows for the zt set being listed; the
			// indexes depend on the column order in the page markup.
			if(RadioButton1.Checked == true)
			{
				dgData.Columns[12].Visible = false;
				dgData.Columns[13].Visible = true;
			}
			else
			{
				dgData.Columns[12].Visible = true;
				dgData.Columns[13].Visible = false;
			}
			DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL()).Tables[0];
			foreach(DataRow row in dt.Rows)
				row["xm"] = StudentLink(row["xh"].ToString(), row["xm"].ToString());
			pager.PageSize =8;
			pager.RecordCount = dt.Rows.Count;
			// The session page is 1-based: the pager uses it directly and the grid index two lines
			// below subtracts one.
			pager.CurrentPageIndex = int.Parse(PageBase.ts.IsNull(Session["xskycgshpage"],"1").ToString());
			pager.CustomInfoText = "记录总数：<font color='blue'><b>"+pager.RecordCount+"</b></font>";
			pager.CustomInfoText += " 总页数：<font color='blue'><b>"+pager.PageCount+"</b></font>";
			pager.CustomInfoText += " 当前页：<font color='red'><b>"+pager.CurrentPageIndex+"</b></font>";
			pager.CustomInfoText += " 每页：<font color='blue'><b>"+pager.PageSize+"</b></font>条记录";
			lblNum.Text = "(共有" + dt.Rows.Count.ToString() + "条)";
			dgData.CurrentPageIndex = int.Parse(PageBase.ts.IsNull(Session["xskycgshpage"],"1").ToString())-1;
			// The sort is set on the view of the full result, so the grid pages through rows
			// already ordered.
			dt.DefaultView.Sort = PageBase.ts.IsNull(Session["xskycgshsort"],"").ToString();
			dgData.DataSource = dt.DefaultView;
			// If the stored page no longer exists, say page 4 after a filter leaves one page,
			// DataBind throws and the grid is rebound at its last page.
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

		/// <summary>
		/// 转义SQL字符串中的单引号
		/// </summary>
		private static string SqlText(string value)
		{
			// Doubling single quotes keeps the value inside its quoted SQL literal: it'd becomes
			// it''d; null yields an empty string.
			return value == null ? "" : value.Replace("'", "''");
		}

		/// <summary>
		/// 生成学生信息链接
		/// </summary>
		private static string StudentLink(string xh, string xm)
		{
			// Apostrophes survive UrlEncode, so %27 replaces them before the id is put inside a
			// single-quoted script string.
			string id = HttpUtility.UrlEncode(xh).Replace("'", "%27");
			string script = "javascript:window.open('" + PageBase.UrlBase + "/StudentRecords/student_info1.aspx?studentid=" + id + "&Action=view','','toolbar=yes,scrollbar=yes;status=yes,resizable=yes')";
			// The onclick script is attribute-encoded and the displayed name HTML-encoded.
			return "<a href=# onclick=\"" + HttpUtility.HtmlAttributeEncode(script) + "\" >" + HttpUtility.HtmlEncode(xm) + "</a>";
		}
		
		/// <summary>
		/// 拼写SQL语句
		/// </summary>
		/// <returns></returns>
		private string BuildSQL()
		{	
			StringBuilder sql= new StringBuilder();

			sql.Append("select b.xh,b.xm,b.yxsh,b.xb,b.nj,");
			// hjsj is cut to its first 10 characters of style 20, giving yyyy-mm-dd; sfhzl becomes
			// '是' when it is 1 and '否' otherwise, including null.
			sql.Append("a.bz,a.pm,a.cgmc,a.id,convert(varchar(10),a.hjsj,20) hjsj,hjjb=(select lwhjjb from dm_lwhjjb where a.hjjb=dm_lwhjjb.lwhjjbm),hjdc=(select lwhjdc from dm_lwhjdc where a.hjdc=dm_lwhjdc.lwhjdcm),case when sfhzl=1 then '是' else '否' end sfhzl,zymc=(select zymc from v_zy where id=left(b.xsfl,1)+b.zydm) from xw_lwcghjqk a,  xj b where  a.xh=b.xh and b.status='1'");
			// A filter is appended only when its control holds a value; blank boxes and the first
			// dropdown entry add nothing.
			if(SearchYx1.yxValue != "")
				sql.Append(" and b.yxsh='"+SqlText(SearchYx1.yxValue)+"'");
			if(GradeList.SelectedValue != "")
				sql.Append(" and b.nj='"+SqlText(GradeList.SelectedValue)+"' ");
			if(StudentTypeList.SelectedValue!="")
				sql.Append(" and b.xslb='"+SqlText(StudentTypeList.SelectedValue)+"' ");
			// Trim is used only to test for emptiness; the untrimmed text goes into the query.
			if(StudentIdBox.Text.Trim() != "")
				sql.Append("  and a.xh='"+SqlText(StudentIdBox.Text)+"' ");
			if(StudentNameBox.Text.Trim() != "")
				sql.Append(" and b.xm='"+SqlText(StudentNameBox.Text)+"' ");
			// RadioButton1 selects rows with zt '1'; the other branch takes the rest, treating a
			// null zt as '0'.
			if(RadioButton1.Checked == true)
				sql.Append(" and a.zt='1' ");
			else
				sql.Append(" and isnull(a.zt,'0')!='1' ");
			return sql.ToString();
		}
		/// <summary>
		/// Matches BuildSQL except for the missing zymc subquery; only the export calls it, so its
		/// names stay plain text.
		/// </summary>
		private string BuildSQL1()
		{	
			StringBuilder sql= new StringBuilder();
			sql.Append("select b.xh,b.xm,b.yxsh,b.xb,b.nj,");
			sql.Append("a.bz,a.pm,a.cgmc,a.id,convert(varchar(10),a.hjsj,20) hjsj,hjjb=(select lwhjjb from dm_lwhjjb where a.hjjb=dm_lwhjjb.lwhjjbm),hjdc=(select lwhjdc from dm_lwhjdc where a.hjdc=dm_lwhjdc.lwhjdcm),case when sfhzl=1 then '是' else '否' end sfhzl from xw_lwcghjqk a,  xj b where  a.xh=b.xh and b.status='1'");
			if(SearchYx1.yxValue != "")
				sql.Append(" and b.yxsh='"+SqlText(SearchYx1.yxValue)+"'");
			if(GradeList.SelectedValue != "")
				sql.Append(" and b.nj='"+SqlText(GradeList.SelectedValue)+"' ");
			if(StudentTypeList.SelectedValue!="")
				sql.Append(" and b.xslb='"+SqlText(StudentTypeList.SelectedValue)+"' ");
			if(StudentIdBox.Text.Trim() != "")
				sql.Append("  and a.xh='"+SqlText(StudentIdBox.Text)+"' ");
			if(StudentNameBox.Text.Trim() != "")
				sql.Append(" and b.xm='"+SqlText(StudentNameBox.Text)+"' ");
			if(RadioButton1.Checked == true)
				sql.Append(" and a.zt='1' ");
			else
				sql.Append(" and isnull(a.zt,'0')!='1' ");

			return sql.ToString();
		}

		
		#region dataGrid数据操作
		//数据翻页

		private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			// One is added because DataGrid pages start at 0 while the stored page starts at 1.
			Session["xskycgshpage"]= e.NewPageIndex + 1;
			BindData();
		}

		//数据排序
		private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
		{
			// A repeat click on the same column switches to descending; clicking again restores
			// ascending, since "cgmc desc" no longer equals "cgmc".
			if( PageBase.ts.IsNull(Session["xskycgshsort"],"").ToString()   == e.SortExpression)
				Session["xskycgshsort"] = e.SortExpression + " desc";
			else
				Session["xskycgshsort"] = e.SortExpression ;
			BindData();
		}
		
		//修改操作
		private void dgData_UpdateCommand(object source, DataGridCommandEventArgs e)
		{
			// DataKeys is indexed by the row's position on the current page, the same position
			// ItemIndex gives.
			string key=dgData.DataKeys[e.Item.ItemIndex].ToString();
			// With zt set to '1' the row belongs to the RadioButton1 list, so the rebind takes it
			// out of the other one.
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"update  xw_lwcghjqk set zt='1' where id='"+SqlText(key)+"' ");
			BindData();

		}

		/// <summary>
		/// Header, footer and pager items have ItemIndex -1 and get no hover colours.
		/// </summary>
		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			//三色显示 
			if(e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';"); 
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';"); 
			}
			//审核增加提示
			LinkButton button1 = (LinkButton)e.Item.FindControl("LinkButton1");
			// Items without the button return null from FindControl; when confirm returns false
			// the click does not post back.
			if (button1 != null)
				button1.Attributes.Add("onclick", "return confirm('是否确认审核通过?')");
			LinkButton button2 = (LinkButton)e.Item.FindControl("LinkButton2");
			if (button2 != null)
				button2.Attributes.Add("onclick", "return confirm('是否确认撤消审核通过?')");
		}
		#endregion


		#region 删除操作
		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{			
			string key=dgData.DataKeys[e.Item.ItemIndex].ToString();
			// A zt of '0' puts the row back among those whose zt is not '1'.
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"update  xw_lwcghjqk set zt='0' where id='"+SqlText(key)+"' ");
			BindData();
		}
		#endregion

		private void RadioButton2_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void RadioButton1_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		#region Web 窗体设计器生成的代码

		/// <summary>
		/// Handlers are attached in InitializeComponent before base.OnInit, so they are in place
		/// before Load and the postback events.
		/// </summary>
		protected override void OnInit(EventArgs e)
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
			this.RadioButton1.CheckedChanged += new System.EventHandler(this.RadioButton1_CheckedChanged);
			this.RadioButton2.CheckedChanged += new System.EventHandler(this.RadioButton2_CheckedChanged);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.dgData.ItemCreated +=new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.pager.PageChanged+=new Wuqi.Webdiyer.PageChangedEventHandler(pager_PageChanged);
			this.Linkbutton3.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Linkbutton3_ServerClick);
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void Linkbutton3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}
		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// NewPageIndex from the pager is stored directly as the 1-based page BindData reads.
			Session["xskycgshpage"]= e.NewPageIndex;
			BindData();
		}

		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			// Each export gets its own GUID-named folder, so simultaneous exports do not overwrite
			// one file.
			string exportDir = Guid.NewGuid().ToString("N");
			System.IO.Directory.CreateDirectory(Server.MapPath("../out/" + exportDir + "/"));
			DbFileMapDataSet exporter = new DbFileMapDataSet(Server.MapPath("../out/" + exportDir + "/"), "xskycg", DbFileMapDataSet.TableType.dBase3);
			DataSet dataset=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,this.BuildSQL1());
			string filename="";
			if(exporter.Convert(dataset) == true)
			{
				// The URL must name the same folder and the xskycg table name passed to the
				// exporter.
				filename = PageBase.UrlBase + "/out/" + exportDir + "/xskycg.dbf";
				Response.Write("<script language=javascript>window.open('"+filename+"')</script>");
			}
			else
				PageCtrl.ShowMessage(this, "导出失败，请联系管理员!");
		}
	}
}
