/*
 * Shows every xk_bsdssqb_jbxx row with status 1 or higher whose sqrq year lies between the years
 * chosen in drpnd and drpnd1, and opens a print page for that range. Paging is driven by both the
 * AspNetPager and the grid's own paging. Both store into Session["bsdssqbhzpage"], a 1-based page
 * number that BindData turns into the pager index and, after subtracting one, the grid index.
 * Sorting is kept in Session["bsdssqbhzsort"]. Linkbutton1_Click only passes the range to the
 * print page through session.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using GmisData;
using Nsoft.Common;
using LogicLayer;
using Wuqi.Webdiyer;

namespace Gmis.DeclarationPages
{
	public class bsdssqbhz : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.LinkButton Linkbutton1;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.DropDownList drpnd;
		protected System.Web.UI.WebControls.DropDownList drpnd1;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
	

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!this.Page.IsPostBack)
			{
				this.BindDrop();
				this.BindData();
			}

		}

		private void BindDrop()
		{
			// Style 111 renders dates as yyyy/mm/dd, so varchar(4) keeps the year. Both lists are
			// sorted descending, so on first load both default to the latest year.
			this.drpnd.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select distinct convert(varchar(4),sqrq,111) sqrq from xk_bsdssqb_jbxx order by sqrq desc");
			this.drpnd.DataTextField="sqrq";
			this.drpnd.DataValueField="sqrq";
			this.drpnd.DataBind();
			this.drpnd1.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select distinct convert(varchar(4),sqrq,111) sqrq from xk_bsdssqb_jbxx order by sqrq desc");
			this.drpnd1.DataTextField="sqrq";
			this.drpnd1.DataValueField="sqrq";
			this.drpnd1.DataBind();

		}
		private void BindData()
		{
			String SQL="select userid,xm,dw,yjxk,ejxk,sqxkzymc,xbm,sfsh,convert(varchar,csrq,111) csrq,mzm,zzmmm,jg,dwdh,zzdh,zyjszw,dzsj,xzzw,zgxw,hdsj,sydw,zhxl,email,zyyjfx,convert(varchar,sqrq,111) sqrq ";
			SQL+="from xk_bsdssqb_jbxx WHERE isnull(status,0)>=1";
				// Years are compared as strings. If drpnd is later than drpnd1, the between range
				// is empty and no rows return.
				SQL+=" and convert(varchar(4),sqrq,111) between '"+this.drpnd.SelectedValue.Replace("'","''")+"' and '"+this.drpnd1.SelectedValue.Replace("'","''")+"' order by dw,sqxkzydm";
			DataView dataview1 = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,SQL).Tables[0].DefaultView;
			//绑定分页控件
			pager.PageSize=15;
			pager.RecordCount=dataview1.Table.Rows.Count;
			// The session value is 1-based, and 1 is used when nothing has been stored yet.
			pager.CurrentPageIndex=int.Parse(ts.IsNull(Session["bsdssqbhzpage"],"1").ToString());
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";

			this.lblNum.Text="(共:"+dataview1.Table.Rows.Count.ToString()+"人)";
			// The grid index is 0-based, so page 2 in session becomes CurrentPageIndex 1.
			this.dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["bsdssqbhzpage"],"1").ToString())-1;
			dataview1.Sort=ts.IsNull(Session["bsdssqbhzsort"],"").ToString();
			dgData.DataSource=dataview1;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// This falls back to the last page when the stored page no longer exists, such as
				// after narrowing the year range.
				this.dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
		}

		#region Web 窗体设计器生成的代码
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
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.Linkbutton1.Click += new System.EventHandler(this.Linkbutton1_Click);
			this.dgData.ItemCreated += new DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.pager.PageChanged+=new Wuqi.Webdiyer.PageChangedEventHandler(pager_PageChanged);
			this.cmdQuery.ServerClick+=new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
		
			this.Load += new System.EventHandler(this.Page_Load);

		}

		#endregion

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			this.BindData();
		}

		
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Adds 1 to convert the grid's 0-based index into the 1-based value that BindData and
			// the pager expect.
			Session["bsdssqbhzpage"] = e.NewPageIndex + 1;
			BindData();
		}
		// 当正在创建项时为动态执行 DataGrid 控件的 ItemCreated 事件添加事件处理程序。
		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			if (e.Item.ItemIndex >=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");	
			}
			int introw;
			// ItemIndex counts within the current page, so numbering restarts at 1 on every page.
			// The first row of page 2 also shows 1.
			introw=e.Item.ItemIndex+1;
			if (e.Item.ItemIndex >=0)
			{
				e.Item.Cells[0].Text=introw.ToString();
			}
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			if (ts.IsNull(Session["bsdssqbhzsort"],"").ToString()== e.SortExpression)
				Session["bsdssqbhzsort"] = e.SortExpression + " desc";
			else
				Session["bsdssqbhzsort"] = e.SortExpression;
			this.BindData();
		}



		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.BindData();
		}

		private void Linkbutton1_Click(object sender, System.EventArgs e)
		{
			string str="";
			str=" and convert(varchar(4),sqrq,111) between '"+this.drpnd.SelectedValue.Replace("'","''")+"' and '"+this.drpnd1.SelectedValue.Replace("'","''")+"'";
			Session["bsdssqbhzsql"]=str;
			Session["bsdssqbhz_nd"]=this.drpnd.SelectedValue;
			Session["bsdssqbhz_nd1"]=this.drpnd1.SelectedValue;
			// The print page is chosen by the xxdm value from syspara. Either page reads the range
			// through the session keys set above.
			if (PageCtrl.ExecuteScalar(" select xxdm from syspara ")=="10058")
				Response.Write("<script language=javascript>window.open('bsdssqbhzprint_lormetro.aspx');</script>");	
			else
				Response.Write("<script language=javascript>window.open('DoctoralSupervisorSummaryPrint.aspx');</script>");	
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e) 
		{
			// The pager's NewPageIndex is stored unchanged because BindData treats this key as
			// 1-based.
			Session["bsdssqbhzpage"]=e.NewPageIndex;
			BindData();

		}
}
}
