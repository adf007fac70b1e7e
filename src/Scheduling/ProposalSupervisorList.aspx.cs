/*
 * Builds the same kind of list as ProposalReportList, restricted to xj rows whose dsbh is mapped
 * in jsbh_dsbh to the value in Session["Gmis_LoginUserId"] and filtered by grade and xh. What
 * counts as checked depends on PageBase.xxdm(): for one code it is whether a.dsyj holds text, and
 * otherwise it is a.status. Page and sort state live under the wxydbglist_dssh session keys, apart
 * from the other list. Row commands redirect to ReportSecondReviewPage.aspx with the first cell's
 * text as xh.
 */
namespace Gmis.Scheduling
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using LogicLayer;
	using Microsoft.Web.UI.WebControls;
	using GmisData;
	using Belbedor.Common;

	/// <summary>
	///	开题报告导师审核列表
	/// </summary>
	public class ProposalSupervisorList : Belbedor.Common.PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.TextBox txtexh;
		protected System.Web.UI.WebControls.TextBox StartNoBox;
		protected System.Web.UI.WebControls.RadioButton rdoys;
		protected System.Web.UI.WebControls.RadioButton rdows;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected SearchNj SearchNj1;
	

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.Page.IsPostBack)
			{
				BindDrop();
			}
			// Radio state is loaded before this runs, so column 6 shows for the checked list and
			// column 5 for the other.
			if(rdoys.Checked)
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
			SearchNj1.BindDrop(true);
		}
		
		//初始化DAGA
		private void BindData()
		{
			DataView dv = SqlData.ExecuteDataset( DbConfig.GetSetting() ,CommandType.Text,BindSQL()).Tables[0].DefaultView;
			lblNum.Text="(共:"+dv.Table.Rows.Count.ToString()+"人)";

			pager.PageSize=14;
			pager.RecordCount=dv.Count;
			pager.CurrentPageIndex=int.Parse(ts.IsNull(Session["wxydbglist_dsshpage"],"1").ToString());
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";	

			dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["wxydbglist_dsshpage"],"1").ToString())-1;
			dv.Sort=ts.IsNull(Session["wxydbglist_dsshsort"],"").ToString();
			dgData.DataSource=dv;
			
			// A stored page beyond the end of a shrunken result makes DataBind throw, so the grid
			// falls back to its last page; the session value is left unchanged.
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

		//构造SQL
		private string BindSQL()
		{
			
			string strsql="select a.xh,b.xm,a.yjkt, xsmc=(select xsmc from py_xs where xsbh=b.yxsh),";
			strsql+="case when a.status='1' then '己审' else '未审' end shzt from py_wxydbgjlb a,xj b where a.xh=b.xh";
			
			// Only students whose dsbh maps to the session user id appear.
			strsql+=" and b.dsbh in(select dsbh from jsbh_dsbh where jsbh='"+ts.IsNull(Session["Gmis_LoginUserId"],"")+"')";
			
			if (SearchNj1.njValue!="")
				strsql+=" and b.nj='"+SearchNj1.njValue.Replace("'","''")+"'";
			
			// isnull turns a null dsyj into '', so both null and empty give datalength 0 and fall
			// into the unchecked list; any stored byte moves the row to the checked list.
			if ( PageBase.xxdm()=="10351")
			{
				if (rdoys.Checked)
					strsql+=" and datalength(isnull(a.dsyj,''))!=0 ";
				else
					strsql+=" and datalength(isnull(a.dsyj,''))=0 ";
			}
			else
			{
				if (rdoys.Checked)
					strsql+=" and a.status='1'";
				else
					strsql+=" and a.status='0'";
			}

			// StartNoBox alone matches xh exactly, and both boxes give an inclusive string range;
			// txtexh on its own has no effect.
			if (StartNoBox.Text.Trim()!="")
			{
				if (txtexh.Text=="")
					strsql+=" and a.xh='"+StartNoBox.Text.Replace("'","''")+"'";
				else
					strsql+=" and a.xh>='"+StartNoBox.Text.Replace("'","''")+"' and a.xh<='"+txtexh.Text.Replace("'","''")+"'";
			}

			return strsql;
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
			this.dgData.UpdateCommand+=new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.DeleteCommand+=new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		
		
		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// The same column clicked twice sorts descending, and a third click returns to
			// ascending because "x desc" no longer equals "x".
			if (ts.IsNull(Session["wxydbglist_dsshsort"],"").ToString()==e.SortExpression)
			{
				Session["wxydbglist_dsshsort"]=e.SortExpression+" desc";
			}
			else
			{
				Session["wxydbglist_dsshsort"]=e.SortExpression;
			}
			BindData();
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["wxydbglist_dsshpage"]=e.NewPageIndex;
			BindData();
		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// n is 1 when the checked list is shown and 0 otherwise.
			if (rdoys.Checked)
				Response.Redirect("ReportSecondReviewPage.aspx?xh="+e.Item.Cells[0].Text+"&n=1");
			else
				Response.Redirect("ReportSecondReviewPage.aspx?xh="+e.Item.Cells[0].Text+"&n=0");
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
			// This passes n=1 whichever radio is checked.
			Response.Redirect("ReportSecondReviewPage.aspx?xh="+e.Item.Cells[0].Text+"&n=1");
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			Session["wxydbglist_dsshpage"]=e.NewPageIndex;
			BindData();
		}



	}
}
