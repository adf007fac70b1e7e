/*
 * Lists the colleges table py_xs in a paged DataGrid and handles inline editing, adding and
 * deleting of its rows. BindData is the single reload path: it re-queries all rows and the row
 * count, restores the page index from session, and binds. Every grid event sets edit or page state
 * first and then calls BindData. Update either renames an existing row or inserts a new one after
 * a duplicate-code check. Failures are reported to the browser through a script alert and leave
 * the grid unchanged.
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
	public class dmwh_yx : PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;

		#region Web 窗体设计器生成的代码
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

		/// <summary>
		/// Doubles each single quote so the value can sit inside a quoted SQL literal built by
		/// concatenation, e.g. a'b becomes a''b; null yields an empty string.
		/// </summary>
		private static string SqlText(string value)
		{
			return value==null ? "" : value.Replace("'","''");
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Only the first GET binds here; on postbacks the grid comes from viewstate and each
			// handler rebinds itself.
			if(!Page.IsPostBack)
				BindData();	
		}

		private void BindData()
		{
			string sql="select xsbh,xsmc from py_xs";
			DataView dvData=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sql).Tables[0].DefaultView;
			lblNum.Text ="院系信息共有：("+SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select count(*) from py_xs").ToString()+")条";
			// The session key "page" is also written by the majors list page, so the stored index
			// may exceed this grid's page count.
			dgData.CurrentPageIndex=int.Parse(ts.IsNull(Session["page"],"0").ToString());
			dgData.DataSource=dvData;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// When DataBind throws, e.g. a stored index of 5 with only 3 pages, the grid falls
				// back to the last page (index 2) and binds again.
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
			dgData.EditItemIndex=e.Item.ItemIndex;
			BindData();
		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			Label lbl;
			TextBox txtdm,txtmc;
			// With a row in edit mode and a data item, this is a rename of that row, keyed by the
			// code in lbldm1; otherwise the new-row controls lbldm, txtdm and txtmc are read and
			// the request becomes an insert that also needs a code.
			if (dgData.EditItemIndex >= 0 && e.Item.ItemIndex >= 0)
			{
				if (e.Item.ItemIndex < 0 || e.Item.ItemIndex >= dgData.Items.Count)
					return;
				lbl = (Label)e.Item.FindControl("lbldm1");
				txtdm=(TextBox)e.Item.FindControl("txtdm");
				txtmc=(TextBox)e.Item.FindControl("txtmc1");
			}
			else
			{
				lbl = (Label)e.Item.FindControl("lbldm");
				txtdm=(TextBox)e.Item.FindControl("txtdm");
				txtmc=(TextBox)e.Item.FindControl("txtmc");
				if(txtdm.Text=="")
				{
					Response.Write("<script language=javascript>alert('院系代码不可为空!');</script>");
					return;
				}
			}
			if(txtmc.Text=="")
			{
				Response.Write("<script language=javascript>alert('院系名称不可为空!');</script>");
				return;
			}
			try
			{
				if(dgData.EditItemIndex>=0 && e.Item.ItemIndex>=0)
				{
					string strsqlins="update PY_XS set xsmc='"+SqlText(txtmc.Text)+"' where xsbh='"+SqlText(lbl.Text)+"'"; 
					SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,strsqlins);
				}
				else
				{
					// Checks for an existing row with the same code before inserting, so a
					// repeated code gets an alert instead of a second row.
					DataTable tab=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"SELECT xsbh FROM PY_XS Where xsbh='"+SqlText(txtdm.Text)+"'").Tables[0];
					if(tab.Rows.Count>0)
					{
						Response.Write("<script language=javascript>alert('院系编码不可重复，请确定后输入!');</script>");
						return;
					}
					string strsqlins="Insert PY_XS (xsbh,xsmc) Values('"+SqlText(txtdm.Text)+"','"+SqlText(txtmc.Text)+"')";  
					SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,strsqlins);
				}
			}
			catch(Exception ex)
			{
				// Returning here skips the reset below, so the row stays in edit mode with the
				// typed values.
				Response.Write("<script language=javascript>alert('"+ts.StringToAlert(ex.Message)+"');</script>");
				return;
			}
			// Edit mode is cleared only after a successful write.
			dgData.EditItemIndex=-1;
			BindData();
		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			Label lbl = (Label)e.Item.FindControl("lbldm");
			string strsql="delete PY_XS where xsbh='"+SqlText(lbl.Text)+"'";
			try
			{
				SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text,strsql);
			}
			catch(Exception ex)
			{
				Response.Write("<script language=javascript>alert('"+ts.StringToAlert(ex.Message)+"');</script>");
				return;
			}
			BindData();
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Only data items have ItemIndex of zero or more, so header, footer and pager rows get
			// no hover colouring.
			if(e.Item.ItemIndex >= 0)
			{
				//做表的鼠标滑动变色功能        
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			// The delete button asks for confirmation in the browser; answering no returns false
			// and cancels the postback.
			LinkButton btn=(LinkButton)e.Item.FindControl("LinkButton1");
			if(btn!=null)
				btn.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Stored in session rather than only on the grid so BindData, which reads the index
			// back from session, lands on the chosen page.
			Session["page"]=e.NewPageIndex;
			BindData();
		}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// Navigates to the page's own path without its query string, so the next request is a
			// fresh GET that rebinds and drops any edit state.
			Response.Write("<script>location.href='"+Request.CurrentExecutionFilePath+"'</script>");	
		}
	}
}
