/*
 * Lists applications with status 1 or higher whose application year falls between two dropdown
 * years, with paging and sorting kept in Session. Linkbutton1 stores the year range in Session and
 * opens a print page in a new window.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace Gmis.ProjectApplication.SummaryPrint
{
	/// <summary>
	/// SummaryReportPage 的摘要说明。
	/// </summary>
	public class SummaryReportPage : Belbedor.Common.PageBase 
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.LinkButton Linkbutton1;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.DropDownList drpnd1;
		protected System.Web.UI.WebControls.DropDownList drpnd;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			//在此处放置用户代码以初始化页面
			if(!this.Page.IsPostBack)
			{
				BindDrop();				
				BindData();	
			}
				
		}

		#region Web Form Designer generated code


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
			this.Linkbutton1.Click += new System.EventHandler(this.Linkbutton1_Click);
			this.dgData.ItemCreated+=new DataGridItemEventHandler(dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new DataGridSortCommandEventHandler(dgData_SortCommand);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>===========================================================
		/// BindDrop:绑定下拉框
		/// ===========================================================
		/// </summary>
		/// <returns>void</returns>
		private void BindDrop()
		{
			// The years are the first four characters of sqrq in style 111 (yyyy/mm/dd), newest
			// first, so the dropdown defaults to the latest year.
			drpnd.DataSource =GmisData.SqlData.ExecuteDataset (GmisData.DbConfig.GetSetting(),CommandType.Text,"select distinct convert(varchar(4),sqrq,111) sqrq from xk_ssdssqb_jbxx order by sqrq desc");
			drpnd.DataTextField ="sqrq";
			drpnd.DataValueField ="sqrq";
			drpnd.DataBind();

			// Same list as drpnd, so the default range covers only the latest year.
			drpnd1.DataSource =GmisData.SqlData.ExecuteDataset (GmisData.DbConfig.GetSetting(),CommandType.Text,"select distinct convert(varchar(4),sqrq,111) sqrq from xk_ssdssqb_jbxx order by sqrq desc");
			drpnd1.DataTextField ="sqrq";
			drpnd1.DataValueField ="sqrq";
			drpnd1.DataBind();


		}

		/// <summary>===========================================================
		/// BindData:绑定数据列表
		/// ==========================================================
		/// </summary>
		/// <returns>void</returns>
		private void BindData()
		{			            
			// isnull(status,0)>=1 includes the rows CommitteeReviewPage marks with status '1'.
			string sql="select userid,xm,dw,yjxk,ejxk,sqxkzymc,xbm,sfsh,convert(varchar,csrq,111) csrq,mzm,zzmmm,jg,dwdh,zzdh,zyjszw,dzsj,xzzw,zgxw,hdsj,sydw,zhxl,email,zyyjfx,convert(varchar,sqrq,111) sqrq from xk_ssdssqb_jbxx WHERE isnull(status,0)>=1";
			// The range is inclusive and compares four-digit year strings; a start year later than
			// the end year returns no rows.
			sql+=" and convert(varchar(4),sqrq,111) between @nd and @nd1 order by dw,sqxkzydm,sqrq";

			DataTable dt=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,sql,new SqlParameter("@nd",drpnd.SelectedValue),new SqlParameter("@nd1",drpnd1.SelectedValue)).Tables [0];
			// Counts all rows in the range, not one page.
			lblNum.Text = "(共:"+dt.Rows.Count.ToString()+"人)";
			
			//set page
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["page"],"0").ToString());
			// Uses its own sort key, separate from CommitteeReviewPage's.
			dt.DefaultView.Sort = ts.IsNull(Session["ssdssqbhzsort"],"").ToString();//加上排序字段
			dgData.DataSource = dt.DefaultView;
			try
			{
				// If the shared Session["page"] is beyond the last page, DataBind throws and the
				// catch binds the last page.
				dgData.DataBind();	
			}
			catch
			{
				dgData.CurrentPageIndex=dgData.PageCount -1;
				dgData.DataBind();	
			}
		}	

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{				
			BindData();			
		}		

		private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			// Written to the same key CommitteeReviewPage uses.
			Session["page"]=e.NewPageIndex;
			BindData();	
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			//鼠标经过时行变色
			if (e.Item.ItemIndex>-1)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';"); 
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");					 
			}

			//序号
			int iCnt=e.Item.ItemIndex+1;
			// ItemIndex restarts on each page, so numbering begins at 1 on every page.
			if(e.Item.ItemIndex>=0)
				e.Item.Cells[0].Text =iCnt.ToString();
		}

		private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
		{
			//排序
			if (ts.IsNull(Session["ssdssqbhzsort"],"").ToString()==e.SortExpression)
			{
				
				// Repeated clicks on one column alternate between ascending and descending, as on
				// CommitteeReviewPage.
				Session["ssdssqbhzsort"] = e.SortExpression +" desc";
			}
			else
			{
				Session["ssdssqbhzsort"] = e.SortExpression;
			}

			BindData();
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		/// <summary>
		/// 生成统计报表
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Linkbutton1_Click(object sender, System.EventArgs e)
		{
			
			string sql="";

			// Builds a WHERE fragment with both years quoted, for the print page to use via
			// Session.
			sql+=" and convert(varchar(4),sqrq,111) between '"+drpnd.SelectedValue+"' and '"+drpnd1.SelectedValue+"'";
	
			Session["ssdssqbhzsql"]=sql;
			Session["ssdssqbhz_nd"]=drpnd.SelectedValue ;
			Session["ssdssqbhz_nd1"]=drpnd1.SelectedValue ;

			// One specific xxdm value in syspara selects ssdssqbhzprint_lormetro.aspx; any other
			// value opens ssdssqbhzprint1.aspx.
			if(PageCtrl.ExecuteScalar (" select xxdm from syspara ")=="10058")
				Response.Write("<script language=javascript>window.open('ssdssqbhzprint_lormetro.aspx');</script>");
			else
				Response.Write("<script language=javascript>window.open('ssdssqbhzprint1.aspx');</script>");


		}

		

		

	}
}
