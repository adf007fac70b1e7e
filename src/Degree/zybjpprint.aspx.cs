/*
 * Lists records from xw_fwh_tlmdscb joined with student and major data in a paged, sortable grid,
 * filtered by four drop-downs. It also hands the same query to zybjpprint1.aspx for printing. On
 * first load BindDrop fills the lists in cascade order: drofwh first, then drpnf by the chosen
 * drofwh, then drppc by both. BindData then runs the query built by BuildSQL. On later postbacks
 * the change handlers rebuild the dependent lists and rebind. Page index and sort order are kept
 * in the session keys "page" and "hzgjpsort", which BindData reads every time it binds.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using Nsoft;
namespace Gmis.Degree
{
	public class zybjpprint : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.DropDownList cboXWLX;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.LinkButton Linkbutton1;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.DropDownList drofwh;
		protected System.Web.UI.WebControls.DropDownList drpnf;
		protected System.Web.UI.WebControls.DropDownList drppc;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Lists and grid are filled only on the first request; on postbacks they come back
			// from view state, and the event handlers rebind as needed.
			if(!this.Page.IsPostBack)
			{				
				BindDrop();
				BindData();
			}
		}
		private void BindDrop()
		{
			// When the session holds a Gmis_LoginUserYx value, only xk_xwh rows linked to that
			// yxsh through xw_fwh_yx are listed, and codes ending in "00" are left out; otherwise
			// every row with qybz='1' is listed.
			if(Nsoft.Common.PageBase.ts.IsNull(this.Session["Gmis_LoginUserYx"],"").ToString() !="" )
			{
				drofwh.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select xwhbh,xwhmc from xk_xwh where qybz='1' and xwhbh in(select fwhbh from xw_fwh_yx where yxsh='" + Nsoft.Common.PageBase.ts.IsNull(this.Session["Gmis_LoginUserYx"],"").ToString() + "') and right(xwhbh,2)<>'00'" );
				drofwh.DataValueField="xwhbh";
				drofwh.DataTextField="xwhmc";
				drofwh.DataBind();
			}
			else
			{
				drofwh.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select xwhbh,xwhmc from xk_xwh where qybz='1'" );
				drofwh.DataValueField="xwhbh";
				drofwh.DataTextField="xwhmc";
				drofwh.DataBind();
			}
			// Must follow the drofwh bind, because the query reads drofwh.SelectedValue, which
			// after DataBind is the first item's value.
			drpnf.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select distinct nd from xw_fwh_tlmdscb where nd<>'' and fwhbh='" + drofwh.SelectedValue +"' order by nd desc");
			drpnf.DataValueField="nd";
			drpnf.DataTextField="nd";
			drpnf.DataBind();
			Nsoft.Common.PageBase.newitem(drpnf);
			// Filtered by both the chosen drofwh and drpnf, so it must come after both lists are
			// bound.
			drppc.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select distinct pc from xw_fwh_tlmdscb where pc <>'' and fwhbh='" + drofwh.SelectedValue +"' and nd='" + drpnf.SelectedValue + "' order by pc");
			drppc.DataValueField="pc";
			drppc.DataTextField="pc";
			drppc.DataBind();
			Nsoft.Common.PageBase.newitem(drppc);
			System.Data.DataView dv;
			dv= SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from DM_XWLX").Tables[0].DefaultView;
			cboXWLX.DataSource = dv;
			cboXWLX.DataTextField="XWLX";
			cboXWLX.DataValueField="XWLXM";
			cboXWLX.DataBind();
		}
		private void BindData()
		{
			// The count label shows every matching row, not just the rows on the current page.
			System.Data.DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL()).Tables[0];
			this.lblNum.Text = "(共:"+ dt.Rows.Count.ToString()+"人)";
			// A missing page index falls back to "0"; the session value is 0-based, as stored by
			// dgData_PageIndexChanged.
			dgData.CurrentPageIndex = Int32.Parse(Nsoft.Common.PageBase.ts.IsNull(this.Session["page"],"0").ToString());	
			dt.DefaultView.Sort = Nsoft.Common.PageBase.ts.IsNull(this.Session["hzgjpsort"],"").ToString();
			dgData.DataSource=dt.DefaultView;	
			// If the stored page is beyond the new page count, DataBind throws and the catch moves
			// to the last page. For example, page 4 saved before a filter cut the result to 2
			// pages gives index 1.
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex = dgData.PageCount - 1;
				dgData.DataBind();
			}
		}

		private string BuildSQL()
		{
			// Rows are tied to v_zy by the first character of b.xsfl followed by b.zydm.
			string sql="select a.xh,b.xm,c.zymc from xw_fwh_tlmdscb a,xj b ,v_zy c where a.xh=b.xh and left(b.xsfl,1)+b.zydm=c.id";
			if(cboXWLX.SelectedValue!="") sql = sql + " and a.xh in (select xh from xj where xslb in(select xslbm from dm_xslb where xwlx='" + cboXWLX.SelectedValue + "'))";
			// nd and pc are added even when blank, so an empty selection matches only rows whose
			// value equals ''.
			sql = sql +" and a.nd='" + drpnf.SelectedValue + "'";
			sql = sql +" and a.pc='" + drppc.SelectedValue + "'";
			// A drofwh value whose third and fourth characters are "00" selects by its
			// two-character prefix. For example, "1200" gives left(a.fwhbh,2)='12', matching every
			// fwhbh that starts with 12. Shorter or other values must match exactly.
			if(drofwh.SelectedValue.Length>=4 && drofwh.SelectedValue.Substring(2,2)=="00")
				sql = sql + " and left(a.fwhbh,2)='" + drofwh.SelectedValue.Substring(0,2) +"'";
			else
				sql = sql + " and a.fwhbh='" + drofwh.SelectedValue + "'";
			sql+="order by a.xh,c.zymc";
			return sql;
		}
		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs before base.OnInit, so the handlers, including Page_Load on
			// Load, are attached before those events fire.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.drofwh.SelectedIndexChanged += new System.EventHandler(this.drofwh_SelectedIndexChanged);
			this.drpnf.SelectedIndexChanged += new System.EventHandler(this.drpnf_SelectedIndexChanged);
			this.drppc.SelectedIndexChanged += new System.EventHandler(this.drppc_SelectedIndexChanged);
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

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Stored so that later rebinds, whatever triggers them, stay on this page.
			Session["page"] = e.NewPageIndex;
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have ItemIndex -1, so only data rows get the hover
			// highlight.
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clicking the same column toggles direction: "xh" becomes "xh desc". A third click
			// compares "xh desc" with "xh", finds them different and goes back to "xh".
			if(Nsoft.Common.PageBase.ts.IsNull(this.Session["hzgjpsort"],"").ToString()==e.SortExpression)
				this.Session["hzgjpsort"]= e.SortExpression + " desc";
			else
				this.Session["hzgjpsort"]=e.SortExpression;
			BindData();
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void Linkbutton1_Click(object sender, System.EventArgs e)
		{
			// The print page reads these three keys and then removes them, so they must be set
			// before the window opens. The title joins the drofwh text, a line break, the year,
			// the pc text and the cboXWLX text.
			this.Session["zybjpPrint"]=BuildSQL();
			this.Session["zybjpPrit_Title"]=drofwh.SelectedItem.Text + "<br>" + drpnf.SelectedValue+"年度"+drppc.SelectedItem.Text+cboXWLX.SelectedItem.Text;
			this.Session["zybjpPrit_Title1"]=drofwh.SelectedItem.Text;
			// The script is written into the response, so the new window opens when the browser
			// renders the postback result.
			Response.Write("<script language=javascript>window.open('zybjpprint1.aspx');</script>");
		}

		private void drpnf_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// This list is filtered by nd alone, while BindDrop and drofwh_SelectedIndexChanged
			// also filter by fwhbh.
			drppc.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select distinct pc from xw_fwh_tlmdscb where pc <>'' and nd='" + drpnf.SelectedValue +"' order by pc");
			drppc.DataValueField="pc";
			drppc.DataTextField="pc";
			drppc.DataBind();	
			Nsoft.Common.PageBase.newitem(drppc);
			BindData();
		}

		private void drofwh_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Repeats the cascade from BindDrop: years for the new drofwh, then pc for that year
			// and drofwh, then the grid.
			drpnf.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select distinct nd from xw_fwh_tlmdscb where nd<>'' and fwhbh='" + drofwh.SelectedValue +"'  order by nd desc");
				drpnf.DataValueField="nd";
				drpnf.DataTextField="nd";
				drpnf.DataBind();
				Nsoft.Common.PageBase.newitem(drpnf);
				drppc.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select distinct pc from xw_fwh_tlmdscb where pc <>'' and nd='" + drpnf.SelectedValue +"' and fwhbh='" + drofwh.SelectedValue + "' order by pc");
				drppc.DataValueField="pc";
				drppc.DataTextField="pc";
				drppc.DataBind();	
				Nsoft.Common.PageBase.newitem(drppc);
				BindData();			
		}

		private void drppc_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// BuildSQL reads the filters from the controls, so a new pc needs only a rebind.
			BindData();
		}
	}
}
