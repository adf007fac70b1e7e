/*
 * Lists, adds, edits and deletes the xk_bsdssqb_zjkc rows for the user id held in
 * Session["bsdssqbuserid"], all through one DataGrid. Page_Load picks a tab strip from the Action
 * query value and binds the grid only on the first request. Each grid command then changes
 * EditItemIndex, writes through CourseLogic where needed, and calls BindData again so the grid
 * shows the current rows. The session key must already be set before this page is used, and
 * cmdExit clears it.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.HtmlControls;
using GmisData;
using LogicLayer;
using System.Web.UI.WebControls;
using Infragistics.WebUI.UltraWebGrid;
using Nsoft.Common;
namespace Gmis.DeclarationPages
{
	public class CoursePage : Nsoft.Common.PageBase
	{

		protected System.Web.UI.WebControls.ImageButton cmdExit;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected bsdssqbTab SsdssqbTab1;
		/// <summary>
		/// Shown in place of SsdssqbTab1 when Action is view.
		/// </summary>
		protected Gmis.DisciplineBuild.TutorInfo.BasicInfoTab InfoTabs;

		private void Page_Load(object sender, System.EventArgs e)
		{
			PageCtrl.EnterCtrl(this,ts.IsNull(Request.QueryString["Action"],"").ToString());

			// ToLower makes the check case-insensitive, so "View" and "VIEW" also switch to the
			// InfoTabs strip.
			if (ts.IsNull(Request.QueryString["Action"],"").ToString().ToLower() =="view")
			{
				SsdssqbTab1.Visible =false;
				InfoTabs.Visible =true;
                InfoTabs.SetHotTab(10);
			}
			else
			{
                SsdssqbTab1.SetHotTab(13);
			}
			// Postbacks do not rebind, so the rows and DataKeys come back from view state and the
			// command handlers can read them before they rebind.
			if (!this.Page.IsPostBack)
			{
				BindData();

			}
		}

		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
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
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_CancelCommand);
			this.dgData.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_EditCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.cmdExit.Click += new System.Web.UI.ImageClickEventHandler(this.cmdExit_Click);
			base.Load+=new EventHandler(Page_Load);
		}
	
		#endregion

		private void BindData()
		{

			// Doubling single quotes keeps the session value inside the quoted literal, e.g.
			// O'Neil is sent as 'O''Neil'. Only the first table of the result is bound, through
			// its DefaultView.
			this.dgData.DataSource =SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text , "select id,userid,sj,kcmc,ks,skdx from xk_bsdssqb_zjkc where userid='"+ts.IsNull(this.Session["bsdssqbuserid"],"").ToString().Replace("'","''")+"'").Tables[0].DefaultView;
			this.dgData.DataBind();	
		}

		private void dgData_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The rebind is what makes the row render from its item template again instead of its
			// edit controls.
			dgData.EditItemIndex=-1;
			BindData();
		}

		private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			dgData.EditItemIndex=e.Item.ItemIndex;
			// Setting EditItemIndex alone changes nothing on screen; the rebind builds the edit
			// controls, so the loop below must come after it or droskdx1 would not exist yet.
			BindData();
			foreach(DataGridItem oItem in dgData.Items)
			{
				DropDownList droSkdx =(DropDownList)oItem.FindControl("droskdx1");//授课对象
				Label lblskdx =(Label)oItem.FindControl("lblskdx");
				// Only the row in edit mode holds both controls, so other rows are skipped. The
				// dropdown takes the item whose value equals the trimmed label text; if none
				// matches, it keeps its default selection.
				if( droSkdx !=null && lblskdx !=null)
				{
					for(int i=0;i<droSkdx.Items.Count;i++)
					{
						if(droSkdx.Items[i].Value==lblskdx.Text.Trim())
						{
							droSkdx.Items[i].Selected=true;
							break;
						}
					}
				}
			}

		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
		
			xk_bsdssqb_zjkcDetails oDetails = new xk_bsdssqb_zjkcDetails();

			TextBox txtsj;
			TextBox txtkcmc;
			TextBox txtks; 
			DropDownList droSkdx;
			
			//如果是编辑
			if (dgData.EditItemIndex >= 0)
			{
				// Protects the DataKeys lookup: if a row is in edit mode but the command came from
				// an item with no data index, such as ItemIndex -1, the handler returns without
				// saving or showing a message.
				if (e.Item.ItemIndex < 0   || e.Item.ItemIndex >= dgData.Items.Count) return;
				txtsj=(TextBox)e.Item.FindControl("txtsj1");
				txtkcmc=(TextBox)e.Item.FindControl("txtkcmc1");
				txtks=(TextBox)e.Item.FindControl("txtks1"); 
				droSkdx =(DropDownList)e.Item.FindControl("droskdx1");
				
				// Only the edit path sets oDetails.id; the add path leaves it unset.
				oDetails.id = dgData.DataKeys[e.Item.ItemIndex].ToString();				
			}	
			else
			{
				// With no row in edit mode, the values come from the add controls, which have the
				// same names without the 1 suffix.
				txtsj =(TextBox)e.Item.FindControl("txtsj");
				txtkcmc =(TextBox)e.Item.FindControl("txtkcmc");
				txtks =(TextBox)e.Item.FindControl("txtks");
				droSkdx =(DropDownList)e.Item.FindControl("droskdx");
				

			}

			
			// Fields are checked in order and only the first empty one is reported through a
			// script alert. Nothing is saved and edit mode stays as it was. The dropdown value is
			// never checked.
			if (txtsj.Text.Trim()=="")
			{
				Response.Write("<script language=javascript>alert('请输入时间!');</script>");
			}
			else if(txtkcmc.Text.Trim()=="")
			{
				Response.Write("<script language=javascript>alert('请输入课程名称!');</script>");

			}
				
			else if(txtks.Text.Trim()=="")
			{
				Response.Write("<script language=javascript>alert('请输入课时!');</script>");
			}
			else
			{

				oDetails.userid=ts.IsNull(this.Session["bsdssqbuserid"],"").ToString();
				oDetails.sj=txtsj.Text;
				oDetails.kcmc=txtkcmc.Text;
				oDetails.ks=txtks.Text;
				oDetails.skdx=droSkdx.SelectedValue;
				// EditItemIndex chooses between Update and Add, so it is reset only after this
				// choice.
				if (dgData.EditItemIndex >= 0) 
					new CourseLogic().Update(oDetails);
				else
					new CourseLogic().Add(oDetails);

				// Resetting before BindData makes the refreshed grid render every row read-only.
				dgData.EditItemIndex = -1;

				BindData();
			}
		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{

			// The key comes from the rows restored from view state. BindData then reloads the grid
			// without the deleted record.
			string id = dgData.DataKeys[e.Item.ItemIndex].ToString();
			new CourseLogic().Delete(id);
			BindData();
		}

		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			// Header and footer items have ItemIndex -1, so only data rows get the hover colours.
			if (e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver" , "javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut" , "javascript:this.bgColor='#ffffff';");			
			}

			LinkButton btn = (LinkButton)e.Item.FindControl("LinkButton1");	
			// Returning false from confirm cancels the postback, so DeleteCommand runs only after
			// the user agrees.
			if (btn != null)
				btn.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");		
		}

		private void cmdExit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Clears the user id shared with the other declaration pages before leaving.
			this.Session.Remove("bsdssqbuserid");
			Response.Redirect("../../index.aspx");
		}

    }

}
