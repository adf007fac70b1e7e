/*
 * Lists records from sz_bmgwsbb for one term, an optional unit and one status value in a paged,
 * sortable DataGrid with edit and delete links on each row. The term dropdown index, the grid page
 * and the sort expression are kept in Session, so every rebind restores them. Filter, paging,
 * sorting and delete handlers all end in BindData, which runs the query from BuildSQL and rebinds
 * the grid. Add and edit both store the selected term in Session and redirect to szsgsbadd.aspx,
 * and edit also passes the row id.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using Nsoft.Common;


namespace Gmis.Faculty
{
	public class szsgsb : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.LinkButton Linkbutton1;
		protected System.Web.UI.WebControls.DropDownList drpxq;
		protected System.Web.UI.WebControls.RadioButton rdosh;
		protected System.Web.UI.WebControls.RadioButton rdosh1;
		protected SearchYx SearchYx1;

		/// <summary>
		/// Doubles single quotes so the value can sit inside a quoted SQL literal, so O'Neil
		/// becomes O''Neil; null becomes an empty string.
		/// </summary>
		private static string SqlText(string value)
		{
			return value == null ? "" : value.Replace("'", "''");
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (! this.Page.IsPostBack)
			{
				// On first load, restores the term index saved by btnSearch_Click, or 0 when none
				// is saved.
				drpxq.SelectedIndex=int.Parse(Nsoft.Common.PageBase.ts.IsNull(this.Session["szsgxqindex"],"0").ToString());

				// BindDrop must run first because BuildSQL reads the term dropdown's selected
				// value.
				BindDrop();
				BindData();
			}	
		}

		private void BindDrop()
		{
			
	
			SearchYx1.BindDrop( true);
			
			DataView dv;
			// Terms are ordered newest first, so the default index 0 picks the latest term.
			dv=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from PY_tabTerm order by termcode desc ").Tables[0].DefaultView;
			drpxq.DataSource=dv;
			drpxq.DataTextField="termname";
			drpxq.DataValueField="termcode";
			drpxq.DataBind();
			

			
		}

		private void BindData()
		{

			DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, BuildSQL()).Tables[0].DefaultView;
			// The count covers every matching row, not just the current page.
			lblNum.Text="(共:"+dv.Table.Rows.Count.ToString()+"条记录)";
			// The saved page can be past the end after a delete or a filter change; the catch
			// below handles that case.
			dgData.CurrentPageIndex =int.Parse(Nsoft.Common.PageBase.ts.IsNull(this.Session["page"],"0").ToString());
			// An empty sort keeps the query's order by gwid.
			dv.Sort=Nsoft.Common.PageBase.ts.IsNull(this.Session["szsgsbsort"],"").ToString();
			dgData.DataSource=dv;
					
			try
			{
				dgData.DataBind();
			}
			catch( Exception ex)
			{
				// DataBind throws when the page index is out of range, for example a saved page 3
				// when only 2 pages remain, so it retries on the last page.
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}

		}

		public string BuildSQL()
		{

			string strwhere;

			string strSql;

			// Subqueries turn the category, term and unit codes into names, and style 120 formats
			// the dates as yyyy-mm-dd.
			strSql="select gwid,gwlb=(select szlb from dm_szlb where szlbm=sz_bmgwsbb.gwlx),";
			strSql=strSql+"convert(varchar(10),fbrq,120) fbrq,";
			strSql=strSql+"termcode=(select termName from py_tabterm where termCode=sz_bmgwsbb.termcode),";
			strSql=strSql+"yx=(select xsmc from py_xs where xsbh=sz_bmgwsbb.yxsh),";
			strSql=strSql+"pjgzl,hgzbz,dgzbz,convert(varchar(10),gwksrq,120) gwksrq,mgzbz,";
			strSql=strSql+"convert(varchar(10),gwjzrq,120) gwjzrq,gwxx,gwzz,gwzgnr,gwryyq,sqgwly,yqrs,sfyx,";
			strSql=strSql+"bz,yjsbshyj,status from sz_bmgwsbb";

			strwhere="  where termcode='"+SqlText(drpxq.SelectedValue)+"'";

			if(SearchYx1.yxValue!="")
				strwhere=strwhere+" and yxsh='"+SqlText(SearchYx1.yxValue)+"'";

			// Checking rdosh shows status '1'; any other state shows status '0'.
			if(rdosh.Checked)
				strwhere=strwhere+" and status='1'";
			else
				strwhere=strwhere+" and status='0'";

			
			strwhere=strwhere+" order by gwid";
			return strSql+strwhere;

		}



		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
		
			BindData();
		
		}

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			
		
			this.Session["szsgsbxxxq"]=drpxq.SelectedValue;
					Response.Redirect("szsgsbadd.aspx");
			
		
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Kept in Session so that rebinds from other handlers stay on this page.
			this.Session["page"]=e.NewPageIndex;
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header and footer items have index -1, so only data rows get the hover colours.
			if (e.Item.ItemIndex >= 0) 
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';") ;
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';") ;
			}

                LinkButton btn;
                btn=(LinkButton)e.Item.FindControl("LinkButton1");
                if (btn!=null)
                    btn.Attributes.Add("onclick","return confirm('确定要删除该岗位申请记录吗?')");
		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
		
			string strid;
			
			// DataKeys is indexed by the row's position on the current page.
			strid=dgData.DataKeys[e.Item.ItemIndex].ToString();
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "delete from sz_bmgwsbb where gwid='"+SqlText(strid)+"'");

			
			BindData();
			
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
		
			// Clicking the same column again switches to descending; a third click sees "x desc"
			// differ from "x" and goes back to ascending.
			if(Nsoft.Common.PageBase.ts.IsNull(this.Session["szsgsbsort"],"").ToString()==e.SortExpression)
				this.Session["szsgsbsort"]=e.SortExpression+" desc";
			else
				this.Session["szsgsbsort"]=e.SortExpression;

			BindData();
			
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The term index is saved only here, so a new term choice persists only after a
			// search.
			this.Session["szsgxqindex"]=drpxq.SelectedIndex;
			BindData();
		}

		private void chkrs_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			string strid;
			
			strid=dgData.DataKeys[e.Item.ItemIndex].ToString();
			this.Session["szsgsbxxxq"]=drpxq.SelectedValue;
			Response.Redirect("szsgsbadd.aspx?gwid="+strid);
		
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
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.rdosh.CheckedChanged += new System.EventHandler(this.rdosh_CheckedChanged);
			this.rdosh1.CheckedChanged += new System.EventHandler(this.rdosh1_CheckedChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void rdosh1_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
			// Columns 9 and 10 are shown for status '0' and hidden for status '1'; visibility is
			// set after the rebind.
			dgData.Columns[9].Visible=true;
			dgData.Columns[10].Visible=true;
		}

		private void rdosh_CheckedChanged(object sender, System.EventArgs e)
		{

			BindData();
			dgData.Columns[9].Visible=false;
			dgData.Columns[10].Visible=false;
		
		}

}
}
