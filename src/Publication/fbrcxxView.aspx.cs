/*
 * Shows one PublishInfo record fetched by LogicLayer.PublishInfo.GetDetails with the id from the
 * query string, copying its fields into the page controls on the first request only; postbacks
 * leave the controls as they are.
 */
using GmisData;
using LogicLayer;
using Nsoft.Common;
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Gmis.Publication
{
	/// <summary>
	/// fbrcxxView 的摘要说明。
	/// </summary>
	public class fbrcxxView : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox txtbt;
		protected System.Web.UI.WebControls.TextBox txtid;
        protected System.Web.UI.WebControls.TextBox txtfbdw;
		protected System.Web.UI.WebControls.TextBox txtfj;
		protected System.Web.UI.WebControls.HyperLink linkfj;
		protected System.Web.UI.WebControls.TextBox txtfbrq;
		protected System.Web.UI.WebControls.Label lblnr;
        protected System.Web.UI.WebControls.TextBox txtJZRQ;

        private Tools ts = new Tools();
        private LogicLayer.PublishInfo _publisthinfo = new LogicLayer.PublishInfo();

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
            if (!Page.IsPostBack)
            {
                LogicLayer.PublishInfoDetails details = _publisthinfo.GetDetails(ts.IsNull(Request.QueryString["id"], "").ToString());
                txtid.Text = details.ID;
                txtbt.Text = details.BT;
                txtfbdw.Text = details.FBDW;
                txtfbrq.Text = details.FBRQ;
                txtJZRQ.Text = details.JZRQ;
                lblnr.Text = details.XXNR;
                // With no attachment name, both link URL and text stay empty; otherwise the link
                // points into the relative UploadFiles folder and the text carries the
                // HTML-encoded file name, since HyperLink text is rendered as given.
                linkfj.NavigateUrl = details.FJ == "" ? "" : "UploadFiles/" + details.FJ;
                linkfj.Text = details.FJ == "" ? "" : "点击查看附件:" + HttpUtility.HtmlEncode(details.FJ);
                txtfj.Text = details.FJ;
            }
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit so Page_Load is attached before the Load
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
