/*
 * Lists, edits, adds and deletes the xk_ssdssqb_cghjqk award rows whose userid equals the "id"
 * query value, through one DataGrid. Page_Load binds on the first request only; command handlers
 * change EditItemIndex or write through the xk_ssdssqb_cghjqk logic class, then call BindData
 * again. Three coded fields are chosen from dropdowns. ItemDataBound fills the grade dropdowns
 * from dm_lwhjdc while DataBind runs, so by the time EditCommand sets the selections in the edit
 * row, the lists already hold their items.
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
	public class dskyInfo6 : PageBase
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
			// convert style 111 returns rq as year/month/day text; bjbm1 maps codes 1 to 3 to a
			// level name, dj1 looks up the grade name in dm_lwhjdc by the dj code, and field11
			// maps codes 1 to 4 to an award kind, with unknown codes giving NULL.
			dgData.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select id,userid,cgmc,convert(varchar,rq,111) rq,zsh,pm,bjbm,dj,case bjbm when '1' then '国家' when '2' then '省部' when '3' then '其他' end bjbm1,dj1=(select lwhjdc from dm_lwhjdc where lwhjdcm=xk_ssdssqb_cghjqk.dj),field1,case field1 when '1' then '科技进步奖' when '2' then '自然科学奖' when '3' then '发明奖' when '4' then '其他' end field11  from xk_ssdssqb_cghjqk where userid=@userid",new SqlParameter("@userid",ts.IsNull(Request.QueryString["id"],"").ToString())
				).Tables[0].DefaultView ;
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
			// fills drodj1, so the selections set below have items to match.
			dgData.EditItemIndex=e.Item.ItemIndex;
			BindData();
			DropDownList drbjbm,drodj,drojx;
			Label lblbjbm,lbldj,lbljx;
			foreach(DataGridItem item in dgData.Items)
			{				
				// Each of the three dropdown and label pairs is handled on its own and skipped
				// when either control is missing from the row.
				drbjbm=(DropDownList) item.FindControl("drbjbm1");
				lblbjbm=(Label)item.FindControl("lblbjbm");
				if(drbjbm!=null&&lblbjbm!=null)
					drbjbm.SelectedValue=lblbjbm.Text.Trim();

				drodj=(DropDownList) item.FindControl("drodj1");
				lbldj=(Label)item.FindControl("lbldj");
				if(drodj!=null&&lbldj!=null)
					drodj.SelectedValue=lbldj.Text.Trim();
				drojx=(DropDownList) item.FindControl("drojx1");
				lbljx=(Label)item.FindControl("lbljx");
				if(drojx!=null&&lbljx!=null)
					drojx.SelectedValue=lbljx.Text.Trim();
			}
		}
		
		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			xk_ssdssqb_cghjqkDetails Md=new xk_ssdssqb_cghjqkDetails();	
			TextBox txtcgmc,txtrq,txtzsh,txtpm;
			DropDownList drbjbm,drodj,drojx;
			// A non-negative EditItemIndex saves the edited row from controls with the "1" suffix
			// and its DataKeys key; otherwise a new record is built from the unsuffixed controls
			// in the row that raised the command.
			if(dgData.EditItemIndex>=0) 
			{
				// An index outside the rendered rows ends the handler with nothing saved or
				// rebound.
				if(e.Item.ItemIndex<0||e.Item.ItemIndex>=dgData.Items.Count) return;
				txtcgmc=(TextBox)e.Item.FindControl("txtcgmc1");
				drbjbm=(DropDownList)e.Item.FindControl("drbjbm1");
				drodj=(DropDownList)e.Item.FindControl("drodj1");
				drojx=(DropDownList)e.Item.FindControl("drojx1");
				txtrq=(TextBox)e.Item.FindControl("txtrq1");
				txtzsh=(TextBox)e.Item.FindControl("txtzsh1");
				txtpm=(TextBox)e.Item.FindControl("txtpm1");
				Md.id=dgData.DataKeys[e.Item.ItemIndex].ToString();  

			}  
			else
			{
				txtcgmc=(TextBox)e.Item.FindControl("txtcgmc");
				drbjbm=(DropDownList)e.Item.FindControl("drbjbm");
				drodj=(DropDownList)e.Item.FindControl("drodj");
				drojx=(DropDownList)e.Item.FindControl("drojx");
				txtrq=(TextBox)e.Item.FindControl("txtrq");
				txtzsh=(TextBox)e.Item.FindControl("txtzsh");
				txtpm=(TextBox)e.Item.FindControl("txtpm");
			}
			// Required fields are checked in the order name, date, certificate number, ranking;
			// only the first empty one is reported, and nothing is saved or rebound.
			if(txtcgmc.Text.Trim()=="")
				Response.Write("<script language=javascript>alert('请输入成果名称!');</script>"); 
			else
			{
				if(txtrq.Text.Trim()=="")
					Response.Write("<script language=javascript>alert('请输入日期!');</script>"); 
				else if(txtzsh.Text.Trim()=="")
					Response.Write("<script language=javascript>alert('请输入证书号');</script>"); 
				else if(txtpm.Text.Trim()=="")
					Response.Write("<script language=javascript>alert('请输入排名!');</script>"); 
				else
				{
					Md.userid=ts.IsNull(Request.QueryString["id"],"").ToString();
					Md.cgmc=txtcgmc.Text;
					// The stored codes are the dropdown values, the same codes the SELECT in
					// BindData turns back into names.
					Md.bjbm=drbjbm.SelectedValue;
					Md.dj=drodj.SelectedValue;
					Md.field1=drojx.SelectedValue;
					Md.rq=txtrq.Text;
					Md.zsh=txtzsh.Text;
					Md.pm=txtpm.Text;			
					if(dgData.EditItemIndex>=0)
						new xk_ssdssqb_cghjqk().Update(Md);	
					else
						new xk_ssdssqb_cghjqk().Add(Md);
					
					// Leaving edit mode before the rebind makes every row render read-only again.
					dgData.EditItemIndex=-1;
					BindData();
				}
			}
		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The key is read from DataKeys at the clicked row's index, the record is deleted, and
			// the rebind drops the row from the grid.
			string id=dgData.DataKeys[e.Item.ItemIndex].ToString();
			new xk_ssdssqb_cghjqk().Delete(id);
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
			Label lblbjbm=(Label) e.Item.FindControl("lblbjbm");
			Label lbldj=(Label) e.Item.FindControl("lbldj");
			// Label text "1" becomes 国家, "2" 省部 and "3" 其它; each check sees the already rewritten
			// text, so only one can apply, and other texts stay as they are.
			if(ts.IsNull(lblbjbm,"").ToString()!="")
			{
				if(lblbjbm.Text=="1")
					lblbjbm.Text="国家";
				if(lblbjbm.Text=="2")
					lblbjbm.Text="省部";
				if(lblbjbm.Text=="3")
					lblbjbm.Text="其它";
			}
						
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
			// Runs for every bound item, header and footer included; only items holding drodj or
			// drodj1 are filled, each by its own query, with lwhjdc shown as text and the lwhjdcm
			// code, which is what dj stores, as value.
			DropDownList drodj=(DropDownList) e.Item.FindControl("drodj");
			DropDownList drodj1=(DropDownList) e.Item.FindControl("drodj1");
			if(drodj!=null)
			{
				drodj.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select lwhjdcm,lwhjdc from dm_lwhjdc");
				drodj.DataTextField="lwhjdc";
				drodj.DataValueField="lwhjdcm";
				drodj.DataBind();
			}
			if(drodj1!=null)
			{
				drodj1.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select lwhjdcm,lwhjdc from dm_lwhjdc");
				drodj1.DataTextField="lwhjdc";
				drodj1.DataValueField="lwhjdcm";
				drodj1.DataBind();
			}

		}
	}
}
