/*
 * Maintains first-level discipline codes in xk_yjxk, filtered by a category list. BindDrop fills
 * the category list from xk_ml and puts an "all" entry with an empty value at the top. BindData
 * then lists the disciplines whose first two code characters equal the chosen category, or every
 * discipline when the value is empty. Grid commands set edit or paging state and rebind through
 * BindData, which keeps the page index in Session["page"]. Updates locate the row by its previous
 * code, so codes can be renamed. Inserts reject a code that already exists.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using GmisData;
namespace Gmis.SysMsg
{
	/// <summary>
	/// 一级学科代码维护
	/// </summary>
	public class dmwh_yjxk :  Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DropDownList droMl;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		protected System.Web.UI.WebControls.DataGrid dgData;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.Page.IsPostBack)
			{ 
				BindDrop(); 
				BindData(); 
			}
		}

        /// <summary>
        /// 绑定下拉栏
        /// </summary>
        private void BindDrop()
        {
            // Each item's text is the category code, a space, then its name, while the value is
            // the bare code that BindData compares against.
            droMl.DataSource = SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, "select mldm,mldm+' '+mlmc mlmc from xk_ml order by mldm").Tables[0].DefaultView;
            droMl.DataTextField = "mlmc";
            droMl.DataValueField = "mldm";
            droMl.DataBind();
            // Inserted after DataBind so binding does not remove it; its empty value means no
            // filter.
            droMl.Items.Insert(0, new ListItem("全部", ""));
        }

		/// <summary>
		/// 绑定数据表
		/// </summary>
		private void BindData()
        {
            string strSql = "select xkdm,xkmc,bz,xkjsxz from xk_yjxk";
            if (droMl.SelectedValue != "")
                strSql += " where left(xkdm,2)=@mldm";
            DataView dv=SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,strSql, new SqlParameter("@mldm", droMl.SelectedValue)).Tables[0].DefaultView;
            // 统计
            lblNum.Text="一级学科信息共有：("+SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(),CommandType.Text,"select count(*) from xk_yjxk")+")条";
            dgData.CurrentPageIndex = int.Parse(ts.IsNull(Session["page"],"0").ToString());
            dgData.DataSource = dv;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// Catches the throw from an out-of-range saved page index and binds the last page,
				// e.g. index 5 when PageCount is 5 becomes 4.
				dgData.CurrentPageIndex = dgData.PageCount-1;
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
			System.Web.UI.WebControls.TextBox txtdm,txtmc,txtdm1,txtbz,txtxkjsxz;
			// A data row in edit mode means an update; any other item, such as a footer with
			// ItemIndex -1, means an insert.
			if(dgData.EditItemIndex>=0 && e.Item.ItemIndex>=0)
			{
				if(e.Item.ItemIndex<0 || e.Item.ItemIndex>=dgData.Items.Count) {return;}
				txtdm=(TextBox)e.Item.FindControl("txtdm1");
				// txtdm11 holds the code as it was before editing, used as @oldxkdm to find the
				// row even after txtdm1 is changed.
				txtdm1=(TextBox)e.Item.FindControl("txtdm11");
				txtmc=(TextBox)e.Item.FindControl("txtmc1");
				txtbz=(TextBox)e.Item.FindControl("txtbz1");
                txtxkjsxz = (TextBox)e.Item.FindControl("txtxkjsxz1");
			}
			else
			{
				txtdm=(TextBox)e.Item.FindControl("txtdm");
				// For an insert both variables point to one box, so @oldxkdm equals the new code
				// and the insert statement never reads it.
				txtdm1=(TextBox)e.Item.FindControl("txtdm");
				txtmc=(TextBox)e.Item.FindControl("txtmc");
				txtbz=(TextBox)e.Item.FindControl("txtbz");
                txtxkjsxz = (TextBox)e.Item.FindControl("txtxkjsxz");
			}
			if(txtdm.Text=="")
				Response.Write("<script language=javascript>alert('一级学科代码不可为空!');</script>");
            else if (txtmc.Text == "")
                Response.Write("<script language=javascript>alert('一级学科名称不可为空!');</script>");
			else
			{
				try
				{
					string strSql;
					if(dgData.EditItemIndex>=0 && e.Item.ItemIndex>=0)
                        strSql = "update xk_yjxk set xkdm=@xkdm,xkmc=@xkmc,bz=@bz,xkjsxz=@xkjsxz where xkdm=@oldxkdm";
					else
					{
						// Exact-match lookup on the typed code; any returned row blocks the
						// insert.
						DataTable dt=SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,"SELECT XKDM FROM xk_yjxk Where XKDM=@xkdm", new SqlParameter("@xkdm", txtdm.Text)).Tables[0];
						if(dt.Rows.Count>0)
						{
                            Response.Write("<script language=javascript>alert('一级学科代码不可重复，请确定后输入!');</script>");
							return;
						}
                        strSql = "Insert xk_yjxk (XKDM,XKMC,BZ,xkjsxz) Values(@xkdm,@xkmc,@bz,@xkjsxz)";
					}
					SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(),CommandType.Text, strSql,
						new SqlParameter("@xkdm", txtdm.Text),
						new SqlParameter("@xkmc", txtmc.Text),
						new SqlParameter("@bz", txtbz.Text),
						new SqlParameter("@xkjsxz", txtxkjsxz.Text),
						new SqlParameter("@oldxkdm", txtdm1.Text));
				}
				catch
				{
					// Any exception from the lookup or the write shows this one message, and
					// returning keeps the row in edit mode without rebinding.
					Response.Write("<script language=javascript>alert('该代码已被引用，不能修改');</script>");
					return;
				}
				dgData.EditItemIndex=-1;
				BindData();
			}
		}

		private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			try
			{
				Label lbldm=(Label)e.Item.FindControl("lbldm");
                string strSql = "delete xk_yjxk where xkdm=@xkdm";
				// The key comes from the display label of the clicked data row.
				SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(),CommandType.Text, strSql, new SqlParameter("@xkdm", lbldm.Text));
				this.BindData();
			}
			catch
			{
				// Any exception, including one from the rebind, reports this same message.
				Response.Write("<script language=javascript>alert('该数据已被引用，不能删除');</script>");
				return;
			}
		}

        private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            // ItemIndex is -1 for header, footer and pager items, so only data rows get the hover
            // colours.
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");

                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
            LinkButton cmbDel = (LinkButton)e.Item.FindControl("LinkButton1");
            // A false return from the confirm cancels the click, so no DeleteCommand postback
            // happens.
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
			// Wiring happens before base.OnInit, so the handlers exist before Load and the
			// postback events.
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
			this.Image2.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image2_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// BindData reads this value back, keeping the page across rebinds.
			this.Session["page"] = e.NewPageIndex;
			BindData();
		}
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// Loads the plain file path afresh; the resulting non-postback request rebinds the
			// category list and the grid and drops any edit state.
			Response.Write("<script>location.href='"+Request.CurrentExecutionFilePath+"'</script>");
		}

		private void Image2_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Rebinds using the current category selection.
			BindData();
		}

	}
}
