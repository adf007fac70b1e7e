/*
 * Edits two texts of the applicant, yjfx in HTMLEditor1 and wcjjxm in CompletedProjectBox, kept as
 * one xk_bsdssqb_zyyjfx row per session user id. The first request stores the looked-up value in
 * ViewState["sid"] and fills both controls when it is non-empty. The save button adds or updates
 * the row and records a failure in saveFailed, so the save-and-exit button leaves the page only
 * after a successful save.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Gmis.DeclarationPages
{
	/// <summary>
	/// ResearchAnalysisPage 的摘要说明。
	/// </summary>
	public class ResearchAnalysisPage : Belbedor.Common.PageBase
	{
		protected System.Web.UI.WebControls.ImageButton Imagebutton1;
		protected System.Web.UI.WebControls.ImageButton cmdSaveExi;
		protected System.Web.UI.WebControls.ImageButton cmdExit;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected HTMLEditor HTMLEditor1;
		protected System.Web.UI.WebControls.TextBox CompletedProjectBox;
		protected bsdssqbTab bsdssqbTab1;
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			PageCtrl.EnterCtrl(this, ts.IsNull(Request.QueryString["Action"],"").ToString());			
			
			bsdssqbTab1.SetHotTab(3);


			if (!this.Page.IsPostBack)
			{
				DropBind();

				// The scalar result, with null treated as empty by IsNull below, decides whether a
				// stored row is loaded into the controls.
				this.ViewState["sid"] = (String)GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(),
					System.Data.CommandType.Text, "select * from xk_bsdssqb_zyyjfx where userid='"  +  ts.IsNull(Session["bsdssqbuserid"],"").ToString().Replace("'", "''") + "'");
				if  (ts.IsNull(this.ViewState["sid"],"").ToString() != "")
				{
					LogicLayer.xk_bsdssqb_zyyjfxDetails m_xk_bsdssqb_zyyjfxDetails = xk_bsdssqb_zyyjfx1.GetDetails(this.ViewState["sid"].ToString());
					HTMLEditor1.Text = m_xk_bsdssqb_zyyjfxDetails.yjfx;
					this.CompletedProjectBox.Text=m_xk_bsdssqb_zyyjfxDetails.wcjjxm;
				}
			}
		}
		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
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
			this.Imagebutton1.Click += new System.Web.UI.ImageClickEventHandler(this.Imagebutton1_Click);
			this.cmdSaveExi.Click += new System.Web.UI.ImageClickEventHandler(this.cmdSaveExi_Click);
			this.cmdExit.Click += new System.Web.UI.ImageClickEventHandler(this.cmdExit_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Imagebutton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			LogicLayer.xk_bsdssqb_zyyjfxDetails m_xk_bsdssqb_zyyjfxDetails=new LogicLayer.xk_bsdssqb_zyyjfxDetails();
			m_xk_bsdssqb_zyyjfxDetails.userid=ts.IsNull(Session["bsdssqbuserid"],"").ToString();
			m_xk_bsdssqb_zyyjfxDetails.yjfx=HTMLEditor1.Text;
			m_xk_bsdssqb_zyyjfxDetails.wcjjxm=CompletedProjectBox.Text;
			try
			{
				// ViewState keeps sid across postbacks. When it is empty, a row may since have
				// been added by an earlier save, so existence is checked again before choosing Add
				// or Update.
				if (ts.IsNull(this.ViewState["sid"],"").ToString() == "")
				{

					String sSqlUserID="select userid from xk_bsdssqb_zyyjfx where userid='"  +  ts.IsNull(Session["bsdssqbuserid"],"").ToString().Replace("'", "''") + "'";
					String sUserID=(String)GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(),
						System.Data.CommandType.Text, sSqlUserID);
					if  (ts.IsNull(sUserID,"").ToString() == "")
					this.xk_bsdssqb_zyyjfx1.Add(m_xk_bsdssqb_zyyjfxDetails);
                else
					this.xk_bsdssqb_zyyjfx1.Update(m_xk_bsdssqb_zyyjfxDetails);
				}
				else
					this.xk_bsdssqb_zyyjfx1.Update(m_xk_bsdssqb_zyyjfxDetails);
			}
			catch(Exception ex)
			{

				// The page object lives for one request, so saveFailed starts false on every
				// postback and reflects only this save.
				saveFailed = true;
				Response.Write("<script language=javascript>alert('保存出错!"+ts.StringToAlert(ex.Message)+"');</script>");
			}
			

		}

		private void cmdSaveExi_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Saves through the same handler, then stops on failure so the error alert shows
			// instead of a redirect.
			Imagebutton1_Click(sender,e);
			if (saveFailed)
				return;
            Session.Remove("bsdssqbuserid");
			Response.Redirect("../../index.aspx");
			
		}

		private void cmdExit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
            // Leaves without saving.
            Session.Remove("bsdssqbuserid");
            
			Response.Redirect("../../index.aspx");
		}

		LogicLayer.xk_bsdssqb_zyyjfx xk_bsdssqb_zyyjfx1 = new LogicLayer.xk_bsdssqb_zyyjfx();

		private bool saveFailed = false;

		private void DropBind()
		{
		
			
		}


	}
}
