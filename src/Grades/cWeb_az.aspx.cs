/*
 * Offers two buttons. One writes a script that opens cWeb_azym.aspx in a new window, and the other
 * redirects to xls_cjlr_bj.aspx.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Gmis.Grades
{
	/// <summary>
	/// cWeb_az 的摘要说明。
	/// </summary>
	public class cWeb_az : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Button btnqx;
		protected System.Web.UI.WebControls.Button btnazdykj;

		private void Page_Load(object sender, System.EventArgs e)
		{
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
			this.btnazdykj.Click += new System.EventHandler(this.btnazdykj_Click);
			this.btnqx.Click += new System.EventHandler(this.btnqx_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void btnazdykj_Click(object sender, System.EventArgs e)
		{
			string strAzym="cWeb_azym.aspx";
			// Response.Write puts the script tag ahead of the rendered page markup, and it runs
			// when the browser parses the response.
			Response.Write("<script language=javascript>window.open('"+strAzym+"')</script>");
		}

		private void btnqx_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("xls_cjlr_bj.aspx");
		}
	}
}
