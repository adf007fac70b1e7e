/*
 * Lists the rows of table dm_xq in a paged DataGrid and lets users edit, add and delete them.
 * Page_Load binds only on the first request. After that, each grid event changes the edit index or
 * page index and then calls BindData, which runs the query again. The current page index is kept
 * in Session["page"], so it lasts across postbacks. dgData_UpdateCommand does both updates and
 * inserts, and chooses between them from the edit index and the item's index.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI;
using System.Web.UI.WebControls;
using Nsoft.Common;
using GmisData;

namespace Gmis.DegreeEnglish
{
	/// <summary>
	///  代码维护
	/// </summary>
	public class CampusCodePage : Nsoft.Common.PageBase 
	{
		protected Label lblNum;
		protected LinkButton cmdRefresh;
		protected HyperLink lnkExit;
		protected DataGrid dgData;
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!this.Page.IsPostBack) BindData();
		}

		private void BindData()
		{
			string strSql="select dm,dmmc from dm_xq";
			DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strSql).Tables[0].DefaultView;
			lblNum.Text="校区信息共有：("+dv.Count+")条";
			// Restores the page index that dgData_PageIndexChanged saved in Session["page"].
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["page"],"0").ToString());
			dgData.DataSource=dv;
			// If the saved page no longer exists, binding fails and the grid rebinds on the last
			// page. For example, after deletions leave 3 pages and the saved index is 3, it
			// rebinds at index 2.
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
		}


		#region 删除，修改，新增
		private void dgData_CancelCommand(object source, DataGridCommandEventArgs e)
		{
			dgData.EditItemIndex=-1;
			BindData();
		}
		private void dgData_EditCommand(object source, DataGridCommandEventArgs e)
		{
			dgData.EditItemIndex=e.Item.ItemIndex;
			BindData();
		}
		private void dgData_UpdateCommand(object source, DataGridCommandEventArgs e)
		{
			TextBox tx1,tx11,tx2;
			// A row in edit mode has a non-negative ItemIndex, so this path updates that row.
			// Items such as a footer have ItemIndex -1, so they take the add path.
			if(dgData.EditItemIndex>=0 && e.Item.ItemIndex>=0)//更新
			{
				if(e.Item.ItemIndex<0||e.Item.ItemIndex>=dgData.Items.Count)
					return;
				tx1=(TextBox)e.Item.FindControl("txtdm1");
				// txtdm11 supplies @olddm, the code the row had before editing, which the update
				// uses to find the row. txtdm1 supplies the new code.
				tx11=(TextBox)e.Item.FindControl("txtdm11");
				tx2=(TextBox)e.Item.FindControl("txtmc1");
			}
			else//新增
			{
				tx1=(TextBox)e.Item.FindControl("txtdm");
				// On the add path tx1 and tx11 are the same box, and only tx1 is used by the
				// insert.
				tx11=(TextBox)e.Item.FindControl("txtdm");
				tx2=(TextBox)e.Item.FindControl("txtmc");
			}
			// An empty code or an empty name stops the save and shows a message. The grid stays in
			// its current edit state.
			if(tx1.Text=="")
			{
				PageCtrl.ShowMessage(this,"校区代码不可为空!");
				return;
			}
			if(tx2.Text=="")
			{
				PageCtrl.ShowMessage(this,"校区名称不可为空!");
				return;
			}
			try
			{
				string strSql;
				if(dgData.EditItemIndex>=0 && e.Item.ItemIndex>=0)
				{
					// The update can change the key column dm itself, because the row is matched
					// by the old code.
					strSql="update dm_xq set dm=@dm,dmmc=@dmmc where dm=@olddm ";
					SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,strSql,
						new SqlParameter("@dm",tx1.Text),
						new SqlParameter("@dmmc",tx2.Text),
						new SqlParameter("@olddm",tx11.Text));
				}
				else
				{
					
					// Looks for an existing row with the same dm before inserting, and rejects the
					// insert if one is found.
					DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,
						"SELECT dm FROM dm_xq Where dm=@dm",new SqlParameter("@dm",tx1.Text)).Tables[0];
					if(dt.Rows.Count>0)
					{
						PageCtrl.ShowMessage(this,"代码不可重复，请确定后输入!");
						return;
					}
					strSql="Insert dm_xq (dm,dmmc)  values (@dm,@dmmc)";
				
					SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,strSql,
						new SqlParameter("@dm",tx1.Text),
						new SqlParameter("@dmmc",tx2.Text));
				}
			}
			catch (System.Exception ex)
			{
				// Any exception from the update or the insert shows this message. The method
				// returns before the edit state is cleared.
				PageCtrl.ShowMessage(this,"代码已被引用，不可以修改！");
				return;                                
			}

			// Edit mode is left only after a successful save.
			dgData.EditItemIndex=-1;
			BindData();
		}
		private void dgData_DeleteCommand(object source, DataGridCommandEventArgs e)
		{
			try
			{
				// The row's code is read from the lbldm label in the grid item.
				Label lbl=(Label)e.Item.FindControl("lbldm");
				string strSql="delete dm_xq where dm=@dm";
				SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,strSql,new SqlParameter("@dm",lbl.Text));
				BindData();
			}
			catch (Exception ex)
			{
				// The grid is rebound only when the delete succeeds. If it fails, only the alert
				// script is written.
				Response.Write("<script language=javascript>alert('该数据已被引用，不能删除');</script>");
			}
		}
		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver" , "javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut" , "javascript:this.bgColor='#ffffff';");
			}
			
			// Adds a browser confirmation to the row's delete link, so declining it cancels the
			// postback.
			LinkButton lnkDelete=(LinkButton)e.Item.FindControl("LinkButton1");
			if (lnkDelete!=null) lnkDelete.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
		}
		#endregion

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
			this.cmdRefresh.Click+=new EventHandler(cmdRefresh_Click);
			this.dgData.ItemCreated += new DataGridItemEventHandler(dgData_ItemCreated);
			this.dgData.PageIndexChanged += new DataGridPageChangedEventHandler(dgData_PageIndexChanged);
			this.dgData.CancelCommand += new DataGridCommandEventHandler(dgData_CancelCommand);
			this.dgData.EditCommand += new DataGridCommandEventHandler(dgData_EditCommand);
			this.dgData.UpdateCommand += new DataGridCommandEventHandler(dgData_UpdateCommand);
			this.dgData.DeleteCommand += new DataGridCommandEventHandler(dgData_DeleteCommand);
			this.Load += new EventHandler(Page_Load);

		}
		#endregion

		#region		翻页导航
		private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			// Saves the new page index so that BindData and later requests use it.
			Session["page"] = e.NewPageIndex;
			BindData();
		}
		#endregion

		#region		刷新
		private void cmdRefresh_Click(object sender, EventArgs e)
		{
			// Sends the browser to this page's path with no query string. The next request is not
			// a postback, so Page_Load binds the grid again.
			Response.Write("<script>location.href='"+Request.CurrentExecutionFilePath+"'</script>");
		}
		#endregion
	
	}
}
