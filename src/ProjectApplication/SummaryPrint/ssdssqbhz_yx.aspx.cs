/*
 * Lists supervisor application records for the logged-in user's unit whose application year falls
 * between two chosen years, and hands that range to a print page. The two year lists and the grid
 * are filled on the first request only. After that, every button, paging and sorting handler calls
 * BindData again, which reads the grid's page index and sort order back from session state. The
 * print button stores a WHERE fragment and both years in session, then opens
 * ssdssqbhzprint_yx.aspx, which reads and removes them.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
using System.Data.SqlClient;
using Nsoft.Common;
using GmisData;

namespace Gmis.ProjectApplication.SummaryPrint
{
	/// <summary>
	/// ssdssqb_yx 的摘要说明。
	/// </summary>
	public class ssdssqbhz_yx : PageBase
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
			// On postback the lists keep their view-state selections, which BindData then reads.
			if (!Page.IsPostBack)
			{
				BindDrop();
				BindData();
			}
		}

		#region 绑定
		private void BindDrop()
		{
			// Both lists get the same distinct years, newest first, so each starts on the latest
			// year and the first range covers one year. Style 111 gives yyyy/mm/dd, so the first
			// four characters are the year.
			drpnd.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select distinct convert(varchar(4),sqrq,111) sqrq from xk_ssdssqb_jbxx order by sqrq desc");
			drpnd.DataTextField="sqrq";
			drpnd.DataValueField="sqrq";
			drpnd.DataBind();

			drpnd1.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select distinct convert(varchar(4),sqrq,111) sqrq from xk_ssdssqb_jbxx order by sqrq desc");
			drpnd1.DataTextField="sqrq";
			drpnd1.DataValueField="sqrq";
			drpnd1.DataBind();
		}
		private void BindData()
		{
			// Keeps rows whose status is null or non-negative and whose dw is a unit (yxsh) that
			// shares an enabled committee (qybz='1') with the user's unit. Committee numbers
			// ending in '00' are left out.
			string strsql="select userid,xm,dw,yjxk,ejxk,sqxkzymc,xbm,sfsh,convert(varchar,csrq,111) csrq,mzm,zzmmm,jg,dwdh,zzdh,zyjszw,dzsj,xzzw,zgxw,hdsj,sydw,zhxl,email,zyyjfx,convert(varchar,sqrq,111) sqrq from xk_ssdssqb_jbxx WHERE isnull(status,0)>=0 and";
			strsql=strsql+ " dw in(select yxsh from xw_fwh_yx where fwhbh in(select fwhbh from xw_fwh_yx where ";
			strsql=strsql+ " yxsh=@yx and ";
			strsql=strsql+ " right(fwhbh,2)<>'00' and ";
			strsql=strsql+ " fwhbh in(select xwhbh from xk_xwh where qybz='1')))";
			DataTable dt;
			// The years compare as four-character strings. If the first list's year is later than
			// the second's, BETWEEN matches nothing and the grid is empty.
			strsql=strsql+" and convert(varchar(4),sqrq,111) between @nd and @nd1";
			SqlParameter[] parms=new SqlParameter[]
			{
				new SqlParameter("@yx",ts.IsNull(Session["Gmis_LoginUserYx"],"").ToString()),
				new SqlParameter("@nd",drpnd.SelectedValue),
				new SqlParameter("@nd1",drpnd1.SelectedValue)
			};
			dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strsql,parms).Tables[0];
			lblNum.Text="(共:"+dt.Rows.Count.ToString()+"人)";
			// The page index is kept under the session key "page" and defaults to 0. An empty sort
			// string leaves the view unsorted.
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["page"],"0").ToString());
			dt.DefaultView.Sort=(ts.IsNull(Session["ssdssqbhz_yx_sort"],"").ToString());
			dgData.DataSource=dt.DefaultView;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// A stored index past the last page makes DataBind throw, so the grid falls back
				// to the last page. For example, index 4 stored with only 2 pages left gives index
				// 1.
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
		}
		#endregion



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
			this.Linkbutton1.Click += new System.EventHandler(this.Linkbutton1_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}
		#region datagrid事件

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["page"]=e.NewPageIndex;
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			int rowIndex = e.Item.ItemIndex + 1;
			// ItemIndex is -1 for header and footer items, so only data rows get the highlight and
			// a serial that starts at 1.
			if(e.Item.ItemIndex>=0) e.Item.Cells[0].Text=rowIndex.ToString();
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clicking the same column twice toggles the order: "xm" becomes "xm desc". A third
			// click compares "xm desc" with "xm", finds no match and goes back to "xm".
			if(ts.IsNull(Session["ssdssqbhz_yx_sort"],"").ToString()==e.SortExpression) Session["ssdssqbhz_yx_sort"]= e.SortExpression+" desc";
			else Session["ssdssqbhz_yx_sort"]=e.SortExpression;
			BindData();			
		}
		#endregion

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void Linkbutton1_Click(object sender, System.EventArgs e)
		{
			string strsql="";
			strsql="";
			// The fragment starts with " and" so the print page can append it after its own WHERE
			// conditions.
			strsql=strsql+" and convert(varchar(4),sqrq,111) between '"+drpnd.SelectedValue+"' and '"+drpnd1.SelectedValue+"'";
			Session["ssdssqbhzyxsql"]=strsql;
			Session["ssdssqbhzyx_nd"]=drpnd.SelectedValue;
			Session["ssdssqbhzyx_nd1"]=drpnd1.SelectedValue;
			Response.Write("<script language=javascript>window.open('ssdssqbhzprint_yx.aspx');</script>");

		}

	}
	
}
