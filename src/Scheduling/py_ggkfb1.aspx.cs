/*
 * Shows the result of stored procedure p_kcfbqkcx1_proc for a term and a course in a pageable,
 * sortable grid. The course list holds every py_kc row with yxsh = '999'. The term list starts
 * with an empty placeholder. Paging and sorting are remembered in the Session keys "py_ggkpkpage"
 * and "py_ggkpksort", which py_ggkfb also reads and writes.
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
	/// py_ggkfb1 的摘要说明。
	/// </summary>
	public class py_ggkfb1 : PageBase
	{
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.Label lblNum;

		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DropDownList drpxq;
		protected System.Web.UI.WebControls.DropDownList drpkcmc;
		protected System.Web.UI.WebControls.DataGrid dgData;
 

        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            if(!Page.IsPostBack)
            {
                 
                // The grid is bound before the dropdowns are filled, so the first query sends
                // empty strings for both @termcode and @kcbh.
                BindData();
                BindDrop();
            }
        }

        private void BindDrop()
        {
            DataView dv2=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select termcode,termname from py_tabterm order by termcode desc ").Tables[0].DefaultView;
            drpxq.DataSource=dv2;
            drpxq.DataTextField="termname";
            drpxq.DataValueField="termcode";
            drpxq.DataBind();
            // Choosing this placeholder sends an empty @termcode to the procedure.
            drpxq.Items.Insert(0,new ListItem("--请选择--",""));
            DataView dv3=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select kcbh,kcmc from py_kc where yxsh='999' ").Tables[0].DefaultView;
            drpkcmc.DataSource=dv3;
            drpkcmc.DataTextField="kcmc";
            drpkcmc.DataValueField="kcbh";
            drpkcmc.DataBind();
        }






        private void drpxq_SelectedIndexChanged(object sender, System.EventArgs e)
        {
        }

        private void BindData()
        {
            SqlParameter[] prams=new SqlParameter[2];
            prams[0]=new SqlParameter("@termcode",SqlDbType.NVarChar);
            prams[1]=new SqlParameter("@kcbh",SqlDbType.NVarChar);
            prams[0].Value=drpxq.SelectedValue;
            prams[1].Value=drpkcmc.SelectedValue;
            // The same two-parameter shape as in py_ggkfb, but sent to a different procedure.
            DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.StoredProcedure, "p_kcfbqkcx1_proc",prams).Tables[0].DefaultView; 
            lblNum.Text="(共:"+dv.Table.Rows.Count.ToString()+"条记录)";
            // The page index comes from the Session key shared with py_ggkfb, defaulting to 0.
            // DataBind succeeds only if that index is below the page count of this result.
            dgData.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["py_ggkpkpage"],"0").ToString());
            dv.Sort=ts.IsNull(this.Session["py_ggkpksort"],"").ToString();
            dgData.DataSource=dv;
            dgData.DataBind();
        }

        /// <summary>
        /// BindData reads the page index from Session, so it must be stored before the rebind.
        /// </summary>
        private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            this.Session["py_ggkpkpage"]=e.NewPageIndex;
            BindData();
        }

        /// <summary>
        /// A repeated click on the stored column appends " desc", and the following click restores
        /// ascending order.
        /// </summary>
        private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            if (ts.IsNull(this.Session["py_ggkpksort"],"").ToString()==e.SortExpression)
                this.Session["py_ggkpksort"]=e.SortExpression+" desc";
            else
                this.Session["py_ggkpksort"]=e.SortExpression;
            BindData();
        }

        private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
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
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		 

        private void cmdRefresh_Click(object sender, System.EventArgs e)
        {
        }
	}
}
