/*
 * Lists, adds and edits the rows of xw_lwcghjqk for the xh given in the query string. On the first
 * load it fills the header labels from xj, fills two lookup dropdowns and binds the grid. The
 * grid's update command copies one row into the form and puts its id in txtid. cmdAdd_Click then
 * updates that row by id, or, when txtid is empty, deletes any row with the same login xh and cgmc
 * and inserts a new one. Paging and sort state live in Session "page" and "xsfblwdj", and BindData
 * reads both on every rebind.
 */
namespace Gmis.Degree
{
    using Gmis;
    using GmisData;
    using Nsoft.Common;
    using System;
    using System.Data;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class StudentTechEntry : PageBase
    {
        protected LinkButton cmdAdd;
        protected HyperLink lnkExit;
        protected TextBox txtid;
        protected TextBox txtxh;
        protected Label lbltitle;
        protected RequiredFieldValidator RequiredFieldValidator4;
        protected RequiredFieldValidator RequiredFieldValidator5;
        protected RequiredFieldValidator RequiredFieldValidator6;
        protected RequiredFieldValidator RequiredFieldValidator8;
        protected RequiredFieldValidator RequiredFieldValidator7;
        protected TextBox txtbz;
        protected Label lblNum;
        protected LinkButton cmdRefresh;
        protected DataGrid dgData;
        protected RequiredFieldValidator Requiredfieldvalidator9;
        protected DropDownList txtpm;
        protected DropDownList txthjdc;
        protected TextBox txthjsj;
        protected DropDownList txthjjb;
        protected DropDownList txtsfhzl;
        protected TextBox txtcgmc;
        protected LinkButton LinkButton3;
        protected Label lblzy;
        protected Label lblds;
        protected Label lblxm;
        protected Label lblxh;
        protected ValidationSummary valSum;

        /// <summary>
        /// Doubles each single quote so the value can sit inside a '...' SQL literal, and turns
        /// null into an empty string; for example a'b becomes a''b.
        /// </summary>
        private static string SqlText(string value)
        {
            return (value ?? "").Replace("'", "''");
        }

        /// <summary>
        /// Runs BuildSQL, shows the total row count over all pages, then restores the page index
        /// and sort order from Session before binding. Each handler that changes state calls this
        /// afterwards to redraw the grid.
        /// </summary>
        private void BindData()
        {
            DataView defaultView = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, this.BuildSQL()).Tables[0].DefaultView;
            this.lblNum.Text = "(共:" + defaultView.Table.Rows.Count.ToString() + "条记录)";
            this.dgData.CurrentPageIndex = int.Parse(ts.IsNull(this.Session["page"], "0").ToString());
            // Holds a column name, with " desc" appended when dgData_SortCommand toggles it.
            defaultView.Sort = ts.IsNull(this.Session["xsfblwdj"], "").ToString();
            this.dgData.PageSize = int.Parse(PageBase.sPageSmallSize);
            this.dgData.DataSource = defaultView;
            // If the stored page index is past the end (for example Session holds page 3 after
            // deletes leave two pages), the first DataBind throws, and the retry binds the last
            // page given by PageCount.
            try
            {
                this.dgData.DataBind();
            }
            catch
            {
                this.dgData.CurrentPageIndex = this.dgData.PageCount - 1;
                this.dgData.DataBind();
            }

        }

        /// <summary>
        /// Selects the rows for the query-string xh. Style 20 cut to 10 characters gives the date
        /// as yyyy-mm-dd. Correlated subqueries replace the hjjb and hjdc codes with their lookup
        /// text, and sfhzl shows one of two literals depending on whether it equals 1.
        /// </summary>
        public string BuildSQL()
        {
            string cmdText = "select id,xh,convert(varchar(10),hjsj,20) hjsj,pm,cgmc,hjjb=(select lwhjjb from dm_lwhjjb where xw_lwcghjqk.hjjb=dm_lwhjjb.lwhjjbm),hjdc=(select lwhjdc from dm_lwhjdc where xw_lwcghjqk.hjdc=dm_lwhjdc.lwhjdcm),case when sfhzl=1 then '是' else '否' end sfhzl,bz from xw_lwcghjqk where xh='" + SqlText(ts.IsNull(base.Request.QueryString["xh"], "").ToString()) + "'";
            return cmdText;
        }

        /// <summary>
        /// Binds each dropdown with the code as the value and the text as the label. The
        /// blank-valued first item is inserted after DataBind, because DataBind replaces the item
        /// list. This blank item is what displaypage selects, and with it an unset choice saves as
        /// ''.
        /// </summary>
        private void BindDrop()
        {
            DataView defaultView = GmisData.SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select lwhjjbm dm,lwhjjb mc from DM_LWHJJB order by lwhjjbm ").Tables[0].DefaultView;
            this.txthjjb.DataSource = defaultView;
            this.txthjjb.DataTextField = "mc";
            this.txthjjb.DataValueField = "dm";
            this.txthjjb.DataBind();
            this.txthjjb.Items.Insert(0, new ListItem("--请选择--", ""));
            defaultView = GmisData.SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select lwhjdcm dm,lwhjdc mc from dm_lwhjdc order by lwhjdcm ").Tables[0].DefaultView;
            this.txthjdc.DataSource = defaultView;
            this.txthjdc.DataTextField = "mc";
            this.txthjdc.DataValueField = "dm";
            this.txthjdc.DataBind();
            this.txthjdc.Items.Insert(0, new ListItem("--请选择--", ""));
        }

        /// <summary>
        /// An empty txtid means a new entry. The delete and the insert run in one batch, so saving
        /// the same cgmc twice for a login replaces the row instead of adding a second one.
        /// </summary>
        private void cmdAdd_Click(object sender, EventArgs e)
        {
            string sqlstring = "";
            if (this.txtid.Text == "")
            {
                sqlstring = string.Concat(new object[] { sqlstring, "delete from xw_lwcghjqk where xh='", SqlText(Convert.ToString(this.Session["Gmis_LoginXh"])), "' and cgmc='", SqlText(this.txtcgmc.Text), "' insert into xw_lwcghjqk(xh,hjsj,pm,cgmc,hjjb,hjdc,sfhzl,bz) values( " });
                // The inserted xh comes from Session "Gmis_LoginXh", not from the query-string xh
                // that BuildSQL lists by.
                sqlstring = string.Concat(new object[] { sqlstring, "'", SqlText(Convert.ToString(this.Session["Gmis_LoginXh"])), "'," });
                sqlstring = sqlstring + "'" + SqlText(this.txthjsj.Text) + "',";
                sqlstring = sqlstring + "'" + SqlText(this.txtpm.SelectedValue) + "',";
                sqlstring = sqlstring + "'" + SqlText(this.txtcgmc.Text) + "',";
                sqlstring = sqlstring + "'" + SqlText(this.txthjjb.SelectedValue) + "',";
                sqlstring = sqlstring + "'" + SqlText(this.txthjdc.SelectedValue) + "',";
                sqlstring = sqlstring + "'" + SqlText(this.txtsfhzl.SelectedValue) + "',";
                sqlstring = sqlstring + "'" + SqlText(this.txtbz.Text) + "')";
            }
            else
            {
                // txtid was set by dgData_UpdateCommand, so the row is matched by id. cgmc is
                // written back too, but txtcgmc is read-only while editing.
                sqlstring = sqlstring + " update xw_lwcghjqk set ";
                sqlstring = sqlstring + " hjsj='" + SqlText(this.txthjsj.Text) + "',";
                sqlstring = sqlstring + " pm='" + SqlText(this.txtpm.SelectedValue) + "',";
                sqlstring = sqlstring + " cgmc='" + SqlText(this.txtcgmc.Text) + "',";
                sqlstring = sqlstring + " hjjb='" + SqlText(this.txthjjb.SelectedValue) + "',";
                sqlstring = sqlstring + " hjdc='" + SqlText(this.txthjdc.SelectedValue) + "',";
                sqlstring = sqlstring + " sfhzl='" + SqlText(this.txtsfhzl.SelectedValue) + "',";
                sqlstring = sqlstring + " bz='" + SqlText(this.txtbz.Text) + "'";
                sqlstring = sqlstring + " where id='" + SqlText(this.txtid.Text) + "'";
            }

            // On success the form is reset to new-entry mode before the grid is rebound. On
            // failure the form keeps its values and the message shows the exception text.
            try
            {
                SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, sqlstring);
                this.displaypage();
                this.BindData();
                PageCtrl.ShowMessage(this, "保存成功!");
            }
            catch (Exception exception)
            {
                PageCtrl.ShowMessage(this, "保存出错!" + exception.ToString());
            }

        }

        private void cmdRefresh_Click(object sender, EventArgs e)
        {
            this.BindData();
        }

        /// <summary>
        /// Clearing txtid makes the next save an insert, and selecting "" picks the blank item
        /// added by BindDrop. txtpm and txtsfhzl keep their current selection.
        /// </summary>
        private void displaypage()
        {
            this.txtid.Text = "";
            this.txtxh.Text = "";
            this.txthjsj.Text = "";
            this.txtcgmc.Text = "";
            this.txthjjb.SelectedValue = "";
            this.txthjdc.SelectedValue = "";
            this.txtbz.Text = "";
            this.txtcgmc.ReadOnly = false;
        }

        /// <summary>
        /// Takes the grid's data key for the clicked row as the id to delete, then rebinds so the
        /// row count and paging reflect the removal.
        /// </summary>
        private void dgData_DeleteCommand(object source, DataGridCommandEventArgs e)
        {
            string strsqlstring = this.dgData.DataKeys[e.Item.ItemIndex].ToString();
            strsqlstring = "delete from xw_lwcghjqk where id=" + strsqlstring;
            SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, strsqlstring);
            this.BindData();
        }

        /// <summary>
        /// ItemIndex is -1 for header, footer and pager items, so only data rows get the hover
        /// colours. The confirm returns false on cancel, which stops the delete postback.
        /// </summary>
        private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
            LinkButton button = (LinkButton)e.Item.FindControl("LinkButton2");
            if (button != null)
            {
                button.Attributes.Add("onclick", "return confirm('确定要删除该记录吗?')");
            }
        }

        /// <summary>
        /// BindData reads Session "page" back, and StudentTechQuery and StudentTechEntryPrint read
        /// the same key.
        /// </summary>
        private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
        {
            this.Session["page"] = e.NewPageIndex;
            this.BindData();
        }

        /// <summary>
        /// Repeated clicks on one column cycle through it: "pm", then "pm desc"; a third click
        /// stores "pm" again, because "pm desc" no longer equals "pm".
        /// </summary>
        private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
        {
            if (ts.IsNull(this.Session["xsfblwdj"], "").ToString() == e.SortExpression)
            {
                this.Session["xsfblwdj"] = e.SortExpression + " desc";
            }
            else
            {
                this.Session["xsfblwdj"] = e.SortExpression;
            }
            this.BindData();

        }

        /// <summary>
        /// Acts as an edit. It reloads the clicked row by its key, copies each field into the form
        /// and locks txtcgmc, so that cmdAdd_Click takes the update branch.
        /// </summary>
        private void dgData_UpdateCommand(object source, DataGridCommandEventArgs e)
        {
            string strsql = this.dgData.DataKeys[e.Item.ItemIndex].ToString();
            strsql = "select id,xh,convert(varchar(10),hjsj,20) hjsj,pm,cgmc,hjjb,hjdc,sfhzl,bz from xw_lwcghjqk where id=" + strsql;
            DataTable defaultView = GmisData.SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strsql).Tables[0];
            this.txtid.Text = defaultView.Rows[0]["id"].ToString();
            this.txtxh.Text = defaultView.Rows[0]["xh"].ToString();
            this.txthjsj.Text = defaultView.Rows[0]["hjsj"].ToString();
            // Each selected item is cleared before SetDrpValue selects another, because a
            // DropDownList with more than one selected item throws when it renders.
            for (int i = 0; i < this.txtpm.Items.Count; i++)
            {
                if (this.txtpm.Items[i].Selected) this.txtpm.Items[i].Selected = false;
            }
            PageCtrl.SetDrpValue(txtpm, defaultView.Rows[0]["pm"].ToString());
            this.txtcgmc.Text = defaultView.Rows[0]["cgmc"].ToString();
            for (int i = 0; i < this.txthjjb.Items.Count; i++)
            {
                if (this.txthjjb.Items[i].Selected) this.txthjjb.Items[i].Selected = false;
            }
            PageCtrl.SetDrpValue(txthjjb, defaultView.Rows[0]["hjjb"].ToString());
            for (int i = 0; i < this.txthjdc.Items.Count; i++)
            {
                if (this.txthjdc.Items[i].Selected) this.txthjdc.Items[i].Selected = false;
            }
            PageCtrl.SetDrpValue(txthjdc, defaultView.Rows[0]["hjdc"].ToString());
            for (int i = 0; i < this.txtsfhzl.Items.Count; i++)
            {
                if (this.txtsfhzl.Items[i].Selected) this.txtsfhzl.Items[i].Selected = false;
            }
            PageCtrl.SetDrpValue(txtsfhzl, defaultView.Rows[0]["sfhzl"].ToString());
            this.txtbz.Text = defaultView.Rows[0]["bz"].ToString();
            this.txtcgmc.ReadOnly = true;
        }

        private void InitializeComponent()
        {
            this.cmdAdd.Click += new EventHandler(this.cmdAdd_Click);
            this.cmdRefresh.Click += new EventHandler(this.cmdRefresh_Click);
            this.dgData.ItemCreated += new DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.SortCommand += new DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.dgData.UpdateCommand += new DataGridCommandEventHandler(this.dgData_UpdateCommand);
            this.dgData.DeleteCommand += new DataGridCommandEventHandler(this.dgData_DeleteCommand);
            this.LinkButton3.Click += new EventHandler(this.LinkButton3_Click);
            base.Load += new EventHandler(this.Page_Load);
        }

        /// <summary>
        /// Handlers are wired before base.OnInit so that they are in place before the page raises
        /// Load and the postback events.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// lblxh was set from the query string on the first load and is kept across postbacks, so
        /// the print page opens for the same xh.
        /// </summary>
        private void LinkButton3_Click(object sender, EventArgs e)
        {
            base.Response.Write("<script language=javascript>window.open('../Pyxx/Personal/StudentTechEntryPrint.aspx?xh=" + this.lblxh.Text + "');</script>");
        }

        /// <summary>
        /// Gives every single-line TextBox directly under Form1 a keydown handler that rewrites
        /// Enter (13) as Tab (9), so Enter moves the focus instead of submitting. Controls nested
        /// deeper, and subclasses of TextBox, are not matched by this full-type-name check.
        /// </summary>
        private void Page_Load(object sender, EventArgs e)
        {
            foreach (object control in this.Page.FindControl("Form1").Controls)
            {
                if (control.GetType().ToString() == "System.Web.UI.WebControls.TextBox")
                {
                    TextBox box = (TextBox)control;
                    if (box.TextMode != TextBoxMode.MultiLine)
                    {
                        box.Attributes.Add("Onkeydown", "if(event.keyCode==13){ event.keyCode=9}");
                    }
                }
            }
            // First load only. If xj has no row for the xh, the name, major and supervisor labels
            // keep their markup text.
            if (!this.Page.IsPostBack)
            {
                lblxh.Text = ts.IsNull(base.Request.QueryString["xh"], "").ToString();
                DataTable dataTable = GmisData.SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select xm,zymc=(select zymc from v_zy where id=left(xj.xsfl,1)+xj.zydm),dsxm=(select dsxm from xk_dsxx where dsbh=xj.dsbh) from xj where xh='" + SqlText(ts.IsNull(base.Request.QueryString["xh"], "").ToString()) + "'").Tables[0];
                if (dataTable.Rows.Count > 0)
                {
                    lblxm.Text = dataTable.Rows[0]["xm"].ToString();
                    lblzy.Text = dataTable.Rows[0]["zymc"].ToString();
                    lblds.Text = dataTable.Rows[0]["dsxm"].ToString();
                }

                this.BindDrop();
                this.BindData();
            }
        }
    }
}
