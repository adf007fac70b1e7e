/*
 * Lists the sjlb '20' practice records of students whose dsbh is mapped to the logged-in user in
 * jsbh_dsbh, filtered by the SearchNj1 value, the status radio buttons and an xh range. Page_Load
 * first chooses which of grid columns 5 and 6 to show and then rebinds on every request; the
 * query, sort, page and radio handlers rebind again. The page number and sort expression are kept
 * in the session keys sjhdlist_dsshpage and sjhdlist_dsshsort, so they carry over between
 * requests. Editing a row opens PracticeGrading.aspx for that student.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using Belbedor.Common;
namespace Gmis.Scheduling
{
	public class PracticeGradingAudit : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.TextBox txtexh;
		protected System.Web.UI.WebControls.TextBox txtbxh;
		protected System.Web.UI.WebControls.RadioButton rdoys;
		protected System.Web.UI.WebControls.RadioButton rdows;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected SearchNj SearchNj1;
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
				BindDrop();
			// Column visibility is set before BindData on every request: rdoys shows column 6 and
			// hides 5, otherwise the reverse.
			if (this.rdoys.Checked)
			{
				dgData.Columns[5].Visible=false;
				dgData.Columns[6].Visible=true;

			}
			else
			{
				dgData.Columns[5].Visible=true;
				dgData.Columns[6].Visible=false;
			}
			BindData();
		}
		private void BindDrop()
		{
			this.SearchNj1.BindDrop(true);
		}


		private void BindData()
		{
			List<SqlParameter> paras=new List<SqlParameter>();
			// Arguments are evaluated left to right, so BindSQL fills paras before paras.ToArray()
			// copies them; swapping the two would send the query without its parameters.
			DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,BindSQL(paras),paras.ToArray()).Tables[0].DefaultView;
			this.lblNum.Text="(共:"+dv.Table.Rows.Count.ToString()+"人)";

			pager.PageSize=14;
			pager.RecordCount=dv.Count;
			// The session value is treated as 1-based and defaults to page 1; the grid below gets
			// the same value minus one.
			pager.CurrentPageIndex=int.Parse(ts.IsNull(Session["sjhdlist_dsshpage"],"1").ToString());
			pager.CustomInfoText = "记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";	

			this.dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["sjhdlist_dsshpage"],"1").ToString())-1;
			// An empty sort string leaves the view in query order; a stored "xh desc" sorts
			// descending.
			dv.Sort=ts.IsNull(Session["sjhdlist_dsshsort"],"").ToString();//定义排序
			this.dgData.DataSource=dv;
			try
			{
				this.dgData.DataBind();
			}
			catch
			{
				// If binding throws, for example when the stored page lies past the end of a
				// smaller result, the grid retries once on its last page.
				dgData.CurrentPageIndex=dgData.PageCount-1;
				this.dgData.DataBind();
			}
		}	
		private string BindSQL(List<SqlParameter> paras)
		{
			string sqlStr="select a.xh,b.xm,a.sjxs, xsmc=(select xsmc from py_xs where xsbh=b.yxsh),";
			sqlStr+="case when a.status='1' then '己审' else '未审' end shzt from py_sjhjdjb a,xj b where a.xh=b.xh and a.sjlb='20'";
			// Limits rows to students whose b.dsbh is mapped in jsbh_dsbh to the id stored in
			// Session["Gmis_LoginUserId"].
			sqlStr+=" and b.dsbh in(select dsbh from jsbh_dsbh where jsbh=@jsbh)";
			paras.Add(new SqlParameter("@jsbh",ts.IsNull(Session["Gmis_LoginUserId"],"").ToString()));
			if (this.SearchNj1.njValue!="") 
			{
				sqlStr+=" and b.nj=@nj";
				paras.Add(new SqlParameter("@nj",this.SearchNj1.njValue));
			}
			if (this.rdoys.Checked)
				sqlStr+=" and a.status='1'";
			else
				sqlStr+=" and a.status='0'";

			// A begin number alone matches exactly; with an end number as well, the filter is an
			// inclusive range, so 2020001 to 2020010 returns both ends.
			if (txtbxh.Text.Trim()!="")
			{
				if (txtexh.Text=="")
					sqlStr=sqlStr+" and a.xh=@bxh";
				else
				{
					sqlStr=sqlStr+" and a.xh>=@bxh and a.xh<=@exh";
					paras.Add(new SqlParameter("@exh",txtexh.Text));
				}
				paras.Add(new SqlParameter("@bxh",txtbxh.Text));
			}
			return sqlStr;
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
			this.rdoys.CheckedChanged += new System.EventHandler(this.rdoys_CheckedChanged);
			this.rdows.CheckedChanged += new System.EventHandler(this.rdows_CheckedChanged);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have ItemIndex -1, so only data rows get the hover
			// colour.
			if (e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");			
			}
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clicking the same column twice appends " desc"; a third click finds that "xh desc"
			// differs from "xh" and goes back to ascending.
			if (ts.IsNull(Session["sjhdlist_dsshsort"],"").ToString()==e.SortExpression)
				Session["sjhdlist_dsshsort"]=e.SortExpression +" desc";
			else
				Session["sjhdlist_dsshsort"]=e.SortExpression;
			BindData();
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["sjhdlist_dsshpage"]=e.NewPageIndex;
			this.BindData();
		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Cell 0 holds xh; the delete command below redirects to the same page.
			Response.Redirect("PracticeGrading.aspx?xh="+e.Item.Cells[0].Text);
		}
		private void rdoys_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void rdows_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			Response.Redirect("PracticeGrading.aspx?xh="+e.Item.Cells[0].Text);
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			Session["sjhdlist_dsshpage"]=e.NewPageIndex;
			this.BindData();
		}

	}
}
