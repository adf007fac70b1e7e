/*
 * Shows thesis and degree data for the student named by the studentid query value on the fourth
 * tab. Its only handler is an exit button, so nothing is written back. Page_Load runs its whole
 * body on every request, rebinding the drop-downs and refilling the boxes on each postback. Two
 * records are read: an xj_dblwxxbDetails for the thesis fields and Student2's xjDetails for
 * degree, graduation and assignment fields. The exit button redirects only to a returnPage that
 * IsLocalReturn accepts.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using LogicLayer;
using GmisData;
using Belbedor.Common;

namespace Gmis.Student
{
	public class student_info4 : PageBase
	{
		protected System.Web.UI.WebControls.ImageButton cmdExit;
		protected System.Web.UI.WebControls.TextBox txtLWKSR;
		protected System.Web.UI.WebControls.TextBox txtLWJSR;
		protected System.Web.UI.WebControls.TextBox txtdbrq;
		protected System.Web.UI.WebControls.TextBox txtsqxwrq;
		protected System.Web.UI.WebControls.TextBox txtbyzh;
		protected System.Web.UI.WebControls.TextBox txtsyxwrq;
		protected System.Web.UI.WebControls.TextBox txtbysj;
		protected System.Web.UI.WebControls.TextBox txtxwzh;
		protected System.Web.UI.WebControls.TextBox txtlwtm;
		protected System.Web.UI.WebControls.TextBox txtlwksrq;
		protected System.Web.UI.WebControls.TextBox txtlwjzrq;
		protected System.Web.UI.WebControls.TextBox txtfpdwmc;
		protected System.Web.UI.WebControls.DropDownList drofpdwlb;
		protected System.Web.UI.WebControls.DropDownList drojsxyzt;
		protected System.Web.UI.WebControls.TextBox txtjsxyrq;
		protected System.Web.UI.WebControls.TextBox txtlwzy;
		protected System.Web.UI.WebControls.TextBox txtywztc;
		protected System.Web.UI.WebControls.TextBox txtywzy;
		protected System.Web.UI.WebControls.TextBox txtywlwtm;
		protected System.Web.UI.WebControls.TextBox txtlwztc;
		protected student_infotab student_infotab1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			student_infotab1.SetHotTab(4);
			PageCtrl.EnterCtrl(this,ts.IsNull(Request.QueryString["Action"],"").ToString());
			DropBind();
            xj_dblwxxb vv = new xj_dblwxxb();
			// An absent studentid is passed here as "0" but to Student2 below as an empty string.
			xj_dblwxxbDetails de = vv.GetDetails(ts.IsNull(Request.QueryString["studentid"],"0").ToString());

			Student2 w = new Student2();
			xjDetails de1 = w.GetDetails(ts.IsNull(Request.QueryString["studentid"],"").ToString());

			try
			{
				// Each date is reformatted inside its own try, so one empty or unparsable value
				// leaves only that box blank and the rest still load.
				txtdbrq.Text = DateTime.Parse(de.lwdbrq).ToString("yyyy-MM-dd");
			}
			catch{}
			txtbyzh.Text = de1.byzh;
			try
			{
                txtsqxwrq.Text = DateTime.Parse(de1.sqxwrq).ToString("yyyy-MM-dd");
			}
			catch{}
			try
			{
				txtsyxwrq.Text = DateTime.Parse(de1.sxwrq).ToString("yyyy-MM-dd");
			}
			catch{}
			try
			{
				txtbysj.Text = DateTime.Parse(de1.bysj).ToString("yyyy-MM-dd");
			}
			catch{}
			txtxwzh.Text = de1.xwzh ;
			txtlwtm.Text = de.lwtm ;
			try
			{
				// The thesis start and end dates keep only year and month, in the "yyyy年MM月"
				// pattern, while the other dates show the full yyyy-MM-dd.
				txtlwksrq.Text =  DateTime.Parse(de.lwksrq).ToString("yyyy年MM月");
			}
			catch{}
			try
			{
                txtlwjzrq.Text = DateTime.Parse(de.lwjsrq).ToString("yyyy年MM月");
			}
			catch{}
			PageCtrl.SetDrpValue(drojsxyzt,de1.jsxym);
			try
			{
				txtjsxyrq.Text = DateTime.Parse(de1.jsxyrq).ToString("yyyy-MM-dd");
			}
			catch{}
			txtlwztc.Text = de.lwztc;
			txtlwzy.Text = de.lwzy ;
			txtywlwtm.Text = de.ywlwtm ;
			txtywztc.Text = de.ywztc ;
			txtywzy.Text = de.ywzy ;
			txtfpdwmc.Text = de1.fpdw;
			PageCtrl.SetDrpValue(drofpdwlb,de1.fpdwlb);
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
			this.cmdExit.Click += new System.Web.UI.ImageClickEventHandler(this.cmdExit_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		private void DropBind()
		{
			DataSet ds;
			// drojsxyzt gets no blank first item, unlike drofpdwlb below, so when the query
			// returns rows one of them is always the selected item.
			ds = SqlData.ExecuteDataset(DbConfig.GetSetting(),System.Data.CommandType.Text,"select * from dm_jsxy");
			drojsxyzt.DataSource = ds;
			drojsxyzt.DataTextField = "jsxy";
			drojsxyzt.DataValueField = "jsxym";
			drojsxyzt.DataBind();
			ds = SqlData.ExecuteDataset(DbConfig.GetSetting(),System.Data.CommandType.Text,"select * from dm_dwlb");
			drofpdwlb.DataSource = ds;
			drofpdwlb.DataTextField = "dwlb";
			drofpdwlb.DataValueField = "dwlbm";
			drofpdwlb.DataBind();
			drofpdwlb.Items.Insert(0,new ListItem("--请选择--", ""));

		}

		private void cmdExit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(Request.QueryString["returnPage"] != null && IsLocalReturn(Request.QueryString["returnPage"]))
			{
				String stu = Request.QueryString["returnPage"].ToString();
				Response.Redirect(stu,true);
			}
			else
				Response.Write("<script language=javascript>window.close();</script>");
		}

		/// <summary>
		/// Accepts only a relative reference. Leading "//", "/\" or "\" are refused first, since
		/// browsers can read them as naming another host. IsWellFormedUriString with
		/// UriKind.Relative then rejects absolute URLs and malformed text. So
		/// "student_list.aspx?x=1" passes, while anything with a scheme fails.
		/// </summary>
		private static bool IsLocalReturn(string url)
		{
			if(url.StartsWith("//") || url.StartsWith("/\\") || url.StartsWith("\\"))
				return false;
			return Uri.IsWellFormedUriString(url, UriKind.Relative);
		}
	}
}
