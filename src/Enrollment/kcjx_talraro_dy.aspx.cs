/*
 * Print view of course teaching workload for one year, opened by kcjx_tdxy with nd and yxsh in the
 * query string. On the first request, BindData calls p_kcjx_tdxy with the same parameter rules
 * kcjx_tdxy uses, shows the row count and binds the grid. Page_Load then sets the title from the
 * HTML-encoded year.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Infragistics.WebUI.UltraWebGrid;
using Nsoft.Common;
using System.Data.SqlClient;
using Nsoft;


namespace Gmis.Enrollment
{
	/// <summary>
	/// kcjx_talraro_dy 的摘要说明。
	/// </summary>
	public class kcjx_talraro_dy : PageBase
	{
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.Label lblNum;
	
	
		#region Web 窗体设计器生成的代码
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		#region 页面加载
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
			{
				BindData();
				//添加动态标题
				Label1.Text=HttpUtility.HtmlEncode(Request.QueryString["nd"].ToString()) +"年度研究生课程教学工作量";		
			}
		}
		#endregion
		#region BindData
		private void BindData()
		{
            SqlParameter[] parm=new SqlParameter[2];
            parm[0]=new SqlParameter("@nd",SqlDbType.NVarChar);
            parm[1]=new SqlParameter("@yxsh",SqlDbType.NVarChar);
            // A missing nd key makes ToString throw, so the procedure never runs without a year.
            parm[0].Value=Request.QueryString["nd"].ToString();
            // A user tied to a department gets that department, the only choice kcjx_tdxy offers it;
            // otherwise an empty yxsh becomes "%", matching the "all departments" choice on kcjx_tdxy.
            if(Session ["Gmis_LoginUserYx"].ToString() !="")
                parm[1].Value=Session ["Gmis_LoginUserYx"].ToString();
            else if(Request.QueryString["yxsh"].ToString() =="")
                parm[1].Value="%";
                else
                    parm[1].Value=Request.QueryString["yxsh"].ToString();
                    
			// Kept as a local table: nothing here reads it after counting and binding.
			DataTable dt=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.StoredProcedure, "p_kcjx_tdxy",parm).Tables [0];
			lblNum.Text ="信息列表（共："+dt.Rows.Count.ToString()+"条记录）";
			dgData.DataSource =dt.DefaultView;
			// An out-of-range page index makes DataBind throw; the catch falls back to the last
			// page.
			try
			{
				dgData.DataBind ();
			}
			catch
			{
				dgData.CurrentPageIndex =dgData.PageCount-1;   //修改页数
				dgData.DataBind ();
			}			
		}
		#endregion
	}
}
