/*
 * Maintains the dm_gxbsdjlb rows for the unit whose dwdm comes in the query string: lists them,
 * edits or adds a bsdxkdm, and deletes a row by id. On first load the code is shown HTML-encoded
 * in UnitCodeLabel, and the update handler decodes it back to build its SQL, while BindData reads
 * the query string on every bind. The edit, cancel, update and delete handlers each change
 * EditItemIndex or the table and then rebind.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using Nsoft.Common;
using GmisData;



namespace Gmis.Graduation
{
	/// <summary>
	/// 维护单位的博士点学科代码。
	/// </summary>
	public class UnitDisciplinePage : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.Label UnitNameLabel;
		
		
		protected System.Web.UI.WebControls.Label UnitCodeLabel;
		protected System.Web.UI.WebControls.DataGrid dgData;
		

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!Page.IsPostBack)
			{
				// HtmlEncode is for display only; dgData_UpdateCommand calls HtmlDecode on the
				// label to get the raw code back.
				this.UnitCodeLabel.Text = Server.HtmlEncode(ts.IsNull(Request.QueryString["dwdm"],"").ToString());
				// The name comes only from an xk_wsdwjbxx row with dwbz '2'; if there is no such
				// row the result is null, shown as empty.
				this.UnitNameLabel.Text = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select dwmc from xk_wsdwjbxx where dwdm='"+SqlText(Request.QueryString["dwdm"])+"' and dwbz='2'"),"").ToString();
				BindData();
			}
		}
		// 以下函数为自定义函数
		
		// 转义SQL字符串常量中的单引号
		private static string SqlText(string value)
		{
			return value == null ? "" : value.Replace("'","''");
		}

		private void BindData()
		{
			string sql;
			// A missing dwdm is queried as an empty string.
			sql = "select * from dm_gxbsdjlb where gxdwdm='"+SqlText(ts.IsNull(Request.QueryString["dwdm"],"").ToString())+"'";
			DataView mydataview = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sql).Tables[0].DefaultView;
			// Session["page"] is shared with DoctoralThesisAbstractPage; an index past the end
			// makes DataBind throw, and the catch falls back to the last page.
			dgData.CurrentPageIndex = int.Parse(ts.IsNull(Session["page"],"0").ToString());
			dgData.DataSource = mydataview;
			try
			{
				dgData.DataBind();	
			}
			catch
			{
				dgData.CurrentPageIndex = (dgData.PageCount-1);
				dgData.DataBind();
			}
			
		}
		private void dgData_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			//e.Item 数据项的一行
			//e.Item.ItemIndex 数据项在 DataGrid 中的位置索引
			dgData.EditItemIndex = -1;
			// The rebind is needed for the row to render with its item template again.
			BindData();
		}

		private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			//e.Item 数据项的一行
			//e.Item.ItemIndex 数据项在 DataGrid 中的位置索引
			
			dgData.EditItemIndex =  e.Item.ItemIndex;
			// Rebinding after setting EditItemIndex renders that row with its edit template.
			BindData();
		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			Label lid;
			Label lgxdwdm;
			TextBox txtxkdm;
			
			// A non-negative EditItemIndex means an existing row is being edited and its code is
			// read from txtxkdm1; otherwise the command is treated as an add and reads txtxkdm
			// from the item that raised it.
			if (dgData.EditItemIndex >= 0) //编辑现有记录
			{
				//e.Item 数据项的一行
				if (e.Item.ItemIndex < 0 || e.Item.ItemIndex >= dgData.Items.Count)
				{
					// An item outside the bound rows is ignored without a message.
					return;
				}
				lid = (Label)e.Item.FindControl("lblid");
				lgxdwdm = (Label)e.Item.FindControl("lblgxdwdm");
				txtxkdm = (TextBox)e.Item.FindControl("txtxkdm1");
			}
			else// 添加记录
			{
				lid = (Label)e.Item.FindControl("lblid");
				lgxdwdm = (Label)e.Item.FindControl("lblgxdwdm");
				txtxkdm = (TextBox)e.Item.FindControl("txtxkdm");
			}
				

			// An empty code is rejected with a message and nothing is written.
			if(txtxkdm.Text=="")
			{
				PageCtrl.ShowMessage(this,"博士点学科代码不可为空!");
				return;
			}
			try
			{
				string sql;
				//查找该学科代码在本单位是否已经存在

				if(SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from dm_gxbsdjlb where bsdxkdm='"+SqlText(txtxkdm.Text)+"' and gxdwdm='"+SqlText(Server.HtmlDecode(UnitCodeLabel.Text))+"'").Tables[0].Rows.Count>0)
				{
					PageCtrl.ShowMessage(this,"博士点学科代码不可以重复,请确定后输入!");
					return;
				}
				
				if(dgData.EditItemIndex >= 0) //编辑现有记录
				{
					sql = "update dm_gxbsdjlb set bsdxkdm='"+SqlText(txtxkdm.Text)+"' where id='"+SqlText(lid.Text)+"'";
					SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,sql);
					
				}
				else// 添加记录
				{	
					// The values are positional, unit code then discipline code, so the insert
					// depends on the table's column order.
					sql = "insert into dm_gxbsdjlb values('"+SqlText(Server.HtmlDecode(UnitCodeLabel.Text))+"','"+SqlText(txtxkdm.Text)+"')";
					SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,sql);	
				}
			}
			catch(System.Exception ex) 
			{
				// A database error is shown and edit mode is kept, because the return skips the
				// reset below.
				PageCtrl.ShowMessage(this,ex.Message);
				return;
			}
				
		
			dgData.EditItemIndex = -1;
			BindData();
		}


		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			//e.Item 数据项的一行
			//e.Item.ItemIndex 数据项在 DataGrid 中的位置索引
			Label lid = (Label)(e.Item.FindControl("lblid"));
			// The row is found by the id in the item's lblid label; the confirm added in
			// dgData_ItemCreated runs in the browser before this postback.
			string sql ="delete dm_gxbsdjlb where id='"+SqlText(lid.Text)+"'";
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,sql);

			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
			}
			// Header and pager items have no LinkButton1, so FindControl returns null and they are
			// skipped.
			LinkButton lb = (LinkButton)e.Item.FindControl("LinkButton1");
			if (lb != null)
				lb.Attributes.Add("onclick", "return confirm('确定要删除该记录吗?')");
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
			this.dgData.PageIndexChanged+= new DataGridPageChangedEventHandler(dgData_PageIndexChanged);
			this.dgData.CancelCommand+= new DataGridCommandEventHandler(dgData_CancelCommand);
			this.dgData.EditCommand+= new DataGridCommandEventHandler(dgData_EditCommand);
			this.dgData.UpdateCommand+= new DataGridCommandEventHandler(dgData_UpdateCommand);
			this.dgData.DeleteCommand+= new DataGridCommandEventHandler(dgData_DeleteCommand);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		
		
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Writes the shared 0-based Session["page"] key.
			Session["page"] = e.NewPageIndex;
			BindData();
		}
	}
}
