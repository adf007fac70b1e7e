/*
 * Lists, edits, adds and deletes the xk_ssdssqb_zczdgcqk project rows whose userid equals the "id"
 * query value, through one DataGrid. Page_Load binds on the first request only. Each command
 * handler changes EditItemIndex or writes through the xk_ssdssqb_zczdgcqk logic class, then calls
 * BindData again. The task-source dropdowns are filled from dm_lwxtly by ItemDataBound during each
 * DataBind, which is why EditCommand can set the edit row's selection right after rebinding.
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
	public class dskyInfo7 : PageBase
	{
		protected System.Web.UI.WebControls.ImageButton cmdExit;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;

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
			this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
			this.cmdExit.Click += new System.Web.UI.ImageClickEventHandler(this.cmdExit_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void BindData()
		{
			// rwly1 holds the lwxtly name that dm_lwxtly gives for the row's rwly code, for
			// display; the userid filter uses the same "id" value that UpdateCommand stores.
			dgData.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select id,userid,xmmc,wcxs,jdysdw,zyjl,pm,rwly,rwly1=(select lwxtly from dm_lwxtly where lwxtlym=xk_ssdssqb_zczdgcqk.rwly) from xk_ssdssqb_zczdgcqk where userid=@userid",new SqlParameter("@userid",ts.IsNull(Request.QueryString["id"],"").ToString())).Tables[0].DefaultView ;
			dgData.DataBind();			
		}
		private void dgData_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			dgData.EditItemIndex=-1;
			BindData();
		}		

		private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// BindData has to come first: it rebuilds the edit row and, through ItemDataBound,
			// fills drorwly1, so the selection below has items to match.
			dgData.EditItemIndex=e.Item.ItemIndex;
			BindData();
			DropDownList drorwly;
			Label lblrwly;
			foreach(DataGridItem item in dgData.Items)
			{				
				// Rows lacking either drorwly1 or lblrwly are skipped; a label text that is not
				// among the item values makes the SelectedValue setter throw.
				drorwly=(DropDownList) item.FindControl("drorwly1");
				lblrwly=(Label)item.FindControl("lblrwly");
				if(drorwly!=null&&lblrwly!=null)
					drorwly.SelectedValue=lblrwly.Text.Trim();
			}
		}
		
		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			xk_ssdssqb_zczdgcqkDetails Md=new xk_ssdssqb_zczdgcqkDetails();	
			TextBox txtxmmc,txtwcxs,txtjdysdw,txtzyjl,txtpm;
			DropDownList drorwly;
			// A non-negative EditItemIndex saves the edited row from controls with the "1" suffix
			// and its DataKeys key; otherwise a new record is built from the unsuffixed controls
			// in the row that raised the command.
			if(dgData.EditItemIndex>=0) 
			{
				// An index outside the rendered rows ends the handler with nothing saved or
				// rebound.
				if(e.Item.ItemIndex<0||e.Item.ItemIndex>=dgData.Items.Count) return;
				txtxmmc=(TextBox)e.Item.FindControl("txtxmmc1");
				drorwly=(DropDownList)e.Item.FindControl("drorwly1");
				txtwcxs=(TextBox)e.Item.FindControl("txtwcxs1");
				txtjdysdw=(TextBox)e.Item.FindControl("txtjdysdw1");
				txtzyjl=(TextBox)e.Item.FindControl("txtzyjl1");
				txtpm=(TextBox)e.Item.FindControl("txtpm1");
				Md.id=dgData.DataKeys[e.Item.ItemIndex].ToString();  

			}  
			else
			{
				txtxmmc=(TextBox)e.Item.FindControl("txtxmmc");
				drorwly=(DropDownList)e.Item.FindControl("drorwly");
				txtwcxs=(TextBox)e.Item.FindControl("txtwcxs");
				txtjdysdw=(TextBox)e.Item.FindControl("txtjdysdw");
				txtzyjl=(TextBox)e.Item.FindControl("txtzyjl");
				txtpm=(TextBox)e.Item.FindControl("txtpm");
			}
			// All five text fields are required, checked in the order name, completion form,
			// appraising unit, main conclusion, ranking; only the first empty one is reported, and
			// nothing is saved or rebound.
			if(txtxmmc.Text.Trim()=="")
				Response.Write("<script language=javascript>alert('请输入名称!');</script>"); 
			else if(txtwcxs.Text.Trim()=="")
				Response.Write("<script language=javascript>alert('请输入完成形式!');</script>");
			else if(txtjdysdw.Text.Trim()=="")
				Response.Write("<script language=javascript>alert('请输入鉴定验收单位!');</script>");
			else if(txtzyjl.Text.Trim()=="")
				Response.Write("<script language=javascript>alert('请输入主要结论!');</script>");
			else if(txtpm.Text.Trim()=="")
				Response.Write("<script language=javascript>alert('请输入排名!');</script>");
			else
			{
				Md.userid=ts.IsNull(Request.QueryString["id"],"").ToString();
				Md.xmmc=txtxmmc.Text;
				// Stores the lwxtlym code of the chosen item, which BindData resolves back to a
				// name in rwly1.
				Md.rwly=drorwly.SelectedItem.Value;
				Md.wcxs=txtwcxs.Text;
				Md.jdysdw=txtjdysdw.Text;
				Md.zyjl=txtzyjl.Text;
				Md.pm=txtpm.Text;			
				if(dgData.EditItemIndex>=0)
					new xk_ssdssqb_zczdgcqk().Update(Md);	
				else
					new xk_ssdssqb_zczdgcqk().Add(Md);
					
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
			new xk_ssdssqb_zczdgcqk().Delete(id);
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
						
			LinkButton lbtDelete;
			lbtDelete=(LinkButton) e.Item.FindControl("LinkButton1");
			// If the browser's confirm returns false, the delete postback is cancelled.
			if (lbtDelete!=null)
				lbtDelete.Attributes.Add ("onclick", "return confirm('确定要删除该记录吗?')");
		}

		private void cmdExit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Response.Redirect("../../index.aspx");
		}

		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Runs for every bound item, header and footer included; only items holding drorwly or
			// drorwly1 are filled, each by its own query, with lwxtly shown as text and the
			// lwxtlym code as value.
			DropDownList drorwly=(DropDownList) e.Item.FindControl("drorwly");
			DropDownList drorwly1=(DropDownList) e.Item.FindControl("drorwly1");
			if(drorwly!=null)
			{
				drorwly.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select lwxtlym,lwxtly from dm_lwxtly").Tables[0].DefaultView;
				drorwly.DataTextField="lwxtly";
				drorwly.DataValueField="lwxtlym";
				drorwly.DataBind();
			}
			if(drorwly1!=null)
			{
				drorwly1.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select lwxtlym,lwxtly from dm_lwxtly").Tables[0].DefaultView;
				drorwly1.DataTextField="lwxtly";
				drorwly1.DataValueField="lwxtlym";
				drorwly1.DataBind();
			}

		}
	}
}
