/*
 * Lists py_sjhjdjb rows with sjlb '10' joined to xj on xh, in a DataGrid paged together with an
 * AspNetPager. The list is filtered by SearchYx1, SearchNj1, the rdoys/rdows pair and an optional
 * xh or xh range. BindSQL builds one query that serves both the grid and the dbf export, and
 * BindData reruns it on every bind. The current page and sort expression live in session, so
 * handlers update session where needed and then call BindData. The grid's Update command redirects
 * to InternshipReviewPage.aspx with the row's first cell as xh.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using LogicLayer;
using GmisData;
namespace Gmis.Scheduling
{
	public class ReviewScoreListPage : PageBase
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
			// Binding happens only on the first request; on a postback the grid comes from view
			// state, so each handler that changes filters, page or sort must call BindData itself.
			if(!Page.IsPostBack)
			{
				BindDrop();
				BindData();
			}
		}
		private void BindDrop()
		{
			//绑定院系
			this.SearchYx1.BindDrop(true);

			//绑定年级
			SearchNj1.BindDrop(true);
		}
		private void BindData()
		{
			string strSQL=this.BindSQL();
			DataView dvData=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strSQL).Tables[0].DefaultView;
			this.lblNum.Text="(共:"+dvData.Table.Rows.Count.ToString()+"人)"; 

			pager.PageSize = 14;
			pager.RecordCount = dvData.Count ;
			// The session page number is one-based: the pager takes it as it is, and the grid
			// below takes it minus one.
			pager.CurrentPageIndex=int.Parse(ts.IsNull(Session["shsjshlistpage"],"1").ToString());
			pager.CustomInfoText="记录总数："+"<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText=pager.CustomInfoText+" 总页数："+"<font color='blue'><b>"+(pager.PageCount).ToString()+"</b></font>";
			pager.CustomInfoText=pager.CustomInfoText+" 当前页："+"<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText=pager.CustomInfoText+" 每页："+"<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";
			
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["shsjshlistpage"],"1").ToString())-1;
			dvData.Sort=ts.IsNull(Session["shsjshsort"],"").ToString();
            dgData.DataSource = dvData;
            // If the stored page lies past the end after the filters shrink the result, DataBind
            // throws. The retry moves to the last page, e.g. stored page 5 with 3 grid pages binds
            // index 2.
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
		private string BindSQL()
		{
			string strSql="select a.xh,b.xm,a.sjxs, xsmc=(select xsmc from py_xs where xsbh=b.yxsh),";
			strSql=strSql+"case when a.status='1' then '己审' else '未审' end shzt from py_sjhjdjb a,xj b where a.xh=b.xh and a.sjlb='10'";
			if(this.SearchYx1.yxValue!="")
				strSql=strSql+" and b.yxsh='"+SqlStr(this.SearchYx1.yxValue)+"'";			
			if(SearchNj1.njValue!="")
				strSql=strSql+" and b.nj='"+SqlStr(SearchNj1.njValue)+"'";
			// rdows is not read. Whenever rdoys is unchecked the filter is status '0', so rows
			// with any other status never appear.
			if(rdoys.Checked)
				strSql=strSql+" and a.status='1'";
			else
				strSql=strSql+" and a.status='0'";
			// A blank txtbxh means no xh filter. With txtbxh alone the match is exact; with txtexh
			// as well, both bounds are inclusive, so the two entered values themselves are kept.
			if(this.txtbxh.Text.Trim()!="")
			{
				if(this.txtexh.Text=="")
					strSql=strSql+" and a.xh='"+SqlStr(this.txtbxh.Text)+"'";
				else
					strSql=strSql+" and a.xh>='"+SqlStr(this.txtbxh.Text)+"' and a.xh<='"+SqlStr(this.txtexh.Text)+"'";
			}
			return strSql;
		}
		/// <summary>
		/// 转义SQL字符串中的单引号
		/// </summary>
		private static string SqlStr(string value)
		{
			return value==null?"":value.Replace("'","''");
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
			this.BindData();
		}
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have ItemIndex -1, so only data rows get the hover
			// colour.
			if(e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}		
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clicking the same column again toggles the order: 'xh', then 'xh desc', then back to
			// 'xh', because 'xh desc' no longer equals 'xh'.
			if(ts.IsNull(Session["shsjshsort"],"").ToString()==e.SortExpression)
				Session["shsjshsort"]=e.SortExpression+" desc";
			else
				Session["shsjshsort"]=e.SortExpression;
			this.BindData();
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// NewPageIndex is zero-based, so grid page 0 is stored as 1 to match the session's
			// one-based value.
			Session["shsjshlistpage"]=e.NewPageIndex+1;
			this.BindData();
		}
	
		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			Response.Redirect("InternshipReviewPage.aspx?xh="+e.Item.Cells[0].Text);
		}
		
		private void rdoys_CheckedChanged(object sender, System.EventArgs e)
		{
			this.BindData();
		}

		private void rdows_CheckedChanged(object sender, System.EventArgs e)
		{
			this.BindData();
		}
		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			Session["shsjshlistpage"]=e.NewPageIndex;
			BindData();
		}

		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			// A fresh directory for each export keeps the fixed file name shsjxx from colliding
			// between exports.
			string exportDir=Guid.NewGuid().ToString("N");
			System.IO.Directory.CreateDirectory(Server.MapPath("../out/"+exportDir+"/"));
			DbFileMapDataSet dbFileMapDataset1=new DbFileMapDataSet(Server.MapPath("../out/"+exportDir+"/"),"shsjxx",DbFileMapDataSet.TableType.DataBase);
			// The export reruns BindSQL, so it carries the current filters but neither the paging
			// nor the session sort.
			DataSet dstemp=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,this.BindSQL());	//获取数据
			string strExcelName="";
			if (dbFileMapDataset1.Convert(dstemp))
			{ 
				strExcelName=PageBase.UrlBase+"/out/"+exportDir+@"/shsjxx.dbf";
				Response.Write("<script language=javascript>window.open('"+strExcelName+"')</script>");
			}
			else
			{
				PageCtrl.ShowMessage(this,"导出失败，请联系管理员!");
				return;
			}
		}
	}
}
