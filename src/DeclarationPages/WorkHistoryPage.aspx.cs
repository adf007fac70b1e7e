/*
 * Edits the xk_bsdssqb_zyxlyjl rows of one user in a DataGrid. It is also the page here that
 * stores that user id in Session["bsdssqbuserid"], taking it from the id query value, for the grid
 * queries on this and the other declaration pages. Page_Load sets the session key, picks a tab
 * strip from Action, and binds only on the first request. Grid commands change EditItemIndex or
 * write through the xk_bsdssqb_zyxlyjl class, then rebind. ItemCreated also numbers the rows.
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
	public class WorkHistoryPage : Nsoft.Common.PageBase
	{

		protected System.Web.UI.WebControls.ImageButton cmdExit;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected bsdssqbTab SsdssqbTab1;
		/// <summary>
		/// Shown instead of SsdssqbTab1 when Action is view.
		/// </summary>
		protected Gmis.DisciplineBuild.TutorInfo.BasicInfoTab InfoTabs;

		private void Page_Load(object sender, System.EventArgs e)
		{
			PageCtrl.EnterCtrl(this,ts.IsNull(Request.QueryString["Action"],"").ToString());

			// This runs on every request, postbacks included, so the id query value must stay on
			// the URL or the key is replaced. It must also run before BindData, which reads the
			// key.
			this.Session["bsdssqbuserid"] = ts.IsNull(Request.QueryString["id"],"").ToString();
			// Set even in view mode, where this strip is then hidden.
			SsdssqbTab1.SetHotTab(2);

			// ToLower makes the Action check case-insensitive.
			if (ts.IsNull(Request.QueryString["Action"],"").ToString().ToLower() =="view")
			{
				SsdssqbTab1.Visible =false;
				InfoTabs.Visible =true;
                InfoTabs.SetHotTab(4);
			}

			// Postbacks keep the rows and DataKeys from view state instead of querying again.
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

			// Single quotes are doubled so the id stays inside the quoted literal, e.g. O'Neil is
			// sent as 'O''Neil'. The grid binds to the DefaultView of the first table.
			this.dgData.DataSource =SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text , "select * from xk_bsdssqb_zyxlyjl where userid='"+ts.IsNull(this.Session["bsdssqbuserid"],"").ToString().Replace("'","''")+"'").Tables[0].DefaultView;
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
			// The edit controls of the chosen row are created only by this rebind.
			BindData();

		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
		
			xk_bsdssqb_zyxlyjlDetails oDetails = new xk_bsdssqb_zyxlyjlDetails();

			TextBox txtqsny;
			TextBox txtjzny;
			TextBox txtgzbm;
			TextBox txtrz; 
			
			//如果是编辑
			if (dgData.EditItemIndex >= 0)
			{
				// If a row is in edit mode but the command came from an item with ItemIndex -1 or
				// past the last row, the handler returns before reading DataKeys, and nothing is
				// saved.
				if (e.Item.ItemIndex < 0   || e.Item.ItemIndex >= dgData.Items.Count) return;
				txtqsny=(TextBox)e.Item.FindControl("txtqsny1");
				txtjzny=(TextBox)e.Item.FindControl("txtjzny1");
				txtgzbm=(TextBox)e.Item.FindControl("txtgzbm1");
				txtrz=(TextBox)e.Item.FindControl("txtrz1"); 
				
				// Only the edit path sets oDetails.id; new records are passed to Add without one.
				oDetails.id = dgData.DataKeys[e.Item.ItemIndex].ToString();				
			}	
			else
			{
				// With no row in edit mode, the values come from the add controls, which have no 1
				// suffix.
				txtqsny =(TextBox)e.Item.FindControl("txtqsny");
				txtjzny =(TextBox)e.Item.FindControl("txtjzny");
				txtgzbm =(TextBox)e.Item.FindControl("txtgzbm");
				txtrz =(TextBox)e.Item.FindControl("txtrz");
				

			}

			
			// All four fields are required and checked in order. Only the first empty one is
			// alerted, and nothing is saved until all are filled. The dates are not checked for
			// format or order.
			if (txtqsny.Text.Trim()=="")
			{
				Response.Write("<script language=javascript>alert('请输入自何年月!');</script>");
			}
			else if(txtjzny.Text.Trim()=="")
			{
				Response.Write("<script language=javascript>alert('请输入至何年月!');</script>");

			}
				
			else if(txtgzbm.Text.Trim()=="")
			{
				Response.Write("<script language=javascript>alert('请输入工作部门!');</script>");
			}
			else if(txtrz.Text.Trim()=="")
			{
				Response.Write("<script language=javascript>alert('请输入任职!');</script>");
			}
			else
			{

				oDetails.userid=ts.IsNull(this.Session["bsdssqbuserid"],"").ToString();
				oDetails.qsny=txtqsny.Text;
				oDetails.jzny=txtjzny.Text;
				oDetails.gzbm=txtgzbm.Text;
				oDetails.rz=txtrz.Text;
				// EditItemIndex is reset only after this choice between Update and Add.
				if (dgData.EditItemIndex >= 0) 
					new xk_bsdssqb_zyxlyjl().Update(oDetails);
				else
					new xk_bsdssqb_zyxlyjl().Add(oDetails);

				// Reset before BindData so every row renders read-only.
				dgData.EditItemIndex = -1;

				BindData();
			}
		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{

			// The key comes from view state. BindData then reloads without the deleted record.
			string id = dgData.DataKeys[e.Item.ItemIndex].ToString();
			new xk_bsdssqb_zyxlyjl().Delete(id);
			BindData();
		}

		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			// Only data rows, with ItemIndex 0 or more, get hover colours.
			if (e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver" , "javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut" , "javascript:this.bgColor='#ffffff';");			
			}

			Label lblXh =(Label)e.Item.FindControl("lblXh");//自动生成序号
			// Numbers follow grid position, not record ids: ItemIndex 0 shows 1 and ItemIndex 2
			// shows 3, so the numbers shift after a delete.
			int xh=e.Item.ItemIndex+1;
			if(lblXh !=null)
				lblXh.Text =xh.ToString();

			LinkButton btn = (LinkButton)e.Item.FindControl("LinkButton1");	
			// A cancelled confirm returns false and stops the delete postback.
			if (btn != null)
				btn.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");		
		}

		private void cmdExit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Removes the user id this page stored, then redirects to the index page.
			this.Session.Remove("bsdssqbuserid");
			Response.Redirect("../../index.aspx");
		}

    }

}
