/*
 * Edits, in a grid, the rows of xk_bsdssqb_zczdgcqk whose userid is the id query value. BindData
 * loads the rows, and as each row binds, ItemDataBound fills any drorwly or drorwly1 list from
 * dm_lwxtly. Edit mode sets EditItemIndex, rebinds, then preselects the stored rwly in the edit
 * list. The update command saves an edited row through ProjectService.Update or adds a new one
 * through ProjectService.Add. Every change, cancel and delete ends with a rebind.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using Nsoft.Common;
using GmisData;
using LogicLayer;

namespace Gmis.Enrollment.dskyInfo
{
	/// <summary>
	/// dskyInfoBs9 的摘要说明。
	/// </summary>
	public class dskyInfoBs9 : PageBase
	{
		protected System.Web.UI.WebControls.ImageButton cmdExit;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;

		#region Web 窗体设计器生成的代码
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

		/// <summary>
		/// Runs on every request, postbacks included, before the first-load binding below.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			PageCtrl.EnterCtrl(this,ts.IsNull(Request.QueryString["Action"],"").ToString());			
			// After the first request, the command handlers do the rebinding; each calls BindData
			// after changing state.
			if(!this.Page.IsPostBack)
			{
				//绑定DATAGRID数据
				BindData();
			}
		}

		private void BindData()
		{
			string str="";
			// rwly1 looks up the lwxtly text for each row's rwly code; quotes in the id value are
			// doubled so they stay inside the literal.
			str="select id,userid,xmmc,wcxs,jdysdw,zyjl,pm,rwly,"
				+"rwly1=(select lwxtly from dm_lwxtly where lwxtlym=xk_bsdssqb_zczdgcqk.rwly),"
				+"field1,field2 from xk_bsdssqb_zczdgcqk where userid='"+ts.IsNull(Request.QueryString["id"],"").ToString().Replace("'","''")+"'";

			dgData.DataSource= SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,str).Tables[0].DefaultView;
            dgData.DataBind();
		}

		private void dgData_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			dgData.EditItemIndex = -1;
			BindData();//根据条件绑定数据
		}

		private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
            // EditItemIndex must be set before BindData so the chosen row renders with its edit
            // controls. The list can only be preselected after binding has created those controls.
            dgData.EditItemIndex = e.Item.ItemIndex;
            BindData();//根据条件绑定数据

			//对DropDownList赋初值
			DropDownList dro_13;
			Label lbl_13; //任务来源DATAGRID里的lbl
			foreach(DataGridItem Item in dgData.Items)
			{
				dro_13=(DropDownList)Item.FindControl("drorwly1");
				lbl_13=(Label)Item.FindControl("lblrwly");
				// Only an item holding both controls is changed. The label text must equal one of
				// the lwxtlym values bound in ItemDataBound, or setting SelectedValue throws.
				if(dro_13!=null && lbl_13!=null)
				{
					dro_13.SelectedValue=lbl_13.Text.Trim();
				}
			}
		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			ProjectDetails2 dt=new ProjectDetails2();
			TextBox txtxmmc,txtwcxs,txtwcrq,txtjdysdw,txtzyjl,txtpm;
			DropDownList drorwly;
			// A row in edit mode means an update: its controls carry the 1 suffix and its key
			// comes from DataKeys. Otherwise the unsuffixed controls are read and dt.id is left
			// unset for the add path.
			if (dgData.EditItemIndex>=0)
			{		
				// An item outside the current page's rows ends the handler with nothing saved.
				if (e.Item.ItemIndex<0 || e.Item.ItemIndex>=dgData.Items.Count)
					return;
				txtxmmc=(TextBox)e.Item.FindControl("txtxmmc1");
				drorwly=(DropDownList)e.Item.FindControl("drorwly1");
				txtwcxs=(TextBox)e.Item.FindControl("txtwcxs1");
				txtwcrq=(TextBox)e.Item.FindControl("txtwcrq1");
				txtjdysdw=(TextBox)e.Item.FindControl("txtjdysdw1");
				txtzyjl=(TextBox)e.Item.FindControl("txtzyjl1");
				txtpm=(TextBox)e.Item.FindControl("txtpm1");

			
				dt.id=this.dgData.DataKeys[e.Item.ItemIndex].ToString();
			}
			else
			{
				txtxmmc=(TextBox)e.Item.FindControl("txtxmmc");
				drorwly=(DropDownList)e.Item.FindControl("drorwly");
				txtwcxs=(TextBox)e.Item.FindControl("txtwcxs");
				txtwcrq=(TextBox)e.Item.FindControl("txtwcrq");
				txtjdysdw=(TextBox)e.Item.FindControl("txtjdysdw");
				txtzyjl=(TextBox)e.Item.FindControl("txtzyjl");
				txtpm=(TextBox)e.Item.FindControl("txtpm");
			}
			//判断 --		
			//名称
			if (txtxmmc.Text.Trim()=="")
			{
				Response.Write("<script language=javascript>alert('请输入名称!');</script>");						
				return;
			}		
			//完成形式
			if (txtwcxs.Text.Trim()=="")
			{
				Response.Write("<script language=javascript>alert('请输入完成形式!');</script>");						
				return;
			}
			//鉴定验收单位
			if (txtjdysdw.Text.Trim()=="")
			{
				Response.Write("<script language=javascript>alert('请输入鉴定验收单位!');</script>");						
				return;
			}
			//主要结论
			if (txtzyjl.Text.Trim()=="")
			{
				Response.Write("<script language=javascript>alert('请输入主要结论!');</script>");						
				return;
			}
			//排名
			if (txtpm.Text.Trim()=="")
			{
				Response.Write("<script language=javascript>alert('请输入排名!');</script>");						
				return;
			}

			
			dt.userid=ts.IsNull(Request.QueryString["id"],"").ToString(); 
			dt.xmmc=txtxmmc.Text;		
			dt.rwly=drorwly.SelectedValue;		
			dt.wcxs=txtwcxs.Text;	
			// txtwcrq is stored in field1.
			dt.field1=txtwcrq.Text;		
			dt.jdysdw=txtjdysdw.Text;	
			dt.zyjl=txtzyjl.Text;		
			dt.pm=txtpm.Text;
			//新增或更新
			if(dgData.EditItemIndex>=0)
			{
				ProjectService dal=new ProjectService();
				dal.Update(dt);
			}
			else
			{
				ProjectService dal=new ProjectService();
				dal.Add(dt);
			}
			// Leaving edit mode before rebinding makes the grid show read-only rows again.
			dgData.EditItemIndex=-1;
			BindData();//根据条件绑定数据
		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			string id;
			// The key is the DataKeys entry at the clicked item's index on the current page.
			id=this.dgData.DataKeys[e.Item.ItemIndex].ToString();

			//删除记录
			ProjectService dal=new ProjectService();
			dal.Delete(id);
			BindData();
		}

		/// <summary>
		/// 光棒效果及序号
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{		
			//加光棒效果
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}

			//序号
			Label lblXh;
			lblXh=(Label)e.Item.FindControl("lblXh");
			// ItemIndex counts from 0 within the current page, so the first row shows 1 and the
			// numbering restarts on each page.
			int i=e.Item.ItemIndex+1;
			if (lblXh!=null)
				lblXh.Text=i.ToString();
			
			//删除提示信息
			LinkButton lbtndelete;
			lbtndelete=(LinkButton)e.Item.FindControl("LinkButton1");
			// confirm returns false on Cancel, which stops the delete postback.
			if (lbtndelete!=null)
				lbtndelete.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
		}

		private void cmdExit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Response.Redirect("../../index.aspx");
		}

		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			DropDownList rwly1;//任务来源
			// Each list found in an item gets its own query against dm_lwxtly, so every bound row
			// that holds one runs a query.
			rwly1=(DropDownList)e.Item.FindControl("drorwly1");
				
			DropDownList rwly;//任务来源
			rwly=(DropDownList)e.Item.FindControl("drorwly");
				
			//绑定数据
			if (rwly!=null)
			{
				rwly.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, @"select lwxtlym,lwxtly from dm_lwxtly").Tables[0].DefaultView;
				rwly.DataTextField="lwxtly";
				rwly.DataValueField="lwxtlym";
				rwly.DataBind();
			}
			//绑定数据
			if (rwly1!=null)
			{
				rwly1.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, @"select lwxtlym,lwxtly from dm_lwxtly").Tables[0].DefaultView;
				rwly1.DataTextField="lwxtly";
				rwly1.DataValueField="lwxtlym";
				rwly1.DataBind();
			}

		}
	}
}
