/*
 * Query page for course teaching workload by year and department, and the launcher for its print
 * view. The first request only fills the department list; the grid stays empty until the query
 * button validates the year and calls BindData. Both BindData and kcjx_talraro_dy call p_kcjx_tdxy
 * and send "%" for a blank department. The print link passes the current year text and department
 * to kcjx_talraro_dy in a new window.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

using Nsoft.Common;
using GmisData;

namespace Gmis.Enrollment
{
	/// <summary>
	/// kcjx_tdxy 的摘要说明。
	/// </summary>
	public class kcjx_tdxy : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.TextBox txtnd;
		protected System.Web.UI.WebControls.LinkButton linkPrint;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.DropDownList drpyx;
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
			this.linkPrint.Click += new System.EventHandler(this.linkPrint_Click);
			this.cmdQuery.ServerClick += new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		#region 页面加载
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
			{
				BindYx();
			}
		}
		#endregion
		#region 绑定系
		private void BindYx()
		{
			// "1=1" lets the optional department filter be appended with a plain " and ".
			string strSql=" select * from py_xs where 1=1 ";
			// A user tied to a department sees only the departments whose xsbh matches the session
			// value.
			if(Session ["Gmis_LoginUserYx"].ToString() !="")
				strSql=strSql+ " and xsbh like '" + Session ["Gmis_LoginUserYx"].ToString().Replace("'","''") + "' ";
			
			strSql=strSql+" order by xsbh";
			
			//系下拉框
			drpyx.DataSource =SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strSql).Tables [0].DefaultView;
			drpyx.DataTextField ="xsmc";
			drpyx.DataValueField ="xsbh";
			drpyx.DataBind();
			// Only users with no session department get the blank "--请选择--" item with value "",
			// which BindData turns into "%".
			if(Session ["Gmis_LoginUserYx"].ToString()=="")
				drpyx.Items.Insert(0, new ListItem ("--请选择--",""));
		}
		#endregion 
		
		#region BindData
		private void BindData()
		{
            SqlParameter[] parm=new SqlParameter[2];
            parm[0]=new SqlParameter("@nd",SqlDbType.NVarChar);
            parm[1]=new SqlParameter("@yxsh",SqlDbType.NVarChar);
            parm[0].Value=txtnd.Text.Trim();
            // Example: the blank item sends "%", and a chosen department sends its xsbh.
            if(drpyx.SelectedValue !="")
                parm[1].Value=drpyx.SelectedValue;
                else
                parm[1].Value="%";
			dt=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.StoredProcedure, "p_kcjx_tdxy",parm).Tables [0];
			lblNum.Text ="信息列表（共："+dt.Rows.Count.ToString()+"条记录）";
			dgData.DataSource =dt.DefaultView;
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
		#region 按查询框内容刷新
		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			try
			{
				// The parse only tests the text. "2005" passes, while "2005年" or an empty box
				// fails and stops before any query runs.
				int i=int.Parse(txtnd.Text.Trim());	
			}
			catch
			{
				PageCtrl.ShowMessage(this, "请输入正确的年度格式 如：2005");return;
			}			
				
			BindData();
		}
		#endregion
		#region 打开统计页面
		private void linkPrint_Click(object sender, System.EventArgs e)
		{
			// Only an empty box is rejected here; the integer check of the query button is not
			// applied before opening the print view.
			if(txtnd.Text =="")
			{
				PageCtrl.ShowMessage(this, "请输入年度");return;
			}
			else
			{
				// Both values are URL-encoded and apostrophes become %27, so they cannot end the
				// JavaScript string literal. An empty department arrives as yxsh=, which
				// kcjx_talraro_dy turns into "%".
				Page.RegisterStartupScript("1", "<script language=javascript>window.open('kcjx_talraro_dy.aspx?nd=" +HttpUtility.UrlEncode(txtnd.Text).Replace("'","%27") + "&yxsh=" +HttpUtility.UrlEncode(drpyx.SelectedValue).Replace("'","%27") + "')</script>"); 
			}
		}
		#endregion
	}
}
