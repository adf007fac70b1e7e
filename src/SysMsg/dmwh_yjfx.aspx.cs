/*
 * Maintains research directions (py_yjfx) under a faculty-to-major filter. On the first request,
 * BindDrop fills the faculty list, then fills the major list for whichever faculty ends up
 * selected, and BindData shows the directions of the selected major. Changing the faculty refills
 * only the major list. The grid is refreshed by changing the major, by the image button, or by a
 * grid command. Edit, cancel, paging, update and delete all set grid state and then call BindData,
 * which keeps the page index in Session["page"]. Both inserts and updates write the currently
 * selected major into zydm, so the list choice travels with every write.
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
	/// 研究方向维护
	/// </summary>
	public class dmwh_yjfx :  Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.DropDownList drpyx;
		protected System.Web.UI.WebControls.DropDownList drpzy;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		protected System.Web.UI.WebControls.DropDownList droMl;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.Page.IsPostBack)
			{ 
                BindDrop();                
				BindData(); 
			}
		}

        private void BindDrop()
        {
            // Faculties are bound first because the major query below reads drpyx.SelectedValue,
            // which after DataBind is the first item, or empty when there are none.
            drpyx.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select xsmc,xsbh from py_xs order by xsmc").Tables[0].DefaultView;
            drpyx.DataTextField = "xsmc";
            drpyx.DataValueField = "xsbh";
            drpyx.DataBind();
            // The subquery builds an id from the major's category plus one, followed by the major
            // code: xslb 1 with zydm 0812 gives 20812, which must match v_zy.id; a non-numeric
            // xslb makes the conversion fail.
            string sql = "select zymc,zydm from v_zy where id in(select Convert(varchar,Convert(int,xslb)+1)+zydm from py_xs_zy where xsbh=@xsbh)";
            drpzy.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sql, new SqlParameter("@xsbh", drpyx.SelectedValue)).Tables[0].DefaultView;
            drpzy.DataTextField = "zymc";
            drpzy.DataValueField = "zydm";
            drpzy.DataBind();
        }


		/// <summary>
		/// 绑定数据表
		/// </summary>
		private void BindData()
        {		
            // where 1=1 lets the optional filter be appended with a plain " and ...".
            string strSql="select id,yjfxm,yjfx,zydm from py_yjfx where 1=1";
            // With no major selected, for example when a faculty has no majors, the filter is left
            // off and every direction is listed.
            if (drpzy.SelectedValue != "")
                strSql += " and zydm=@zydm";
            // @zydm is always passed; when the filter was not appended, SQL Server simply leaves
            // it unused.
            DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strSql, new SqlParameter("@zydm", drpzy.SelectedValue)).Tables[0].DefaultView;
            // 统计
            lblNum.Text="研究方向信息共有：("+dv.Count+")条";
            dgData.CurrentPageIndex = int.Parse(ts.IsNull(Session["page"],"0").ToString());
            dgData.DataSource = dv;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// An out-of-range saved page index makes DataBind throw; the retry binds the last
				// page instead, e.g. index 4 with only 3 pages becomes index 2.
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
			System.Web.UI.WebControls.TextBox txtyjfxm,txtyjfxm1,txtyjfx;
			// A data row in edit mode means an update; otherwise, as with a footer item of
			// ItemIndex -1, the insert controls are used.
			if(dgData.EditItemIndex>=0 && e.Item.ItemIndex>=0)
			{
				if(e.Item.ItemIndex<0 || e.Item.ItemIndex>=dgData.Items.Count) {return;}
				txtyjfxm=(TextBox)e.Item.FindControl("txtyjfxm1");
				// In the edit template the txtyjfxm11 box supplies the code as it was before
				// editing, which becomes @oldyjfxm and locates the row even if the code itself was
				// changed.
				txtyjfxm1=(TextBox)e.Item.FindControl("txtyjfxm11");
                txtyjfx=(TextBox)e.Item.FindControl("txtyjfx1");
			}
			else
			{
				txtyjfxm=(TextBox)e.Item.FindControl("txtyjfxm");
				txtyjfxm1=(TextBox)e.Item.FindControl("txtyjfxm1");
				txtyjfx=(TextBox)e.Item.FindControl("txtyjfx");
			}
			if(txtyjfxm.Text=="")
				Response.Write("<script language=javascript>alert('研究方向码不可为空!');</script>");
            else if (txtyjfx.Text == "")
                Response.Write("<script language=javascript>alert('一级学科名称不可为空!');</script>");
			else
			{
                try
				{
					string strSql;
					if(dgData.EditItemIndex>=0 && e.Item.ItemIndex>=0)
					{
						// The WHERE uses the old code, so the code, the name and the major can all
						// change in one statement.
						strSql = "update py_yjfx set yjfxm=@yjfxm,yjfx=@yjfx,zydm=@zydm where yjfxm=@oldyjfxm";
					}
					else
					{
						// The duplicate check covers yjfxm across all majors, not only the
						// selected one.
						DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"SELECT yjfxm from py_yjfx Where yjfxm=@yjfxm", new SqlParameter("@yjfxm", txtyjfxm.Text)).Tables[0];
						if(dt.Rows.Count>0)
						{
							Response.Write("<script language=javascript>alert('研究方向码不可重复，请确定后输入!');</script>");
							return;
						}
                        strSql = "Insert py_yjfx(yjfxm,yjfx,zydm)values(@yjfxm,@yjfx,@zydm)";                        
					}
                    // All four parameters are passed to both statements; the insert never
                    // references @oldyjfxm.
                    SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, strSql,
                        new SqlParameter("@yjfxm", txtyjfxm.Text),
                        new SqlParameter("@yjfx", txtyjfx.Text),
                        new SqlParameter("@zydm", drpzy.SelectedValue),
                        new SqlParameter("@oldyjfxm", txtyjfxm1.Text));
				}
				catch
				{
					// Any failure in the check or the write shows this single message, and
					// returning skips the rebind so the row stays in edit mode.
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
				Label lblyjfxm=(Label)e.Item.FindControl("lblyjfxm");
                string strSql = "delete py_yjfx where yjfxm=@yjfxm";
                // The delete matches on yjfxm alone, so it removes every row carrying that code,
                // whatever its major.
                SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, strSql, new SqlParameter("@yjfxm", lblyjfxm.Text));
				this.BindData();
			}
			catch
			{	
				// Any exception in the lookup, the delete or the rebind reports this same message.
				Response.Write("<script language=javascript>alert('该数据已被引用，不能删除');</script>");
				return;
			}
		}

        private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            // Only data rows have ItemIndex of 0 or more, so header, footer and pager rows keep
            // their colours.
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");

                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
            LinkButton cmbDel = (LinkButton)e.Item.FindControl("LinkButton1");
            // Cancelling the confirm returns false and suppresses the postback that would raise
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
			// Handlers are wired before base.OnInit, so they are in place before Load and the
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
			this.drpyx.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.drpzy.SelectedIndexChanged += new System.EventHandler(this.drpzy_SelectedIndexChanged);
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
			// Stored so that each later BindData restores the same page.
			this.Session["page"] = e.NewPageIndex;
			BindData();
		}
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// Reloads the bare file path without a query string; the new request is not a
			// postback, so both lists and the grid rebind from the start.
			Response.Write("<script>location.href='"+Request.CurrentExecutionFilePath+"'</script>");
		}

		private void Image2_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Rebinds with whatever major is currently selected.
			BindData();
		}

        /// <summary>
        /// Only the major list is refilled; the grid still shows the previous major until the major
        /// changes or the image button is clicked.
        /// </summary>
        private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            string sql = "select zymc,zydm from v_zy where id in(select Convert(varchar,Convert(int,xslb)+1)+zydm from py_xs_zy where xsbh=@xsbh)";
            drpzy.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sql, new SqlParameter("@xsbh", drpyx.SelectedValue)).Tables[0].DefaultView;
            drpzy.DataTextField = "zymc";
            drpzy.DataValueField = "zydm";
            drpzy.DataBind();
        }

        private void drpzy_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            BindData();
        }
	}
}
