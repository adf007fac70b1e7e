/*
 * Lists job postings from sz_bmgwsbb for the term chosen in drpxq in a paged, sortable grid,
 * narrowed by the department from SearchYx1 and by status. BuildSQL writes the query and BindData
 * runs it. BindData restores the page index and sort expression from session, so they survive
 * postbacks and redirects. The search, refresh, radio and paging events all end in BindData. The
 * update command sends the row's gwid to szsgshcheck.aspx, and the delete command removes the row
 * and rebinds.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Infragistics.WebUI.UltraWebGrid;
using GmisData;
using Belbedor.Common;

namespace Gmis.Faculty
{
	public class szsgsh : PageBase
	{
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.LinkButton Linkbutton1;
		protected System.Web.UI.WebControls.DropDownList drpxq;
		protected System.Web.UI.WebControls.RadioButton rdosh;
		protected System.Web.UI.WebControls.RadioButton rdosh1;
		protected SearchYx SearchYx1;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
			{
                // The index saved by btnSearch_Click is set before BindDrop fills the list; the
                // list holds it and applies it once its items are bound.
                drpxq.SelectedIndex = int.Parse(ts.IsNull(Session["szsgshindex"],"0").ToString());
				BindDrop();
				BindData();
			}
		}

		/// <summary>
		/// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. a'b
		/// becomes a''b; null gives an empty string.
		/// </summary>
		private static string SqlQuote(string value)
		{
			if(value==null)
				return "";
			return value.Replace("'","''");
		}

		private void BindDrop()
		{
			SearchYx1.BindDrop(true);
			DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from PY_tabTerm order by termcode desc ").Tables[0].DefaultView;
			drpxq.DataSource=dv;
			drpxq.DataTextField="termname";
			drpxq.DataValueField="termcode";
			drpxq.DataBind();
		}

		/// <summary>
		/// If the saved page index is past the last page of the new result (say page 4 is saved but
		/// the filter now gives 2 pages), DataBind throws and the catch binds again on the last
		/// page, PageCount-1. An empty sort string keeps the gwid order from BuildSQL.
		/// </summary>
		private void BindData()
		{
			DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL()).Tables[0].DefaultView;
			lblNum.Text="(共:"+dv.Table.Rows.Count.ToString()+"条记录)";
			this.dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["page"],"0").ToString());
			dv.Sort=ts.IsNull(Session["szsgchecksort"],"").ToString();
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

		/// <summary>
		/// Subqueries replace the type, term and department codes with their names. Example: with
		/// rdosh checked and no department chosen, the query ends "where termcode='&lt;term&gt;'
		/// and status&lt;&gt;'0' order by gwid"; with rdosh unchecked only rows with status '0' are
		/// listed.
		/// </summary>
		public string BuildSQL()
		{
			string strSQL="select gwid,gwlb=(select szlb from dm_szlb where szlbm=sz_bmgwsbb.gwlx),convert(varchar(10),fbrq,120) fbrq,termcode=(select termName from py_tabterm where termCode=sz_bmgwsbb.termcode),";
			strSQL+="yx=(select xsmc from py_xs where xsbh=sz_bmgwsbb.yxsh),";
			strSQL+="pjgzl,hgzbz,dgzbz,convert(varchar(10),gwksrq,120) gwksrq,mgzbz,";
			strSQL+="convert(varchar(10),gwjzrq,120) gwjzrq,gwxx,gwzz,gwzgnr,gwryyq,sqgwly,yqrs,sfyx,";
			strSQL+="bz,yjsbshyj,status from sz_bmgwsbb";
			strSQL+="  where termcode='"+ SqlQuote(drpxq.SelectedValue)+"'";
			if(this.SearchYx1.yxValue!="")
				strSQL+=" and yxsh='"+SqlQuote(this.SearchYx1.yxValue)+"'";
			if(rdosh.Checked)
				strSQL+=" and status<>'0'";
			else
				strSQL+=" and status='0'";
			strSQL+=" order by gwid";
			return strSQL;
		}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			Session["szsgcheckxxxq"]=drpxq.SelectedValue;
			Response.Redirect("szsgsbadd.aspx");
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Stored in session because BindData reads the page index from there, not from the
			// event.
			Session["page"] = e.NewPageIndex;
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			// Adds a client confirm about deleting to the row's LinkButton1; returning false on
			// cancel stops the postback.
			LinkButton btnUpdate=(LinkButton)e.Item.FindControl("LinkButton1");
			if(btnUpdate!=null)
				btnUpdate.Attributes.Add("onclick","return confirm('确定要删除该岗位信息吗?')");
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Toggles direction: clicking "fbrq" once stores "fbrq", a second click stores "fbrq
			// desc", and a third no longer matches and resets to "fbrq".
			if(ts.IsNull(Session["szsgchecksort"],"").ToString()==e.SortExpression)
				Session["szsgchecksort"]=e.SortExpression +" desc";
			else
				Session["szsgchecksort"]=e.SortExpression;
			BindData();
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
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
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.rdosh1.CheckedChanged += new System.EventHandler(this.rdosh1_CheckedChanged);
			this.rdosh.CheckedChanged += new System.EventHandler(this.rdosh_CheckedChanged);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Session["szsgshindex"] = drpxq.SelectedIndex;
			BindData();
		}

		private void chkrs_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void rdosh1_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void rdosh_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		/// <summary>
		/// Keeps the term in session for the next page and opens the review form for the clicked
		/// row's key.
		/// </summary>
		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			string gwid=dgData.DataKeys[e.Item.ItemIndex].ToString();
			Session["szsgcheckxxxq"]=drpxq.SelectedValue;
			Response.Redirect("szsgshcheck.aspx?gwid="+gwid);
		}	

		/// <summary>
		/// Deletes by the row's grid key, then rebinds so the record count and pages reflect the
		/// removal.
		/// </summary>
		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			string gwid=dgData.DataKeys[e.Item.ItemIndex].ToString();			
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "Delete from sz_bmgwsbb where gwid='"+SqlQuote(gwid)+"'");
			BindData();		
		}	
	}	
}
