/*
 * Lists records from xj_xszhcp's neighbour table xj_xsjydjb, each with the matching xm from xj,
 * narrowed by the SearchYxZy1 and SearchNj1 selectors, in a paged, sortable grid, and exports the
 * same query to a DBF file. BuildSQL turns the selector values into the query, and BindData runs
 * it, counts the rows and binds the grid. The page index and sort order are kept in Session so
 * they survive postbacks. The page and sort handlers update Session before rebinding, and the
 * export handler reruns BuildSQL with the current filters.
 */
namespace Gmis.Graduation
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using GmisData;

	/// <summary>
	///		EmploymentSearch 的摘要说明。
	/// </summary>
	public class EmploymentSearch : Belbedor.Common.PageBase
	{
		protected System.Web.UI.WebControls.DropDownList drpCode1;
		protected System.Web.UI.WebControls.TextBox txtxhValue;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected SearchYxZy SearchYxZy1;
		protected System.Web.UI.WebControls.DropDownList drpCode2;
		protected System.Web.UI.WebControls.TextBox txtxmvalue;
		protected System.Web.UI.WebControls.LinkButton LinkButton1;
		protected SearchNj SearchNj1;

		#region Web 窗体设计器生成的代码
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Selectors are filled only on the first request, but the grid is rebound on every
			// request, postbacks included. A handler that calls BindData therefore binds a second
			// time, now with its updated Session values.
			if (!Page.IsPostBack)
			{
				this.BindDrop();
				this.BindData();
			}
			else
				this.BindData();
		}

		/// <summary>
		/// 绑定下拉框
		/// </summary>
		void BindDrop()
		{
			this.SearchYxZy1.BindDrop(true);
			this.SearchNj1.BindDrop(true);
		}
		#region 绑定表格
		/// <summary>
		/// 绑定数据
		/// </summary>
		private void BindData()
		{
			DataTable dataTable;
			DataSet dataSet;

			dataSet = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,this.BuildSQL());
			// The count covers every matching row, not only those on the current page.
			this.lblNum.Text="(共有"+dataSet.Tables[0].DefaultView.Table.Rows.Count+"人)";
			dataTable = dataSet.Tables[0];
			// The Session key "page" is also written by the page-change handler of another grid
			// here, so a page chosen there carries over. A missing value means page 0.
			this.dgData.CurrentPageIndex = int.Parse(ts.IsNull(base.Session["page"],"0").ToString());
			dataTable.DefaultView.Sort = ts.IsNull(base.Session["yjsjyxxcsort"],"").ToString();
			this.dgData.DataSource=dataTable.DefaultView;
			// If binding throws, for example when a stored index of 4 points past a result that
			// now has 3 pages, the grid moves to its last page and binds again. The Session value
			// is left unchanged.
			try
			{
				this.dgData.DataBind();
			}
			catch
			{
				this.dgData.CurrentPageIndex = this.dgData.PageCount-1;
				this.dgData.DataBind();
			}
		}
		
		public string BuildSQL()
		{
			string SQL="select xh,xm=(select xm from xj where xh=xj_xsjydjb.xh),gzdw,dwdz,yzbm,lxdh,dwlb,convert(varchar(10),djrq,120) djrq from xj_xsjydjb";
			// "where 1=1" lets every optional filter start with " and". An empty selector value
			// adds no condition, and single quotes in a value are doubled before it is embedded.
			SQL=SQL+" where 1=1";
			if(this.SearchYxZy1.yxValue!="")
				SQL=SQL+" and xh in (select xh from xj where yxsh='"+this.SearchYxZy1.yxValue.Replace("'","''")+"') ";
			if(this.SearchYxZy1.zyValue!="")
				SQL=SQL+" and xh in(select xh from xj where zydm='"+this.SearchYxZy1.zyValue.Replace("'","''")+"')";
			if(this.SearchNj1.njValue!="")
				SQL=SQL+" and xh in(select xh from xj where nj='"+this.SearchNj1.njValue.Replace("'","''")+"')";

			return SQL;
		}
		#endregion

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			this.BindData();
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// BindData reads the page back from Session, so storing it here is what makes the new
			// page show.
			this.Session["page"]=e.NewPageIndex;
			this.BindData();
		}



		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have ItemIndex -1, so only data rows get the hover
			// colours.
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clicking the same column again stores "expr desc". A third click no longer matches
			// and returns to ascending, e.g. xh, then xh desc, then xh.
			if(ts.IsNull(base.Session["yjsjyxxcsort"],"").ToString()==e.SortExpression)
				this.Session["yjsjyxxcsort"]=e.SortExpression+" desc";
			else
				this.Session["yjsjyxxcsort"]=e.SortExpression;
			this.BindData();
		}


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
			this.LinkButton1.Click += new System.EventHandler(this.LinkButton1_Click);
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.dgData.ItemCreated += new DataGridItemEventHandler(dgData_ItemCreated);
			this.dgData.PageIndexChanged += new DataGridPageChangedEventHandler(dgData_PageIndexChanged);
			this.dgData.SortCommand +=new DataGridSortCommandEventHandler(dgData_SortCommand);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion



		private void LinkButton1_Click(object sender, System.EventArgs e)
		{
			this.BindData();
		}

		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			// Exports the current filtered query to a DBF file in its own new folder under out, so
			// exports do not share a file, and opens it in a new window.
			string exportDir = Guid.NewGuid().ToString("N");
			// The folder name is a GUID in "N" format, which is 32 hex digits without hyphens.
			System.IO.Directory.CreateDirectory(Server.MapPath("../out/" + exportDir + "/"));
			LogicLayer.DbFileMapDataSet TheDbFile=new LogicLayer.DbFileMapDataSet(Server.MapPath("../out/" + exportDir + "/"),"xszhcp",LogicLayer.DbFileMapDataSet.TableType.DBF);
			// The query is run afresh with the current filters, and the grid's Session sort is not
			// applied to the export.
			DataSet MyDataSet = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text , this.BuildSQL());
			string Url = "";
			if(TheDbFile.Convert(MyDataSet))
			{
				// The link repeats the folder and the table name given to the constructor, so all
				// of them must change together.
				Url= UrlBase+"/out/" + exportDir + "/xszhcp.DBF";
				Response.Write("<script language=javascript>window.open('"+Url+"')</script>");
			}
			else
			{
				// On failure only a message is shown, and the folder created above remains.
				PageCtrl.ShowMessage(this, "导出失败，请联系管理员!");
			}
		}

	}
}
