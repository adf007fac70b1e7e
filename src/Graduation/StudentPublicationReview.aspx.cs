/*
 * Lists rows of xw_lwcg joined to xj students with status '1', filtered by the search controls,
 * and lets a reviewer switch each row's zt value between '1' and '0'. Every event handler ends in
 * BindData, which rebuilds the query from the current control values through BuildSQL, reruns it,
 * turns names into pop-up links and binds the whole result to the grid. The current page and sort
 * expression live in session under xsfblwjgshpage and xsfblwjgsort, so they survive postbacks and
 * are shared by grid paging, the pager control and sorting. Exporting reruns the same filters
 * through BuildSQL1 and writes a dBase III file into a new folder.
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
	/// Inherits PageBase, whose UrlBase supplies the root for the student links and the export
	/// download path.
	/// </summary>
	public class StudentPublicationReview : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.DropDownList GradeList;
		protected System.Web.UI.WebControls.DropDownList StudentTypeList;
		protected System.Web.UI.WebControls.TextBox StudentIdBox;
		protected System.Web.UI.WebControls.TextBox StudentNameBox;
		protected System.Web.UI.WebControls.RadioButtonList drostatus1;
		protected System.Web.UI.WebControls.RadioButton RadioButton1;
		protected System.Web.UI.WebControls.RadioButton RadioButton2;
		protected System.Web.UI.HtmlControls.HtmlInputImage Linkbutton3;
		protected SearchYx SearchYx1;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected Wuqi.Webdiyer.AspNetPager pager;

		#region 页面初始化操作
		/// <summary>
		/// Dropdowns and grid are filled only on the first request; on postbacks the controls keep
		/// their state and each handler rebinds, so binding the dropdowns again here would replace
		/// their items before handlers read the selections.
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
		/// InitializeComponent runs before base.OnInit so that the Load handler and the control
		/// events are attached before the page raises them.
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
			// The empty-valued first item means no grade filter, because BuildSQL skips a
			// condition whose SelectedValue is empty.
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
			// Only one of columns 17 and 18 is shown, chosen by which zt set is listed; these
			// indexes must follow the column order declared in the page markup.
			if(RadioButton1.Checked == true)
			{
				dgData.Columns[17].Visible = false;
				dgData.Columns[18].Visible = true;
			}
			else
			{
				dgData.Columns[17].Visible = true;
				dgData.Columns[18].Visible = false;
			}
			DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL()).Tables[0];
			// Each name is replaced by link markup, so from here the xm column holds HTML, with
			// the name text already encoded by StudentLink.
			foreach(DataRow row in dt.Rows)
				row["xm"] = StudentLink(row["xh"].ToString(), row["xm"].ToString());
			pager.PageSize =8;
			pager.RecordCount = dt.Rows.Count;
			// The stored page number is 1-based: the pager takes it as is, while the grid index
			// below subtracts one. With 17 rows at 8 per page the pager reports 3 pages.
			pager.CurrentPageIndex = int.Parse(PageBase.ts.IsNull(Session["xsfblwjgshpage"],"1").ToString());
			pager.CustomInfoText = "记录总数：<font color='blue'><b>"+pager.RecordCount+"</b></font>";
			pager.CustomInfoText += " 总页数：<font color='blue'><b>"+pager.PageCount+"</b></font>";
			pager.CustomInfoText += " 当前页：<font color='red'><b>"+pager.CurrentPageIndex+"</b></font>";
			pager.CustomInfoText += " 每页：<font color='blue'><b>"+pager.PageSize+"</b></font>条记录";
			dgData.CurrentPageIndex = int.Parse(PageBase.ts.IsNull(Session["xsfblwjgshpage"],"1").ToString())-1;
			this.lblNum.Text = "(共有" + dt.Rows.Count.ToString() + "条)";												
			// Sorting is set on the DataView, so it orders the whole result before the grid takes
			// out the current page.
			dt.DefaultView.Sort = PageBase.ts.IsNull(Session["xsfblwjgsort"],"").ToString();
			dgData.DataSource = dt.DefaultView;
			// A stored page past the end of a new result, for example page 5 kept in session after
			// a filter leaves two pages, makes DataBind throw; the grid then falls back to its
			// last page and binds again.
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
			// Doubles each single quote so the value stays inside a quoted SQL literal, for
			// example O'Neil becomes O''Neil; null becomes an empty string.
			return value == null ? "" : value.Replace("'", "''");
		}

		/// <summary>
		/// 生成学生信息链接
		/// </summary>
		private static string StudentLink(string xh, string xm)
		{
			// UrlEncode leaves apostrophes unchanged, so they are replaced with %27 to keep the id
			// from ending the JavaScript string literal.
			string id = HttpUtility.UrlEncode(xh).Replace("'", "%27");
			string script = "javascript:window.open('" + PageBase.UrlBase + "/StudentRecords/student_info1.aspx?studentid=" + id + "&Action=view','','toolbar=yes,scrollbar=yes;status=yes,resizable=yes')";
			// The script is attribute-encoded for the onclick value and the name is HTML-encoded
			// for the link text.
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
			sql.Append("a.*,fblb=(select fblb from dm_lwfblb where fblbm=a.fbnb),zymc=(select zymc from v_zy where id=left(b.xsfl,1)+b.zydm) from xw_lwcg a,  xj b where  a.xh=b.xh and b.status='1'");
			// Each filter is added only when its control has a value, so the empty first dropdown
			// items and blank text boxes mean no restriction.
			if(SearchYx1.yxValue != "")
				sql.Append(" and b.yxsh='"+SqlText(SearchYx1.yxValue)+"'");
			if(GradeList.SelectedValue != "")
				sql.Append(" and b.nj='"+SqlText(GradeList.SelectedValue)+"' ");
			if(StudentTypeList.SelectedValue!="")
				sql.Append(" and b.xslb='"+SqlText(StudentTypeList.SelectedValue)+"' ");
			// The text is trimmed only for the emptiness test; the compared value is the text as
			// entered.
			if(StudentIdBox.Text.Trim() != "")
				sql.Append("  and a.xh='"+SqlText(StudentIdBox.Text)+"' ");
			if(StudentNameBox.Text.Trim() != "")
				sql.Append(" and b.xm='"+SqlText(StudentNameBox.Text)+"' ");
			// RadioButton1 lists rows with zt '1'; otherwise all other rows are listed, and isnull
			// makes a null zt count as not '1'.
			if(RadioButton1.Checked == true)
				sql.Append(" and a.zt='1' ");
			else
				sql.Append(" and isnull(a.zt,'0')!='1' ");
			return sql.ToString();
		}
		/// <summary>
		/// Same joins and filters as BuildSQL without the zymc subquery; used only by the export,
		/// so exported names are plain database values rather than links.
		/// </summary>
		private string BuildSQL1()
		{	
			StringBuilder sql= new StringBuilder();
			sql.Append("select b.xh,b.xm,b.yxsh,b.xb,b.nj,");
			sql.Append("a.*,fblb=(select fblb from dm_lwfblb where fblbm=a.fbnb) from xw_lwcg a,  xj b where  a.xh=b.xh and b.status='1'");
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
			// DataGrid page indexes start at 0, so one is added to keep the session value 1-based
			// like the pager's.
			Session["xsfblwjgshpage"]= e.NewPageIndex + 1;
			BindData();
		}

		//数据排序
		private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
		{
			// Clicking the same column twice appends desc: "xm" then "xm desc"; a third click
			// compares "xm desc" with "xm", finds them unequal and goes back to "xm".
			if( PageBase.ts.IsNull(Session["xsfblwjgsort"],"").ToString()   == e.SortExpression)
				Session["xsfblwjgsort"] = e.SortExpression + " desc";
			else
				Session["xsfblwjgsort"] = e.SortExpression ;
			BindData();
		}
		
		//修改操作
		private void dgData_UpdateCommand(object source, DataGridCommandEventArgs e)
		{
			// ItemIndex is the row's position on the current page, which matches the DataKeys
			// filled by the last bind.
			string key=dgData.DataKeys[e.Item.ItemIndex].ToString();
			// Setting zt to '1' moves the row into the set listed when RadioButton1 is checked, so
			// the rebind removes it from the other list.
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"update  xw_lwcg set zt='1' where id='"+SqlText(key)+"' ");
			BindData();

		}

		/// <summary>
		/// ItemIndex is -1 for header, footer and pager items, so hover colours go only on data
		/// rows.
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
			// FindControl returns null on items without the button, such as the header; a false
			// result from confirm cancels the postback.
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
			// Sets zt to '0', which lists the row with the rows whose zt is not '1'.
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"update  xw_lwcg set zt='0' where id='"+SqlText(key)+"' ");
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
			// The pager's NewPageIndex is stored without adjustment, as the 1-based value BindData
			// expects.
			Session["xsfblwjgshpage"]= e.NewPageIndex;
			BindData();
		}

		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			// A fresh GUID folder per export keeps two exports from writing to the same file.
			string exportDir = Guid.NewGuid().ToString("N");
			System.IO.Directory.CreateDirectory(Server.MapPath("../out/" + exportDir + "/"));
			DbFileMapDataSet exporter = new DbFileMapDataSet(Server.MapPath("../out/" + exportDir + "/"), "xskycg", DbFileMapDataSet.TableType.dBase3);
			DataSet dataset=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,this.BuildSQL1());
			string filename="";
			if(exporter.Convert(dataset) == true)
			{
				// The download path must match the folder created above and the xskycg name given
				// to the exporter.
				filename = PageBase.UrlBase + "/out/" + exportDir + "/xskycg.dbf";
				Response.Write("<script language=javascript>window.open('"+filename+"')</script>");
			}
			else
				PageCtrl.ShowMessage(this, "导出失败，请联系管理员!");
		}
	}
}
