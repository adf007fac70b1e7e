/*
 * Maintains the dates stored in py_tabterm_jr for a term chosen from a drop-down list of
 * py_tabterm entries, shown in a pageable DataGrid. The first request fills the term list, highest
 * code first, and binds the grid. Each later handler that changes or pages the grid ends by
 * calling BindData, which filters by the selected term and restores the page index kept in
 * Session["page"]. New dates are inserted from the update command and removed by the delete
 * command, both keyed by the term code that SelectedTermCode turns into a plain integer string.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using GmisData;

namespace Gmis.Scheduling
{
	public class tabtermjr : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DropDownList droMl;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		protected System.Web.UI.WebControls.DropDownList drpxq;
		protected System.Web.UI.WebControls.DataGrid dgData;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Only the first request binds here; on postbacks, rebinding happens in the event
			// handlers.
			if(!this.Page.IsPostBack)
			{
				this.BindDrop();
				this.BindData();
			}
		}

		// 绑定数据到下拉列表
		private void BindDrop()
		{
			this.drpxq.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from PY_tabTerm order by termcode desc").Tables[0].DefaultView;
			this.drpxq.DataTextField="termname";
			this.drpxq.DataValueField="termcode";
			drpxq.DataBind();			
		}

		// 绑定数据
		private void BindData()
		{
			string strSQL="select * from py_tabterm_jr ";
			// An empty selection lists every row; otherwise the term code is embedded as a number.
			if(this.drpxq.SelectedValue!="")
				strSQL+="  where termcode="+this.SelectedTermCode();
			DataView dv= SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strSQL).Tables[0].DefaultView;
			// A missing session value means page 0.
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["page"],"0").ToString());
			this.dgData.DataSource=dv;
			// If binding fails, such as when the saved page index is beyond the pages of a shorter
			// result, the grid retries on its last page.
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

		// 取得所选学期代码的数值形式
		private string SelectedTermCode()
		{
			// With invariant culture only surrounding spaces, an optional sign and digits are
			// accepted, and anything else throws; reformatting yields a digit string such as 12
			// for 0012, which is concatenated into SQL unquoted.
			long termcode=long.Parse(drpxq.SelectedValue,System.Globalization.NumberStyles.Integer,System.Globalization.CultureInfo.InvariantCulture);
			return termcode.ToString(System.Globalization.CultureInfo.InvariantCulture);
		}
		
		// 注销编辑
		private void dgData_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			dgData.EditItemIndex =-1;
			this.BindData();
		}

		// 编辑记录
		private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Setting EditItemIndex and rebinding switches the clicked row into edit mode, as -1
			// does out of it in the cancel handler.
			dgData.EditItemIndex=e.Item.ItemIndex;
			this.BindData();
		}

		// 更新记录
		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// 检查项目是否被正确填写
			TextBox txtZt;
			string strSQL;
			// While a row is in edit mode its txtrq1 box is read, and an item index outside the
			// grid's items ends the handler; otherwise the txtrq box is read.
			if(dgData.EditItemIndex>=0)
			{
				if(e.Item.ItemIndex<0 || e.Item.ItemIndex>=dgData.Items.Count ) return;
				txtZt=(TextBox)e.Item.FindControl("txtrq1");
			}
			else
				txtZt=(TextBox)e.Item.FindControl("txtrq");
			
			// An empty date shows an alert and keeps the current edit state.
			if(txtZt.Text=="")
			{
				Response.Write("<script language=javascript>alert('请输入日期!');</script>");
				return;
			}

			// 开始更新（增加）
			try
			{
				if(dgData.EditItemIndex>=0)
				{
				}
				else
				{
					// 增加记录集
					strSQL="Insert py_tabterm_jr (termcode,rq) Values("+this.SelectedTermCode()+",'"+txtZt.Text.Replace("'","''")+"')";
					// The new row pairs the selected term code with the entered text, its quotes
					// doubled for the SQL literal.
					SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,strSQL);
				}
			}
			catch(Exception ex)
			{
				// A database error is shown in an alert and the handler returns without rebinding
				// or leaving edit mode.
				Response.Write("<script language=javascript>alert('"+ts.StringToAlert(ex.Message)+"');</script>");
				return;
			}
			// Success leaves edit mode and reloads the list.
			dgData.EditItemIndex=-1;
			this.BindData();
		}

		// 删除记录集
		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			Label lblrq=(Label)e.Item.FindControl("lblrq");
			// The row is matched by the selected term and the date label's text, which
			// dgData_ItemDataBound set to yyyy-MM-dd.
			string strSQL="delete py_tabterm_jr where termcode="+this.SelectedTermCode()+" and rq ='"+lblrq.Text.Replace("'","''")+"'";

			SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,strSQL);
			this.BindData();
		}

		// Datagrid增加删除提示后置
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header and footer items have ItemIndex -1, so only data rows get hover colours,
			// while any item containing LinkButton1 gets the delete confirmation.
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C6D7E7';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#F0F0E8';");

			}
			LinkButton lk=(LinkButton)e.Item.FindControl("LinkButton1");
			if(lk!=null)
				lk.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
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
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_CancelCommand);
			this.dgData.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_EditCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
			this.Image2.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image2_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The new page index is kept in session so BindData restores it on later requests.
			this.Session["page"]=e.NewPageIndex;
			this.BindData();
		}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// Reloads the page at its own path as a new request, so the first-request binding runs
			// again with the saved page index.
			Response.Write("<script>location.href='"+Request.CurrentExecutionFilePath+"'</script>");
		}

		private void Image2_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Rebinds with the currently selected term.
			this.BindData();
		}

		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Text that DateTime.Parse cannot read is left as bound, because the exception is
			// ignored.
			if(e.Item.ItemType==ListItemType.Item || e.Item.ItemType==ListItemType.AlternatingItem)
			{
				try
				{
					Label lbl;
					lbl=(Label)e.Item.FindControl("lblrq");
					if(lbl!=null)
						lbl.Text=DateTime.Parse(lbl.Text).ToString("yyyy-MM-dd");
				}
				catch{}
			}
		}
	}
}
