/*
 * Lists post applications for one term by hire state, with college, term and post-type filters.
 * Page_Load restores the term and type indexes from session, BindDrop fills the lists, and
 * BindData runs the query from BuildSQL and binds the grid. Paging, sorting, searching and the two
 * radio buttons each rebind. The grid page index is held in session "page", the same key the other
 * list pages use. No row command is wired, so the page only displays.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;

namespace Gmis.Faculty
{
	public class szgwpy : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.LinkButton Linkbutton1;
		protected System.Web.UI.WebControls.DropDownList drpxq;
		protected System.Web.UI.WebControls.RadioButton rdosh;
		protected System.Web.UI.WebControls.RadioButton rdosh1;
		protected System.Web.UI.WebControls.DropDownList drpgwlx;
		protected SearchYx SearchYx1;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!this.Page.IsPostBack)
			{
				// Set before the items exist; the list control applies it when DataBind in
				// BindDrop adds the terms, ordered by termcode descending so 0 is the highest.
				this.drpxq.SelectedIndex = int.Parse(ts.IsNull(this.Session["szgwpyindex"],"0").ToString());
				
				BindDrop();
				// This is set after BindDrop because "全部" is inserted at index 0 after binding;
				// the default 0 selects it and BuildSQL then skips the type filter.
				this.drpgwlx.SelectedIndex = int.Parse(ts.IsNull(this.Session["szgwshpylxindex"],"0").ToString());
				BindData();
			}
		}
	
		private void BindDrop()
		{
			this.SearchYx1.BindDrop(true);
			System.Data.DataView dv1 = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select * from PY_tabTerm order by termcode desc ").Tables[0].DefaultView;
			this.drpxq.DataSource = dv1;
			this.drpxq.DataTextField = "termname";
			this.drpxq.DataValueField = "termcode";
			this.drpxq.DataBind();

			this.drpgwlx.DataSource = 
				GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select szlb,szlbm from dm_szlb order by szlbm").Tables[0].DefaultView;
			this.drpgwlx.DataTextField = "szlb";
			this.drpgwlx.DataValueField = "szlbm";
			this.drpgwlx.DataBind();
			// An empty value means no post-type condition.
			this.drpgwlx.Items.Insert(0,new ListItem("全部",""));
		}
	
		private void BindData()
		{
			DataView dvTemp = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,BuildSQL()).Tables[0].DefaultView;
			// Counts all matching rows, not only the current page.
			this.lblNum.Text="(共:"+dvTemp.Table.Rows.Count.ToString()+"条记录)";
			this.dgData.CurrentPageIndex= int.Parse(ts.IsNull(this.Session["page"],"0").ToString());
			// An empty sort keeps the query's gwid order.
			dvTemp.Sort=ts.IsNull(this.Session["szgwpysort"],"").ToString();
			this.dgData.DataSource=dvTemp;
			// If the stored page index is past the end, DataBind throws and the retry binds the
			// last page. For example, 12 rows at 10 per page give pages 0 and 1, so a stored 3
			// becomes 1.
			try
			{ 
				this.dgData.DataBind();
			}
			catch
			{
				this.dgData.CurrentPageIndex= this.dgData.PageCount-1;
				this.dgData.DataBind();
			}
		}

		/// <summary>
		/// Doubles each single quote, with null staying null, so a value inside the '...' literals
		/// of BuildSQL stays a single literal.
		/// </summary>
		private static string SqlText(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}

		public string BuildSQL()
		{
			
			string strWhere = "select a.xh,a.gwid,b.xm,gwlb=(select szlb from dm_szlb where szlbm=c.gwlx),";
			strWhere += "yx=(select xsmc from py_xs where xsbh=b.yxsh),c.gwxx,convert(varchar(10),sqrq,120) sqrq,";
			// sfpy '0' shows as 未聘用, '1' as 己聘用, and any other code as 解聘.
			strWhere += "zy=(select zymc from v_zy where id=left(b.xsfl,1)+b.zydm),case when a.sfpy='0' then '未聘用' when a.sfpy='1' then '己聘用' else '解聘' end status";
			strWhere += ",dsxm=(select dsxm from xk_dsxx where dsbh=b.dsbh) from sz_xsgwsqb a";
			// 1=1 lets each filter below be appended with " and".
			strWhere += " left join xj b on a.xh=b.xh left join sz_bmgwsbb c on a.gwid=c.gwid where 1=1";
			
			if(this.SearchYx1.yxValue!="")
				strWhere=strWhere + " and b.yxsh='"+SqlText(this.SearchYx1.yxValue)+"'";
			if(this.drpxq.SelectedValue!="")
				strWhere=strWhere + " and a.termcode='"+SqlText(this.drpxq.SelectedValue)+"'";
			if(this.drpgwlx.SelectedValue!="")
				strWhere=strWhere + " and c.gwlx='"+SqlText(this.drpgwlx.SelectedValue)+"'";
			// With rdosh checked the page lists hired rows (sfpy '1'), otherwise unhired ones
			// (sfpy '0'); szgwmscheck.aspx sets sfpy '1' together with status '2'.
			if(this.rdosh.Checked)
				strWhere+=" and a.sfpy='1'";
			else
				strWhere+=" and a.sfpy='0'";

			strWhere+=" order by a.gwid";
			
			return strWhere;
		}
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			this.Session["page"]=e.NewPageIndex;
			BindData();
		}
	
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have ItemIndex -1, so only data rows are highlighted.
			if(e.Item.ItemIndex>=0)	
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}
	
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// A repeat click on the same column appends " desc"; the next click compares "x desc"
			// with "x", finds them different and sorts ascending again.
			if(ts.IsNull(this.Session["szgwpysort"],"").ToString()==e.SortExpression)
				this.Session["szgwpysort"]=e.SortExpression+" desc";
			else
				this.Session["szgwpysort"]=e.SortExpression;
			BindData();
		}
		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Only the term index is kept, and Page_Load restores it on the next first load.
			this.Session["szgwpyindex"]=this.drpxq.SelectedIndex;
			BindData();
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
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.rdosh1.CheckedChanged += new System.EventHandler(this.rdosh1_CheckedChanged);
			this.rdosh.CheckedChanged += new System.EventHandler(this.rdosh_CheckedChanged);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Radio changes rebind; BuildSQL reads only rdosh.
		/// </summary>
		private void rdosh1_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void rdosh_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}
	}
}
