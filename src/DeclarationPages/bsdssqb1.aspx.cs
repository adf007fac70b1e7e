/*
 * Serves an ASP.NET form for entering and saving a person's application record. On first load it
 * reads the signed-in user's dslbm from xk_dsxx; for codes 1, 3 or 9 it emits an alert and a
 * history.back script. It then fills the lookup dropdowns and works out whose record to show,
 * keeping that id in ViewState["sid"]. Next it loads that record through
 * LogicLayer.xk_bsdssqb_jbxx.GetDetails into the controls. SaveInfo copies the controls back, adds
 * or updates the record, and redirects. drpyjxk drives the drpejxk and drpsqxkzy lists, and
 * drpsqxkzy in turn reselects drpejxk.
 */
#region
using System;
using System.Data ;
using System.Web ;
using System.Web.UI ;
using System.Web.UI.WebControls ;
using System.Web.UI.HtmlControls  ;
using GmisData ;
using Nsoft.Common ;
using LogicLayer ;
#endregion
namespace Gmis.DeclarationPages
{
	public class bsdssqb1 : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.ImageButton cmdSaveExi;
		protected System.Web.UI.WebControls.ImageButton cmdExit;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.ImageButton Imagebutton1;
		protected System.Web.UI.WebControls.TextBox txtYHDM;
		protected System.Web.UI.WebControls.TextBox txtXM;
		protected System.Web.UI.WebControls.DropDownList droXB;
		protected System.Web.UI.WebControls.TextBox txtSFZH;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtCSNYR;
		protected System.Web.UI.WebControls.TextBox txtJG;
		protected System.Web.UI.WebControls.TextBox txtDWDH;
		protected System.Web.UI.WebControls.TextBox txtZZDH;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtDZSJ;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtHDSJ;
		protected System.Web.UI.WebControls.TextBox txtSYDW;
		protected System.Web.UI.WebControls.TextBox txtZHXL;
		protected System.Web.UI.WebControls.TextBox txtEMAIL;
		protected System.Web.UI.WebControls.TextBox txtZYJFX;
		protected bsdssqbTab bsdssqbTab1;
		protected System.Web.UI.WebControls.DropDownList droMZ;
		protected System.Web.UI.WebControls.DropDownList droZZMMM;
		protected System.Web.UI.WebControls.TextBox txtCJXSTT;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtSQRQ;
		protected System.Web.UI.WebControls.DropDownList droZGXW;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
		protected System.Web.UI.WebControls.DropDownList drpyjxk;
		protected System.Web.UI.WebControls.DropDownList drpejxk;
		protected System.Web.UI.WebControls.DropDownList drpyx;
		protected System.Web.UI.WebControls.DropDownList txtZYJSZW;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator5;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator6;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator11;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator10;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator4;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator7;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator9;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator12;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator8;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator13;
		protected System.Web.UI.WebControls.DropDownList drpsqxkzy;
		protected System.Web.UI.WebControls.DropDownList drpxzzw;
		protected System.Web.UI.WebControls.TextBox txtxkzc;
		/// <summary>
		/// Kept in ViewState so the status loaded on first request is still there on the save
		/// postback, where the update path writes it back unchanged.
		/// </summary>
		private string status
		{
			get { return (string)ViewState["status"]; }
			set { ViewState["status"]=value; }
		}

		/// <summary>
		/// 定义所使用类的实例
		/// </summary>
		Tools ts = new Tools();
		/// <summary>
		/// Shared business object used by SaveInfo for both Add and Update.
		/// </summary>
		xk_bsdssqb_jbxx jbxx=new xk_bsdssqb_jbxx();
		#region 事件
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Passes the Action query value, or "" when absent, to PageCtrl.EnterCtrl on every
			// request, postbacks included.
			PageCtrl.EnterCtrl(this,ts.IsNull(Request.QueryString["Action"],"").ToString());
			bsdssqbTab1.SetHotTab(1);//状态栏位置的设置
			if (!Page.IsPostBack)
			{
				// Maps the login id to a dsbh through jsbh_dsbh and reads that dsbh's dslbm;
				// single quotes are doubled so the id can sit inside the SQL literal.
				DataTable myTable=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select dslbm from xk_dsxx where dsbh=(select dsbh from jsbh_dsbh  where jsbh='" + Session["Gmis_LoginUserId"].ToString().Replace("'","''") + "')").Tables[0]; 
				if(myTable.Rows.Count>0)
				{
					// Response.Write only emits script for the browser; the server still runs the
					// rest of this load.
					if(myTable.Rows[0]["dslbm"].ToString()=="1" || myTable.Rows[0]["dslbm"].ToString()=="3" || myTable.Rows[0]["dslbm"].ToString()=="9")
					{
						Response.Write("<script language=javascript>alert('您已经是博导!');</script>");
						Response.Write("<script language=javascript>history.back();</script>");
					}
				}

				PageCtrl.EnterCtrl(this,ts.IsNull(Request.QueryString["Action"],"").ToString());
				DropBind();
				// Picks the record id in this order: query string id, then
				// Session["bsdssqbuserid"], then the login id. For example, with no id in the
				// query and an empty session value, the login id is used.
				if (ts.IsNull(Request.QueryString["id"],"").ToString()=="")
				{
					if(ts.IsNull(Session["bsdssqbuserid"],"").ToString()=="")
					{
						ViewState["sid"]=ts.IsNull(Session["Gmis_LoginUserId"],"").ToString(); 
					}
					else
					{
						ViewState["sid"]=ts.IsNull(Session["bsdssqbuserid"],"").ToString();
					}
				}
				else
				{
					ViewState["sid"]=ts.IsNull(Request.QueryString["id"],"").ToString(); 
				}
				// Name comes from py_rkjs by jsbh and becomes "" when no row is found; the box is
				// disabled so the user can't edit it.
				txtXM.Text=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select jsxm from py_rkjs where jsbh='"+ViewState["sid"].ToString().Replace("'","''") +"'"),"").ToString();
				txtXM.Enabled=false;
				if ((string)ViewState["sid"]!="")
				{
					LogicLayer.xk_bsdssqb_jbxxDetails  xk_bsdssqb_jbxxDetails1= new LogicLayer.xk_bsdssqb_jbxx().GetDetails(ViewState["sid"].ToString());
					txtYHDM.Text = xk_bsdssqb_jbxxDetails1.userid; 
					PageCtrl.SetDrpValue(drpyx,xk_bsdssqb_jbxxDetails1.dw);
					// Each matching loop below sets i to Items.Count on the first hit, which ends
					// the loop like a break.
					int i=0;//申报学科
					drpyjxk.ClearSelection();
					for(i=0;i<drpyjxk.Items.Count;i++)
					{
						if(drpyjxk.Items[i].Value==xk_bsdssqb_jbxxDetails1.yjxk)
						{
							drpyjxk.Items[i].Selected=true;
							i=drpyjxk.Items.Count;//跳出循环
						}
					}
					// Must follow the drpyjxk selection, because BindEjxk filters on
					// drpyjxk.SelectedValue; the same holds for BindSqxkzy further down.
					BindEjxk();
					drpejxk.ClearSelection();
					for(i=0;i<drpejxk.Items.Count;i++)
					{
						if(drpejxk.Items[i].Value==xk_bsdssqb_jbxxDetails1.ejxk)
						{
							drpejxk.Items[i].Selected=true;
							i=drpejxk.Items.Count;//跳出循环
						}
					}
					BindSqxkzy();
					//set专业
					drpsqxkzy.ClearSelection();
					// This loop has no early exit, so if several items match, the last one wins.
					for(i=0;i<drpsqxkzy.Items.Count;i++)
					{
						if(drpsqxkzy.Items[i].Value==xk_bsdssqb_jbxxDetails1.sqxkzydm)
						{
							drpsqxkzy.SelectedIndex=i;
						}
					}				
					// Treats droXB as having at least two items: any xbm that is not item 0's
					// value selects item 1.
					if (droXB.Items[0].Value == xk_bsdssqb_jbxxDetails1.xbm)
						droXB.Items[0].Selected = true;
					else
						droXB.Items[1].Selected = true;					
					txtSFZH.Text=xk_bsdssqb_jbxxDetails1.sfsh; 			
					// Dates are stored as strings and shown as yyyy-MM-dd; DateTime.Parse throws
					// if the stored text can't be parsed.
					if(ts.IsNull(xk_bsdssqb_jbxxDetails1.csrq,"").ToString()!="")
						txtCSNYR.Text=System.DateTime.Parse(xk_bsdssqb_jbxxDetails1.csrq).ToString("yyyy-MM-dd");					
					for(i=0;i<droMZ.Items.Count;i++)
					{
						if(droMZ.Items[i].Value==xk_bsdssqb_jbxxDetails1.mzm)
						{
							droMZ.SelectedIndex=i;
						}
					}
					for(i=0;i<droZZMMM.Items.Count;i++)
					{
						if(droZZMMM.Items[i].Value==xk_bsdssqb_jbxxDetails1.zzmmm)
						{
							droZZMMM.SelectedIndex=i;
						}
					}
					txtJG.Text=xk_bsdssqb_jbxxDetails1.jg; 
					txtDWDH.Text=xk_bsdssqb_jbxxDetails1.dwdh; 
					txtZZDH.Text=xk_bsdssqb_jbxxDetails1.zzdh; 
					status=xk_bsdssqb_jbxxDetails1.status; 
					PageCtrl.SetDrpValue(txtZYJSZW,xk_bsdssqb_jbxxDetails1.zyjszw); 
					if(ts.IsNull(xk_bsdssqb_jbxxDetails1.dzsj,"").ToString()!="")
						txtDZSJ.Text=System.DateTime.Parse(xk_bsdssqb_jbxxDetails1.dzsj).ToString("yyyy-MM-dd");					
					for(i=0;i<drpxzzw.Items.Count;i++)
					{
						if(drpxzzw.Items[i].Value==xk_bsdssqb_jbxxDetails1.xzzw)
						{
							drpxzzw.SelectedIndex=i;
						}
					}
					// Uses Selected rather than SelectedIndex, and marks every item whose value
					// matches.
					for(i=0;i<droZGXW.Items.Count;i++)
					{
						if(droZGXW.Items[i].Value==xk_bsdssqb_jbxxDetails1.zgxw)
						{
							droZGXW.Items[i].Selected=true;
							
						}
					}				
					if(ts.IsNull(xk_bsdssqb_jbxxDetails1.hdsj,"").ToString()!="")
						txtHDSJ.Text=System.DateTime.Parse(xk_bsdssqb_jbxxDetails1.hdsj).ToString("yyyy-MM-dd");					
					txtSYDW.Text=xk_bsdssqb_jbxxDetails1.sydw; 
					txtZHXL.Text=xk_bsdssqb_jbxxDetails1.zhxl; 
					txtEMAIL.Text=xk_bsdssqb_jbxxDetails1.email; 
					txtZYJFX.Text=xk_bsdssqb_jbxxDetails1.zyyjfx; 			
					txtCJXSTT.Text=xk_bsdssqb_jbxxDetails1.cjxstt; 
					txtxkzc.Text = xk_bsdssqb_jbxxDetails1.field1;
					if(ts.IsNull(xk_bsdssqb_jbxxDetails1.sqrq,"").ToString()!="")
						txtSQRQ.Text=System.DateTime.Parse(xk_bsdssqb_jbxxDetails1.sqrq).ToString("yyyy-MM-dd");					
				}
				// Clears the hand-off id once it has been used, so a later visit to the page falls
				// back to the query string or login id.
				Session.Remove("bsdssqbuserid");
			}
		}

		/// <summary>
		/// Fills every lookup list from its code table. drpyjxk has no placeholder, so after
		/// DataBind its SelectedValue is the first subject's code. That code is what BindEjxk and
		/// BindSqxkzy filter on, which is why they run straight after it.
		/// </summary>
		private void DropBind()
		{

			drpyx.DataSource =SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from py_xs").Tables[0].DefaultView;
			drpyx.DataTextField = "xsmc"; 
			drpyx.DataValueField= "xsbh"; 
			drpyx.DataBind();
			drpyx.Items.Insert(0,new ListItem("--请选择--",""));

			//申报学科			
			drpyjxk.DataSource =SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from xk_yjxk").Tables[0].DefaultView;
			drpyjxk.DataTextField = "xkmc"; 
			drpyjxk.DataValueField= "xkdm"; 
			drpyjxk.DataBind();
			BindEjxk();
			BindSqxkzy();

			droMZ.DataSource =SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from dm_mz").Tables[0].DefaultView;
			droMZ.DataTextField = "MZ"; 
			droMZ.DataValueField= "MZM"; 
			droMZ.DataBind();
			droZZMMM.DataSource =SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from dm_zzmm").Tables[0].DefaultView;
			droZZMMM.DataTextField = "ZZMM"; 
			droZZMMM.DataValueField= "ZZMMM"; 
			droZZMMM.DataBind();			
			droZGXW.DataSource =SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from DM_ZGXW").Tables[0].DefaultView;
			droZGXW.DataTextField = "XW"; 
			droZGXW.DataValueField= "XWM"; 
			droZGXW.DataBind();	
			droZGXW.Items.Insert(0,new ListItem("--请选择--",""));

			txtZYJSZW.DataSource =SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from DM_ZYJSZW").Tables[0].DefaultView;
			txtZYJSZW.DataTextField = "zyjszw"; 
			txtZYJSZW.DataValueField= "zyjszwm"; 
			txtZYJSZW.DataBind();	
			txtZYJSZW.Items.Insert(0,new ListItem("--请选择--",""));

			// The DataSet itself is the source here, so DataBind uses its first table.
			drpxzzw.DataSource =SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select gbzwm,gbzw from dm_gbzwmc");
			drpxzzw.DataTextField = "gbzw"; 
			drpxzzw.DataValueField= "gbzwm"; 
			drpxzzw.DataBind();	
			drpxzzw.Items.Insert(0,new ListItem("--请选择--",""));

		}

		/// <summary>
		/// Lists specialties whose jwzydm starts with the four characters of the selected
		/// first-level code; for example, code 0805 matches 080501. There is no placeholder, so the
		/// first specialty is selected by default.
		/// </summary>
		private void BindSqxkzy()
		{
			//绑定专业选择
			drpsqxkzy.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select mc,zydm from py_zy where left(jwzydm,4)='"+drpyjxk.SelectedValue.Replace("'","''")+"'");
			drpsqxkzy.DataTextField = "mc";
			drpsqxkzy.DataValueField = "zydm";
			drpsqxkzy.DataBind(); 
		}
		/// <summary>
		/// Lists second-level entries whose yjxkdm equals the selected first-level code, then puts
		/// an empty-valued placeholder at index 0. drpsqxkzy_SelectedIndexChanged falls back to
		/// that placeholder.
		/// </summary>
		private void BindEjxk()
		{
			//二级学科 两级
			string strSql="select * from xk_xwzydm ";			
			strSql=strSql + " where yjxkdm='"+drpyjxk.SelectedValue.Replace("'","''") + "'";
			drpejxk.DataSource =SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strSql).Tables[0].DefaultView;			
			drpejxk.DataTextField = "jwzymc"; 
			drpejxk.DataValueField= "jwzydm"; 
			drpejxk.DataBind();	
			drpejxk.Items.Insert(0,new ListItem("--请选择--",""));
		}
		#endregion

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit so Page_Load and the click handlers are
		/// attached before the Load event fires.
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
			this.drpyjxk.SelectedIndexChanged += new System.EventHandler(this.drpyjxk_SelectedIndexChanged);
			this.drpsqxkzy.SelectedIndexChanged += new System.EventHandler(this.drpsqxkzy_SelectedIndexChanged);
			this.Imagebutton1.Click += new System.Web.UI.ImageClickEventHandler(this.Imagebutton1_Click);
			this.cmdSaveExi.Click += new System.Web.UI.ImageClickEventHandler(this.cmdSaveExi_Click);
			this.cmdExit.Click += new System.Web.UI.ImageClickEventHandler(this.cmdExit_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// Saves and moves on to WorkHistoryPage, because an empty Type takes the "continue" branch
		/// in SaveInfo.
		/// </summary>
		private void Imagebutton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			SaveInfo("");
		}
		/// <summary>
		/// Returns true only when DateTime.Parse accepts the trimmed text and the text has no 年 or
		/// 月 after its first character. Since the test is IndexOf &gt; 0, either character at
		/// position 0 is not caught by it.
		/// </summary>
		private bool DateTimeFieldValid(TextBox txt)
		{
			bool valid=true;
			try
			{
				System.DateTime.Parse(txt.Text.Trim()).ToString("yyyy-MM-dd");
				//是否包含年月
				if(txt.Text.IndexOf("年")>0 || txt.Text.IndexOf("月")>0)
					throw new Exception();
			}
			catch
			{				
				valid=false;
			}
			return valid;
		}
		/// <summary>
		/// Checks the four required dates in order and alerts only for the first one that is empty.
		/// Nothing is saved unless all four are filled.
		/// </summary>
		private void SaveInfo(string Type)
		{
			if(txtSQRQ.Text=="")
				Response.Write("<script>alert('申请日期不能为空!');</script>");
			else if(txtCSNYR.Text=="")
				Response.Write("<script>alert('出生日期不能为空!');</script>");
			else if(txtDZSJ.Text=="")
				Response.Write("<script>alert('定职时间不能为空!)');</script>");
			else if(txtHDSJ.Text=="")
				Response.Write("<script>alert('获得时间不能为空!');</script>");
			else
			{
				LogicLayer.xk_bsdssqb_jbxxDetails xk_bsdssqb_jbxxDetails1=new LogicLayer.xk_bsdssqb_jbxxDetails();  
				xk_bsdssqb_jbxxDetails1.xm=txtXM.Text;
				xk_bsdssqb_jbxxDetails1.dw=drpyx.SelectedValue;
				xk_bsdssqb_jbxxDetails1.yjxk=drpyjxk.SelectedValue;
				xk_bsdssqb_jbxxDetails1.ejxk=drpejxk.SelectedValue;
				xk_bsdssqb_jbxxDetails1.sqxkzydm=drpsqxkzy.SelectedValue;
				// SelectedItem is null when drpsqxkzy has no items, so the name falls back to "".
				xk_bsdssqb_jbxxDetails1.sqxkzymc=drpsqxkzy.SelectedItem==null?"":drpsqxkzy.SelectedItem.Text;
				xk_bsdssqb_jbxxDetails1.xbm=droXB.SelectedValue;
				xk_bsdssqb_jbxxDetails1.sfsh=txtSFZH.Text;
				xk_bsdssqb_jbxxDetails1.csrq=txtCSNYR.Text;
				xk_bsdssqb_jbxxDetails1.mzm=droMZ.SelectedValue; 
				xk_bsdssqb_jbxxDetails1.zzmmm=droZZMMM.SelectedValue; 
				xk_bsdssqb_jbxxDetails1.jg=txtJG.Text; 
				xk_bsdssqb_jbxxDetails1.dwdh=txtDWDH.Text; 
				xk_bsdssqb_jbxxDetails1.zzdh=txtZZDH.Text; 
				xk_bsdssqb_jbxxDetails1.zyjszw=txtZYJSZW.SelectedValue; 
				xk_bsdssqb_jbxxDetails1.dzsj=txtDZSJ.Text;
				xk_bsdssqb_jbxxDetails1.xzzw=drpxzzw.SelectedValue; 
				xk_bsdssqb_jbxxDetails1.zgxw=droZGXW.SelectedValue; 
				xk_bsdssqb_jbxxDetails1.hdsj=txtHDSJ.Text;
				xk_bsdssqb_jbxxDetails1.sydw=txtSYDW.Text; 
				xk_bsdssqb_jbxxDetails1.zhxl=txtZHXL.Text; 
				xk_bsdssqb_jbxxDetails1.email=txtEMAIL.Text; 
				xk_bsdssqb_jbxxDetails1.zyyjfx=txtZYJFX.Text; 
				xk_bsdssqb_jbxxDetails1.cjxstt=txtCJXSTT.Text; 
				xk_bsdssqb_jbxxDetails1.sqrq=txtSQRQ.Text;				
				xk_bsdssqb_jbxxDetails1.userid=txtYHDM.Text.Trim(); 
				xk_bsdssqb_jbxxDetails1.field1 = txtxkzc.Text;
				try
				{
					// Adds only when there is no query id, no session id, and the count of rows
					// for sid is anything other than 1, including 0. Otherwise it updates. For
					// example, with a count of 0 the record is added with userid = sid and status
					// "1"; with a count of 1 it is updated.
					if(ts.IsNull(Request.QueryString["id"],"").ToString()=="" && ts.IsNull(Session["bsdssqbuserid"],"").ToString()=="" && SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select count(*) num from xk_bsdssqb_jbxx where userid='"+ViewState["sid"].ToString().Replace("'","''") +"'").ToString()!="1")
					{
						xk_bsdssqb_jbxxDetails1.userid=(string)ViewState["sid"];
						xk_bsdssqb_jbxxDetails1.status="1";
						jbxx.Add(xk_bsdssqb_jbxxDetails1); 
					}
					else
					{
						// Keeps the status read at load time, so an update doesn't reset it.
						xk_bsdssqb_jbxxDetails1.status = status;
						jbxx.Update(xk_bsdssqb_jbxxDetails1); 
					}					
					//用户代码设置
					Session["bsdssqbuserid"]=xk_bsdssqb_jbxxDetails1.userid;
					//保存退出
					if (Type=="Exit")
					{
						Session.Remove("bsdssqbuserid");
						Response.Redirect("../../index.aspx");
					}
					//保存继续
					else
					{
						// Passes the userid in the query string so the next page opens on the same
						// record.
						Response.Redirect("WorkHistoryPage.aspx?id="+xk_bsdssqb_jbxxDetails1.userid);
					}

				}
				catch(Exception ex)
				{
					// The exception message goes through ts.StringToAlert before it is embedded in
					// the alert script.
					Response.Write("<script language=javascript>alert('保存出错!" + ts.StringToAlert(ex.Message) + "');</script>");
				}
			}
		}

		private void cmdSaveExi_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			SaveInfo("Exit");
		}

		/// <summary>
		/// Leaves without saving and drops the hand-off id, like the save-and-exit path.
		/// </summary>
		private void cmdExit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Session.Remove("bsdssqbuserid");
			Response.Redirect("../../index.aspx");
		}

		/// <summary>
		/// A new first-level subject invalidates both dependent lists, so both are rebound from the
		/// new selection.
		/// </summary>
		private void drpyjxk_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindEjxk();
			BindSqxkzy();
		}
		/// <summary>
		/// Looks up the chosen specialty's jwzydm in py_zy and selects the drpejxk item with that
		/// value. If none matches, it selects the placeholder at index 0. For example, if jwzydm is
		/// 080501 and item 3 has that value, item 3 is selected and the loop ends; if no item
		/// matches, index 0 stays selected.
		/// </summary>
		private void drpsqxkzy_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int i;
			for(i=0;i<drpejxk.Items.Count;i++)
			{
				// The same lookup runs again on each pass of the loop; its result does not depend
				// on i.
				string jwzydm=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select jwzydm from py_zy where zydm='"+drpsqxkzy.SelectedValue.Replace("'","''")+"'"),"").ToString();
				if(jwzydm!=drpejxk.Items[i].Value)
				{
					PageCtrl.ClearDrpSelect(drpejxk);
					drpejxk.Items[0].Selected=true;
				}
				else
				{
					PageCtrl.ClearDrpSelect(drpejxk);
					drpejxk.Items[i].Selected=true;
					// Setting i to Count stops the loop, so a later pass can't overwrite the match
					// with the placeholder.
					i=drpejxk.Items.Count;
				}
			}
		}
	}
}
