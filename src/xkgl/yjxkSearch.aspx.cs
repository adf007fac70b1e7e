/*
 * Lists first-level disciplines, optionally limited to one category, and exports the same list to
 * a DBF file. On first load BindDrop fills the category list with an empty "全部" entry, then
 * BindData binds the grid. Refresh, the image button, paging and sorting each call BindData again.
 * BuildSQL reads the selected category, so the grid and the export always follow the current
 * choice.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using Nsoft.Common;
using LogicLayer;

namespace Gmis.xkgl
{
	/// <summary>
	/// yjxkSearch 的摘要说明。
	/// </summary>
	public class yjxkSearch : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.DropDownList droMl;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected System.Web.UI.WebControls.DataGrid dgData;
 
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
			// Categories come from xk_ml ordered by code; each item shows mlmc and carries mldm as
			// its value.
			this.droMl.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),System.Data.CommandType.Text,"select mldm,mlmc from xk_ml order by mldm").Tables[0].DefaultView;
			this.droMl.DataTextField="mlmc";
			this.droMl.DataValueField="mldm";
			this.droMl.DataBind();
			// The inserted "全部" item has an empty value and sits first, so it is selected by
			// default. BuildSQL then adds no where clause.
			this.droMl.Items.Insert(0,new ListItem("全部",""));
		}
		private void BindData()
		{
			DataView dvTableData1=SqlData.ExecuteDataset(DbConfig.GetSetting(),System.Data.CommandType.Text,this.BuildSQL()).Tables[0].DefaultView;
			// The page index is read from the shared session key "page", which other pages also
			// set. An index beyond this grid's pages throws in DataBind, and the catch rebinds at
			// the last page. Example: 5 with 3 pages gives 2.
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["page"],"0").ToString());
			// The total covers all rows the query returned, not just the visible page.
			this.lblNum.Text="(共"+dvTableData1.Table.Rows.Count.ToString()+"条)";
			// The sort from session is applied to the DataView, after the query has run.
			dvTableData1.Sort=ts.IsNull(this.Session["yjxksort"],"").ToString();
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
			// Header, footer and pager rows have a negative ItemIndex and get no hover colours.
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}
		#region 菜单

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clicking a sorted column again adds " desc". Example: "xkdm", then "xkdm desc", then
			// "xkdm" once more.
			if(ts.IsNull(this.Session["yjxksort"],"").ToString()==e.SortExpression)
				this.Session["yjxksort"]=e.SortExpression+" desc";
			else
				this.Session["yjxksort"]=e.SortExpression;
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
			// xkmc and bz are joined with a space; a null bz is treated as empty so it cannot make
			// the whole name null.
			string sql="select xkdm,xkmc+' '+isnull(bz,'') xkmc,xkjsxz from xk_yjxk";
			// A category code is compared with the first two characters of xkdm. Example: category
			// "08" matches a discipline code such as "0812". Quotes are doubled before the value
			// is placed in the SQL.
			if(this.droMl.SelectedValue!="")
				sql+=" where left(xkdm,2)='"+this.droMl.SelectedValue.Replace("'","''")+"'";
			return sql;
		}

		private void Image2_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			// Each export gets its own folder named by a new GUID in "N" form, so files from
			// different exports do not collide.
			string exportDir=Guid.NewGuid().ToString("N");
			System.IO.Directory.CreateDirectory(this.Server.MapPath("../out/"+exportDir+"/"));
			DbFileMapDataSet yjxk=new DbFileMapDataSet(this.Server.MapPath("../out/"+exportDir+"/"),"yjxk",DbFileMapDataSet.TableType.DBF);
			// The export reuses BuildSQL, so it holds the same rows as the grid under the current
			// category filter.
			DataSet ds = SqlData.ExecuteDataset(DbConfig.GetSetting(),System.Data.CommandType.Text,this.BuildSQL());
			string strFilePath="";
			// Convert returns whether the file was written. On false the user gets an error
			// message instead of a link.
			if(yjxk.Convert(ds))
			{
				strFilePath=UrlBase+"/out/"+exportDir+"/YJXK.DBF"; 
				Response.Write("<script language=javascript>window.open('"+strFilePath+"')</script>");						
			}
			else
				PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");
		}
	}

}
