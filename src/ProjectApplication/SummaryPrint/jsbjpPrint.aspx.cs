/*
 * Lists the applicants for supervisor voting whose pzzt is not '1', filtered by committee
 * (drpxwhdm), school (drpyx), year (drpnd) and degree category (drpdslb), in a paged, sortable
 * grid. The query is built by BuildSQL from the current selections, so BindDrop must fill the
 * drop-downs before BindData first runs. Paging and sort survive postbacks in Session["page"] and
 * Session["dsbjpsort"]. The print link stores the same query and a title in session, then opens
 * jsbjpPrint1.aspx to run them.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using Nsoft.Common;
using Infragistics.WebUI.WebDataInput;


namespace Gmis.ProjectApplication.SummaryPrint
{
	public class jsbjpPrint : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.DropDownList drpxwhdm;
		protected System.Web.UI.WebControls.DropDownList drpdslb;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.DropDownList drpnd;
		protected System.Web.UI.WebControls.DropDownList drpyx;

		/// <summary>
		/// Controls are bound only on the first request; postbacks keep them through view state,
		/// and the event handlers rebind the grid.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.Page.IsPostBack) 
			{
				this.BindDrop();
				this.BindData();
			}
		}

		#region 绑定相关控件
		/// <summary>
		/// The committee list is bound first because the school list below filters on
		/// drpxwhdm.SelectedValue.
		/// </summary>
		private void BindDrop()
		{
			// With a login school in session, committees are limited to those linked to that
			// school in xw_fwh_yx. Both branches drop codes ending in '00'.
			if(ts.IsNull(Session["Gmis_LoginUserYx"],"").ToString()!="")
			{
				this.drpxwhdm.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select xwhbh,xwhmc from xk_xwh where qybz='1' and right(xwhbh,2)!='00' and xwhbh in(select fwhbh from xw_fwh_yx where yxsh='"+EscapeLiteral(ts.IsNull(Session["Gmis_LoginUserYx"],"").ToString())+"')");
				this.drpxwhdm.DataValueField="xwhbh";
				this.drpxwhdm.DataTextField="xwhmc";
				this.drpxwhdm.DataBind();
				HttpCookie mycookie=Request.Cookies["XwhIndex"];
				int xwhindex;
				// A remembered committee index from the cookie is applied only if it parses and
				// lies in 0..Count-1. For example, "3" with two items is ignored and the first
				// item stays selected.
				if(mycookie!=null && int.TryParse(mycookie.Values["xwhselectindex"],out xwhindex) && xwhindex>=0 && xwhindex<this.drpxwhdm.Items.Count) this.drpxwhdm.SelectedIndex = xwhindex;
			}
			else	
			{
				this.drpxwhdm.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select xwhbh,xwhmc from xk_xwh where qybz='1' and right(xwhbh,2)!='00'");
				this.drpxwhdm.DataValueField="xwhbh";
				this.drpxwhdm.DataTextField="xwhmc";
				this.drpxwhdm.DataBind();
			}
			this.drpyx.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from py_xs where xsbh in(select yxsh from xw_fwh_yx where fwhbh='"+EscapeLiteral(this.drpxwhdm.SelectedValue)+"') ").Tables[0].DefaultView;
			this.drpyx.DataTextField="xsmc";
			this.drpyx.DataValueField="xsbh";
			this.drpyx.DataBind();
			// The empty-valued item at index 0 makes BuildSQL match every school of the chosen
			// committee.
			this.drpyx.Items.Insert(0,new ListItem("--请选择--",""));
			// Style 120 formats sqrq as yyyy-mm-dd, so varchar(4) keeps only the year, as in
			// 2021-03-05 giving '2021'. The table depends on whether the category is 硕士.
			if(drpdslb.SelectedValue=="硕士")
			{
				this.drpnd.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select distinct convert(varchar(4),sqrq,120) nd from xk_ssdssqb_jbxx order by nd desc").Tables[0].DefaultView;
				this.drpnd.DataTextField="nd";
				this.drpnd.DataValueField="nd";
				this.drpnd.DataBind();
			}
			else
			{
				this.drpnd.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select distinct convert(varchar(4),sqrq,120) nd from xk_bsdssqb_jbxx order by nd desc").Tables[0].DefaultView;
				this.drpnd.DataTextField="nd";
				this.drpnd.DataValueField="nd";
				this.drpnd.DataBind();
			}
		}
		#endregion

		#region 绑定数据显示
		private void BindData()
		{
			DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL()).Tables[0].DefaultView;
			// The count is over all matching rows, not just the current page.
			lblNum.Text ="(共:"+dv.Table.Rows.Count.ToString()+"人)";
			this.dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["page"],"0").ToString());
			dv.Sort=ts.IsNull(Session["dsbjpsort"],"").ToString();
			this.dgData.DataSource=dv;
			// If binding throws, for example when a stored page 4 outlives a filter that leaves
			// two pages, it retries on the last page.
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
		#endregion

		#region SQL语句组合
		/// <summary>
		/// This is public because cmdRefresh_Click hands the same text to the print page. The two
		/// branches differ only in the table queried.
		/// </summary>
		public string BuildSQL()
		{
			string strSQL="";
			if(this.drpdslb.SelectedValue=="硕士")
			{
				strSQL="SELECT a.fwhbjty,a.fwhbjrs,a.userid,a.xm,a.sqxkzymc";
				strSQL+=" from xk_Ssdssqb_jbxx a";
				strSQL+=" where isnull(a.pzzt,'0')<>'1' and convert(varchar(4),sqrq,120)='"+EscapeLiteral(this.drpnd.SelectedValue)+"' ";
				// An empty school value falls back to every school linked to the selected
				// committee.
				if(this.drpyx.SelectedValue!="")
				{
					strSQL=strSQL+ " and dw='" + EscapeLiteral(this.drpyx.SelectedValue) + "'";
				}
				else
				{
					strSQL=strSQL+ " and dw in(select yxsh from xw_fwh_yx where fwhbh='" + EscapeLiteral(this.drpxwhdm.SelectedValue) + "')";
				}
			}
			else
			{
				strSQL="SELECT a.fwhbjty,a.fwhbjrs,a.userid,a.xm,a.sqxkzymc";
				strSQL+=" from xk_bsdssqb_jbxx a";
				strSQL+=" where isnull(a.pzzt,'0')<>'1' and convert(varchar(4),sqrq,120)='"+EscapeLiteral(this.drpnd.SelectedValue)+"'";
				if(this.drpyx.SelectedValue!="")
				{
					strSQL=strSQL+ " and dw='" + EscapeLiteral(this.drpyx.SelectedValue) + "'";
				}
				else
				{
					strSQL=strSQL+ " and dw in(select yxsh from xw_fwh_yx where fwhbh='" + EscapeLiteral(this.drpxwhdm.SelectedValue) + "')";
				}
			}
			return strSQL;
		}

		/// <summary>
		/// Doubles each apostrophe so the value stays inside its quoted literal, as O'Neil becomes
		/// O''Neil. A null value becomes empty.
		/// </summary>
		private static string EscapeLiteral(string value)
		{
			return (value ?? "").Replace("'", "''");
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
			this.drpxwhdm.SelectedIndexChanged += new System.EventHandler(this.drpxwhdm_SelectedIndexChanged);
			this.drpyx.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.drpdslb.SelectedIndexChanged += new System.EventHandler(this.drpdslb_SelectedIndexChanged);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.cmdQuery.ServerClick += new ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.drpnd.SelectedIndexChanged += new System.EventHandler(this.drpnd_SelectedIndexChanged);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// The new index goes to session so later rebinds from other handlers keep the page.
		/// </summary>
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			this.Session["page"]=e.NewPageIndex;
			this.BindData();
		}

		#region 表格鼠标经过行显示其他颜色
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemIndex >  -1) 
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}
		#endregion

		#region 数据表格排序
		/// <summary>
		/// Clicking the same column again stores "col desc". A third click no longer matches "col",
		/// so the order goes back to ascending.
		/// </summary>
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			if(ts.IsNull(Session["dsbjpsort"],"").ToString()==e.SortExpression)
				this.Session["dsbjpsort"]=e.SortExpression+" desc";
			else
				this.Session["dsbjpsort"]=e.SortExpression;
			this.BindData();
		}
		#endregion

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		#region 表格绑定事件
		/// <summary>
		/// Only data rows carry TextBox1. Enter is rewritten to the Tab key code in the browser.
		/// </summary>
		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemType==ListItemType.AlternatingItem||e.Item.ItemType==ListItemType.Item)
			{
				TextBox txt=(TextBox)e.Item.FindControl("TextBox1");
				if(txt!=null)
				{
					txt.Text=((DataRowView)e.Item.DataItem)["fwhbjty"].ToString();
					txt.Attributes.Add("Onkeydown","if(event.keyCode==13){ event.keyCode=9}");
					txt.Attributes.Add("OnkeyPress","ItemNumKeyPress()");
				}
			}
		}
		#endregion

		/// <summary>
		/// Rebuilding the school list reinserts the placeholder, so the school filter resets to all
		/// schools of the new committee.
		/// </summary>
		private void drpxwhdm_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.drpyx.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from py_xs where xsbh in(select yxsh from xw_fwh_yx where fwhbh='"+EscapeLiteral(this.drpxwhdm.SelectedValue)+"') ").Tables[0].DefaultView;
			this.drpyx.DataTextField="xsmc";
			this.drpyx.DataValueField="xsbh";
			this.drpyx.DataBind();
			this.drpyx.Items.Insert(0,new ListItem("--请选择--",""));
			BindData();
		}

		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		/// <summary>
		/// Title is committee name, year and category. The script written to the response opens the
		/// print page in a new window.
		/// </summary>
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			this.Session["dsbjpPrint"]=BuildSQL();
			this.Session["dsbjpPrit_Title"]=this.drpxwhdm.SelectedItem.Text+this.drpnd.SelectedValue+"年度"+""+this.drpdslb.SelectedValue+"生指导教师表决票";
			Response.Write("<script language=javascript>window.open('jsbjpPrint1.aspx');</script>");
		}

		private void drpdslb_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}
	}
}
