/*
 * Counts py_kc courses per kclbm and looks up each category's name in dm_kclb, optionally limited
 * to the SearchYx selection. Search rebinds the grid. The grid's update command hands the chosen
 * category to kclbtj_mc through the query string, and the SearchYx selection through
 * Session["yx"], which kclbtj_mc uses to filter its listing.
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
	public class kclbtj : Nsoft.Common.PageBase
	{
        protected System.Web.UI.WebControls.ImageButton btnSearch;
        protected System.Web.UI.WebControls.Label lblNum;
        protected System.Web.UI.WebControls.LinkButton cmdRefresh;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.DataGrid dgData;
        protected SearchYx SearchYx1;

		#region 页面装载
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
			{
				// BindDrop comes first because BuildSQL reads the SearchYx value.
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
            DV = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, this.BuildSQL()).Tables[0].DefaultView;
            lblNum.Text = "(共:" + DV.Table.Rows.Count + "条记录)";

           
            dgData.DataSource = DV;
            
            try
            {
                dgData.DataBind();
            }
            catch
            {
                // If DataBind fails on an out-of-range page index, the grid moves to its last page
                // and binds again.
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
            // The correlated subquery is allowed in a grouped query because it depends only on
            // kclbm, the grouping column.
            string mySQL = " select kclbm,kclb=(select kclb from dm_kclb where kclbm=py_kc.kclbm) ,";
             mySQL+="count(kcbh) sumkc from py_kc where 1=1"; 
            if (SearchYx1.yxValue != "")
                mySQL = mySQL + " and yxsh='" + SearchYx1.yxValue.Replace("'", "''") + "'";
            // Grouping by kclbm gives one row per category, and sumkc counts its courses.
            mySQL = mySQL + " group by kclbm order by kclbm";
                   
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
            this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
            this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
            this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

 

        private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            BindData();
        }

        private void dgData_UpdateCommand(object source, DataGridCommandEventArgs e)
        {
            // This session value is read by kclbtj_mc.BuildSQL as its yxsh filter.
            this.Session["yx"] = SearchYx1.yxValue; 
            // Cells 0 and 1 hold the category code and name shown in the grid. They are passed as
            // "kclb" and "kclbmc".
            Response.Redirect("kclbtj_mc.aspx?kclb="+e.Item.Cells[0].Text+"&kclbmc="+e.Item.Cells[1].Text);
        }

    
	}

}
