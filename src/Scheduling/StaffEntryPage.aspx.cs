/*
 * Lists py_rkjs staff rows in a pageable, sortable DataGrid, joined to department, position and
 * title names and filtered by the SearchYx1 department and a code-or-name search text. The page
 * index and the sort expression live in Session, so each BindData call restores them. The grid is
 * filled only after a query, refresh, page, sort or delete action, not on first load. Rows can be
 * deleted through InstructorLogic, new ones are added on rkjsedit.aspx, and the same query can be
 * exported to a dbf file under ../out.
 */
namespace Gmis.Scheduling
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using LogicLayer;
	using Belbedor.Common;
	using GmisData;

	public class StaffEntryPage : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected SearchYx SearchYx1;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected System.Web.UI.WebControls.TextBox txtSearch;
		private InstructorLogic rkjsobj=new InstructorLogic();

		private void Page_Load(object sender, System.EventArgs e)
		{
			// First load only binds the department filter; the grid stays empty until a command
			// calls BindData.
			if (!this.Page.IsPostBack)
				BindDrop();

		}

		private void BindDrop()
		{			
			this.SearchYx1.BindDrop(true);
		}
 

		private void BindData()
		{
			DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, this.BuildSQL()).Tables[0].DefaultView;			
			// The count is of all rows the query returned, not of the rows on the current page.
			this.lblNum.Text = "(共:"+dv.Table.Rows.Count.ToString()+"人)";
			// Session "page" is written by dgData_PageIndexChanged and read back here on every
			// rebind.
			this.dgData.CurrentPageIndex = int.Parse(ts.IsNull(this.Session["page"], "0").ToString());	
			dv.Sort = ts.IsNull(this.Session["rkjstsort"],"").ToString();
			dgData.DataSource = dv;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// Reached when binding fails, for example when page 4 was saved in Session but a
				// new filter returns only 2 pages. The grid then moves to its last page and binds
				// again.
				dgData.CurrentPageIndex =dgData.PageCount -1;
				dgData.DataBind();
			}
			
		}
		public string BuildSQL()
		{
			// The dsbh column comes from a subquery on jsbh_dsbh, the table that rkjsedit.aspx
			// rewrites on save.
			string sql ="select a.jsbh,a.jsxm,a.xbm,convert(varchar,a.csrq,111) csrq,a.yxsh,b.xsmc,c.gbzw,d.zyjszw,a.email,dsbh=(select dsbh from jsbh_dsbh where jsbh=a.jsbh) ";
			sql+=" from py_rkjs a left join py_xs b on";
			// 'where 1=1' lets each filter below be appended with a leading 'and'.
			sql+=" a.yxsh=b.xsbh left join dm_gbzwmc c on a.zwbm=c.gbzwm left join dm_zyjszw d on a.zcbm=d.zyjszwm where 1=1";		
			if(this.SearchYx1.yxValue !="")
				sql+=" and a.yxsh='"+this.SearchYx1.yxValue.Replace("'","''") +"'";
			// The search text matches either jsbh or jsxm as a substring.
			if(this.txtSearch.Text.Trim()!="")
				sql+=" and (a.jsbh like '%"+this.txtSearch.Text.Replace("'","''")+"%' or a.jsxm like '%"+this.txtSearch.Text.Replace("'","''")+"%') ";

			return sql;
		}
		
		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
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
			Response.Redirect("rkjsedit.aspx");
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			this.Session["page"]= e.NewPageIndex;
			this.BindData();	
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex >=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");	
			}
			
			LinkButton c = (LinkButton)e.Item.FindControl("LinkButton1");
			if(c!=null)
				c.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");	
		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The DataKeys entry of the clicked row is the id passed to InstructorLogic.Delete
			// before the grid is rebound.
			string id = this.dgData.DataKeys[e.Item.ItemIndex].ToString();

			rkjsobj.Delete(id);			
			BindData();
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// A second click on the same column switches to descending. A third click compares "x
			// desc" with "x", finds no match, and so returns to ascending.
			if(ts.IsNull(this.Session["rkjstsort"],"").ToString()==e.SortExpression)
				this.Session["rkjstsort"] = e.SortExpression + " desc"	;		
			else
				this.Session["rkjstsort"] = e.SortExpression;
			BindData();
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

	

		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			// Each export gets a new GUID folder, so two exports never write the same jsxxb.dbf
			// path.
			string exportDir = Guid.NewGuid().ToString("N");
			System.IO.Directory.CreateDirectory(Server.MapPath("../out/" + exportDir + "/"));
			LogicLayer.DbFileMapDataSet d = new LogicLayer.DbFileMapDataSet(Server.MapPath("../out/" + exportDir + "/"), "jsxxb", LogicLayer.DbFileMapDataSet.TableType.Table);        
			DataSet ds = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, BuildSQL());
			string file="";
			// When Convert returns false, an error message is shown instead of opening a window.
			if(d.Convert(ds))
			{
				file = UrlBase + "/out/" + exportDir + "/jsxxb.dbf";
				Response.Write("<script language=javascript>window.open('"+file+"')</script>");
			
			}
			else
				PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");
		}
	}
}
