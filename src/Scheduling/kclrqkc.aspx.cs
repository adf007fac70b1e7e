/*
 * Lists class rows from py_kkbj for the term selected in drpxq, and optionally narrows them by an
 * exact course code and by the SearchYx selection. The rdowtl and rdoytl radio buttons choose
 * between rows outside or inside a set of classes linked to py_cj records. The search button saves
 * the term index and course code in the session, so a later fresh load restores them. Grid page
 * and sort are kept under the "kclrqkcx" session keys. Every handler ends in BindData, which
 * reruns BuildSQL's query.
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
	public class kclrqkcx : Nsoft.Common.PageBase
    {
        protected System.Web.UI.WebControls.DropDownList drpxq;
        protected System.Web.UI.WebControls.TextBox txtkcbh;
        protected System.Web.UI.WebControls.ImageButton btnSearch;
        protected System.Web.UI.WebControls.Label lblNum;
        protected System.Web.UI.WebControls.LinkButton cmdRefresh;
        protected System.Web.UI.WebControls.LinkButton lnkToExcel;
        protected System.Web.UI.WebControls.LinkButton Linkbutton2;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.RadioButton rdowtl;
        protected System.Web.UI.WebControls.RadioButton rdoytl;
        protected System.Web.UI.WebControls.DataGrid dgData;
        protected SearchYx SearchYx1;

        #region 页面装载
        private void Page_Load(object sender, System.EventArgs e)
        {
            if (!Page.IsPostBack)
            {



              // The saved term index is set before the list is filled. ListControl keeps such a
              // pending index and applies it when BindDrop data-binds the list. Index 0 is the
              // fallback.
              drpxq.SelectedIndex = Int32.Parse(Nsoft.Common.PageBase.ts.IsNull(this.Session["kclrqkcx_xqindex"], "0").ToString());
              this.txtkcbh.Text = Nsoft.Common.PageBase.ts.IsNull(this.Session["kclrqkcx_kcbh"],"").ToString();
              // BindDrop must fill drpxq before BindData, because BuildSQL filters on
              // drpxq.SelectedValue.
              BindDrop();
                BindData();
            }

        }
        #endregion


        #region 绑定下拉框
        private void BindDrop()
        {
            SearchYx1.BindDrop(true);
            //学期
            DataView DV;
            // Terms are ordered by termcode descending, so the default index 0 picks the highest
            // termcode.
            DV = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from PY_tabTerm order by termcode desc ").Tables[0].DefaultView;
            drpxq.DataSource = DV;
            drpxq.DataTextField = "termname";
            drpxq.DataValueField = "termcode";
            this.drpxq.DataBind();
          

        }
        #endregion

        #region 绑定数据
        private void BindData()
        {
            DataView DV;
            DV = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, this.BuildSQL()).Tables[0].DefaultView;
            lblNum.Text = "(共:" + DV.Table.Rows.Count + "条记录)";

         
            // Unlike the pager pages, this session value is the grid's own 0-based index, with "0"
            // as the fallback.
            dgData.CurrentPageIndex = Int32.Parse(Nsoft.Common.PageBase.ts.IsNull(this.Session["kclrqkcxpage"], "0").ToString());
            DV.Sort = Nsoft.Common.PageBase.ts.IsNull(this.Session["kclrqkcxsort"], "").ToString();
            dgData.DataSource = DV;
            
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
            // kkfs is shown as a label. Codes other than '0' and '1' give NULL.
            string mySQL = "select id,termcode,bjmc,kcbh,yx,kcmc,kccs,kcxf,kczxs,zjjsbh,fjjs,jsbh,case when kkfs='1' then '网上选课' when kkfs='0' then '人工安排' end kkfs,rnrs,rnbxrs,rnxxrs,xkrs,sksj,bz,";
            // The address is looked up in py_jsjbxx, where its jslbh matches this row's jsbh.
            mySQL+="jsdz=(select dz from py_jsjbxx where jslbh=py_kkbj.jsbh),";
            mySQL+="  zjjsmc=(select jsxm from py_rkjs where jsbh=py_kkbj.zjjsbh ),sksj";
           mySQL = mySQL + " from py_kkbj";
             mySQL = mySQL + "  where termcode='" + drpxq.SelectedValue.Replace("'", "''") + "'";
             // rdowtl.Checked is read at bind time, so a radio change shows on the next bind. When
             // rdowtl is not checked, the "in" branch applies.
             if (rdowtl.Checked)
                 mySQL += " and id not in ";
             else
                 mySQL += " and id  in ";
             // The set holds every class that shares termcode, kcbh and bjmc with a class whose id
             // appears as bjid in py_cj. For example, if id 5 is in py_cj and id 9 has the same
             // term, course and class name, both 5 and 9 are in the set.
             mySQL += "(select  b.id from py_kkbj a left join py_kkbj  b on a.termcode=b.termcode and a.kcbh=b.kcbh and a.bjmc=b.bjmc where  a.id  in (select distinct bjid from py_cj) ) ";
             if(txtkcbh.Text.Trim()!="")
                  mySQL = mySQL + "  and kcbh='" + txtkcbh.Text.Replace("'", "''") + "'";
             if (this.SearchYx1.yxValue!="")
                 mySQL = mySQL + " and yx='" + this.SearchYx1.yxValue.Replace("'", "''") + "'";
              mySQL += " order by kcbh ";
            return mySQL;
        }

        #endregion


        #region 网格控件初始化事件
        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.rdoytl.CheckedChanged += new System.EventHandler(this.rdoytl_CheckedChanged);
            this.rdowtl.CheckedChanged += new System.EventHandler(this.rdowtl_CheckedChanged);
            this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
            this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
            this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
            this.Linkbutton2.Click += new System.EventHandler(this.Linkbutton2_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.Load += new System.EventHandler(this.Page_Load);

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
            this.Session["kclrqkcxpage"] = e.NewPageIndex;

            BindData();
        }
        #endregion

        #region 网格ItemCreated
        private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            // Only data rows, with ItemIndex 0 or more, get the hover colours.
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C6D7E7';"); //onmouseover stays highlighted      
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#F0F0E8';"); //onmouseout returns to original color
            }
            // FindControl returns null on items without the button. Declining the confirm cancels
            // the postback.
            LinkButton del = (LinkButton)e.Item.FindControl("LinkButton1");
            if (del != null)//若存在LinkButton1控件，则弹出提示框 
                del.Attributes.Add("onclick", "return confirm('该课程的学生选课记录将同时被删除，确定要删除该记录吗?')");
        }
        #endregion

        #region 排序
        private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
        {
            // A second click on the same column stores the descending form. The next click reverts
            // to ascending.
            if (Nsoft.Common.PageBase.ts.IsNull(this.Session["kclrqkcxsort"], "").ToString() == e.SortExpression)
                this.Session["kclrqkcxsort"] = e.SortExpression + " desc";

            else
                this.Session["kclrqkcxsort"] = e.SortExpression;
            BindData();
        }
        #endregion

        #region 执行查询
        private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            BindData();
        }
        #endregion

        private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // These values are saved only here. Page_Load restores them on the next non-postback
            // load.
            this.Session["kclrqkcx_xqindex"] = drpxq.SelectedIndex;
            this.Session["kclrqkcx_kcbh"] = txtkcbh.Text.Trim();
            BindData();
        }

        private void lnkToExcel_Click(object sender, EventArgs e)
        {
            BindData();
            // The grid is rebound first. The export then covers columns 0 through Count-3, so the
            // last two columns are left out, and the SearchYx text is used as the title.
            Response.Write(PageCtrl.ExportDvToCsvFile(this, dgData,0,dgData.Columns.Count-3, this.SearchYx1.yxText));

        }

        private void Linkbutton2_Click(object sender, EventArgs e)
        {

        }

        private void rdowtl_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void rdoytl_CheckedChanged(object sender, EventArgs e)
        {

        }
      
    }

}
