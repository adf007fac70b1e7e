/*
 * Lets a user list, add, edit and delete rows of xk_bsdssqb_cghjqk that belong to the user id held
 * in session key bsdssqbuserid. Page_Load picks which tab control to show from the Action query
 * string and binds the grid only on the first request. Grid commands then either change
 * EditItemIndex or call AchievementService, and each one finishes with a BindData call. During
 * every bind, ItemCreated and ItemDataBound decorate the rows and fill their drop-down lists. One
 * update handler serves both an edited row and a new-entry row, and it tells them apart by
 * EditItemIndex.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Gmis;
using GmisData;
using Nsoft;
using Gmis.DisciplineBuild.TutorInfo;
using LogicLayer;

namespace Gmis.DeclarationPages
{
	/// <summary>
	/// Code-behind whose state across postbacks lives in the grid's view state and in session key
	/// bsdssqbuserid, which scopes every query and save.
	/// </summary>
	public class AchievementPage : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.ImageButton cmdExit;

		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.DataGrid dgData;

		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;

		protected Gmis.DeclarationPages.bsdssqbTab SsdssqbTab1;
		protected Gmis.DisciplineBuild.TutorInfo.BasicInfoTab BasicInfoTab;

		#region Web 窗体设计器生成的代码
		
		private void Page_Load(object sender, System.EventArgs e)
		{
		  PageCtrl.EnterCtrl(this, ts.IsNull(Request.QueryString["Action"],"").ToString());
			// The comparison is case-insensitive, so "View" also shows BasicInfoTab with tab 7 and
			// hides SsdssqbTab1; any other value keeps SsdssqbTab1 with tab 8.
			if(ts.IsNull(Request.QueryString["Action"],"").ToString().ToLower()=="view")
			{
				SsdssqbTab1.Visible=false;
				BasicInfoTab.Visible=true;
				BasicInfoTab.SetHotTab(7);
			}
			else 
				SsdssqbTab1.SetHotTab(8);
			// Binding only on the first request keeps the grid rows and DataKeys from view state
			// for postback events; every handler that changes data rebinds by itself.
			if (!Page.IsPostBack)
				BindData();
		}
		protected override void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所必需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			dgData.ItemCreated += new DataGridItemEventHandler(dgData_ItemCreated);
			dgData.CancelCommand += new DataGridCommandEventHandler(dgData_CancelCommand);
			dgData.EditCommand += new DataGridCommandEventHandler(dgData_EditCommand);
			dgData.UpdateCommand += new DataGridCommandEventHandler(dgData_UpdateCommand);
			dgData.DeleteCommand += new DataGridCommandEventHandler(dgData_DeleteCommand);
			dgData.ItemDataBound += new DataGridItemEventHandler(dgData_ItemDataBound);
			cmdExit.Click += new System.Web.UI.ImageClickEventHandler(cmdExit_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		/// <summary>
		/// Reads the session user's rows with the id passed as a parameter. Style 120 cut to 10
		/// characters gives rq as "2010-05-03". bjbm1 turns codes '1' to '4' into text and leaves
		/// other codes null, and dj1 is looked up in dm_lwhjdc by code.
		/// </summary>
		private void BindData()
				
		{
			dgData.DataSource= SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select id,userid,cgmc,convert(varchar(10),rq,120) rq,zsh,pm,bjbm,dj,case bjbm when '1' then '国家' when '2' then '省部' when '3' then '校厅' when '4' then '其他' end bjbm1,dj1=(select lwhjdc from dm_lwhjdc where lwhjdcm=xk_bsdssqb_cghjqk.dj),field1 from xk_bsdssqb_cghjqk where userid=@userid",new SqlParameter("@userid",ts.IsNull(this.Session["bsdssqbuserid"],"").ToString())).Tables[0].DefaultView;
			dgData.DataBind();
     }
         private void dgData_CancelCommand(object source, DataGridCommandEventArgs e)
		{
			dgData.EditItemIndex = -1;
			BindData();
		}
		
		private void dgData_EditCommand(object source, DataGridCommandEventArgs e)
		{
			// EditItemIndex must be set before the rebind so the edited row is built from its edit
			// template, with drbjbm1 and drodj1. Those lists are filled in ItemDataBound during
			// that bind, so their SelectedValue can only be set afterwards from the hidden labels.
			// For example, lblbjbm "2" selects value "2".
			dgData.EditItemIndex = e.Item.ItemIndex;
			BindData();
				System.Web.UI.WebControls.DropDownList drbjbm1,drodj1;
				System.Web.UI.WebControls.Label lblbjbm,lbldj;
				foreach (DataGridItem oItem in dgData.Items) 
			{
						
					drbjbm1=(System.Web.UI.WebControls.DropDownList) oItem.FindControl("drbjbm1");
					drodj1=(System.Web.UI.WebControls.DropDownList) oItem.FindControl("drodj1");
					lblbjbm=(System.Web.UI.WebControls.Label) oItem.FindControl("lblbjbm");
					if (drbjbm1!=null&&lblbjbm!=null)
						drbjbm1.SelectedValue=lblbjbm.Text.Trim();
					lbldj=(System.Web.UI.WebControls.Label) oItem.FindControl("lbldj");
					if (drodj1!=null&&lbldj!=null)
						drodj1.SelectedValue=lbldj.Text.Trim();
					
			}	
		
		}
		private void dgData_UpdateCommand(object source, DataGridCommandEventArgs e)
		{
			LogicLayer.AchievementDetails oDetails=new AchievementDetails();
			
			System.Web.UI.WebControls.TextBox  txtcgmc,txtzsh,txtwcrq;
				System.Web.UI.WebControls.DropDownList drbjbm,drodj,txtpm;
			// EditItemIndex of 0 or more means an existing row is being saved. It reads the
			// controls with suffix 1 and takes the id from DataKeys, and it returns silently if
			// the item index falls outside the grid rows.
			if(dgData.EditItemIndex>=0)
			{
				if(e.Item.ItemIndex<0||e.Item.ItemIndex>=dgData.Items.Count)
					return;
				txtcgmc=(System.Web.UI.WebControls.TextBox ) e.Item.FindControl("txtcgmc1");
				drbjbm=(System.Web.UI.WebControls.DropDownList ) e.Item.FindControl("drbjbm1");
				drodj=(System.Web.UI.WebControls.DropDownList ) e.Item.FindControl("drodj1");
				
				txtwcrq=(System.Web.UI.WebControls.TextBox ) e.Item.FindControl("txtwcrq1");
				txtzsh=(System.Web.UI.WebControls.TextBox ) e.Item.FindControl("txtzsh1");
				txtpm=(System.Web.UI.WebControls.DropDownList ) e.Item.FindControl("txtpm1");
				oDetails.id=dgData.DataKeys[e.Item.ItemIndex].ToString();
			}
			else
			{
				// When no row is in edit mode, it reads the controls without the suffix from the
				// item that raised the command, and the record is added without an id.
				txtcgmc=(System.Web.UI.WebControls.TextBox ) e.Item.FindControl("txtcgmc");
				drbjbm=(System.Web.UI.WebControls.DropDownList ) e.Item.FindControl("drbjbm");
				drodj=(System.Web.UI.WebControls.DropDownList ) e.Item.FindControl("drodj");
				txtwcrq=(System.Web.UI.WebControls.TextBox ) e.Item.FindControl("txtwcrq");
				txtzsh=(System.Web.UI.WebControls.TextBox ) e.Item.FindControl("txtzsh");
				txtpm=(System.Web.UI.WebControls.DropDownList ) e.Item.FindControl("txtpm");
			}	
			// The checks stop at the first empty field and write an alert script into the
			// response. Nothing is saved and the grid keeps its edit state.
			if (txtcgmc.Text.Trim()=="")
				Response.Write("<script language=javascript>alert('请输入成果名称!');</script>");
			else if (txtwcrq.Text.Trim()=="")
				Response.Write("<script language=javascript>alert('请输入完成日期!');</script>");
			else if (txtzsh.Text.Trim()=="")
				Response.Write("<script language=javascript>alert('请输入证书号');</script>");
			else if  (txtpm.SelectedItem.Value=="")
					Response.Write("<script language=javascript>alert('请输入排名!');</script>");
			else
			{
			
				oDetails.userid =ts.IsNull(this.Session["bsdssqbuserid"],"").ToString();
				oDetails.cgmc=txtcgmc.Text;
				oDetails.bjbm =drbjbm.SelectedValue;
				oDetails.dj=drodj.SelectedValue;
				// The completion-date text is stored in field1.
				oDetails.field1=txtwcrq.Text;
				oDetails.zsh=txtzsh.Text;
				oDetails.pm=txtpm.SelectedItem.Value;
				
				// Same test as above: it decides between Update with the DataKeys id and Add. The
				// grid then leaves edit mode so the rebind shows plain rows.
				if (dgData.EditItemIndex >= 0)
					new LogicLayer.AchievementService().Update(oDetails);
				else
					new LogicLayer.AchievementService().Add(oDetails);
				dgData.EditItemIndex = -1;

				BindData();
			}
		}
		private void dgData_DeleteCommand(object source, DataGridCommandEventArgs e)
		{
			// DataKeys is indexed by the clicked row's ItemIndex. The confirm prompt added in
			// ItemCreated runs in the browser before this postback.
			string id = dgData.DataKeys[e.Item.ItemIndex].ToString();
			new LogicLayer.AchievementService().Delete(id);
			BindData();
		}

		
		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{

			// ItemIndex is -1 for header and footer items, so the hover colours go only on data
			// rows. lblXh gets a 1-based number, so row 0 shows "1".
			if (e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver", @"javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut", @"javascript:this.bgColor='#ffffff';");
			}

			Label lb;
			lb = (Label) e.Item.FindControl("lblXh");
			int i = e.Item.ItemIndex + 1;
			if (lb != null)
				lb.Text = i.ToString();
			Label lblbjbm,lbldj;
			lblbjbm=(Label) e.Item.FindControl("lblbjbm");
			lbldj=(Label) e.Item.FindControl("lbldj");
			// Codes "1" to "4" are replaced with the same words that the SQL puts in bjbm1; any
			// other text is left as it is.
			if(ts.IsNull(lblbjbm,"").ToString()!="")
			{
					if (lblbjbm.Text=="1")
						lblbjbm.Text="国家";
					if (lblbjbm.Text=="2")
					   lblbjbm.Text="省部";
					if (lblbjbm.Text=="3")
						lblbjbm.Text="校厅";
					if (lblbjbm.Text=="4")
						lblbjbm.Text="其他";
			}

			LinkButton deletebutton;
			deletebutton = (LinkButton) e.Item.FindControl("LinkButton1");
			if (deletebutton != null)
				deletebutton.Attributes.Add("onclick", "return confirm('确定要删除该记录吗?')");
			
		 }

	

		private void cmdExit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Removing the key ends the user scoping before the redirect to the index page.
			Session.Remove("bsdssqbuserid");
			Response.Redirect("../../index.aspx");
		}

		

		/// <summary>
		/// It runs for every bound item, so the edited row fills its suffix-1 lists and other items
		/// fill the plain ones. Each list runs its own query per item.
		/// </summary>
		private void dgData_ItemDataBound(object sender, DataGridItemEventArgs e)
		{
			DropDownList odrodj = (DropDownList)e.Item.FindControl("drodj");
			DropDownList odrodj1 = (DropDownList)e.Item.FindControl("drodj1");
			if (odrodj != null)
			{
				// The DataSource here is the whole DataSet, and a DropDownList binds from its
				// first table.
				odrodj.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select lwhjdcm,lwhjdc from dm_lwhjdc");
				odrodj.DataTextField = "lwhjdc";
			    odrodj.DataValueField = "lwhjdcm";
				odrodj.DataBind();
			}
			if (odrodj1 != null)
			{
				odrodj1.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select lwhjdcm,lwhjdc from dm_lwhjdc");
				odrodj1.DataTextField = "lwhjdc";
			    odrodj1.DataValueField = "lwhjdcm";
				odrodj1.DataBind();
			}

			DropDownList odrpm = (DropDownList)e.Item.FindControl("txtpm");
			DropDownList odrpm1 = (DropDownList)e.Item.FindControl("txtpm1");
			if (odrpm != null)
			{
				// It builds nine options, '无' and '1' to '8', with text equal to value.
				odrpm.DataSource =  SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select '无' dm,'无' dmmc union select '1' dm,'1' dmmc union select '2' dm,'2' dmmc union select '3' dm,'3' dmmc union select '4' dm,'4' dmmc union select '5' dm,'5' dmmc union select '6' dm,'6' dmmc union select '7' dm,'7' dmmc union select '8' dm,'8' dmmc").Tables[0].DefaultView;
				odrpm.DataTextField = "dmmc";
			    odrpm.DataValueField = "dm";
				odrpm.DataBind();
			}
			if (odrpm1 != null)
			{
				odrpm1.DataSource =  SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select '无' dm,'无' dmmc union select '1' dm,'1' dmmc union select '2' dm,'2' dmmc union select '3' dm,'3' dmmc union select '4' dm,'4' dmmc union select '5' dm,'5' dmmc union select '6' dm,'6' dmmc union select '7' dm,'7' dmmc union select '8' dm,'8' dmmc").Tables[0].DefaultView;
				odrpm1.DataTextField = "dmmc";
			    odrpm1.DataValueField = "dm";
				odrpm1.DataBind();
			}
		}

	}
}
