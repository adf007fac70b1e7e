/*
 * Lists user groups in a DataGrid that supports paging, sorting, inline editing of the description
 * and deletion. BindData reads every group, shows the count in lblNum, and restores the page index
 * from Session "page" and the sort from Session "t_comm_usergroup1sort". Each grid command changes
 * one of these values or EditItemIndex and then calls BindData again. The add button opens
 * usergroupedit.aspx. Deleting removes the group together with its membership and module rows, and
 * refuses the codes "js" and "system".
 */
namespace Gmis.SysMsg
{
	using System; 
	using System.Data; 
	using System.Web; 
	using System.Web.SessionState; 
	using System.Web.UI; 
	using System.Web.UI.WebControls; 
	using System.Web.UI.HtmlControls; 
	using GmisData;
	using LogicLayer;

	public class usergrouplist : Belbedor.Common.PageBase
	{
		#region 控件； 
		protected System.Web.UI.WebControls.DropDownList dropInfoClass;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;

		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.DropDownList dropproductlist;
		protected System.Web.UI.WebControls.DropDownList dropspeclist;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		#endregion; 

		#region 定义对象 
		t_comm_usergroup t_comm_usergroup1 = new t_comm_usergroup();
		#endregion

		#region 启动代码；
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
				BindData();
		}
		#endregion 

		#region Web 窗体设计器生成的代码； 
		//该调用是 ASP.NET Web 窗体设计器所必需的。 
		// 不要使用代码编辑器修改它。 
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
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_CancelCommand);
			this.dgData.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_EditCommand);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.Load += new System.EventHandler(this.Page_Load);

		} 
		#endregion 

		#region 数据绑定及定义；
		private void BindData()
		{

			System.Data.DataTable dt = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, BuildSQL()).Tables[0];
			lblNum.Text = "(共:"+dt.Rows.Count.ToString()+"条记录)"; 
            
			// Session "page" holds the DataGrid's 0-based page index, set by
			// dgData_PageIndexChanged.
			dgData.CurrentPageIndex = int.Parse(ts.IsNull(this.Session["page"],"0").ToString());
			dt.DefaultView.Sort =  ts.IsNull(Session["t_comm_usergroup1sort"],"").ToString(); 
			dgData.DataSource = dt.DefaultView;
			// If the saved page is past the end, for example after deletions, DataBind throws and
			// the grid falls back to its last page.
			try
			{
				dgData.DataBind();
			}
			catch 
			{
				dgData.CurrentPageIndex= dgData.PageCount-1;
				dgData.DataBind();
			}
		}

		/// <summary>
		/// Returns a fixed select of groupcode and groupdesc; "where 1=1" lets conditions be
		/// appended with " and ...".
		/// </summary>
		public string BuildSQL() 
		{ 
			string sqlWhere = " where 1=1";
            
			string Sql = "select groupcode,groupdesc from t_comm_usergroup"; 
			Sql += sqlWhere;
			return Sql;
		} 
		#endregion

		#region 刷新和增加操作；
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("usergroupedit.aspx");
		}
		#endregion  

		#region DataGrid事件应用代码；
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			this.Session["page"] = e.NewPageIndex;
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Only data rows have an ItemIndex of 0 or more, so header, footer and pager rows get
			// no hover colours.
			if (e.Item.ItemIndex >= 0 )
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			//删除的时候出现确认窗口；
			LinkButton LinkButton1 = (LinkButton)e.Item.FindControl("LinkButton1");
			// The confirm dialog returns false when declined, which stops the delete postback.
			if (LinkButton1 != null)
				LinkButton1.Attributes.Add("onclick","return confirm('属于该组的用户对应的操作权限将被取消，确定删除吗？')");
		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The row's data key is used as the group code for the checks and deletes below.
			string id = dgData.DataKeys[e.Item.ItemIndex].ToString();
			if( id == "js" || id =="system")
				PageCtrl.ShowMessage(this,"系统自带,不可以删除！");
			else
			{
			// The group itself is deleted first; errors from the membership and module cleanup are
			// swallowed, so the grid is rebound even when the cleanup fails.
			t_comm_usergroup1.Delete(id);
			try
			{
				//单位代码、访问模式权限...都与用户无关,不需要删除
				string sql;
				sql = "delete from t_comm_useringroup where groupcode=@groupcode " 
					+ "delete from t_comm_groupmodule where groupcode=@groupcode";
				System.Data.SqlClient.SqlParameter[] sp = {
					new System.Data.SqlClient.SqlParameter("@groupcode",id)};
				SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(), CommandType.Text, sql, sp);
			}
			catch{};
			BindData();
			}
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{ 
			// Clicking the current sort column again toggles it: "groupcode" becomes "groupcode
			// desc", and the next click compares "groupcode desc" with "groupcode", finds no match
			// and stores "groupcode" again.
			if(ts.IsNull(Session["t_comm_usergroup1sort"],"").ToString() == e.SortExpression  ) 
				this.Session["t_comm_usergroup1sort"] = e.SortExpression+" desc"; 
			else 
				this.Session["t_comm_usergroup1sort"] = e.SortExpression;				
			BindData(); 
		}


		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}

		private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			dgData.EditItemIndex = e.Item.ItemIndex;
			BindData();
		}

		private void dgData_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			dgData.EditItemIndex = -1;
			BindData();
		}
		
		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			t_comm_usergroupDetails t_comm_usergroupDetails1 = new t_comm_usergroupDetails();

			// The description box comes from the edit template; if it is not found, groupdesc is
			// left unset on the details passed to Update.
			TextBox txtgroupdesc=(TextBox)e.Item.FindControl("txtgroupdesc");

			string key = dgData.DataKeys[e.Item.ItemIndex].ToString();
			t_comm_usergroupDetails1.groupcode = key;

			if(txtgroupdesc != null)
			t_comm_usergroupDetails1.groupdesc = txtgroupdesc.Text;

			try 
			{
				t_comm_usergroup1.Update(t_comm_usergroupDetails1);
				// Edit mode is left only when Update succeeds; on a failure the row stays in edit
				// mode and an alert script is written.
				dgData.EditItemIndex=-1;
				BindData();
			}
			catch(Exception err)
			{
				Response.Write("<script language=javascript>alert('保存出错!"+ts.StringToAlert(err.Message)+"');</script>");
			}
		}
		#endregion
	} 
} 
