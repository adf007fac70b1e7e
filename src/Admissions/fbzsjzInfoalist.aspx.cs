/*
 * Lists LXM "1" published-info records in a paged, sortable grid with date and keyword filters,
 * deletion and a link to the add page. Every handler changes state and then calls BindData, which
 * builds a filter with BuildSQL and fetches rows with PublishInfo.GetList. BindData then applies
 * the page index and sort order kept in Session. The page index sits under the key "page", which
 * fbzsksInfolist reads too, and the sort order sits under "fbzsjzInfosort".
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using LogicLayer;
using Nsoft.Common;
using ts=Nsoft.Common.Tools;
using GmisData;

namespace Gmis.Admissions
{
	public class fbzsjzInfoalist : Nsoft.Common.PageBase
	{
		LogicLayer.PublishInfo _publishInfo=new LogicLayer.PublishInfo();
		
		protected System.Web.UI.WebControls.TextBox txtFDate;
		protected System.Web.UI.WebControls.TextBox txtTDate;
		protected System.Web.UI.WebControls.DropDownList dropKeyword;
		protected System.Web.UI.WebControls.TextBox txtKeyword;
		protected System.Web.UI.WebControls.Label lblRightID;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.Page.IsPostBack)
			{
				this.BindData();
			}
		}
		/// <summary>
		/// Queries afresh on each call, so the grid reflects the current text boxes and Session
		/// values.
		/// </summary>
		private void BindData()
		{
			DataView dvi=_publishInfo.GetList(BuildSQL()).Tables[0].DefaultView;

			// With no stored page the grid starts at page 0.
			this.dgData.CurrentPageIndex = int.Parse(ts.IsNull(this.Session["page"],"0").ToString());

			// An empty sort string leaves rows in the order GetList returned them.
			dvi.Sort=ts.IsNull(this.Session["fbzsjzInfosort"],"").ToString();
			this.dgData.DataSource = dvi;

			// If the stored page is past the end, e.g. index 4 saved while the filtered list has 2
			// pages, DataBind throws and the catch rebinds on the last page, index 1.
			try
			{				
				this.dgData.DataBind();
			}
			catch
			{
				this.dgData.CurrentPageIndex=this.dgData.PageCount-1;
				this.dgData.DataBind();
			}
		}
		/// <summary>
		/// Returns only condition fragments led by "and"; e.g. keyword x'y in mode 1 with no dates
		/// gives " and bt like '%x''y%' and b.lxm='1'".
		/// </summary>
		public string BuildSQL()
		{
			string sql = "";
			// The date range is added only when both boxes are filled; one filled box alone is
			// ignored.
			if(txtFDate.Text !="" && txtTDate.Text!="")
			{
				sql = sql + "and fbrq between '" + txtFDate.Text.Replace("'","''") +"' and '"+ txtTDate.Text.Replace("'","''") +"'";
			}
			if(txtKeyword.Text != "")
			{
				// Drop-down value "1" searches bt; any other value searches xxnr.
				if(dropKeyword.SelectedValue == "1")
					sql = sql + " and bt like '%"+ txtKeyword.Text.Trim().Replace("'","''")+"%'";
				else
					sql = sql + " and xxnr like '%"+ txtKeyword.Text.Trim().Replace("'","''")+"%'";
			}
			// Added every time, so only LXM "1" records appear, the type the PublishAdmissionInfo
			// pages save.
			sql = sql + " and b.lxm='1'";
			return sql;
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
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("PublishAdmissionInfoAdd.aspx");
		}

		private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			// Stored before BindData because BindData reads the page index from Session rather
			// than from the event.
			this.Session["page"]=e.NewPageIndex;
			this.BindData();
		}

		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			// Header, footer and pager items have ItemIndex -1, so only data rows get the hover
			// colours.
			if (e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';" );
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';" );	
			}
			// FindControl gives null in items without LinkButton1, hence the check. The confirm's
			// false return cancels the delete postback when the user declines.
			System.Web.UI.WebControls.LinkButton lb=(System.Web.UI.WebControls.LinkButton)e.Item.FindControl("LinkButton1");
			if (lb!=null)
				lb.Attributes.Add("onclick", "return confirm('确定要删除该记录吗?')");   

		}

		private void dgData_DeleteCommand(object source, DataGridCommandEventArgs e)
		{
			// DataKeys is indexed by the row's position on the current page, and that key is what
			// Delete receives.
			string id=this.dgData.DataKeys[e.Item.ItemIndex].ToString();			
			this._publishInfo.Delete(id);	
			this.BindData();
		}
		private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
		{
			// Clicking the same column again switches to descending, e.g. "bt" then "bt desc". A
			// third click compares "bt desc" with "bt", finds them unequal and goes back to
			// ascending.
			if(ts.IsNull(this.Session["fbzsjzInfosort"],"").ToString()==e.SortExpression)
				this.Session["fbzsjzInfosort"]=e.SortExpression+" desc";
			else
				this.Session["fbzsjzInfosort"]=e.SortExpression;

			this.BindData();
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Rebinds with the current filters but keeps the stored page index; a page past the
			// new end falls back to the last page inside BindData.
			BindData();
		}
	}
}
