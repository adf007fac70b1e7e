/*
 * Adds or edits one xj_xsjfjlb record, chosen by the id query-string value. With an id, the record
 * is loaded and its identifying fields are locked; without one, the form starts with the current
 * date and time. On the first request BindData fills the fields and BindDrop binds the fylb and
 * fkfs code lists. cmdAdd_Click checks the year, confirms the xh exists in xj, then updates or
 * inserts and returns to xsjfdj.aspx, while txtxh_TextChanged refills txtxm and txtyxmc when the
 * xh changes.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using GmisData;

namespace Gmis.StudentRecords
{
	public class xsjfdjedit : PageBase
	{
		protected System.Web.UI.WebControls.Label lblRightID;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.RequiredFieldValidator ReqName;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator2;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator3;
		protected System.Web.UI.WebControls.ValidationSummary valSum;
		protected System.Web.UI.WebControls.TextBox txtxh;
		protected System.Web.UI.WebControls.TextBox txtxm;
		/// <summary>
		/// Date editor whose Text is set to DateTime.Now for new records and written back unchanged
		/// as jfrq.
		/// </summary>
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtjfrq;
		protected System.Web.UI.WebControls.TextBox txtjfje;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator1;
		protected System.Web.UI.WebControls.TextBox txtdjh;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator4;
		protected System.Web.UI.WebControls.DropDownList drpfylb;
		protected System.Web.UI.WebControls.DropDownList drpfkfs;
		protected System.Web.UI.WebControls.TextBox txtyxmc;
		protected System.Web.UI.WebControls.DropDownList drpbx;
		protected System.Web.UI.WebControls.TextBox txtnd;
		protected System.Web.UI.WebControls.TextBox txtbz;

		/// <summary>
		/// With an id, four text boxes become read-only, leaving only the fields the update
		/// statement writes. BindData runs before BindDrop, so the selections it sets on drpfylb
		/// and drpfkfs are made before those lists are bound.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.Page.IsPostBack)
			{
                if (ts.IsNull(Request.QueryString["id"], "") as string != "")
                {
                    this.txtdjh.ReadOnly = true;
                    this.txtyxmc.ReadOnly = true;
                    this.txtxh.ReadOnly = true;
                    this.txtxm.ReadOnly = true;
                }
				BindData();
                BindDrop();
			}
		}
        /// <summary>
        /// Same quoting as the list page: each ' becomes '' and null becomes an empty string.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }
        /// <summary>
        /// Both lists are ordered by dm and have no empty first item, so when their tables have
        /// rows the first code is selected by default.
        /// </summary>
        private void BindDrop()
        {
            //FYLB
            this.drpfylb.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select dm,dmmc from dm_xffylb order by dm");
            this.drpfylb.DataValueField="dm";
            this.drpfylb.DataTextField="dmmc";
            this.drpfylb.DataBind();
            
            this.drpfkfs.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select dm,dmmc from dm_fkfs order by dm");
            this.drpfkfs.DataValueField = "dm";
            this.drpfkfs.DataTextField = "dmmc";
            this.drpfkfs.DataBind();
            

        }
		private void BindData()
		{
            // txtxh is read from the record by id first. With no id the lookup uses id='' and
            // normally finds nothing, so the as string cast leaves the box empty.
            this.txtxh.Text = SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select xh from xj_xsjfjlb where id='" + SqlText(ts.IsNull(Request.QueryString["id"], "").ToString()) + "'") as string;
            if (ts.IsNull(Request.QueryString["id"], "") as string != "")
            {
                // This branch reads Rows[0], so the id must name an existing record.
                DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, BuildSQL()).Tables[0];
                this.txtxm.Text = ts.IsNull(dt.Rows[0]["xm"], "").ToString();
                this.txtyxmc.Text = ts.IsNull(dt.Rows[0]["xsmc"], "").ToString();
                this.txtdjh.Text = ts.IsNull(dt.Rows[0]["djh"], "").ToString();
                this.drpfylb.SelectedValue = ts.IsNull(dt.Rows[0]["fylb"], "").ToString();
                this.drpfkfs.SelectedValue = ts.IsNull(dt.Rows[0]["fkfs"], "").ToString();
                this.txtnd.Text = ts.IsNull(dt.Rows[0]["nd"], "").ToString();
                // drpbx items are not bound here. A stored sfjbx that matches none of them leaves
                // the current selection as it is.
                if (this.drpbx.Items.FindByValue(dt.Rows[0]["sfjbx"].ToString()) != null)
                    this.drpbx.SelectedValue = dt.Rows[0]["sfjbx"].ToString();
                else
                    this.drpbx.SelectedItem.Selected = true;

                this.txtjfrq.Text = ts.IsNull(dt.Rows[0]["jfrq"], "").ToString();
                this.txtjfje.Text = ts.IsNull(dt.Rows[0]["jfje"], "").ToString();
                this.txtbz.Text = ts.IsNull(dt.Rows[0]["bz"], "").ToString();
            }
            else
            {
                // For a new record, xm and xsmc are found through xj_xsjfjlb, so they stay empty
                // for an xh with no record there yet. The date default uses the server culture's
                // format.
                this.txtxm.Text = SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select xm from xj where xh=(select xh from xj_xsjfjlb where xh='" + SqlText(this.txtxh.Text) + "')") as string;
                this.txtyxmc.Text = SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select xsmc from py_xs where xsbh=(select yxsh from xj where xh=(select xh from xj_xsjfjlb where xh='" + SqlText(this.txtxh.Text) + "'))") as string;
                this.txtjfrq.Text = System.DateTime.Now.ToString();
            }
        }
        /// <summary>
        /// Selects every xj_xsjfjlb column for the id, plus xm and xsmc from nested lookups that go
        /// from the record's xh through xj to py_xs. The same quoted id is placed three times.
        /// </summary>
        public string BuildSQL()
        {
            string sql;
            sql = "select xm=(select xm from xj where xh=(select xh from xj_xsjfjlb where id='" + SqlText(ts.IsNull(Request.QueryString["id"], "").ToString()) + "')),xsmc=(select xsmc from py_xs where xsbh=(select yxsh from xj where xh=(select xh from xj_xsjfjlb where id='" + SqlText(ts.IsNull(Request.QueryString["id"], "").ToString()) + "'))),* ";
            sql += "from xj_xsjfjlb where id='" + SqlText(ts.IsNull(Request.QueryString["id"], "").ToString()) + "'";
            return sql;
        }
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
		/// </summary>
		private void InitializeComponent()
		{    
            this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
            this.txtxh.TextChanged += new System.EventHandler(this.txtxh_TextChanged);
            this.Load += new System.EventHandler(this.Page_Load);

		}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Year checks run in order and each one stops the save with an alert written ahead of the
		/// page output.
		/// </summary>
		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
            
            if (this.txtnd.Text.Trim() == "")
            {
                this.Response.Write("<script>alert('年度不可为空!');</script>");
                return;
            }
            // A value such as 205 fails here before parsing. 2024 passes this and the next check.
            if (this.txtnd.Text.Length < 4)
            {
                this.Response.Write("<script>alert('请输入合法年度!');</script>");
                return;
            }
            if (this.txtnd.Text.Equals("...."))
            {
                this.Response.Write("<script>alert('请输入合法年度!');</script>");
                return;
            }
            // int.Parse throws on text such as 20a4, and the catch reports it like a low year;
            // 1899 parses but is rejected as below 1900.
            try
            {
                if (int.Parse(this.txtnd.Text) < 1900)
                {
                    this.Response.Write("<script>alert('请输入合法年度!');</script>");
                    return;
                }
            }
            catch
            {
                this.Response.Write("<script>alert('请输入合法年度!');</script>");
                return;
            }
            // The xh must exist in xj before anything is written; otherwise a message is shown and
            // the form stays as entered.
            DataSet ds = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select xh from xj where xh='" + SqlText(this.txtxh.Text) + "'");
            if (ds.Tables[0].Rows.Count > 0)
            {
                if (ts.IsNull(Request.QueryString["id"], "") as string != "")
                {
                    // Editing writes back only the editable fields, so xh and djh keep their
                    // stored values.
                    SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "update xj_xsjfjlb set jfrq='" + SqlText(this.txtjfrq.Text) + "',jfje='" + SqlText(this.txtjfje.Text) + "',bz='" + SqlText(this.txtbz.Text) + "',fylb='" + SqlText(this.drpfylb.SelectedValue) + "',fkfs='" + SqlText(this.drpfkfs.SelectedValue) + "',nd='" + SqlText(this.txtnd.Text) + "',sfjbx='" + SqlText(this.drpbx.SelectedItem.Value) + "' where id='" + SqlText(ts.IsNull(Request.QueryString["id"], "").ToString()) + "'");
                }
                else
                {
                    // Insert ... select with literal values adds exactly one row carrying every
                    // field from the form.
                    SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "insert into xj_xsjfjlb(xh,djh,fylb,fkfs,jfrq,jfje,nd,bz,sfjbx) select '" + SqlText(this.txtxh.Text) + "','" + SqlText(this.txtdjh.Text) + "','" + SqlText(this.drpfylb.SelectedValue) + "','" + SqlText(this.drpfkfs.SelectedValue) + "','" + SqlText(this.txtjfrq.Text) + "','" + SqlText(this.txtjfje.Text) + "','" + SqlText(this.txtnd.Text) + "','" + SqlText(this.txtbz.Text) + "','"+SqlText(this.drpbx.SelectedItem.Value)+"'");
                }
                // Both the update and the insert return to the list page, which rebinds on its
                // first request.
                this.Response.Redirect("xsjfdj.aspx");

            }
            else
                PageCtrl.ShowMessage(this, "没有此学号的学生!");
        }

        /// <summary>
        /// Refills txtxm and txtyxmc from xj and py_xs when the posted xh differs from the previous
        /// one. An xh with no match leaves both boxes empty.
        /// </summary>
        private void txtxh_TextChanged(object sender, System.EventArgs e)
        {
            this.txtxm.Text = SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select xm from xj where xh='" + SqlText(this.txtxh.Text) + "'") as string;
            this.txtyxmc.Text = SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select xsmc from py_xs where xsbh=(select yxsh from xj where xh='" + SqlText(this.txtxh.Text) + "')") as string;
        }
    }
}
