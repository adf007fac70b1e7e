/*
 * Lists students with their assistant-post pay record (category '3') for a chosen term, year,
 * college and grade, and saves edited pay amounts and bank card numbers back. On the first request
 * BindDrop fills the filter lists. After that, the search, refresh and term-change handlers call
 * BindData, which runs the text from BuildSQL with the parameters from BuildParams and binds the
 * grid. Paging and sorting keep their state in Session["page"] and Session["zgxxsort"], and
 * BindData reads both on every rebind. cmdAdd_Click writes the rows currently shown in the grid
 * and then rebinds.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Wuqi.Webdiyer;
using Nsoft.Common;
using Gmis;
using GmisData;
namespace Gmis.Faculty
{
	/// <summary>
	/// AdminAssistantList 的摘要说明。
	/// </summary>
	public class AdminAssistantList :PageBase
	{
        protected System.Web.UI.WebControls.ImageButton btnSearch;
        protected System.Web.UI.WebControls.Label lblNum;
        protected System.Web.UI.WebControls.LinkButton cmdRefresh;
        protected System.Web.UI.WebControls.HyperLink lnkExit;

        protected System.Web.UI.WebControls.DataGrid dgData;
        protected System.Web.UI.WebControls.LinkButton Linkbutton1;
        protected System.Web.UI.WebControls.DropDownList TermList;
        protected System.Web.UI.WebControls.DropDownList PostTypeList;
        protected System.Web.UI.WebControls.LinkButton cmdAdd;
        /// <summary>
        /// Shows a summary text and raises PageChanged; BindData sets its page index from the
        /// 1-based value in Session["page"].
        /// </summary>
        protected AspNetPager pager;
        protected System.Web.UI.WebControls.DropDownList GradeList;
        protected System.Web.UI.WebControls.TextBox YearText;
        protected System.Web.UI.WebControls.DropDownList CollegeList;

		private void Page_Load(object sender, System.EventArgs e)
		{
            // Only the first request fills the drop-downs, so postbacks keep the user's
            // selections; the grid stays empty until a search, refresh or term change calls
            // BindData.
            if (!this.Page.IsPostBack) BindDrop();			
		}

        private void BindDrop()
        {
            //年级
            this.GradeList.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select distinct nj from xj  order by nj desc");
            this.GradeList.DataTextField = "nj";
            this.GradeList.DataValueField = "nj";
            this.GradeList.DataBind();
            // The blank-valued first entry means no grade filter, because BuildSQL adds the nj
            // condition only for a non-empty value.
            this.GradeList.Items.Insert(0, new ListItem("--全部--", ""));

            //职位类型
            this.PostTypeList.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select szlb,szlbm from dm_szlb where szlbm='3'").Tables[0].DefaultView;
            // Only post-type code '3' is loaded and no blank entry is added, so the selected value
            // is that code; cmdAdd_Click passes it as @lb when deleting old records.
            this.PostTypeList.DataTextField = "szlb";
            this.PostTypeList.DataValueField = "szlbm";
            this.PostTypeList.DataBind();

            //学期
            this.TermList.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from PY_tabTerm order by termcode desc ").Tables[0].DefaultView;
            // Terms are ordered by descending termcode, so the default selection after binding is
            // the highest code.
            this.TermList.DataTextField = "termname";
            this.TermList.DataValueField = "termcode";
            this.TermList.DataBind();

            //系部
            if (this.Session["Gmis_LoginUserYx"].ToString() != "")
            {
                // Session["Gmis_LoginUserYx"] must be present, since it is read with ToString. A
                // non-empty value limits colleges to codes matching it through LIKE, and an empty
                // value lists all of them.
                this.CollegeList.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from py_xs where xsbh like @yx order by xsbh", new SqlParameter("@yx", this.Session["Gmis_LoginUserYx"].ToString())).Tables[0].DefaultView;
                this.CollegeList.DataTextField = "xsmc";
                this.CollegeList.DataValueField = "xsbh";
                this.CollegeList.DataBind();
                this.CollegeList.Items.Insert(0, new ListItem("--请选择--", ""));  
            }
            else
            {
                this.CollegeList.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from py_xs order by xsbh").Tables[0].DefaultView;
                this.CollegeList.DataTextField = "xsmc";
                this.CollegeList.DataValueField = "xsbh";
                this.CollegeList.DataBind();
                this.CollegeList.Items.Insert(0, new ListItem("--请选择--", "")); 
            }
        }

        private void BindData()
		{
			// BuildSQL and BuildParams both read the current filter controls, so the query text
			// and its parameters describe the same selection.
			string strsql=BuildSQL();
			
            DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strsql, BuildParams()).Tables[0].DefaultView;
            // The count uses the underlying table's rows, so it is the total of all matched
            // students, not of the current page.
            lblNum.Text = "(共:" + dv.Table.Rows.Count.ToString() + "人)";

            this.pager.PageSize = 14;
            this.pager.RecordCount = dv.Count;
            // Session["page"] holds a 1-based page number and defaults to "1" when unset. For
            // example, a stored 3 makes the pager show page 3, while the grid below gets index 2.
            this.pager.CurrentPageIndex = int.Parse(ts.IsNull(this.Session["page"], "1").ToString());
            this.pager.CustomInfoText = "记录总数：<font color='blue'><b>" + pager.RecordCount.ToString() + "</b></font>";
            this.pager.CustomInfoText += " 总页数：<font color='blue'><b>" + pager.PageCount.ToString() + "</b></font>";
            this.pager.CustomInfoText += " 当前页：<font color='red'><b>" + pager.CurrentPageIndex.ToString() + "</b></font>";
            this.pager.CustomInfoText += " 每页：<font color='blue'><b>" + pager.PageSize.ToString() + "</b></font>条记录";

			this.dgData.CurrentPageIndex = int.Parse(ts.IsNull(this.Session["page"], "1").ToString())-1;
            // An empty sort string keeps the order from the SQL ORDER BY; otherwise it holds a
            // column name, optionally followed by " desc", set by dgData_SortCommand.
            dv.Sort = ts.IsNull(this.Session["zgxxsort"], "").ToString();
			this.dgData.DataSource=dv;
			try
			{
				// If binding throws, for example when the remembered page lies past the end after
				// the filters shrink the result, the grid retries on its last page.
				this.dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex = dgData.PageCount - 1;
				this.dgData.DataBind();
			}
		}

		public string BuildSQL()
		{
            // The college name is looked up per row with a subquery, and the post-type label is a
            // fixed literal rather than a column.
            string strsql = "select a.xh,a.xm,yx=(select xsmc from py_xs where xsbh=a.yxsh),";
            strsql += " '助管'as lx,b.ygdw,a.yhkh,b.je,b.bz from xj a";
            // xj rows are joined to xj_szxxb in the *= form and filtered on term, category '3' and
            // year, with the filter values passed as parameters.
            strsql += ",xj_szxxb b where a.xh*=b.xh and b.termcode=@termcode and  lb='3'and b.nd=@nd ";

            // An empty selected value skips the college condition; BuildParams still supplies
            // @yxsh, but the text does not reference it.
            if (this.CollegeList.SelectedValue != "")
                strsql += " and a.yxsh=@yxsh";
			if(this.GradeList.SelectedValue!="")
                strsql +=" and a.nj=@nj";
            // Ordering by college, major and student number gives the grid's default order when no
            // sort is stored.
            strsql += " order by a.yxsh,a.zydm,a.xh";
			return strsql;
		}

        private SqlParameter[] BuildParams()
        {
            // All four parameters are sent on every call, whether or not BuildSQL included their
            // conditions, so names here must match those in the SQL text. An empty year box gives
            // @nd an empty string.
            return new SqlParameter[] {
                new SqlParameter("@termcode", this.TermList.SelectedValue),
                new SqlParameter("@nd", this.YearText.Text),
                new SqlParameter("@yxsh", this.CollegeList.SelectedValue),
                new SqlParameter("@nj", this.GradeList.SelectedValue)
            };
        }

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}

        private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			// The grid's page index is zero-based, so one is added to keep Session["page"]
			// 1-based.
			this.Session["page"]=e.NewPageIndex+1;
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header and footer items have ItemIndex -1, so only data rows get the hover colour
			// script.
			if(e.Item.ItemIndex >= 0) 
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");					
			}
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			// Clicking the same column toggles the order. The first click stores "xh" and the
			// second stores "xh desc". A third click compares "xh desc" with "xh", finds them
			// different and stores "xh" again.
			if( ts.IsNull(this.Session["zgxxsort"],"").ToString()==e.SortExpression) 
                this.Session["zgxxsort"] = (e.SortExpression + " desc"); else
                this.Session["zgxxsort"] = (e.SortExpression);
			
			BindData();
		}

        private void cmdQuery_ServerClick(object sender, ImageClickEventArgs e)
		{
			BindData();
		}

        private void btnSearch_Click(object sender, ImageClickEventArgs e)
        {
            // Searching is refused with a message when the year box is blank after trimming.
            if (YearText.Text.Trim() == "")
                PageCtrl.ShowMessage1(this, "年度不可为空!");
            else
                BindData();
        }

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent attaches every handler, including the Load handler that calls
		/// Page_Load, so it must run here before the page loads.
		/// </summary>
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
            this.CollegeList.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
            this.TermList.SelectedIndexChanged += new System.EventHandler(this.drpxq_SelectedIndexChanged);
            this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
            this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
            this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
            this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
            this.Load += new System.EventHandler(this.Page_Load);

        }
		#endregion

        private void rdosh1_CheckedChanged(object sender, System.EventArgs e)
        {
            BindData();
        }

        private void rdosh_CheckedChanged(object sender, System.EventArgs e)
        {
            BindData();
        }


        private void cmdAdd_Click(object sender, System.EventArgs e)
        {
            // Only an exactly empty year box is rejected here; unlike btnSearch_Click, this check
            // does not trim.
            if (YearText.Text == "")
            {
                PageCtrl.ShowMessage(this, "请输入年度!");
            }
            else
            {
                // Only the rows on the grid page currently shown are iterated, so edits are saved
                // one page at a time.
                foreach (DataGridItem Item in dgData.Items)
                {
                  
                    TextBox txtygdw = (TextBox)Item.FindControl("txtygdw");
                    TextBox txtyhkh = (TextBox)Item.FindControl("txtyhkh");
                    TextBox txtje = (TextBox)Item.FindControl("txtje");
                  
                    // Rows lacking any of the three edit boxes are skipped entirely.
                    if (txtygdw != null && txtyhkh != null && txtje != null)
                    {

                        // A blank amount skips the pay-record write. Otherwise one batch deletes
                        // any record matching year, student, term and the selected post type, then
                        // inserts a row with category '3'. The insert has no column list, so its
                        // values must stay in xj_szxxb's column order. The student number is the
                        // text of the row's first cell.
                        if (txtje.Text.Trim() != "")
                        SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "delete from xj_szxxb where nd=@nd and xh=@xh and termcode=@termcode and lb=@lb Insert Into xj_szxxb select @nd,@termcode,@xh,'3',@ygdw,@je,null",
                            new SqlParameter("@nd", YearText.Text),
                            new SqlParameter("@xh", Item.Cells[0].Text.ToString()),
                            new SqlParameter("@termcode", this.TermList.SelectedValue),
                            new SqlParameter("@lb", this.PostTypeList.SelectedValue),
                            new SqlParameter("@ygdw", txtygdw.Text),
                            new SqlParameter("@je", txtje.Text));

                        // The bank card number is updated for every row that has edit boxes, even
                        // when its amount was blank.
                        SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "update xj set  yhkh=@yhkh  where xh=@xh ",
                            new SqlParameter("@yhkh", txtyhkh.Text),
                            new SqlParameter("@xh", Item.Cells[0].Text.ToString()));

                    }
                }
                
                // Rebinding after the loop shows the stored values before the success message
                // appears.
                BindData();
                PageCtrl.ShowMessage1(this, "保存成功!");
                
            }  
        }

        private void dgData_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
            // Only Item and AlternatingItem rows carry a bound DataRowView; other item types are
            // skipped.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                TextBox txtje = (TextBox)e.Item.FindControl("txtje");

                if (txtje != null)
                {
                    // The amount box is filled from the je column. The first attribute rewrites an
                    // Enter key code (13) to the Tab code (9), and the second calls the client
                    // function ItemNumKeyPress on each key press.
                    txtje.Text = ((DataRowView)e.Item.DataItem)["je"].ToString();
                    txtje.Attributes.Add("Onkeydown", "if(event.keyCode==13){ event.keyCode=9}");
                    txtje.Attributes.Add("OnkeyPress", "ItemNumKeyPress()");                   
                }
            }
        }

        private void rdoffje_CheckedChanged(object sender, System.EventArgs e)
        {
            BindData();
        }

        private void rdoffje1_CheckedChanged(object sender, System.EventArgs e)
        {
            BindData();
        }

        private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
        {
        }

        private void drpxq_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            BindData();
        }

        private void drpzy_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            BindData();
        }

        private void pager_PageChanged(Object src, Wuqi.Webdiyer.PageChangedEventArgs e)
        {
            // NewPageIndex is stored unchanged, whereas the grid handler adds one; both write the
            // same 1-based Session["page"].
            this.Session["page"] = e.NewPageIndex;
            BindData();
        }


    }
}
