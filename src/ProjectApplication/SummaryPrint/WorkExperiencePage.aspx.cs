/*
 * Shows, adds, edits and deletes the work history rows of the user in the ssdssqbuserid session
 * entry through the dgData grid. BindData reloads all of that user's rows from xk_ssdssqb_zyxlyjl.
 * Each command handler changes EditItemIndex or calls HistoryDao, then calls BindData so the grid
 * shows the result. UpdateCommand decides between Update and Add from the edit state and the row
 * that fired the command. Exiting removes the session entry and returns to the index page.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Gmis.ProjectApplication.SummaryPrint
{
	public class WorkExperiencePage : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.ImageButton cmdExit;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;

		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected Gmis.ProjectApplication.SummaryPrint.ssdssqbTab SsdssqbTab1;
		protected Gmis.DisciplineBuild.TutorInfo.BasicInfoTab BasicInfoNavTab;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Set before the view check, so in view mode the hidden tab still receives it while
			// BasicInfoNavTab shows tab 4.
			SsdssqbTab1.SetHotTab(3);

			if(ts.IsNull(Request.QueryString["Action"],"").ToString().ToLower()=="view")
			{
				SsdssqbTab1.Visible = false;
				BasicInfoNavTab.Visible = true;
				BasicInfoNavTab.SetHotTab(4);
			}
			PageCtrl.EnterCtrl(this,ts.IsNull(Request.QueryString["Action"],"").ToString());
			// Binding happens on the first request; the handlers rebind after each change.
			if(!Page.IsPostBack)
				BindData();
		}
		
		protected  override void OnInit(EventArgs e)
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
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_CancelCommand);
			this.dgData.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_EditCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.cmdExit.Click += new System.Web.UI.ImageClickEventHandler(this.cmdExit_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}

		private void BindData()
		{
			// A missing session entry becomes an empty user id.
			dgData.DataSource=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select * from xk_ssdssqb_zyxlyjl where userid=@userid",new SqlParameter("@userid",ts.IsNull(Session["ssdssqbuserid"],"").ToString())).Tables[0].DefaultView;
			dgData.DataBind();
		}

		private void dgData_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{//点击修改按钮后的"取消"
			// Rebinding redraws the row in display form once the edit index is cleared.
			dgData.EditItemIndex=-1;
			BindData();
		}
		
		private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{//点击修改按钮
			// The index must be set before BindData so the row is rebuilt with its edit template.
			dgData.EditItemIndex=e.Item.ItemIndex;
			BindData();
		}
		
		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			LogicLayer.HistoryDetails zyxlyjl=new LogicLayer.HistoryDetails();

			TextBox txtqsny,txtjzny,txtgzbm,txtrz;

			// With EditItemIndex at -1, or a command from the entry row, the else branch runs and
			// leads to Add.
			if(dgData.EditItemIndex>=0 && e.Item.ItemIndex>=0)
			{
				if (e.Item.ItemIndex <0 ||e.Item.ItemIndex>=dgData.Items.Count)
					return;
				// Edit-mode controls carry a "1" suffix; controls without it belong to the add
				// row, so EditItemIndex and the row decide both the control names and whether Update or Add
				// is called.
				txtqsny = (TextBox) e.Item.FindControl("txtqsny1");
				txtjzny = (TextBox) e.Item.FindControl("txtjzny1");
				txtgzbm = (TextBox) e.Item.FindControl("txtgzbm1");
				txtrz = (TextBox) e.Item.FindControl("txtrz1");
				// The grid's data key for the clicked row tells Update which stored record to
				// change.
				zyxlyjl.id=dgData.DataKeys[e.Item.ItemIndex].ToString();
			}
			else
			{
				txtqsny = (TextBox) e.Item.FindControl("txtqsny");
				txtjzny = (TextBox) e.Item.FindControl("txtjzny");
				txtgzbm = (TextBox) e.Item.FindControl("txtgzbm");
				txtrz = (TextBox) e.Item.FindControl("txtrz");			
			}

			// Checks run in order: start date, end date, department, position. The first empty one
			// alerts and stops the save. Dates are stored as typed, with no parsing here.
			if (txtqsny.Text.Trim()=="")
				Response.Write("<script language=javascript>alert('"+"请输入自何年月!"+"');</script>");
			else if (txtjzny .Text.Trim()=="")
				Response.Write("<script language=javascript>alert('"+"请输入至何年月!"+"');</script>");
			else if (txtgzbm .Text.Trim()=="")
				Response.Write("<script language=javascript>alert('"+"请输入工作部门!"+"');</script>");
			else if (txtrz .Text.Trim()=="")
				Response.Write("<script language=javascript>alert('"+"请输入任职!"+"');</script>");
			else
			{
				zyxlyjl.userid=ts.IsNull(Session["ssdssqbuserid"],"").ToString(); 
				zyxlyjl.qsny=txtqsny.Text ;
				zyxlyjl.jzny=txtjzny.Text;
				zyxlyjl.gzbm=txtgzbm.Text;
				zyxlyjl.rz=txtrz.Text;

				if (dgData.EditItemIndex>=0 && e.Item.ItemIndex>=0)
					new LogicLayer.HistoryDao().Update(zyxlyjl);
				else
					new LogicLayer.HistoryDao().Add(zyxlyjl);

				// Leaves edit mode and rebinds so the saved row appears in display form.
				dgData.EditItemIndex=-1;
				BindData();
			}
		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The key comes from the clicked row; the confirm dialog added in ItemCreated must
			// have been accepted for this postback to arrive.
			string id=dgData.DataKeys[e.Item.ItemIndex].ToString();
			new LogicLayer.HistoryDao().Delete(id);
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header and footer items have ItemIndex -1 and get no hover colours.
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';"); 
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';"); 
			}
			
			//设置序号
			Label lblXh=(Label)e.Item.FindControl("lblXh");
			// Rows are numbered from 1: ItemIndex 0 shows 1.
			int Xh=e.Item.ItemIndex+1;
			if(lblXh !=null)
				lblXh.Text=Xh.ToString();
			
			//删除警告
			LinkButton btndel=(LinkButton)e.Item.FindControl("LinkButton1");
			if(btndel !=null)
				btndel.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
		}

		private void cmdExit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{//退出
			// Leaves without saving a row still being edited.
			Session.Remove("ssdssqbuserid");
			Response.Redirect("../../index.aspx");
		}

	}
}
