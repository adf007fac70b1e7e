/*
 * Lists, adds, edits and deletes the rows of table xk_bsdssqb_cbzzjcqk, each with a category code
 * lb, for the user named by the "id" query string, all in one DataGrid. Each command handler
 * changes the stored data or the edit state, then calls BindData to reread and rebind the grid.
 * One UpdateCommand handler both saves an edited row and adds a new one. It chooses by the grid's
 * EditItemIndex and reads the controls with or without the "1" suffix to match. Missing fields are
 * reported through an alert script written to the response.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using LogicLayer;
using Nsoft.Common;

namespace Gmis.Enrollment.dskyInfo
{
	/// <summary>
	/// dskyInfoBs7 的摘要说明。
	/// </summary>
	public class dskyInfoBs7 : Nsoft.Common.PageBase 
	{
		protected System.Web.UI.WebControls.ImageButton cmdExit;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			PageCtrl.EnterCtrl(this, ts.IsNull(Request.QueryString["Action"], "").ToString());
			// 在此处放置用户代码以初始化页面
			
			if(!this.Page.IsPostBack)
			{
				// Binds only on first load; postbacks rely on view state until a handler rebinds.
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
			string sql;
			// lb1 turns code '1' into '专著' and '2' into '教材'; any other code gives NULL.
			sql="select id,userid,mc,cbdw,rq,pm,lb,case lb when '1' then '专著' when '2' then '教材' end lb1 from xk_bsdssqb_cbzzjcqk where userid=@userid";
			// The query-string id is passed as the @userid parameter, and the first table of the
			// result is bound.
			dgData.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,sql,new SqlParameter("@userid",ts.IsNull(Request.QueryString["id"],"").ToString())).Tables[0].DefaultView;
			dgData.DataBind();
		}

		private void dgData_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			dgData.EditItemIndex = -1;
			BindData();
		}

		private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			dgData.EditItemIndex = e.Item.ItemIndex;
			// Rebinding with the new EditItemIndex creates the edit template, so it must come
			// before the loop that looks for drolb1.
			BindData();
			foreach(DataGridItem myItem in dgData.Items)
			{
				DropDownList drojcbgjb1=(DropDownList)myItem.FindControl("drolb1");
				Label lbljcbgjb=(Label)myItem.FindControl("lbllb");
				if(drojcbgjb1!=null && lbljcbgjb!=null)
				{
					// Selects the category entry whose value equals the row's trimmed lbllb text.
					drojcbgjb1.SelectedValue=lbljcbgjb.Text.Trim();
				}
			}
		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			xk_bsdssqb_cbzzjcqkDetails info = new xk_bsdssqb_cbzzjcqkDetails();
			TextBox txtmc,txtcbdw,txtrq,txtpm;
			DropDownList drojcbgjb;
			if(dgData.EditItemIndex >= 0)
			{
				// While a row is in edit mode, a command from an item with ItemIndex -1 returns
				// without saving.
				if(e.Item.ItemIndex < 0 || e.Item.ItemIndex >= dgData.Items.Count)
					return;
				txtmc=(TextBox)e.Item.FindControl("txtmc1");
				drojcbgjb = (DropDownList)e.Item.FindControl("drolb1");
				txtcbdw=(TextBox)e.Item.FindControl("txtcbdw1");
				txtrq=(TextBox)e.Item.FindControl("txtrq1");
				txtpm=(TextBox)e.Item.FindControl("txtpm1");
				// Only an update carries the row's grid key; an added record is saved with no id
				// set here.
				info.id = dgData.DataKeys[e.Item.ItemIndex].ToString();
			}
			else
			{
				txtmc=(TextBox)e.Item.FindControl("txtmc");
				drojcbgjb = (DropDownList)e.Item.FindControl("drolb");
				txtcbdw=(TextBox)e.Item.FindControl("txtcbdw");
				txtrq=(TextBox)e.Item.FindControl("txtrq");
				txtpm=(TextBox)e.Item.FindControl("txtpm");
			}

			// Name, publisher and date are checked in that order, and only the first blank one is
			// reported. Rank is saved without a check.
			if(txtmc.Text.Trim()=="")
			{
				Response.Write("<script language=javascript>alert('请输入名称!');</script>");
			}else if(txtcbdw.Text.Trim()=="")
			{
				Response.Write("<script language=javascript>alert('请输入出版单位!');</script>");
			}
			else if(txtrq.Text.Trim()=="")
			{
				Response.Write("<script language=javascript>alert('请输入日期!');</script>");
			}
			else
			{
				info.userid=ts.IsNull(Request.QueryString["id"],"").ToString();
				info.mc=txtmc.Text;
				info.lb=drojcbgjb.SelectedValue;
				info.cbdw=txtcbdw.Text;
				info.rq=txtrq.Text;
				info.pm=txtpm.Text;

				// The edit state chosen at the top decides again here between updating the
				// existing record and adding a new one.
				if(dgData.EditItemIndex >= 0)
				{
					new xk_bsdssqb_cbzzjcqk().Update(info);
				}
				else
				{
					new xk_bsdssqb_cbzzjcqk().Add(info);
				}
				// Leaving edit mode before rebinding redraws the saved row with its normal
				// template.
				dgData.EditItemIndex = -1;
				BindData();
			}
		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Removes the stored record by the clicked row's grid key, then rebinds.
			string id= dgData.DataKeys[e.Item.ItemIndex].ToString();
			new xk_bsdssqb_cbzzjcqk().Delete(id);
			BindData();
		}

		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex >= 0) 
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
			}
			
			Label lblxh = (Label) e.Item.FindControl("lblXh");
			// Serial numbers start at 1, so ItemIndex 0 shows "1".
			int xh = e.Item.ItemIndex+1;
			if(lblxh!= null)
				lblxh.Text = xh.ToString();
			Label lbllb = (Label) e.Item.FindControl("lbllb");
			// Codes "1" and "2" are replaced by their names; any other text in lbllb is left as it
			// is.
			if(ts.IsNull(lbllb,"").ToString()!="")
			{
				if(lbllb.Text=="1")
					lbllb.Text = "专著";
				if(lbllb.Text=="2")
					lbllb.Text = "教材";
			}


			LinkButton lkbtnDelete = (LinkButton) e.Item.FindControl("LinkButton1");
			// Deletion posts back only if the user confirms in the browser.
			if(lkbtnDelete != null)
				lkbtnDelete.Attributes.Add("onclick", "return confirm('确定要删除该记录吗?')");
		}		

		private void cmdExit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Response.Redirect("../../index.aspx");
		}
	}
}
