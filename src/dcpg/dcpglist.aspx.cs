/*
 * Lists dcmain rows whose dcfs is 2 in a paged, sortable DataGrid, optionally narrowed by the
 * start and end dates typed into kssj and jssj. BindData is the single path that queries, sorts
 * and binds, and the page, sort, delete and query handlers update Session or the database before
 * calling it again. Page index and sort expression live in Session under "page" and
 * "dcpg_listsort", so they survive postbacks. The joindcpg page reads and writes the same "page"
 * key.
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

	public class dcpglist : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;//导出到EXCEL
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.TextBox kssj;
		protected System.Web.UI.WebControls.TextBox jssj;
		protected System.Web.UI.WebControls.DataGrid dgData;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!this.Page.IsPostBack)
			{
				BindData();
			}
		}

		/// <summary>
		/// Fill opens and closes the closed connection itself, so unlike ExecuteById no explicit
		/// Open is needed.
		/// </summary>
		private static DataSet QueryDataset(string strSql, params SqlParameter[] parms)
		{
			DataSet ds=new DataSet();
			using(SqlConnection conn=new SqlConnection(DbConfig.GetSetting()))
			{
				SqlCommand cmd=new SqlCommand(strSql,conn);
				foreach(SqlParameter p in parms)
					cmd.Parameters.Add(p);
				SqlDataAdapter da=new SqlDataAdapter(cmd);
				da.Fill(ds);
			}
			return ds;
		}

		private static void ExecuteById(string strSql, string dcid)
		{
			using(SqlConnection conn=new SqlConnection(DbConfig.GetSetting()))
			{
				SqlCommand cmd=new SqlCommand(strSql,conn);
				cmd.Parameters.Add(new SqlParameter("@dcid",dcid));
				conn.Open();
				cmd.ExecuteNonQuery();
			}
		}

		private void BindData()
		{
			string strSql="select * from dcmain where dcfs=2";
			// An empty box adds no condition, but both parameters are still passed to QueryDataset
			// below whether or not their clause was appended.
			if(kssj.Text!="")
				strSql=strSql + " and dckssj>=@kssj";
			if(jssj.Text!="")
				strSql=strSql + " and dcjssj<=@jssj";

			DataView dvMain;
			dvMain=QueryDataset(strSql,new SqlParameter("@kssj",kssj.Text),new SqlParameter("@jssj",jssj.Text)).Tables[0].DefaultView;
			
			//记录笔数
			lblNum.Text="(共:"+dvMain.Table.Rows.Count.ToString()+"条)";

			//每页记录数,放在web.config的appsettins节
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["page"],"0").ToString());
			// The sort is applied to the DataView, not the SQL, so it orders the whole result
			// before the grid takes out one page. An empty string keeps query order.
			dvMain.Sort=ts.IsNull(this.Session["dcpg_listsort"],"").ToString(); 
			dgData.PageSize=int.Parse(PageBase.sPageSize);//每页记录数
			dgData.DataSource=dvMain;
			// A saved page index past the last page makes DataBind throw. For example, index 2 is
			// stored and a delete leaves 2 pages; the catch rebinds at PageCount-1, here 1, while
			// Session keeps the old value.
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
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.DeleteCommand+=new DataGridCommandEventHandler(dgData_DeleteCommand);
			this.dgData.ItemDataBound+=new DataGridItemEventHandler(dgData_ItemDataBound);
			this.cmdQuery.ServerClick +=new System.Web.UI.ImageClickEventHandler(cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			this.Session["page"]=e.NewPageIndex;
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemIndex > 0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			//添加删除确认框
			LinkButton lbtnDel=(LinkButton)e.Item.FindControl("linkDel");
			if (lbtnDel!=null)
			{
				lbtnDel.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')"); //删除确认
			}
		}

		private void dgData_DeleteCommand(object source, DataGridCommandEventArgs e)
		{
			// DataKeys is indexed by the row's position on the current page and gives the clicked
			// row's dcid. Rows in dcren, dcmaster and dcdetail sharing it go before the dcmain
			// row, each on its own connection.
			string dcid=dgData.DataKeys[e.Item.ItemIndex].ToString();
			ExecuteById("delete dcren where dcid=@dcid", dcid);
			ExecuteById("delete dcmaster where dcid=@dcid", dcid);
			ExecuteById("delete dcdetail where dcid=@dcid", dcid);
			ExecuteById("delete dcmain where dcid=@dcid", dcid);
			BindData();
		}
		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemType==ListItemType.AlternatingItem || e.Item.ItemType==ListItemType.Item)
			{
				DataRowView drv=(DataRowView)e.Item.DataItem;
				e.Item.Cells[2].Text=drv["dccs"].ToString()=="1"?"一次":"不限";
				DataSet ds=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from dclb where dclbid="+drv["DClbid"].ToString()+"");
				e.Item.Cells[3].Text=ds.Tables[0].Rows[0]["dclbmc"].ToString();
				// Valid only while the current time lies between DCkssj and DCjssj, both ends
				// inclusive, and DCsx is 1.
				if(DateTime.Now<=(DateTime)(drv["DCjssj"]) && DateTime.Now >= (DateTime)(drv["DCkssj"]) && drv["DCsx"].ToString()=="1")
					e.Item.Cells[4].Text="有效";
				else
					e.Item.Cells[4].Text="无效";
				e.Item.Cells[7].Text=drv["DCsyxs"].ToString()=="1"?"是":"否";
			}
		}

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("dcpgedit.aspx");
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// A repeat click toggles direction: "dcid" becomes "dcid desc". A third click compares
			// "dcid desc" with "dcid", finds them different and resets to ascending.
			if (ts.IsNull(this.Session["dcpg_listsort"],"").ToString()==e.SortExpression) 
				this.Session["dcpg_listsort"]=e.SortExpression + " desc";
			else
				this.Session["dcpg_listsort"]=e.SortExpression;
			BindData();
		}

		private void cmdQuery_ServerClick(object sender,System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

	}
}
