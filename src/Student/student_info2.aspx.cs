/*
 * Edits one student record on the second tab of the student pages. The record is an existing
 * student named by the studentid query value, or a new one when that value is empty. On the first
 * request Page_Load fills the lookup drop-downs through DropBind, then copies the xjDetails
 * returned by Student2.GetDetails into the controls. The three buttons go through Save, which
 * rebuilds an xjDetails from the controls and either adds or updates it. Save reports an xh clash
 * through duplicateXh, which the click handlers read afterwards to decide whether to leave the
 * page.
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
	/// <summary>
	/// 学生信息管理
	/// </summary>
	public class student_info2 : PageBase
	{
		protected System.Web.UI.WebControls.TextBox txtxh;
		protected System.Web.UI.WebControls.TextBox txtxm;
		protected System.Web.UI.WebControls.TextBox txtjwzy;
		protected System.Web.UI.WebControls.TextBox txtlqlb;
		protected System.Web.UI.WebControls.ImageButton cmdExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.DropDownList droksly;
		protected System.Web.UI.WebControls.CheckBox chklxry;
		protected System.Web.UI.WebControls.CheckBox chkqf;
		protected System.Web.UI.WebControls.CheckBox chkwj;
		protected System.Web.UI.WebControls.CheckBox chkyd;
		protected System.Web.UI.WebControls.CheckBox chkwp;
		protected System.Web.UI.WebControls.DropDownList drorxqxl;
		protected System.Web.UI.WebControls.DropDownList drorxqxw;
		protected System.Web.UI.WebControls.TextBox txthxszy;
		protected System.Web.UI.WebControls.ImageButton cmdSaveExi;
		protected System.Web.UI.WebControls.ImageButton Imagebutton1;
		protected System.Web.UI.WebControls.DropDownList DropDownList1;
		protected System.Web.UI.WebControls.Label lblsfqf;
		protected System.Web.UI.WebControls.Label lblsfwj;
		protected System.Web.UI.WebControls.Label lblsfyd;
		protected System.Web.UI.WebControls.Label lblsfwp;
		protected System.Web.UI.WebControls.TextBox txthssxwzh;
		protected System.Web.UI.WebControls.DropDownList drohsszy;
		protected System.Web.UI.HtmlControls.HtmlTable tblzyxws;
		protected System.Web.UI.HtmlControls.HtmlTable tbltdxls;
		protected System.Web.UI.WebControls.DropDownList drohssyx;
		protected System.Web.UI.WebControls.Label status;
		protected System.Web.UI.WebControls.TextBox txtJTDZYB;
		protected System.Web.UI.WebControls.DropDownList drprxfs;
		protected System.Web.UI.WebControls.TextBox txtJTDZ;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txthxsrq;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtybyrq;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txthssxwrq;
		protected System.Web.UI.WebControls.DropDownList drpybyxx;
		protected System.Web.UI.WebControls.TextBox txtdwdz;
		protected System.Web.UI.WebControls.DropDownList drphxsxkml;
		protected System.Web.UI.WebControls.TextBox txtdwyzbm;
		protected System.Web.UI.WebControls.DropDownList drpxxfs;
		protected System.Web.UI.WebControls.TextBox txtzkzh;
		protected System.Web.UI.WebControls.TextBox txtgznx;
		protected System.Web.UI.WebControls.DropDownList drpxzzw;
		protected System.Web.UI.WebControls.DropDownList drpjszw;
		protected System.Web.UI.WebControls.DropDownList drphxsxwdw;
		protected System.Web.UI.WebControls.TextBox txtbkbyzh;
		protected System.Web.UI.WebControls.TextBox txtbkxwzh;
		protected System.Web.UI.WebControls.DropDownList drpxxdd;
		protected System.Web.UI.WebControls.DropDownList drpxz;
		protected student_infotab student_infotab1;
		/// <summary>
		/// Set to true by Save only when a new record's xh already exists. The button handlers
		/// check it after Save returns and stay on the page instead of redirecting away from the
		/// message. ASP.NET makes a new page object for each request, so it starts false on every
		/// postback.
		/// </summary>
		private bool duplicateXh;

		/// <summary>
		/// The tab marker and PageCtrl.EnterCtrl run on every request, but the controls are filled
		/// only on the first one. On a postback the values the user typed, carried in view state,
		/// are what Save reads.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			student_infotab1.SetHotTab(2);
			PageCtrl.EnterCtrl(this,ts.IsNull(Request.QueryString["Action"],"").ToString());
			if(!this.Page.IsPostBack)
			{
				// DropBind must run before the SetDrpValue calls below, because a stored code can
				// be selected only once the list holds an item with that value.
				this.DropBind();
				Student2 sv = new Student2();
				xjDetails de = sv.GetDetails(ts.IsNull(Request.QueryString["studentid"],"").ToString());
				txtxh.Text = de.xh;
				txtxm.Text = de.xm;
				PageCtrl.SetDrpValue(droksly,de.kslym);
				PageCtrl.SetDrpValue(drorxqxl,de.whcdm);
				txtJTDZYB.Text = de.jtdqm;
				txtJTDZ.Text = de.jtdz;
				txtbkbyzh.Text = de.bkbyzh;
				txtbkxwzh.Text = de.bkxwzh;
				PageCtrl.SetDrpValue(drprxfs,de.rxfsm);
				PageCtrl.SetDrpValue(drorxqxw,de.rxqxwm);
				PageCtrl.SetDrpValue(drphxsxkml,de.hxsxkmlm);
				PageCtrl.SetDrpValue(drpxxfs,de.xxfsm);
				txtdwyzbm.Text = de.gzdwym;
				txtzkzh.Text = de.zkzh;
				txtgznx.Text = de.gznx;
				PageCtrl.SetDrpValue(drpxzzw,de.gbzwm);
				PageCtrl.SetDrpValue(drpjszw,de.zyjszcm);
				PageCtrl.SetDrpValue(drphxsxwdw,de.sxsxwdwm);
				PageCtrl.SetDrpValue(drpxz,de.xz);
				PageCtrl.SetDrpValue(drpxxdd,de.xxdd);
				PageCtrl.SetDrpValue(drohssyx,de.hssyxm);
				PageCtrl.SetDrpValue(drohsszy,de.hsszym);
				txthssxwzh.Text = de.hssxwzh;
				try
				{
					// The stored date text is reformatted as yyyy-MM-dd. An empty or unparsable
					// value makes DateTime.Parse throw, the empty catch swallows it, and the box
					// stays blank instead of the page failing; the two dates below work the same
					// way.
					txthssxwrq.Text = DateTime.Parse(de.hssxwrq).ToString("yyyy-MM-dd");
				}
				catch{}
				PageCtrl.SetDrpValue(drpybyxx,de.ybyyxm);
				try
				{
					txtybyrq.Text = DateTime.Parse(de.ybyrq).ToString("yyyy-MM-dd");
				}
				catch{}
				txtdwdz.Text = de.gzdwtxdz;
				txthxszy.Text = de.hxszy;
				status.Text = de.status;
				try
				{
					txthxsrq.Text = DateTime.Parse(de.hxssj).ToString("yyyy-MM-dd");
				}
				catch{}
				// Only the string "1" checks a box; null, "0" or anything else leaves it
				// unchecked, matching the "1"/"0" that Save writes back.
				chkwp.Checked = (de.sfydwwp=="1");
				chklxry.Checked = (de.sflxry=="1");
				chkqf.Checked = (de.qfbj=="1");
				chkyd.Checked = (de.xjydbj=="1");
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
			this.Imagebutton1.Click += new System.Web.UI.ImageClickEventHandler(this.Imagebutton1_Click);
			this.cmdSaveExi.Click += new System.Web.UI.ImageClickEventHandler(this.cmdSaveExi_Click);
			this.cmdExit.Click += new System.Web.UI.ImageClickEventHandler(this.cmdExit_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		/// <summary>
		/// Each list is filled by running a query and binding the first table of the result, with
		/// one column as the shown text and another as the value. An item with an empty value is
		/// then inserted at index 0; it goes in after DataBind, so the binding does not clear it.
		/// Choosing it makes Save store an empty code.
		/// </summary>
		private void DropBind()
		{
			DataSet ds;
			ds = SqlData.ExecuteDataset(DbConfig.GetSetting(),System.Data.CommandType.Text,"select * from dm_xsly");
			droksly.DataSource = ds;
			droksly.DataTextField = "xsly";
			droksly.DataValueField = "xslym";
			droksly.DataBind();
			droksly.Items.Insert(0,new ListItem("--未选择--", ""));

			ds = SqlData.ExecuteDataset(DbConfig.GetSetting(),System.Data.CommandType.Text,"select * from dm_whcd");
			drorxqxl.DataSource = ds;
			drorxqxl.DataTextField = "whcd";
			drorxqxl.DataValueField = "whcdm";
			drorxqxl.DataBind();
			drorxqxl.Items.Insert(0,new ListItem("--未选择--", ""));

			ds = SqlData.ExecuteDataset(DbConfig.GetSetting(),System.Data.CommandType.Text,"select * from dm_zgxw");
			drorxqxw.DataSource = ds;
			drorxqxw.DataTextField = "xw";
			drorxqxw.DataValueField = "xwm";
			drorxqxw.DataBind();
			drorxqxw.Items.Insert(0,new ListItem("--未选择--", ""));

			ds = SqlData.ExecuteDataset(DbConfig.GetSetting(),System.Data.CommandType.Text,"select distinct zymc,jwzydm from v_zy order by jwzydm,zymc");
			drohsszy.DataSource = ds;
			drohsszy.DataTextField = "zymc";
			drohsszy.DataValueField = "jwzydm";
			drohsszy.DataBind();
			drohsszy.Items.Insert(0,new ListItem("--未选择--", ""));

			ds = SqlData.ExecuteDataset(DbConfig.GetSetting(),System.Data.CommandType.Text,"select * from dm_gdyxdw");
			drohssyx.DataSource = ds;
			drohssyx.DataTextField = "yxmc";
			drohssyx.DataValueField = "yxdm";
			drohssyx.DataBind();
			drohssyx.Items.Insert(0,new ListItem("--未选择--", ""));


			ds = SqlData.ExecuteDataset(DbConfig.GetSetting(),System.Data.CommandType.Text,"select * from dm_rxfs order by rxfsm");
			// Binding the first table's DefaultView shows the same rows as binding the DataSet,
			// which a DropDownList reads through its first table; order comes from the query.
			drprxfs.DataSource = ds.Tables[0].DefaultView;
			drprxfs.DataTextField = "rxfs";
			drprxfs.DataValueField = "rxfsm";
			drprxfs.DataBind();
			drprxfs.Items.Insert(0,new ListItem("--未选择--", ""));

			ds = SqlData.ExecuteDataset(DbConfig.GetSetting(),System.Data.CommandType.Text,"select jwzymc,jwzydm from xk_xwzydm order by jwzydm");
			drohsszy.DataSource = ds;
			drohsszy.DataTextField = "jwzymc";
			drohsszy.DataValueField = "jwzydm";
			drohsszy.DataBind();
			drohsszy.Items.Insert(0,new ListItem("--未选择--", ""));

			// The same dm_gdyxdw query feeds drpybyxx here and drphxsxwdw below, each with its own
			// result set and blank first item.
			ds = SqlData.ExecuteDataset(DbConfig.GetSetting(),System.Data.CommandType.Text,"select yxmc,yxdm from dm_gdyxdw order by yxdm");
			drpybyxx.DataSource = ds ;
			drpybyxx.DataTextField = "yxmc";
			drpybyxx.DataValueField = "yxdm";
			drpybyxx.DataBind();
			drpybyxx.Items.Insert(0,new ListItem("--未选择--", ""));

			ds = SqlData.ExecuteDataset(DbConfig.GetSetting(),System.Data.CommandType.Text,"select mlmc,mldm from xk_ml order by mlmc");
			drphxsxkml.DataSource = ds ;
			drphxsxkml.DataTextField = "mlmc";
			drphxsxkml.DataValueField = "mldm";
			drphxsxkml.DataBind();
			drphxsxkml.Items.Insert(0,new ListItem("--未选择--", ""));

			ds = SqlData.ExecuteDataset(DbConfig.GetSetting(),System.Data.CommandType.Text,"select xxfs,xxfsm from dm_xxfs");
			drpxxfs.DataSource = ds ;
			drpxxfs.DataTextField = "xxfs";
			drpxxfs.DataValueField = "xxfsm";
			drpxxfs.DataBind();
			drpxxfs.Items.Insert(0,new ListItem("--未选择--", ""));

			ds = SqlData.ExecuteDataset(DbConfig.GetSetting(),System.Data.CommandType.Text,"select gbzwjb,gbzwjbm from dm_gbzwjb");
			drpxzzw.DataSource = ds;
			drpxzzw.DataTextField = "gbzwjb";
			drpxzzw.DataValueField = "gbzwjbm";
			drpxzzw.DataBind();
			drpxzzw.Items.Insert(0,new ListItem("--未选择--", ""));

			ds = SqlData.ExecuteDataset(DbConfig.GetSetting(),System.Data.CommandType.Text,"select * from dm_zyjszw");
			drpjszw.DataSource = ds;
			drpjszw.DataTextField = "zyjszw";
			drpjszw.DataValueField = "zyjszwm";
			drpjszw.DataBind();
			drpjszw.Items.Insert(0,new ListItem("--未选择--", ""));

			ds = SqlData.ExecuteDataset(DbConfig.GetSetting(),System.Data.CommandType.Text,"select yxmc,yxdm from dm_gdyxdw order by yxdm");
			drphxsxwdw.DataSource = ds ;
			drphxsxwdw.DataTextField = "yxmc";
			drphxsxwdw.DataValueField = "yxdm";
			drphxsxwdw.DataBind();
			drphxsxwdw.Items.Insert(0,new ListItem("--未选择--", ""));

			ds = SqlData.ExecuteDataset(DbConfig.GetSetting(),System.Data.CommandType.Text,"select dm,dmmc from dm_xxdd");
			drpxxdd.DataSource = ds;
			drpxxdd.DataTextField = "dmmc";
			drpxxdd.DataValueField = "dm";
			drpxxdd.DataBind();
			// This list's empty first item uses different prompt text from the others but still
			// has an empty value.
			drpxxdd.Items.Insert(0,new ListItem("--请选择--", ""));
		}

		/// <summary>
		/// Goes to returnPage when it is present and passes IsLocalUrl, otherwise writes a script
		/// that closes the window. cmdSaveExi_Click also reaches this after a save without a clash.
		/// </summary>
		private void cmdExit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(Request.QueryString["returnPage"] != null && IsLocalUrl(Request.QueryString["returnPage"].ToString()))
			{
				String stu = Request.QueryString["returnPage"].ToString();
				Response.Redirect(stu,true);
			}
			else
				Response.Write("<script language=javascript>window.close();</script>");
		}

		/// <summary>
		/// Resolves url against the current request URL and calls it local when the authority (host
		/// and port) matches. A relative path such as list.aspx?page=2 takes the current authority
		/// and passes. An absolute or scheme-relative URL naming another host or port fails. Text
		/// that cannot form a URI throws UriFormatException, which becomes false.
		/// </summary>
		private bool IsLocalUrl(string url)
		{
			try
			{
				return new Uri(Request.Url, url).Authority == Request.Url.Authority;
			}
			catch(UriFormatException)
			{
				return false;
			}
		}

		/// <summary>
		/// Saves, then for a new record with no clash moves to student_info1.aspx with studentid
		/// set to the entered xh, appending what commons.getUrlAppData returns for this request and
		/// the name studentid. When editing an existing student it stays here.
		/// </summary>
		private void Imagebutton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.Save();
			if(!this.duplicateXh && ts.IsNull(Request.QueryString["studentid"],"").ToString()=="")
				Response.Redirect("student_info1.aspx?studentid="+this.txtxh.Text+"&"+commons.getUrlAppData(Request,"studentid"));
		}
		/// <summary>
		/// With an empty studentid it starts from a fresh xjDetails. Otherwise it loads the stored
		/// record first, so any field this form does not set goes back to Update with the value
		/// GetDetails returned.
		/// </summary>
		private void Save()
		{
			xjDetails de;
			if(ts.IsNull(Request.QueryString["studentid"],"").ToString()=="")
				de = new xjDetails();
			else
			{
				Student2 vv1 = new Student2();
				de = vv1.GetDetails(ts.IsNull(Request.QueryString["studentid"],"").ToString());
			}
			de.xh = txtxh.Text;
			de.xm = txtxm.Text;
			de.kslym = droksly.SelectedValue;
			de.whcdm = drorxqxl.SelectedValue;
			de.rxqxwm = drorxqxw.SelectedValue;
			// Both the shown text and the code of the chosen item are stored. With the blank first
			// item chosen, that gives its prompt text and an empty code.
			de.ybyyx = drpybyxx.SelectedItem.Text;
			de.ybyyxm = drpybyxx.SelectedValue;
			de.ybyrq = txtybyrq.Text;
			de.jtdqm = txtJTDZYB.Text;
			de.jtdz = txtJTDZ.Text;
			de.rxfsm = drprxfs.SelectedValue;
			de.gzdwtxdz = txtdwdz.Text;
			de.hxszy = txthxszy.Text;
			de.hxssj = txthxsrq.Text;
			// Check boxes are written as "1" or "0", the strings Page_Load compares with.
			de.sfydwwp = chkwp.Checked?"1":"0";
			de.sflxry = chklxry.Checked?"1":"0";
			de.qfbj = chkqf.Checked?"1":"0";
			de.xjydbj = chkyd.Checked?"1":"0";
			de.hxsxkmlm = drphxsxkml.SelectedValue;

			de.xxfsm = drpxxfs.SelectedValue;
			de.gzdwym = txtdwyzbm.Text;
			de.zkzh = txtzkzh.Text;
			de.gznx = txtgznx.Text;
			de.gbzwm = drpxzzw.SelectedValue;
			de.zyjszcm = drpjszw.SelectedValue;
			de.sxsxwdwm = drphxsxwdw.SelectedValue;
			de.hssyxm = drohssyx.SelectedValue;
			de.hsszym = drohsszy.SelectedValue;
			de.hssxwzh = txthssxwzh.Text;
			de.hssxwrq =txthssxwrq.Text;
			de.status = status.Text;
			// Only these two numbers are trimmed; every other text box is stored as typed.
			de.bkbyzh = txtbkbyzh.Text.Trim();
			de.bkxwzh = txtbkxwzh.Text.Trim();

			de.xz = drpxz.SelectedValue;
			de.xxdd = drpxxdd.SelectedValue;
			// For a new record the entered xh is looked up first. A result whose xh is not null
			// counts as existing: the message is shown, duplicateXh is set, and nothing is
			// written.
			if(ts.IsNull(Request.QueryString["studentid"],"").ToString()=="")
			{
				Student2 vv1 = new Student2();
				xjDetails vv2 = vv1.GetDetails(de.xh);
				if(vv2.xh!=null)
				{
					PageCtrl.ShowMessage(this,"已存在该学号,请重新输入!");
					this.duplicateXh = true;
				}
				else
				{
					Student2 vv = new Student2();
					vv.Add(de);
				}
			}
			else
			{
				Student2 vv = new Student2();
				// Existing record: Update receives the object loaded above with the form's values
				// laid over it, and duplicateXh stays false.
				vv.Update(de);
			}
		}

		/// <summary>
		/// Saves, then runs the same exit logic as cmdExit_Click unless Save found the entered xh
		/// already taken for a new record.
		/// </summary>
		private void cmdSaveExi_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.Save();
			if(!this.duplicateXh)
				this.cmdExit_Click(sender,e);
		}


	}
}
