/*
 * Lists the category rows (MLDM, MLMC) of table XK_ML in a paged DataGrid and lets the user edit,
 * add and delete them in place. Every handler that changes state ends by calling BindData, which
 * re-reads the table, the total count and the page index kept in Session["page"]. Edit and Cancel
 * only move EditItemIndex before rebinding. Update writes straight to the database, either
 * updating the row being edited or inserting from the new-row text boxes. The page-change handler
 * stores the new index in the session before rebinding, so the page survives later postbacks.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using Nsoft.Common;

namespace Gmis.SysMsg
{
	/// <summary>
	/// dmwh_ml 的摘要说明。
	/// </summary>
	public class dmwh_ml : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
	
		#region Page_Load
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				// The grid is bound only on the first GET; on postbacks it is rebuilt from view
				// state until a handler calls BindData.
				BindData();
			}
		}
		#endregion

		#region BindData
		private void BindData()
		{
			String sqlMl = "select MLDM,MLMC from XK_ML";
			DataView dvMl = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sqlMl).Tables[0].DefaultView;
			// The count comes from its own query, so it is not tied to the rows the grid shows.
			lblNum.Text = "门类信息共有：(" + SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select count(*) from xk_ml") + ")条";
			// The page index is read from the session so that edits, deletes and refreshes keep
			// the user on the same page.
			dgData.CurrentPageIndex = int.Parse(ts.IsNull(Session["page"],"0").ToString());
			dgData.DataSource = dvMl;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// DataBind throws when the stored page no longer exists. For example, with ten
				// rows a page, 21 rows and page index 2, deleting a row leaves two pages (0 and
				// 1), so the index falls back to PageCount-1, which is 1.
				dgData.CurrentPageIndex = dgData.PageCount-1;
				dgData.DataBind();
			}
		}
		#endregion
		
		#region 定义 Datagrid 的各项事件
		private void dgData_CancelCommand(object source, DataGridCommandEventArgs e)
		{
			// Setting the index to -1 leaves edit mode.
			dgData.EditItemIndex = -1;	
			BindData();
		}

		private void dgData_EditCommand(object source, DataGridCommandEventArgs e)
		{
			// The clicked row's index becomes the edit row, and BindData renders it with its edit
			// template.
			dgData.EditItemIndex = e.Item.ItemIndex;	
			BindData();
		}

		private void dgData_UpdateCommand(object source, DataGridCommandEventArgs e)
		{
			TextBox txtmldm,txtmldm2,txtmlmc;
			// An edit index of 0 or more on a data row means an existing row is being edited; otherwise the
			// input comes from the new-row text boxes.
			if (dgData.EditItemIndex >=0 && e.Item.ItemIndex >=0) 
			{
				if (e.Item.ItemIndex < 0 || e.Item.ItemIndex >= dgData.Items.Count)
				{
					return;
				}
				txtmldm = (System.Web.UI.WebControls.TextBox)e.Item.FindControl("txtmldm1");
				// The second code box in the edit row holds the code the row had before editing,
				// and it is used in the WHERE clause so that the code itself can be changed.
				txtmldm2 = (System.Web.UI.WebControls.TextBox)e.Item.FindControl("txtmldm11");
				txtmlmc = (System.Web.UI.WebControls.TextBox)e.Item.FindControl("txtmlmc1");
			}
			else
			{
				txtmldm = (System.Web.UI.WebControls.TextBox)e.Item.FindControl("txtmldm");
				txtmldm2 = (System.Web.UI.WebControls.TextBox)e.Item.FindControl("txtmldm");
				txtmlmc = (System.Web.UI.WebControls.TextBox)e.Item.FindControl("txtmlmc");	
			}
			// Empty input only shows a message, and the grid stays in its current edit state.
			if(txtmldm.Text=="")
			{
				PageCtrl.ShowMessage(this,"门类代码不可为空!");
			}
			else if(txtmlmc.Text=="")
			{
				PageCtrl.ShowMessage(this,"门类名称不可为空!");
			}
			else
			{

				try
				{
					string MlSql;
					if (dgData.EditItemIndex >=0 && e.Item.ItemIndex >=0) 
					{
						MlSql="update xk_ml set mldm='"+txtmldm.Text.Replace("'","''")+"',mlmc='"+txtmlmc.Text.Replace("'","''")+"' where mldm='"+txtmldm2.Text.Replace("'","''")+"' ";
						SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,MlSql);
					}
					else
					{					
						// For an insert, the code is checked for an existing row first, so a
						// duplicate code shows a message instead of being inserted.
						DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"SELECT mldm FROM xk_ml Where mldm='"+txtmldm.Text.Replace("'","''")+"'").Tables[0];
						if(dt.Rows.Count>0)
						{
							PageCtrl.ShowMessage(this,"代码不可重复，请确定后输入!");
							return;
						}
						string MlSql2;
						MlSql2="Insert xk_ml (mldm,mlmc)  values ('"+txtmldm.Text.Replace("'","''")+"','"+txtmlmc.Text.Replace("'","''")+"')";
						SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,MlSql2);
					}
				}
				catch
				{
					// Any exception from the update or insert shows this message and returns
					// before the edit state is cleared.
					PageCtrl.ShowMessage(this,"代码已被引用，不可以修改！");
					return;
				}
				
				dgData.EditItemIndex = -1;	
				BindData();
			
			}
		}

		private void dgData_DeleteCommand(object source, DataGridCommandEventArgs e)
		{
			try
			{
				Label lblmldm = (System.Web.UI.WebControls.Label)e.Item.FindControl("lblmldm");
				// The key is read from the row's label and not from DataKeys.
				string MlSql2="delete xk_ml where mldm='"+lblmldm.Text.Replace("'","''")+"'";
				SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,MlSql2);
				BindData();
			}
			catch
			{
				// On failure the grid is not rebound, and a script alert is written into the
				// response.
				Response.Write("<script language=javascript>alert('该数据已被引用，不能删除');</script>");

			}
		}
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have an ItemIndex of -1, so only data rows get the
			// hover colours.
			if (e.Item.ItemIndex >= 0) 
			{ 
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';"); 
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';"); 
			}

			// FindControl returns null on items without the delete link, which is why the check is
			// needed.
			LinkButton btn= (LinkButton)e.Item.FindControl("LinkButton1"); 
			if( btn!= null) 
				btn.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')"); 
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
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_CancelCommand);
			this.dgData.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_EditCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region 定义 Datagrid 的 翻页
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The index is saved first because BindData reads it back from the session.
			Session["page"] = e.NewPageIndex;
			BindData();	
		}
		#endregion	
		
		#region 刷新按钮
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// A client-side reload of the bare path starts a fresh GET without the query string,
			// but Session["page"] keeps the current page.
			Response.Write("<script>location.href='" + Request.CurrentExecutionFilePath + "'</script>");
		}
		#endregion
	}
}
