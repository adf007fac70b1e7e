/*
 * Lists one year's doctoral-supervisor applications for the vote summary and hands the same query
 * to a print page. On first load BindDrop fills the year list, then BindData runs BuildSQL for the
 * selected year and binds the grid. Paging, sorting and the query button each re-run BindData. The
 * page index and sort order are kept in session, not in the grid, so they survive each rebind.
 * cmdRefresh_Click puts the SQL and a title into session for bdsq_hzbjp_xwh1.aspx, which reads
 * them in the new window.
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

namespace Gmis.DeclarationPages
{
	/// <summary>
	/// bdsq_hzbjp_xwh 的摘要说明。
	/// </summary>
	public class bdsq_hzbjp_xwh : PageBase
	{
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.DropDownList drpnd;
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
			// The year is taken with the same convert(varchar(4),sqrq,120) expression that
			// BuildSQL filters on; style 120 starts with yyyy, so the first four characters are
			// the year. The list is newest first, so on first load the latest year is selected.
			this.drpnd.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),System.Data.CommandType.Text,"select distinct convert(varchar(4),sqrq,120) nd from xk_bsdssqb_jbxx order by nd desc");
			this.drpnd.DataTextField="nd";
			this.drpnd.DataValueField="nd";
			this.drpnd.DataBind();
		}
		private void BindData()
		{
			DataView dvTableData1=SqlData.ExecuteDataset(DbConfig.GetSetting(),System.Data.CommandType.Text,this.BuildSQL()).Tables[0].DefaultView;
			// The count covers every row the query returned, not only the rows on the current grid
			// page.
			this.lblNum.Text="(共:"+dvTableData1.Table.Rows.Count.ToString()+"人)";
			// The session key "page" is also set by other pages, so a stored index can exceed this
			// grid's page count; DataBind then throws, and the catch moves to the last page.
			// Example: stored 7 with 3 pages gives index 2.
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["page"],"0").ToString());
			// The sort is applied to the DataView after the query, so it replaces the SQL order by
			// for display.
			dvTableData1.Sort=ts.IsNull(this.Session["xwhdsbjpsort"],"").ToString();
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
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		#region 明细
		#endregion
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			this.Session["page"]=e.NewPageIndex;
			this.BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// ItemIndex is -1 for header, footer and pager rows, so only data rows get the hover
			// colours.
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clicking the same column twice flips the order. Example: "xm" is stored as "xm",
			// then "xm desc"; a third click no longer matches "xm", so it goes back to "xm".
			if(ts.IsNull(this.Session["xwhdsbjpsort"],"").ToString()==e.SortExpression)
				this.Session["xwhdsbjpsort"]=e.SortExpression+" desc";
			else
				this.Session["xwhdsbjpsort"]=e.SortExpression;
			this.BindData();
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.BindData();
		}

		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemType==ListItemType.AlternatingItem ||e.Item.ItemType==ListItemType.Item)
			{
				TextBox myetextbox1=(TextBox)(e.Item.FindControl("TextBox1"));
				if(myetextbox1!=null)
				{
					myetextbox1.Text=((DataRowView)(e.Item.DataItem))["fwhbjty"].ToString();
					// Rewrites Enter (13) as Tab (9), so Enter moves focus instead of submitting
					// the form in browsers that accept the rewrite.
					myetextbox1.Attributes.Add("Onkeydown","if(event.keyCode==13){ event.keyCode=9}");
					myetextbox1.Attributes.Add("OnkeyPress","ItemNumKeyPress()");
				}
			}
		}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// The print page reads these keys once and then removes them, so each click must store
			// them again. The SQL uses the year selected at the time of the click.
			this.Session["hzbjp_xwh"]=this.BuildSQL();
			this.Session["hzbjp_xwh_title"]=this.drpnd.SelectedValue+"年度"+ApplicationTitle.ToString()+"自行审定博士生指导教师校委会表决汇总表";
			// Written into the response, so the browser opens the print page in a new window when
			// this postback returns.
			Response.Write("<script language=javascript>window.open('bdsq_hzbjp_xwh1.aspx');</script>");
		}
		public string BuildSQL()
		{
			string strSql="SELECT a.bjty,a.bjbty,a.bjqq,a.userid,a.xm,a.sqxkzymc";
			strSql+=" from xk_bsdssqb_jbxx a";
			// isnull turns a null pzzt into '0', so rows with no pzzt are kept instead of being
			// dropped by the <> comparison.
			strSql+=" where isnull(a.pzzt,'0')<>'1' and status in('3','4')";
				// Single quotes in the year are doubled before it is joined into the literal.
				// Example: 20'1 becomes 20''1.
				strSql+=" and convert(varchar(4),sqrq,120)='"+this.drpnd.SelectedValue.Replace("'","''")+"' order by a.dw,a.sqxkzydm";
			return strSql;
		}	
	
	}
}
