/*
 * Searches students in xj_jxsjbxx by number range and college, shows them in a paged grid with
 * credit totals, and hands the ticked numbers to jxscjdprint1.aspx for printing. The first GET
 * only fills the college list; the grid stays empty until a query, sort or page change calls
 * BindData. The 1-based page number and the sort expression live in Session["jxscjdprintpage"] and
 * Session["jxscjdprintsort"]. The chosen numbers go to Session["jxscjdprintid"].
 */
namespace Gmis.Publication
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.Security;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Nsoft.Common;
	using GmisData;

	public class TranscriptPrintPage : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.TextBox StartNumberBox;
		protected System.Web.UI.WebControls.TextBox txtexh;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.DropDownList CollegeDropDown;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.LinkButton linkPrint;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
			{
				BindDrop();
			}
		}
		private void BindDrop()
		{
			string temp = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xwhbh from py_xs where xsbh='"+Session["GMIS_LoginUserYx"].ToString()+"'"),"").ToString();
			if (Session["GMIS_LoginUserYx"].ToString()!="")
			{
				if (Session["GMIS_LoginUserYx"].ToString()!=temp)
				{
					CollegeDropDown.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from py_xs where xsbh like '"+Session["GMIS_LoginUserYx"].ToString()+"' order by xsbh").Tables[0].DefaultView;
					CollegeDropDown.DataTextField="xsmc";
					CollegeDropDown.DataValueField="xsbh";
					CollegeDropDown.DataBind();
				}
				else
				{
					CollegeDropDown.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from py_xs where xsbh in (select xsbh from py_xs where xwhbh='"+Session["GMIS_LoginUserYx"].ToString()+"' and xsbh<>'990')").Tables[0].DefaultView;
					CollegeDropDown.DataTextField="xsmc";
					CollegeDropDown.DataValueField="xsbh";
					CollegeDropDown.DataBind();
				}
			}
			else
			{
				CollegeDropDown.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from py_xs where xsbh<>'990' order by xsbh").Tables[0].DefaultView;
				CollegeDropDown.DataTextField="xsmc";
				CollegeDropDown.DataValueField="xsbh";
				CollegeDropDown.DataBind();
			}
		}
		private void BindData()
		{
			DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL()).Tables[0].DefaultView;
			this.lblNum.Text="(共:"+dv.Table.Rows.Count.ToString()+"人)";
			pager.PageSize=14;
			pager.RecordCount=dv.Count;
			// The session page number is 1-based for the pager and defaults to 1. The grid index
			// below subtracts 1 because DataGrid counts pages from 0, so page 3 becomes index 2.
			pager.CurrentPageIndex=int.Parse(ts.IsNull(Session["jxscjdprintpage"],"1").ToString());
			pager.CustomInfoText="记录总数："+"<font color='blue'><b>"+pager.RecordCount+"</b></font>";
			pager.CustomInfoText+=" 总页数："+"<font color='blue'><b>"+pager.PageCount+"</b></font>";
			pager.CustomInfoText+=" 当前页："+"<font color='red'><b>"+pager.CurrentPageIndex+"</b></font>";
			pager.CustomInfoText+=" 每页："+"<font color='blue'><b>"+pager.PageSize+"</b></font>"+"条记录";
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["jxscjdprintpage"],"1").ToString())-1;
			// An empty sort string leaves the view in query order.
			dv.Sort=ts.IsNull(Session["jxscjdprintsort"],"").ToString();
			dgData.DataSource=dv;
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
		public string BuildSQL()
		{
			string strsql="select a.xh,xm,";
			// xf sums kcxf over all of a student's py_cj_jxs rows, while xf1 counts only rows with
			// xwk '1'. Both are null for a student with no matching rows.
			strsql+="convert(varchar(10),a.rxrq,120) rxrq,xf=(select sum(kcxf) from py_cj_jxs where py_cj_jxs.xh=a.xh),xf1=(select sum(kcxf) from py_cj_jxs where";
			// The "where 1=1" lets each optional filter below begin with " and".
			strsql+=" py_cj_jxs.xh=a.xh and xwk='1'),b.xsmc from xj_jxsjbxx a left join py_xs b on a.yxsh=b.xsbh where 1=1";
			// With only a start number the match is exact. With both numbers it is an inclusive
			// text range, so '001' to '050' takes every number between them in string order. An
			// end number with no start number is ignored.
			if (StartNumberBox.Text!="")
			{
				if (txtexh.Text.Trim()=="")
					strsql=strsql+" and a.xh='"+SqlSafe(StartNumberBox.Text.Trim())+"'";
				else
					strsql=strsql+" and a.xh >='"+SqlSafe(StartNumberBox.Text.Trim())+"' and a.xh<='"+SqlSafe(txtexh.Text.Trim())+"'";
			}
			// An empty selected value keeps students of all colleges.
			if (CollegeDropDown.SelectedValue!="")
				strsql=strsql+" and a.yxsh='"+SqlSafe(CollegeDropDown.SelectedValue)+"'";
			return strsql;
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
			this.linkPrint.Click += new System.EventHandler(this.linkPrint_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.pager.PageChanged+=new Wuqi.Webdiyer.PageChangedEventHandler(pager_PageChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// DataGrid pages count from 0, so 1 is added to keep the session value 1-based.
			Session["jxscjdprintpage"]=e.NewPageIndex+1;
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clicking the same column twice switches to descending. A third click compares "xh
			// desc" with "xh", finds them different, and returns to ascending.
			if (ts.IsNull(Session["jxscjdprintsort"],"").ToString()==e.SortExpression)
				Session["jxscjdprintsort"]=e.SortExpression+" desc";
			else
				Session["jxscjdprintsort"]=e.SortExpression;
			BindData();
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void linkPrint_Click(object sender, System.EventArgs e)
		{
			string s="";
			// An empty string from GetChkID means no row was ticked. Otherwise the string is kept
			// for the print page, which splits it on commas.
			s=PageCtrl.GetChkID(dgData);
			if (s=="")
				PageCtrl.ShowMessage(this,"请选择要打印的学生!");
			else
			{
				Session["jxscjdprintid"]=s;
				// The print page opens in a new window from a startup script, so this page keeps
				// its state.
				Page.RegisterStartupScript("1","<script language=javascript>window.open('jxscjdprint1.aspx')</script>");
			}
			
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// The pager already counts pages from 1, so its index is stored unchanged.
			Session["jxscjdprintpage"]=e.NewPageIndex;
			BindData();
		}

		private static string SqlSafe(string value)
		{
			return value==null ? null : value.Replace("'","''");
		}

	}
}
