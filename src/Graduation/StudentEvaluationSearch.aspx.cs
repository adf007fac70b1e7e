/*
 * Lists xj students with their xj_xszhcp scores and zhdf, plus xb and a name looked up from py_xs.
 * The list is filtered by the selectors and an xh range, shown in a paged, sortable grid, and can
 * be exported to a DBF file. Page_Load fills only the selectors, so nothing is queried until
 * cmdQuery is clicked. BindData reads the page index from the shared Session key "page" and the
 * sort from this page's own key. The page and sort handlers update those keys before rebinding.
 */
namespace Gmis.Graduation
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using GmisData;

	public class StudentEvaluationSearch : Belbedor.Common.PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.TextBox txtBxh;
		protected System.Web.UI.WebControls.TextBox txtExh;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected SearchYxZy SearchYxZy1;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected SearchNj SearchNj1;
		#region Web 窗体设计器生成的代码
		private void Page_Load(object sender, System.EventArgs e)
		{
			// The grid is not bound on first load; it appears once cmdQuery runs BindData.
			if (!Page.IsPostBack)
			{
				this.BindDrop();
			}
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
		void BindData()
		{
			DataView dataView;

			DataSet dataSet = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,this.BuildSQL());
			// The count covers every matching row, not only the current page.
			this.lblNum.Text = "(共:" + dataSet.Tables[0].DefaultView.Table.Rows.Count.ToString() + "人)";
			dataView = dataSet.Tables[0].DefaultView;
			// The Session key "page" is shared with other grids here, so a page chosen on one of
			// them carries over.
			this.dgData.CurrentPageIndex = int.Parse(ts.IsNull(base.Session["page"],"0").ToString());
			dataView.Sort = ts.IsNull(base.Session["xszhcpSearchsort"],"").ToString();
			this.dgData.DataSource=dataView;
			// If binding throws, for example on an index past the last page of a smaller result,
			// the grid moves to its last page and binds again.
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
			string SQL="select a.xh,a.xm,a.xb,yxmc=(select xsmc from py_xs where xsbh=a.yxsh),b.dyf1,b.dyf2,b.zyf1,b.zyf2,b.tyf,b.shhdf1,b.shhdf2,";
			SQL=SQL+" convert(numeric(5,2),zhdf) as zhdf from xj";
			// The left join keeps students who have no xj_xszhcp row, with their score columns
			// empty.
			SQL=SQL+" a left join xj_xszhcp b on a.xh=b.xh where 1=1";
			if(this.SearchYxZy1.yxValue!="")
				SQL=SQL+" and a.yxsh='"+this.SearchYxZy1.yxValue.Replace("'","''")+"'";
			if(this.SearchYxZy1.zyValue!="")
				SQL=SQL+" and a.zydm='"+this.SearchYxZy1.zyValue.Replace("'","''")+"'";
			if(this.SearchNj1.njValue!="")
				SQL=SQL+" and a.nj='"+this.SearchNj1.njValue.Replace("'","''")+"'";
			// Both boxes filled gives an inclusive "between" range. Only the first box filled
			// gives an exact match. An end value alone is ignored.
			if(this.txtBxh.Text.Trim()!="")
			{
				if(this.txtExh.Text.Trim()!="")
					SQL=SQL+" and a.xh between '"+this.txtBxh.Text.Replace("'","''")+"' and '"+this.txtExh.Text.Replace("'","''")+"'";
				else
					SQL=SQL+" and a.xh='"+this.txtBxh.Text.Replace("'","''")+"'";
			}

			return SQL;
		}
		#endregion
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
			this.dgData.ItemCreated += new DataGridItemEventHandler(dgData_ItemCreated);
			this.dgData.PageIndexChanged += new DataGridPageChangedEventHandler(dgData_PageIndexChanged);
			this.dgData.SortCommand +=new DataGridSortCommandEventHandler(dgData_SortCommand);
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion


		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// BindData reads this Session value back to show the chosen page.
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
			// This key differs from the one on the editing page, so each page keeps its own sort.
			// A repeated click on a column toggles it to descending.
			if(ts.IsNull(base.Session["xszhcpSearchsort"],"").ToString()==e.SortExpression)
				this.Session["xszhcpSearchsort"]=e.SortExpression+" desc";
			else
				this.Session["xszhcpSearchsort"]=e.SortExpression;
			this.BindData();
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.BindData();
		}

		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			// Writes the query result to a DBF file in its own new folder under out, so exports do
			// not share a file, and opens it in a new window.
			string exportDir = Guid.NewGuid().ToString("N");
			System.IO.Directory.CreateDirectory(Server.MapPath("../out/" + exportDir + "/"));
			LogicLayer.DbFileMapDataSet TheDbFile=new LogicLayer.DbFileMapDataSet(Server.MapPath("../out/" + exportDir + "/"),"yjsjyxx",LogicLayer.DbFileMapDataSet.TableType.DBF);
			// The query is rebuilt from the current controls, so the export works even if the grid
			// was never bound. The grid's sort is not applied.
			DataSet MyDataSet = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text , this.BuildSQL());
			string Url = "";
			if(TheDbFile.Convert(MyDataSet))
			{
				// The link repeats the folder and the table name given to the constructor, so they
				// must change together.
				Url= UrlBase+"/out/" + exportDir + "/yjsjyxx.DBF";
				Response.Write("<script language=javascript>window.open('"+Url+"')</script>");
			}
			else
			{
				PageCtrl.ShowMessage(this, "导出失败，请联系管理员!");
			}

		}

	}
}
