/*
 * Lists the exam subjects in zs_kskm, ordered by kmdm, in a DataGrid with a total count, and edits
 * them in place. Edit and cancel change the grid's EditItemIndex, and update or delete run SQL
 * against the table. Every handler then calls BindData, which requeries the table and restores the
 * grid page saved in Session["page"]. Update handles two cases: the row being edited, or the add
 * row when nothing is in edit mode.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using LogicLayer;
using Nsoft.Common;
#region 类：bsbmkskmwh
namespace Gmis.Admissions
{
	/// <summary>
	/// bsbmkskmwh 的摘要说明。
	/// </summary>
	public class bsbmkskmwh : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;

		#region Page_Load
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Binding runs only on the first request. Each grid handler rebinds itself after it
			// changes the edit row or the page.
			if(!IsPostBack)
			{	
				BindData();
			}
		}

		#endregion

		#region 绑定数据
		private void BindData()
		{
			string sql="select * from zs_kskm order by kmdm";
			DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sql).Tables[0].DefaultView;
			// The count comes from a second query, so it covers every row in zs_kskm, not just the
			// rows on the shown page.
			lblNum.Text="信息共有：("+SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select count(*) from zs_kskm")+")条";
			// The key is the 0-based grid page that dgData_PageIndexChanged stores. It defaults to
			// 0 when the key is absent.
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["page"],"0").ToString());
			dgData.DataSource=dv;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// A stored page can stop existing. For example, Session holds page 2 but a delete
				// leaves only 2 pages, so DataBind throws and the grid falls back to PageCount-1 =
				// 1.
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
		}
		#endregion
		#region dgData事件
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
			TextBox txtkmdm,txtkmdm1,txtkm1;
			// A row in edit mode means the Update came from that row's edit template. Otherwise it
			// came from the add row's textboxes.
			if(dgData.EditItemIndex>=0)
			{
				//数值检查
				if(e.Item.ItemIndex<0 || e.Item.ItemIndex>=dgData.Items.Count)
					return;
				txtkmdm=(TextBox)e.Item.FindControl("txtkmdm1");
				// The text of txtkmdm11 goes into the WHERE clause and picks the row to change,
				// while txtkmdm1 supplies the code written into it.
				txtkmdm1=(TextBox)e.Item.FindControl("txtkmdm11");
				txtkm1=(TextBox)e.Item.FindControl("txtkm1");
			}
			else
			{
				txtkmdm=(TextBox)e.Item.FindControl("txtkmdm");
				// In add mode both variables point at the same textbox. Only txtkmdm's value is
				// used by the insert.
				txtkmdm1=(TextBox)e.Item.FindControl("txtkmdm");
				txtkm1=(TextBox)e.Item.FindControl("txtkm");
			}
			//非空检查
			if(txtkmdm.Text=="")
			{
				PageCtrl.ShowMessage(this,"科目代码不可为空!");
				return;
			}
			//非空检查
			if(txtkm1.Text=="")
			{				
				PageCtrl.ShowMessage(this,"科目不可为空!");
				return;
			}
			try
			{
				//编辑项
				if(dgData.EditItemIndex>=0)
				{

					// Single quotes are doubled so that text containing a quote stays inside its
					// SQL string literal.
					string sql="update zs_kskm set kmdm='"+txtkmdm.Text.Replace("'","''")+"',kmmc='"+txtkm1.Text.Replace("'","''")+"' where kmdm='"+txtkmdm1.Text.Replace("'","''")+"' ";
					SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,sql);
				}
				//添加项
				else
				{
					// Before inserting, the table is checked for an existing row with the same
					// kmdm, and a match stops the insert with a message.
					DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"SELECT kmdm FROM zs_kskm Where kmdm='"+txtkmdm.Text.Replace("'","''")+"'").Tables[0];
					if (dt.Rows.Count>0)
					{
						PageCtrl.ShowMessage(this,"代码不可重复，请确定后输入!");
						return;
					}
					string sql="Insert zs_kskm (kmdm,kmmc)  values ('"+txtkmdm.Text.Replace("'","''")+"','"+txtkm1.Text.Replace("'","''")+"')";
					SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,sql);
				}
			}
			catch
			{
				// Any exception from the update, the lookup or the insert shows this one message,
				// and the grid stays in its current edit state.
				PageCtrl.ShowMessage(this,"代码已被引用，不可以修改！");
				return;
			}
			dgData.EditItemIndex=-1;
			BindData();
		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			try
			{
				Label lblkmdm=(Label)e.Item.FindControl("lblkmdm");
				// The key is read from the row's lblkmdm label. BindData runs only if the delete
				// succeeds.
				string sql="delete zs_kskm where kmdm='"+lblkmdm.Text.Replace("'","''")+"'";
				SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,sql);
				BindData();
			}
			catch
			{
				Response.Write("<script language=javascript>alert('该数据已被引用，不能删除');</script>");
			}			
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have ItemIndex -1, so only data rows get the hover
			// colouring.
			if(e.Item.ItemIndex>=0)
			{
				//更改光亮显示
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
				
			}
			// The confirm dialog returns false on cancel, which stops the delete postback.
			LinkButton lbDelete=(LinkButton)e.Item.FindControl("LinkButton1");
			//添加删除提示
			if (lbDelete!=null)
				lbDelete.Attributes.Add("onclick", "return confirm('确定要删除该记录吗?')");
				
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["page"]=e.NewPageIndex;
			BindData();
		}

		/// <summary>
		/// The script navigates to the page's own path as a new GET. IsPostBack is then false, so
		/// Page_Load rebinds and any edit state is dropped.
		/// </summary>
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			//重定向到本页面
			Response.Write("<script>location.href='"+Request.CurrentExecutionFilePath+"'</script>");
		}
		#endregion
		
		#region WebControl 事件定义
		/// <summary>
		/// Handlers are attached before base.OnInit so they are in place when the Load and control
		/// events fire.
		/// </summary>
		override protected void OnInit(EventArgs e)			
		{
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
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
	}
}
#endregion
