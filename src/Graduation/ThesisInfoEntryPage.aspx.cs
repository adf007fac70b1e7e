/*
 * Lists students with status '1', narrowed by college, grade and an xh range. A radio choice
 * switches between students already in xw_lwdbxx and those not yet there whose xj_dblwxxb status
 * is '1'. BindData shows one of grid columns 7 and 8 to match that choice, runs BuildSQL, and
 * feeds both the AspNetPager and the DataGrid, which share the page number in
 * Session["xsdbxxlrpage"]. Page_Load binds only on the first request; later requests rebind
 * through the wired handlers. The edit and add commands go to DefenseEntryPage.aspx with the row's
 * first cell as xh.
 */
using System;

namespace Gmis.Graduation
{
	public class ThesisInfoEntryPage : Belbedor.Common.PageBase
	{
		#region 定义变量、常量

		//项目必须
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		//任意加入的
		protected System.Web.UI.WebControls.RadioButtonList drostatus;
		protected System.Web.UI.WebControls.TextBox txtjsxhSearch;
		protected System.Web.UI.WebControls.TextBox txtksxhSearch;
		protected SearchNj SearchNj1;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected SearchYx SearchYx1;

		#endregion

		#region Load 及 绑定

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!this.Page.IsPostBack)
			{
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
			// With "1" (students already registered) column 8 is shown and column 7 is hidden; any
			// other value does the reverse.
			if(drostatus.SelectedValue == "1")//已登记学生信息
			{
				dgData.Columns[7].Visible = false;
				dgData.Columns[8].Visible = true;
			}
			else
			{
				dgData.Columns[7].Visible = true;
				dgData.Columns[8].Visible = false;
			}

			string strSQL = BuildSQL();
			System.Data.DataTable dt = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), System.Data.CommandType.Text, strSQL).Tables[0];

			lblNum.Text = "(共有"+dt.Rows.Count.ToString()+"人)";

			// Five rows per page; RecordCount must be set before PageCount is read for the info
			// text below.
			pager.PageSize = 5;
			pager.RecordCount = dt.Rows.Count;
			pager.CurrentPageIndex = int.Parse(ts.IsNull(Session["xsdbxxlrpage"],"1").ToString());
			pager.CustomInfoText = "记录总数：<font color='blue'><b>" + pager.RecordCount.ToString() + "</b></font>";
			pager.CustomInfoText += " 总页数：<font color='blue'><b>" + pager.PageCount.ToString() + "</b></font>";
			pager.CustomInfoText += " 当前页：<font color='red'><b>" + pager.CurrentPageIndex.ToString() + "</b></font>";
			pager.CustomInfoText += " 每页：<font color='blue'><b>" +pager.PageSize.ToString()+ "</b></font>条记录";
			
			// The session number is one-based for the pager and reduced by one for the grid, so a
			// stored 3 shows pager page 3 and grid index 2, and the "1" fallback gives the first
			// page.
			dgData.CurrentPageIndex = int.Parse(ts.IsNull(Session["xsdbxxlrpage"],"1").ToString())-1;
			dt.DefaultView.Sort=ts.IsNull(Session["xsdbxxlrsort"],"").ToString();
			dgData.DataSource = dt.DefaultView;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// When the stored page lies beyond the last page, for example after a narrower
				// search, the grid drops to its last page.
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}			
		}
		


		public string BuildSQL()
		{
			// The v_zy join key is the first xsfl character followed by zydm, so xsfl '10' with
			// zydm '0812' matches id '10812'.
			string strSQL="select a.xh,a.xm,a.xslb xslbm,b.xslb,a.dsbh,c.dsxm,d.lwtm,a.yxsh,e.xsmc,a.zydm,f.zymc from xj a left join dm_xslb b on a.xslb=b.xslbm";
			strSQL += " left join xk_dsxx c on a.dsbh=c.dsbh left join xj_dblwxxb d on a.xh=d.xh left join py_xs e on a.yxsh=e.xsbh left join v_zy f";
			strSQL += " on left(a.xsfl,1)+a.zydm=f.id where a.status='1' ";
			if (SearchYx1.yxValue != "") strSQL += " and a.yxsh='"+ SearchYx1.yxValue.Replace("'", "''") +"'"; 
			if (SearchNj1.njValue != "") strSQL += " and a.nj='"+ SearchNj1.njValue.Replace("'", "''") +"'";
			// "1" keeps only xh values present in xw_lwdbxx; anything else keeps those absent from
			// it whose joined xj_dblwxxb row has status '1'.
			if (drostatus.SelectedValue == "1") strSQL += " and a.xh in(select xh from xw_lwdbxx)"; 
			else strSQL += " and d.status='1' and a.xh not in(select xh from xw_lwdbxx)"; 
			// Both bounds are inclusive string comparisons, so xh values sort character by
			// character.
			if (txtksxhSearch.Text.Trim() != "") strSQL += " and a.xh>='"+ txtksxhSearch.Text.Replace("'", "''") +"'"; 
			if (txtjsxhSearch.Text.Trim() != "") strSQL += " and a.xh<='"+ txtjsxhSearch.Text.Replace("'", "''") +"'"; 

			return strSQL;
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
			drostatus.SelectedIndexChanged += new System.EventHandler(this.drostatus_SelectedIndexChanged);
			dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			Image2.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image2_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["xsdbxxlrpage"] = e.NewPageIndex ;
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemIndex>=0) 
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			if (ts.IsNull(Session["xsdbxxlrsort"],"").ToString() == e.SortExpression) 
				Session["xsdbxxlrsort"] = e.SortExpression + " desc";
			else 
				Session["xsdbxxlrsort"] = e.SortExpression;
			BindData();
		}

		private void Image2_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void drostatus_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(drostatus.SelectedValue == "1")//已登记学生信息
			{
				dgData.Columns[7].Visible = false;
				dgData.Columns[8].Visible = true;
			}
			else
			{
				dgData.Columns[7].Visible = true;
				dgData.Columns[8].Visible = false;
			}
			BindData();
		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)//修改
		{
			// Update and Delete both redirect with cell 0, which holds xh as the query's first
			// column.
			Response.Redirect("DefenseEntryPage.aspx?xh=" + e.Item.Cells[0].Text);
		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)//添加
		{
			Response.Redirect("DefenseEntryPage.aspx?xh=" + e.Item.Cells[0].Text);
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// AspNetPager page numbers are one-based, which matches the minus one applied in
			// BindData.
			Session["xsdbxxlrpage"] = e.NewPageIndex ;
			BindData();
		}

	}
}
