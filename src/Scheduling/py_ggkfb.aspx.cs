/*
 * Shows the result of stored procedure p_kcfbqkcx_proc for a chosen term and one of two fixed
 * py_kc courses, M1020001 and M1020002. Changing the term narrows the course list to a single
 * course, chosen by one character of the term name. The grid's page index and sort order are kept
 * in Session under "py_ggkpkpage" and "py_ggkpksort". py_ggkfb1 uses the same two keys, so paging
 * and sorting carry over between the two pages.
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
	/// py_ggkfb 的摘要说明。
	/// </summary>
	public class py_ggkfb : PageBase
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
                // BindData runs before the dropdowns are bound, so on first load both lists are
                // empty and their SelectedValue is an empty string for each parameter.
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

            drpkcmc.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,
                "select kcbh,kcmc from py_kc where kcbh in ('M1020001','M1020002')").Tables[0].DefaultView;
            drpkcmc.DataTextField="kcmc";
            drpkcmc.DataValueField="kcbh";
            drpkcmc.DataBind();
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
			this.drpxq.SelectedIndexChanged += new System.EventHandler(this.drpxq_SelectedIndexChanged);
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void drpxq_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Index 10 is the 11th character of the term name. "二" keeps only M1020002, and any
			// other character keeps only M1020001. Term names shorter than 11 characters make
			// Substring throw.
			if(drpxq.SelectedItem.Text.Substring(10,1)=="二")
			{
				drpkcmc.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,
					"select kcbh,kcmc from py_kc where kcbh in ('M1020002')").Tables[0].DefaultView;
				drpkcmc.DataTextField="kcmc";
				drpkcmc.DataValueField="kcbh";
				drpkcmc.DataBind();
			}
			else
			{
				drpkcmc.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,
					"select kcbh,kcmc from py_kc where kcbh in ('M1020001')").Tables[0].DefaultView;
				drpkcmc.DataTextField="kcmc";
				drpkcmc.DataValueField="kcbh";
				drpkcmc.DataBind();
			}
		}

		private void BindData()
		{
			// The parameters are the selected termcode and the selected kcbh, passed as NVarChar
			// to the procedure.
			SqlParameter[] prams=new SqlParameter[2];
			prams[0]=new SqlParameter("@termcode",SqlDbType.NVarChar);
			prams[1]=new SqlParameter("@kcbh",SqlDbType.NVarChar);
			prams[0].Value=drpxq.SelectedValue;
			prams[1].Value=drpkcmc.SelectedValue;
			DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.StoredProcedure, "p_kcfbqkcx_proc",prams).Tables[0].DefaultView; 
			lblNum.Text="(共:"+dv.Table.Rows.Count.ToString()+"条记录)";
			// The page index is restored from Session, defaulting to 0. No retry follows this
			// DataBind, so the stored index must be below the page count of the new result.
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["py_ggkpkpage"],"0").ToString());
			dv.Sort=ts.IsNull(this.Session["py_ggkpksort"],"").ToString();
			dgData.DataSource=dv;
			dgData.DataBind();
		}

		/// <summary>
		/// Storing the new index in Session first is what makes BindData show that page, because
		/// BindData takes the index from Session rather than from the event.
		/// </summary>
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			this.Session["py_ggkpkpage"]=e.NewPageIndex;
			BindData();
		}

		/// <summary>
		/// Clicking the same column again sets it to descending, and the next click sets it back to
		/// ascending, because "x desc" no longer equals "x".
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
	}
}
