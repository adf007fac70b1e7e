/*
 * Shows the p_dsjfcx_tdxy result for one grade and one department as a sign-off grid, titled with
 * the nj value from the query string. BindData sends nj and a department taken from the session,
 * else the query string, else "%" when both are empty. It then merges repeated values of column 0,
 * using the group size held in column 8. Only column 0 is merged here, and an empty yxsh means all
 * departments.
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
	/// jfcx_tyxy_dy 的摘要说明。
	/// </summary>
	public class jfcx_tyxy_dy : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.Label Label1;
		protected DataTable dt;
	
	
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
				Label1.Text=HttpUtility.HtmlEncode(Request.QueryString["nj"].ToString()) +"级研究生科研业务费导师签收表";				
			}
		}
		#endregion
		#region BindData
		private void BindData()
		{
            SqlParameter[] parm=new SqlParameter[2];
            parm[0]=new SqlParameter("@nj",SqlDbType.NVarChar);
            parm[1]=new SqlParameter("@yxsh",SqlDbType.NVarChar);
            parm[0].Value=Request.QueryString["nj"].ToString();
            // Order of choice: a session department wins; otherwise an empty yxsh sends "%", and
            // any other value is passed as is.
            if(Session["Gmis_LoginUserYx"].ToString() !="")
                parm[1].Value=Session["Gmis_LoginUserYx"].ToString();
            else if(Request.QueryString["yxsh"].ToString() =="")
                parm[1].Value="%";
            else
                parm[1].Value=Request.QueryString["yxsh"].ToString();
                
			dt=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.StoredProcedure, "p_dsjfcx_tdxy",parm).Tables [0];
			lblNum.Text ="信息列表（共："+dt.Rows.Count.ToString()+"条记录）";
			dgData.DataSource =dt.DefaultView;
			// A stale page index makes DataBind throw; binding again on the last page recovers.
			try
			{
				dgData.DataBind ();
			}
			catch
			{
				dgData.CurrentPageIndex =dgData.PageCount-1;   //修改页数
				dgData.DataBind ();
			}			
				// Example: column 0 reads X, X, Y and column 8 reads 2, 2, 1. Item 0 gets a span
				// of 2, item 1 has its cell hidden, and item 2 gets a span of 1. Column 8 must
				// parse as an integer.
				if(dt.Rows.Count>0)//高级合并列
				{
					int i=0;
					dgData.Items[0].Cells[0].RowSpan =int.Parse(dgData.Items[0].Cells[8].Text);				
					
					for(i=1;i<dgData.Items.Count;i++)				
						if(dgData.Items[i].Cells[0].Text==dgData.Items[i-1].Cells[0].Text)						
							dgData.Items[i].Cells[0].Visible =false;						
						else						
							dgData.Items[i].Cells[0].RowSpan =int.Parse(dgData.Items[i].Cells[8].Text);
						
				}
		}
		#endregion
	}
}
