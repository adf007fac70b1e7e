/*
 * Lists, edits, adds and deletes the book and textbook records of the user whose id is stored in
 * session under "ssdssqbuserid", through a DataGrid over the xk_ssdssqb_cbzzjcqk table. Page_Load
 * picks the tab strip from the Action query value and binds only on the first request. Every grid
 * command changes the edit index or writes through the xk_ssdssqb_cbzzjcqk logic class, then
 * reloads with BindData. ItemDataBound fills the rank drop-downs as rows bind, ItemCreated numbers
 * rows and names category codes, and EditCommand afterwards presets the edit row's category list
 * from its label.
 */
namespace Gmis.ProjectApplication.SummaryPrint{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
    using Nsoft.Common;
    using LogicLayer;
	using GmisData;


	/// <summary>
	///		xk_ssdssqb_cbzzjcqk 的摘要说明。
	/// </summary>
	public class PublicationsPage2 : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.ImageButton cmdExit;
        protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
        protected System.Web.UI.WebControls.DataGrid dgData;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        /// <summary>
        /// Tab strip shown outside view mode; hidden when Action is "view".
        /// </summary>
        protected Gmis.ProjectApplication.SummaryPrint.ssdssqbTab SsdssqbTab1;
        /// <summary>
        /// Tab strip shown instead in view mode.
        /// </summary>
        protected Gmis.DisciplineBuild.TutorInfo.BasicInfoTab SsdsjbxxTab1;
        private void Page_Load(object sender, System.EventArgs e)
        {
            //在此处放置用户代码以初始化页面
            PageCtrl.EnterCtrl(this, ts.IsNull(Request.QueryString["Action"], "").ToString());
            // View mode shows the basic-info strip with tab 6 highlighted; any other Action
            // highlights tab 5 of the application strip.
            if (ts.IsNull(Request.QueryString["Action"], "").ToString().ToLower() == "view")
            {
                SsdssqbTab1.Visible = false;
                SsdsjbxxTab1.Visible = true;
                SsdsjbxxTab1.SetHotTab(6);
            }
            else
            {
                SsdssqbTab1.SetHotTab(5);
            }
            // Binding only on the first request keeps posted values; command handlers rebind after
            // their changes.
            if (!Page.IsPostBack)
                BindData();
        }

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // Handlers are attached in InitializeComponent before base.OnInit so they are in place
            // when the page raises Load and the grid events.
            base.OnInit(e);
        }
        
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_CancelCommand);
            this.dgData.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_EditCommand);
            this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
            this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
            this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
            this.cmdExit.Click += new System.Web.UI.ImageClickEventHandler(this.cmdExit_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
        private void BindData()
        {

            // Reads every row of the session user through a parameter; style 120 cut to 10
            // characters gives rq as yyyy-mm-dd, and lb codes 1 and 2 are named in lb1, other
            // codes giving null.
            dgData.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select id,userid,mc,cbdw,convert(varchar(10),rq,120) rq,pm,lb, case lb when '1' then '专著' when '2' then '教材' end lb1 from xk_ssdssqb_cbzzjcqk where userid=@userid", new SqlParameter("@userid", ts.IsNull(Session["ssdssqbuserid"], "").ToString())).Tables[0].DefaultView;
            dgData.DataBind();

        }

        private void dgData_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            // Index -1 leaves edit mode; the rebind swaps the row back to its item template.
            dgData.EditItemIndex = -1;
            BindData();
        }

        private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            // Rebinding with the new index creates the edit row's controls before they are
            // searched.
            dgData.EditItemIndex = e.Item.ItemIndex;
            BindData();
            foreach (DataGridItem myItem in dgData.Items)
            {
                //绑定项目类别
                DropDownList drolb1 = (DropDownList)myItem.FindControl("drolb1");
                Label lbllb = (Label)myItem.FindControl("lbllb");
                // Only the edit row has both controls; the label's trimmed text must be one of the
                // category list's values.
                if (drolb1 != null && lbllb != null)
                    drolb1.SelectedValue = lbllb.Text.Trim();
            }
        }

        private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            xk_ssdssqb_cbzzjcqkDetails myInfo = new xk_ssdssqb_cbzzjcqkDetails();
            // EditItemIndex >= 0 with a data row (ItemIndex >= 0) means an existing row is being
            // saved through the edit template's "...1" controls; otherwise the command came from
            // the add row, whose controls have no suffix.
            if (dgData.EditItemIndex >= 0 && e.Item.ItemIndex >= 0)
            {
                // Returns without saving when the row index lies outside the rendered items.
                if (e.Item.ItemIndex < 0 || e.Item.ItemIndex >= dgData.Items.Count)
                    return;
                TextBox txtmc1 = (TextBox)e.Item.FindControl("txtmc1");
                DropDownList drolb1 = (DropDownList)e.Item.FindControl("drolb1");
                TextBox txtcbdw1 = (TextBox)e.Item.FindControl("txtcbdw1");
                TextBox txtrq1 = (TextBox)e.Item.FindControl("txtrq1");
                DropDownList txtpm1 = (DropDownList)e.Item.FindControl("txtpm1");
                // The key stored at this row's index in DataKeys selects the record to update.
                myInfo.id = dgData.DataKeys[e.Item.ItemIndex].ToString();
                #region 明细
                // Checks name, publisher and date in that order; rank is not checked. The first
                // empty field writes an alert script and skips the rebind, leaving the row in edit
                // mode.
                if (txtmc1.Text.Trim() == "")
                    Response.Write("<script language=javascript>alert('请输入名称!');</script>");
                else if (txtcbdw1.Text.Trim() == "")
                    Response.Write("<script language=javascript>alert('请输入出版单位!');</script>");
                else if (txtrq1.Text.Trim() == "")
                    Response.Write("<script language=javascript>alert('请输入日期!');</script>");
                else
                {
                    myInfo.userid = ts.IsNull(Session["ssdssqbuserid"], "").ToString();
                    myInfo.mc = txtmc1.Text;
                    myInfo.lb = drolb1.SelectedValue;
                    myInfo.cbdw = txtcbdw1.Text;
                    myInfo.rq = txtrq1.Text;
                    myInfo.pm = txtpm1.SelectedItem.Value;
                    // EditItemIndex is at least 0 inside this branch, so this always calls Update.
                    if (dgData.EditItemIndex >= 0)
                        new xk_ssdssqb_cbzzjcqk().Update(myInfo);
                    else
                        new xk_ssdssqb_cbzzjcqk().Add(myInfo);
                    // Edit mode is cleared before the rebind so the saved values show in the item
                    // template.
                    dgData.EditItemIndex = -1;
                    BindData();
                }
                #endregion

            }
            else
            {
                // The add row's controls have no "1" suffix.
                TextBox txtmc = (TextBox)e.Item.FindControl("txtmc");
                DropDownList drolb = (DropDownList)e.Item.FindControl("drolb");
                TextBox txtcbdw = (TextBox)e.Item.FindControl("txtcbdw");
                TextBox txtrq = (TextBox)e.Item.FindControl("txtrq");
                DropDownList txtpm = (DropDownList)e.Item.FindControl("txtpm");

                #region 明细
                if (txtmc.Text.Trim() == "")
                    Response.Write("<script language=javascript>alert('请输入名称!');</script>");
                else if (txtcbdw.Text.Trim() == "")
                    Response.Write("<script language=javascript>alert('请输入出版单位!');</script>");
                else if (txtrq.Text.Trim() == "")
                    Response.Write("<script language=javascript>alert('请输入日期!');</script>");
                else
                {
                    myInfo.userid = ts.IsNull(Session["ssdssqbuserid"], "").ToString();
                    myInfo.mc = txtmc.Text;
                    myInfo.lb = drolb.SelectedValue;
                    myInfo.cbdw = txtcbdw.Text;
                    myInfo.rq = txtrq.Text;
                    myInfo.pm = txtpm.SelectedItem.Value;
                    // In this branch the outer condition is always false, so this always adds; the
                    // new row's id is not set here.
                    if (dgData.EditItemIndex >= 0 && e.Item.ItemIndex >= 0)
                        new xk_ssdssqb_cbzzjcqk().Update(myInfo);
                    else
                        new xk_ssdssqb_cbzzjcqk().Add(myInfo);
                    dgData.EditItemIndex = -1;
                    BindData();
                }
                #endregion
            }
        }


        private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            //删除子表
            string pk_details1 = dgData.DataKeys[e.Item.ItemIndex].ToString();
            // Deletes by the key at the clicked row's index and reloads; the edit index is not
            // reset.
            new xk_ssdssqb_cbzzjcqk().Delete(pk_details1);
            BindData();
        }

        private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {

            // Only data rows have ItemIndex 0 or more, so header and footer get no hover colour.
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }

            Label lblXh = (Label) e.Item.FindControl("lblXh");
            // Row numbers start at 1: index 0 shows 1.
            int i = e.Item.ItemIndex + 1;
            if (lblXh != null)
                lblXh.Text = i.ToString();

            Label lbllb = (Label)e.Item.FindControl("lbllb");
            // Applies only when the item has a category label; codes other than 1 and 2 are left
            // unchanged.
            if (ts.IsNull(lbllb, "").ToString() != "")
            {
                if (lbllb.Text == "1")
                    lbllb.Text = "专著";
                if (lbllb.Text == "2")
                    lbllb.Text = "教材";
            }
            LinkButton LinkButton1 = (LinkButton)e.Item.FindControl("LinkButton1");
            // Choosing cancel in the confirm box stops the delete postback.
            if (LinkButton1 != null)
                LinkButton1.Attributes.Add("onclick", "return confirm('确定要删除该记录吗?')");
        }

        private void cmdExit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // The user id leaves the session before the redirect ends the response.
            Session.Remove("ssdssqbuserid");
            Response.Redirect("../../index.aspx");
        }

        private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            // Runs for every bound item; each rank list found, plain in the add row or suffixed in
            // the edit row, gets its own query.
            DropDownList txtpm = (DropDownList)e.Item.FindControl("txtpm");
            DropDownList txtpm1 = (DropDownList)e.Item.FindControl("txtpm1");
            if (txtpm != null)
            {
                // Holds '无' and '1' to '8' with text equal to value, so the value stored for rank
                // is the shown text.
                txtpm.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select '无' dm,'无' dmmc union select '1' dm,'1' dmmc union select '2' dm,'2' dmmc union select '3' dm,'3' dmmc union select '4' dm,'4' dmmc union select '5' dm,'5' dmmc union select '6' dm,'6' dmmc union select '7' dm,'7' dmmc union select '8' dm,'8' dmmc").Tables[0].DefaultView;
                txtpm.DataTextField = "dmmc";
                txtpm.DataValueField = "dm";
                txtpm.DataBind();
            }
            if (txtpm1 != null)
            {
                txtpm1.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select '无' dm,'无' dmmc union select '1' dm,'1' dmmc union select '2' dm,'2' dmmc union select '3' dm,'3' dmmc union select '4' dm,'4' dmmc union select '5' dm,'5' dmmc union select '6' dm,'6' dmmc union select '7' dm,'7' dmmc union select '8' dm,'8' dmmc").Tables[0].DefaultView;
                txtpm1.DataTextField = "dmmc";
                txtpm1.DataValueField = "dm";
                txtpm1.DataBind();
            }
        }
	}
}
