/*
 * Lists, edits, adds and deletes the code and name pairs (dm, dmmc) of table dm_xndw in one paged
 * DataGrid. Each grid command handler first changes grid state, either EditItemIndex or the page
 * index in Session["page"], and then calls BindData, which reloads the whole table and rebinds.
 * Both updates and inserts arrive through UpdateCommand, which uses EditItemIndex and the item's
 * index to tell an edited row from the add row. Session["page"] is the same key the other two
 * maintenance pages here use.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.Adapters;
using System.Web.UI.WebControls.Adapters;
using System.Web.UI.HtmlControls;
using GmisData;//调自定义名字空间，此为访问数据库模块

namespace Gmis.DegreeEnglish
{
	public class CampusUnitMaintenance :Nsoft.Common.PageBase
	{
		protected Label lblNum;
		protected LinkButton cmdRefresh;
		protected HyperLink lnkExit;
		protected DataGrid dgData;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if ( !Page.IsPostBack ) 
				BindData();
		}
		/// <summary>
		/// Reads every row on each call, shows the count and restores the saved page index before
		/// binding. If the saved index is past the last page, DataBind throws and the catch rebinds
		/// on the last page the grid reports. For example, if index 2 was saved and deletes have
		/// left two pages (0 and 1), the grid is bound at 1.
		/// </summary>
		private void BindData()
		{
			string sql;
			sql="select dm,dmmc from dm_xndw";
			
            DataSet ds0 = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sql);
			DataView dv=ds0.Tables[0].DefaultView;
			this.lblNum.Text="校内单位信息共有：("+dv.Count+")条";
			// Session["page"] is written by dgData_PageIndexChanged; int.Parse throws if the
			// stored text is not a whole number.
			this.dgData.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["page"],"0" ).ToString());
			this.dgData.DataSource=dv;
			try
			{this.dgData.DataBind();}
			catch
			{dgData.CurrentPageIndex=dgData.PageCount-1;
			dgData.DataBind();}
		}
		#region 取消编辑/更新/删除/创建项...
		// 设置选中的行编辑模式为无
		private void dgData_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{		
			// With -1 no row is in edit mode; the rebind is what makes the grid recreate its rows
			// in display form.
			this.dgData.EditItemIndex=-1;  
			BindData();
		}
		// 设置选中的行编辑模式为编辑
		private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{	
			// Only marks which row renders its edit template; nothing is read or saved until
			// UpdateCommand.
			this.dgData.EditItemIndex=e.Item.ItemIndex;
			BindData();
		}
		// 更新选中的数据
		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			TextBox txtdm1;
			TextBox txtdm11;
			TextBox txtmc1;
			// A row in edit mode carries the controls with the 1 suffix. Any other source, such as
			// an add row with a negative ItemIndex, is read through the unsuffixed controls.
			if(dgData.EditItemIndex>=0 && e.Item.ItemIndex>=0) //编辑模式
			{
				if(e.Item.ItemIndex<0||e.Item.ItemIndex>=dgData.Items.Count)
					return;		
				DataGridItem dgi=e.Item;
				txtdm1=(TextBox)dgi.FindControl("txtdm1");
				// txtdm11 holds the code as it was before editing and becomes @olddm, so the where
				// clause still finds the row when the code itself is changed.
				txtdm11=(TextBox)dgi.FindControl("txtdm11");
				txtmc1=(TextBox)dgi.FindControl("txtmc1");
			}
			else //普通模式
			{
				DataGridItem dgi=e.Item; 
				txtdm1=(TextBox)dgi.FindControl("txtdm");
				txtdm11=(TextBox)dgi.FindControl("txtdm");
				txtmc1=(TextBox)dgi.FindControl("txtmc");
			}
			// Both checks run before any database call; on an empty code or name a message is
			// shown and the grid is left as it is.
			if(txtdm1.Text=="")
			{PageCtrl.ShowMessage(this,"校内单位代码不可为空!");return;}
			if(txtmc1.Text=="")
			{PageCtrl.ShowMessage(this,"校内单位名称不可为空!");return;}
			try
			{
				if(dgData.EditItemIndex>=0 && e.Item.ItemIndex>=0)
				{
					string sql="update dm_xndw set dm=@dm,"
						+"dmmc=@dmmc "
						+" where dm=@olddm ";
                    SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, sql,
                        new SqlParameter("@dm", txtdm1.Text),
                        new SqlParameter("@dmmc", txtmc1.Text),
                        new SqlParameter("@olddm", txtdm11.Text));
				}
				else
				{
					// This existence check runs only for inserts; updates go straight to the
					// update statement.
					DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "SELECT dm FROM dm_xndw Where dm=@dm",
						new SqlParameter("@dm", txtdm1.Text)).Tables[0];
					if (dt.Rows.Count>0)
					{
						PageCtrl.ShowMessage(this,"代码不可重复，请确定后输入!");
						return;
					} 
					string sql1="Insert dm_xndw (dm,dmmc) "
						+" values (@dm,@dmmc)";
                    SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, sql1,
                        new SqlParameter("@dm", txtdm1.Text),
                        new SqlParameter("@dmmc", txtmc1.Text));
				}
			}
			catch(Exception)
			{
				// Any exception from the update, the check or the insert gets this same message
				// about the code being referenced. The return skips the reset below, so the row
				// stays in edit mode.
				PageCtrl.ShowMessage(this,"代码已被引用，不可以修改！" );
				return;
			}
			// Reached only on success: leave edit mode and rebind so the saved values show.
			dgData.EditItemIndex=-1;
			BindData();
		}
		
		// 删除选中的行数据
		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			try
			{
				DataGridItem dgi=e.Item; 
				// The code to delete comes from the lbldm label in the clicked row.
				Label lbldm=(Label)dgi.FindControl("lbldm");
				string sql="delete dm_xndw where dm=@dm";
                SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, sql,
                    new SqlParameter("@dm", lbldm.Text));
				BindData();
			}
			catch(Exception)
			{
			    // The alert script is written into the response ahead of the page markup, and the
			    // grid is not rebound on failure.
			    Response.Write("<script language=javascript>alert('该数据已被引用，不能删除');</script>");
			}
		}
		#endregion 取消编辑/更新/删除/创建项...
		// 删除前提示
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// ItemIndex is negative for header, footer and pager items, so only data rows get the
			// hover highlight.
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			LinkButton lbklDel=(LinkButton)e.Item.FindControl("LinkButton1");
			// When confirm returns false the click's postback is stopped, so DeleteCommand runs
			// only after the user agrees.
			if(lbklDel!=null)lbklDel.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')"); 
		}
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs first so the Load and grid handlers are attached before the
		/// page raises those events.
		/// </summary>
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
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Kept in session so the chosen page survives later rebinds and the reload done by
			// cmdRefresh_Click.
			this.Session["page"]=e.NewPageIndex;
			BindData();
		}

		//刷新button执行此方法
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// The script sends the browser to this page's path with a plain GET. Page_Load then
			// sees no postback and rebinds, while Session["page"] is kept.
			Response.Write("<script>location.href='"+Request.CurrentExecutionFilePath+"'</script>");
		} 
	}
}
