/*
 * Shows the p_dsjfcx_talraro result for one year and one department in a grid, then merges
 * repeated leading cells so that each group reads as one block. Page_Load does the work only on
 * the first request: it binds, then sets a title from the department name looked up in py_xs plus
 * the year. BindData takes the department from the session before the query string and recovers
 * from an out-of-range page index. It then sets row spans from the group size held in column 8.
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
	/// jfcx_talraro_dy 的摘要说明。
	/// </summary>
	public class jfcx_talraro_dy : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.Label Label1;
		/// <summary>
		/// Holds the procedure result; BindData fills it and then reads it for the record count and
		/// the merge check.
		/// </summary>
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
			// Postbacks restore the grid from view state, so the query, title lookup and merge run
			// only once per visit.
			if (!Page.IsPostBack)
			{
				BindData();
				//添加动态标题
				Label1.Text=HttpUtility.HtmlEncode(PageCtrl.ExecuteScalar("select xsmc from py_xs where xsbh='" +Request.QueryString["yxsh"].ToString().Replace("'","''") +"'").ToString() +"("+ Request.QueryString["nd"].ToString()+"年)");		
			}
		}
		#endregion
		#region BindData
		private void BindData()
		{
            SqlParameter[] parm=new SqlParameter[2];
            parm[0]=new SqlParameter("@nd",SqlDbType.NVarChar);
            parm[1]=new SqlParameter("@yxsh",SqlDbType.NVarChar);
            parm[0].Value=Request.QueryString["nd"].ToString();
            if(Session["Gmis_LoginUserYx"].ToString() !="")
                parm[1].Value=Session["Gmis_LoginUserYx"].ToString();
            else
                parm[1].Value=Request.QueryString["yxsh"].ToString();
			// Runs p_dsjfcx_talraro for the year taken from the query string and the department of a
			// user tied to one, else the query string's; a missing nd key throws before any query runs.
			dt=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.StoredProcedure, "p_dsjfcx_talraro",parm).Tables [0];
			lblNum.Text ="信息列表（共："+dt.Rows.Count.ToString()+"条记录）";
			dgData.DataSource =dt.DefaultView;
			// DataBind throws when CurrentPageIndex is past the last page; the catch moves to the
			// last page and binds again.
			try
			{
				dgData.DataBind ();
			}
			catch
			{
				dgData.CurrentPageIndex =dgData.PageCount-1;   //修改页数
				dgData.DataBind ();
			}			
				// The first row of each group must hold its group size in column 8 as integer
				// text. Example: column 0 reads A, A, B and column 8 reads 2, 2, 1. Item 0 then
				// spans 2 rows in columns 0 and 6, item 1 hides both cells, and item 2 spans 1.
				if(dt.Rows.Count>0)//高级合并列
				{
					int i=0;
					dgData.Items[0].Cells[0].RowSpan =int.Parse(dgData.Items[0].Cells[8].Text);				
					dgData.Items[0].Cells[6].RowSpan =int.Parse(dgData.Items[0].Cells[8].Text);	

					// Items holds only the rows on the current grid page, and each row is compared
					// only with the one before it.
					for(i=1;i<dgData.Items.Count;i++)				
						if(dgData.Items[i].Cells[0].Text==dgData.Items[i-1].Cells[0].Text)
						{
							dgData.Items[i].Cells[0].Visible =false;
							dgData.Items[i].Cells[6].Visible =false;
						}
						else
						{
							dgData.Items[i].Cells[0].RowSpan =int.Parse(dgData.Items[i].Cells[8].Text);
							dgData.Items[i].Cells[6].RowSpan =int.Parse(dgData.Items[i].Cells[8].Text);
						}
				}
		}
		#endregion
	}
}
