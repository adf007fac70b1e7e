/*
 * Maintains the dm_yxjxjfpszb rows of the category picked in AwardCategoryList, which lists
 * dm_jxjlbdmb rows with lb='0'. BindDrop must run before BindData, because the grid query filters
 * on the list's selected value. Grid commands set EditItemIndex and rebind. The update command
 * either updates the row in edit mode or inserts a new row whose code follows the category's
 * largest code.
 */
namespace Gmis.Scholarship
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Nsoft.Common;
	using GmisData;

	/// <summary>
	///	AwardAllocationSettings 的摘要说明。
	/// </summary>
	public class AwardAllocationSettings : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DropDownList AwardCategoryList;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.DataGrid dgData;

		private void Page_Load(object sender, System.EventArgs e)
		{
			PageCtrl.EnterCtrl(this,ts.IsNull(Request.QueryString["Action"],"").ToString());
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
			{
					BindDrop();
					BindData();
			}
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
			this.dgData.ItemCreated +=new System.Web.UI.WebControls.DataGridItemEventHandler(dgData_ItemCreated);
			this.dgData.CancelCommand +=new System.Web.UI.WebControls.DataGridCommandEventHandler(dgData_CancelCommand);
			this.dgData.EditCommand +=new System.Web.UI.WebControls.DataGridCommandEventHandler(dgData_EditCommand);
			this.dgData.UpdateCommand +=new System.Web.UI.WebControls.DataGridCommandEventHandler(dgData_UpdateCommand);
			this.dgData.DeleteCommand +=new System.Web.UI.WebControls.DataGridCommandEventHandler(dgData_DeleteCommand);
			this.cmdQuery.ServerClick +=new System.Web.UI.ImageClickEventHandler(this.cmdQuery_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		/// <summary>
		/// Doubles each single quote for use inside a quoted SQL literal, so O'Brien becomes
		/// O''Brien; null gives an empty string.
		/// </summary>
		private static string SqlEscape(string value)
		{
			return value==null ? "" : value.Replace("'","''");
		}
		private void BindDrop()
		{
			AwardCategoryList.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from dm_jxjlbdmb where lb='0'");
			AwardCategoryList.DataTextField="lbmc";
			AwardCategoryList.DataValueField="lbdm";
			AwardCategoryList.DataBind();

		}
		private void BindData()
		{
			string strSQL = "SELECT * FROM dm_yxjxjfpszb WHERE 1=1";
			// BindDrop adds no blank item, so this filter is skipped only when the list has no
			// selection, such as when the category query returned no rows.
			if(AwardCategoryList.SelectedValue!="")
				strSQL+=" and sjdm='"+SqlEscape(AwardCategoryList.SelectedValue)+"'";
			dgData.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strSQL).Tables[0].DefaultView;
			dgData.DataBind();

		}
		private void dgData_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			dgData.EditItemIndex = -1;
			this.BindData();
		}

		private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			dgData.EditItemIndex = e.Item.ItemIndex;
			this.BindData();
		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			LogicLayer.dm_yxjxjfpszbDetails fpszbDetail = new LogicLayer.dm_yxjxjfpszbDetails();
			TextBox lblfpszmc,lblyqrs,lblfped,lblbz;

			// With a row in edit mode and an indexed item, the text boxes of that row whose names
			// end in 1 are read. Otherwise the boxes without that suffix are read, and the same
			// test further down sends the save to Add.
			if(dgData.EditItemIndex>=0 && e.Item.ItemIndex>=0)
			{
				if(e.Item.ItemIndex < 0 || e.Item.ItemIndex >= dgData.Items.Count) return;
				lblfpszmc=(TextBox)e.Item.FindControl("txtfpszmc1");
				lblfped=(TextBox)e.Item.FindControl("txtfped1");
				lblyqrs=(TextBox)e.Item.FindControl("txtyqrs1");
				lblbz=(TextBox)e.Item.FindControl("txtbz1");
			}
			else
			{
				lblfpszmc=(TextBox)e.Item.FindControl("txtfpszmc");
				lblfped=(TextBox)e.Item.FindControl("txtfped");
				lblyqrs=(TextBox)e.Item.FindControl("txtyqrs");
				lblbz=(TextBox)e.Item.FindControl("txtbz");
			}
			if(lblfpszmc.Text.Trim()=="")
				Response.Write("<script language=javascript>alert('请输入分配设置名称!');</script>");
			else if(lblyqrs.Text.Trim()=="")
				Response.Write("<script language=javascript>alert('请输入要求人数!');</script>");
			else
			{
				fpszbDetail.fpszmc=lblfpszmc.Text;
				fpszbDetail.fped=lblfped.Text;
				fpszbDetail.yqrs=lblyqrs.Text;
				// The category comes from the dropdown, not from the row, so an update also writes
				// the currently selected category into sjdm.
				fpszbDetail.sjdm=AwardCategoryList.SelectedValue;
				fpszbDetail.bz=lblbz.Text;
				if(dgData.EditItemIndex>=0 && e.Item.ItemIndex>=0)
				{
					Label lbl = (Label)e.Item.FindControl("Label2");
					fpszbDetail.fpszdm=lbl.Text;
					(new LogicLayer.dm_yxjxjfpszb()).Update(fpszbDetail);
				}
				else
				{
					// The next code is the category's largest fpszdm plus one, or the category
					// code followed by '0', plus one, when the category has no rows. For example,
					// category 12 with no rows gives 121, and with a largest code of 125 it gives
					// 126.
					int fqdm=Convert.ToInt32(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select isnull (max(fpszdm),'"+SqlEscape(AwardCategoryList.SelectedValue)+"'+'0')+1 from dm_yxjxjfpszb where sjdm='"+SqlEscape(AwardCategoryList.SelectedValue)+"'").ToString());
					fpszbDetail.fpszdm=fqdm.ToString();
					(new LogicLayer.dm_yxjxjfpszb()).Add(fpszbDetail);
				}
				// When a validation alert is written instead, this step is skipped and the row
				// stays in edit mode.
				dgData.EditItemIndex=-1;
				this.BindData();
			}
		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			string fpszdm=dgData.DataKeys[e.Item.ItemIndex].ToString();
			(new LogicLayer.dm_yxjxjfpszb()).Delete(fpszdm);
			this.BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			// The browser confirm returns false when cancelled, which stops the postback, so
			// DeleteCommand never runs for that click.
			LinkButton button=(LinkButton)e.Item.FindControl("LinkButton1");
			if(button!=null)
				button.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
		}

		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}		
	}
}
