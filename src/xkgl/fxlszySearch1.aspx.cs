/*
 * Lists xk_sbxwzy rows with their xk_gclydm name, filtered by drplylb, with paging, sorting,
 * per-row delete and DBF export. BindDrop fills the category list once on first load. BindData and
 * the export both use BuildSQL, and the delete handler rebinds after removing a row. The sort
 * expression and page index persist in Session between postbacks.
 */
namespace Gmis.xkgl
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Infragistics.WebUI.UltraWebGrid;
	using GmisData;
	using Belbedor.Common;
	using LogicLayer;


	/// <summary>
	///		fxlszySearch1 的摘要说明。
	/// </summary>
	public class fxlszySearch1 : PageBase
	{
		

		#region 页面destination
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.DropDownList drplylb;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		#endregion
		
		/// <summary>
		/// A new XK_SBXWZY instance is created with each page request and used here only by the
		/// delete handler.
		/// </summary>
		XK_SBXWZY xk_sbxwzy=new XK_SBXWZY();

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!this.Page.IsPostBack)
			{
				BindDrop();
				BindData();
			}
		}

		private void BindDrop()
		{
			DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from xk_gclydm  order by dm").Tables[0].DefaultView;
		 
			this.drplylb.DataSource =dv;
			this.drplylb.DataTextField ="dmmc";
			this.drplylb.DataValueField="dm";
			this.drplylb.DataBind();
			// The leading item has an empty value, so choosing it makes BuildSQL add no lbdm
			// filter.
			this.drplylb.Items.Insert(0,new ListItem("--请选择--",""));  
			
		}
		/// <summary>
		/// 绑定表格数据
		/// </summary>	
		private void BindData()
		{            
			// 取得数据
			DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,this.BuildSQL()).Tables[0].DefaultView; 
			this.lblNum.Text="(共:" +  dv.Table.Rows.Count.ToString() + "条记录)" ; 

			// The page index comes from the Session["page"] key used by the other list pages. An
			// out-of-range value is handled by the catch below.
			this.dgData.CurrentPageIndex =int.Parse(ts.IsNull(this.Session["page"],"0").ToString());
			dv.Sort=ts.IsNull(this.Session["fxlszysort"],"").ToString();
			this.dgData.DataSource =dv ;				  

			try
			{  
				this.dgData.DataBind();
			}
			catch 
			{
				// When the stored index is past the last page, DataBind throws, and the grid is
				// rebound at PageCount - 1.
				this.dgData.CurrentPageIndex =this.dgData.PageCount-1; 
				this.dgData.DataBind();							 
			}
		}
		public string BuildSQL()
		{	
			string SQL;
			// The join is expressed in the where clause, so rows whose lbdm has no matching
			// xk_gclydm.dm are left out.
			SQL="select a.xwzydm,a.xwzymc,a.jc,a.ywmc,a.zxf,a.xwxf,a.jwzydm,b.dmmc lbmc from xk_sbxwzy a, xk_gclydm b where a.lbdm=b.dm";
			if (this.drplylb.SelectedValue !="") SQL= SQL + " and lbdm='" + this.drplylb.SelectedValue.Replace("'","''") + "'";
			return SQL;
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
			this.dgData.ItemCreated += new DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged +=new DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.DeleteCommand +=new DataGridCommandEventHandler(this.dgData_DeleteCommand);  
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			this.Session["page"]=e.NewPageIndex;			
			BindData();
		}

		/// <summary>
		/// dgData_ItemCreated HandleEvent
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			// ItemIndex is -1 for header and footer items, so only data rows get the hover
			// attributes.
			if (e.Item.ItemIndex > -1)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}
		private void dgData_DeleteCommand(object source, DataGridCommandEventArgs e)
		{
			// DataKeys is indexed by the row's position on the current page and holds the grid's
			// key field. The grid is rebound afterwards so the deleted row disappears.
			string ID=dgData.DataKeys[e.Item.ItemIndex].ToString(); 
			xk_sbxwzy.Delete(ID);
			BindData();
		}
		private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
		{
			// Clicking the same column again appends " desc"; clicking it a third time returns to
			// ascending.
			if (ts.IsNull(this.Session["fxlszysort"],"").ToString() == e.SortExpression)
				this.Session["fxlszysort"]=e.SortExpression + " desc";
			else
				this.Session["fxlszysort"]=e.SortExpression;

			BindData();
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.BindData();
		}



		/// <summary>
		/// 导出为Excel
		/// </summary>
		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			// Each export gets its own Guid-named directory, so concurrent exports write separate
			// files.
			string exportDir=Guid.NewGuid().ToString("N");
			System.IO.Directory.CreateDirectory(Server.MapPath("../out/"+exportDir+"/"));
			DbFileMapDataSet d =new DbFileMapDataSet(Server.MapPath("../out/"+exportDir+"/"),"zyInfo",DbFileMapDataSet.TableType.dbf);
			DataSet ds=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,this.BuildSQL());	
			string UrlFile="";
			if (d.Convert(ds)) 
			{
				// The URL is built from the same directory and the "zyInfo" name given to
				// DbFileMapDataSet.
				UrlFile=UrlBase + "/out/" + exportDir + "/zyInfo.DBF"; 
				Response.Write("<script language=javascript>window.open('" + UrlFile + "')</script>");							
			}
			else
				PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");

		}
	}
}
