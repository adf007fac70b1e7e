/*
 * Lists, adds, edits and deletes the member rows of xk_ssdssqb_xzry whose userid equals the id
 * query-string value. Page_Load hands the Action query value to PageCtrl.EnterCtrl and binds the
 * grid only on the first request, so a postback does not overwrite what the user has typed. Each
 * grid command changes dgData.EditItemIndex or writes through MemberDao, then calls BindData to
 * requery and redraw. dgData.EditItemIndex is the state these handlers share: zero or more means
 * an existing row is in edit, -1 means no row is.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using LogicLayer;
using Belbedor.Common;
using GmisData;

namespace Gmis.Enrollment.dskyInfo
{
	/// <summary>
	/// dskyInfo10 的摘要说明。
	/// </summary>
	public class dskyInfo10 : PageBase
	{
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.ImageButton cmdExit;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面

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
			// The id query value is passed as the @userid parameter rather than written into the
			// SQL text, so the grid shows only rows whose userid matches it.
			string SqlStr="select * from xk_ssdssqb_xzry where userid=@userid";
			dgData.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,SqlStr,new SqlParameter("@userid",ts.IsNull(Request.QueryString["id"],"").ToString())).Tables[0].DefaultView;
			dgData.DataBind();
		}
		//取消按钮
		private void dgData_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Setting -1 leaves edit mode; the grid redraws the row in its read-only template only
			// after BindData runs again.
			dgData.EditItemIndex=-1;
			BindData();
		}
		//编辑按钮
		private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Marks the clicked row for its edit template; its edit controls appear only after the
			// rebind that follows.
			this.dgData.EditItemIndex=e.Item.ItemIndex;
			BindData();
		}
		//更新按钮
		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			//更新人员信息
			xk_ssdssqb_xzryDetails Details = new xk_ssdssqb_xzryDetails();
			
			TextBox txtxm,txtzc,txtcdgznr;
			// EditItemIndex decides the mode. With a row in edit, the edit template's controls
			// carry a 1 suffix and the row key comes from DataKeys, so the save is an update.
			// Otherwise the unsuffixed controls of the commanding item are read and no id is set,
			// so the save is an add.
			if(this.dgData.EditItemIndex>=0)
			{
				// Stops before DataKeys is indexed with an item index outside the bound rows, such
				// as the -1 of a header or footer item.
				if (e.Item.ItemIndex < 0 || e.Item.ItemIndex >= dgData.Items.Count)
					return;
					
				txtxm=(TextBox)e.Item.FindControl("txtxm1");
				txtzc=(TextBox)e.Item.FindControl("txtzc1");
				txtcdgznr=(TextBox)e.Item.FindControl("txtcdgznr1");
				Details.id=this.dgData.DataKeys[e.Item.ItemIndex].ToString();//获取流水号的值
			}
			else
			{
				txtxm=(TextBox)e.Item.FindControl("txtxm");
				txtzc=(TextBox)e.Item.FindControl("txtzc");
				txtcdgznr=(TextBox)e.Item.FindControl("txtcdgznr");
			}
			
			//判断有效性
			if(txtxm.Text.Trim()=="")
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
				Details.userid=ts.IsNull(Request.QueryString["id"],"").ToString();
				Details.xm=txtxm.Text;
				Details.zc=txtzc.Text;
				Details.cdgznr=txtcdgznr.Text;
				//判断为添加状态还是修改状态
				if(dgData.EditItemIndex>=0)
					new MemberDao().Update(Details);
				else
					new MemberDao().Add(Details);

				//更改编辑模式为非编辑模式
				dgData.EditItemIndex=-1;
				// Edit mode is cleared before the rebind so that the saved row comes back in its
				// read-only view.
				BindData();
			}
		}
		//删除按钮
		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// DataKeys holds each bound row's key, so the delete targets the record by its key and
			// not by its grid position.
			string id=this.dgData.DataKeys[e.Item.ItemIndex].ToString();
			
			new MemberDao().Delete(id);
			
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			//数据行创建时绑定
			if(e.Item.ItemIndex>=0)
			{
				// Only data items, whose index is 0 or more, get the hover highlight and the reset
				// to white on mouse out.
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}

			//删除记录前确认，形成对话框。
			LinkButton lbtndele=(LinkButton)e.Item.FindControl("LinkButton1");
			// Because onclick returns the confirm result, cancelling the dialog stops the delete
			// postback.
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
