/*
 * Shows one py_pyfa_m row for editing and saves it back. On first load, Page_Load reads the row
 * matching the zydm, xslb, nd and yxsh query values, fills the text boxes from its columns and
 * points the exit link at a list page chosen by xslb. On postback, cmdAdd_Click builds a
 * py_pyfa_mDetails from the same query values plus the box contents, passes it to the pyfa
 * object's Update and redirects by xslb. The query string carries the row's key between the two
 * steps, and the boxes carry the edits.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using System.Data.SqlClient;
using Infragistics.WebUI.UltraWebGrid;
using Nsoft.Common;
using LogicLayer;

namespace Gmis.Scheduling
{
	public class pyfa_edit : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.TextBox txtmc;
		protected System.Web.UI.WebControls.TextBox txtpymb;
		protected System.Web.UI.WebControls.TextBox txtxsfl;
		protected System.Web.UI.WebControls.TextBox txtfabz;
		protected System.Web.UI.WebControls.TextBox txtzynr;
		protected System.Web.UI.WebControls.TextBox txtyjfx;
		protected System.Web.UI.WebControls.TextBox txtzsy;
		protected System.Web.UI.WebControls.TextBox txtbdsm;
		/// <summary>
		/// A new instance is made for each page request; only cmdAdd_Click uses it, to write the
		/// edits.
		/// </summary>
		LogicLayer.py_pyfa_m pyfa = new LogicLayer.py_pyfa_m();

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!Page.IsPostBack)
			{
				// The entry check runs with the Action query value before any data is read.
				PageCtrl.EnterCtrl(this,ts.IsNull(Request.QueryString["Action"],"").ToString());	//设置进入权限
				// The xslb query value feeds the xsfl column, the same mapping cmdAdd_Click uses
				// when it writes xsfl.
				string sqlStr="select * from py_pyfa_m where zydm=@zydm and xsfl=@xsfl and nd=@nd and yxsh=@yxsh";
				SqlParameter[] parms=new SqlParameter[]{
					new SqlParameter("@zydm",ts.IsNull(Request.QueryString["zydm"],"").ToString()),
					new SqlParameter("@xsfl",ts.IsNull(Request.QueryString["xslb"],"").ToString()),
					new SqlParameter("@nd",ts.IsNull(Request.QueryString["nd"],"").ToString()),
					new SqlParameter("@yxsh",ts.IsNull(Request.QueryString["yxsh"],"").ToString())
				};
				// Only the first row of the result fills the boxes.
				DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sqlStr,parms).Tables[0];
				txtxsfl.Text=Request.QueryString["xslbmc"].ToString();
				txtmc.Text=Request.QueryString["zymc"].ToString();
				txtyjfx.Text=ts.IsNull(dt.Rows[0]["yjfx"],"").ToString();
				txtzynr.Text=ts.IsNull(dt.Rows[0]["ZYNR"],"").ToString();
				txtzsy.Text=ts.IsNull(dt.Rows[0]["zsy"],"").ToString();
				txtpymb.Text=ts.IsNull(dt.Rows[0]["PYMB"],"").ToString();
				txtfabz.Text=ts.IsNull(dt.Rows[0]["FABZ"],"").ToString();
				txtbdsm.Text=ts.IsNull(dt.Rows[0]["bdsm"],"").ToString();
				// Any xslb value other than the six listed leaves NavigateUrl unchanged.
				if (ts.IsNull(Request.QueryString["xslb"],"").ToString()=="10"){
				lnkExit.NavigateUrl="pyfa_xls.aspx";
				}else if (ts.IsNull(Request.QueryString["xslb"],"").ToString()=="11"){
					lnkExit.NavigateUrl="DoctoralPlanPage.aspx";
				}else if (ts.IsNull(Request.QueryString["xslb"],"").ToString()=="12"){
					lnkExit.NavigateUrl="DualDegreePlanPage.aspx";
				}else if (ts.IsNull(Request.QueryString["xslb"],"").ToString()=="20"){
					lnkExit.NavigateUrl="pyfa_zyxws.aspx";
				}else if (ts.IsNull(Request.QueryString["xslb"],"").ToString()=="30"){
					lnkExit.NavigateUrl="EquivalentDegreePlanPage.aspx";
				}else if (ts.IsNull(Request.QueryString["xslb"],"").ToString()=="31"){
					lnkExit.NavigateUrl="EquivalentDoctoratePlans.aspx";
				}
			}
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
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			// Saving needs non-empty zydm, xslb and yxsh; otherwise the click writes nothing and
			// the page just re-renders. The nd value may be empty.
			if (ts.IsNull(Request.QueryString["zydm"],"").ToString()!=""&&ts.IsNull(Request.QueryString["xslb"],"").ToString()!=""&&ts.IsNull(Request.QueryString["yxsh"],"").ToString()!=""){
				LogicLayer.py_pyfa_mDetails p=new LogicLayer.py_pyfa_mDetails();
				p.zydm=Request.QueryString["zydm"].ToString();
				p.xsfl=Request.QueryString["xslb"].ToString();
				p.yjfx=txtyjfx.Text;
				p.ZYNR=txtzynr.Text;
				p.ZSY=txtzsy.Text;
				p.PYMB=txtpymb.Text;
				p.FABZ=txtfabz.Text;
				p.nd=ts.IsNull(Request.QueryString["nd"],"").ToString();
				p.bdsm=txtbdsm.Text;
				p.yxsh=Request.QueryString["yxsh"].ToString();
				// The key fields come from the same query string Page_Load read, so the row shown
				// is the row written as long as the URL is unchanged.
				pyfa.Update(p);
				// When xslbmc equals this fixed label, the same contents are written a second time
				// under xsfl 11. For example, xslb=10 with this label updates xsfl 10, then 11,
				// and redirects to DualDegreePlanPage.aspx.
				if (ts.IsNull(Request.QueryString["xslbmc"],"").ToString()=="硕博连读"){
					p.xsfl="11";
					pyfa.Update(p);
				}
				// These targets follow the exit link's choices, but xslb 12 has no branch here, so
				// for 12 the page re-renders after saving.
				if (ts.IsNull(Request.QueryString["xslb"],"").ToString()=="10"){
					if (ts.IsNull(Request.QueryString["xslbmc"],"").ToString()=="硕博连读")
						Response.Redirect("DualDegreePlanPage.aspx");
					else
						Response.Redirect("pyfa_xls.aspx");
				}else if (ts.IsNull(Request.QueryString["xslb"],"").ToString()=="11"){
					Response.Redirect("DoctoralPlanPage.aspx");
				}else if (ts.IsNull(Request.QueryString["xslb"],"").ToString()=="20"){
					Response.Redirect("pyfa_zyxws.aspx");
				}else if (ts.IsNull(Request.QueryString["xslb"],"").ToString()=="30"){
					Response.Redirect("EquivalentDegreePlanPage.aspx");
				}else if (ts.IsNull(Request.QueryString["xslb"],"").ToString()=="31"){
					Response.Redirect("EquivalentDoctoratePlans.aspx");
				}
			}
		}
	}
}
