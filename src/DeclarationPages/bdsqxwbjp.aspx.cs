/*
 * Lists xk_bsdssqb_jbxx rows for the year chosen in drpnd whose pzzt is not '1' and whose status
 * is '3'. They appear in a pageable, sortable grid, and the same query is handed to
 * bdsqxwbjp1.aspx for printing. The first request fills both the dropdown and the grid. Paging,
 * sorting, the query button and dropdown changes all rebind through BindData, which takes the page
 * index and sort order from session between requests.
 */
namespace Gmis.DeclarationPages {
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Nsoft.Common;
	using LogicLayer;
			
	/// <summary>
	///		bdsqxwbjp 的摘要说明。
	/// </summary>
	public partial class bdsqxwbjp : Nsoft.Common.PageBase
	{
		
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.DropDownList drpnd;
		protected System.Web.UI.WebControls.DataGrid dgData;
		
		

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
			{
				BindDrop();
				BindData();
			}
		}
		private void BindDrop()
		{

			// Style 120 renders sqrq as yyyy-mm-dd hh:mi:ss, so varchar(4) keeps only the year;
			// BuildSQL filters with the same expression.
			drpnd.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select distinct convert(varchar(4),sqrq,120) nd from xk_bsdssqb_jbxx order by nd desc");
			drpnd.DataTextField="nd";
			drpnd.DataValueField="nd";
			drpnd.DataBind();
		}
		
		private void BindData()
		{
			DataView dv=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,BuildSQL()).Tables[0].DefaultView;
			lblNum.Text="(共:"+dv.Table.Rows.Count.ToString()+"人)";           
			// Session["page"] is also read by bdsqwsmd_dw's BindData, so a page index set here
			// carries over to that grid.
			dgData.CurrentPageIndex=Int32.Parse(ts.IsNull(Session["page"],"0").ToString());
			// An empty sort string keeps the SQL order, which is by dw and then sqxkzydm.
			dv.Sort=Convert.ToString(ts.IsNull(Session["dshzbjpsort"],"")); 
			dgData.DataSource=dv;

			// A stored page index beyond the new last page makes binding throw, and the bind is
			// retried on the last page.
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
		public string BuildSQL()
		{
			string strSQL="SELECT a.fwhbjty,a.fwhbjbty,a.fwhbjqq,a.userid,a.xm,a.sqxkzymc";
			strSQL+=" from xk_bsdssqb_jbxx a";

			// isnull turns a null pzzt into '0', so rows without a pzzt are kept.
			strSQL=strSQL + " where isnull(a.pzzt,'0')<>'1' and status='3' and convert(varchar(4),sqrq,120)='"+drpnd.SelectedValue.Replace("'","''")+"' order by a.dw,a.sqxkzydm";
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
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.drpnd.SelectedIndexChanged += new System.EventHandler(this.drpnd_SelectedIndexChanged);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["page"]=e.NewPageIndex;
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
			}
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clicking the same column twice switches to descending, so 'xm' becomes 'xm desc'. On
			// a third click, 'xm desc' no longer equals 'xm', so the sort returns to ascending.
			if (Convert.ToString(ts.IsNull(Session["dshzbjpsort"],""))==e.SortExpression)
				Session["dshzbjpsort"]=e.SortExpression+" desc";
			else
				Session["dshzbjpsort"]=e.SortExpression;
			BindData();
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemType==ListItemType.AlternatingItem||e.Item.ItemType==ListItemType.Item) 
			{
			// TextBox1 shows fwhbjty, and on keydown the Enter key code is rewritten to Tab's code
			// (9).
			TextBox txt1=(TextBox)e.Item.FindControl("TextBox1");
				if(txt1!=null)
				{
					txt1.Text =((DataRowView)e.Item.DataItem)["fwhbjty"].ToString();			
					txt1.Attributes.Add("Onkeydown","if(event.keyCode==13){ event.keyCode=9}");
					txt1.Attributes.Add("OnkeyPress", "ItemNumKeyPress()");
				}
			}
		}

		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// Stores the SQL text rather than the rows, so bdsqxwbjp1.aspx reruns it with the
			// dropdown value current at click time. The grid's session sort is not included.
			Session["bdsqxwbjpPrint"]=BuildSQL();
			// Response.Write emits this script ahead of the page markup.
			Response.Write("<script language=javascript>window.open('bdsqxwbjp1.aspx');</script>");
		}

		private void drpdslb_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

	}
}
