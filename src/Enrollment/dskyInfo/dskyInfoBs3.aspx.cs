/*
 * Edits one record per user in xk_bsdssqb_zyyjfx: the content of an HTML editor plus one text box.
 * On the first request, both are loaded from LogicLayer.xk_bsdssqb_zyyjfx, and either save button
 * writes them back. Saving first checks whether a row for the id already exists and picks Add or
 * Update from that, so the first save creates the record and later saves overwrite it.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using LogicLayer;
using GmisData;
using Nsoft.Common;
using Infragistics.WebUI.UltraWebGrid;

namespace Gmis.Enrollment.dskyInfo
{
	/// <summary>
	///		dskyInfoBs3 的摘要说明。
	/// </summary>
	public class dskyInfoBs3 : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.ImageButton Imagebutton1;
		protected HTMLEditor HTMLEditor1;
		protected System.Web.UI.WebControls.ImageButton cmdSaveExi;
		protected System.Web.UI.WebControls.ImageButton cmdExit;
		/// <summary>
		/// One instance serves both the load in Page_Load and the save in Imagebutton1_Click; it is
		/// created with each page object.
		/// </summary>
		LogicLayer.xk_bsdssqb_zyyjfx xk_bsdssqb_zyyjfx1 = new LogicLayer.xk_bsdssqb_zyyjfx();
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.TextBox txtwcjjxm;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			PageCtrl.EnterCtrl(this,((ts.IsNull(Request.QueryString["Action"],""))).ToString());
			//判断是否第一次载入本页
			if (!this.IsPostBack ) {
				// With no id in the query string, nothing is loaded and both fields stay empty.
				if(ts.IsNull(Request.QueryString["id"],"").ToString() !="")
				{//如果ID不为空，则进行查询，并绑定
					LogicLayer.xk_bsdssqb_zyyjfxDetails xk_bsdssqb_zyyjfxDt=xk_bsdssqb_zyyjfx1.GetDetails(ts.IsNull(Request.QueryString["id"],"").ToString());
					HTMLEditor1.Text = xk_bsdssqb_zyyjfxDt.yjfx; 
					txtwcjjxm.Text=xk_bsdssqb_zyyjfxDt.wcjjxm;
				}
				
			}
		}
		/// <summary>
		/// 引发 Init 事件。
		/// </summary>
		/// <param name="e">事件数据。</param>
		protected override void OnInit(EventArgs e)
		{			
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

		private void Imagebutton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//初始化xk_bsdssqb_zyyjfxDetails类
			LogicLayer.xk_bsdssqb_zyyjfxDetails xk_bsdssqb_zyyjfxDt=new LogicLayer.xk_bsdssqb_zyyjfxDetails();

			// The record is keyed by the query-string id, the same value used in the existence
			// check below.
			xk_bsdssqb_zyyjfxDt.userid=ts.IsNull(Request.QueryString["id"],"").ToString();
			xk_bsdssqb_zyyjfxDt.yjfx=HTMLEditor1.Text;
			xk_bsdssqb_zyyjfxDt.wcjjxm=txtwcjjxm.Text;
			try
			{//判断是增加还是编辑数据
				string sql1="select userid from xk_bsdssqb_zyyjfx where userid='" + ts.IsNull(Request.QueryString["id"],"").ToString().Replace("'","''")+ "'";
				// The query returns the stored userid when a row exists for this id, and
				// ExecuteScalar returns null when none does; the check below picks Add for an
				// empty result and Update otherwise.
				string id1 = (string)SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text, sql1);			
				if(ts.IsNull(id1,"").ToString()=="")
					xk_bsdssqb_zyyjfx1.Add(xk_bsdssqb_zyyjfxDt);
				else
					xk_bsdssqb_zyyjfx1.Update(xk_bsdssqb_zyyjfxDt);
			}
			catch(Exception ex)
			{
				//显示错误信息
				Response.Write("<script language=javascript>alert('保存出错!" + ts.StringToAlert(ex.Message) +"');</script>");
			}			
		}

		private void cmdSaveExi_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Runs the same save as Imagebutton1, including the Add-or-Update choice and the error
			// alert.
			Imagebutton1_Click(sender,e);
		}

		private void cmdExit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Leaves the page without saving.
			Response.Redirect("../../index.aspx");
		}		
	}
}
