/*
 * Maintains the xk_gclydm table of dm and dmmc pairs through a paged, editable grid. BindData
 * loads all rows. It runs after every edit, add, delete, cancel and page change, and it takes the
 * page index from Session["page"]. UpdateCommand either renames an existing row or inserts a new
 * one, choosing by whether a data row is in edit mode.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using GmisData;
using Belbedor.Common;
namespace Gmis.SysMsg
{
	public class dmwh_gcly : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.DataGrid dgData;
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
			{
				BindData();
			}
		}
		private void BindData()
		{
			string strSql="select dm,dmmc from xk_gclydm";
			DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strSql).Tables[0].DefaultView;
			// The count is its own query over the whole table, not just the page shown.
			lblNum.Text="工程领域信息共有："+"("+SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select count(*) from xk_gclydm")+")"+"条";
			
			dgData.CurrentPageIndex =int.Parse(ts.IsNull(Session["page"],"0").ToString());
			dgData.DataSource=dv;
			// A stored page past the last one makes DataBind throw, and the catch rebinds on the
			// last page.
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

		private void dgData_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			dgData.EditItemIndex=-1;
			BindData();
		}

		private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Rebinding renders this row with its edit template; the dropdown step runs only when
			// the item holds both droMLDM1 and lblMLDM.
			dgData.EditItemIndex=e.Item.ItemIndex;
			BindData();
			DropDownList drp1=(DropDownList)e.Item.FindControl("droMLDM1");
			Label lbl=(Label)e.Item.FindControl("lblMLDM");
			if(drp1!=null&&lbl!=null)
			{
				for(int i=0;i<drp1.Items.Count;i++)
					if(lbl.Text.Trim()==drp1.Items[i].Value.Trim())
						drp1.Items[i].Selected=true;
			}
		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			TextBox txt;
			Label lbl;
			TextBox txt1;
			if (dgData.EditItemIndex >= 0 && e.Item.ItemIndex >= 0)
			{
				if (e.Item.ItemIndex < 0 || e.Item.ItemIndex > dgData.Items.Count - 1)
					return;
				txt=(TextBox)e.Item.FindControl("txtdm1");
				// In edit mode the key comes from the label lbldm1, so only the name of an
				// existing row can change.
				lbl=(Label)e.Item.FindControl("lbldm1");
				txt1=(TextBox)e.Item.FindControl("txtmc1");
			}
			else
			{
				txt=(TextBox)e.Item.FindControl("txtdm");
				lbl=(Label)e.Item.FindControl("lbldm");
				txt1=(TextBox)e.Item.FindControl("txtmc");
				// The code is required only when adding, since an edit never writes it.
				if (txt.Text == "")
				{
					PageCtrl.ShowMessage(this,"工程领域编码不可为空!");
					return;
				}
			}

			// The name is required in both modes.
			if (txt1.Text == "")
				PageCtrl.ShowMessage(this,"工程领域名称不可为空!");
			else
			{
				try
				{
					string strSql;
					DataTable dt;
					string sqlstring;
					if (dgData.EditItemIndex >= 0 && e.Item.ItemIndex >= 0)
					{
						strSql="update xk_gclydm set dmmc=@dmmc where dm=@dm";
						SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,strSql,new SqlParameter("@dmmc",txt1.Text),new SqlParameter("@dm",lbl.Text));
					}
					else
					{
						// Adding refuses a dm that already exists.
						dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"SELECT dm FROM xk_gclydm Where dm=@dm",new SqlParameter("@dm",txt.Text)).Tables[0];
						if (dt.Rows.Count > 0)
						{
							PageCtrl.ShowMessage(this,"代码不可重复，请确定后输入!");
							return;
						}
						sqlstring="Insert xk_gclydm(dm,dmmc)values(@dm,@dmmc)";
						SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,sqlstring,new SqlParameter("@dm",txt.Text),new SqlParameter("@dmmc",txt1.Text));
					}
				}
				catch(Exception ex)
				{
					// Errors are shown and the method returns without leaving edit mode or
					// rebinding.
					PageCtrl.ShowMessage(this,ex.Message);
					return;
				}

				// Only a successful save clears edit mode and reloads the grid.
				dgData.EditItemIndex=-1;
				BindData();
			}
		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			Label lbl=(Label)e.Item.FindControl("lbldm");
			string strSQL="delete xk_gclydm where dm=@dm";
			// Deletes the row whose dm equals the lbldm label text.
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,strSQL,new SqlParameter("@dm",lbl.Text));
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// set the Grid item color on
			if(e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
			}

			// add a Delete message box
			LinkButton lb = (LinkButton)e.Item.FindControl("LinkButton1");
			// Returning false from confirm stops the postback, so nothing is sent when the user
			// declines.
			if(lb != null)
				lb.Attributes.Add("onclick", "return confirm('确定要删除该记录吗?')");
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// Handlers are attached before base.OnInit so they exist before Load and the grid
			// events fire.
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
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// BindData reads this index back, so later rebinds stay on the chosen page.
			Session["page"]=e.NewPageIndex;
			BindData();
		}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// The new non-postback request rebinds from scratch; the page index still comes from
			// Session["page"].
			Response.Write("<script>location.href='"+Request.CurrentExecutionFilePath+"'</script>");
		}

		
	}
}
