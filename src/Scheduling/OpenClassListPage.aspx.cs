/*
 * Lists a term's class offerings in a paged, sortable grid and handles deleting an offering or
 * opening the add and edit page for one. The first request binds the term list and then the grid;
 * after that, each search, filter, refresh, page or sort event calls BindData again. BindData runs
 * the query built by BuildSQL, and that query depends on the selected term, the SearchYx1 value
 * and LimitCheckBox. The page index and sort expression are kept in Session, so they carry over
 * between requests.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Microsoft.Web.UI.WebControls;
using GmisData;
using Nsoft.Common;
using LogicLayer;
namespace Gmis.Scheduling
{
	public class OpenClassListPage : PageBase 
	{
		protected System.Web.UI.WebControls.ImageButton btnSearch;
        protected System.Web.UI.WebControls.Label lblNum;
        protected System.Web.UI.WebControls.LinkButton cmdRefresh;
        protected System.Web.UI.WebControls.LinkButton cmdAdd;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.DataGrid dgData;
        protected System.Web.UI.WebControls.DropDownList TermDropDown;
        protected System.Web.UI.WebControls.CheckBox LimitCheckBox;
        protected Gmis.SearchYx SearchYx1;



		/// <summary>
		/// Binding happens only on the first request; postbacks keep the controls' view state, and
		/// the event handlers rebind the grid themselves.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				BindDrop();
				BindData();
			}
		}
		private void BindDrop()
		{
            SearchYx1.BindDrop(true);
			// Terms are ordered by termcode descending, so the highest code comes first and is
			// selected by default; this binding must run before BindData because BuildSQL reads
			// TermDropDown.SelectedValue.
			DataView myDataView=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from PY_tabTerm order by termcode desc ").Tables[0].DefaultView;
			TermDropDown.DataSource=myDataView;
			TermDropDown.DataTextField="termname";
			TermDropDown.DataValueField="termcode";
			TermDropDown.DataBind();
		}
		private void BindData()
		{
			DataView myDataView=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL()).Tables[0].DefaultView;
			lblNum.Text="(共:"+myDataView.Table.Rows.Count.ToString()+"条记录)";
			// A missing Session page defaults to the first page.
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["page"],"0").ToString());
			myDataView.Sort=ts.IsNull(Session["pkfxlssort"],"").ToString();
			dgData.DataSource=myDataView;
			// If the stored page index is past the last page of the current result, DataBind
			// throws; for example, index 4 with PageCount 3 falls back to index 2. Session is not
			// updated here.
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
		/// Doubles each single quote so the value fits inside a T-SQL string literal, for example
		/// O'Neil becomes O''Neil; null becomes an empty string.
		/// </summary>
		private static string SqlText(string value)
		{
			return value==null ? "" : value.Replace("'","''");
		}
		public string  BuildSQL()
		{
			// Any kkfs value other than '1' or '0' falls through the CASE and shows as NULL.
			string strSQL="select id,termcode,bjmc,kcbh,yx,kcmc,kccs,kcxf,kczxs,zjjsbh,fjjs,jsbh,case when kkfs='1' then '网上选课' when kkfs='0' then '人工安排' end kkfs,rnrs,rnbxrs,rnxxrs,xkrs,sksj,bz,";
			// If a subquery matches more than one row, SQL Server raises an error for the whole
			// query.
			strSQL=strSQL+"jsdz=(select dz from py_jsjbxx where jslbh=py_kkbj.jsbh),";
			strSQL=strSQL+"  zjjsmc=(select jsxm from py_rkjs where jsbh=py_kkbj.zjjsbh ),sksj";
			strSQL=strSQL+" from py_kkbj";
			strSQL=strSQL+"  where termcode='"+SqlText(TermDropDown.SelectedValue)+"'";
			strSQL=strSQL+" and kcbh in(select distinct kcbh from py_kc_xslb where xslb in(select xslbm from dm_xslb where xsfl='20'))";		
			// An empty yxValue means no yx filter is applied.
			if(SearchYx1.yxValue!="")
				strSQL=strSQL+" and yx='"+SqlText(SearchYx1.yxValue)+"'";
		if(LimitCheckBox.Checked)
			strSQL=strSQL+" and  xkrs<=5";

			strSQL=strSQL+" order by kcbh ";
			return strSQL;

		}
		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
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
			this.LimitCheckBox.CheckedChanged += new System.EventHandler(this.chkrs_CheckedChanged);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void cmdRefresh_Click(object sender, EventArgs e)
		{
			BindData();
		}

		private void cmdAdd_Click(object sender, EventArgs e)
		{
			Session["pk_xxxq"]=TermDropDown.SelectedValue;
			Response.Write("<script language=javascript>window.open('xsms_pk_fxlsedit.aspx')</script>") ; 
		}

		private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			Session["page"]=e.NewPageIndex;
			BindData();
		}

		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			// Header, footer and pager rows have a negative ItemIndex, so only data rows get the
			// hover colouring.
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			LinkButton lkb=(LinkButton)e.Item.FindControl("LinkButton1");
			if(lkb!=null)
				lkb.Attributes.Add("onclick","return confirm('该课程的学生选课记录将同时被删除，确定要删除该记录吗?')");

		}

		private void dgData_DeleteCommand(object source, DataGridCommandEventArgs e)
		{
			// DataKeys is indexed by the row's position on the current page, which gives that
			// row's id.
			string kkbh=dgData.DataKeys[e.Item.ItemIndex].ToString() ;			
			ClassOfferingLogic pykkbj=new ClassOfferingLogic();
			pykkbj.Delete(kkbh);
			// Both deletes are sent as one batch and keyed on the same id.
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,"delete from py_kkbj_xkjg where bjid='"+SqlText(kkbh)+"' delete from py_kkbj_sj where bjid='"+SqlText(kkbh)+"'");			
			BindData();
		}

		private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
		{
			// Clicking the same column a second time sorts it descending. A third click compares
			// "kcbh desc" with "kcbh", which differ, so the sort goes back to ascending.
			if(ts.IsNull(Session["pkfxlssort"],"").ToString()==e.SortExpression)
				Session["pkfxlssort"]=e.SortExpression+" desc";
			else
				Session["pkfxlssort"]=e.SortExpression;
			BindData();
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void chkrs_CheckedChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void dgData_UpdateCommand(object source, DataGridCommandEventArgs e)
		{
			string kkbh=dgData.DataKeys[e.Item.ItemIndex].ToString() ;
			Session["pk_xxxq"]=TermDropDown.SelectedValue;
			// The edit page reads the term from Session pk_xxxq and receives the row id in the
			// query string.
			Response.Write("<script language=javascript>window.open('xsms_pk_fxlsedit.aspx?id="+kkbh+"')</script>") ; 

		}
	}
}
