/*
 * Points the eleven HyperLink fields at dskyInfo1.aspx through dskyInfo11.aspx, passing the dsbh
 * query value as id. The same assignment runs on every request, postbacks included, since
 * Page_Load has no postback check. Without a dsbh value, HyperLink1 to HyperLink10 get empty
 * targets instead.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using GmisData;
using LogicLayer;
namespace Gmis.Enrollment.dskyInfo
{
	/// <summary>
	/// dskyTree 的摘要说明。
	/// </summary>
	public class dskyTree : PageBase
	{
		protected System.Web.UI.WebControls.HyperLink HyperLink1;
		protected System.Web.UI.WebControls.HyperLink HyperLink2;
		protected System.Web.UI.WebControls.HyperLink HyperLink3;
		protected System.Web.UI.WebControls.HyperLink HyperLink4;
		protected System.Web.UI.WebControls.HyperLink HyperLink5;
		protected System.Web.UI.WebControls.HyperLink HyperLink6;
		protected System.Web.UI.WebControls.HyperLink HyperLink7;
		protected System.Web.UI.WebControls.HyperLink HyperLink8;
		protected System.Web.UI.WebControls.HyperLink HyperLink9;
		protected System.Web.UI.WebControls.HyperLink Hyperlink11;
		protected System.Web.UI.WebControls.HyperLink HyperLink10;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			string dsbh;
			dsbh=ts.IsNull(Request.QueryString["dsbh"],"").ToString();

			if (dsbh!="")
			{
                // For dsbh A01 the first link becomes dskyInfo1.aspx?id=A01, and each later link
                // differs only in its page number.
                HyperLink1.NavigateUrl = "dskyInfo1.aspx?id="+ dsbh;
                HyperLink2.NavigateUrl = "dskyInfo2.aspx?id="+ dsbh;
                HyperLink3.NavigateUrl = "dskyInfo3.aspx?id="+ dsbh;
                HyperLink4.NavigateUrl = "dskyInfo4.aspx?id="+ dsbh;
                HyperLink5.NavigateUrl = "dskyInfo5.aspx?id="+ dsbh;
                HyperLink6.NavigateUrl = "dskyInfo6.aspx?id="+ dsbh;
                HyperLink7.NavigateUrl = "dskyInfo7.aspx?id="+ dsbh;
                HyperLink8.NavigateUrl = "dskyInfo8.aspx?id="+ dsbh;
                HyperLink9.NavigateUrl = "dskyInfo9.aspx?id="+ dsbh;
                HyperLink10.NavigateUrl = "dskyInfo10.aspx?id="+ dsbh;
                Hyperlink11.NavigateUrl = "dskyInfo11.aspx?id="+ dsbh;
			}
			else
			{
				// Hyperlink11 is not set in this branch, so it keeps the NavigateUrl it already
				// had.
				HyperLink1.NavigateUrl ="";
                HyperLink2.NavigateUrl = "";
                HyperLink3.NavigateUrl = "";
                HyperLink4.NavigateUrl = "";
                HyperLink5.NavigateUrl = "";
                HyperLink6.NavigateUrl = "";
                HyperLink7.NavigateUrl = "";
                HyperLink8.NavigateUrl = "";
                HyperLink9.NavigateUrl = "";
                HyperLink10.NavigateUrl = "";

			}

		
		
		
		
		
		
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit, so Page_Load is attached before the Load
		/// event fires.
		/// </summary>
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
