/*
 * Lists rows of py_kkbj for one term in a sortable DataGrid, optionally narrowed by the drpyx list
 * (filled from py_xs) and by a course code typed into txtkcbh, and can export the grid as CSV. On
 * first load the dropdowns are filled before the grid is bound, because the query reads their
 * selected values. Search, refresh and export all funnel into BindData, which runs the SQL text
 * from BuildSQL with parameters taken from the controls. The sort order lives in Session under
 * "pkjlcxsort", so it survives postbacks and every rebind reapplies it.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using Belbedor.Common;
using GmisData;

namespace Gmis.Scheduling

{
	/// <summary>
	/// pkjlcx 的摘要说明。
	/// </summary>
	public class pkjlcx : PageBase
	{
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.Label lblNum;

		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DropDownList drpxq;
		protected System.Web.UI.WebControls.TextBox txtkcbh;
		protected System.Web.UI.WebControls.LinkButton Linkbutton1;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected System.Web.UI.WebControls.DropDownList drpyx;
		protected System.Web.UI.WebControls.DataGrid dgData;
 

        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            if(!Page.IsPostBack)
            {
                // BindDrop has to run first: after binding, drpxq selects its first item, the
                // newest termcode (the list is ordered descending), and BindData reads that
                // selection for @termcode.
                BindDrop();
                BindData();
              
            }
        }

        private void BindDrop()
        {
            drpyx.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from py_xs order by xsbh").Tables[0].DefaultView;
            drpyx.DataTextField="xsmc";
            drpyx.DataValueField="xsbh";
            drpyx.DataBind();
            // The placeholder's empty value is what BuildSQL checks to leave out the yx filter, so
            // selecting it shows every drpyx value.
            drpyx.Items.Insert(0,new ListItem("--请选择--",""));
            //学期
            DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from PY_tabTerm order by termcode desc ").Tables[0].DefaultView;
            drpxq.DataSource=dv;
            drpxq.DataTextField="termname";
            drpxq.DataValueField="termcode";
            drpxq.DataBind();
        }
        private void cmdRefresh_Click(object sender, System.EventArgs e)
        {
            BindData();                
        }
        private void BindData()
        {		
            // All three parameters are always supplied; BuildSQL decides which of their
            // placeholders actually appear in the WHERE clause.
            SqlParameter[] prams=new SqlParameter[3];
            prams[0]=new SqlParameter("@termcode",SqlDbType.NVarChar);
            prams[1]=new SqlParameter("@yx",SqlDbType.NVarChar);
            prams[2]=new SqlParameter("@kcbh",SqlDbType.NVarChar);
            prams[0].Value=drpxq.SelectedValue;
            prams[1].Value=drpyx.SelectedValue;
            prams[2].Value=txtkcbh.Text;
            DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL(),prams ).Tables[0].DefaultView;
            // The count is the whole result table, not just the rows on the current grid page.
            lblNum.Text="(共:"+dv.Table.Rows.Count.ToString()+"条记录)";
            // An empty Session value leaves the view unsorted, so rows keep the SQL "order by
            // kcbh"; a stored value such as "kcmc desc" overrides it.
            dv.Sort=ts.IsNull(this.Session["pkjlcxsort"],"").ToString();
            dgData.DataSource=dv;
            // If the grid was on a page that no longer exists for the new result (say page index 4
            // when only 2 pages remain), DataBind throws; the catch moves to the last page (index
            // 1) and binds again.
            try
            { dgData.DataBind();}
            catch
            {
                dgData.CurrentPageIndex=dgData.PageCount-1;
                dgData.DataBind();
            }
        }

        /// <summary>
        /// Values never enter the SQL text; only @-placeholders are appended. The termcode filter
        /// is always present, while yx and kcbh are added only when their controls are non-empty.
        /// kkfs becomes a label for '1' or '0' and NULL for any other value. jsdz and zjjsmc are
        /// scalar subqueries, so more than one matching row in py_jsjbxx or py_rkjs makes the query
        /// fail.
        /// </summary>
        public string BuildSQL()
        {
            string sql="select id,termcode,bjmc,kcbh,yx,kcmc,kccs,kcxf,kczxs,zjjsbh,fjjs,jsbh,";
            sql+="case when kkfs='1' then '网上选课' when kkfs='0' then '人工安排' end kkfs,";
            sql+="rnrs,rnbxrs,rnxxrs,xkrs,sksj,bz,";
            sql+="jsdz=(select dz from py_jsjbxx where jslbh=py_kkbj.jsbh),";
            sql+="  zjjsmc=(select jsxm from py_rkjs where jsbh=py_kkbj.zjjsbh ),sksj";
            sql+=" from py_kkbj";
            sql=sql+"  where termcode=@termcode ";
            if(drpyx.SelectedValue!="") sql=sql+" and yx=@yx";
            if(txtkcbh.Text.Trim()!="") sql=sql+" and kcbh=@kcbh";
            sql+=" order by kcbh ";

            return sql;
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
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		 

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have ItemIndex -1, so only data rows get the hover
			// highlight.
			if (e.Item.ItemIndex>=0)
			{
                e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
		}

		/// <summary>
		/// Clicking the column that is already stored switches it to " desc". A third click
		/// compares "x desc" with "x", finds no match, and sets ascending again.
		/// </summary>
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			if (ts.IsNull(this.Session["pkjlcxsort"],"").ToString()==e.SortExpression)
				this.Session["pkjlcxsort"]=e.SortExpression+" desc";
			else
				this.Session["pkjlcxsort"]=e.SortExpression;
			BindData();
		}

		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{



            BindData();

            // The rebind above ensures the grid holds the current filtered data before export. The
            // drpyx item's text, which is the placeholder text when nothing is chosen, is passed
            // to the export together with the full column range.
            Response.Write(PageCtrl.ExportDvToCsvFile(this,dgData, 0, dgData.Columns.Count-1,drpyx.SelectedItem.Text));
		}
 

	}
}
