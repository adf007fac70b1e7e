/*
 * Lists student loan rows by joining xj_xszxdk with xj on xh, filtered by college, grade and
 * either a single xh or an xh range. BindSQL builds the query from the controls. BindData runs it,
 * shows the row count, and binds a paged, sortable DataGrid using page and sort state kept in
 * session. Paging and sorting store that state and rebind, and the query button rebinds with the
 * current filters.
 */
using System;
using System.Data;

using System.Web;
using System.Web.SessionState;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using Nsoft.Common;
using LogicLayer;

namespace Gmis.StudentRecords
{
	public class StudentLoanPage : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.TextBox txtexh;
		protected System.Web.UI.WebControls.TextBox StudentIdStart;
		protected System.Web.UI.WebControls.RadioButton rdoys;
		protected System.Web.UI.WebControls.RadioButton rdows;
		protected Gmis.SearchYx SearchYx1;
		protected Gmis.SearchNj SearchNj1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Fills the college and grade lists before the first BindData, because BindSQL reads
			// their values.
			if(!Page.IsPostBack)
			{	
				BindDrop();	
				BindData();
			}
		}

		private void BindDrop()
		{
			this.SearchYx1.BindDrop(true);
			this.SearchNj1.BindDrop(true);
		}

		private void BindData()
		{
			DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,BindSQL()).Tables[0].DefaultView;
			lblNum.Text="(共:"+dv.Table.Rows.Count.ToString()+"人)";
			// The page index shares the "page" session key with StudentListPage, while the sort
			// uses its own "zxdkshsort" key.
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["page"],"0").ToString());
			dv.Sort=ts.IsNull(Session["zxdkshsort"],"").ToString();
			dgData.PageSize=int.Parse(sPageSize);
			dgData.DataSource=dv;
			// A stored page index past the end makes DataBind throw, and the catch rebinds on the
			// last page.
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

		private string BindSQL()
		{
			// xsmc is looked up from py_xs by the student's yxsh.
			string strSQL="select b.xm,a.xh, xsmc=(select xsmc from py_xs where xsbh=b.yxsh),a.bynf,a.dkje,a.qx,a.jkrhkzh,a.jkrlxdh";
			strSQL+="  from xj_xszxdk a,xj b where a.xh=b.xh ";

			// Empty selector values add no condition, and single quotes are doubled inside the
			// literals.
			if (SearchYx1.yxValue!=""){strSQL+=" and b.yxsh='"+SearchYx1.yxValue.Replace("'","''")+"'";}
			if (this.SearchNj1.njValue!=""){strSQL+=" and b.nj='"+this.SearchNj1.njValue.Replace("'","''")+"'";}


			// The else belongs to the inner if. With a start value and an empty end, xh must match
			// exactly; with both, it is an inclusive string range such as '2020001' to '2020050'.
			// With no start value, txtexh is ignored.
			if (this.StudentIdStart.Text.Trim()!="")
			if (this.txtexh.Text=="")
				strSQL=strSQL+" and a.xh='"+this.StudentIdStart.Text.Replace("'","''")+"'";
			else
				strSQL=strSQL+" and a.xh>='"+this.StudentIdStart.Text.Replace("'","''")+"' and a.xh<='"+this.txtexh.Text.Replace("'","''")+"'";

			return strSQL;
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
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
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
			if (e.Item.ItemIndex>=0)
			{	
				((System.Web.UI.WebControls.WebControl)e.Item).Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				((System.Web.UI.WebControls.WebControl)e.Item).Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}				
		}


		/// <summary>
		/// A repeat click on the same column adds " desc". A third click compares "x desc" with
		/// "x", finds them different, and returns to ascending.
		/// </summary>
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			if (ts.IsNull(Session["zxdkshsort"],"").ToString()==e.SortExpression)
				Session["zxdkshsort"]=e.SortExpression+" desc";
			else
				Session["zxdkshsort"]=e.SortExpression;	
			BindData();
		}

		/// <summary>
		/// Saves the new page index in session and rebinds.
		/// </summary>
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["page"]=e.NewPageIndex;
			BindData();
		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			
		}

		
	}
}
