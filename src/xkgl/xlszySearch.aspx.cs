/*
 * Lists majors with their second-level and first-level discipline and category names, optionally
 * limited to the unit chosen in SearchYx1. On first load the SearchYx1 control is filled and the
 * grid is bound. Refresh, the image button, paging and sorting all call BindData, which reruns
 * BuildSQL with the current unit. lnkToExcel_Click runs a wider variant, ToDBFSQL, and writes the
 * result to a DBF file for download.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using GmisData;
using LogicLayer;

namespace Gmis.xkgl
{
	/// <summary>
	/// xlszySearch 的摘要说明。
	/// </summary>
	public class xlszySearch : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.DropDownList droMl;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		protected System.Web.UI.WebControls.DropDownList droyjxk;
		protected System.Web.UI.WebControls.Label lblmc;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected SearchYx SearchYx1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.Page.IsPostBack)
			{
				this.BindDrop();
				this.BindData();
			}
		}
  
		private void BindDrop()
		{
			// The list is filled by the SearchYx control itself; its yxValue is read later by
			// BuildSQL and ToDBFSQL.
			this.SearchYx1.BindDrop(false);
		}
		private void BindData()
		{
			DataView dvTableData1=SqlData.ExecuteDataset(DbConfig.GetSetting(),System.Data.CommandType.Text,this.BuildSQL()).Tables[0].DefaultView;
			// "page" comes from session and is written by other pages too, so a value beyond this
			// grid's pages makes DataBind throw. The catch retries at the last page. Example: 6
			// with 4 pages gives 3.
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["page"],"0").ToString());
			// The count is the total number of rows returned, not the rows on this page.
			this.lblNum.Text="(共"+dvTableData1.Table.Rows.Count.ToString()+"条)";
			// The view sort from session replaces the database order in the grid.
			dvTableData1.Sort=ts.IsNull(this.Session["xlszysort"],"").ToString();
			dgData.DataSource=dvTableData1;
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
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.Image2.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image2_ServerClick);
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			this.BindData();
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			this.Session["page"]=e.NewPageIndex;
			this.BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// ItemIndex is negative for header, footer and pager rows, so only data rows are
			// highlighted.
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}
		#region 菜单

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// A second click on the same column stores it with " desc". Example: "zydm" then "zydm
			// desc"; a third click stores "zydm" again.
			if(ts.IsNull(this.Session["xlszysort"],"").ToString()==e.SortExpression)
				this.Session["xlszysort"]=e.SortExpression+" desc";
			else
				this.Session["xlszysort"]=e.SortExpression;
			this.BindData();
		}
		#endregion

		#region 明细
		#endregion

		private void Button1_Click(object sender, System.EventArgs e)
		{
			this.BindData();
		}
		public string BuildSQL()
		{
			// Discipline and category are found by code prefix: the first four characters of
			// jwzydm match xkdm, and the first two match mldm.
			string sql = "select a.zydm,a.mc zymc,c.jwzymc ejxk,d.xkmc yjxk,e.mlmc from py_zy a left join py_xs_zy b on a.zydm=b.zydm";
			sql+=" left join xk_xwzydm c on a.jwzydm=c.jwzydm left join xk_yjxk d on left(a.jwzydm,4)=d.xkdm left join ";
			// Testing b.xslb in the where clause drops majors without a matching py_xs_zy row,
			// because b.xslb is null for them; the first left join therefore only keeps rows that
			// have a match.
			sql+="xk_ml e on left(a.jwzydm,2)=e.mldm where b.xslb='0'";
			// An empty unit value means no unit filter. Quotes in a given value are doubled before
			// it is joined into the SQL.
			if(SearchYx1.yxValue!="")
				sql+=" and b.xsbh='"+SearchYx1.yxValue.Replace("'","''")+"'";
			return sql;
		}

		private void Image2_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.BindData();	
		}

		/// <summary>
		/// Writes the export as zyInfo.DBF in a new folder of its own under ../out and opens it
		/// in a new window; a failed conversion shows a message instead.
		/// </summary>
		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			// A fresh GUID in "N" form (32 hex digits, no hyphens) gives each export its own
			// folder, so two exports never write the same file.
			string exportDir=Guid.NewGuid().ToString("N");
			System.IO.Directory.CreateDirectory(this.Server.MapPath("../out/"+exportDir+"/"));
			DbFileMapDataSet xlszy=new DbFileMapDataSet(this.Server.MapPath("../out/"+exportDir+"/"),"zyInfo",DbFileMapDataSet.TableType.DBF);
			// ToDBFSQL is used instead of BuildSQL, so the file also has the jwzydm and xkdm code
			// columns, with the same unit filter.
			DataSet ds = SqlData.ExecuteDataset(DbConfig.GetSetting(),System.Data.CommandType.Text,this.ToDBFSQL());
			string strFilePath="";
			if(xlszy.Convert(ds))
			{
				// The link is built from UrlBase, the GUID folder and the file name given to
				// DbFileMapDataSet.
				strFilePath=UrlBase+"/out/"+exportDir+"/zyInfo.DBF"; 
				Response.Write("<script language=javascript>window.open('"+strFilePath+"')</script>");						
			}
			else
				PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");

		}

		public string ToDBFSQL()
		{
			// Same joins and filter as BuildSQL, plus the second-level and first-level codes
			// c.jwzydm and d.xkdm.
			string sql="select a.zydm,a.mc zymc,c.jwzydm,c.jwzymc ejxk,d.xkdm,d.xkmc yjxk,e.mlmc from py_zy a left join py_xs_zy b on a.zydm=b.zydm";
			sql+=" left join xk_xwzydm c on a.jwzydm=c.jwzydm left join xk_yjxk d on left(a.jwzydm,4)=d.xkdm left join ";
			sql+="xk_ml e on left(a.jwzydm,2)=e.mldm where b.xslb='0'";
			if(SearchYx1.yxValue!="")
				sql+=" and b.xsbh='"+SearchYx1.yxValue.Replace("'","''")+"'";
			return sql;
		}
	}
}
