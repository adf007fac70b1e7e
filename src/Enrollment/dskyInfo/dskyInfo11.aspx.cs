/*
 * Edits the dsjl text of the record that RecordDao returns for the id query-string value, using an
 * HTML editor control. On the first request the editor is filled from that record. On save the
 * handler reloads the record, replaces only dsjl and writes it back, so the other fields keep
 * their loaded values.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Belbedor.Common;
using LogicLayer;
using GmisData;
using System.Data.SqlClient;

namespace Gmis.Enrollment.dskyInfo
{
	/// <summary>
	/// dskyInfo11 的摘要说明。
	/// </summary>
	public class dskyInfo11 : PageBase
	{
		protected System.Web.UI.WebControls.ImageButton Imagebutton1;
		protected System.Web.UI.WebControls.ImageButton cmdSaveExi;
		protected System.Web.UI.WebControls.ImageButton cmdExit;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected HTMLEditor ContentEditor;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!IsPostBack)//第一次调用页面时进入,避免重复操作
			{
				XK_DSXXDetails details=_xkdsxx.GetDetailsk(ts.IsNull(Request.QueryString["id"],"").ToString() );
				ContentEditor.Text=details.dsjl;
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
			this.cmdSaveExi.Click += new System.Web.UI.ImageClickEventHandler(this.cmdSaveExi_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		

		private void cmdSaveExi_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//保存并退出按钮事件
			XK_DSXXDetails Details=_xkdsxx.GetDetailsk(ts.IsNull(Request.QueryString["id"],"").ToString() );
			Details.dsjl=ContentEditor.Text;
			try
			{
				// A non-empty id leads to Update and an empty one to Add. Any exception is caught
				// and shown as an alert, with its message passed through ts.StringToAlert before
				// it goes into the script.
				if(ts.IsNull(Request.QueryString["id"],"").ToString()!="")
					_xkdsxx.Update(Details);
				else
					_xkdsxx.Add(Details);
				
                PageCtrl.ShowMessage1(this, "保存成功！");
			}
			catch (Exception ee)
			{
				Response.Write("<script language=javascript>alert('保存出错!"+ts.StringToAlert(ee.Message)+"');</script>");	
			}
		}

		/// <summary>
		/// A single RecordDao is created for each page instance and is used by both Page_Load and
		/// the save handler.
		/// </summary>
		LogicLayer.RecordDao _xkdsxx=new RecordDao();
	}
}
