/*
 * Maintains the degree-type code table dm_xwlx through an editable, paged DataGrid. BindData is
 * the single refresh path: it reloads every row sorted by code, updates the count label, restores
 * the page index kept in Session["page"], binds the grid, and then hides the delete link on
 * protected rows. The edit, cancel, delete and paging handlers change grid state first and then
 * call BindData, and the update handler does the same once its write succeeds. An update finds its
 * row by the code shown in a label, so an existing code cannot be changed here. An insert comes
 * from a non-data row and is checked for a duplicate code first.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using System.Data.SqlClient;
namespace Gmis.SysMsg
{
	/// <summary>
	/// 学位类型维护
	/// </summary>
	public class dmwh_xwlx :  Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.DataGrid dgData;
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.Page.IsPostBack)
			{ 
				BindData(); 
			}
		}

		/// <summary>
		/// 绑定数据表
		/// </summary>
		private void BindData()
        {
            // convert(int,...) sorts codes as numbers, so 10 follows 9 instead of 1; SQL Server
            // raises a conversion error if any code is not an integer string, and that error
            // leaves this method.
            string strSql="select XWLXM,XWLX,XWZHQZ from dm_xwlx order by convert(int,xwlxm)";
            DataView dv=SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,strSql).Tables[0].DefaultView;
            // 统计
            lblNum.Text="学位类型信息共有：("+SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(),CommandType.Text,"select count(*) from dm_xwlx")+")条";
            // The saved index can point past the pages that now exist, for example after rows are
            // deleted; DataBind then throws, and the catch below handles that case.
            dgData.CurrentPageIndex = int.Parse(ts.IsNull(Session["page"],"0").ToString());
            dgData.DataSource = dv;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// Retry on the last page: with 21 rows and a page size of 10, PageCount is 3, so a
				// saved index of 3 fails and the grid falls back to index 2.
				dgData.CurrentPageIndex = dgData.PageCount-1;
				dgData.DataBind();
			}
            // Must run after DataBind, because it inspects the items that binding creates.
            ChkData();
        }
        /// <summary>
        /// 设置不可修改行
        /// </summary>
        private void ChkData()
        {
            for (int i = 0; i < dgData.Items.Count; i++)
            {
                Label lblxwlxm = (Label)dgData.Items[i].FindControl("lbldm");
                LinkButton cmbDel = (LinkButton)dgData.Items[i].FindControl("LinkButton1");
                // Rows whose code label reads 1 or 2 lose their delete link; a row that lacks
                // either control, such as one rendered from a template without them, is skipped.
                if (lblxwlxm != null && cmbDel != null)
                    if (lblxwlxm.Text == "1" || lblxwlxm.Text == "2")
                        cmbDel.Visible = false;
            }
        }


		private void dgData_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			dgData.EditItemIndex=-1;
			BindData();
		}

		private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Edit mode shows only after a rebind, so the index is set before BindData renders the
			// chosen row with its edit template.
			dgData.EditItemIndex=e.Item.ItemIndex;
			BindData();
		}

		private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			System.Web.UI.WebControls.TextBox txtdm,txtmc,txtQZ;
			System.Web.UI.WebControls.Label lbldm;
			// A data row in edit mode means an update; any other source, such as a footer row
			// whose ItemIndex is -1, means an insert, and its controls carry different IDs.
			if(dgData.EditItemIndex>=0 && e.Item.ItemIndex>=0)
			{
				if(e.Item.ItemIndex<0 || e.Item.ItemIndex>=dgData.Items.Count) {return;}
				lbldm=(Label)e.Item.FindControl("lbldm1");
				txtdm=(TextBox)e.Item.FindControl("txtdm1");
				txtmc=(TextBox)e.Item.FindControl("txtmc1");
				txtQZ=(TextBox)e.Item.FindControl("txtQZ1");
			}
			else
			{
				lbldm=(Label)e.Item.FindControl("lbldm1");
				txtdm=(TextBox)e.Item.FindControl("txtdm");
				txtmc=(TextBox)e.Item.FindControl("txtmc");
				txtQZ=(TextBox)e.Item.FindControl("txtQZ");
                // Only the insert path checks for an empty code, because an update takes its code
                // from the label.
                if (txtdm.Text == "")
                {
                    PageCtrl.ShowMessage(this, "学位类型编码不可为空!");
                    return;
                }
			}
            if (txtmc.Text == "")
                Response.Write("<script language=javascript>alert('学位类型名称不可为空!');</script>");
            else
            {
                try
                {
                    string strSql;
                    string strDm;
                    // Repeats the branch test above, so the statement matches the controls that
                    // were found.
                    if (dgData.EditItemIndex >= 0 && e.Item.ItemIndex >= 0)
                    {
                        strDm = lbldm.Text;
                        strSql = "update dm_xwlx set XWLX=@XWLX,XWZHQZ=@XWZHQZ where XWLXM=@XWLXM";
                    }
                    else
                    {
                        strDm = txtdm.Text;
                        DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "SELECT XWLXM FROM dm_xwlx Where XWLXM=@XWLXM", new SqlParameter("@XWLXM", txtdm.Text)).Tables[0];
                        if (dt.Rows.Count > 0)
                        {
                            PageCtrl.ShowMessage(this, "学位类型编号不可重复，请确定后输入!");
                            return;
                        }
                        strSql = "Insert dm_xwlx (XWLXM,XWLX,XWZHQZ) Values(@XWLXM,@XWLX,@XWZHQZ)";
                    }
                    // Both statements use the same three parameters; for an update @XWLXM is the
                    // label's existing code and selects the row, for an insert it is the newly
                    // typed code.
                    SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(), CommandType.Text, strSql,
                        new SqlParameter("@XWLXM", strDm),
                        new SqlParameter("@XWLX", txtmc.Text),
                        new SqlParameter("@XWZHQZ", txtQZ.Text));
                }
                catch (Exception ex)
                {
                    Response.Write("<script language=javascript>alert('" + ts.StringToAlert(ex.Message) + "');</script>");
                    // Returning here skips the reset and the rebind, so the grid stays as posted
                    // and the user can correct the input.
                    return;
                }
                dgData.EditItemIndex = -1;
                BindData();
            }
		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The key comes from the display label of the clicked row; no try block surrounds this
			// delete, so a database error propagates out of the handler.
			Label lbldm=(Label)e.Item.FindControl("lbldm");
			string strSql = "delete dm_xwlx where XWLXM=@XWLXM";
			SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(),CommandType.Text, strSql, new SqlParameter("@XWLXM", lbldm.Text));
			this.BindData();	
		}

        private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            // Header, footer and pager items have ItemIndex -1, so only data rows get the hover
            // colours.
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");

                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
            LinkButton cmbDel = (LinkButton)e.Item.FindControl("LinkButton1");
            // The confirm returns false when cancelled, which stops the postback and so the
            // DeleteCommand.
            if (cmbDel != null)
                cmbDel.Attributes.Add("onclick", "return confirm('确定要删除该记录吗?')");

        }

		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs before base.OnInit, so the handlers are attached before
			// Load and before the grid raises its postback events.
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
			// BindData reads this session value, so the page is kept across every later rebind.
			this.Session["page"] = e.NewPageIndex;
			BindData();
		}
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// CurrentExecutionFilePath has no query string; the script reloads the page with a
			// fresh request, which is not a postback, so Page_Load rebinds and any edit state is
			// dropped.
			Response.Write("<script>location.href='"+Request.CurrentExecutionFilePath+"'</script>");
		}


	}
}
