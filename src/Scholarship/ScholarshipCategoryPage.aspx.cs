/*
 * Maintains the dm_jxjlbdmb code table through an editable grid. BindData reloads all rows and
 * runs after each change, while edit and cancel only move EditItemIndex before rebinding. The
 * update command covers two cases: saving a row in edit mode through Update, or adding a row
 * through Add from text boxes outside the data rows after a duplicate-code check.
 */
namespace Gmis.Scholarship
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using Nsoft;
	using NsoftReport;

	public class ScholarshipCategoryPage : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
	

		private void Page_Load(object sender, System.EventArgs e)
		{
			PageCtrl.EnterCtrl(this,ts.IsNull(Request.QueryString["Action"],"").ToString());
			// Binding only on the first request keeps the posted grid text boxes for the command
			// handlers.
			if(!Page.IsPostBack)
				BindData();
		}
		
		protected override void OnInit(EventArgs e)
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
			this.Load += new System.EventHandler(this.Page_Load);
		}

		private static string SqlEscape(string value)
		{
			return value==null ? "" : value.Replace("'","''");
		}

		private void BindData()
		{
			string sql="select lbdm,lbmc,bz from dm_jxjlbdmb";
			DataView dv=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,sql).Tables[0].DefaultView;
			dgData.DataSource=dv;
			dgData.DataBind();
		}


		private void dgData_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			dgData.EditItemIndex=-1;
			BindData();
		}

		private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			dgData.EditItemIndex=e.Item.ItemIndex;
			BindData();
		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			LogicLayer.dm_jxjlbdmbDetails m_Info=new LogicLayer.dm_jxjlbdmbDetails();
			System.Web.UI.WebControls.TextBox txtlbdm,txtlbmc,txtbz;

			// A data row in edit mode reads the controls whose IDs end in 1. Any other source,
			// such as an item whose ItemIndex is -1, reads the unsuffixed controls used for a new
			// entry.
			if(dgData.EditItemIndex>= 0 && e.Item.ItemIndex>= 0)
			{
				if (e.Item.ItemIndex < 0 || e.Item.ItemIndex >= dgData.Items.Count) 
				{
					return; 
				}
				txtlbdm = (System.Web.UI.WebControls.TextBox)e.Item.FindControl("txtlbdm1");
				txtlbmc = (System.Web.UI.WebControls.TextBox)e.Item.FindControl("txtlbmc1");
				txtbz = (System.Web.UI.WebControls.TextBox)e.Item.FindControl("txtbz1");
			}
			else
			{
				txtlbdm = (System.Web.UI.WebControls.TextBox)e.Item.FindControl("txtlbdm");
				txtlbmc = (System.Web.UI.WebControls.TextBox)e.Item.FindControl("txtlbmc");
				txtbz = (System.Web.UI.WebControls.TextBox)e.Item.FindControl("txtbz");
			}
			// lbdm and lbmc are required; bz may be empty.
			if(txtlbdm.Text.Trim()=="")
				Response.Write("<script language=javascript>alert('请输入分配奖学金类别代码!');</script>");
			else if(txtlbmc.Text.Trim()=="")
				Response.Write("<script language=javascript>alert('请输入分配奖学金类别名称!');</script>");
			else
			{
				m_Info.lbdm=txtlbdm.Text;
				m_Info.lbmc=txtlbmc.Text;
				m_Info.bz=txtbz.Text;
				if(dgData.EditItemIndex >= 0 && e.Item.ItemIndex >= 0)
				{
					new LogicLayer.dm_jxjlbdmb().Update(m_Info);
				}
				else
				{
					// A new lbdm that already exists is refused, and the handler returns without
					// leaving edit mode or rebinding.
					DataTable dt=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"select lbdm from dm_jxjlbdmb where lbdm='"+SqlEscape(txtlbdm.Text)+"'").Tables[0];
					if(dt.Rows.Count>0)
					{
						Response.Write("<script language=javascript>alert('不能输入重复的奖学金代码!');</script>");
						return;
					}
					else																																											 
						new LogicLayer.dm_jxjlbdmb().Add(m_Info);
				}
				dgData.EditItemIndex = -1;
				BindData();
			}
		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Unlike the list page, the key comes from the row's DataKeys entry, which needs the
			// grid's key field set.
			string id=dgData.DataKeys[e.Item.ItemIndex].ToString();
			new LogicLayer.dm_jxjlbdmb().Delete(id);
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Only data rows get the hover colours; the delete link asks for confirmation before
			// posting.
			if ( e.Item.ItemIndex >= 0 )
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
			}
			LinkButton lb = (LinkButton) e.Item.FindControl("LinkButton1");
			if(lb!=null)
				lb.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
		}

		private void cmdExit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Response.Redirect("../../index.aspx");
		}
		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}


	}
}
