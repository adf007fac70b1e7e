/*
 * Lists the history rows in xk_ssdssqb_zyxlyjl for the userid given by the id query-string value
 * and lets the user add, edit and delete them inline. The first load binds the grid; each grid
 * command then changes dgData.EditItemIndex or writes through HistoryDao before BindData
 * requeries. An EditItemIndex of zero or more marks an update of that row, and -1 marks an add
 * from the unsuffixed controls. ItemCreated numbers the rows, adds the hover colours and attaches
 * a confirmation prompt to the delete link.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using LogicLayer;
using Belbedor.Common;
using System.Data.SqlClient;
using GmisData;

namespace Gmis.Enrollment.dskyInfo
{
	/// <summary>
	/// dskyInfo3 的摘要说明。
	/// </summary>
	public class dskyInfo3 : PageBase
	{
		protected System.Web.UI.WebControls.ImageButton cmdExit;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			PageCtrl.EnterCtrl(this,ts.IsNull(Request.QueryString["Action"],"").ToString() );//输入事件控制
			if (!IsPostBack)//第一次调用页面时进入,避免重复操作
				BindData();
		}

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
			this.dgData.ItemCreated +=new DataGridItemEventHandler(dgData_ItemCreated );
			this.dgData.CancelCommand +=new DataGridCommandEventHandler(dgData_CancelCommand);
			this.dgData.EditCommand +=new DataGridCommandEventHandler(dgData_EditCommand);
			this.dgData.UpdateCommand +=new DataGridCommandEventHandler(dgData_UpdateCommand);
			this.dgData.DeleteCommand +=new DataGridCommandEventHandler(dgData_DeleteCommand);
			this.cmdExit.Click +=new ImageClickEventHandler(cmdExit_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion


		//绑定数据
		private void BindData()
		{
			// Because userid is a parameter, the grid shows only the rows that belong to that
			// user.
			string SqlStr="select * from xk_ssdssqb_zyxlyjl where userid=@userid";
			dgData.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,SqlStr,new SqlParameter("@userid",ts.IsNull(Request.QueryString["id"],"").ToString())).Tables[0].DefaultView;
			dgData.DataBind();
		}
		//取消按钮
		private void dgData_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Leaving edit mode takes a rebind for the grid to redraw the row read-only.
			dgData.EditItemIndex=-1;
			BindData();
		}
		//编辑按钮
		private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The row switches to its edit template only once BindData runs after this assignment.
			this.dgData.EditItemIndex=e.Item.ItemIndex;
			BindData();
		}
		//更新按钮
		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			//更新职业学历及研究经历
			HistoryDetails Details = new HistoryDetails();
			
			TextBox txtqsny,txtjzny,txtgzbm,txtrz;
			// In edit mode the four controls carry the edit template's 1 suffix and Details.id
			// comes from DataKeys. Without edit mode the unsuffixed controls are read and id stays
			// unset, which makes the save an add.
			if(this.dgData.EditItemIndex>=0)
			{
				// Stops before DataKeys is indexed with an item index outside the bound rows.
				if (e.Item.ItemIndex < 0 || e.Item.ItemIndex >= dgData.Items.Count)
					return;

				txtqsny=(TextBox)e.Item.FindControl("txtqsny1");
				txtjzny=(TextBox)e.Item.FindControl("txtjzny1");
				txtgzbm=(TextBox)e.Item.FindControl("txtgzbm1");
				txtrz=(TextBox)e.Item.FindControl("txtrz1");
				Details.id=this.dgData.DataKeys[e.Item.ItemIndex].ToString();//获取流水号的值
			}
			else
			{
				txtqsny=(TextBox)e.Item.FindControl("txtqsny");
				txtjzny=(TextBox)e.Item.FindControl("txtjzny");
				txtgzbm=(TextBox)e.Item.FindControl("txtgzbm");
				txtrz=(TextBox)e.Item.FindControl("txtrz");
			}
			
			//判断有效性
			if(txtqsny.Text.Trim()=="")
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
				Details.userid=ts.IsNull(Request.QueryString["id"],"").ToString();
				Details.qsny=txtqsny.Text;
				Details.jzny=txtjzny.Text;
				Details.gzbm=txtgzbm.Text;
				Details.rz=txtrz.Text;
                //判断为添加状态还是修改状态
				if(dgData.EditItemIndex>=0)
					new HistoryDao().Update(Details);
				else
					new HistoryDao().Add(Details);

				//更改编辑模式为非编辑模式
				dgData.EditItemIndex=-1;
				BindData();
			}
		}
		//删除按钮
		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The delete uses the row's DataKeys key, and the rebind that follows removes the row
			// from the display.
			string id=this.dgData.DataKeys[e.Item.ItemIndex].ToString();
			
			new HistoryDao().Delete(id);
			
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			//数据行创建时绑定
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			
			//获取显示序号的ID name
			Label lblXh=(Label)e.Item.FindControl("lblXh");
			// Row numbers start at 1, so item index 0 shows 1 and index 4 shows 5. Header and
			// footer items have index -1, so an lblXh in one of them would show 0.
			int Xh=e.Item.ItemIndex+1;

			//删除记录前确认，形成对话框。
			if(lblXh!=null)
				lblXh.Text=Xh.ToString();

			LinkButton lbtndele=(LinkButton)e.Item.FindControl("LinkButton1");
			// Since onclick returns the confirm result, answering no cancels the delete postback.
			if(lbtndele!=null)
				lbtndele.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");

		}

		private void cmdExit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//返回按钮
			Response.Redirect("../../index.aspx");
		}
	}
}
