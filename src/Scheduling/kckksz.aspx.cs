/*
 * Lists courses from py_kc in a paged, sortable grid, filtered by the SearchYx selection, the
 * rdoState choice and a text match, and lets the user switch a course's pybj flag one row at a
 * time or for every row at once. Page number and sort expression are kept in the session keys
 * "kckkszpage" and "kckkxzsort". Each event handler first writes any new state, then calls
 * BindData. BindData rebuilds the SQL through BuildSQL, runs the whole query again and rebinds
 * both the grid and the pager. CSV export rebinds first, so the exported rows match the current
 * filters.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlTypes;
using LogicLayer;
using System.Drawing;
using GmisData;

namespace Gmis.Scheduling
{
	public class kckksz : Nsoft.Common.PageBase
	{
        protected System.Web.UI.WebControls.ImageButton btnSearch;
        protected System.Web.UI.WebControls.Label lblNum;
        protected System.Web.UI.WebControls.LinkButton cmdRefresh;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.RadioButtonList rdoState;
        protected System.Web.UI.WebControls.DataGrid dgData;
        protected SearchYx SearchYx1;
        protected System.Web.UI.WebControls.TextBox txtkcbh;
        protected System.Web.UI.WebControls.LinkButton lnkToExcel;
        protected System.Web.UI.WebControls.LinkButton Linkbuttonfw;
        protected Wuqi.Webdiyer.AspNetPager pager;
       
        CourseRepository pykc = new CourseRepository();

		#region 页面装载
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Filling happens only on the first request. BindDrop must run before BindData,
			// because BuildSQL reads SearchYx1.yxValue. On postbacks the event handlers call
			// BindData themselves.
			if (!Page.IsPostBack)
			{
				BindDrop();
				BindData();
			}
           
		}
		#endregion


        #region 绑定下拉框
        private void BindDrop()
        {
            SearchYx1.BindDrop(true);
        }
        #endregion

        #region 绑定数据
        private void BindData()
        {
            DataView DV;
            // The full result is fetched on every bind. Paging happens on the in-memory DataView,
            // not in SQL.
            DV = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, this.BuildSQL()).Tables[0].DefaultView;
            lblNum.Text = "(共:" + DV.Table.Rows.Count + "条记录)";

            pager.PageSize = 14;
            pager.RecordCount = DV.Count;
            // The session holds a 1-based page number, with "1" passed as the fallback. For
            // example, a stored 3 shows as page 3 here and becomes grid index 2 below.
            pager.CurrentPageIndex = Int32.Parse(Nsoft.Common.PageBase.ts.IsNull(this.Session["kckkszpage"], "1").ToString());
            pager.CustomInfoText = "记录总数：<font color='blue'><b>" + pager.RecordCount + "</b></font>";
           // PageCount comes from RecordCount and PageSize. For example, 30 records at 14 per page
           // gives 3 pages.
           pager.CustomInfoText += " 总页数：<font color='blue'><b>" + pager.PageCount + "</b></font>";
           pager.CustomInfoText += " 当前页：<font color='red'><b>" + pager.CurrentPageIndex + "</b></font>";
           pager.CustomInfoText += " 每页：<font color='blue'><b>" + pager.PageSize + "</b></font>条记录";
 
            dgData.CurrentPageIndex = Int32.Parse(Nsoft.Common.PageBase.ts.IsNull(this.Session["kckkszpage"], "1").ToString())-1;
            // The sort string is set by dgData_SortCommand, such as "kcbh" or "kcbh desc". An
            // empty string leaves the query's own order.
            DV.Sort = Nsoft.Common.PageBase.ts.IsNull(this.Session["kckkxzsort"], "").ToString();
            dgData.DataSource = DV;
            
            // DataBind throws when CurrentPageIndex is past the last page, for example after a
            // narrower filter. The retry moves to the last page and binds again.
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
        #endregion

        #region 构建SQL
        /// <summary>
        /// 构建显示的SQL语句
        /// </summary>
        /// <returns>返回查询的SQL语句</returns>
        public string BuildSQL()
        {
           
            // Doubled quotes inside the SQL literal produce the single quotes of the window.open
            // call, and kcbh is joined into the view URL. The pybj label '开课' produced here is the
            // value dgData_ItemDataBound tests for.
            string mySQL = "select kcbh, '<a href=# onclick=javascript:window.open(''" + Nsoft.Common.PageBase.UrlBase + "/Scheduling/kcedit.aspx?id='+kcbh+'&Action=view'','''','''') >'+kcmc+'</a>' kcmc,kcywmc,case when kkjj='0' then '春季' when kkjj='1' then '秋季' when kkjj='2' then'春秋季' else '' end kkjj,case when pybj='1' then '开课' else '不开课' end pybj,kcxf,kczxs,kkjj,syzxs";
                    // "1=1" lets every optional filter below be appended with a leading " and".
                    mySQL += " from py_kc where 1=1";
            if (SearchYx1.yxValue != "")
                mySQL = mySQL + " and yxsh='" + SearchYx1.yxValue.Replace("'", "''") + "'";
            if (rdoState.SelectedValue != "")
                mySQL = mySQL + " and pybj='" + rdoState.SelectedValue.Replace("'", "''") + "'";
            if (this.txtkcbh.Text.Trim() != "")

                mySQL = mySQL + " and (kcbh like '%" + txtkcbh.Text.Replace("'", "''") + "%' or kcmc like '%" + txtkcbh.Text.Replace("'", "''") + "%')";
            return mySQL;
        }

        #endregion


        #region 网格控件初始化事件
        /// <summary>
        /// The handlers are attached during init, so they are in place before postback events are
        /// raised.
        /// </summary>
        protected override void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}
		
		private void InitializeComponent()
		{   
            this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
            this.rdoState.SelectedIndexChanged += new System.EventHandler(this.rdoState_SelectedIndexChanged);
            this.Linkbuttonfw.Click += new System.EventHandler(this.Linkbuttonfw_Click);
            this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
            this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
            this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
            this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
            this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region 刷新
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}
		#endregion

		#region 增加
		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("../SysMsg/dmwh_kcedit.aspx");
		}
		#endregion

		#region 网格页改变
		private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
            // The grid's NewPageIndex is 0-based. Adding 1 keeps the session in the pager's
            // 1-based numbering, and BindData subtracts 1 again for the grid.
            this.Session["kckkszpage"] = e.NewPageIndex + 1;
			BindData();
		}
		#endregion

		#region 网格ItemCreated
		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
            if (e.Item.ItemIndex >= 0)
            {
                // Header, footer and pager items have ItemIndex -1, so only data rows get the
                // hover colours.
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';"); //onmouseover stays highlighted      
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';"); //onmouseout returns to original color
            }
 
          
            // FindControl returns null on items without the template button, such as the header.
            // The confirm prompt cancels the postback when the user declines.
            LinkButton del = (LinkButton)e.Item.FindControl("LinkButton1");
            if (del != null)//若存在LinkButton1控件，则弹出提示框 
                del.Attributes.Add("onclick", "return confirm('是否确定此次操作?')");
		}
		#endregion

		#region 排序
		private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
		{
            // Clicking the same column again toggles the direction. A first click stores "kcbh", a
            // second stores "kcbh desc", and a third no longer matches "kcbh", so it goes back to
            // ascending.
            if (Nsoft.Common.PageBase.ts.IsNull(this.Session["kckkxzsort"], "").ToString() == e.SortExpression)
                this.Session["kckkxzsort"] = e.SortExpression + " desc";
          
			else
                this.Session["kckkxzsort"] = e.SortExpression;
			BindData();
		}
		#endregion



		#region 执行查询
		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}
		#endregion

        private void dgData_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {

                LinkButton del = (LinkButton)e.Item.FindControl("LinkButton1");
                if (del != null)
                {

                    // The button text offers the opposite of the row's current state. Rows not
                    // labelled '开课' are also drawn in red.
                    if (((DataRowView)e.Item.DataItem)["pybj"].ToString() == "开课")
                        del.Text = "<font color=black><img src='../images/edit.gif' border=0>不开课</font>";
                    else
                    {
                        e.Item.ForeColor = Color.Red;
                        del.Text = "<font color=red><img src='../images/edit.gif' border=0>开课</font>";
                    }
                }
            }
        }

        private void dgData_UpdateCommand(object source, DataGridCommandEventArgs e)
        {
            // DataKeys is indexed by the item's position within the current page, so the key
            // belongs to the clicked row.
            string kcbh = dgData.DataKeys[e.Item.ItemIndex].ToString();
            try
            {
                // Flips pybj: '1' becomes '0', and any other value becomes '1'. Errors are
                // swallowed, and the grid is rebound either way.
                SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "update py_kc set pybj=case when pybj='1' then '0' else '1' end where kcbh='" + kcbh.Replace("'", "''") + "'");
            
            }
            catch
            {
               
            }
            BindData();
        }

        private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            BindData();
        }

        private void rdoState_SelectedIndexChanged(object sender, EventArgs e)
        {
            BindData();
        }

        private void lnkToExcel_Click(object sender, System.EventArgs e)
        {
            BindData();
            // The rebind beforehand puts the current rows in the grid. The export then covers
            // columns 0 through the last one and is written into the response.
            Response.Write(PageCtrl.ExportDvToCsvFile(this, dgData, 0, dgData.Columns.Count - 1, "课程开课目录信息表"));
        }


        private void Linkbuttonfw_Click(object sender, EventArgs e)
        {
            // Rows with pybj '2' are left alone. Every other row gets '0' when kkjj+1 equals the
            // current term value, else '1'. For example, kkjj '0' with term 1 gives '0'. The
            // subquery must return a single row.
            SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "update py_kc set pybj=case  when kkjj+1=(select term from py_tabterm where currentxq=1) then '0' else '1' end where pybj!='2' ");
            BindData();
        }

        private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
        {
            // The pager already numbers pages from 1, so its index is stored unchanged.
            this.Session["kckkszpage"] = e.NewPageIndex;
      
            BindData();
        }
	}

}
