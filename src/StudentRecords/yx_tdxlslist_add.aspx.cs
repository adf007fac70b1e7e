/*
 * An ASP.NET Web Forms page that creates or edits an xjDetails record. On the first request it
 * fills the drop-downs from lookup tables. When a studentid query value is present, it loads that
 * record through Student2.GetDetails and puts its values into the controls. The fields xsfl and
 * sql_zy pass the first character of the record's xsfl between BindDrop, Page_Load and
 * droyx_SelectedIndexChanged, and that character decides which table drozy is filled from. Save
 * copies the controls into an xjDetails and calls Student2.Add or Update, and its saved flag tells
 * cmdSaveExi_Click whether to redirect. A separate handler stores an uploaded photo as
 * ../studentphoto/<txtxh>.jpg, and Page_Load shows the file from that same path.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.IO;
using Nsoft.Common;
using GmisData;
using LogicLayer;

namespace Gmis.StudentRecords
{
	/// <summary>
	/// The framework assigns the protected control fields below from the .aspx markup by matching
	/// control IDs, and InitializeComponent attaches the event handlers to them.
	/// </summary>
	public class yx_tdxlslist_add : PageBase
	{
		#region 页面变量声明
		protected System.Web.UI.WebControls.TextBox txtxh;
		protected System.Web.UI.WebControls.TextBox txtxm;
		protected System.Web.UI.WebControls.TextBox txtsfzh;
		protected System.Web.UI.WebControls.TextBox txtjg;
		protected System.Web.UI.WebControls.TextBox txtcsrq;
		protected System.Web.UI.WebControls.ImageButton cmdExit;
		protected System.Web.UI.WebControls.Image imgPhoto;
		protected System.Web.UI.WebControls.TextBox txtJTDZYB;
		protected System.Web.UI.WebControls.TextBox txtJTDZ;
		protected System.Web.UI.WebControls.LinkButton LinkButton1;
		protected System.Web.UI.HtmlControls.HtmlInputFile file1;
		protected System.Web.UI.WebControls.ImageButton Imagebutton1;
		protected System.Web.UI.WebControls.ImageButton cmdSaveExi;
		protected System.Web.UI.WebControls.DropDownList drpzzmm;
		protected System.Web.UI.WebControls.DropDownList drpmz;
		protected System.Web.UI.WebControls.DropDownList drphyzk;
		protected System.Web.UI.WebControls.DropDownList drpgb;
		protected System.Web.UI.WebControls.DropDownList drprxfs;
		protected System.Web.UI.WebControls.ValidationSummary valSum;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.TextBox txtBZ;
		protected System.Web.UI.WebControls.DropDownList droyx;
		protected System.Web.UI.WebControls.DropDownList drozy;
		protected System.Web.UI.WebControls.DropDownList drods;
		protected System.Web.UI.WebControls.DropDownList droxslb;
		protected System.Web.UI.WebControls.DropDownList dropylb;
		protected System.Web.UI.WebControls.TextBox txtrxrq;
		protected System.Web.UI.WebControls.DropDownList droxwlx;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
		protected System.Web.UI.WebControls.DropDownList droxb;
		protected System.Web.UI.WebControls.TextBox txtrdrq;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator4;
		#endregion

		#region 全局变量声明
		/// <summary>
		/// Holds the query used to fill drozy. It is set only when the xsfl character is "1", "3"
		/// or "2", so any other character leaves the previous value, and on a fresh page instance
		/// that value is null.
		/// </summary>
		protected string sql_zy;
		/// <summary>
		/// Instance fields are rebuilt on every request and are not kept across postbacks, which is
		/// why each handler that needs xsfl computes it again.
		/// </summary>
		protected string xsfl;
		#endregion

		/// <summary>
		/// The status label's Text is restored on postback, so the edit branch of Save can write
		/// back the status that was loaded on the first request.
		/// </summary>
		protected System.Web.UI.WebControls.Label status;
		protected System.Web.UI.WebControls.TextBox txtybyrq;
		protected System.Web.UI.WebControls.TextBox txtybyxx;
		protected System.Web.UI.WebControls.TextBox txtlxfs;
		protected System.Web.UI.WebControls.TextBox txtgzdw;
		protected System.Web.UI.WebControls.TextBox txthxsrq;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator2;
		protected static string xsbh;
		/// <summary>
		/// False at the start of each request. It becomes true only after Student2.Add or Update
		/// has run in Save.
		/// </summary>
		private bool saved;

		#region 页面事件区
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!this.Page.IsPostBack)
			{
				// Passes the Action query value, or "" when it is absent.
				PageCtrl.EnterCtrl(this, ts.IsNull(Request.QueryString["Action"], "").ToString());

				//初始化下拉菜单
				BindDrop();
				// Replaces the single character that BindDrop stored with the full query value.
				// The code below takes Substring(0,1) again, so "21" and "2" give the same filter.
				xsfl = ts.IsNull(Request.QueryString["xsfl"], "").ToString();
				
				// Rebinds droxslb and droxwlx to only the rows whose xsfl starts with that
				// character, replacing the full lists from BindDrop. The rebound droxwlx no longer
				// has the placeholder item that BindDrop inserted.
				if (xsfl != "" && ts.IsNull(xsfl.Substring(0,1), "").ToString()!="")
				{
					droxslb.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from dm_xslb where left(xsfl,1)='"+SqlText(xsfl.Substring(0,1))+"'");
					droxslb.DataTextField = "xslb";
					droxslb.DataValueField = "xslbm";
					droxslb.DataBind();
						
					droxwlx.DataSource =SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, "select xwlxm,xwlx from dm_xwlx where xwlxm in (select xwlx from dm_xslb where left(xsfl,1)='"+SqlText(xsfl.Substring(0,1))+"')").Tables[0].DefaultView;
					droxwlx.DataTextField = "xwlx";
					droxwlx.DataValueField = "xwlxm";
					droxwlx.DataBind();


				}
				// A non-empty studentid means edit mode. Without it, the form stays blank for a
				// new record.
				if (ts.IsNull(Request.QueryString["studentid"], "").ToString() != "") //修改
				{

					xjDetails adType = new Student2().GetDetails(ts.IsNull(Request.QueryString["studentid"], "").ToString());
					if (ts.IsNull(adType.xsfl.Substring(0,1), "").ToString() !="")
					{
						droxslb.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from dm_xslb where left(xsfl,1)='"+adType.xsfl.Substring(0,1)+"'");
						droxslb.DataTextField = "xslb";
						droxslb.DataValueField = "xslbm";
						droxslb.DataBind();
						droxwlx.DataSource =SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, "select xwlxm,xwlx from dm_xwlx where xwlxm in (select xwlx from dm_xslb where left(xsfl,1)='"+adType.xsfl.Substring(0,1)+"')").Tables[0].DefaultView;
						droxwlx.DataTextField = "xwlx";
						droxwlx.DataValueField = "xwlxm";
						droxwlx.DataBind();

						// Clears every existing selection before SetDrpValue picks an item,
						// because a DropDownList with more than one selected item throws when it
						// renders.
						for(int i=0;i<droyx.Items.Count;i++)
							if (droyx.Items[i].Selected)
								droyx.Items[i].Selected = false;
						// droyx must be selected before drozy is rebound, because both queries
						// below filter on droyx.SelectedValue.
						PageCtrl.SetDrpValue(droyx, adType.yxsh);
						
						// Uses the same character mapping as BindDrop: "1" or "3" reads py_zy with
						// xslb '0', and "2" reads xk_sbxwzy with xslb '1'. Any other character
						// leaves drozy as BindDrop filled it.
						if (adType.xsfl.Substring(0,1)=="1" || adType.xsfl.Substring(0,1)=="3")
						{
							drozy.Items.Clear();
							drozy.DataSource =SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select zydm,mc zymc from py_zy where zydm in(select zydm from py_xs_zy where xsbh='"+SqlText(droyx.SelectedValue)+"' and xslb='0')").Tables[0].DefaultView;
							drozy.DataTextField = "zymc";
							drozy.DataValueField = "zydm";
							drozy.DataBind();
							drozy.Items.Insert(0,new ListItem("--请选择--",""));
						}
						else if (adType.xsfl.Substring(0,1)=="2")
						{
							drozy.Items.Clear();
							drozy.DataSource =SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select xwzydm zydm,xwzymc zymc from xk_sbxwzy where xwzydm in (select zydm from py_xs_zy where xsbh='"+SqlText(droyx.SelectedValue)+"' and xslb='1')").Tables[0].DefaultView;
							drozy.DataTextField = "zymc";
							drozy.DataValueField = "zydm";
							drozy.DataBind();
							drozy.Items.Insert(0,new ListItem("--请选择--",""));
						}
					}

					txtxh.Text = adType.xh;
					// In edit mode txtxh is read-only, so the value Save writes to adType.xh
					// matches the record that was loaded by studentid.
					txtxh.ReadOnly = true;
					txtxm.Text = adType.xm;
					status.Text = adType.status;
					// Runs after drozy has been rebound, so the stored zydm can be found in the
					// new list.
					PageCtrl.SetDrpValue(drozy,adType.zydm);
					PageCtrl.SetDrpValue(drods,adType.dsbh);
					PageCtrl.SetDrpValue(droxslb,adType.xslb);
					PageCtrl.SetDrpValue(droxb, adType.xb);
					PageCtrl.SetDrpValue(drpmz,adType.mzm);	
					PageCtrl.SetDrpValue(drpzzmm,adType.zzmmm);					
					txtsfzh.Text = adType.sfzh;										
					txtjg.Text = adType.jg;
					// Each stored date is reformatted as yyyy-MM-dd (for example "2001/3/5"
					// becomes "2001-03-05"). A value that cannot be parsed leaves the textbox
					// empty instead of stopping the load.
					try
					{
					txtrdrq.Text = DateTime.Parse(adType.rdrq).ToString("yyyy-MM-dd"); 					
					}
					catch
					{}
					PageCtrl.SetDrpValue(droxwlx,adType.xwlx);
					PageCtrl.SetDrpValue(drpgb,adType.gbm);
					
					try
					{
					txtcsrq.Text = DateTime.Parse(adType.csrq).ToString("yyyy-MM-dd"); 	
					}
					catch
					{}
					txtJTDZYB.Text = adType.jtdqm;
					txtJTDZ.Text = adType.jtdz;					
					PageCtrl.SetDrpValue(drprxfs,adType.rxfsm);
	
					try
					{
					if (ts.IsNull(adType.rxrq, "").ToString()!="")
						txtrxrq.Text = DateTime.Parse(adType.rxrq).ToString("yyyy-MM-dd"); 	

					}
					catch
					{}
					txtgzdw.Text = adType.gzdw;
					txtlxfs.Text = adType.dwdz;
					txtybyxx.Text = adType.ybyyx;					
					txtBZ.Text = adType.bz;

                    try
                    {
                        txthxsrq.Text= DateTime.Parse(adType.hxssj).ToString("yyyy-MM-dd");
                    }
                    catch { }
                   
                   try
                    {
                   txtybyrq.Text=     DateTime.Parse(adType.ybyrq).ToString("yyyy-MM-dd"); 
                    }
                    catch{}
                    
					// The photo is shown only when the file exists at the path that
					// LinkButton1_Click writes to.
					if (System.IO.File.Exists(Server.MapPath("../studentphoto/"+adType.xh+".jpg") ) )
					{
						imgPhoto.ImageUrl = "../studentphoto/"+adType.xh+".jpg";
					}
				}
			}
		}

		/// <summary>
		/// Runs once, on the first request. Page_Load may then narrow droxslb and droxwlx, and in
		/// edit mode it rebinds drozy.
		/// </summary>
		private void BindDrop()
		{
			// droyx receives only the row that matches the session value Gmis_LoginUserYx, plus a
			// placeholder at index 0. No item is selected at this point, so droyx.SelectedValue
			// below is the placeholder's "".
			droyx.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from py_xs where xsbh='" + SqlText(ts.IsNull(Session["Gmis_LoginUserYx"], "").ToString()) + "'");
			
			droyx.DataTextField = "xsmc";
			droyx.DataValueField = "xsbh";
			droyx.DataBind();
			droyx.Items.Insert(0,new ListItem("--请选择--",""));

			if (ts.IsNull(Request.QueryString["studentid"], "").ToString() != "") //修改
			{

				xjDetails adType = new Student2().GetDetails(ts.IsNull(Request.QueryString["studentid"], "").ToString());
                // In edit mode the stored record's xsfl decides the major source, and the query
                // string is ignored.
                xsfl = adType.xsfl.Substring(0, 1);
			}
			else
			{
			xsfl = ts.IsNull(Request.QueryString["xsfl"], "").ToString();
			if (xsfl != "")
				xsfl = xsfl.Substring(0,1);
			}
			if (xsfl=="1" || xsfl == "3")
				sql_zy = "select zydm,mc zymc from py_zy where zydm in(select zydm from py_xs_zy where xsbh='"+SqlText(droyx.SelectedValue)+"' and xslb='0')";
			else if (xsfl=="2")
				sql_zy = "select xwzydm zydm,xwzymc zymc from xk_sbxwzy where xwzydm in (select zydm from py_xs_zy where xsbh='"+SqlText(droyx.SelectedValue)+"' and xslb='1')";

			// The query is built from the empty placeholder value of droyx, so the real list comes
			// from the edit rebind in Page_Load or from droyx_SelectedIndexChanged.
			drozy.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sql_zy);
			drozy.DataTextField = "zymc";
			drozy.DataValueField = "zydm";
			drozy.DataBind();
			drozy.Items.Insert(0,new ListItem("--请选择--",""));
			
			drpzzmm.DataSource =SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, "select * from dm_zzmm order by zzmmm").Tables[0].DefaultView;
			drpzzmm.DataTextField = "zzmm";
			drpzzmm.DataValueField = "zzmmm";
			drpzzmm.DataBind();
			drpzzmm.Items.Insert(0,new ListItem("--请选择--",""));
			
			drods.DataSource =SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, "select * from xk_dsxx");
			drods.DataTextField = "dsxm";
			drods.DataValueField = "dsbh";
			drods.DataBind();
			drods.Items.Insert(0,new ListItem("--请选择--",""));

			drpmz.DataSource =SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, "select * from dm_mz order by mzm").Tables[0].DefaultView;
			drpmz.DataTextField = "mz";
			drpmz.DataValueField = "mzm";
			drpmz.DataBind();

			droxslb.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from dm_xslb");
			droxslb.DataTextField = "xslb";
			droxslb.DataValueField = "xslbm";
			droxslb.DataBind();
						
			drpgb.DataSource =SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, "select * from dm_gb order by gbm").Tables[0].DefaultView;
			drpgb.DataTextField = "gb";
			drpgb.DataValueField = "gbm";
			drpgb.DataBind();
			// Preselects the drpgb item whose value is "156", if that item exists.
			PageCtrl.SetDrpValue(drpgb,"156");

			drprxfs.DataSource =SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, "select * from dm_rxfs order by rxfsm").Tables[0].DefaultView;
			drprxfs.DataTextField = "rxfs";
			drprxfs.DataValueField = "rxfsm";
			drprxfs.DataBind();
			drprxfs.Items.Insert(0,new ListItem("--请选择--",""));
			
			droxwlx.DataSource =SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, "select * from dm_xwlx").Tables[0].DefaultView;
			droxwlx.DataTextField = "xwlx";
			droxwlx.DataValueField = "xwlxm";
			droxwlx.DataBind();
			// A ListItem created with text only uses the text as its value. If the placeholder is
			// left selected, droxwlx.SelectedValue is "--请选择--" rather than "".
			droxwlx.Items.Insert(0,new ListItem("--请选择--"));
		}

		/// <summary>
		/// Doubles single quotes so the value can sit inside a quoted SQL literal, e.g. O'Neil
		/// becomes O''Neil. Null becomes "".
		/// </summary>
		private static string SqlText(string value)
		{
			return value == null ? "" : value.Replace("'", "''");
		}

		#endregion

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// The handlers are wired before base.OnInit, so they are in place before the Load
			// event fires.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.LinkButton1.Click += new System.EventHandler(this.LinkButton1_Click);
			this.droyx.SelectedIndexChanged += new System.EventHandler(this.droyx_SelectedIndexChanged);
			this.Imagebutton1.Click += new System.Web.UI.ImageClickEventHandler(this.Imagebutton1_Click);
			this.cmdSaveExi.Click += new System.Web.UI.ImageClickEventHandler(this.cmdSaveExi_Click);
			this.cmdExit.Click += new System.Web.UI.ImageClickEventHandler(this.cmdExit_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		

		#region 事件区
		private void cmdExit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Passing true ends the current response, so nothing after the call runs.
			base.Response.Redirect("StudentListPage.aspx", true);
		}

		/// <summary>
		/// Requires txtxh first, because the photo file is named after it.
		/// </summary>
		private void LinkButton1_Click(object sender, System.EventArgs e)
		{
			if (txtxh.Text.Trim()=="")
				PageCtrl.ShowMessage(this,"必须先输入学号!");
			else
			{
				try
				{
					// 客户端上传文件方式
					string photoDir = Path.GetFullPath(Server.MapPath("../studentphoto/")).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
					string photoPath = Path.GetFullPath(Path.Combine(photoDir, txtxh.Text.Trim()+".jpg"));
					// The upload is rejected unless the resolved file sits directly in the photo
					// folder. For example, txtxh "sub/a" resolves to photoDir\sub, which does not
					// match, so the upload is refused.
					if (!string.Equals(Path.GetDirectoryName(photoPath), photoDir, StringComparison.OrdinalIgnoreCase))
					{
						PageCtrl.ShowMessage(this,"上传失败!请注意上传文件类型!");
						return;
					}
					// An existing photo with the same name is overwritten. Any exception inside
					// the try block shows the same failure message.
					file1.PostedFile.SaveAs(photoPath);
					// The URL is built from the untrimmed txtxh.Text, while the saved path uses
					// the trimmed value.
					imgPhoto.ImageUrl = "../studentphoto/"+txtxh.Text+".jpg";
				}
					
				catch
				{
					PageCtrl.ShowMessage(this,"上传失败!请注意上传文件类型!");
				}
			}
		}

		private void cmdSaveExi_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if (txtsfzh.Text.Trim()=="")
				Response.Write("<script>alert('身份证号不可为空！');</script>");
			else
			{
			Save();
			// saved stays false when the duplicate check or the birth-date check fails, so the
			// user remains on the page to correct the input.
			if (saved)
				cmdExit_Click(sender,e);
			}
		}

		private void Save()
		{
			xjDetails adType;
			// Edit mode starts from the stored record, so properties this form never sets keep
			// their stored values.
			if (ts.IsNull(Request.QueryString["studentid"], "").ToString() == "") //新增
				adType = new xjDetails();
			else //修改
				adType = new Student2().GetDetails(ts.IsNull(Request.QueryString["studentid"], "").ToString());
			
			adType.xh = txtxh.Text;
			adType.xm = txtxm.Text;
			
			adType.yxsh = droyx.SelectedValue;

			// An empty drozy selection keeps the zydm already on the object. In edit mode that is
			// the stored major.
			if (ts.IsNull(drozy.SelectedValue, "").ToString() !="")
				adType.zydm = drozy.SelectedValue;

			adType.dsbh = drods.SelectedValue;
			adType.xslb = droxslb.SelectedValue;
			
			adType.rxrq = txtrxrq.Text;
			adType.xb = droxb.SelectedValue;
			adType.xwlx = droxwlx.SelectedValue;
			// Assigns xb again with the same value as a few lines above.
			adType.xb = droxb.SelectedValue;
			adType.zzmmm = drpzzmm.SelectedValue;
			adType.mzm = drpmz.SelectedValue;
			adType.sfzh = txtsfzh.Text;
			adType.gbm = drpgb.SelectedValue;
			adType.jg = txtjg.Text;
			adType.csrq = txtcsrq.Text;
				adType.rxfsm = drprxfs.SelectedValue;
			adType.jtdqm = txtJTDZYB.Text;
			adType.jtdz = txtJTDZ.Text;
				 adType.gzdw = txtgzdw.Text;
				adType.dwdz = txtlxfs.Text;
				adType.hxssj = txthxsrq.Text;
				adType.ybyyx = txtybyxx.Text;
			adType.ybyrq = txtybyrq.Text;

			// The code treats a null xh on the looked-up record as "no record with this xh".
			if (ts.IsNull(Request.QueryString["studentid"], "").ToString() == "") //新增
				if (new Student2().GetDetails(adType.xh).xh != null ) //已存在
				{
					PageCtrl.ShowMessage(this,"已存在该学号,请重新输入!");
				}
				else//不存在
				{
				adType.status = "1";
				try
				{
				// The initial password is the birth date in yyMMdd form, e.g. 1998-07-15 gives
				// "980715". A date that cannot be parsed shows a message and returns before Add
				// runs.
				adType.passwd = DateTime.Parse(adType.csrq).ToString("yyMMdd");
				}
				catch
				{
					PageCtrl.ShowMessage(this,"请输入正确的出生日期!");
					return;
				}
				// For a new record, xsfl and xwlx are taken from the dm_xslb row chosen in
				// droxslb, which replaces the droxwlx choice made above. Each becomes "" when no
				// row matches.
				adType.xsfl = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select xsfl from dm_xslb where xslbm = '"+SqlText(droxslb.SelectedValue)+"'"), "").ToString();
				adType.xwlx = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select xwlx from dm_xslb where xslbm = '"+SqlText(droxslb.SelectedValue)+"'"), "").ToString();
				new Student2().Add(adType);
				saved = true;
				}
			else
			//修改
			{
				// In edit mode, xwlx keeps the droxwlx selection, and only xsfl is derived again
				// from droxslb.
				adType.status = status.Text;
				adType.xsfl = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select xsfl from dm_xslb where xslbm = '"+SqlText(droxslb.SelectedValue)+"'"), "").ToString();
				
				new Student2().Update(adType);
				saved = true;
			}
		}


		/// <summary>
		/// Saves without leaving the page, and applies the same empty-sfzh check as the
		/// save-and-exit button.
		/// </summary>
		private void Imagebutton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
				if (txtsfzh.Text.Trim()=="")
					Response.Write("<script>alert('身份证号不可为空！');</script>");
				else
					Save();
		}

		/// <summary>
		/// Refills drozy and drods from the newly chosen droyx value. Unlike BindDrop, it does not
		/// add a placeholder item to either list.
		/// </summary>
		private void droyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{

			if (ts.IsNull(Request.QueryString["studentid"], "").ToString() != "") //修改
			{
				xjDetails adType = new Student2().GetDetails(ts.IsNull(Request.QueryString["studentid"], "").ToString());
				xsfl = adType.xsfl.Substring(0,1);
			}
			else
				xsfl = ts.IsNull(Request.QueryString["xsfl"].Substring(0,1), "").ToString();
			if (xsfl=="1" || xsfl == "3")
				sql_zy = "select zydm,mc zymc from py_zy where zydm in(select zydm from py_xs_zy where xsbh='"+SqlText(droyx.SelectedValue)+"' and xslb='0')";
			else if (xsfl=="2")
				sql_zy = "select xwzydm zydm,xwzymc zymc from xk_sbxwzy where xwzydm in (select zydm from py_xs_zy where xsbh='"+SqlText(droyx.SelectedValue)+"' and xslb='1')";

			drozy.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sql_zy);
			drozy.DataTextField = "zymc";
			drozy.DataValueField = "zydm";
			drozy.DataBind();
			
			// drods is narrowed to rows whose yxsh matches the selected droyx. In BindDrop it
			// listed every row of xk_dsxx.
			drods.DataSource =SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, "select dsbh,dsxm from xk_dsxx where yxsh='"+SqlText(droyx.SelectedValue)+"'");
			drods.DataTextField = "dsxm";
			drods.DataValueField = "dsbh";
			drods.DataBind();
		}

		#endregion

	}
}
