/*
 * Shows and edits one user's project rows from xk_bsdssqb_mqcdxm in a DataGrid, with the user key
 * taken from the id query value. The grid is bound once on the first request. Each grid command
 * (edit, cancel, update, delete) sets EditItemIndex or changes the table through ProjectLogic,
 * then calls BindData again so the grid is redrawn. ItemDataBound fills the source and category
 * dropdowns of each bound item, and EditCommand depends on that having run before it preselects
 * their values. UpdateCommand both saves the row in edit mode and adds a new row when no row is in
 * edit mode.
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
    public class dskyInfoBs10 : PageBase
    {
        protected System.Web.UI.WebControls.ImageButton cmdSaveExi;
        protected System.Web.UI.WebControls.ImageButton cmdExit;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
        protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
	
	
		private void Page_Load(object sender, System.EventArgs e)
		{
            // The Action query value goes to PageCtrl.EnterCtrl on every request, postbacks
            // included, before any binding.
            string userID = ts.IsNull(Request.QueryString["Action"], "").ToString();
            PageCtrl.EnterCtrl(this, userID);
			// Binding only on the first request lets postbacks rebuild the grid from view state,
			// so a click on an item can still be matched to its command; rebinding here would
			// replace the items before the events run.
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
			// InitializeComponent runs before base.OnInit so the Load handler and the grid
			// handlers are attached before the page raises those events.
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
            this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
			this.cmdSaveExi.Click += new System.Web.UI.ImageClickEventHandler(this.cmdSaveExi_Click);
			this.cmdExit.Click += new System.Web.UI.ImageClickEventHandler(this.cmdExit_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
        private void BindData()
        {
            string str;
            // xmly1 and field11 look up display names for the codes stored in xmly and field1,
            // from the same tables and key columns the dropdowns in ItemDataBound use, so rows
            // show names while saves keep codes; a code with no match gives NULL.
            str = "select id,userid,xmmc,qzsj,kyjf,brcdrw,xmly,xmly1=(select lwxtly from dm_lwxtly where lwxtlym=xk_bsdssqb_mqcdxm.xmly)";
            str += " ,field1,field11=(select dmmc from dm_xmlb where dm=xk_bsdssqb_mqcdxm.field1)  ";
            str += " from xk_bsdssqb_mqcdxm ";
            // Single quotes in the id query value are doubled so the value stays inside the string
            // literal; a missing id gives userid='' and matches only rows with an empty userid.
            str = str + " where userid='" + (ts.IsNull(Request.QueryString["id"], "")).ToString().Replace("'", "''") + "'";
            dgData.DataSource = GmisData.SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, str).Tables[0].DefaultView;
            dgData.DataBind();
            #region 绑定代码
            #endregion
        }
        #endregion

        private void dgData_CancelCommand(object source, DataGridCommandEventArgs e)
        {
            // -1 puts every row back in display mode; the rebind is needed because the grid only
            // renders the new mode from fresh data.
            dgData.EditItemIndex = -1;
            BindData();
        }

        private void dgData_EditCommand(object source, DataGridCommandEventArgs e)
        {
            dgData.EditItemIndex = e.Item.ItemIndex;
            // Rebinding first creates the edit row and runs ItemDataBound, which fills droxmly1
            // and droxmlb1; setting SelectedValue before that would find no items to match.
            BindData();
            DropDownList droxmly1;
            Label lblxmly;
            DropDownList droxmlb1;
            Label lblxmlb;
            foreach (DataGridItem dgi in dgData.Items)
            {
                droxmly1 = (DropDownList)dgi.FindControl("droxmly1");
                lblxmly = (Label)dgi.FindControl("lblxmly");
                // Items lacking either control are skipped; a label text that is not among the
                // list's values makes the SelectedValue setter throw.
                if (droxmly1 != null && lblxmly != null)
                    droxmly1.SelectedValue = lblxmly.Text.Trim();
                droxmlb1 = (DropDownList)dgi.FindControl("droxmlb1");
                lblxmlb = (Label)dgi.FindControl("lblxmlb");
                if (droxmlb1 != null && lblxmlb != null)
                    droxmlb1.SelectedValue = lblxmlb.Text.Trim();
            }
        }

        private void dgData_UpdateCommand(object source, DataGridCommandEventArgs e)
        {
            ProjectDetails li = new ProjectDetails();
            TextBox txtxmmc, txtqzsj, txtkyjf, txtbrcdrw;
            DropDownList droxmly, droxmlb;
            // In edit mode the controls with the trailing 1 are read and the row's DataKeys entry
            // becomes li.id; otherwise the unsuffixed controls of the commanding item are read, no
            // id is set, and Add is called below.
            if (dgData.EditItemIndex >= 0)
            {
                // An index outside the current items ends the handler with nothing saved and no
                // message.
                if (e.Item.ItemIndex < 0 || e.Item.ItemIndex >= dgData.Items.Count)
                    return;
                txtxmmc = (TextBox)e.Item.FindControl("txtxmmc1");
                droxmly = (DropDownList)e.Item.FindControl("droxmly1");
                droxmlb = (DropDownList)e.Item.FindControl("droxmlb1");
                txtqzsj = (TextBox)e.Item.FindControl("txtqzsj1");
                txtkyjf = (TextBox)e.Item.FindControl("txtkyjf1");
                txtbrcdrw = (TextBox)e.Item.FindControl("txtbrcdrw1");
                li.id = dgData.DataKeys[e.Item.ItemIndex].ToString();
            }
            else
            {
                txtxmmc = (TextBox)e.Item.FindControl("txtxmmc");
                droxmly = (DropDownList)e.Item.FindControl("droxmly");
                droxmlb = (DropDownList)e.Item.FindControl("droxmlb");
                txtqzsj = (TextBox)e.Item.FindControl("txtqzsj");
                txtkyjf = (TextBox)e.Item.FindControl("txtkyjf");
                txtbrcdrw = (TextBox)e.Item.FindControl("txtbrcdrw");
            }
            // Checks stop at the first empty required field: name, then period, then own task;
            // kyjf is not checked and may be saved empty. A failed check writes an alert script
            // and leaves the data and the edit index unchanged.
            if (txtxmmc.Text.Trim() == "")
                Response.Write("<script language=javascript>alert('请输入项目名称及下达编号!');</script>");
            else if (txtqzsj.Text.Trim() == "")
                Response.Write("<script language=javascript>alert('请输入起讫时间!');</script>");
            else if (txtbrcdrw.Text.Trim() == "")
                Response.Write("<script language=javascript>alert('请输入本人承担任务!');</script>");
            else
            {
                // userid comes from the same id query value BindData filters on, so the saved row
                // shows up in the refreshed grid.
                li.userid = (ts.IsNull(Request.QueryString["id"], "")).ToString();
                li.xmmc = txtxmmc.Text;
                // SelectedValue holds the code (lwxtlym or dm), not the shown text.
                li.xmly = droxmly.SelectedValue;
                li.field1 = droxmlb.SelectedValue;
                li.qzsj = txtqzsj.Text;
                li.kyjf = txtkyjf.Text;
                li.brcdrw = txtbrcdrw.Text;
                if (dgData.EditItemIndex >= 0)
                    new ProjectLogic().Update(li);
                else
                    new ProjectLogic().Add(li);
                // Edit mode is cleared only after a save, then the grid is reloaded.
                dgData.EditItemIndex = -1;
                BindData();
            }
        }

        private void dgData_DeleteCommand(object source, DataGridCommandEventArgs e)
        {
            string id;
            // The key is read from the grid's DataKeys at the clicked item's index, not from a
            // cell.
            id = dgData.DataKeys[e.Item.ItemIndex].ToString();
            new ProjectLogic().Delete(id);
            BindData();
        }

        private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            // Header, footer and pager items have ItemIndex -1, so only data rows get the hover
            // colours.
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
            Label lblXh;
            lblXh = (Label)e.Item.FindControl("lblXh");
            int i;
            // Numbers are one-based: the item at ItemIndex 2 shows 3.
            i = e.Item.ItemIndex + 1;
            if (lblXh != null) lblXh.Text = i.ToString();
            LinkButton LinkButton1;
            LinkButton1 = (LinkButton)e.Item.FindControl("LinkButton1");
            // Cancelling the confirm returns false, which stops the postback, so no DeleteCommand
            // is raised.
            if (LinkButton1 != null)
                LinkButton1.Attributes.Add("onclick", "return confirm('确定要删除该记录吗?')");
        }

        private void cmdExit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            Response.Redirect("../../index.aspx");
        }



        private void dgData_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
            // Each item that holds a dropdown runs its own lookup query, so the queries repeat
            // once per such item; the unsuffixed pair and the pair ending in 1 are filled from the
            // same two queries.
            DropDownList droxmly = (DropDownList)e.Item.FindControl("droxmly");
            DropDownList droxmly1 = (DropDownList)e.Item.FindControl("droxmly1");
            DropDownList droxmlb = (DropDownList)e.Item.FindControl("droxmlb");
            DropDownList droxmlb1 = (DropDownList)e.Item.FindControl("droxmlb1");
            if (droxmly != null)
            {
                // The text shows lwxtly and the value is the code lwxtlym, which BindData turns
                // back into a name through xmly1.
                droxmly.DataSource = GmisData.SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select lwxtlym,lwxtly from dm_lwxtly").Tables[0].DefaultView;
                droxmly.DataTextField = "lwxtly";
                droxmly.DataValueField = "lwxtlym";
                droxmly.DataBind();
            }
            if (droxmly1 != null)
            {
                droxmly1.DataSource = GmisData.SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select lwxtlym,lwxtly from dm_lwxtly").Tables[0].DefaultView;
                droxmly1.DataTextField = "lwxtly";
                droxmly1.DataValueField = "lwxtlym";
                droxmly1.DataBind();
            }
            if (droxmlb != null)
            {
                // dmmc is shown and dm is the value saved into field1, matched back to a name by
                // field11 in BindData.
                droxmlb.DataSource = GmisData.SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select dm,dmmc from dm_xmlb ").Tables[0].DefaultView;
                droxmlb.DataTextField = "dmmc";
                droxmlb.DataValueField = "dm";
                droxmlb.DataBind();
            }
            if (droxmlb1 != null)
            {
                droxmlb1.DataSource = GmisData.SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select dm,dmmc from dm_xmlb ").Tables[0].DefaultView;
                droxmlb1.DataTextField = "dmmc";
                droxmlb1.DataValueField = "dm";
                droxmlb1.DataBind();
            }
        }

        private void cmdSaveExi_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
        }
    }
}
