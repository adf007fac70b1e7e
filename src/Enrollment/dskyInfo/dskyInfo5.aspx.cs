/*
 * Lists, edits, adds and deletes the xk_ssdssqb_cbzzjcqk rows whose userid equals the "id" query
 * value, all through one DataGrid. Page_Load binds the grid on the first request only. Each grid
 * command handler then changes EditItemIndex or writes through the xk_ssdssqb_cbzzjcqk logic
 * class, and calls BindData again so the grid shows the table's current rows. ItemCreated
 * decorates each row as it is built, and EditCommand copies each row's stored category code into
 * the edit row's dropdown after rebinding.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using Nsoft.Common;
using LogicLayer;
using GmisData;
namespace Gmis.Enrollment.dskyInfo
{
	public class dskyInfo5 : PageBase
	{
		protected System.Web.UI.WebControls.ImageButton cmdExit;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected Gmis.DisciplineBuild.TutorInfo.BasicInfoTab SsdsjbxxTab1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// PageCtrl.EnterCtrl gets the page and the "Action" query value before any binding; a
			// missing value is passed as an empty string.
			PageCtrl.EnterCtrl(this,ts.IsNull(Request.QueryString["Action"],"").ToString());
			// Postbacks skip the query, so the grid is restored from view state until a command
			// handler rebinds it.
			if(!this.IsPostBack)
				BindData();
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit, so the Load and grid handlers are attached
		/// before those events fire.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 Web 窗体设计器所必需的。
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
		#endregion

		private void BindData()
		{
			// The userid parameter is the same "id" query value that UpdateCommand stores, so
			// added rows appear here; lb1 turns code '1' into 专著 and '2' into 教材, and any other
			// code gives NULL.
			dgData.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select id,userid,mc,cbdw,rq,pm,lb, case lb when '1' then '专著' when '2' then '教材' end lb1 from xk_ssdssqb_cbzzjcqk where userid=@userid",new SqlParameter("@userid",ts.IsNull(Request.QueryString["id"],"").ToString())).Tables[0].DefaultView ;
			dgData.DataBind();			
		}
		private void dgData_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			dgData.EditItemIndex=-1;
			BindData();
		}		

		private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Rebinding after setting EditItemIndex makes the grid rebuild that row from its edit
			// template; the loop has to come after the rebind because the controls it looks for
			// exist only then.
			dgData.EditItemIndex=e.Item.ItemIndex;
			BindData();
			DropDownList drolb;
			Label lbllb;
			foreach(DataGridItem item in dgData.Items)
			{				
				// Rows lacking either drolb1 or lbllb are skipped; in the edit row a label text of
				// "2" selects the item whose value is "2", and a text not among the items makes
				// the SelectedValue setter throw.
				drolb=(DropDownList) item.FindControl("drolb1");
				lbllb=(Label)item.FindControl("lbllb");
				if(drolb!=null&&lbllb!=null)
					drolb.SelectedValue=lbllb.Text.Trim();
			}
		}
		
		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			xk_ssdssqb_cbzzjcqkDetails Md=new xk_ssdssqb_cbzzjcqkDetails();	
			TextBox txtmc,txtcbdw,txtrq,txtpm;
			DropDownList drolb;
			// A non-negative EditItemIndex means the row being edited is saved (controls with the
			// "1" suffix, key from DataKeys); otherwise a new record is added from the unsuffixed
			// controls in the row that raised the command.
			if(dgData.EditItemIndex>=0) 
			{
				// An index outside the rendered rows ends the handler with nothing saved or
				// rebound.
				if(e.Item.ItemIndex<0||e.Item.ItemIndex>=dgData.Items.Count) return;
				txtmc=(TextBox)e.Item.FindControl("txtmc1");
				drolb=(DropDownList)e.Item.FindControl("drolb1");
				txtcbdw=(TextBox)e.Item.FindControl("txtcbdw1");
				txtrq=(TextBox)e.Item.FindControl("txtrq1");
				txtpm=(TextBox)e.Item.FindControl("txtpm1");
				Md.id=dgData.DataKeys[e.Item.ItemIndex].ToString();  

			}  
			else
			{
				txtmc=(TextBox)e.Item.FindControl("txtmc");
				drolb=(DropDownList)e.Item.FindControl("drolb");
				txtcbdw=(TextBox)e.Item.FindControl("txtcbdw");
				txtrq=(TextBox)e.Item.FindControl("txtrq");
				txtpm=(TextBox)e.Item.FindControl("txtpm");
			}
			// Name, publisher and date are checked in that order; only the first empty one is
			// reported by a script alert, and nothing is saved or rebound.
			if(txtmc.Text.Trim()=="")
				Response.Write("<script language=javascript>alert('请输入名称!');</script>"); 
			else if(txtcbdw.Text.Trim()=="")
				Response.Write("<script language=javascript>alert('请输入出版单位!');</script>");
			else if(txtrq.Text.Trim()=="")
				Response.Write("<script language=javascript>alert('请输入日期!');</script>");
			else
			{
				Md.userid=ts.IsNull(Request.QueryString["id"],"").ToString();
				Md.mc=txtmc.Text;
				Md.lb=drolb.SelectedValue;
				Md.cbdw=txtcbdw.Text;
				Md.rq=txtrq.Text;
				Md.pm=txtpm.Text;			
				if(dgData.EditItemIndex>=0)
					new xk_ssdssqb_cbzzjcqk().Update(Md);	
				else
					new xk_ssdssqb_cbzzjcqk().Add(Md);
					
				// Leaving edit mode before the rebind makes every row render read-only again.
				dgData.EditItemIndex=-1;
				BindData();
			}
		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The key is read from DataKeys at the clicked row's index, the record is deleted, and
			// the rebind drops the row from the grid.
			string id=dgData.DataKeys[e.Item.ItemIndex].ToString();
			new xk_ssdssqb_cbzzjcqk().Delete(id);
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{

			// Header and footer items have ItemIndex -1, so only data rows get the hover colours.
			if (e.Item.ItemIndex >=0) 
			{
				e.Item.Attributes.Add ("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add ("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			Label lblXh;
			lblXh=(Label) e.Item.FindControl("lblXh");
			// The serial label shows the 1-based position; ItemIndex 0 shows "1".
			int i = e.Item.ItemIndex+1;
			if (lblXh!=null)
				lblXh.Text= i.ToString();
			Label labellb=(Label) e.Item.FindControl("lbllb");
			if(ts.IsNull(labellb,"").ToString()!="")
			{
				// Both checks run in turn, but once "1" has become 专著 the second cannot match; any
				// other text is left as it is.
				if(labellb.Text=="1")
					labellb.Text="专著";
				if(labellb.Text=="2")
					labellb.Text="教材";
			}
			
			LinkButton lbtDelete;
			// If the browser's confirm returns false, the delete postback is cancelled.
			lbtDelete=(LinkButton) e.Item.FindControl("LinkButton1");
			if (lbtDelete!=null)
				lbtDelete.Attributes.Add ("onclick", "return confirm('确定要删除该记录吗?')");
		}

		private void cmdExit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Response.Redirect("../../index.aspx");
		}
	}
}
