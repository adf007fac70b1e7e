/*
 * Lets a user record a student's thesis defense result and edit the list of committee members
 * behind it. On the first request, Page_Load takes the student number from the id query string. It
 * fills the student labels from xj and the joined tables, fills the vote boxes from any xw_lwdbxx
 * row, and fills the head-count boxes from by_dbwyhxx. The grid dgData lists that student's
 * by_dbwyhxx rows and supports edit, update, delete and cancel; every change re-runs one count
 * query so the count boxes follow the grid. cmdAdd_Click checks the vote numbers against the grid
 * size and a two-thirds agreement rule, then adds or updates the xw_lwdbxx row and copies counts
 * into xw_fwhxx.
 */
namespace Gmis.Degree
{
    using GmisData;
    using LogicLayer;
    using Nsoft.Common;
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    /// <summary>
    /// StudentNumberLabel is filled only on the first request and then kept in view state, and
    /// every later query and save on this page keys on its text.
    /// </summary>
    public class DefenseResultEditPage : PageBase
    {
        protected LinkButton cmdAdd;
        protected DropDownList DegreeCodeList;
        /// <summary>
        /// Number of committee rows with zw '1'; each grid change recomputes it, and it is saved as
        /// dbjss.
        /// </summary>
        protected TextBox TeacherCount;
        /// <summary>
        /// Number of committee rows with zw '2'; each grid change recomputes it, and it is saved as
        /// dbfjss.
        /// </summary>
        protected TextBox AssociateTeacherCount;
        protected TextBox OtherCount;
        protected RegularExpressionValidator RegularExpressionValidator5;
        protected TextBox VotingCount;
        protected RegularExpressionValidator RegularExpressionValidator6;
        protected DropDownList ThesisDefenseGradeList;
        protected TextBox ProcessSituationText;
        protected DropDownList DegreeMonthList;
        protected TextBox ApprovalResultText;
        /// <summary>
        /// Attendee total, saved as cjbjs; it must cover the sum of the three vote boxes and may
        /// not exceed the number of grid rows.
        /// </summary>
        protected TextBox AttendeeCount;
        protected RegularExpressionValidator RegularExpressionValidator7;
        protected TextBox UnfinishedTeacherCount;
        /// <summary>
        /// Agreeing votes, saved as tys; it is the numerator of the two-thirds test in
        /// cmdAdd_Click.
        /// </summary>
        protected TextBox txttyrs;
        protected RegularExpressionValidator RegularExpressionValidator8;
        protected CompareValidator CompareValidator1;
        protected TextBox ElectiveCredits;
        protected TextBox DisagreeCount;
        protected RegularExpressionValidator RegularExpressionValidator9;
        protected CompareValidator CompareValidator2;
        protected TextBox ElectiveCredits2;
        protected TextBox AbstainCount;
        protected RegularExpressionValidator RegularExpressionValidator10;
        protected CompareValidator CompareValidator3;
        protected TextBox SeniorScore;
        protected TextBox txtsynd;
        protected RegularExpressionValidator RegularExpressionValidator12;
        protected TextBox TopScore;
        protected TextBox BatchNumber;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected TextBox AverageScore;
        protected TextBox RemarkText;
        /// <summary>
        /// Student number read from xj on first load; it is used as bh for committee rows and as xh
        /// for the defense result.
        /// </summary>
        protected Label StudentNumberLabel;
        protected Label lblid;
        protected Label StudentNameLabel;
        protected Label StudentTypeLabel;
        protected Label SupervisorNameLabel;
        protected Label ThesisTitleLabel;
        protected Label MajorNameLabel;
        protected Label lblyx;
        protected TextBox DefenseDateText;
        protected Label StudentTypeCodeLabel;
        protected Label SupervisorCodeLabel;
        /// <summary>
        /// Holds the yxsh code from xj; dgData_UpdateCommand copies it into each saved committee
        /// row as ssyx.
        /// </summary>
        protected Label lblyx1;
        protected Label MajorCodeLabel;
        protected Label lbllwid;
        /// <summary>
        /// A row's DataKeys entry is passed to by_dbwyhxx.Delete, and in edit mode it becomes
        /// details.xh for the update.
        /// </summary>
        protected DataGrid dgData;
        protected Label lblstatus;
        protected DropDownList DefenseGradeList;
        /// <summary>
        /// Number of committee rows with zw '3', saved as dbqts.
        /// </summary>
        protected TextBox OtherCountText;
        protected RequiredFieldValidator RequiredFieldValidator5;
        protected RadioButtonList DefenseResultList;
        /// <summary>
        /// Number of committee rows with dslb '1' (the sds column), saved as dbggs.
        /// </summary>
        protected TextBox ApprovedCount;
        /// <summary>
        /// Number of committee rows with dslb '2' (the bds column), saved as dbbds.
        /// </summary>
        protected TextBox txtbdrs;
        protected LinkButton cmdexit;
        protected ValidationSummary valSum;

        /// <summary>
        /// Binds the grid to every by_dbwyhxx row whose bh equals the student number. The SQL adds
        /// sfzx1, zw1 and dslb1 columns that turn the stored codes into display text; any sfzx
        /// other than '1' shows as the "no" text. Each grid command ends with this call, so the
        /// rendered rows and EditItemIndex stay in step.
        /// </summary>
        private void BindData()
        {
            this.dgData.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, "select *,case sfzx when '1' then '是' else '否' end sfzx1,case zw when '1' then '正高' when '2' then '副高' when '3' then '其他' end zw1,case dslb when '1' then '硕导' when '2' then '博导' when '3' then '其他' end dslb1 from by_dbwyhxx where bh=@bh", new SqlParameter("@bh", this.StudentNumberLabel.Text)).Tables[0].DefaultView;
            this.dgData.DataBind();
        }

        /// <summary>
        /// Runs a chain of checks before saving; each failed check writes a script alert and
        /// returns, so nothing is stored until every check passes.
        /// </summary>
        private void cmdAdd_Click(object sender, EventArgs e)
        {
            // All seven of these boxes must be non-empty; OtherCountText and ApprovedCount are not
            // checked here.
            if (((this.AttendeeCount.Text.Trim() == "") || (this.txttyrs.Text.Trim() == "")) || ((this.DisagreeCount.Text.Trim() == "") || (this.AbstainCount.Text.Trim() == "")) || ((this.TeacherCount.Text.Trim() == "") || (this.txtbdrs.Text.Trim() == "")) || (this.AssociateTeacherCount.Text.Trim() == ""))
            {
                base.Response.Write("<script>alert('输入的数值不可为空~!');</script>");
            }
            else
            {
                // The number of committee rows in the grid as restored on this postback; the
                // minimum-size and attendee checks below compare against it.
                int memberCount = this.dgData.Items.Count;
                // Reads the student's xsfl category from xj; a missing value becomes an empty
                // string, which matches neither size rule below.
                string studentCategory = PageBase.ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select xsfl from xj where xh=@xh", new SqlParameter("@xh", this.StudentNumberLabel.Text)), "").ToString();
                // If any of the four boxes fails decimal.Parse, control jumps to the catch, which
                // shows one generic "enter a valid number" alert.
                try
                {
                    decimal attendees = decimal.Parse(this.AttendeeCount.Text);
                    decimal agree = decimal.Parse(this.txttyrs.Text);
                    decimal disagree = decimal.Parse(this.DisagreeCount.Text);
                    decimal abstain = decimal.Parse(this.AbstainCount.Text);
                    // Example: 7 attendees with 5 agree, 1 disagree and 1 abstain gives 7, which
                    // passes; with 2 abstaining the sum is 8 and the save is rejected.
                    decimal voted = (agree + disagree) + abstain;
                    // Categories "10" and "20" need at least three committee rows and category
                    // "11" needs at least five; other categories have no minimum.
                    if (((studentCategory == "10") || (studentCategory == "20")) && (memberCount < 3))
                    {
                        base.Response.Write("<script>alert('硕士生答辩出席人数至少3人!');</script>");
                        return;
                    }
                    if ((studentCategory == "11") && (memberCount < 5))
                    {
                        base.Response.Write("<script>alert('博士生答辩出席人数至少5人!');</script>");
                        return;
                    }
                    // The sum of agree, disagree and abstain votes may not exceed the attendee
                    // total.
                    if (attendees < voted)
                    {
                        base.Response.Write("<script>alert('参加投票人数不能大于出席人数!');</script>");
                        return;
                    }
                    if (attendees < voted)
                    {
                        base.Response.Write("<script>alert('总人数不能大于出席人数!');</script>");
                        return;
                    }
                }
                catch
                {
                    base.Response.Write("<script>alert('请输入正确数值!');</script>");
                    return;
                }
                try
                {
                    // The attendee total may not exceed the committee rows in the grid. Because
                    // int.Parse is used here, text such as "5.0" that passed decimal.Parse above
                    // fails now and gets the generic alert.
                    if (memberCount < int.Parse(this.AttendeeCount.Text))
                    {
                        base.Response.Write("<script>alert('参加表决人数不能大于总人数,请修改后保存！');</script>");
                        return;
                    }
                }
                catch
                {
                    base.Response.Write("<script>alert('请输入正确数值!');</script>");
                    return;
                }
                double agreeCount = double.Parse(this.txttyrs.Text.Trim());
                double attendeeTotal = double.Parse(this.AttendeeCount.Text.Trim());
                // When there are zero attendees the ratio stays 0 and no division happens, so the
                // two-thirds check then blocks the save.
                double agreeRatio = 0.0;
                if (attendeeTotal > 0.0)
                {
                    agreeRatio = agreeCount / attendeeTotal;
                }
                // Saving is blocked when fewer than two-thirds of the attendees agreed. For example,
                // 4 agreeing votes out of 6 attendees gives 2/3, which passes, while 3 out of 5
                // gives 0.6, which is rejected.
                if (agreeRatio < (2.0 / 3.0))
                {
                    base.Response.Write("<script>alert('同意人数未超过总人数的2/3,不能提交保存!');</script>");
                    return;
                }
                // Loads the existing details for the student first, so any fields not overwritten
                // below keep their stored values.
                xw_lwdbxx xw_lwdbxx = new xw_lwdbxx();
                xw_lwdbxxDetails details = xw_lwdbxx.GetDetails(this.StudentNumberLabel.Text);
                details.xh = this.StudentNumberLabel.Text;
                details.dbrq = this.DefenseDateText.Text;
                details.dbjss = this.TeacherCount.Text;
                details.dbbds = this.txtbdrs.Text;
                details.dbfjss = this.AssociateTeacherCount.Text;
                details.dbqts = this.OtherCountText.Text;
                details.dbggs = this.ApprovedCount.Text;
                // The defense grade comes from DefenseGradeList, which Page_Load preselects from
                // the stored dbcj.
                details.dbcj = this.DefenseGradeList.SelectedValue;
                details.cjbjs = this.AttendeeCount.Text;
                details.tys = this.txttyrs.Text;
                details.fds = this.DisagreeCount.Text;
                details.qqs = this.AbstainCount.Text;
                try
                {
                    // Chooses Update or Add depending on whether an xw_lwdbxx row exists for the
                    // id in the query string; on first load that same id also produced the student
                    // number.
                    DataTable existing = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select xh from xw_lwdbxx where xh=@xh", new SqlParameter("@xh", PageBase.ts.IsNull(base.Request.QueryString["id"], "").ToString())).Tables[0];
                    if (existing.Rows.Count > 0)
                    {
                        xw_lwdbxx.Update(details);
                    }
                    else if (existing.Rows.Count == 0)
                    {
                        xw_lwdbxx.Add(details);
                    }
                    // Joins xw_fwhxx to xw_lwdbxx on xh and copies each matched result's counts
                    // and grade into the xw_fwhxx row. The statement has no student filter.
                    SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "update xw_fwhxx set jsrs=b.dbjss,bdrs=b.dbbds,fjsrs=b.dbfjss,yjyrs=b.dbggs,qtrs=b.dbqts,cjtprs=b.cjbjs,lwdbcj=b.dbcj from xw_fwhxx a,xw_lwdbxx b where a.xh=b.xh");
                    base.Response.Redirect("DefenseResultPage.aspx");
                }
                catch (Exception exception)
                {
                    // The exception text is passed through StringToAlert before it is placed
                    // inside the alert script.
                    base.Response.Write("<script language=javascript>alert('保存出错!" + PageBase.ts.StringToAlert(exception.Message) + "');</script>");
                }
            }
        }

        /// <summary>
        /// Goes back to DefenseResultPage.aspx without saving anything.
        /// </summary>
        private void cmdexit_Click(object sender, EventArgs e)
        {
            base.Response.Redirect("DefenseResultPage.aspx");
        }

        /// <summary>
        /// Leaves edit mode and rebinds so the row is shown with its item template again; no data
        /// is written.
        /// </summary>
        private void dgData_CancelCommand(object source, DataGridCommandEventArgs e)
        {
            this.dgData.EditItemIndex = -1;
            this.BindData();
        }

        /// <summary>
        /// Deletes the committee row whose DataKeys entry matches the clicked item, then recomputes
        /// the head-count boxes and rebinds the grid.
        /// </summary>
        private void dgData_DeleteCommand(object source, DataGridCommandEventArgs e)
        {
            string memberKey = this.dgData.DataKeys[e.Item.ItemIndex].ToString();
            new by_dbwyhxx().Delete(memberKey);
            // One row of five counts for this student: zgrs, fgrs and qtrs count zw values '1',
            // '2' and '3', while bds and sds count dslb values '2' and '1'. For example, rows with
            // zw 1, 1 and 2 give TeacherCount 2, AssociateTeacherCount 1 and OtherCountText 0.
            string cmdText = "select (select count(*) from by_dbwyhxx where zw='1' and bh=@bh) zgrs,(select count(*) from by_dbwyhxx where zw='2'  and bh=@bh) fgrs," + "(select count(*) from by_dbwyhxx where zw='3'  and bh=@bh) qtrs,(select count(*) from by_dbwyhxx where dslb='2'  and bh=@bh) bds,(select count(*) from by_dbwyhxx where dslb='1'  and bh=@bh) sds";
            DataSet countSet = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, cmdText, new SqlParameter("@bh", this.StudentNumberLabel.Text));
            if (countSet.Tables[0].Rows.Count > 0)
            {
                this.TeacherCount.Text = countSet.Tables[0].Rows[0]["zgrs"].ToString();
                this.AssociateTeacherCount.Text = countSet.Tables[0].Rows[0]["fgrs"].ToString();
                this.txtbdrs.Text = countSet.Tables[0].Rows[0]["bds"].ToString();
                this.OtherCountText.Text = countSet.Tables[0].Rows[0]["qtrs"].ToString();
                this.ApprovedCount.Text = countSet.Tables[0].Rows[0]["sds"].ToString();
            }
            // Rebinding removes the deleted row, so a later cmdAdd_Click sees the smaller grid in
            // its size checks.
            this.BindData();
        }

        /// <summary>
        /// Switches the clicked row into edit mode and sets the edit controls from the row's stored
        /// codes.
        /// </summary>
        private void dgData_EditCommand(object source, DataGridCommandEventArgs e)
        {
            this.dgData.EditItemIndex = e.Item.ItemIndex;
            // The rebind has to come before the loop, because the edit-template controls of the
            // chosen row only exist after binding.
            this.BindData();
            // Only the edit row has chksfzx1, drozw1 and drpdslb1, so the null checks skip every
            // other item.
            foreach (DataGridItem item in this.dgData.Items)
            {
                CheckBox presentCheck = (CheckBox) item.FindControl("chksfzx1");
                Label presentLabel = (Label) item.FindControl("lblzx");
                if ((presentCheck != null) && (presentLabel != null))
                {
                    // The checkbox is ticked only when the hidden lblzx text is exactly "1".
                    presentCheck.Checked = presentLabel.Text.Trim() == "1";
                }
                DropDownList titleList = (DropDownList) item.FindControl("drozw1");
                Label titleLabel = (Label) item.FindControl("lblzw");
                if ((titleList != null) && (titleLabel != null))
                {
                    // Selects the list item whose value equals the trimmed label text; if no value
                    // matches, nothing is selected.
                    for (int i = 0; i < titleList.Items.Count; i++)
                    {
                        if (titleList.Items[i].Value == titleLabel.Text.Trim())
                        {
                            titleList.Items[i].Selected = true;
                            break;
                        }
                    }
                }
                DropDownList supervisorTypeList = (DropDownList) item.FindControl("drpdslb1");
                Label supervisorTypeLabel = (Label) item.FindControl("lbldslb");
                if ((supervisorTypeList != null) && (supervisorTypeLabel != null))
                {
                    // Matches the supervisor type code the same way, stopping at the first match.
                    for (int j = 0; j < supervisorTypeList.Items.Count; j++)
                    {
                        if (supervisorTypeList.Items[j].Value == supervisorTypeLabel.Text.Trim())
                        {
                            supervisorTypeList.Items[j].Selected = true;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs for every item as it is created, including the header and footer, and applies the
        /// display tweaks.
        /// </summary>
        private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            // Data rows have ItemIndex 0 or more, so only they get the hover highlight; the header
            // and footer have -1.
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
            Label presentLabel = (Label) e.Item.FindControl("lblsfzx");
            if (presentLabel != null)
            {
                // Any text other than "1" is shown as the "no" text.
                presentLabel.Text = (presentLabel.Text == "1") ? "是" : "否";
            }
            Label titleLabel = (Label) e.Item.FindControl("lblzw");
            // IsNull turns a missing label into "", so items without lblzw are skipped.
            if (PageBase.ts.IsNull(titleLabel, "").ToString() != "")
            {
                // These checks run in order on the same label. After "1" becomes display text, it
                // no longer matches "2" or "3", so no value is mapped twice.
                if (titleLabel.Text == "1")
                {
                    titleLabel.Text = "正高";
                }
                if (titleLabel.Text == "2")
                {
                    titleLabel.Text = "副高";
                }
                if (titleLabel.Text == "3")
                {
                    titleLabel.Text = "其他";
                }
            }
            Label supervisorTypeLabel = (Label) e.Item.FindControl("lbldslb");
            if (PageBase.ts.IsNull(supervisorTypeLabel, "").ToString() != "")
            {
                if (supervisorTypeLabel.Text == "1")
                {
                    supervisorTypeLabel.Text = "硕导";
                }
                if (supervisorTypeLabel.Text == "2")
                {
                    supervisorTypeLabel.Text = "博导";
                }
                if (supervisorTypeLabel.Text == "3")
                {
                    supervisorTypeLabel.Text = "其他";
                }
            }
            LinkButton deleteButton = (LinkButton) e.Item.FindControl("LinkButton1");
            if (deleteButton != null)
            {
                // The delete button asks the user to confirm in the browser, and the postback only
                // happens if they accept.
                deleteButton.Attributes.Add("onclick", "return confirm('确定要删除该记录吗?')");
            }
        }

        /// <summary>
        /// Saves one committee row. If a row is in edit mode, it reads the controls with the "1"
        /// suffix and updates that row by its DataKeys entry. Otherwise it reads the unsuffixed
        /// controls from the item that raised the command and adds a new row.
        /// </summary>
        private void dgData_UpdateCommand(object source, DataGridCommandEventArgs e)
        {
            TextBox nameBox;
            TextBox phoneBox;
            DropDownList titleList;
            TextBox workUnitBox;
            DropDownList supervisorTypeList;
            CheckBox presentCheck;
            TextBox remarkBox;
            by_dbwyhxxDetails details = new by_dbwyhxxDetails();
            if (this.dgData.EditItemIndex >= 0)
            {
                // If the command came from an item whose index is -1 or beyond the grid's rows
                // while a row is being edited, the method returns without saving.
                if ((e.Item.ItemIndex < 0) || (e.Item.ItemIndex >= this.dgData.Items.Count))
                {
                    return;
                }
                nameBox = (TextBox) e.Item.FindControl("txtmc1");
                titleList = (DropDownList) e.Item.FindControl("drozw1");
                supervisorTypeList = (DropDownList) e.Item.FindControl("drpdslb1");
                phoneBox = (TextBox) e.Item.FindControl("txtlxdh1");
                workUnitBox = (TextBox) e.Item.FindControl("txtgzdw1");
                presentCheck = (CheckBox) e.Item.FindControl("chksfzx1");
                remarkBox = (TextBox) e.Item.FindControl("txtbz1");
                details.xh = this.dgData.DataKeys[e.Item.ItemIndex].ToString();
            }
            else
            {
                nameBox = (TextBox) e.Item.FindControl("txtmc");
                titleList = (DropDownList) e.Item.FindControl("drozw");
                supervisorTypeList = (DropDownList) e.Item.FindControl("drpdslb");
                phoneBox = (TextBox) e.Item.FindControl("txtlxdh");
                workUnitBox = (TextBox) e.Item.FindControl("txtgzdw");
                presentCheck = (CheckBox) e.Item.FindControl("chksfzx");
                remarkBox = (TextBox) e.Item.FindControl("txtbz");
            }
            // An empty name shows an alert, and nothing is saved or rebound, so edit mode stays as
            // it was.
            if (nameBox.Text.Trim() == "")
            {
                base.Response.Write("<script language=javascript>alert('请输入姓名!');</script>");
            }
            else
            {
                details.bh = this.StudentNumberLabel.Text;
                details.mc = this.StudentNameLabel.Text;
                details.zcry = nameBox.Text;
                details.zw = titleList.SelectedValue;
                details.lxdh = phoneBox.Text;
                details.gzdw = workUnitBox.Text;
                details.ssyx = this.lblyx1.Text;
                details.bz = remarkBox.Text;
                details.dslb = supervisorTypeList.SelectedValue;
                // Clears sfzx on all of this student's rows before this row's own flag is set
                // below. Ticking one member therefore removes the mark from any member ticked
                // earlier.
                if (presentCheck.Checked)
                {
                    SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "update by_dbwyhxx set sfzx='0' where bh=@bh", new SqlParameter("@bh", this.StudentNumberLabel.Text));
                }
                details.sfzx = presentCheck.Checked ? "1" : "0";
                // The same test as above chooses between Update of the edited row and Add of a new
                // one.
                if (this.dgData.EditItemIndex >= 0)
                {
                    new by_dbwyhxx().Update(details);
                }
                else
                {
                    new by_dbwyhxx().Add(details);
                }
                // The same five-count query as in delete, so the count boxes follow the grid after
                // the save.
                string cmdText = "select (select count(*) from by_dbwyhxx where zw='1' and bh=@bh) zgrs,(select count(*) from by_dbwyhxx where zw='2'  and bh=@bh) fgrs," + "(select count(*) from by_dbwyhxx where zw='3'  and bh=@bh) qtrs,(select count(*) from by_dbwyhxx where dslb='2'  and bh=@bh) bds,(select count(*) from by_dbwyhxx where dslb='1'  and bh=@bh) sds";
                DataSet countSet = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, cmdText, new SqlParameter("@bh", this.StudentNumberLabel.Text));
                if (countSet.Tables[0].Rows.Count > 0)
                {
                    this.TeacherCount.Text = countSet.Tables[0].Rows[0]["zgrs"].ToString();
                    this.AssociateTeacherCount.Text = countSet.Tables[0].Rows[0]["fgrs"].ToString();
                    this.txtbdrs.Text = countSet.Tables[0].Rows[0]["bds"].ToString();
                    this.OtherCountText.Text = countSet.Tables[0].Rows[0]["qtrs"].ToString();
                    this.ApprovedCount.Text = countSet.Tables[0].Rows[0]["sds"].ToString();
                }
                // Leaves edit mode before rebinding, so the saved row is shown read-only.
                this.dgData.EditItemIndex = -1;
                this.BindData();
            }
        }

        /// <summary>
        /// Attaches the button, grid and Load handlers; Page_Load runs only because it is added to
        /// base.Load here.
        /// </summary>
        private void InitializeComponent()
        {
            this.cmdAdd.Click += new EventHandler(this.cmdAdd_Click);
            this.cmdexit.Click += new EventHandler(this.cmdexit_Click);
            this.dgData.ItemCreated += new DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.CancelCommand += new DataGridCommandEventHandler(this.dgData_CancelCommand);
            this.dgData.EditCommand += new DataGridCommandEventHandler(this.dgData_EditCommand);
            this.dgData.UpdateCommand += new DataGridCommandEventHandler(this.dgData_UpdateCommand);
            this.dgData.DeleteCommand += new DataGridCommandEventHandler(this.dgData_DeleteCommand);
            base.Load += new EventHandler(this.Page_Load);
        }

        /// <summary>
        /// The handlers are wired before base.OnInit, so they are in place before Load and the
        /// postback events fire.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// Loads data only on the first request. Postbacks rely on view state for the labels, boxes
        /// and grid, which the click and command handlers then read.
        /// </summary>
        private void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                // Without an id, no labels or boxes are filled and only BindData runs, with an
                // empty student number.
                if (PageBase.ts.IsNull(base.Request.QueryString["id"], "").ToString() != "")
                {
                    // Clicking the submit button asks for confirmation in the browser before
                    // posting back.
                    this.cmdAdd.Attributes.Add("onclick", "return confirm('确定信息输入正确，提交通过吗?')");
                    string cmdText = "select a.xh,a.xm,a.xslb xslbm,b.xslb,a.dsbh,c.dsxm,d.lwtm,a.yxsh,e.xsmc,a.zydm,f.zymc zymc from xj a left join dm_xslb b on a.xslb=b.xslbm";
                    cmdText = cmdText + " left join xk_dsxx c on a.dsbh=c.dsbh left join xj_dblwxxb d on a.xh=d.xh left join py_xs e on a.yxsh=e.xsbh left join v_zy f";
                    // Joins v_zy on the first character of xsfl followed by zydm; the major name
                    // and code labels come from this join.
                    cmdText = cmdText + " on left(a.xsfl,1)+a.zydm=f.id where a.xh=@xh";
                    DataTable table = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, cmdText, new SqlParameter("@xh", PageBase.ts.IsNull(base.Request.QueryString["id"], "").ToString())).Tables[0];
                    // If no student row is found, the labels stay empty, and later queries run
                    // with an empty student number.
                    if (table.Rows.Count > 0)
                    {
                        DataRow row = table.Rows[0];
                        this.StudentNumberLabel.Text = row["xh"].ToString();
                        this.StudentNameLabel.Text = row["xm"].ToString();
                        this.SupervisorNameLabel.Text = row["dsxm"].ToString();
                        this.SupervisorCodeLabel.Text = row["dsbh"].ToString();
                        this.StudentTypeLabel.Text = row["xslb"].ToString();
                        this.StudentTypeCodeLabel.Text = row["xslbm"].ToString();
                        this.MajorNameLabel.Text = row["zymc"].ToString();
                        this.MajorCodeLabel.Text = row["zydm"].ToString();
                        this.ThesisTitleLabel.Text = row["lwtm"].ToString();
                        this.lblyx.Text = row["xsmc"].ToString();
                        this.lblyx1.Text = row["yxsh"].ToString();
                    }
                    cmdText = "select * from xw_lwdbxx where xh=@xh";
                    table = new DataTable();
                    table = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, cmdText, new SqlParameter("@xh", PageBase.ts.IsNull(base.Request.QueryString["id"], "").ToString())).Tables[0];
                    if (table.Rows.Count > 0)
                    {
                        DataRow resultRow = table.Rows[0];
                        // The stored dbrq is parsed and shown as yyyy-MM-dd.
                        this.DefenseDateText.Text = DateTime.Parse(resultRow["dbrq"].ToString()).ToString("yyyy-MM-dd");
                        this.TeacherCount.Text = resultRow["dbjss"].ToString();
                        this.txtbdrs.Text = resultRow["dbbds"].ToString();
                        this.AssociateTeacherCount.Text = resultRow["dbfjss"].ToString();
                        this.AttendeeCount.Text = resultRow["cjbjs"].ToString();
                        this.txttyrs.Text = resultRow["tys"].ToString();
                        this.DisagreeCount.Text = resultRow["fds"].ToString();
                        this.AbstainCount.Text = resultRow["qqs"].ToString();
                        this.OtherCountText.Text = resultRow["dbqts"].ToString();
                        // Selects every grade item whose value equals dbcj, with no early exit.
                        for (int i = 0; i < this.DefenseGradeList.Items.Count; i++)
                        {
                            if (this.DefenseGradeList.Items[i].Value == resultRow["dbcj"].ToString())
                            {
                                this.DefenseGradeList.Items[i].Selected = true;
                            }
                        }
                    }
                    cmdText = "";
                    // These counts overwrite the dbjss, dbbds, dbfjss and dbqts values loaded just
                    // above, so the count boxes show the current grid rather than the saved
                    // result.
                    cmdText = "select (select count(*) from by_dbwyhxx where zw='1' and bh=@bh) zgrs,(select count(*) from by_dbwyhxx where zw='2'  and bh=@bh) fgrs," + "(select count(*) from by_dbwyhxx where zw='3'  and bh=@bh) qtrs,(select count(*) from by_dbwyhxx where dslb='2'  and bh=@bh) bds,(select count(*) from by_dbwyhxx where dslb='1'  and bh=@bh) sds";
                    DataSet countSet = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, cmdText, new SqlParameter("@bh", this.StudentNumberLabel.Text));
                    if (countSet.Tables[0].Rows.Count > 0)
                    {
                        this.TeacherCount.Text = countSet.Tables[0].Rows[0]["zgrs"].ToString();
                        this.AssociateTeacherCount.Text = countSet.Tables[0].Rows[0]["fgrs"].ToString();
                        this.txtbdrs.Text = countSet.Tables[0].Rows[0]["bds"].ToString();
                        this.OtherCountText.Text = countSet.Tables[0].Rows[0]["qtrs"].ToString();
                        this.ApprovedCount.Text = countSet.Tables[0].Rows[0]["sds"].ToString();
                    }
                }
                // Binds the grid on every first request, whether or not an id was given.
                this.BindData();
            }
        }
    }
}
