/*
 * Lists, edits, adds and deletes the award records of the user whose id is stored in session under
 * "ssdssqbuserid", using a DataGrid over the xk_ssdssqb_cghjqk table. Page_Load picks the tab
 * strip from the Action query value and binds the grid only on the first request. Each grid
 * command changes the edit index or writes through the xk_ssdssqb_cghjqk logic class, then calls
 * BindData so the grid reloads from the database. While rows bind, ItemDataBound fills the grade
 * and rank drop-downs, ItemCreated numbers rows and names level codes, and EditCommand then copies
 * the stored codes into the edit row's lists.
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
	///		xk_ssdssqb_cghjqk 的摘要说明。
	/// </summary>
	public class AwardsPage : Nsoft.Common.PageBase
	{
		protected System.Web.UI.WebControls.ImageButton cmdExit;
        protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
        protected System.Web.UI.WebControls.DataGrid dgData;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        /// <summary>
        /// Tab strip shown outside view mode; Page_Load hides it when Action is "view".
        /// </summary>
        protected Gmis.ProjectApplication.SummaryPrint.ssdssqbTab SsdssqbTab1;
        /// <summary>
        /// Tab strip shown in its place in view mode.
        /// </summary>
        protected Gmis.DisciplineBuild.TutorInfo.BasicInfoTab SsdsjbxxTab1;
        private void Page_Load(object sender, System.EventArgs e)
        {
            //在此处放置用户代码以初始化页面
            PageCtrl.EnterCtrl(this, ts.IsNull(Request.QueryString["Action"], "").ToString());
            // In view mode the basic-info strip replaces the application strip with tab 7
            // highlighted; any other Action highlights tab 6 of the application strip.
            if (ts.IsNull(Request.QueryString["Action"], "").ToString().ToLower() == "view")
            {
                SsdssqbTab1.Visible = false;
                SsdsjbxxTab1.Visible = true;
                SsdsjbxxTab1.SetHotTab(7);
            }
            else SsdssqbTab1.SetHotTab(6);
            // Binding only on the first request keeps posted values in the grid's controls; every
            // command handler rebinds itself after changing the edit index or the data.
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
            // InitializeComponent runs before base.OnInit so the grid, button and Load handlers
            // are attached before the page raises those events.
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

            // Reads every award row of the session user through a parameter, formatting rq with
            // style 111 (yyyy/mm/dd), naming bjbm codes 1 to 4 in bjbm1, looking up the dj grade
            // text in dm_lwhjdc as dj1, and naming field1 codes 1 to 4 in field11.
            dgData.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select id,userid,cgmc,convert(varchar,rq,111) rq,zsh,pm,bjbm,dj,case bjbm when '1' then '国家' when '2' then '省部' when '3' then '其他' when '4' then '校厅' end bjbm1,dj1=(select lwhjdc from dm_lwhjdc where lwhjdcm=xk_ssdssqb_cghjqk.dj),field1,case field1 when '1' then '科技进步奖' when '2' then '自然科学奖' when '3' then '发明奖' when '4' then '其他' end field11  from xk_ssdssqb_cghjqk where userid=@userid", new SqlParameter("@userid", ts.IsNull(Session["ssdssqbuserid"], "").ToString())).Tables[0].DefaultView;
            dgData.DataBind();

        }

        private void dgData_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            // Setting the index to -1 leaves edit mode; the rebind is needed so the row switches
            // back to its item template.
            dgData.EditItemIndex = -1;
            BindData();
        }

        private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            // The grid is rebound with the new edit index first, because the edit row's drop-downs
            // only exist after DataBind and have by then been filled by ItemDataBound.
            dgData.EditItemIndex = e.Item.ItemIndex;
            BindData();
            foreach (DataGridItem myItem in dgData.Items)
            {
                //绑定项目类别
                DropDownList drbjbm1 = (DropDownList)myItem.FindControl("drbjbm1");
                DropDownList drodj1 = (DropDownList)myItem.FindControl("drodj1");
                DropDownList drojx1 = (DropDownList)myItem.FindControl("drojx1");
                Label lblbjbm = (Label)myItem.FindControl("lblbjbm");
                // Only the edit row has both the list and its label, so only that row is preset;
                // the label's trimmed text must match one of the list's values.
                if (drbjbm1 != null && lblbjbm != null)
                    drbjbm1.SelectedValue = lblbjbm.Text.Trim();
                Label lbldj = (Label)myItem.FindControl("lbldj");
                if (drodj1 != null && lbldj != null)
                    drodj1.SelectedValue = lbldj.Text.Trim();
                Label lbljx = (Label)myItem.FindControl("lbljx");
                if (drojx1 != null && lbljx != null)
                    drojx1.SelectedValue = lbljx.Text.Trim();
            }
        }

        private void dgData_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            xk_ssdssqb_cghjqkDetails myInfo = new xk_ssdssqb_cghjqkDetails();
            // EditItemIndex >= 0 with a data row means an existing award is saved from the edit template's "...1"
            // controls; otherwise the add row's unsuffixed controls are read.
            if (dgData.EditItemIndex >= 0 && e.Item.ItemIndex >= 0)
            {
                // Returns with nothing saved when the row index is outside the rendered items.
                if (e.Item.ItemIndex < 0 || e.Item.ItemIndex >= dgData.Items.Count)
                    return;
                TextBox txtcgmc1 = (TextBox)e.Item.FindControl("txtcgmc1");
                DropDownList drbjbm1 = (DropDownList)e.Item.FindControl("drbjbm1");
                DropDownList drodj1 = (DropDownList)e.Item.FindControl("drodj1");
                DropDownList drojx1 = (DropDownList)e.Item.FindControl("drojx1");
                TextBox txtrq1 = (TextBox)e.Item.FindControl("txtrq1");
                TextBox txtzsh1 = (TextBox)e.Item.FindControl("txtzsh1");
                DropDownList txtpm1 = (DropDownList)e.Item.FindControl("txtpm1");
                // The key stored in DataKeys at the same index identifies the record that Update
                // overwrites.
                myInfo.id = dgData.DataKeys[e.Item.ItemIndex].ToString();
                #region 明细
                // Checks run in order (name, date, certificate number, rank); the first empty
                // field writes an alert script and skips the rebind, so the row stays in edit mode
                // with its input.
                if (txtcgmc1.Text.Trim() == "")
                    Response.Write("<script language=javascript>alert('请输入成果名称!');</script>");
                else if (txtrq1.Text.Trim() == "")
                    Response.Write("<script language=javascript>alert('请输入日期!');</script>");
                else if (txtzsh1.Text.Trim() == "")
                    Response.Write("<script language=javascript>alert('请输入证书号');</script>");
                else if (txtpm1.SelectedItem.Value == "")
                    Response.Write("<script language=javascript>alert('请输入排名!');</script>");
                else
                {
                    myInfo.userid = ts.IsNull(Session["ssdssqbuserid"], "").ToString();
                    myInfo.cgmc = txtcgmc1.Text;
                    myInfo.bjbm = drbjbm1.SelectedValue;
                    myInfo.dj = drodj1.SelectedValue;
                    myInfo.field1 = drojx1.SelectedValue;
                    myInfo.rq = txtrq1.Text;
                    myInfo.zsh = txtzsh1.Text;
                    myInfo.pm = txtpm1.SelectedItem.Value;
                    // Inside this branch EditItemIndex is at least 0, so this always reaches
                    // Update.
                    if (dgData.EditItemIndex >= 0)
                        new xk_ssdssqb_cghjqk().Update(myInfo);
                    else
                        new xk_ssdssqb_cghjqk().Add(myInfo);
                    // Clearing edit mode before rebinding shows the saved values in the item
                    // template.
                    dgData.EditItemIndex = -1;
                    BindData();
                }
                #endregion

            }
            else
            {
                // The add row's controls carry no "1" suffix; the new record's id is not set here.
                TextBox txtcgmc = (TextBox)e.Item.FindControl("txtcgmc");
                DropDownList drbjbm = (DropDownList)e.Item.FindControl("drbjbm");
                DropDownList drodj = (DropDownList)e.Item.FindControl("drodj");
                DropDownList drojx = (DropDownList)e.Item.FindControl("drojx");
                TextBox txtrq = (TextBox)e.Item.FindControl("txtrq");
                TextBox txtzsh = (TextBox)e.Item.FindControl("txtzsh");
                DropDownList txtpm = (DropDownList)e.Item.FindControl("txtpm");

                #region 明细
                if (txtcgmc.Text.Trim() == "")
                    Response.Write("<script language=javascript>alert('请输入成果名称!');</script>");
                else if (txtrq.Text.Trim() == "")
                    Response.Write("<script language=javascript>alert('请输入日期!');</script>");
                else if (txtzsh.Text.Trim() == "")
                    Response.Write("<script language=javascript>alert('请输入证书号');</script>");
                else if (txtpm.SelectedItem.Value == "")
                    Response.Write("<script language=javascript>alert('请输入排名!');</script>");
                else
                {
                    myInfo.userid = ts.IsNull(Session["ssdssqbuserid"], "").ToString();
                    myInfo.cgmc = txtcgmc.Text;
                    myInfo.bjbm =  drbjbm.SelectedValue;
                    myInfo.dj = drodj.SelectedValue;
                    myInfo.field1 = drojx.SelectedValue;
                    myInfo.rq = txtrq.Text;
                    myInfo.zsh = txtzsh.Text;
                    myInfo.pm = txtpm.SelectedItem.Value;
                    // The outer condition is false in this branch, so this always calls Add.
                    if (dgData.EditItemIndex >= 0 && e.Item.ItemIndex >= 0)
                        new xk_ssdssqb_cghjqk().Update(myInfo);
                    else
                        new xk_ssdssqb_cghjqk().Add(myInfo);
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
            // Deletes the record whose key sits at the clicked row's index, then reloads; the edit
            // index is left unchanged.
            new xk_ssdssqb_cghjqk().Delete(pk_details1);
            BindData();
        }

        private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {

            // Header, footer and separator items have ItemIndex -1, so only data rows get the
            // hover colour.
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }

            Label lblXh = (Label) e.Item.FindControl("lblXh");
            // Sequence numbers start at 1: the third data row, index 2, shows 3.
            int i = e.Item.ItemIndex + 1;
            if (lblXh != null)
                lblXh.Text = i.ToString();

            Label lblbjbm = (Label)e.Item.FindControl("lblbjbm");
            Label lbldj = (Label)e.Item.FindControl("lbldj");
            // Runs only when the item has a level label; codes 1 to 4 become names and any other
            // text is left as is.
            if (ts.IsNull(lblbjbm, "").ToString() != "")
            {
                if (lblbjbm.Text == "1")
                    lblbjbm.Text = "国家";
                if (lblbjbm.Text == "2")
                    lblbjbm.Text = "省部";
                if (lblbjbm.Text == "3")
                    lblbjbm.Text = "其它";
                if (lblbjbm.Text == "4")
                    lblbjbm.Text = "校厅";
            }
            LinkButton LinkButton1 = (LinkButton)e.Item.FindControl("LinkButton1");
            // Returning the confirm result means choosing cancel stops the delete postback.
            if (LinkButton1 != null)
                LinkButton1.Attributes.Add("onclick", "return confirm('确定要删除该记录吗?')");
        }

        private void cmdExit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Removing the user id first means later pages no longer see this user; Redirect then
            // ends the response.
            Session.Remove("ssdssqbuserid");
            Response.Redirect("../../index.aspx");
        }

        private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            // Runs for every bound item, including header and footer; each list is found only in
            // the template that holds it, and each one found runs its own query.
            DropDownList drodj = (DropDownList)e.Item.FindControl("drodj");
            DropDownList drodj1 = (DropDownList)e.Item.FindControl("drodj1");
            if (drodj != null)
            {
                // The source is the whole DataSet, so the list binds to its first table.
                drodj.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select lwhjdcm,lwhjdc from dm_lwhjdc");
                drodj.DataTextField = "lwhjdc";
                drodj.DataValueField = "lwhjdcm";
                drodj.DataBind();
            }
            if (drodj1 != null)
            {
                drodj1.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select lwhjdcm,lwhjdc from dm_lwhjdc");
                drodj1.DataTextField = "lwhjdc";
                drodj1.DataValueField = "lwhjdcm";
                drodj1.DataBind();

            }
            DropDownList txtpm = (DropDownList)e.Item.FindControl("txtpm");
            DropDownList txtpm1 = (DropDownList)e.Item.FindControl("txtpm1");
            if (txtpm != null)
            {
                // The rank list holds '无' and '1' to '8', each with text equal to its value; none
                // is empty, so the rank check in UpdateCommand passes for every choice.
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
