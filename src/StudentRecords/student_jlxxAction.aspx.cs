/*
 * Adds or edits one xj_cfxx record, choosing the mode by the Action query value: 0 adds, 1 edits,
 * and 2 shows most inputs locked. On first load it fills three dropdowns, then either clears the
 * inputs or loads the record named by the id query value, shows the pan panel when zfbz is
 * checked, and sets which inputs are editable. Later postbacks copy dropdown choices into the
 * number text boxes and look up the name for a typed txtxh. cmdAdd_Click validates the dates, and
 * also an integer bz when PageBase.xxdm() returns 10107. It then inserts when Action is 0 or
 * updates by id otherwise, and redirects to student_cfxx.aspx carrying App_no.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Belbedor.Common;

namespace Gmis.StudentRecords
{
	public class student_jlxxAction : PageBase
	{
        protected TextBox txtcfyy;
        protected LinkButton cmdAdd;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected TextBox txtxh;
        protected System.Web.UI.WebControls.TextBox txtxm;
        protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtcfrq;
        protected System.Web.UI.WebControls.DropDownList dlistcf;
        protected System.Web.UI.WebControls.TextBox txtcfwh;
        protected System.Web.UI.WebControls.CheckBox zfbz;
        protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtcxrq;
        protected System.Web.UI.WebControls.TextBox txtcxwh;
        protected System.Web.UI.WebControls.Panel pan;
        protected System.Web.UI.WebControls.DropDownList drowh;
        protected System.Web.UI.WebControls.DropDownList drowh1;
        protected System.Web.UI.WebControls.TextBox txtbz;

		
		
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
		/// </summary>
		private void InitializeComponent()
		{    
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
            this.Load += new System.EventHandler(this.Page_Load);
            this.txtxh.TextChanged += new EventHandler(txtxh_TextChanged);
            this.drowh.SelectedIndexChanged += new EventHandler(drowh_SelectedIndexChanged);
            this.zfbz.CheckedChanged += new EventHandler(zfbz_CheckedChanged);
            this.drowh1.SelectedIndexChanged += new EventHandler(drowh1_SelectedIndexChanged);
		}
		#endregion     
		private void Page_Load(object sender, System.EventArgs e)
		{
            // Rewrites key code 13 (Enter) to 9 (Tab) in the browser handler for txtxh. This runs
            // on every request, not only the first.
            txtxh.Attributes.Add("onkeydown", "if(event.keyCode==13) event.keyCode=9");
            // 在此处放置用户代码以初始化页面
            if (!IsPostBack)
            {
                //操作命令字  0：添加; 1:修改 2:删除
                string action = "";

                PageCtrl.EnterCtrl(this, ts.IsNull(Request.QueryString["Action"], "").ToString()); 
                if (Request.QueryString["Action"] != null)
                    action = Request.QueryString["Action"].ToString();
                string id = "";
                if (Request.QueryString["id"] != null)
                    id = Request.QueryString["id"].ToString();
                // Must run before GetStudent_CFXX, which selects a dlistcf item by its value.
                BindCF();
                // Action 0 clears the inputs. Otherwise a non-empty id loads that record. With
                // neither, the inputs keep their markup defaults.
                if (action == "0")
                {
                    ClearTxt();
                }
                else if (id != "")
                {
                    GetStudent_CFXX(id);
                }
                // Panel visibility follows zfbz after the record is loaded; zfbz_CheckedChanged
                // keeps it in step on later postbacks.
                if (zfbz.Checked)
                    pan.Visible = true;
                else pan.Visible = false;
                webFace(action);
              }
		}
        /// <summary>
        /// dlistcf shows cf text with cfm values. drowh and drowh1 each list the distinct cfwh
        /// values already in xj_cfxx, read by two separate queries.
        /// </summary>
        private void BindCF()
        {
            this.dlistcf.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, "select cfm,cf from dm_cf");
            
            dlistcf.DataTextField = "cf";
            dlistcf.DataValueField = "cfm";
            dlistcf.DataBind();

            this.drowh.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, "select distinct cfwh from xj_cfxx");

            drowh.DataTextField = "cfwh";
            drowh.DataValueField = "cfwh";
            drowh.DataBind();

            this.drowh1.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, "select distinct cfwh from xj_cfxx");

            drowh1.DataTextField = "cfwh";
            drowh1.DataValueField = "cfwh";
            drowh1.DataBind();
        }
	
	
     
        
        private void ClearTxt()
        {
            txtxh.Text = "";
            txtcfrq.Text = "";
            txtcfyy.Text = "";
            txtcfwh.Text = "";
            txtbz.Text = "";
            // Selects the first type. txtcxrq and txtcxwh are not cleared here.
            dlistcf.SelectedIndex=0;

        }

        /// <summary>
        /// Action 0 returns unchanged. Action 1 locks txtxh and hides txtcfrq. Action 2 locks
        /// txtxh, txtcfyy, txtcfwh, dlistcf and txtbz but keeps txtcfrq visible. Any other value
        /// changes nothing.
        /// </summary>
        private void webFace(string iAction)
        {
            if (iAction == "0")
                return;
            if (iAction == "1")
            {

                txtxh.ReadOnly = true;
                txtcfrq.Visible = false;
                txtcfrq.ReadOnly = true;
            }
            else if (iAction == "2")
            {
                txtxh.ReadOnly = true;
                txtcfrq.Visible = true;
                txtcfyy.ReadOnly = true;
                txtcfwh.ReadOnly = true;
                this.dlistcf.Enabled = false;
                txtbz.ReadOnly = true;
            }

        }

        private void GetStudent_CFXX(string id)
        {

            LogicLayer.xj_cfxx obj = new LogicLayer.xj_cfxx();
            LogicLayer.clsxj_cfxx cf;

            // When no record comes back, the inputs stay as they are, but the name lookup below
            // still runs.
            cf = obj.GetDetails(id);
            if (cf != null)
            {
                txtxh.Text = cf.xh;

                txtcfrq.Text = cf.cfrq;
                txtcfyy.Text = cf.cfyy;
                txtcfwh.Text = cf.cfwh;
                txtbz.Text = cf.bz;
                // cxrq is parsed only when non-empty and is reformatted to yyyy-MM-dd. A value
                // DateTime.Parse cannot read throws.
                if (ts.IsNull(cf.cxrq, "").ToString() != "")
                    txtcxrq.Text = System.DateTime.Parse(cf.cxrq).ToString("yyyy-MM-dd").ToString();
                txtcxwh.Text = cf.cxwh;
                // zfbz is only ever set to checked here, never cleared.
                if (cf.zfbz == "1")
                    this.zfbz.Checked=true;
                dlistcf.SelectedIndex = GetListIndex(this.dlistcf, cf.cfm);
            }
            Hashtable h = LogicLayer.DataQueryClass.GetaStudentForCF(id);
            if (h["XM"] != null)
                txtxm.Text = h["XM"].ToString();

        }
        /// <summary>
        /// Linear search comparing trimmed values that returns the first match. With no match it
        /// returns 0, so an unknown cfm shows the first list item. A null sval throws on Trim.
        /// </summary>
        private int GetListIndex(DropDownList alist, string sval)
        {
            int count = 0;
            for (int i = 0; i < alist.Items.Count; i++)
            {
                if (alist.Items[i].Value.Trim() == sval.Trim())
                {
                    count = i;
                    break;
                }

            }
            return count;

        }

        private static string EscapeSql(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        private void cmdAdd_Click(object sender, System.EventArgs e)
        {
		int Y;
       // The integer check applies only when xxdm() returns 10107. For example, "3" passes, while
       // "3.5" or an empty box alerts and stops. The parsed number is not kept.
       if (Belbedor.Common.PageBase.xxdm() == "10107")
        {
        try
        {
             Y = int.Parse(txtbz.Text);
        }
        catch
        {
            // The alert script is written into the response and the handler returns, so nothing is
            // saved.
            Response.Write("<script language=javascript>alert('请输入整数奖惩系数!');</script>");
               return;
        }
        }
            string id = "";
            string str;
            string zfbz = "";
            if (txtcfrq.Text == "")
            {
                Response.Write("<script language=javascript>alert('请输入处理日期!');</script>");
                return;
            }
            else
            {
                // A checked zfbz requires txtcxrq. An unchecked one clears txtcxrq and txtcxwh so
                // no cancellation data is saved.
                if (this.zfbz.Checked)
                {
                    if (txtcxrq.Text == "")
                    {
                        Response.Write("<script language=javascript>alert('请输入撤消日期!');</script>");
                        return;
                    }
                    zfbz = "1";
                }
                else
                {
                    zfbz = "0";
                    txtcxrq.Text = "";
                    txtcxwh.Text="";
                }
                // "Null" marks an empty date, so the insert writes an unquoted SQL NULL; any other
                // text is quoted.
                if (txtcxrq.Text.Trim()=="")
                    str="Null";
                else
                    str= txtcxrq.Text;

                // id here holds the Action value, not the record id. "0" inserts; anything else,
                // including a missing Action, goes to the update branch.
                if (Request.QueryString["Action"] != null)
                    id = Request.QueryString["Action"].ToString();
                if (id == "0")
                {
                // The insert happens only when txtxh matches a row in xj. With no match, an alert
                // is shown and nothing is saved.
                DataSet ds = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, "SELECT xh FROM xj WHERE xh='"+ EscapeSql(txtxh.Text.Trim())+"'");
                  DataTable dt = ds.Tables[0];

                  if (dt.Rows.Count < 1)
                  {
                       Response.Write("<script language=javascript>alert('不存在该学号的在校生，请重新输入!');</script>");
                  return;
                   }
                    //insert
                    string ssql = "insert into xj_cfxx(xh,cfm,cfyy,cfwh,cfrq,bz,cxrq,cxwh,zfbz) values('" + EscapeSql(txtxh.Text.Trim()) + "','" + EscapeSql(dlistcf.SelectedValue) + "','" + EscapeSql(txtcfyy.Text) + "','" + EscapeSql(txtcfwh.Text) + "','" + EscapeSql(txtcfrq.Text) + "','" + EscapeSql(txtbz.Text) + "'," + (str == "Null" ? str : "'" + EscapeSql(str) + "'") + ",'" + EscapeSql(txtcxwh.Text) + "','" + zfbz.ToString() + "')";

                    GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(), CommandType.Text, ssql);
                }
                else
                {
                    string cf_id = "";
                    // Without an id query value nothing is updated, but the redirect below still
                    // happens.
                    if (Request.QueryString["id"] != null)
                    {
                        string ssql;
                        cf_id = Request.QueryString["id"].ToString();
                        // When zfbz is checked, str holds the entered cxrq. Otherwise cxrq is
                        // written as null and cxwh as empty.
                        if (this.zfbz.Checked)
                        {
                            ssql = "update xj_cfxx set cfm='" + EscapeSql(dlistcf.SelectedValue) + "',cfyy='" + EscapeSql(txtcfyy.Text) + "',cfwh='" + EscapeSql(txtcfwh.Text) + "',cfrq='" + EscapeSql(txtcfrq.Text) + "',bz='" + EscapeSql(txtbz.Text) + "',cxrq='" + EscapeSql(str) + "',cxwh='" + EscapeSql(txtcxwh.Text) + "',zfbz='" + zfbz.ToString() + "' where id='" + EscapeSql(cf_id) + "'";
                        }
                        else
                        {
                            ssql = "update xj_cfxx set cfm='" + EscapeSql(dlistcf.SelectedValue) + "',cfyy='" + EscapeSql(txtcfyy.Text) + "',cfwh='" + EscapeSql(txtcfwh.Text) + "',cfrq='" + EscapeSql(txtcfrq.Text) + "',bz='" + EscapeSql(txtbz.Text) + "',cxrq=null,cxwh='',zfbz='" + zfbz.ToString() + "' where id='" + EscapeSql(cf_id) + "'";
                        }
                        GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(), CommandType.Text, ssql);
                  }
                }


     // The App_no query value is carried back to the list page. This is reached after an insert or
     // update; on a validation failure the handler returns earlier.
     string app = LogicLayer.DataQueryClass.IsNull(Request.QueryString["App_no"], "");
     Response.Redirect("student_cfxx.aspx?App_no=" + app+"");
            }

        }

        private void txtxh_TextChanged(object sender, System.EventArgs e)
        {

            // The name box changes only when the lookup returns an XM entry; otherwise it keeps
            // its previous text.
            Hashtable h = LogicLayer.DataQueryClass.GetaStudentForAll(txtxh.Text);
            if (h["XM"] != null)
                txtxm.Text = h["XM"].ToString();
        }

        private void drowh_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Copies the chosen existing number into txtcfwh, where it can still be edited.
            this.txtcfwh.Text = this.drowh.SelectedValue;
        }
        private void drowh1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Same as drowh, but for the cancellation number txtcxwh.
            this.txtcxwh.Text = this.drowh1.SelectedValue;
        }

        private void zfbz_CheckedChanged(object sender, EventArgs e)
        {
            // The panel holding the cancellation inputs is visible only while zfbz is checked.
            if (zfbz.Checked)
                pan.Visible = true;
            else 
                pan.Visible = false;
        }
	}
}
