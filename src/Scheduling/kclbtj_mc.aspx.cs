/*
 * Lists the courses of one category whose code arrives in the "kclb" query string, showing the
 * category code and name in labels. When Session["yx"] was set by kclbtj, the list is further
 * limited to that yxsh. The grid is paged by an AspNetPager and sorted through the session keys
 * "dmwh_kcpage" and "dmwh_kcsort". Each handler updates that state and calls BindData, which
 * reruns BuildSQL's query and rebinds.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlTypes;
using LogicLayer;
using GmisData;

namespace Gmis.Scheduling
{
	public class kclbtj_mc : Nsoft.Common.PageBase
	{
        protected System.Web.UI.WebControls.Label lblNum;
        protected System.Web.UI.WebControls.LinkButton cmdRefresh;
        protected System.Web.UI.WebControls.LinkButton cmdAdd;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.DataGrid dgData;
        protected SearchYx SearchYx1;
        protected System.Web.UI.WebControls.ImageButton btnSearch;
        protected System.Web.UI.WebControls.LinkButton lnkToExcel;
        protected System.Web.UI.WebControls.TextBox txtkcmc;
        protected System.Web.UI.WebControls.TextBox txtkcbh;
        protected Wuqi.Webdiyer.AspNetPager pager;
        protected System.Web.UI.WebControls.Label lblkclb;
        protected System.Web.UI.WebControls.Label lblkclbmc;
       
        CourseRepository pykc = new CourseRepository();

		#region 页面装载
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
			{
                // Both values come straight from the query string, so they are HTML-encoded before
                // being shown in labels.
                lblkclb.Text = Server.HtmlEncode(Nsoft.Common.PageBase.ts.IsNull(Request.QueryString["kclb"], "").ToString());
                lblkclbmc.Text = Server.HtmlEncode(Nsoft.Common.PageBase.ts.IsNull(Request.QueryString["kclbmc"], "").ToString());   
				// Only the first request binds here. Later postbacks rebind through the event
				// handlers.
				BindData();
			}
           
		}
		#endregion


      

        #region 绑定数据
        private void BindData()
        {
            DataView DV;
            DV = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, this.BuildSQL()).Tables[0].DefaultView;
            // The whole category is loaded, and the pager and grid page over the in-memory view.
            lblNum.Text = "(共:" + DV.Table.Rows.Count + "条记录)";

            pager.PageSize = 15;
            pager.RecordCount = DV.Count;
            // The pager reads the session page number, with "1" passed as the fallback.
            pager.CurrentPageIndex = Int32.Parse(Nsoft.Common.PageBase.ts.IsNull(this.Session["dmwh_kcpage"], "1").ToString());
            pager.CustomInfoText = "记录总数：<font color='blue'><b>" + pager.RecordCount + "</b></font>";
           pager.CustomInfoText += " 总页数：<font color='blue'><b>" + pager.PageCount + "</b></font>";
           pager.CustomInfoText += " 当前页：<font color='red'><b>" + pager.CurrentPageIndex + "</b></font>";
           pager.CustomInfoText += " 每页：<font color='blue'><b>" + pager.PageSize + "</b></font>条记录";
 
            // The grid index is the session page minus one. For example, a stored 2 selects grid
            // page index 1.
            dgData.CurrentPageIndex = Int32.Parse(Nsoft.Common.PageBase.ts.IsNull(this.Session["dmwh_kcpage"], "1").ToString())-1;
            // The sort string comes from dgData_SortCommand, such as "kcbh" or "kcbh desc".
            DV.Sort = Nsoft.Common.PageBase.ts.IsNull(this.Session["dmwh_kcsort"], "").ToString();
            dgData.DataSource = DV;
            
            // An out-of-range page index makes DataBind throw. The catch moves to the last page
            // and rebinds.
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
            // The kkjj label has no ELSE branch, so codes other than '0', '1' and '2' show as
            // NULL.
            string mySQL = "select kcbh,kcmc,kcywmc,case when kkjj='0' then '春季'";
            mySQL+=" when kkjj='2' then '春秋季' when kkjj='1' then '秋季' end kkjj,";
            // pybj is labelled three ways: '1', '0', and any other value, including NULL.
            mySQL+="case when pybj='1' then '开课' when pybj='0' then '不开课' else '永不开课' end pybj,kcxf,kczxs,";
            // jsxm is looked up per row from py_rkjs by jsbh. The category code is quote-doubled
            // before being embedded.
            mySQL = mySQL + "kkjj,syzxs,jsxm=(select jsxm from py_rkjs where py_rkjs.jsbh=py_kc.jsbh) from py_kc where kclbm='" + Nsoft.Common.PageBase.ts.IsNull(Request.QueryString["kclb"], "").ToString().Replace("'", "''") + "'";
            // The yxsh filter is added only when kclbtj left a non-empty selection in
            // Session["yx"].
            if (Nsoft.Common.PageBase.ts.IsNull(this.Session["yx"], "").ToString() != "")
                mySQL = mySQL + " and yxsh='" + this.Session["yx"].ToString().Replace("'", "''") + "'";
            mySQL = mySQL + " order by kcbh";
         
            return mySQL;
        }

        #endregion

        #region 刷新
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}
		#endregion

        #region 网格页改变
        private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
        {
            this.Session["dmwh_kcpage"] = e.NewPageIndex;
     
            BindData();
        }
        #endregion

        #region 网格ItemCreated
        private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';"); //onmouseover stays highlighted      
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';"); //onmouseout returns to original color
            }
         
        }
        #endregion

        #region 排序
        private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
        {
            // Repeating the same sort column stores the descending form. A third click no longer
            // matches and reverts to ascending.
            if (Nsoft.Common.PageBase.ts.IsNull(this.Session["dmwh_kcsort"], "").ToString() == e.SortExpression)
                this.Session["dmwh_kcsort"] = e.SortExpression + " desc";
          
            else
                this.Session["dmwh_kcsort"] = e.SortExpression;
            BindData();
        }
        #endregion

        private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
        {
            // The pager's index is stored as is and read back by BindData for both the pager and
            // the grid.
            this.Session["dmwh_kcpage"] = e.NewPageIndex;
   
            BindData();
        }


		#region 网格控件初始化事件
		/// <summary>
		/// The handlers are attached before the page raises its events.
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}
		
		private void InitializeComponent()
		{   
            this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand); 
            this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged); 
            this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

	}

}
