/*
 * Maintains the xk_bsdssqb_xzry rows for the user id held in Session["bsdssqbuserid"] in one
 * editable DataGrid, using the xk_bsdssqb_xzry class to add, update and delete. Page_Load always
 * highlights the same tab and binds only on the first request. Edit, cancel, update and delete
 * each adjust EditItemIndex or call the logic class, then rebind from the database. cmdExit
 * removes the shared session key and leaves the page.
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
	public class StaffPage : Nsoft.Common.PageBase
	{

		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.ImageButton cmdExit;
		protected bsdssqbTab SsdssqbTab1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			PageCtrl.EnterCtrl(this,ts.IsNull(Request.QueryString["Action"],"").ToString());

			// Unlike the course page, there is no view mode, so SsdssqbTab1 is always shown.
			SsdssqbTab1.SetHotTab(14);

			if (!this.Page.IsPostBack)
			{
				// Postbacks rely on view state for the rows and DataKeys that the command handlers
				// read.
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

			// Single quotes are doubled so the session value stays inside the quoted literal. The
			// grid is bound to the DefaultView of the first result table.
			this.dgData.DataSource =SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text , "select * from xk_bsdssqb_xzry where userid='"+ts.IsNull(this.Session["bsdssqbuserid"],"").ToString().Replace("'","''")+"'").Tables[0].DefaultView;
			this.dgData.DataBind();	
		}

		private void dgData_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The rebind returns the row to its read-only template.
			dgData.EditItemIndex=-1;
			BindData();
		}

		private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			dgData.EditItemIndex=e.Item.ItemIndex;
			// The rebind after setting EditItemIndex is what renders the edit controls for that
			// row.
			BindData();

		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
		
			xk_bsdssqb_xzryDetails oDetails = new xk_bsdssqb_xzryDetails();

			TextBox txtxm;
			TextBox txtzc;
			TextBox txtcdgznr; 
			
			//如果是编辑
			if (dgData.EditItemIndex >= 0)
			{
				// Protects DataKeys: with a row in edit mode, a command from an item without a
				// data index, such as ItemIndex -1, returns silently and saves nothing.
				if (e.Item.ItemIndex < 0   || e.Item.ItemIndex >= dgData.Items.Count) return;
				txtxm=(TextBox)e.Item.FindControl("txtxm1");
				txtzc=(TextBox)e.Item.FindControl("txtzc1");
				txtcdgznr=(TextBox)e.Item.FindControl("txtcdgznr1"); 
				
				oDetails.id = dgData.DataKeys[e.Item.ItemIndex].ToString();				
			}	
			else
			{
				// With no row in edit mode, the values come from the add controls, which have no 1
				// suffix. id stays unset, which marks the record as new for Add.
				txtxm =(TextBox)e.Item.FindControl("txtxm");
				txtzc =(TextBox)e.Item.FindControl("txtzc");
				txtcdgznr =(TextBox)e.Item.FindControl("txtcdgznr");
				

			}

			
			// All three fields are required. The first empty one is reported by a script alert,
			// and nothing is saved.
			if (txtxm.Text.Trim()=="")
			{
				Response.Write("<script language=javascript>alert('请输入姓名!');</script>");
			}
			else if(txtzc.Text.Trim()=="")
			{
				Response.Write("<script language=javascript>alert('请输入职称!');</script>");

			}
				
			else if(txtcdgznr.Text.Trim()=="")
			{
				Response.Write("<script language=javascript>alert('请输入承担工作内容!');</script>");
			}
			else
			{

				oDetails.userid=ts.IsNull(this.Session["bsdssqbuserid"],"").ToString();
				oDetails.xm=txtxm.Text;
				oDetails.zc=txtzc.Text;
				oDetails.cdgznr=txtcdgznr.Text;
				// EditItemIndex still holds the edited row here and decides between Update and
				// Add, so it is reset only afterwards.
				if (dgData.EditItemIndex >= 0) 
					new xk_bsdssqb_xzry().Update(oDetails);
				else
					new xk_bsdssqb_xzry().Add(oDetails);

				// Reset before BindData so the refreshed grid shows every row read-only.
				dgData.EditItemIndex = -1;

				BindData();
			}
		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{

			// The key comes from the view-state rows. Rebinding afterwards drops the deleted
			// record from the grid.
			string id = dgData.DataKeys[e.Item.ItemIndex].ToString();
			new xk_bsdssqb_xzry().Delete(id);
			BindData();
		}

		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			// Only data items have ItemIndex 0 or more, so header and footer get no hover colours.
			if (e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver" , "javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut" , "javascript:this.bgColor='#ffffff';");			
			}

			LinkButton btn = (LinkButton)e.Item.FindControl("LinkButton1");	
			// A cancelled confirm returns false and stops the delete postback.
			if (btn != null)
				btn.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");		
		}

		private void cmdExit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Removes the user id shared with the other declaration pages, then redirects.
			this.Session.Remove("bsdssqbuserid");
			Response.Redirect("../../index.aspx");
		}
	}

}
