/*
 * Lists xj students with status '1', an xsfl starting with '1' and an xh present in xw_ybydj,
 * adding names looked up from py_xs, py_zy and dm_xslb. The list is shown in a sortable grid
 * filtered by the SearchXlsXslb1, SearchYxZy1 and SearchNj1 selectors, and the same query can be
 * exported to a DBF file. BindData runs BuildSQL and applies a sort order kept in Session under
 * this page's own key. Unlike the other grids here, it takes no page index from Session. The grid
 * is bound on first load and again when Image2 or a sort header is clicked.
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
	///		GraduationQuery 的摘要说明。
	/// </summary>
	public class GraduationQuery : Belbedor.Common.PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		protected SearchYxZy SearchYxZy1;
		protected SearchNj SearchNj1;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected SearchStudentCategory SearchXlsXslb1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Postbacks do not rebind here, so the grid is rebuilt from view state until a handler
			// calls BindData.
			if (!Page.IsPostBack)
			{
				this.BindDrop();
				this.BindData();
			}
		}

		/// <summary>
		/// 绑定下拉框
		/// </summary>
		void BindDrop()
		{
			this.SearchXlsXslb1.BindDrop(true);
			this.SearchYxZy1.BindDrop(true);
			this.SearchNj1.BindDrop(true);
		}
		#region 绑定表格
		/// <summary>
		/// 绑定数据
		/// </summary>
		void BindData()
		{
			DataView dataView;

			DataSet dataSet = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,this.BuildSQL());
			this.lblNum.Text = "(共:" + dataSet.Tables[0].DefaultView.Table.Rows.Count.ToString() + "人)";
			dataView = dataSet.Tables[0].DefaultView;
			// An empty Session sort keeps the query's "order by xh", while a stored sort overrides
			// it.
			dataView.Sort = ts.IsNull(base.Session["ybydjsort"],"").ToString();
			this.dgData.DataSource=dataView;
			// A bind failure, such as a page index beyond a shrunken result, moves the grid to its
			// last page and binds again.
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
			// The names come from correlated subqueries, so a code with no match in its lookup
			// table yields NULL rather than dropping the student.
			string SQL=" select xh,xm,xb,sfzh,";
			SQL=SQL+" xsmc=(select xsmc from py_xs where xsbh=xj.yxsh),";
			SQL=SQL+" zymc=(select mc from py_zy where zydm=xj.zydm),";
			SQL=SQL+" xslb=(select xslb from dm_xslb where xslbm=xj.xslb) ";
			SQL=SQL+" from xj where status='1' and left(xsfl,1)='1'  and xh in (select xh from xw_ybydj)"; 
			// Each selector adds one condition only when it has a value, with quotes doubled
			// before embedding. The "order by" appended below must stay after all conditions.
			if(this.SearchYxZy1.yxValue!="")SQL=SQL+" and xj.yxsh='"+this.SearchYxZy1.yxValue.Replace("'","''")+"'";
			if(this.SearchYxZy1.zyValue!="")SQL=SQL+" and xj.zydm='"+this.SearchYxZy1.zyValue.Replace("'","''")+"' ";
			if(this.SearchXlsXslb1.xslbValue!="")SQL=SQL+" and xj.xslb='"+this.SearchXlsXslb1.xslbValue.Replace("'","''")+"'";
			if(this.SearchNj1.njValue!="")SQL=SQL+" and xj.nj='"+this.SearchNj1.njValue.Replace("'","''")+"' ";
			SQL=SQL+" order by xh ";
						
			return SQL;
		}
		#endregion

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			this.BindData();		
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Only data rows have ItemIndex >= 0, so header, footer and pager items get no hover
			// colours.
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// This toggles between ascending and descending: the same column clicked twice stores
			// "expr desc", and a third click returns to "expr".
			if(ts.IsNull(base.Session["ybydjsort"],"").ToString()==e.SortExpression)
				this.Session["ybydjsort"]=e.SortExpression+" desc";
			else
				this.Session["ybydjsort"]=e.SortExpression;			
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
			this.Image2.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image2_ServerClick);
			this.dgData.ItemCreated += new DataGridItemEventHandler(dgData_ItemCreated);
			this.dgData.SortCommand +=new DataGridSortCommandEventHandler(dgData_SortCommand);
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}

		private void Image2_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.BindData();
		}

		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			// Exports the current filtered query to a DBF file in its own new folder under out, so
			// exports do not share a file, and opens it in a new window.
			string exportDir = Guid.NewGuid().ToString("N");
			// A new GUID folder per export keeps each export in its own file.
			System.IO.Directory.CreateDirectory(Server.MapPath("../out/" + exportDir + "/"));
			LogicLayer.DbFileMapDataSet TheDbFile=new LogicLayer.DbFileMapDataSet(Server.MapPath("../out/" + exportDir + "/"),"ybytj",LogicLayer.DbFileMapDataSet.TableType.DBF);
			DataSet MyDataSet = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text , this.BuildSQL());
			string Url = "";
			if(TheDbFile.Convert(MyDataSet))
			{
				// The link repeats the folder and the table name given to the constructor, with a
				// .dbf extension, so they must change together.
				Url= UrlBase+"/out/" + exportDir + "/ybytj.dbf";
				Response.Write("<script language=javascript>window.open('"+Url+"')</script>");
			}
			else
			{
				PageCtrl.ShowMessage(this, "导出失败，请联系管理员!");
			}
		}

	}
}
