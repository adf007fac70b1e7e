/*
 * Handles sign-in. A first, non-postback request clears the session, so opening the page ends any
 * earlier login. ImageButton1 looks the user up by trimmed name and refuses disabled users and
 * wrong passwords with a message. On success it fills the session values the other pages read,
 * including user id, name, role, current term and group, then redirects to default.htm.
 * ImageButton2 writes a script that closes the window, and also opens another page when the
 * syspara setting equals a fixed code.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
namespace Gmis.PageTemplate.NsoftPage
{
    /// <summary>
    /// login 的摘要说明。
    /// </summary>
    public class login : PageBaseWebControl
    {
        protected System.Web.UI.WebControls.TextBox txtusername;
        protected System.Web.UI.WebControls.TextBox txtpassword;
        protected System.Web.UI.WebControls.ImageButton ImageButton1;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
        protected System.Web.UI.WebControls.ImageButton ImageButton2;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            if (!Page.IsPostBack)
                Session.Clear();
        }

        #region Web 窗体设计器生成的代码
        protected override void OnInit(EventArgs e)
        {
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.ImageButton1.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton1_Click);
            this.ImageButton2.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton2_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
        private void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {            
            LogicLayer.sys_userDetails sysUserDetails = new LogicLayer.sys_user().GetDetails(txtusername.Text.Trim());
            // An empty userid on the returned details is treated as no such user.
            if (ts.IsNull(sysUserDetails.userid, "").ToString() != "")
            {
                // A status of 1 blocks login before the password is checked.
                if (sysUserDetails.status == "1")
                {
                    PageCtrl.ShowMessage(this.Page, "该用户已被禁用!");
                    return;
                }
                else
                {
                    // Both the typed and the stored password are trimmed before comparing.
                    if (txtpassword.Text.Trim() == sysUserDetails.passwd.Trim())
                    {
                        // Gmis_LoginUserId is the key the menu pages filter their module queries
                        // by.
                        Session.Add("Gmis_LoginUserId", txtusername.Text);
                        Session.Add("Gmis_LoginUserName", sysUserDetails.username);
                        Session.Add("Gmis_LoginUserYx", sysUserDetails.ssyx);
                        Session.Add("Gmis_LoginUserRole", sysUserDetails.role);

                        // The scalar is the current term as code, hyphen, name; it is split at the
                        // first hyphen, so 12-A-B gives code 12 and name A-B.
                        string sql = ts.IsNull(GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(), CommandType.Text, "select  convert(varchar,termCode)+'-'+termName from v_current_term "), "").ToString();

                        // With no current term row the two term session values are not set.
                        if (sql != "")
                        {
                            string term1 = sql.Substring(0, sql.IndexOf("-", 0));
                            string term2 = sql.Substring(sql.IndexOf("-", 0) + 1, sql.Length - sql.IndexOf("-", 0) - 1);
                            Session.Add("Gmis_curTermCode", term1);
                            Session.Add("Gmis_curTermName", term2);
                        }

                        // The one group code returned by this scalar query is stored under
                        // userGroup.
                        string userGroup = ts.IsNull(GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(), CommandType.Text, "select groupcode from t_comm_useringroup where userid='" + this.txtusername.Text.Replace("'", "''") + "'"), "").ToString();
                        string sfbyr = ts.IsNull(Request.QueryString["App_no"], "").ToString();                        
                        Session["userGroup"] = userGroup.ToString();
                        // Passing true ends the response here, so the following return is not
                        // reached.
                        Response.Redirect("default.htm", true);
                        return;
                    }
                    else
                    {
                        PageCtrl.ShowMessage(this.Page, "密码错误!");
                        // The password box is emptied so the user must type it again.
                        txtpassword.Text = "";
                    }
                }
            }
            else
            {
                PageCtrl.ShowMessage(this.Page, "该用户不存在!");
            }
        }
        private void ImageButton2_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Any xxdm value other than the fixed code only closes the window.
            if (GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(), CommandType.Text, " select isnull(xxdm,0) xxdm   from syspara").ToString() != "10351")
            {
                Response.Write("<script>window.close();</script>");
            }
            else
            {
                Page.Response.Write("<script>window.close(); window.open('http://portal.example');</script>");
            }
        }


    }
}
