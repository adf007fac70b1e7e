/*
 * An ASP.NET Web Forms page where the student named by the query-string value "xh" fills in a
 * thesis defence application. The student picks representative papers by moving them between two
 * list boxes. Academic talks (dgDataXstl) and academic meetings (dgDataXshy) are kept in two
 * editable grids. The main record in xj_dblwxxb is saved by insert or update. Page_Load binds the
 * lists and grids and calls display only on the first request; after that, each event handler runs
 * its own SQL and rebinds only the control it changed. txtxh is the shared flag: empty means no
 * saved record yet, and cmdAdd_Click and display both branch on it. Every SQL statement is built
 * by string concatenation, with each value passed through EscapeSql.
 */
namespace Gmis.Graduation
{
    using GmisData;
    using Belbedor.Common;
    using System;
    using System.Data;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    /// <summary>
    /// Code-behind for the defence application form. Its fields are the controls declared in the
    /// markup, and its handlers are wired in InitializeComponent.
    /// </summary>
    public class xlsdbsh_fwhedit : PageBase
    {
        protected Button btnAdd;
        protected Button btnDel;
        protected DropDownList drplx;
        protected DataGrid dgData;
        protected DataGrid dgDataXshy;
        protected DataGrid dgDataXstl;
        protected TextBox dbrq;
        protected ListBox listLw;
        protected ListBox ListLw1;
        protected TextBox jsrq;
        protected TextBox ksrq;
        protected Label lbltitle;
        protected LinkButton cmdAdd;
        protected LinkButton Linkbutton1;
        protected LinkButton LinkDel;
        protected HyperLink lnkExit;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected RequiredFieldValidator Requiredfieldvalidator2;
        protected TextBox txtbydbtg;
        protected TextBox txtid;
        protected TextBox txtstatus;
        protected TextBox txttm;
        /// <summary>
        /// Holds the xh of an existing xj_dblwxxb row once display has loaded one. While it is
        /// empty, cmdAdd_Click inserts instead of updating, and display reloads the form.
        /// </summary>
        protected TextBox txtxh;
        protected TextBox txtywtm;
        protected TextBox txtywzy;
        protected TextBox txtywztc;
        protected TextBox txtxwtltg;
        protected TextBox txtzy;
        protected TextBox txtztc;
        protected ValidationSummary valSum;

        /// <summary>
        /// Turns null into an empty string; otherwise it doubles every single quote, so O'Neil
        /// becomes O''Neil and the value stays inside the quoted literal it is concatenated into.
        /// </summary>
        private static string EscapeSql(object value)
        {
            return value == null ? "" : value.ToString().Replace("'", "''");
        }

        /// <summary>
        /// Fills the academic-talk grid with every xw_bslwdb_xstl row for the query-string student.
        /// The update and cancel handlers call it after changing EditItemIndex, so the grid redraws
        /// in the right mode.
        /// </summary>
        private void BindDataXstl()
        {
            this.dgDataXstl.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select id,xh,zbdw,sj,dd,bgr,bgzt from xw_bslwdb_xstl where xh='" + EscapeSql(ts.IsNull(base.Request.QueryString["xh"], "")) + "'").Tables[0].DefaultView;
            this.dgDataXstl.DataBind();
        }

        /// <summary>
        /// Same as BindDataXstl but for the meeting grid; its columns include sfbrbg (own report
        /// yes/no) and brbgtm (report title).
        /// </summary>
        private void BindDataXshy()
        {
            this.dgDataXshy.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select id,xh,hymc,sj,dd,sfbrbg,brbgtm from xw_bslwdb_xshy where xh='" + EscapeSql(ts.IsNull(base.Request.QueryString["xh"], "")) + "'").Tables[0].DefaultView;
            this.dgDataXshy.DataBind();
        }

        /// <summary>
        /// The left list shows this student's papers from xw_lwcg whose id does not appear in
        /// xw_bslwdbzp. The right list shows the papers already chosen. Because both lists are
        /// rebuilt from the database, inserting or deleting an xw_bslwdbzp row moves a paper from
        /// one side to the other.
        /// </summary>
        private void BindList()
        {
            // The subquery checks lwid against all of xw_bslwdbzp, not just this student's rows.
            DataView defaultView = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select id,lwmc from xw_lwcg where xh='" + EscapeSql(ts.IsNull(base.Request.QueryString["xh"], "")) + "' and id not in(select lwid from xw_bslwdbzp)").Tables[0].DefaultView;
            this.listLw.DataSource = defaultView.Table.DefaultView;
            this.listLw.DataTextField = "lwmc";
            this.listLw.DataValueField = "id";
            this.listLw.DataBind();
            this.ListLw1.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select a.lwid,b.lwmc from xw_bslwdbzp a,xw_lwcg b where a.lwid=b.id and a.xh='" + EscapeSql(ts.IsNull(base.Request.QueryString["xh"], "")) + "'").Tables[0].DefaultView;
            this.ListLw1.DataTextField = "lwmc";
            this.ListLw1.DataValueField = "lwid";
            this.ListLw1.DataBind();
        }

        /// <summary>
        /// Loads the paper-type dropdown from dm_lwlx, using lwlxm as the value and lwlx as the
        /// text, ordered by code.
        /// </summary>
        private void BindDrop()
        {
            DataView defaultView = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select lwlxm dm,lwlx mc from dm_lwlx order by lwlxm").Tables[0].DefaultView;
            this.drplx.DataSource = defaultView;
            this.drplx.DataTextField = "mc";
            this.drplx.DataValueField = "dm";
            this.drplx.DataBind();
        }

        /// <summary>
        /// Marks the selected left-hand paper as a representative work, then rebinds so it shows on
        /// the right. An empty left list does nothing.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            if (this.listLw.Items.Count > 0)
            {
                // Any database error is swallowed here, so a failed insert just leaves both lists
                // as they were.
                try
                {
                    SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "insert into xw_bslwdbzp(xh,lwid)values('" + EscapeSql(ts.IsNull(base.Request.QueryString["xh"], "")) + "','" + EscapeSql(this.listLw.SelectedValue) + "')");
                    this.BindList();
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// The reverse of btnAdd_Click: it deletes the (xh, lwid) pair for the selected right-hand
        /// paper and rebinds, which returns the paper to the left list.
        /// </summary>
        private void btnDel_Click(object sender, EventArgs e)
        {
            if (this.ListLw1.Items.Count > 0)
            {
                try
                {
                    SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "delete from xw_bslwdbzp where xh='" + EscapeSql(ts.IsNull(base.Request.QueryString["xh"], "")) + "' and lwid='" + EscapeSql(this.ListLw1.SelectedValue) + "'");
                    this.BindList();
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Saves the main application. At least 3 chosen papers are required; for example, 2 items
        /// in ListLw1 shows the message and nothing is written.
        /// </summary>
        private void cmdAdd_Click(object sender, EventArgs e)
        {
            if (this.ListLw1.Items.Count < 3)
            {
                PageCtrl.ShowMessage(this, "代表作品必须选择3-5篇");
            }
            else
            {
                string str;
                // Start date from the opening-report table. Convert style 120 into varchar(10)
                // keeps only the yyyy-mm-dd part. Only the insert branch uses this value.
                string str2 = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select convert(varchar(10),ktrq,120) from py_ktbg where xh='" + EscapeSql(ts.IsNull(base.Request.QueryString["xh"], "")) + "'"), "").ToString();
                // An empty txtxh means display found no existing row, so a new one is inserted.
                if (this.txtxh.Text == "")
                {
                    string str3 = " insert xj_dblwxxb (xh,lwtm,lwlx,lwztc,lwzy,lwksrq,lwjsrq,lwdbrq,ywlwtm,ywztc,ywzy,status,bydbtg,xwtltg ) values(";
                    str = str3 + " '" + EscapeSql(ts.IsNull(base.Request.QueryString["xh"], "")) + "',";
                    str = str + " '" + EscapeSql(this.txttm.Text) + "',";
                    str = str + " '" + EscapeSql(this.drplx.SelectedValue) + "',";
                    str = str + " '" + EscapeSql(this.txtztc.Text) + "',";
                    str = str + " '" + EscapeSql(this.txtzy.Text) + "',";
                    str = str + " '" + EscapeSql(str2) + "',";
                    str = str + " '" + EscapeSql(this.jsrq.Text) + "',";
                    str = str + " '" + EscapeSql(this.dbrq.Text) + "',";
                    str = str + " '" + EscapeSql(this.txtywtm.Text) + "',";
                    str = str + " '" + EscapeSql(this.txtywztc.Text) + "',";
                    str = str + " '" + EscapeSql(this.txtywzy.Text) + "',";
                    // The three trailing '0' values set status, bydbtg and xwtltg on a new record.
                    // The update branch never touches these columns.
                    str = str + " '0',";
                    str3 = str + " '0',";
                    str = str3 + " '0')";
                }
                else
                {
                    // The update branch takes the start date from the ksrq text box, not from
                    // py_ktbg, and keys the row by txtxh rather than the query string.
                    str = " update xj_dblwxxb set ";
                    str = str + " lwtm='" + EscapeSql(this.txttm.Text) + "',";
                    str = str + " lwlx='" + EscapeSql(this.drplx.SelectedValue) + "',";
                    str = str + " lwztc='" + EscapeSql(this.txtztc.Text) + "',";
                    str = str + " lwzy='" + EscapeSql(this.txtzy.Text) + "',";
                    str = str + " lwksrq='" + EscapeSql(this.ksrq.Text) + "',";
                    str = str + " lwjsrq='" + EscapeSql(this.jsrq.Text) + "',";
                    str = str + " lwdbrq='" + EscapeSql(this.dbrq.Text) + "',";
                    str = str + " ywlwtm='" + EscapeSql(this.txtywtm.Text) + "',";
                    str = str + " ywztc='" + EscapeSql(this.txtywztc.Text) + "',";
                    str = str + " ywzy='" + EscapeSql(this.txtywzy.Text) + "'";
                    str = str + " where xh='" + EscapeSql(this.txtxh.Text) + "'";
                }
                try
                {
                    SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, str);
                    // After the main write succeeds, the student's xj row gets sqxwrq stamped with
                    // the server's current time, formatted by DateTime.ToString in the current
                    // culture.
                    SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "update xj set sqxwrq='" + DateTime.Now.ToString() + "' where xh='" + EscapeSql(ts.IsNull(base.Request.QueryString["xh"], "")) + "'");
                    // After an insert, txtxh is still empty, so display reloads the new row and
                    // fills txtxh; later saves then take the update path. After an update, display
                    // does nothing.
                    this.display();
                    PageCtrl.ShowMessage(this, "保存成功!");
                }
                catch (Exception exception)
                {
                    // The full exception text, stack trace included, is shown to the user in the
                    // message.
                    PageCtrl.ShowMessage(this, "保存出错!" + exception.ToString());
                }
            }
        }

        /// <summary>
        /// Fills the form from xj_dblwxxb, but only while txtxh is empty, so it never overwrites a
        /// form that already holds a loaded record.
        /// </summary>
        private void display()
        {
            if (this.txtxh.Text == "")
            {
                this.BindDrop();
                // Defaults come first: today for the end date and the opening-report date for the
                // start date. A saved record then overwrites them.
                this.jsrq.Text = DateTime.Now.ToString("yyyy-MM-dd");
                this.ksrq.Text = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select convert(varchar(10),ktrq,120) ktrq from py_ktbg where xh='" + EscapeSql(ts.IsNull(base.Request.QueryString["xh"], "")) + "'"), "").ToString();
                DataTable table = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select xh,lwtm,lwlx,lwztc,lwzy,lwksrq,lwjsrq,lwdbrq,ywlwtm,ywztc,ywzy,status,bydbtg,xwtltg from xj_dblwxxb where xh='" + EscapeSql(ts.IsNull(base.Request.QueryString["xh"], "")) + "'").Tables[0];
                if (table.Rows.Count != 0)
                {
                    this.txtxh.Text = table.Rows[0]["xh"].ToString();
                    this.drplx.SelectedValue = table.Rows[0]["lwlx"].ToString();
                    this.txttm.Text = table.Rows[0]["lwtm"].ToString();
                    this.txtztc.Text = table.Rows[0]["lwztc"].ToString();
                    this.txtzy.Text = table.Rows[0]["lwzy"].ToString();
                    // Each date is parsed and reformatted to yyyy-MM-dd on its own. A null or
                    // unparsable value is caught and leaves that box at its default.
                    try
                    {
                        this.ksrq.Text = DateTime.Parse(table.Rows[0]["lwksrq"].ToString()).ToString("yyyy-MM-dd");
                    }
                    catch
                    {
                    }
                    try
                    {
                        this.jsrq.Text = DateTime.Parse(table.Rows[0]["lwjsrq"].ToString()).ToString("yyyy-MM-dd");
                    }
                    catch
                    {
                    }
                    try
                    {
                        this.dbrq.Text = DateTime.Parse(table.Rows[0]["lwdbrq"].ToString()).ToString("yyyy-MM-dd");
                    }
                    catch
                    {
                    }
                    this.txtywtm.Text = table.Rows[0]["ywlwtm"].ToString();
                    this.txtywztc.Text = table.Rows[0]["ywztc"].ToString();
                    this.txtywzy.Text = table.Rows[0]["ywzy"].ToString();
                    // status, bydbtg and xwtltg are only displayed here; this page never changes
                    // them on an existing row.
                    this.txtstatus.Text = table.Rows[0]["status"].ToString();
                    this.txtbydbtg.Text = table.Rows[0]["bydbtg"].ToString();
                    this.txtxwtltg.Text = table.Rows[0]["xwtltg"].ToString();
                }
            }
        }

        /// <summary>
        /// Leaves edit mode without saving by clearing EditItemIndex and rebinding.
        /// </summary>
        private void dgDataXshy_CancelCommand(object source, DataGridCommandEventArgs e)
        {
            this.dgDataXshy.EditItemIndex = -1;
            this.BindDataXshy();
        }

        /// <summary>
        /// Deletes the meeting whose id is in the row's lblxshyid label; the confirm prompt added
        /// in dgDataXshy_ItemCreated runs first on the client.
        /// </summary>
        private void dgDataXshy_DeleteCommand(object source, DataGridCommandEventArgs e)
        {
            Label label = (Label) e.Item.FindControl("lblxshyid");
            SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "delete from xw_bslwdb_xshy where id='" + EscapeSql(label.Text) + "'");
            this.BindDataXshy();
        }

        /// <summary>
        /// Puts the clicked row into edit mode. After rebinding, each row's yes/no dropdown is set
        /// to match its label. The choice is binary: if the label does not equal item 0's value,
        /// item 1 is selected. Rows where either control isn't found are skipped.
        /// </summary>
        private void dgDataXshy_EditCommand(object source, DataGridCommandEventArgs e)
        {
            this.dgDataXshy.EditItemIndex = e.Item.ItemIndex;
            this.BindDataXshy();
            foreach (DataGridItem item in this.dgDataXshy.Items)
            {
                DropDownList list = (DropDownList) item.FindControl("drpsfbrbg1");
                Label label = (Label) item.FindControl("lblsfbrbg1");
                if ((list != null) && (label != null))
                {
                    if (list.Items[0].Value == label.Text)
                    {
                        list.Items[0].Selected = true;
                    }
                    else
                    {
                        list.Items[1].Selected = true;
                    }
                }
            }
        }

        /// <summary>
        /// Data rows have ItemIndex &gt;= 0; header and footer rows have -1, so they get no hover
        /// colour. Any row that contains LinkButton1 gets a delete confirmation.
        /// </summary>
        private void dgDataXshy_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
            LinkButton button = (LinkButton) e.Item.FindControl("LinkButton1");
            if (button != null)
            {
                button.Attributes.Add("onclick", "return confirm('确定要删除该记录吗?')");
            }
        }

        /// <summary>
        /// Handles both editing an existing meeting and adding a new one. EditItemIndex &gt;= 0
        /// reads the "1"-suffixed edit controls and updates by id; otherwise it reads the
        /// unsuffixed controls and inserts.
        /// </summary>
        private void dgDataXshy_UpdateCommand(object source, DataGridCommandEventArgs e)
        {
            TextBox box;
            TextBox box2;
            TextBox box3;
            TextBox box4;
            Label label;
            DropDownList list;
            if (this.dgDataXshy.EditItemIndex >= 0)
            {
                // While a row is in edit mode, an Update from outside the data rows (ItemIndex -1
                // or past the end) is ignored, so adding is only possible when no row is being
                // edited.
                if ((e.Item.ItemIndex < 0) || (e.Item.ItemIndex >= this.dgDataXshy.Items.Count))
                {
                    return;
                }
                label = (Label) e.Item.FindControl("lblxshyid");
                box = (TextBox) e.Item.FindControl("txthymc1");
                box2 = (TextBox) e.Item.FindControl("txtxshysj1");
                box3 = (TextBox) e.Item.FindControl("txtxshydd1");
                list = (DropDownList) e.Item.FindControl("drpsfbrbg1");
                box4 = (TextBox) e.Item.FindControl("txtbrbgtm1");
            }
            else
            {
                label = (Label) e.Item.FindControl("lblxshyid");
                box = (TextBox) e.Item.FindControl("txthymc");
                box2 = (TextBox) e.Item.FindControl("txtxshysj");
                box3 = (TextBox) e.Item.FindControl("txtxshydd");
                list = (DropDownList) e.Item.FindControl("drpsfbrbg");
                box4 = (TextBox) e.Item.FindControl("txtbrbgtm");
            }
            // Time and place are always required. A report title is required only when sfbrbg is
            // 是. When it is 否, any typed title is cleared before saving, so the stored title is
            // empty.
            if (box2.Text.Trim() == "")
            {
                PageCtrl.ShowMessage(this, "时间必须输入!");
            }
            else if (box3.Text.Trim() == "")
            {
                PageCtrl.ShowMessage(this, "地点必须输入!");
            }
            else if ((list.SelectedValue == "是") && (box4.Text.Trim() == ""))
            {
                PageCtrl.ShowMessage(this, "本人报告题目必须输入!");
            }
            else
            {
                if ((list.SelectedValue == "否") && (box4.Text.Trim() != ""))
                {
                    box4.Text = "";
                }
                string cmdText = "";
                if (this.dgDataXshy.EditItemIndex >= 0)
                {
                    cmdText = " update xw_bslwdb_xshy set hymc='" + EscapeSql(box.Text) + "',sj='" + EscapeSql(box2.Text) + "',dd='" + EscapeSql(box3.Text) + "',sfbrbg='" + EscapeSql(list.SelectedValue) + "',brbgtm='" + EscapeSql(box4.Text) + "' where id='" + EscapeSql(label.Text) + "'";
                    SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, cmdText);
                }
                else
                {
                    // A positional insert with no column list, so the values must match the
                    // table's column order: xh, hymc, sj, dd, sfbrbg, brbgtm and a final null.
                    // ExecuteDataset runs it, and its result is discarded.
                    cmdText = "insert into xw_bslwdb_xshy values('" + EscapeSql(ts.IsNull(base.Request.QueryString["xh"], "")) + "','" + EscapeSql(box.Text) + "','" + EscapeSql(box2.Text) + "','" + EscapeSql(box3.Text) + "','" + EscapeSql(list.SelectedValue) + "','" + EscapeSql(box4.Text) + "',null)";
                    SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, cmdText);
                }
                // Leaving edit mode before rebinding makes the grid redraw every row read-only,
                // with the saved values.
                this.dgDataXshy.EditItemIndex = -1;
                this.BindDataXshy();
            }
        }

        private void dgDataXstl_CancelCommand(object source, DataGridCommandEventArgs e)
        {
            this.dgDataXstl.EditItemIndex = -1;
            this.BindDataXstl();
        }

        /// <summary>
        /// Deletes the talk whose id is in the row's lblid label, then rebinds the grid.
        /// </summary>
        private void dgDataXstl_DeleteCommand(object source, DataGridCommandEventArgs e)
        {
            Label label = (Label) e.Item.FindControl("lblid");
            SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "delete from xw_bslwdb_xstl where id='" + EscapeSql(label.Text) + "'");
            this.BindDataXstl();
        }

        /// <summary>
        /// Unlike the meeting grid, there is no dropdown to sync, so setting the index and
        /// rebinding is enough.
        /// </summary>
        private void dgDataXstl_EditCommand(object source, DataGridCommandEventArgs e)
        {
            this.dgDataXstl.EditItemIndex = e.Item.ItemIndex;
            this.BindDataXstl();
        }

        /// <summary>
        /// Same hover and delete-confirm wiring as the meeting grid, but it looks for the LinkDel
        /// button.
        /// </summary>
        private void dgDataXstl_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
            LinkButton button = (LinkButton) e.Item.FindControl("LinkDel");
            if (button != null)
            {
                button.Attributes.Add("onclick", "return confirm('确定要删除该记录吗?')");
            }
        }

        /// <summary>
        /// Follows the same edit-or-add split as dgDataXshy_UpdateCommand. The "1"-suffixed
        /// controls update a row by id; the plain ones insert a new row for the query-string
        /// student.
        /// </summary>
        private void dgDataXstl_UpdateCommand(object source, DataGridCommandEventArgs e)
        {
            TextBox box;
            TextBox box2;
            TextBox box3;
            TextBox box4;
            TextBox box5;
            Label label;
            if (this.dgDataXstl.EditItemIndex >= 0)
            {
                if ((e.Item.ItemIndex < 0) || (e.Item.ItemIndex >= this.dgDataXstl.Items.Count))
                {
                    return;
                }
                label = (Label) e.Item.FindControl("lblid");
                box = (TextBox) e.Item.FindControl("txtzbdw1");
                box2 = (TextBox) e.Item.FindControl("txtxsltsj1");
                box3 = (TextBox) e.Item.FindControl("txtdd1");
                box4 = (TextBox) e.Item.FindControl("txtbgr1");
                box5 = (TextBox) e.Item.FindControl("txtbgzt1");
            }
            else
            {
                label = (Label) e.Item.FindControl("lblid");
                box = (TextBox) e.Item.FindControl("txtzbdw");
                box2 = (TextBox) e.Item.FindControl("txtxsltsj");
                box3 = (TextBox) e.Item.FindControl("txtdd");
                box4 = (TextBox) e.Item.FindControl("txtbgr");
                box5 = (TextBox) e.Item.FindControl("txtbgzt");
            }
            // Time, place, reporter and topic are all required, checked in that order, so only the
            // first missing field is reported. The organiser field (zbdw) may be empty.
            if (box2.Text.Trim() == "")
            {
                PageCtrl.ShowMessage(this, "时间必须输入!");
            }
            else if (box3.Text.Trim() == "")
            {
                PageCtrl.ShowMessage(this, "地点必须输入!");
            }
            else if (box4.Text.Trim() == "")
            {
                PageCtrl.ShowMessage(this, "报告人必须输入!");
            }
            else if (box5.Text.Trim() == "")
            {
                PageCtrl.ShowMessage(this, "报告主题必须输入!");
            }
            else
            {
                string cmdText = "";
                if (this.dgDataXstl.EditItemIndex >= 0)
                {
                    cmdText = "update xw_bslwdb_xstl set zbdw='" + EscapeSql(box.Text) + "',sj='" + EscapeSql(box2.Text) + "',dd='" + EscapeSql(box3.Text) + "',bgr='" + EscapeSql(box4.Text) + "',bgzt='" + EscapeSql(box5.Text) + "' where id='" + EscapeSql(label.Text) + "'";
                    SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, cmdText);
                }
                else
                {
                    // A positional insert: the values must follow the table's column order, ending
                    // with a null column.
                    cmdText = "insert into xw_bslwdb_xstl values('" + EscapeSql(ts.IsNull(base.Request.QueryString["xh"], "")) + "','" + EscapeSql(box.Text) + "','" + EscapeSql(box2.Text) + "','" + EscapeSql(box3.Text) + "','" + EscapeSql(box4.Text) + "','" + EscapeSql(box5.Text) + "',null)";
                    SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, cmdText);
                }
                this.dgDataXstl.EditItemIndex = -1;
                this.BindDataXstl();
            }
        }

        /// <summary>
        /// Printing needs a saved xj_dblwxxb row for this student. The title goes to the print page
        /// through Session "lwtm_bs", and a script opens the page in a new window. The title is
        /// read from the text box, so unsaved edits to it are carried over.
        /// </summary>
        private void Linkbutton1_Click(object sender, EventArgs e)
        {
            if (int.Parse(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select count(*) from xj_dblwxxb where xh='" + EscapeSql(ts.IsNull(base.Request.QueryString["xh"], "")) + "'").ToString()) == 0)
            {
                PageCtrl.ShowMessage(this, "提交保存后才可以打印答辩申请表");
            }
            else
            {
                base.Session["lwtm_bs"] = this.txttm.Text;
                base.Response.Write("<script language=javascript>window.open('xsdbsq_bs_Print.aspx');</script>");
            }
        }

        private void Page_Load(object sender, EventArgs e)
        {
            // Rewrites the Enter key (keyCode 13) as Tab (9) on single-line text boxes, so Enter
            // moves between fields instead of submitting. Only direct children of Form1 are
            // visited; multi-line boxes keep Enter for new lines.
            foreach (object obj2 in this.Page.FindControl("Form1").Controls)
            {
                if (obj2.GetType().ToString() == "System.Web.UI.WebControls.TextBox")
                {
                    TextBox box = (TextBox) obj2;
                    if (box.TextMode != TextBoxMode.MultiLine)
                    {
                        box.Attributes.Add("Onkeydown", "if(event.keyCode==13){ event.keyCode=9}");
                    }
                }
            }
            // Binding only on the first request keeps postback values and grid edit state intact;
            // handlers rebind only the control they change.
            if (!this.Page.IsPostBack)
            {
                this.BindList();
                this.BindDataXstl();
                this.BindDataXshy();
                this.display();
            }
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// Handlers must be attached before base.OnInit, so they are in place before Load and the
        /// postback events fire.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            InitializeComponent();
            base.OnInit(e);
        }
		
        /// <summary>
        /// Attaches the button, grid command and page Load handlers to the controls declared above.
        /// </summary>
        private void InitializeComponent()
        {    
            this.Linkbutton1.Click += new System.EventHandler(this.Linkbutton1_Click);
            this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
            this.dgDataXstl.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgDataXstl_ItemCreated);
            this.dgDataXstl.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgDataXstl_CancelCommand);
            this.dgDataXstl.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgDataXstl_EditCommand);
            this.dgDataXstl.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgDataXstl_UpdateCommand);
            this.dgDataXstl.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgDataXstl_DeleteCommand);
            this.dgDataXshy.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgDataXshy_ItemCreated);
            this.dgDataXshy.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgDataXshy_CancelCommand);
            this.dgDataXshy.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgDataXshy_EditCommand);
            this.dgDataXshy.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgDataXshy_UpdateCommand);
            this.dgDataXshy.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgDataXshy_DeleteCommand);
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            this.btnDel.Click += new System.EventHandler(this.btnDel_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
		#endregion
    }
}
