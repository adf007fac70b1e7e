/*
 * Lets the user build a comma-separated list of recipients by moving entries from a candidate list
 * box (lstEmp) into a selected list box (lstSelEmp). On the first request it reads query-string
 * values and loads a row of flags from message_qx for the given lb. It stores those flags in
 * ViewState, and each postback copies them back into fields before the handlers run, so BindDrop,
 * BindEmp and Bindzy filter the same way on every request. The rdoly radio list switches the
 * candidates between sys_user rows and xj rows, and the dropdown and search handlers rebind the
 * candidate list. The add, remove and clear handlers change lstSelEmp and then call GetEmp, which
 * rebuilds txtempid and txtname from it.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
using GmisData;
using Nsoft.Common; 
using System.Collections;


namespace Gmis.WebControl
{
	public class selmultemp : Nsoft.Common.PageBase
    {
        //页面控件
        protected System.Web.UI.WebControls.Label lblType;

        protected System.Web.UI.WebControls.ListBox lstEmp;
        protected System.Web.UI.WebControls.ListBox lstSelEmp;
        protected System.Web.UI.WebControls.Button cmdAdd;
        protected System.Web.UI.WebControls.Button cmdDel;
        protected System.Web.UI.WebControls.Label Label3;
        protected System.Web.UI.WebControls.Label Label5;
        protected System.Web.UI.WebControls.Label Label6;
        protected System.Web.UI.WebControls.Button cmdAddAll;
        protected System.Web.UI.WebControls.Button cmdDelAll;

        protected System.Web.UI.WebControls.LinkButton cmdSeachEmp;

        protected System.Web.UI.WebControls.Label Label8;
        protected System.Web.UI.WebControls.TextBox txtclick;
        protected System.Web.UI.WebControls.TextBox txtempid;
        protected System.Web.UI.WebControls.TextBox txttype;
        protected System.Web.UI.WebControls.TextBox txtname;
        protected System.Web.UI.WebControls.Label lblSelEmpID;
        protected System.Web.UI.WebControls.ImageButton cmdOK;
        protected System.Web.UI.WebControls.ImageButton cmdCancel;
        protected System.Web.UI.WebControls.Label lblMsgSerID;
        protected System.Web.UI.WebControls.Label lblReurl;
        protected System.Web.UI.WebControls.DropDownList drpyx;
        protected System.Web.UI.WebControls.RadioButtonList rdoly;
        protected System.Web.UI.HtmlControls.HtmlImage IMG1;

        protected System.Web.UI.WebControls.Label lblnj;
        protected System.Web.UI.WebControls.Label lblxh;
        protected System.Web.UI.WebControls.DropDownList drpzy;
        protected System.Web.UI.WebControls.TextBox txtxh;
        protected System.Web.UI.WebControls.Label lblzy;
        protected System.Web.UI.WebControls.TextBox txtlb;
        protected System.Web.UI.WebControls.DropDownList drpnj;

        /// <summary>
        /// Field initializers run again on every request, so these start empty each time until
        /// Page_Load fills them. Later code tests them only against "0" and "1", so an empty value
        /// (no lb, or no matching row) takes none of those branches.
        /// </summary>
        private string def_user = "";
        private string byxxs = "";
        private string byxjs = "";
        private string qtyxxs = "";
        private string qtyxjs = "";
        private string nj = "";
        private string dsbh = "";

		private void Page_Load(object sender, System.EventArgs e)
		{
            if (!Page.IsPostBack)
			{
                txttype.Text = ts.IsNull(Request.QueryString["type"], "").ToString();
                // The preselected ids are kept HTML-encoded in the label and decoded again where
                // they are used (txtempid below and BindSelEmp), so the decoded text is what gets
                // split on commas.
                lblSelEmpID.Text = Server.HtmlEncode(ts.IsNull(Request.QueryString["selempid"], "").ToString());

                if (ts.IsNull(Request.QueryString["lb"], "").ToString() != "")
                {
                    txtlb.Text = ts.IsNull(Request.QueryString["lb"], "").ToString();

                    // Only the first returned row is read, so if several rows share the same lb,
                    // only the first one sets the flags.
                    DataSet ds = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from message_qx where lb=@lb", new SqlParameter("@lb", txtlb.Text));

                    if (ds.Tables[0].Rows.Count != 0)
                    {
                        def_user = ds.Tables[0].Rows[0]["def_user"].ToString();
                        byxxs = ds.Tables[0].Rows[0]["byxxs"].ToString();
                        byxjs = ds.Tables[0].Rows[0]["byxjs"].ToString();
                        qtyxxs = ds.Tables[0].Rows[0]["qtyxxs"].ToString();
                        qtyxjs = ds.Tables[0].Rows[0]["qtyxjs"].ToString();
                        nj = ds.Tables[0].Rows[0]["nj"].ToString();

                        // The fields are reset on each request, so the values go into ViewState
                        // here and are read back in the postback branch. Without this, postback
                        // handlers would filter as if no message_qx row had been found.
                        ViewState["def_user"] = def_user;
                        ViewState["byxxs"] = byxxs;
                        ViewState["byxjs"] = byxjs;
                        ViewState["qtyxxs"] = qtyxxs;
                        ViewState["qtyxjs"] = qtyxjs;
                        ViewState["nj"] = nj;
                    }
                    else
                    {
                        // When no flags row exists, a member of group 'system' is redirected to
                        // the setup page. Anyone else gets a script that shows an alert and closes
                        // the window. Response.Write does not end the request, so the rest of the
                        // load still runs with the fields left empty.
                        DataSet ds1 = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from t_comm_useringroup where userid='" + Session["Gmis_LoginUserId"] + "' and groupcode='system'");
                        if (ds1.Tables[0].Rows.Count != 0)
                            Response.Redirect("../brirezo/msgqx.aspx");
                        else
                            Response.Write("<script>alert('尚未开通站内短消息,请联系系统管理员!');window.close();</script>");                     
                    }

                    if (txtlb.Text == "1")
                    {
                        // This runs only when lb is "1". It gives dsbh a value only when the login
                        // user has a jsbh_dsbh row, and BindEmp uses dsbh to narrow the student
                        // candidates.
                        DataSet ds1 = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from jsbh_dsbh where jsbh='" + Session["Gmis_LoginUserId"] + "'");
                        if (ds1.Tables[0].Rows.Count != 0)
                        {
                            dsbh = ds1.Tables[0].Rows[0]["dsbh"].ToString();
                            ViewState["dsbh"] = dsbh;
                        }
                    }
                }

                txtempid.Text = Server.HtmlDecode(lblSelEmpID.Text);
                // If the query string has no click value, "0" is used.
                string strClick = ts.IsNull(Request.QueryString["click"],"0").ToString();
                txtclick.Text = strClick;

                // On the first request the radio list still has its markup default. When that
                // default is "0" (user mode), the student-only filters are hidden, matching what
                // rdoly_SelectedIndexChanged does later.
                if (rdoly.SelectedValue == "0")
                {
                    drpnj.Visible = false;
                    lblnj.Visible = false;
                    lblzy.Visible = false;
                    drpzy.Visible = false;
                    lblxh.Visible = false;
                    txtxh.Visible = false;
                    cmdSeachEmp.Visible = false;
                }


                // BindDrop has to run before BindEmp because BindEmp reads drpyx.SelectedValue.
                // After binding, a DropDownList with no chosen item reports its first item, so
                // BindEmp first filters by the first department row rather than by the trailing
                // "--全部显示--" item.
                BindDrop();
                BindEmp();
                BindSelEmp();

                //双击客户端触发server端事件
                lstEmp.Attributes.Add("OnDblClick", "document.Form1.cmdAdd.click()");
                lstSelEmp.Attributes.Add("OnDblClick", "document.Form1.cmdDel.click()");
            }
            else
            {
                // Casting a missing ViewState entry to string gives null, which becomes "". dsbh
                // is missing whenever lb was not "1" or no jsbh_dsbh row was found.
                def_user = (string)ViewState["def_user"] ?? "";
                byxxs = (string)ViewState["byxxs"] ?? "";
                byxjs = (string)ViewState["byxjs"] ?? "";
                qtyxxs = (string)ViewState["qtyxxs"] ?? "";
                qtyxjs = (string)ViewState["qtyxjs"] ?? "";
                nj = (string)ViewState["nj"] ?? "";
                dsbh = (string)ViewState["dsbh"] ?? "";
            }
		}

        #region BindEmp
        /// <summary>
        /// Fills lstEmp from the current filter controls and flag fields, adding one condition per
        /// active filter to an SQL string that starts with "where 1=1". In user mode the list shows
        /// usernames with userid as the value; in student mode it shows xm with xh as the value.
        /// </summary>
        private void BindEmp()
        {
            string strSql = "";
            ArrayList paramList = new ArrayList();
            if (rdoly.SelectedValue == "0")
            {

                {
                    strSql = "select * from sys_user where 1=1";
                    // An empty dropdown value is the "--全部显示--" item. With an lb it falls back to
                    // the login user's own department; with no lb it adds no department filter.
                    if (drpyx.SelectedValue != "")
                    {
                        strSql += " and ssyx=@yx";
                        paramList.Add(new SqlParameter("@yx", drpyx.SelectedValue));
                    }
                    else if (txtlb.Text != "") strSql += " and ssyx='" + Session["Gmis_LoginUserYx"].ToString() + "'";
                    DataSet ds = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strSql, (SqlParameter[])paramList.ToArray(typeof(SqlParameter)));
                    lstEmp.DataSource = ds.Tables[0].DefaultView;
                    lstEmp.DataTextField = "username";
                    lstEmp.DataValueField = "userid";
                    lstEmp.DataBind();
                    // This matches the condition in BindDrop that leaves drpyx with only the rows
                    // whose xsbh is empty.
                    if (txtlb.Text != "" && byxjs == "0" && qtyxjs == "0") lstEmp.Enabled = false;
                }
            }
            else
            {
                {
                    strSql = "select xh,xm from xj where 1=1";

                    if (drpyx.SelectedValue != "")
                    {
                        // With an lb, the byxxs/qtyxxs pair picks the department filter. "1"/"0"
                        // uses the login user's own department whatever is chosen; "1"/"1" uses
                        // the chosen department; "0"/"1" uses the chosen department but excludes
                        // the user's own; "0"/"0" adds no department condition here.
                        if (txtlb.Text != "")
                        {
                            if (byxxs == "1" && qtyxxs == "0")
                                strSql += " and yxsh='" + Session["Gmis_LoginUserYx"].ToString() + "'";
                            if (byxxs == "1" && qtyxxs == "1")
                            {
                                strSql += " and yxsh=@yx";
                                paramList.Add(new SqlParameter("@yx", drpyx.SelectedValue));
                            }
                            if (byxxs == "0" && qtyxxs == "1")
                            {
                                strSql += " and yxsh<>'" + Session["Gmis_LoginUserYx"].ToString() + "' and yxsh=@yx";
                                paramList.Add(new SqlParameter("@yx", drpyx.SelectedValue));
                            }
                            // In the "1"/"0" case the query above already uses the session value.
                            // Setting the dropdown to that value and disabling it keeps the same
                            // choice shown and posted back on later requests.
                            if (qtyxxs == "0")
                            {
                                drpyx.SelectedValue = Session["Gmis_LoginUserYx"].ToString();
                                drpyx.Enabled = false;
                            }
                        }
                        else
                        {
                            strSql += " and yxsh=@yx";
                            paramList.Add(new SqlParameter("@yx", drpyx.SelectedValue));
                        }
                    }
                    else if (txtlb.Text != "")
                        strSql += " and yxsh='" + Session["Gmis_LoginUserYx"].ToString() + "'";

                    // The grade, major and student-number filters are combined with AND, and the
                    // student number must match exactly.
                    if (drpnj.SelectedValue != "")
                    {
                        strSql += " and nj=@nj";
                        paramList.Add(new SqlParameter("@nj", drpnj.SelectedValue));
                    }
                    if (drpzy.SelectedValue != "")
                    {
                        strSql += " and zydm=@zydm";
                        paramList.Add(new SqlParameter("@zydm", drpzy.SelectedValue));
                    }
                    if (txtxh.Text != "")
                    {
                        strSql += " and xh=@xh";
                        paramList.Add(new SqlParameter("@xh", txtxh.Text));
                    }

                    // dsbh is non-empty only when lb was "1" and the login user had a jsbh_dsbh
                    // row.
                    if (txtlb.Text != "" && dsbh != "" && byxxs == "0") //如只能发本人的院系，则只在本人的班主任管辖班级里找学生
                    {
                        strSql += " and dsbh=@dsbh";
                        paramList.Add(new SqlParameter("@dsbh", dsbh));
                    }

                    DataSet ds = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strSql, (SqlParameter[])paramList.ToArray(typeof(SqlParameter)));
                    lstEmp.DataSource = ds.Tables[0].DefaultView;
                    lstEmp.DataTextField = "xm";
                    lstEmp.DataValueField = "xh";
                    lstEmp.DataBind();
                }
            }
        }

        /// <summary>
        /// Rebuilds lstSelEmp and txtname from the comma-separated ids in the label. Each id is
        /// looked up first in sys_user and then in xj, so when both tables match, the xj name wins.
        /// When neither matches, the item has no text, and a ListItem with no text displays its
        /// value. For example, "a,b" gives two items and txtname "NameA,NameB" after the trailing
        /// comma is trimmed.
        /// </summary>
        private void BindSelEmp()
        {
            ListItem selItem;
            DataSet ds;
            try
            {
                if (lblSelEmpID.Text != "")
                {
                    char[] param = { ',' };
                    string[] array = Server.HtmlDecode(lblSelEmpID.Text).Split(param);
                    for (int i = 0; i < array.Length; i++)
                    {
                        selItem = new ListItem();
                        selItem.Value = array[i];
                        ds = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from sys_user where userid=@id", new SqlParameter("@id", selItem.Value));
                        if (ds.Tables[0].Rows.Count != 0)
                            selItem.Text = ds.Tables[0].Rows[0]["username"].ToString();

                        DataSet ds1 = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from xj where xh=@id", new SqlParameter("@id", selItem.Value));
                        if (ds1.Tables[0].Rows.Count != 0)
                            selItem.Text = ds1.Tables[0].Rows[0]["xm"].ToString();

                        txtname.Text = txtname.Text + selItem.Text + ",";

                        lstSelEmp.Items.Add(selItem);
                    }
                }
            }
            catch
            {
            }
            if (txtname.Text != "")
                txtname.Text = txtname.Text.Substring(0, txtname.Text.Length - 1);

        }
        #endregion

        #region 绑定院校下拉框
        /// <summary>
        /// Binds the department dropdown from py_xs, limited by byxjs/qtyxjs when an lb is given.
        /// "1"/"0" keeps only the user's own department, "0"/"1" keeps all departments except the
        /// user's own, "0"/"0" keeps only rows whose xsbh is empty, and "1"/"1" adds no condition.
        /// It then binds the grades from xj in descending order.
        /// </summary>
        private void BindDrop()
        {
            ListItem li = new ListItem();
            li.Text = "--全部显示--";
            li.Value = "";

            string strsql = "";
            strsql = "select * from py_xs where 1=1";
            if (txtlb.Text != "")
            {
                if (byxjs == "1" && qtyxjs == "0")
                    strsql += " and xsbh='" + Session["Gmis_LoginUserYx"].ToString() + "'";
                if (byxjs == "0" && qtyxjs == "1")
                    strsql += " and xsbh<>'" + Session["Gmis_LoginUserYx"].ToString() + "'";

                if (byxjs == "0" && qtyxjs == "0")
                    strsql += " and xsbh=''";
            }


            DataSet ds = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strsql);
            drpyx.DataSource = ds.Tables[0].DefaultView;
            drpyx.DataValueField = "xsbh";
            drpyx.DataTextField = "xsmc";
            drpyx.DataBind();
            // The "all" item is appended after the data rows, so it is not the default selection
            // while any department row exists.
            drpyx.Items.Add(li);


            if (txtlb.Text != "" && byxjs == "0" && qtyxjs == "0") drpyx.Enabled = false;

            // The grade list ignores lb and the flags, so it always lists every distinct nj in xj.
            strsql = "select distinct nj from xj where 1=1";

            strsql += " order by nj desc";
            DataSet ds1 = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strsql);
            drpnj.DataSource = ds1.Tables[0].DefaultView;
            drpnj.DataValueField = "nj";
            drpnj.DataTextField = "nj";
            drpnj.DataBind();
            drpnj.Items.Add(li);


        }
        #endregion

		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
            this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
            this.cmdDel.Click += new System.EventHandler(this.cmdDel_Click);
            this.cmdAddAll.Click += new System.EventHandler(this.cmdAddAll_Click);
            this.cmdDelAll.Click += new System.EventHandler(this.cmdDelAll_Click);
            
            this.cmdSeachEmp.Click += new System.EventHandler(this.cmdSeachEmp_Click);

            this.drpyx.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
            this.rdoly.SelectedIndexChanged += new System.EventHandler(this.rdoly_SelectedIndexChanged);
            this.drpnj.SelectedIndexChanged += new System.EventHandler(this.drpnj_SelectedIndexChanged);
            this.drpzy.SelectedIndexChanged += new System.EventHandler(this.drpzy_SelectedIndexChanged);

            this.cmdCancel.Click += new System.Web.UI.ImageClickEventHandler(this.cmdCancel_Click);

            this.Load += new System.EventHandler(this.Page_Load);

		}

        /// <summary>
        /// Bindzy runs first so that BindEmp reads the newly rebound major dropdown, whose first
        /// major becomes the selected one.
        /// </summary>
        private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            Bindzy();
            BindEmp();
        }

        /// <summary>
        /// Binds the major dropdown to the majors linked to a department through py_xs_zy. It uses
        /// the chosen department if there is one, otherwise the user's own department when an lb is
        /// given, and otherwise every linked major.
        /// </summary>
        private void Bindzy()
        {
            ArrayList paramList = new ArrayList();
            string strsql = "select zydm,mc from py_zy where zydm in(select zydm from py_xs_zy where 1=1";
            if (drpyx.SelectedValue != "")
            {
                strsql += " and xsbh =@yx";
                paramList.Add(new SqlParameter("@yx", drpyx.SelectedValue));
            }
            else if (txtlb.Text != "") strsql += " and xsbh='" + Session["Gmis_LoginUserYx"].ToString() + "'";
            // The closing parenthesis ends the subquery opened in the first line, and it is needed
            // whichever branch ran.
            strsql += " )";
            DataSet ds = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strsql, (SqlParameter[])paramList.ToArray(typeof(SqlParameter)));
            drpzy.DataSource = ds.Tables[0].DefaultView;
            drpzy.DataValueField = "zydm";
            drpzy.DataTextField = "mc";
            drpzy.DataBind();

            ListItem li = new ListItem();
            li.Text = "--全部显示--";
            li.Value = "";
            drpzy.Items.Add(li);
        }

		#region 添加按钮
		/// <summary>
		/// Copies each highlighted candidate into lstSelEmp unless an item with the same Value is
		/// already there. reEmp is reset after every item, so one duplicate does not block the
		/// items that follow it.
		/// </summary>
		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
            bool reEmp = false;

            for (int i = 0; i < lstEmp.Items.Count; i++)
            {
                if(lstEmp.Items[i].Selected)
                {
                    ListItem selItem = new ListItem();
                    selItem.Value = lstEmp.Items[i].Value;
                    selItem.Text = lstEmp.Items[i].Text;

                    //不允许重复添加
                    for (int j = 0; j < lstSelEmp.Items.Count; j++)
                    {
                        if (selItem.Value == lstSelEmp.Items[j].Value)
                        {
                            reEmp = true;
                        }
                    }
                    if (!reEmp) lstSelEmp.Items.Add(selItem);
                    reEmp = false;
                }
            }
            GetEmp();
		}
        #endregion

        /// <summary>
        /// Joins the selected items' values and texts with commas and no trailing comma. For
        /// example, items a/A and b/B give "a,b" and "A,B", and an empty list gives two empty
        /// strings.
        /// </summary>
        private void GetEmp()
        {
            txtempid.Text = "";
            txtname.Text = "";
            for (int i = 0; i < lstSelEmp.Items.Count; i++)
            {
                if (i == lstSelEmp.Items.Count - 1)
                {
                    txtempid.Text += lstSelEmp.Items[i].Value;
                    txtname.Text += lstSelEmp.Items[i].Text;
                }
                else
                {
                    txtempid.Text += lstSelEmp.Items[i].Value + ",";
                    txtname.Text += lstSelEmp.Items[i].Text + ",";
                }
            }
        }

		/// <summary>
		/// Sends a script that closes the browser window and saves nothing.
		/// </summary>
		private void cmdCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
            Response.Write("<script language=javascript>window.close()</script>");
		}

		#region 注销按钮
		private void cmdDel_Click(object sender, System.EventArgs e)
		{
            // SelectedItem is the lowest-index highlighted item, so each click removes exactly one
            // item even when several are highlighted. The break is needed because the collection
            // has just changed under the loop index.
            if (lstSelEmp.SelectedIndex != -1)
            {
                for (int i = 0; i < lstSelEmp.Items.Count; i++)
                {
                    if (lstSelEmp.Items[i].Value == lstSelEmp.SelectedItem.Value)
                    {
                        lstSelEmp.Items.Remove(lstSelEmp.Items[i]);
                        GetEmp();

                        break;
                    }
                }
            }
		}
        #endregion

        #region 添加全部按钮
        /// <summary>
        /// Adds every candidate, including those not highlighted, using the same same-Value check
        /// as cmdAdd_Click.
        /// </summary>
        private void cmdAddAll_Click(object sender, System.EventArgs e)
		{
            bool reEmp = false;

            for (int i = 0; i < lstEmp.Items.Count; i++)
            {
                ListItem selItem = new ListItem();
                selItem.Value = lstEmp.Items[i].Value;
                selItem.Text = lstEmp.Items[i].Text;

                //不允许重复添加
                for (int j = 0; j < lstSelEmp.Items.Count; j++)
                {
                    if (selItem.Value == lstSelEmp.Items[j].Value)
                    {
                        reEmp = true;
                    }
                }
                if (!reEmp) lstSelEmp.Items.Add(selItem);
                reEmp = false;
            }

            GetEmp();
		}
        #endregion

        #region 注销全部按钮
        private void cmdDelAll_Click(object sender, System.EventArgs e)
		{
            // Clearing the list and calling GetEmp empties both txtempid and txtname.
            lstSelEmp.Items.Clear();

            GetEmp();
		}
        #endregion

        private void rdoly_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // BindEmp runs before Bindzy here, so the first switch to student mode filters with
            // whatever drpzy already holds. On the first switch that is an empty, unbound list
            // with an empty value.
            BindEmp();
            if (rdoly.SelectedValue == "0")
            {
                // drpyx is re-enabled because the student branch of BindEmp may have disabled it.
                // When BindDrop's "0"/"0" condition applies, the user-mode list is disabled by
                // BindEmp instead.
                drpyx.Enabled = true;
                drpnj.Visible = false;
                lblnj.Visible = false;
                lblzy.Visible = false;
                drpzy.Visible = false;
                lblxh.Visible = false;
                txtxh.Visible = false;
                cmdSeachEmp.Visible = false;
            }
            else
            {
                Bindzy();
                drpnj.Visible = true;
                lblnj.Visible = true;
                lblzy.Visible = true;
                drpzy.Visible = true;
                lblxh.Visible = true;
                txtxh.Visible = true;
                cmdSeachEmp.Visible = true;
            }

        }

        private void drpnj_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            BindEmp();
        }

        private void drpzy_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            BindEmp();
        }


        /// <summary>
        /// The search button rebinds with the current filters, including the txtxh student number,
        /// which has no change event of its own.
        /// </summary>
        private void cmdSeachEmp_Click(object sender, System.EventArgs e)
        {
            BindEmp();
        }
    }
}
