/*
 * Turns the comma-separated student IDs that the graduation notice list stored in
 * Session["xlslxtzdprintid"] into StudentIds on every request; the protected fields are reachable
 * from the page's markup.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using LogicLayer;
using System.Text;
namespace Gmis.Graduation
{
	public class GraduationNoticePrintDetailPage : Belbedor.Common.PageBase
	{
		protected System.Text.StringBuilder OutputBuffer = new StringBuilder();
		protected LogicLayer.Student2 StudentRecord = new Student2();
		protected LogicLayer.xjDetails xjdetail;
		protected string[] StudentIds;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			StudentIds = Session["xlslxtzdprintid"] == null ? new string[0] : Session["xlslxtzdprintid"].ToString().Split(',');
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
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
