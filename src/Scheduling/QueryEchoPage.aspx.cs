/*
 * On every request, including postbacks, copies the cc query-string parameter into TextBox1 when
 * it is present and not empty; otherwise the box keeps its own text.
 */
using GmisData;
using Nsoft.Common;
using System;
using System.Web.UI.WebControls;
namespace Gmis.Scheduling
{
	public class QueryEchoPage : PageBase
	{
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox TextBox1;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			if ((ts.IsNull(this.Request.QueryString["cc"],"")).ToString()!="")
					TextBox1.Text =this.Request.QueryString["cc"].ToString();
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
