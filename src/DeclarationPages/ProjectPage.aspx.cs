/*
 * Lets a user list, add, edit and delete rows of xk_bsdssqb_zczdgcqk that belong to the user id
 * held in session key bsdssqbuserid. Page_Load chooses the tab control from the Action query
 * string and binds the grid only on the first request. Grid commands either change EditItemIndex
 * or call ProjectService, and each one ends with a BindData call. During each bind, ItemCreated
 * and ItemDataBound decorate the rows and fill their drop-down lists. One update handler covers
 * both an edited row and a new-entry row, and it tells them apart by EditItemIndex.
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
	/// Code-behind that keeps its state in the grid's view state and in session key bsdssqbuserid;
	/// that key scopes every query and save.
	/// </summary>
	public class ProjectPage : Nsoft.Common.PageBase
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
			// Case-insensitive, so "View" also shows BasicInfoTab with tab 8 and hides
			// SsdssqbTab1; other values keep SsdssqbTab1 with tab 9.
			if(ts.IsNull(Request.QueryString["Action"],"").ToString().ToLower()=="view")
			{
				SsdssqbTab1.Visible=false;
				BasicInfoTab.Visible=true;
				BasicInfoTab.SetHotTab(8);
			}
			else 
				SsdssqbTab1.SetHotTab(9);
			// Binding only on the first request leaves the rows and DataKeys in view state for the
			// command handlers, and each handler that changes data rebinds by itself.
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
		/// Reads the session user's rows with the id passed as a parameter. rwly1 is looked up in
		/// dm_lwxtly by the rwly code, and field1 and field2 come back as stored.
		/// </summary>
		private void BindData()
				
		{
			dgData.DataSource= SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select id,userid,xmmc,wcxs,jdysdw,zyjl,pm,rwly,rwly1=(select lwxtly from dm_lwxtly where lwxtlym=xk_bsdssqb_zczdgcqk.rwly),field1,field2 from xk_bsdssqb_zczdgcqk where userid=@userid",new SqlParameter("@userid",ts.IsNull(this.Session["bsdssqbuserid"],"").ToString())).Tables[0].DefaultView;
			dgData.DataBind();
     }
         private void dgData_CancelCommand(object source, DataGridCommandEventArgs e)
		{
			dgData.EditItemIndex = -1;
			BindData();
		}
		
		private void dgData_EditCommand(object source, DataGridCommandEventArgs e)
		{
			// EditItemIndex must be set before the rebind so the edited row is built from the edit
			// template. drorwly1 is filled in ItemDataBound during that bind, and only then can it
			// take the value of hidden label lblrwly.
			dgData.EditItemIndex = e.Item.ItemIndex;
			BindData();
				System.Web.UI.WebControls.DropDownList drorwly1;
				System.Web.UI.WebControls.Label lblrwly;
				foreach (DataGridItem oItem in dgData.Items) 
					{
						
						drorwly1=(System.Web.UI.WebControls.DropDownList) oItem.FindControl("drorwly1");
						lblrwly=(System.Web.UI.WebControls.Label) oItem.FindControl("lblrwly");
						if (drorwly1!=null&&lblrwly!=null)
							drorwly1.SelectedValue=lblrwly.Text.Trim();
					}	
		
		}
		private void dgData_UpdateCommand(object source, DataGridCommandEventArgs e)
		{
			LogicLayer.ProjectDetails2 oDetails=new ProjectDetails2();
			
			System.Web.UI.WebControls.TextBox  txtxmmc,txtwcxs,txtwcrq,txtjdysdw,txtzyjl;
			System.Web.UI.WebControls.DropDownList drorwly,txtpm;
			// With a row in edit mode, it reads the controls with suffix 1 and the id from
			// DataKeys, and it returns silently if the item index is outside the grid rows.
			if(dgData.EditItemIndex>=0)
			{
				if(e.Item.ItemIndex<0||e.Item.ItemIndex>=dgData.Items.Count)
					return;
				txtxmmc=(System.Web.UI.WebControls.TextBox ) e.Item.FindControl("txtxmmc1");
				drorwly=(System.Web.UI.WebControls.DropDownList ) e.Item.FindControl("drorwly1");
				txtwcxs=(System.Web.UI.WebControls.TextBox ) e.Item.FindControl("txtwcxs1");
				txtwcrq=(System.Web.UI.WebControls.TextBox ) e.Item.FindControl("txtwcrq1");
				txtjdysdw=(System.Web.UI.WebControls.TextBox ) e.Item.FindControl("txtjdysdw1");
				txtzyjl=(System.Web.UI.WebControls.TextBox ) e.Item.FindControl("txtzyjl1");
				txtpm=(System.Web.UI.WebControls.DropDownList ) e.Item.FindControl("txtpm1");
				oDetails.id=dgData.DataKeys[e.Item.ItemIndex].ToString();
			}
			else
			{
				// Without an edited row, it reads the unsuffixed controls of the item that raised
				// the command and adds the record without an id.
				txtxmmc=(System.Web.UI.WebControls.TextBox ) e.Item.FindControl("txtxmmc");
				drorwly=(System.Web.UI.WebControls.DropDownList ) e.Item.FindControl("drorwly");
				txtwcxs=(System.Web.UI.WebControls.TextBox ) e.Item.FindControl("txtwcxs");
				txtwcrq=(System.Web.UI.WebControls.TextBox ) e.Item.FindControl("txtwcrq");
				txtjdysdw=(System.Web.UI.WebControls.TextBox ) e.Item.FindControl("txtjdysdw");
				txtzyjl=(System.Web.UI.WebControls.TextBox ) e.Item.FindControl("txtzyjl");
				txtpm=(System.Web.UI.WebControls.DropDownList ) e.Item.FindControl("txtpm");
			}	
			// It stops at the first empty required field and writes an alert script into the
			// response, so nothing is saved. txtwcrq is not among the checked fields.
			if (txtxmmc.Text.Trim()=="")
				Response.Write("<script language=javascript>alert('请输入名称!');</script>");
			else if (txtwcxs.Text.Trim()=="")
				Response.Write("<script language=javascript>alert('请输入完成形式!');</script>");
			else if (txtjdysdw.Text.Trim()=="")
				Response.Write("<script language=javascript>alert('请输入鉴定验收单位!');</script>");
			else if (txtzyjl.Text.Trim()=="")
				Response.Write("<script language=javascript>alert('请输入主要结论!');</script>");
			else if  (txtpm.SelectedItem.Value=="")
					Response.Write("<script language=javascript>alert('请输入排名!');</script>");
			else
			{
			
				oDetails.userid =ts.IsNull(this.Session["bsdssqbuserid"],"").ToString();
				oDetails.xmmc=txtxmmc.Text;
				oDetails.rwly =drorwly.SelectedValue;
				oDetails.wcxs=txtwcxs.Text;
				// The date text from txtwcrq is stored in field1.
				oDetails.field1=txtwcrq.Text;
				oDetails.jdysdw =txtjdysdw.Text;
				oDetails.zyjl=txtzyjl.Text;
				oDetails.pm=txtpm.SelectedItem.Value;
				
				// The same test chooses Update or Add. After the save, edit mode is cleared so the
				// rebind shows plain rows.
				if (dgData.EditItemIndex >= 0)
					new LogicLayer.ProjectService().Update(oDetails);
				else
					new LogicLayer.ProjectService().Add(oDetails);
				dgData.EditItemIndex = -1;

				BindData();
			}
		}
		private void dgData_DeleteCommand(object source, DataGridCommandEventArgs e)
		{
			// The key comes from DataKeys at the clicked row's index. The confirm prompt attached
			// in ItemCreated runs in the browser first.
			string id = dgData.DataKeys[e.Item.ItemIndex].ToString();
			new LogicLayer.ProjectService().Delete(id);
			BindData();
		}

		
		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{

			// Header and footer items have ItemIndex -1 and get no hover colours. lblXh shows
			// ItemIndex plus one, so row 0 reads "1".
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
			LinkButton deletebutton;
			deletebutton = (LinkButton) e.Item.FindControl("LinkButton1");
			if (deletebutton != null)
				deletebutton.Attributes.Add("onclick", "return confirm('确定要删除该记录吗?')");
			
		 }

	

		private void cmdExit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// It drops the user id from session before the redirect, so the next visit to this
			// page has no rows to show.
			Session.Remove("bsdssqbuserid");
			Response.Redirect("../../index.aspx");
		}

		

		/// <summary>
		/// Runs for every bound item and fills whichever lists the item has: the suffix-1 lists on
		/// the edited row, the plain ones elsewhere. Each list runs its own query.
		/// </summary>
		private void dgData_ItemDataBound(object sender, DataGridItemEventArgs e)
		{
			DropDownList odrorwly = (DropDownList)e.Item.FindControl("drorwly");
			DropDownList odrorwly1 = (DropDownList)e.Item.FindControl("drorwly1");
			if (odrorwly != null)
			{
				odrorwly.DataSource =  SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select lwxtlym,lwxtly from dm_lwxtly").Tables[0].DefaultView;
				odrorwly.DataTextField = "lwxtly";
			    odrorwly.DataValueField = "lwxtlym";
				odrorwly.DataBind();
			}
			if (odrorwly1 != null)
			{
				odrorwly1.DataSource =  SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select lwxtlym,lwxtly from dm_lwxtly").Tables[0].DefaultView;
				odrorwly1.DataTextField = "lwxtly";
			    odrorwly1.DataValueField = "lwxtlym";
				odrorwly1.DataBind();
			}
			
			DropDownList odrpm = (DropDownList)e.Item.FindControl("txtpm");
			DropDownList odrpm1 = (DropDownList)e.Item.FindControl("txtpm1");
			if (odrpm != null)
			{
				// Nine options, '无' and '1' to '8', each with text equal to its value.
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
