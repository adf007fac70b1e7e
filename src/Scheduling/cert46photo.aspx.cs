/*
 * Registers or unregisters the student named by the xh query-string value in py_cet46 for the
 * current term, as read from v_current_term. On first load it fills the name, sfzh and photo from
 * xj and binds the qualification list from dm_yzdmb. If a py_cet46 row already exists for that
 * term, it restores the stored choices and date. Choosing a qualification rebinds the level list
 * through BindDrop, but only for codes "10" and "14". btnok_Click replaces the term's row in one
 * delete-then-insert batch, and btnCan_Click deletes it.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using Nsoft.Common;
namespace Gmis.Scheduling
{
	/// <summary>
	/// cert46photo 的摘要说明。
	/// </summary>
    public class cert46photo : Nsoft.Common.PageBase
    {
        protected System.Web.UI.WebControls.Label lblstatus;
        protected System.Web.UI.WebControls.TextBox StudentIdBox;
        protected System.Web.UI.WebControls.Image imgPhoto;
        protected System.Web.UI.WebControls.TextBox StudentNameBox;
        protected System.Web.UI.WebControls.DropDownList QualificationDropDown;
        protected System.Web.UI.WebControls.Label LevelLabel;
        protected System.Web.UI.WebControls.DropDownList LevelDropDown;
        protected System.Web.UI.WebControls.TextBox RegistrationDateBox;
        protected System.Web.UI.WebControls.TextBox IdNumberBox;
        protected System.Web.UI.WebControls.ImageButton btnok;
        protected System.Web.UI.WebControls.ImageButton btnCan;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            if (!this.Page.IsPostBack)
            {
                //显示信息
                StudentIdBox.Text = (Nsoft.Common.PageBase.ts.IsNull(Request.QueryString["xh"], "")).ToString();
                // If xj has no row for this xh, Rows[0] throws before any other control is filled.
                DataTable dt = SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text, "select * from xj where xh='" + Nsoft.Common.PageBase.ts.IsNull(Request.QueryString["xh"], "").ToString().Replace("'", "''") + "'").Tables[0];
                StudentNameBox.Text = dt.Rows[0]["xm"].ToString();
                // sfzh is read with a second query rather than from dt, and is used both for the
                // fallback photo name and for IdNumberBox.
                string sfzh = (Nsoft.Common.PageBase.ts.IsNull(SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(),CommandType.Text, "select sfzh from xj where xh='" + Nsoft.Common.PageBase.ts.IsNull(Request.QueryString["xh"], "").ToString().Replace("'", "''") + "'"), "")).ToString();
                // The photo is looked up first under the xh file name and then under the sfzh file
                // name; if neither file exists, ImageUrl is left as it was.
                if (File.Exists(Server.MapPath("../photo/" + StudentIdBox.Text.Trim() + ".jpg")))
                    imgPhoto.ImageUrl = "../photo/" + StudentIdBox.Text.Trim() + ".jpg";
                else if (File.Exists(Server.MapPath("../photo/" + sfzh + ".jpg")))
                    imgPhoto.ImageUrl = "../photo/" + sfzh + ".jpg";
                IdNumberBox.Text = sfzh;
                this.QualificationDropDown.DataSource = SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text, "select dm,dmmc from dm_yzdmb").Tables[0].DefaultView;
                this.QualificationDropDown.DataTextField = "dmmc";
                this.QualificationDropDown.DataValueField = "dm";
                this.QualificationDropDown.DataBind();
                // Right after DataBind, SelectedValue is the first item's dm, so on first load the
                // level list is bound and shown only when that first code is "10" or "14".
                if (this.QualificationDropDown.SelectedValue == "10")//四级
                {
                    BindDrop();
                    this.LevelLabel.Visible = true;
                    this.LevelDropDown.Visible = true;
                }
                else if (this.QualificationDropDown.SelectedValue == "14")//六级
                {
                    BindDrop();
                    this.LevelLabel.Visible = true;
                    this.LevelDropDown.Visible = true;
                }
                else
                {
                    this.LevelLabel.Visible = false;
                    this.LevelDropDown.Visible = false;
                }
                // The count is compared as the string "1", so only exactly one row for this term
                // and xh is taken as registered; zero or several rows fall to the else branch.
                if ((SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(),CommandType.Text, "select count(*) from py_cet46 where xqbh=(select termcode from v_current_term) and xh='" + Nsoft.Common.PageBase.ts.IsNull(Request.QueryString["xh"], "").ToString().Replace("'", "''") + "'")).ToString() == "1")
                {
                    lblstatus.Text = "已经报名";
                    DataTable cet46 = SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text, "select * from py_cet46 where xqbh=(select termcode from v_current_term) and xh='" + Nsoft.Common.PageBase.ts.IsNull(Request.QueryString["xh"], "").ToString().Replace("'", "''") + "'").Tables[0];
                    // The same visibility check is run again after this call, so the level list is
                    // bound for the stored yzdm rather than for the first list item.
                    PageCtrl.SetDrpValue(this.QualificationDropDown, cet46.Rows[0]["yzdm"].ToString());
                    if (this.QualificationDropDown.SelectedValue == "10")//四级
                    {
                        BindDrop();
                        this.LevelLabel.Visible = true;
                        this.LevelDropDown.Visible = true;
                    }
                    else if (this.QualificationDropDown.SelectedValue == "14")//六级
                    {
                        BindDrop();
                        this.LevelLabel.Visible = true;
                        this.LevelDropDown.Visible = true;
                    }
                    else
                    {
                        this.LevelLabel.Visible = false;
                        this.LevelDropDown.Visible = false;
                    }
                    // This must come after BindDrop, because the level list has no items to select
                    // until it is bound for the stored qualification.
                    PageCtrl.SetDrpValue(this.LevelDropDown, cet46.Rows[0]["yzjbm"].ToString());
                    // bmrq is turned into a string and parsed back to a DateTime to format it as
                    // yyyy-MM-dd, so a null value would fail to parse here.
                    this.RegistrationDateBox.Text = Convert.ToDateTime(cet46.Rows[0]["bmrq"].ToString()).ToString("yyyy-MM-dd");
                }
                else
                {
                    lblstatus.Text = "未报名";
                    this.LevelLabel.Visible = true;
                    this.LevelDropDown.Visible = true;
                }
            }
        }

        /// <summary>
        /// Binds the level list from dm_yzjb according to the first character of yzjbbm: '1' for
        /// qualification "10" and '2' for "14". For any other qualification the list keeps whatever
        /// it held before.
        /// </summary>
        private void BindDrop()
        {
            if (this.QualificationDropDown.SelectedValue == "10")//四级
            {
                this.LevelDropDown.DataSource = SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text, "select yzjbbm,yzjb from dm_yzjb where left(yzjbbm,1)='1'").Tables[0].DefaultView;
                this.LevelDropDown.DataTextField = "yzjb";
                this.LevelDropDown.DataValueField = "yzjbbm";
                this.LevelDropDown.DataBind();
            }
            else if (this.QualificationDropDown.SelectedValue == "14")//六级
            {
                this.LevelDropDown.DataSource = SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text, "select yzjbbm,yzjb from dm_yzjb where left(yzjbbm,1)='2'").Tables[0].DefaultView;
                this.LevelDropDown.DataTextField = "yzjb";
                this.LevelDropDown.DataValueField = "yzjbbm";
                this.LevelDropDown.DataBind();
            }
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent attaches Page_Load and the click handlers before base.OnInit runs,
        /// so they are in place when the Load and postback events fire.
        /// </summary>
        protected override void OnInit(EventArgs e)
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
            this.btnok.Click += new System.Web.UI.ImageClickEventHandler(this.btnok_Click);
            this.btnCan.Click += new System.Web.UI.ImageClickEventHandler(this.btnCan_Click);
            this.QualificationDropDown.SelectedIndexChanged += new System.EventHandler(this.drpyz_SelectedIndexChanged);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        private void btnCan_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // The term code is fetched again on each click, so the delete targets whichever term
            // is current at that moment.
            string sterm = SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(),CommandType.Text, "select termcode from v_current_term").ToString();

            string sql = "Delete from py_cet46 where xqbh='" + sterm + "' and xh='" + Nsoft.Common.PageBase.ts.IsNull(Request.QueryString["xh"], "").ToString().Replace("'", "''") + "'";
            // The confirmation below is shown whether or not a row was actually deleted.
            SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(),CommandType.Text, sql);
            this.lblstatus.Text = "未报名";
            PageCtrl.ShowMessage(this, "取消成功!");
        }

        /// <summary>
        /// Page_Load binds nothing on postback, so this handler is the only place where the level
        /// list is rebound and its visibility reset after the qualification changes.
        /// </summary>
        private void drpyz_SelectedIndexChanged(object sender, System.EventArgs e)//四级六级
        {
            if (this.QualificationDropDown.SelectedValue == "10")//四级
            {
                BindDrop();
                this.LevelLabel.Visible = true;
                this.LevelDropDown.Visible = true;
            }
            else if (this.QualificationDropDown.SelectedValue == "14")//六级
            {
                BindDrop();
                this.LevelLabel.Visible = true;
                this.LevelDropDown.Visible = true;
            }
            else
            {
                this.LevelLabel.Visible = false;
                this.LevelDropDown.Visible = false;
            }
        }

        private void btnok_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // For qualifications other than "10" and "14", an empty string is stored as the level,
            // even if the level list is still showing a value.
            string yzjbm = "";
            if (this.QualificationDropDown.SelectedValue == "10")//四级
            {
                yzjbm = this.LevelDropDown.SelectedValue;
            }
            else if (this.QualificationDropDown.SelectedValue == "14")//六级
            {
                yzjbm = this.LevelDropDown.SelectedValue;
            }
            else
            {
                yzjbm = "";
            }
            string sterm = SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text, "select termcode from v_current_term").ToString();

            // The delete and the insert run in one command text, so resubmitting replaces the
            // existing row and leaves at most one row per term and xh, which the count check in
            // Page_Load relies on.
            string sql = "Delete from py_cet46 where xqbh='" + sterm + "' and xh='" + Nsoft.Common.PageBase.ts.IsNull(Request.QueryString["xh"], "").ToString().Replace("'", "''") + "'";
            // Values are inserted by position: term, xh, qualification, level, the server's
            // getdate(), then null. Single quotes are doubled in the query-string and list values.
            sql += " insert into py_cet46 select '" + sterm + "','" + Nsoft.Common.PageBase.ts.IsNull(Request.QueryString["xh"], "").ToString().Replace("'", "''") + "','" + this.QualificationDropDown.SelectedValue.Replace("'", "''") + "','" + yzjbm.Replace("'", "''") + "',getdate(),null";
            SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text, sql);
            this.lblstatus.Text = "已经报名";
            PageCtrl.ShowMessage(this, "报名成功!");
        }
    }
}
