/*
 * Lists category '20' records from py_sjhjdjb joined to xj, filtered by department, grade,
 * reviewed status and an xh range. BindSQL builds that query from the filter controls. BindData
 * uses it to page and sort the grid, and lnkToExcel_Click uses it to write a dBase file. The
 * current page and sort order are kept in the session keys jxsjshlistpage and jxsjshlistsort, so
 * they survive postbacks; each handler that changes them rebinds the grid.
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

namespace Gmis.Scheduling
{
	public class jxsjshlist : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.TextBox txtexh;
		protected System.Web.UI.WebControls.TextBox txtbxh;
		protected System.Web.UI.WebControls.RadioButton rdoys;
		protected System.Web.UI.WebControls.RadioButton rdows;
		protected SearchYx SearchYx1;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected SearchNj SearchNj1;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				BindDrop();
				BindData();
			}
		}

		private void BindDrop()
		{
			SearchYx1.BindDrop(true);
			SearchNj1.BindDrop(true);
		}

		private void BindData()
		{
			
			DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BindSQL()).Tables[0].DefaultView;
			lblNum.Text="(共:"+dv.Table.Rows.Count.ToString()+"人)";
			
			//分页
			pager.PageSize=14;
			pager.RecordCount=dv.Count;
			pager.CurrentPageIndex=int.Parse(ts.IsNull(Session["jxsjshlistpage"],"1").ToString());
			
			
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";
			
			// The grid's page index is zero-based, while the stored page defaults to 1, hence the
			// subtraction.
			dgData.CurrentPageIndex =int.Parse(ts.IsNull(Session["jxsjshlistpage"],"1").ToString())-1;
			dv.Sort=ts.IsNull(Session["jxsjshlistsort"],"").ToString();
			dgData.DataSource = dv;
			// If the stored page no longer exists, for example page 3 after a filter leaves only
			// 14 rows, DataBind throws and the grid is rebound on its last page.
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

		private string BindSQL()
		{
			string s="select a.xh,b.xm,a.sjxs, xsmc=(select xsmc from py_xs where xsbh=b.yxsh),";
				// Status '1' is shown as '己审' and every other status as '未审'.
				s+="case when a.status='1' then '己审' else '未审' end shzt from py_sjhjdjb a,xj b where a.xh=b.xh and a.sjlb='20'";
			if(SearchYx1.yxValue!="")
				s+=" and b.yxsh='"+SearchYx1.yxValue.Replace("'","''")+"'";
			if(SearchNj1.njValue!="")
				s +=" and b.nj='"+ SearchNj1.njValue+"'";
			// When rdoys is checked only status '1' rows are listed; otherwise only status '0'
			// rows are, so no other status value ever appears.
			if(rdoys.Checked)
				s+=" and a.status='1'";
			else 
				s+=" and a.status='0'";

			// With only a start xh the match is exact. With an end xh as well it becomes an
			// inclusive string range, so "2001" to "2003" also takes "20020".
			if(txtbxh.Text.Trim()!="")
				if(txtexh.Text=="")
					s+=" and a.xh='"+txtbxh.Text.Replace("'", "''")+"'";
				else
					s+=" and a.xh>='"+txtbxh.Text.Replace("'", "''")+"' and a.xh<='"+txtexh.Text.Replace("'", "''")+"'";
			return s;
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
            this.rdoys.CheckedChanged += new System.EventHandler(this.rdoys_CheckedChanged);
            this.rdows.CheckedChanged += new System.EventHandler(this.rdows_CheckedChanged);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
            this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
            this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
            this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// ItemIndex is negative for header, footer and pager rows, so only data rows get the
			// hover colour.
			if(e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");	
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			} 
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clicking the same column again switches to descending. A third click sees "x desc",
			// which no longer matches, and returns to ascending.
			if(ts.IsNull(Session["jxsjshlistsort"],"").ToString() ==e.SortExpression)
				Session["jxsjshlistsort"] =e.SortExpression +" desc";
			else
				Session["jxsjshlistsort"] =e.SortExpression;
			BindData();
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["jxsjshlistpage"]=e.NewPageIndex;
			BindData();
		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The text of the first column is taken as the xh passed to the detail page.
			Response.Redirect("jxsjsh.aspx?xh="+e.Item.Cells[0].Text);
		}

		private void rdoys_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void rdows_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// Stores the pager's page in the same key BindData reads, so the pager and the grid
			// share one page position.
			Session["jxsjshlistpage"] = e.NewPageIndex ;
			BindData();
		}

		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			// Each export gets its own directory, named by a GUID written as 32 digits without
			// hyphens, so concurrent exports don't overwrite one another's jxsjxx.dbf.
			string exportDir = Guid.NewGuid().ToString("N");
			System.IO.Directory.CreateDirectory(Server.MapPath("../out/" + exportDir + "/"));
			DbFileMapDataSet dfms = new DbFileMapDataSet(Server.MapPath("../out/" + exportDir + "/"),"jxsjxx",DbFileMapDataSet.TableType.Dbase5);
			// Exports the same filtered rows as the grid, but unsorted and unpaged.
			DataSet ds =SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BindSQL());
			string url="";
			if(dfms.Convert(ds))
			{
				url = UrlBase + "/out/" + exportDir + "/jxsjxx.dbf";
				Response.Write("<script language=javascript>window.open('"+url+"')</script>");
			}
			else
				PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");
		}

	}
}
