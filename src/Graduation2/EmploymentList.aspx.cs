/*
 * Shows the same paged, sortable employment grid as the export page, filtered by year and student
 * group, and redirects to jyxxdjEdit.aspx when a row's update command fires. BindDrop fills the
 * year list on the first request, BindData runs BuildSQL and pages the result in memory, and the
 * pager, grid, radio and search handlers call BindData again. Page number and sort are kept in
 * Session under jyxxdjpage and yjxxdjsort, which differ from the export page's keys.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using LogicLayer;

namespace Gmis.Graduation2
{
	public class EmploymentList : Nsoft.Common.PageBase {
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		protected System.Web.UI.WebControls.DropDownList YearDropDown;
		protected System.Web.UI.WebControls.RadioButton OtherStudentRadio;
		protected System.Web.UI.WebControls.RadioButton MasterStudentRadio;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected SearchStudentCategory XlsSearch;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!this.Page.IsPostBack) 
			{
				// BindDrop comes first so that BuildSQL sees the newest year selected.
				this.BindDrop();
				this.BindData();
			}
		}
		private void BindDrop()
		{
			this.YearDropDown.DataSource = GmisData.SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select distinct nd from jy_jyxxb order by nd desc");
			this.YearDropDown.DataTextField = "nd";
			this.YearDropDown.DataValueField = "nd";
			this.YearDropDown.DataBind();
		}
		private void BindData()
		{
			DataTable dt=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,this.BuildSQL()).Tables[0];     //生成DATASET对象
			lblNum.Text="(共有"+dt.Rows.Count.ToString()+"人)";
			//设置分页控件
			pager.PageSize=15;
			pager.RecordCount=dt.Rows.Count;
			//datagrid当前显示页索引值当前页大于实际页数时，显示最后一页
			pager.CurrentPageIndex=int.Parse(ts.IsNull(Session["jyxxdjpage"],"1").ToString());

			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";

			// The stored 1-based page number is shifted to the grid's 0-based index, e.g. 2
			// becomes 1.
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["jyxxdjpage"],"1").ToString())-1;
			dt.DefaultView.Sort=ts.IsNull(Session["yjxxdjsort"],"").ToString();
			dgData.DataSource=dt.DefaultView;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// Out-of-range pages, e.g. after a group switch shrinks the result, fall back to
				// the last page.
				dgData.CurrentPageIndex = dgData.PageCount -1;
				dgData.DataBind();
			}
		}

		public string BuildSQL()
		{
			String ret ="select a.xh,a.xm,b.xysh,a.xb,a.nj,mz=(select mz from dm_mz where mzm=a.mzm),";
			ret +="left(convert(varchar(10),a.rxrq,120),4) as rxnf,zy=(select mc from py_zy where zydm=a.zydm)";
			ret += ",b.xysh from xj a,jy_jyxxb b where a.xh=b.xh";
			// Any state other than MasterStudentRadio checked selects xsfl '11'.
			if (MasterStudentRadio.Checked)
				ret+=" and a.xsfl='10'";
			else
				ret+=" and a.xsfl='11'";
			if(YearDropDown.SelectedValue!="")
				ret+=" and b.nd='"+this.YearDropDown.SelectedValue.Replace("'","''")+"'";
			ret+=" order by b.xysh";
			return ret;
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
			this.MasterStudentRadio.CheckedChanged += new System.EventHandler(this.rdoxsfl_CheckedChanged);
			this.OtherStudentRadio.CheckedChanged += new System.EventHandler(this.rdoxsfl1_CheckedChanged);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Image2.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image2_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}

		#endregion

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{        
			if (e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Adding one keeps the stored page 1-based, matching what pager_PageChanged writes.
			Session["jyxxdjpage"]=e.NewPageIndex+1;
			this.BindData();
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// A second click on the same column stores "<column> desc"; a third click goes back to
			// ascending.
			if (ts.IsNull(Session["yjxxdjsort"],"").ToString()==e.SortExpression)
				Session["yjxxdjsort"]=e.SortExpression+" desc";
			else
				Session["yjxxdjsort"]=e.SortExpression;        
			this.BindData();
		}

		private void Image2_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.BindData();
		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The text of the row's second cell (index 1) becomes the xh parameter, so reordering
			// grid columns changes what the edit page receives; returnvalue names this page for
			// the way back.
			Response.Redirect("jyxxdjEdit.aspx?xh="+e.Item.Cells[1].Text+"&returnvalue=EmploymentList.aspx");
		}

		private void rdoxsfl_CheckedChanged(object sender, System.EventArgs e)
		{
			this.BindData();		
		}

		private void rdoxsfl1_CheckedChanged(object sender, System.EventArgs e)
		{
		    this.BindData();
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// The external pager's index is already 1-based and is stored as is.
			Session["jyxxdjpage"]=e.NewPageIndex;
		    this.BindData();		
		}
	}
}
