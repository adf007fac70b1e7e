/*
 * Lists and edits one user's supervision rows from xk_bsdssqb_xzzdbsqk in a DataGrid, keyed by the
 * id query value, and saves through SupervisionLogic. The grid is bound on the first request only.
 * Each grid command sets EditItemIndex or changes the table and then calls BindData to redraw. The
 * update handler updates the row in edit mode, or adds a new row when no row is in edit mode.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common ;
using GmisData;
using System.Data.SqlClient;
using LogicLayer;

namespace Gmis.Enrollment.dskyInfo
{
    public class dskyInfoBs12 : PageBase
    {
        protected System.Web.UI.WebControls.ImageButton cmdExit;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
        protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
	
	
		private void Page_Load(object sender, System.EventArgs e)
		{
            // The Action query value goes to PageCtrl.EnterCtrl on every request, before any
            // binding.
            string userID = ts.IsNull(Request.QueryString["Action"], "").ToString();
            PageCtrl.EnterCtrl(this, userID);
			// Postbacks rebuild the grid from view state so the clicked item's command can still
			// be raised; binding here would replace those items.
			if(!this.Page.IsPostBack)
				BindData();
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
		private void InitializeComponent()
		{
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_CancelCommand);
			this.dgData.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_EditCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.cmdExit.Click += new System.Web.UI.ImageClickEventHandler(this.cmdExit_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
        private void BindData()
        {
            // Single quotes in the id value are doubled so it stays inside the literal; a missing
            // id matches only rows with an empty userid.
            dgData.DataSource = GmisData.SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from xk_bsdssqb_xzzdbsqk where userid='" + (ts.IsNull(Request.QueryString["id"], "")).ToString().Replace("'", "''") + "'").Tables[0].DefaultView;
            dgData.DataBind();
            #region 绑定代码
            #endregion
        }
		#endregion

		private void dgData_CancelCommand(object source, DataGridCommandEventArgs e)
		{
			// -1 returns every row to display mode once the grid is rebound.
			dgData.EditItemIndex = -1;
			BindData();
		}

		private void dgData_EditCommand(object source, DataGridCommandEventArgs e)
		{
			// The index only takes effect through the rebind that follows.
			dgData.EditItemIndex = e.Item.ItemIndex;
			BindData();
		}

		private void dgData_UpdateCommand(object source, DataGridCommandEventArgs e)
		{
			SupervisionDetails li = new SupervisionDetails() ;
			TextBox txtsj,txtdsxm,txtbssxxm,txtbrcdgz;
			// In edit mode the controls ending in 1 are read and the row's DataKeys entry becomes
			// li.id; otherwise the unsuffixed controls are read, no id is set, and Add is called
			// below.
			if(dgData.EditItemIndex >=0)
			{
				// An index outside the current items ends the handler silently with nothing saved.
				if(e.Item.ItemIndex < 0 || e.Item.ItemIndex >= dgData.Items.Count)
					return ;
				txtsj =(TextBox) e.Item.FindControl("txtsj1");
				txtdsxm = (TextBox) e.Item.FindControl("txtdsxm1");
				txtbssxxm = (TextBox) e.Item.FindControl("txtbssxxm1");
				txtbrcdgz = (TextBox) e.Item.FindControl("txtbrcdgz1");
				li.id = dgData.DataKeys[e.Item.ItemIndex].ToString();
			}
			else  
			{
				txtsj =(TextBox) e.Item.FindControl("txtsj");
				txtdsxm = (TextBox) e.Item.FindControl("txtdsxm");
				txtbssxxm = (TextBox) e.Item.FindControl("txtbssxxm");
				txtbrcdgz = (TextBox) e.Item.FindControl("txtbrcdgz");
			}
            // All four fields are required and checked in order: period, supervisor, student, own
            // work. Only the first empty one is reported, through an alert script, and nothing is
            // saved.
            if (txtsj.Text.Trim() == "")
                Response.Write("<script language=javascript>alert('请输入起迄时间!');</script>");
			else if (txtdsxm.Text.Trim()=="")
				Response.Write("<script language=javascript>alert('请输入导师姓名!');</script>");
            else if (txtbssxxm.Text.Trim() == "")
                Response.Write("<script language=javascript>alert('请输入博士生姓名!');</script>");
            else if (txtbrcdgz.Text.Trim() == "")
                Response.Write("<script language=javascript>alert('请输入本人承担工作!');</script>");
			else
			{
                // userid is the same id value BindData filters on, so the saved row shows after
                // the rebind.
                li.userid = (ts.IsNull(Request.QueryString["id"], "")).ToString();
				li.sj = txtsj.Text ;
				li.dsxm = txtdsxm.Text ;
				li.bssxxm = txtbssxxm.Text ;
				li.brcdgz = txtbrcdgz.Text ;
				if (dgData.EditItemIndex >=0 )
					new SupervisionLogic().Update(li);
				else 
					new SupervisionLogic().Add(li);

				// Edit mode is cleared only after a save, then the grid is reloaded.
				dgData.EditItemIndex = -1 ;
				BindData() ; 
			}
		}

		private void dgData_DeleteCommand(object source, DataGridCommandEventArgs e)
		{
			string id;
			// The key comes from DataKeys at the clicked item's index.
			id = dgData.DataKeys[e.Item.ItemIndex].ToString() ;
            new SupervisionLogic().Delete(id);

			BindData() ;
		}

		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			// Header, footer and pager items have ItemIndex -1, so only data rows get the hover
			// colours.
			if(e.Item.ItemIndex >=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#C7F8AE';");
				//鼠标经过时的背景颜色 
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
				//鼠标离开时的背景颜色
			}

			LinkButton LinkButton1 ;
			LinkButton1 = (LinkButton) e.Item.FindControl("LinkButton1");
			// Cancelling the confirm stops the postback, so no DeleteCommand is raised.
			if ( LinkButton1 != null) 
				LinkButton1.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
		}

		private void cmdExit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
            Response.Redirect("../../index.aspx");
		}



    }
}
