/*
 * Shows each student's course scores, filtered by the page's dropdowns and a course code, in a
 * paged, sortable grid, and exports the same rows to a DBF file. On the first request, Page_Load
 * fills the filter lists and calls BindData. BindData runs the query built by BuildSQL and feeds
 * both the grid and the pager. The page index and sort expression are kept in the Session keys
 * "xscjhzpage" and "xscjhzsort". The paging and sorting handlers write those keys first and then
 * rebind, so the values survive postbacks.
 */
using System;
using System.Web;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using LogicLayer;
using Nsoft.Common;
using GmisData;

namespace Gmis.Grades
{
	public class StudentScoreSummary : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.DropDownList DepartmentDropDown;
		protected System.Web.UI.WebControls.DropDownList drozy;
		protected System.Web.UI.WebControls.DropDownList TermDropDown;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.DropDownList dronj;
		protected System.Web.UI.WebControls.TextBox CourseCodeTextBox;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;

        private void Page_Load(object sender, System.EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                BindDrop();
                BindData();
                drozy.Items.Clear();
                // This replaces the v_zy list that BindDrop just bound to drozy with py_zy rows
                // tied to the selected department. BindData has already run by this point, and at
                // that time drozy's selection was the placeholder, so its result carries no drozy
                // filter.
                drozy.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select zydm,zydm+' '+mc zymc from py_zy where zydm in(select zydm from py_xs_zy where xsbh='" + SqlEscape(DepartmentDropDown.SelectedValue) + "' and xslb='0')").Tables[0].DefaultView;
                drozy.DataTextField = "zymc";
                drozy.DataValueField = "zydm";
                drozy.DataBind();
                drozy.Items.Insert(0, new ListItem("--未选择--", ""));
            }
        }

        /// <summary>
        /// Doubles every single quote so the value can sit inside a quoted SQL literal; for example
        /// O'Neil becomes O''Neil. A null value becomes an empty string.
        /// </summary>
        private static string SqlEscape(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Each list gets a placeholder at index 0 with value "", which BuildSQL reads as no
        /// filter. The placeholder is inserted after DataBind because binding replaces the list's
        /// items.
        /// </summary>
        private void BindDrop()
        {
            //学院
            DepartmentDropDown.DataSource = SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, "select * from py_xs");
            DepartmentDropDown.DataTextField = "xsmc";
            DepartmentDropDown.DataValueField = "xsbh";
            DepartmentDropDown.DataBind();
            DepartmentDropDown.Items.Insert(0, new ListItem("--未选择--", ""));
            //专业
            drozy.DataSource = SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, "select zydm+' '+zymc as zymc,zydm  from v_zy");
            drozy.DataTextField = "zymc";
            drozy.DataValueField = "zydm";
            drozy.DataBind();
            drozy.Items.Insert(0, new ListItem("--未选择--", ""));

            TermDropDown.DataSource = SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, "select termCode,termName from py_tabterm order by termcode desc");
            TermDropDown.DataTextField = "termName";
            TermDropDown.DataValueField = "termCode";
            TermDropDown.DataBind();
            TermDropDown.Items.Insert(0, new ListItem("--未选择--", ""));

            dronj.DataSource = SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, "select distinct nj from xj order by nj desc");
            dronj.DataTextField = "nj";
            dronj.DataValueField = "nj";
            dronj.DataBind();
            dronj.Items.Insert(0, new ListItem("--未选择--", ""));
        }

		private void BindData()
		{
			// The grid, the pager and the head count all come from this one DataView.
			DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,BuildSQL()).Tables[0].DefaultView;

            lblNum.Text = "(共:" + dv.Table.Rows.Count.ToString() + "人)";
			//分页参数
            pager.PageSize = 14;
			pager.RecordCount=dv.Count;
            pager.CurrentPageIndex = int.Parse(PageBase.ts.IsNull(Session["xscjhzpage"], "1").ToString());
			//自定义页码格式
			pager.CustomInfoText = "记录总数：<font color='blue'><b>" + pager.RecordCount.ToString() + "</b></font>";
			pager.CustomInfoText += " 总页数：<font color='blue'><b>" + pager.PageCount.ToString() + "</b></font>";
			pager.CustomInfoText += " 当前页：<font color='red'><b>" + pager.CurrentPageIndex.ToString() + "</b></font>";
			pager.CustomInfoText += " 每页：<font color='blue'><b>" + pager.PageSize.ToString() + "</b></font>条记录";

			//datagrid控件绑定
            dgData.CurrentPageIndex = int.Parse(ts.IsNull(Session["xscjhzpage"], "1").ToString()) - 1;
            // Sorting the view overrides the ORDER BY of BuildSQL for display; an empty string
            // leaves the query order.
            dv.Sort = PageBase.ts.IsNull(Session["xscjhzsort"], "").ToString();
			dgData.PageSize = int.Parse(sPageSize);
			dgData.DataSource = dv;
			// If the stored page no longer exists, DataBind throws and the grid falls back to its
			// last page. For example, if page 5 was stored but a narrower filter leaves 2 pages,
			// index 4 is replaced by 1.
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
            // For the cj column, the course's sj flag selects the output. When sj is '0' and kslx
            // is '3', the text 免修 is shown. When sj is '1', the matching name from cjlrfs is
            // shown. When sj is '0' and kslx is not '3', the rounded score is shown as text, so
            // 84.5 becomes "85". Any other case yields null.
            string sqlSentence = "select a.xh,b.xm,c.kcbh,c.kcmc,";
            sqlSentence += "case when a.kslx='3' and (select sj from py_kc where kcbh=a.kcbh)='0' then '免修' "+
                " when (select sj from py_kc where kcbh=a.kcbh)='1' then (select mc from cjlrfs where lrcj=a.cj) "+
                    "when (select sj from py_kc where kcbh=a.kcbh)='0' and kslx<>'3' then convert(varchar,convert(int,round(a.cj,0))) end cj";
			// The old-style comma join pairs each score row with its xj row by xh and its course
			// row by kcbh.
			sqlSentence+=" from py_cj a,xj b,py_kc c where a.xh=b.xh and a.kcbh=c.kcbh ";
			// Each condition is appended only when its control holds a non-empty value, so the
			// placeholders add nothing.
			if (DepartmentDropDown.SelectedValue != "") sqlSentence=sqlSentence+" and b.yxsh='"+SqlEscape(DepartmentDropDown.SelectedValue)+"' ";
			if (drozy.SelectedValue != "") sqlSentence=sqlSentence+" and b.zydm='"+SqlEscape(drozy.SelectedValue)+"' ";
			if (TermDropDown.SelectedValue != "") sqlSentence=sqlSentence+" and a.termcode='"+SqlEscape(TermDropDown.SelectedValue)+"' ";
			if (dronj.SelectedValue != "") sqlSentence=sqlSentence+" and b.nj='"+SqlEscape(dronj.SelectedValue)+"' ";
            if (CourseCodeTextBox.Text != "") sqlSentence = sqlSentence + "and a.kcbh='" + SqlEscape(CourseCodeTextBox.Text) + "'";
			sqlSentence += "  order by a.xh asc,c.kcbh asc ";
            return sqlSentence;
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
            // Stores the new index in the same Session key that BindData reads.
            this.Session["xscjhzpage"] = e.NewPageIndex;
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header and footer items have ItemIndex -1, so only data rows get the hover colour.
			if(e.Item.ItemIndex>=0) 
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
			}
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
            // Clicking the same column again switches to descending. A third click compares "x
            // desc" with "x", finds no match, and returns to ascending.
            if (PageBase.ts.IsNull(Session["xscjhzsort"], "").ToString() == e.SortExpression)
                Session["xscjhzsort"] = e.SortExpression + " desc";
            else
                Session["xscjhzsort"] = e.SortExpression;
			this.BindData();		
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
            // The pager's index is written to Session before the rebind, because BindData takes
            // the page from there.
            this.Session["xscjhzpage"] = e.NewPageIndex;
			BindData();
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs before base.OnInit, so the Load and click handlers are
			// attached before those events fire.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
            this.DepartmentDropDown.SelectedIndexChanged += new System.EventHandler(this.DepartmentDropDown_SelectedIndexChanged);
            this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
            this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
            this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
            this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
            this.Load += new System.EventHandler(this.Page_Load);

		}
        #endregion

        private void DepartmentDropDown_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Rebuilds drozy for the newly chosen department and adds the placeholder back at
            // index 0, because DataBind clears it.
            drozy.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select zydm,zydm+' '+mc zymc from py_zy where zydm in(select zydm from py_xs_zy where xsbh='" + SqlEscape(DepartmentDropDown.SelectedValue) + "' and xslb='0')");
            drozy.DataTextField = "zymc";
            drozy.DataValueField = "zydm";
            drozy.DataBind();
            drozy.Items.Insert(0, new ListItem("--未选择--", ""));
        }

        private void cmdRefresh_Click(object sender, System.EventArgs e)
        {
            BindData();
        }

        private void lnkToExcel_Click(object sender, System.EventArgs e)
        {
            // The export repeats the query with the current filters, independent of paging.
            BindData();
            // A 32-digit GUID folder name gives each export its own directory, so concurrent
            // exports of xscjhz.dbf do not overwrite each other.
            string exportDir = Guid.NewGuid().ToString("N");
            System.IO.Directory.CreateDirectory(Server.MapPath("../out/" + exportDir + "/"));
            DbFileMapDataSet dbFileMap = new DbFileMapDataSet(Server.MapPath("../out/" + exportDir + "/"), "xscjhz", DbFileMapDataSet.TableType.DBF);
            DataSet drData = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, BuildSQL());
            string sFilePath = "";
            // On success, a script opens the file's URL under UrlBase; on failure, a message is
            // shown and no link is written.
            if (dbFileMap.Convert(drData))
            {
                sFilePath = PageBase.UrlBase + "/out/" + exportDir + "/xscjhz.dbf";
                Response.Write("<script language=javascript>window.open('" + sFilePath + "')</script>");
            }
            else
                PageCtrl.ShowMessage(this, "导出失败，请联系管理员!");
        }

	}
}
