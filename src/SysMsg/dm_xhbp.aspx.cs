/*
 * Maintains the pairs in dm_xhbpdmb, each linking an xslbm from dm_xslb to an xhbm value, in one
 * paged, editable DataGrid. BindData reads the pairs joined to dm_xslb for the xslb text. Every
 * edit, cancel, page change, update and delete changes grid state and then calls BindData again.
 * The drop-downs in the grid are filled from dm_xslb in ItemDataBound, which fires during each
 * bind. UpdateCommand turns the row being edited into an UPDATE and a command from any other row
 * into an INSERT. The current page index lives in Session under "page", the same key the other
 * grid pages here use.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using GmisData;

namespace Gmis.SysMsg
{
	public class dm_xhbp : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.LinkButton cmdRefresh;
        protected System.Web.UI.WebControls.DataGrid dgData;
        protected System.Web.UI.WebControls.Label lblNum;
		


		/// <summary>
		/// Binds only on the first request; on postbacks the grid comes back from view state, and
		/// each handler rebinds after changing it.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
            if (!IsPostBack)
            {
                BindData();
            }
			
		}


        private void BindData()
        {
            // This is an inner join on xslbm, so a pair whose xslbm has no row in dm_xslb is not
            // listed.
            string strSql="select a.xslbm,a.xhbm,b.xslb from dm_xhbpdmb a,dm_xslb b where a.xslbm=b.xslbm";
           
            DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strSql).Tables[0].DefaultView;
            // The count covers all joined rows, not just the rows on the current page.
            lblNum.Text = "信息共有：(" + dv.Count + ")条";
            // The page index is kept in Session so it survives across requests; when nothing is
            // stored, the grid starts at page 0.
            dgData.CurrentPageIndex = int.Parse(ts.IsNull(Session["page"], "0").ToString());
            dgData.DataSource = dv;
            // If binding fails, for instance because the stored index is past the end after rows
            // were removed, the grid is rebound on its last page; with 3 pages it retries at index
            // 2.
            try
            {
                dgData.DataBind();
            }
            catch
            {
                dgData.CurrentPageIndex = dgData.PageCount - 1;
                dgData.DataBind();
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
            this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_CancelCommand);
            this.dgData.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_EditCommand);
            this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
            this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
            this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
            this.Load += new System.EventHandler(this.Page_Load);

        }
		#endregion

        private void dgData_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            // An index of -1 leaves edit mode, so the rebind draws every row read-only.
            dgData.EditItemIndex = -1;
            BindData();
        }

        private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            // Storing the index in Session lets BindData, which reads it from there, show the new
            // page, and later requests stay on it.
            Session["page"] = e.NewPageIndex;
            BindData();
        }

		private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			dgData.EditItemIndex = e.Item.ItemIndex;
			// BindData must run before the loop: its bind raises ItemDataBound, which fills
			// drpxslb1 with the dm_xslb choices that the loop selects from.
			BindData();
			foreach(DataGridItem EditRow in dgData.Items)
			{
				DropDownList tt  = (DropDownList)EditRow.FindControl ("drpxslb1");            
				Label tt1 = (Label)EditRow.FindControl("lblxslb1"); 
				// Only rows holding both controls are touched. The item whose value equals the
				// label's xslbm, both trimmed, is marked selected, so editing starts on the stored
				// value.
				if(tt != null && tt1 != null)
				{
					for(int k=0;k<tt.Items.Count;k++)
						if(tt.Items[k].Value.Trim() == tt1.Text.Trim() ) tt.Items[k].Selected = true;
				}
			}
			 
		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
            TextBox b;
            DropDownList drp;
            // Edit mode together with a data row means the command came from the row being edited.
            // Anything else, such as a row with ItemIndex -1, is read as a new entry from the
            // controls without the 1 suffix.
            if (dgData.EditItemIndex >= 0 && e.Item.ItemIndex >= 0)
            {
                if (e.Item.ItemIndex < 0 || e.Item.ItemIndex >= dgData.Items.Count)
                    return;
                b = (TextBox)e.Item.FindControl("txtxhbm1");
                drp = (DropDownList)e.Item.FindControl("drpxslb1");

            }
            else
            {
                b = (TextBox)e.Item.FindControl("txtxhbm");
                drp = (DropDownList)e.Item.FindControl("drpxslb");  
            }
            string sql;
            try
            {
                if (dgData.EditItemIndex >= 0 && e.Item.ItemIndex >= 0)
                {
                    // The label keeps the xslbm the row had before editing, so the WHERE clause
                    // finds the row even after the drop-down changes; every row with that old
                    // xslbm is updated.
                    Label tt1 = (Label)e.Item.FindControl("lblxslb1");
                    sql = "Update dm_xhbpdmb set xslbm=@xslbm,xhbm=@xhbm where xslbm=@oldxslbm ";
                    SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, sql,
                        new SqlParameter("@xslbm", drp.SelectedValue),
                        new SqlParameter("@xhbm", b.Text),
                        new SqlParameter("@oldxslbm", tt1.Text)); 
                }
                else
                {
                    // With no column list, the two values fill the table's columns in the table's
                    // own column order.
                    sql = "Insert Into dm_xhbpdmb select @xslbm,@xhbm";
                    SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, sql,
                        new SqlParameter("@xslbm", drp.SelectedValue),
                        new SqlParameter("@xhbm", b.Text)); 
                }

            }
            catch (Exception eee)
            {
                // On a database error the message is shown and the grid keeps its edit state, so
                // the entry can be corrected and sent again.
                PageCtrl.ShowMessage(this, eee.Message);
                return;
            }
            dgData.EditItemIndex = -1;
            BindData();  
		}
        private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {

            // Rows are matched only on the xslbm shown in the row's label, so every pair sharing
            // that xslbm is removed.
            Label t = (Label)e.Item.FindControl("lblxslb1"); 
            string sql = "delete dm_xhbpdmb where xslbm=@xslbm";
            SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, sql, new SqlParameter("@xslbm", t.Text));
            BindData();
        }




        private void cmdRefresh_Click(object sender, System.EventArgs e) //刷新
        {
            // Sends a script that reloads the page at its file path. This is a fresh GET, so
            // IsPostBack is false and Page_Load binds again with the page index still in Session.
            Response.Write("<script>location.href='" + Request.CurrentExecutionFilePath + "'</script>");
        }       

        private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            
            // Header, footer and pager items have ItemIndex -1, so only data rows get the hover
            // colours.
            if (e.Item.ItemIndex >= 0)
            {
                ((System.Web.UI.WebControls.WebControl)e.Item).Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
                ((System.Web.UI.WebControls.WebControl)e.Item).Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
            LinkButton btnRemove = (LinkButton)e.Item.FindControl("LinkButton1");
            // The value returned by confirm decides whether the delete link posts back; cancelling
            // the dialog leaves the row in place.
            if (btnRemove != null)
                btnRemove.Attributes.Add("onclick", "return confirm('确定要删除该记录吗?')");
        }
        private void dgData_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
            // Runs for every item as it is bound. It queries dm_xslb once for each item that holds
            // either drop-down, so the lists reflect the table at bind time.
            DropDownList drp = (DropDownList)e.Item.FindControl("drpxslb");
            DropDownList drp1 = (DropDownList)e.Item.FindControl("drpxslb1");
            if (drp != null)
            {

                drp.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select xslb,xslbm from dm_xslb");
                drp.DataTextField = "xslb";
                drp.DataValueField = "xslbm";
                drp.DataBind();
            }

            if (drp1 != null)
            {

                drp1.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select xslb,xslbm from dm_xslb");
                drp1.DataTextField = "xslb";
                drp1.DataValueField = "xslbm";
                drp1.DataBind();
            }
        }
	}
}
