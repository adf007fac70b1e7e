/*
 * Builds a printable list for the year given in the query string's nd value, on the first request
 * only. It calls the stored procedure p_zdjx_tdxy with that year and a yxsh filter, shows the row
 * count and binds the rows to the grid. The heading is then built from the same HTML-encoded year.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using GmisData;
using System.Data.SqlClient;

namespace Gmis.Enrollment
{
	public class TeachingWorkloadPrint : PageBase
	{
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.Label lblNum;
        protected System.Web.UI.WebControls.DataGrid dgData;



		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
			{
				BindData();
				Label1.Text=HttpUtility.HtmlEncode(Request.QueryString["nd"].ToString())+"年度研究生指导教学工作量";
			}
		}
		
		private void BindData()
		{
			SqlParameter[] sp=new SqlParameter[2];
			sp[0]=new SqlParameter("@nd",SqlDbType.NVarChar);
			sp[1]=new SqlParameter("@yxsh",SqlDbType.NVarChar);
			sp[0].Value=Request.QueryString["nd"].ToString();
			// A non-empty session value for the user's yxsh overrides the query string. Otherwise
			// an empty yxsh query value sends "%" to the procedure.
			if(this.Session["Gmis_LoginUserYx"].ToString()!="")
				sp[1].Value=this.Session["Gmis_LoginUserYx"].ToString();
			else if( Request.QueryString["yxsh"].ToString()=="")
				sp[1].Value="%";
			else
                sp[1].Value=Request.QueryString["yxsh"].ToString();
			DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.StoredProcedure,"p_zdjx_tdxy",sp).Tables[0];
			lblNum.Text="信息列表（共："+dt.Rows.Count+"条记录）";
            dgData.DataSource=dt.DefaultView;
			try
			{ 
				dgData.DataBind();
			}
			catch
			{
				// If binding fails, for instance because a stale page index exceeds the new page
				// count, the grid moves to its last page and binds again: with 3 pages, index 2.
				dgData.CurrentPageIndex = dgData.PageCount-1;
				dgData.DataBind();
			}
		
		}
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
	}
}
