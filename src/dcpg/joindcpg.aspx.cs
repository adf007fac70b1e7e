/*
 * Lists dcmain rows with dcfs 2 that are open to the logged-in user at the current time, and lets
 * the user act on a row through a client-side joindcpg call. BindData builds the query, applies
 * the sort stored under Session "joindcpgsort" and binds. The paging and sorting handlers update
 * Session and call it again. The page index uses Session "page", the same key as the dcfs 2
 * management list, so a page change in one carries over to the other.
 */
namespace Gmis.dcpg
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Nsoft.Common;
	using GmisData;

	public class joindcpg : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;//导出到EXCEL
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!this.Page.IsPostBack)
			{
				BindData();
			}
		}

		private void BindData()
		{
			// A row qualifies when dcfw is 1 or the user is listed in dcren, and the database time
			// lies between dckssj and dcjssj. The user must also have no dcmaster row for a dcid
			// whose dccs is 1. Session "Gmis_LoginUserId" must be set, since ToString on a missing
			// value throws.
			string strSql="select * from dcmain where dcfs=2 and (dcfw=1 or dcid in (select dcid from dcren where dcrenid="+this.Session["Gmis_LoginUserId"].ToString()+") ) and( getdate() between dckssj and dcjssj) and dcid not in(select dcid from dcmaster where dcrenid="+this.Session["Gmis_LoginUserId"].ToString()+" and dcid in(select dcid from dcmain where dccs=1))  order by dcid desc"; 
			DataView dvMain;
			dvMain=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strSql).Tables[0].DefaultView;
			
			
			//记录笔数
			lblNum.Text="(共:"+dvMain.Table.Rows.Count.ToString()+"条)";

			//每页记录数,放在web.config的appsettins节
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["page"],"0").ToString());
			// A non-empty stored sort replaces the query's dcid descending order.
			dvMain.Sort=ts.IsNull(this.Session["joindcpgsort"],"").ToString(); 
			dgData.PageSize=int.Parse(PageBase.sPageSize);//每页记录数
			dgData.DataSource=dvMain;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex = dgData.PageCount-1;
				dgData.DataBind();
			}
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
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
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.ItemDataBound+=new DataGridItemEventHandler(dgData_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items (ItemIndex -1) and the first data row get no hover
			// highlight.
			if (e.Item.ItemIndex > 0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			//添加参加调查确认框
			LinkButton lbtnDel=(LinkButton)e.Item.FindControl("linkDel");
			if (lbtnDel!=null)
			{
				lbtnDel.Attributes.Add("onclick","return confirm('确认参加调查吗?')");
			}
		}


		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemType==ListItemType.AlternatingItem || e.Item.ItemType==ListItemType.Item)
			{
				DataRowView drv=(DataRowView)e.Item.DataItem;
				e.Item.Cells[2].Text=drv["dccs"].ToString()=="1"?"一次":"不限";
				DataSet ds=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from dclb where dclbid="+drv["DClbid"].ToString()+"");
				e.Item.Cells[3].Text=ds.Tables[0].Rows[0]["dclbmc"].ToString();
				LinkButton lbtnDel=(LinkButton)e.Item.FindControl("linkDel");
				// For a valid row, onclick is set to call joindcpg with the row's dcid. This runs
				// after dgData_ItemCreated for the same item, so it replaces the confirm prompt
				// set there. For an invalid row the link is hidden.
				if(DateTime.Now<=(DateTime)(drv["DCjssj"]) && DateTime.Now >=(DateTime)(drv["DCkssj"]) && drv["DCsx"].ToString()=="1")
				{ 
					e.Item.Cells[4].Text="有效";
					lbtnDel.Attributes.Add("onclick","joindcpg('"+drv["dcid"].ToString()+"')"); 
				}
				else
				{
					e.Item.Cells[4].Text="无效";
					lbtnDel.Visible=false;
				}
				e.Item.Cells[7].Text=drv["DCsyxs"].ToString()=="1"?"是":"否";
			}
		}
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			this.Session["page"]=e.NewPageIndex;
			BindData();
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// A repeat click on the same column appends " desc", and any other expression resets
			// to ascending.
			if (ts.IsNull(this.Session["joindcpgsort"],"").ToString()==e.SortExpression) 
				this.Session["joindcpgsort"]=e.SortExpression + " desc";
			else
				this.Session["joindcpgsort"]=e.SortExpression;
			BindData();
		}

	}
}
