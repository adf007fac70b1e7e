/*
 * Code-behind for a form that adds or edits one xk_dsxx record through RecordDao. On first load it
 * fills every dropdown in BindDrop, then, when the id query string is present, loads the record
 * with GetDetailsk and copies its fields into the controls. The three CSZYM lists hold zydm values
 * while the record stores jwzydm codes, so loading and saving both translate between the two
 * through py_zy. The two save buttons run SaveInfo, which rebuilds the record from the controls,
 * calls Update or Add depending on the same id parameter, and then writes cszym2 with a separate
 * statement. LinkButton1 saves an uploaded photo under dsphoto named after txtDSBH, and the edit
 * path shows that photo when the file exists.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Nsoft.Common;
using LogicLayer ;
using GmisData;

namespace Gmis.Enrollment.dskyInfo
{
    /// <summary>
    /// Page state lives in the server controls and their view state; apart from controls, the only
    /// field is the RecordDao used by loading and saving.
    /// </summary>
    public class dskyInfo1 : PageBase
    {
        /// <summary>
        /// Key of the record: read-only in edit mode, its text keys the cszym2 UPDATE in SaveInfo,
        /// and, trimmed, it names the uploaded photo file.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtDSBH;
        protected System.Web.UI.WebControls.RequiredFieldValidator txtDSBHErr;
        protected System.Web.UI.WebControls.TextBox txtDSXM;
        protected System.Web.UI.WebControls.RequiredFieldValidator txtDSXMErr;
        protected System.Web.UI.WebControls.Image imgPhoto;
        protected System.Web.UI.WebControls.LinkButton LinkButton1;
        protected System.Web.UI.WebControls.DropDownList txtYXSH;
        protected System.Web.UI.WebControls.DropDownList txtXBM;
        protected System.Web.UI.WebControls.TextBox txtYDDH;
        protected System.Web.UI.WebControls.TextBox txtSFZ;
        protected System.Web.UI.WebControls.DropDownList txtGZZWM;
        protected System.Web.UI.WebControls.DropDownList txtJSZCM;
        protected System.Web.UI.WebControls.TextBox txtJG;
        protected System.Web.UI.WebControls.TextBox txtDWDH;
        protected System.Web.UI.WebControls.TextBox txtZZDH;
        protected System.Web.UI.WebControls.TextBox txtEMAIL;
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
        protected System.Web.UI.WebControls.DropDownList txtZZMMM;
        protected System.Web.UI.WebControls.DropDownList txtMZM;
        /// <summary>
        /// txtCSZYM, txtCSZYM1 and txtCSZYM2 have item values that the code treats as zydm codes;
        /// Page_Load disables all three for users who have a jsbh_dsbh row.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList txtCSZYM;
        protected System.Web.UI.WebControls.DropDownList txtCSZYM1;
        protected System.Web.UI.WebControls.TextBox txtHXLYX;
        protected System.Web.UI.WebControls.DropDownList txtSXZY;
        protected System.Web.UI.WebControls.DropDownList txtXWM;
        protected System.Web.UI.WebControls.TextBox txtHXWYX;
        protected System.Web.UI.WebControls.DropDownList txtDSLBM;
        /// <summary>
        /// Maps to SFCY: checked is stored as "1", unchecked as "0".
        /// </summary>
        protected System.Web.UI.WebControls.CheckBox txtSFCY;
        protected System.Web.UI.WebControls.DropDownList txtSFYS;
        protected System.Web.UI.WebControls.TextBox txtYJXKDM;
        protected System.Web.UI.WebControls.TextBox txtBZ;
        protected System.Web.UI.WebControls.ImageButton Imagebutton1;
        protected System.Web.UI.WebControls.ImageButton cmdSaveExi;
        protected System.Web.UI.WebControls.ImageButton cmdExit;
        protected System.Web.UI.WebControls.ValidationSummary valSum;
        /// <summary>
        /// Posted file read by LinkButton1_Click.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputFile file1;
        /// <summary>
        /// The Text of these date editors is copied to and from string fields of the record.
        /// </summary>
        protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtCSRQ;
        protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtSGZNY;
        protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtHXWSJ;
        protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit txtHXLSJ;
        protected System.Web.UI.WebControls.DropDownList drpyjxk;
        protected System.Web.UI.WebControls.DropDownList drpzzxx;
        protected System.Web.UI.WebControls.TextBox txtxsjz;
        /// <summary>
        /// PZBDNY, PZSDNY, ZDSSQSNY and ZDBSQSNY use plain text boxes, so their strings are copied
        /// as typed.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtPZBDNY;
        protected System.Web.UI.WebControls.TextBox txtPZSDNY;
        protected System.Web.UI.WebControls.TextBox txtZDSSQSNY;
        protected System.Web.UI.WebControls.TextBox txtZDBSQSNY;
        protected System.Web.UI.WebControls.DropDownList txtWHCDM;
        protected System.Web.UI.WebControls.DropDownList txtCSZYM2;
        protected System.Web.UI.WebControls.TextBox txtyjfx;

        /// <summary>
        /// Used by Page_Load, BindDrop and SaveInfo; a new one is created with each page instance,
        /// so with each request.
        /// </summary>
        RecordDao _xkdsxx = new RecordDao();
        #region "Web 窗体设计器生成的代码"
        /// <summary>
        /// Receives the Server.MapPath result written after a successful upload.
        /// </summary>
        protected System.Web.UI.WebControls.Label Label1;
        /// <summary>
        /// All work is inside the first-request branch; on postback the controls come back from
        /// view state, and reloading here would overwrite what the user typed before a save handler
        /// runs.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            if (!IsPostBack)
            {
                // A non-empty dsbh for the logged-in user id in jsbh_dsbh locks the three CSZYM
                // lists; an empty result enables them. Both the session value and the scalar pass
                // through ts.IsNull with "" before the comparison.
                if (ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text, "select dsbh from jsbh_dsbh where jsbh=@jsbh", new SqlParameter("@jsbh", ts.IsNull(Session["Gmis_LoginUserId"],"").ToString())), "").ToString() != "")
                {
                    txtCSZYM.Enabled = false;
                    txtCSZYM1.Enabled = false;
                    txtCSZYM2.Enabled = false;
                }
                else
                {
                    txtCSZYM.Enabled = true;
                    txtCSZYM1.Enabled = true;
                    txtCSZYM2.Enabled = true;
                }

                //保存本页authority
                PageCtrl.EnterCtrl(this, ts.IsNull(Request.QueryString["Action"],"").ToString());
                // Must run before the selection loops below, which search the items bound here.
                BindDrop();
                // A non-empty id selects edit mode; the same test in SaveInfo picks Update over
                // Add.
                if (ts.IsNull(Request.QueryString["id"], "").ToString() != "")	// modify
                {
                    XK_DSXXDetails obj = _xkdsxx.GetDetailsk(ts.IsNull(Request.QueryString["id"],"").ToString());
                    txtDSBH.Text = obj.DSBH;
                    txtDSBH.ReadOnly = true; // cannot be modify!!!
                    txtDSXM.Text = obj.DSXM;
                    txtyjfx.Text = obj.yjfx;

                    // Each loop marks every item whose value equals the stored code; with no match
                    // nothing is marked, and the list shows its first item, which is the "--请选择--"
                    // placeholder wherever BindDrop inserted one.
                    for (int i = 0; i < txtYXSH.Items.Count; i++)  // 所属院校
                        if (txtYXSH.Items[i].Value == obj.YXSH)
                            txtYXSH.Items[i].Selected = true;

                    // XBM, MZM, ZZMMM and SFYS have no placeholder, so an unmatched code leaves
                    // their first data row showing, and a later save stores that row's value.
                    for (int i = 0; i < txtXBM.Items.Count; i++)
                        if (txtXBM.Items[i].Value == obj.XBM)
                            txtXBM.Items[i].Selected = true;
                    txtSFZ.Text = obj.SFZ;
                    txtYDDH.Text = obj.YDDH;
                    for (int i = 0; i < txtJSZCM.Items.Count; i++)
                        if (txtJSZCM.Items[i].Value == obj.JSZCM)
                            txtJSZCM.Items[i].Selected = true;
                    for (int i = 0; i < txtGZZWM.Items.Count; i++)
                        if (txtGZZWM.Items[i].Value == obj.GZZWM)
                            txtGZZWM.Items[i].Selected = true;
                    txtJG.Text = obj.JG;
                    for (int i = 0; i < txtZZMMM.Items.Count; i++)
                        if (txtZZMMM.Items[i].Value == obj.ZZMMM)
                            txtZZMMM.Items[i].Selected = true;
                    for (int i = 0; i < txtMZM.Items.Count; i++)
                        if (txtMZM.Items[i].Value == obj.MZM)
                            txtMZM.Items[i].Selected = true;
                    txtCSRQ.Text = obj.CSRQ;

                    // The record holds a jwzydm but the list holds zydm values, so the code is
                    // translated through py_zy. Example: a row with jwzydm "A" and zydm "B" turns
                    // stored "A" into "B", which is then selected; with no matching row the result
                    // is "" and the placeholder stays.
                    string sqlmdlxm = "select zydm from py_zy where jwzydm=@jwzydm";
                    string strxm = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text, sqlmdlxm, new SqlParameter("@jwzydm", ts.IsNull(obj.CSZYM, "").ToString())), "").ToString();
                    for (int i = 0; i < txtCSZYM.Items.Count; i++)
                        if (txtCSZYM.Items[i].Value == strxm)
                            txtCSZYM.Items[i].Selected = true;
                    string sqlmdlxm1 = "select zydm from py_zy where jwzydm=@jwzydm";
                    string strxm1 = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text, sqlmdlxm1, new SqlParameter("@jwzydm", ts.IsNull(obj.CSZYM1, "").ToString())), "").ToString();
                    for (int i = 0; i < txtCSZYM1.Items.Count; i++)
                        if (txtCSZYM1.Items[i].Value == strxm1)
                            txtCSZYM1.Items[i].Selected = true;

                    // cszym2 is read from xk_dsxx by DSBH inside the query rather than from obj,
                    // mirroring the separate UPDATE that SaveInfo uses to write it.
                    string sqlmdlxm2 = "select zydm from py_zy where jwzydm in (select cszym2 from xk_dsxx where dsbh=@dsbh )";
                    string strxm2 = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text, sqlmdlxm2, new SqlParameter("@dsbh", ts.IsNull(obj.DSBH, "").ToString())), "").ToString();
                    for (int i = 0; i < txtCSZYM2.Items.Count; i++)
                        if (txtCSZYM2.Items[i].Value == strxm2)
                            txtCSZYM2.Items[i].Selected = true;

                    txtDWDH.Text = obj.DWDH;
                    txtZZDH.Text = obj.ZZDH;
                    txtEMAIL.Text = obj.EMAIL;


                    for (int i = 0; i < txtWHCDM.Items.Count; i++)
                        if (txtWHCDM.Items[i].Value == obj.WHCDM)
                            txtWHCDM.Items[i].Selected = true;
                    for (int i = 0; i < txtXWM.Items.Count; i++)
                        if (txtXWM.Items[i].Value == obj.XWM)
                            txtXWM.Items[i].Selected = true;
                    txtHXWYX.Text = obj.HXWYX;
                    txtHXWSJ.Text = obj.HXWSJ;
                    txtHXLYX.Text = obj.HXLYX;
                    txtHXLSJ.Text = obj.HXLSJ;
                    for (int i = 0; i < txtSXZY.Items.Count; i++)
                        if (txtSXZY.Items[i].Value == obj.SXZY)
                            txtSXZY.Items[i].Selected = true;
                    txtSGZNY.Text = obj.SGZNY;
                    for (int i = 0; i < txtDSLBM.Items.Count; i++)
                        if (txtDSLBM.Items[i].Value == obj.DSLBM)
                            txtDSLBM.Items[i].Selected = true;
                    txtPZSDNY.Text = obj.PZSDNY;
                    txtPZBDNY.Text = obj.PZBDNY;
                    txtZDSSQSNY.Text = obj.ZDSSQSNY;
                    txtZDBSQSNY.Text = obj.ZDBSQSNY;

                    for (int i = 0; i < drpzzxx.Items.Count; i++)
                        if (drpzzxx.Items[i].Value == obj.ZGXX)
                            drpzzxx.Items[i].Selected = true;

                    for (int i = 0; i < txtSFYS.Items.Count; i++)
                        if (txtSFYS.Items[i].Value == obj.SFYS)
                            txtSFYS.Items[i].Selected = true;
                    // Only "1" checks the box; any other value, null included, leaves it
                    // unchecked.
                    if (obj.SFCY == "1")
                        txtSFCY.Checked = true;
                    else
                        txtSFCY.Checked = false;
                    // Compared with drpyjxk values, which are bare xkdm codes, not the
                    // code-plus-name display text.
                    for (int i = 0; i < drpyjxk.Items.Count; i++)
                        if (drpyjxk.Items[i].Value == obj.YJXKDM)//研究学科代码
                            drpyjxk.Items[i].Selected = true;
                    txtBZ.Text = obj.BZ;
                    txtxsjz.Text = obj.xsjz;
                    //验证照片
                    if (System.IO.File.Exists(Server.MapPath("../../dsphoto/" + obj.DSBH + ".jpg")))
                        imgPhoto.ImageUrl = "../../dsphoto/" + obj.DSBH + ".jpg";
                }
                else
                {
                    txtDSBH.CssClass = ""; // 添加新记录时，导师编号是可以输入信息的
                    txtDSBH.ReadOnly = false;
                    txtDSXM.CssClass = "";
                    txtDSXM.ReadOnly = false;
                }
            }
        }

        /// <summary>
        /// Rebinds every lookup list from RecordDao or a direct query. It runs once per first load,
        /// and the lists return from view state on postback. Most lists use lb as text and lbm as
        /// value; the exceptions set their own columns below.
        /// </summary>
        private void BindDrop()
        {
            DataView dv;

            //性别数据绑定..
            dv = _xkdsxx.GetXbList().Tables[0].DefaultView;
            txtXBM.DataSource = dv;
            txtXBM.DataTextField = "lb";
            txtXBM.DataValueField = "lbm";
            txtXBM.DataBind();

            //所在院系数据绑定..
            dv = _xkdsxx.GetSzyList().Tables[0].DefaultView;
            txtYXSH.DataSource = dv;
            txtYXSH.DataTextField = "lb";
            txtYXSH.DataValueField = "lbm";
            txtYXSH.DataBind();
            // The placeholder has value "", and that empty SelectedValue is what SaveInfo's checks
            // detect as no choice.
            txtYXSH.Items.Insert(0, new ListItem("--请选择--", ""));//

            //职称数据绑定..
            dv = _xkdsxx.GetZcList().Tables[0].DefaultView;
            txtJSZCM.DataSource = dv;
            txtJSZCM.DataTextField = "lb";
            txtJSZCM.DataValueField = "lbm";
            txtJSZCM.DataBind();
            txtJSZCM.Items.Insert(0, new ListItem("--请选择--", ""));//

            //职务绑定...
            dv = _xkdsxx.GetZwList().Tables[0].DefaultView;
            txtGZZWM.DataSource = dv;
            txtGZZWM.DataTextField = "lb";
            txtGZZWM.DataValueField = "lbm";
            txtGZZWM.DataBind();
            txtGZZWM.Items.Insert(0, new ListItem("--请选择--", ""));//

            //民族数据绑定..
            dv = _xkdsxx.GetMzList().Tables[0].DefaultView;
            txtMZM.DataSource = dv;
            txtMZM.DataTextField = "lb";
            txtMZM.DataValueField = "lbm";
            // MZM and ZZMMM get no placeholder, unlike most lists here.
            txtMZM.DataBind();

            //政治面貌数据绑定..
            dv = _xkdsxx.GetZzmmList().Tables[0].DefaultView;
            txtZZMMM.DataSource = dv;
            txtZZMMM.DataTextField = "lb";
            txtZZMMM.DataValueField = "lbm";
            txtZZMMM.DataBind();

            //专业数据绑定..
            dv = _xkdsxx.GetCszyList().Tables[0].DefaultView;
            // Each of the three CSZYM lists gets its own DataView from a separate GetCszyList
            // call.
            txtCSZYM.DataSource = dv;
            txtCSZYM.DataTextField = "lb";
            txtCSZYM.DataValueField = "lbm";
            txtCSZYM.DataBind();
            txtCSZYM.Items.Insert(0, new ListItem("--请选择--", ""));//

            dv = _xkdsxx.GetCszyList().Tables[0].DefaultView;
            txtCSZYM2.DataSource = dv;
            txtCSZYM2.DataTextField = "lb";
            txtCSZYM2.DataValueField = "lbm";
            txtCSZYM2.DataBind();
            txtCSZYM2.Items.Insert(0, new ListItem("--请选择--", ""));//

            dv = _xkdsxx.GetCszyList().Tables[0].DefaultView;
            txtCSZYM1.DataSource = dv;
            txtCSZYM1.DataTextField = "lb";
            txtCSZYM1.DataValueField = "lbm";
            txtCSZYM1.DataBind();
            txtCSZYM1.Items.Insert(0, new ListItem("--请选择--", ""));//

            //文化程度
            dv = _xkdsxx.GetWhcd().Tables[0].DefaultView;
            txtWHCDM.DataSource = dv;
            txtWHCDM.DataTextField = "whcd";
            txtWHCDM.DataValueField = "whcdm";
            txtWHCDM.DataBind();
            txtWHCDM.Items.Insert(0, new ListItem("--请选择--", ""));//

            //学位数据绑定..
            dv = _xkdsxx.GetXwList().Tables[0].DefaultView;
            txtXWM.DataSource = dv;
            txtXWM.DataTextField = "lb";
            txtXWM.DataValueField = "lbm";
            txtXWM.DataBind();
            txtXWM.Items.Insert(0, new ListItem("--请选择--", ""));//

            //导师所学专业
            dv = _xkdsxx.GetzyList().Tables[0].DefaultView;
            // Text and value are both jwzymc, so SXZY stores the name itself rather than a code.
            txtSXZY.DataSource = dv;
            txtSXZY.DataTextField = "jwzymc";
            txtSXZY.DataValueField = "jwzymc";
            txtSXZY.DataBind();
            txtSXZY.Items.Insert(0, new ListItem("--请选择--", ""));//

            //导师类型
            dv = _xkdsxx.GetDslbList().Tables[0].DefaultView;
            txtDSLBM.DataSource = dv;
            txtDSLBM.DataTextField = "dslb";
            txtDSLBM.DataValueField = "dslbm";
            txtDSLBM.DataBind();
            txtDSLBM.Items.Insert(0, new ListItem("--请选择--", ""));//

            //是否聘专家..
            dv = _xkdsxx.GetYesOrNoList().Tables[0].DefaultView;
            txtSFYS.DataSource = dv;
            txtSFYS.DataTextField = "lb";
            txtSFYS.DataValueField = "lbm";
            txtSFYS.DataBind();

            //学科代码
            drpyjxk.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select xkdm+' '+xkmc as xkmc,xkdm from xk_yjxk order by xkdm").Tables[0].DefaultView;
            drpyjxk.DataTextField = "xkmc";
            drpyjxk.DataValueField = "xkdm";
            drpyjxk.DataBind();
            drpyjxk.Items.Insert(0, new ListItem("--请选择--", ""));
        }

        /// <summary>
        /// Attaches the event handlers, Page_Load included, before the base class runs its own
        /// init.
        /// </summary>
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
            this.LinkButton1.Click += new System.EventHandler(this.LinkButton1_Click);
            this.cmdSaveExi.Click += new System.Web.UI.ImageClickEventHandler(this.cmdSaveExi_Click);
            this.Imagebutton1.Click += new System.Web.UI.ImageClickEventHandler(this.Imagebutton1_Click);
            this.cmdExit.Click += new System.Web.UI.ImageClickEventHandler(this.cmdExit_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        /// <summary>
        /// Calls SaveInfo with an empty action string; cmdSaveExi_Click passes "exit" instead.
        /// </summary>
        private void Imagebutton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            SaveInfo("");
        }

        private void cmdSaveExi_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            SaveInfo("exit");
        }

        /// <summary>
        /// Validates, rebuilds the record from the controls and writes it. Fields the form does not
        /// cover keep whatever GetDetailsk returned, except those forced to fixed values below.
        /// </summary>
        private void SaveInfo(string action)
        {
            // Required-field checks apply only when xxdm() returns "10107"; the first empty field
            // shows its message and returns before any database call, and any other result skips
            // straight to saving.
            if (xxdm() == "10107")
            {
                if (txtDSXM.Text == "")
                {
                    PageCtrl.ShowMessage(this, "导师姓名不能为空!");
                    return;
                }
                if (txtXBM.SelectedValue == "")
                {
                    PageCtrl.ShowMessage(this, "导师性别不能为空!");
                    return;
                }
                // Tests the editor's Text, so a cleared date editor counts as empty.
                if (txtCSRQ.Text == "")
                {
                    PageCtrl.ShowMessage(this, "导师出生日期不能为空!");
                    return;
                }
                if (txtJSZCM.SelectedValue == "")
                {
                    PageCtrl.ShowMessage(this, "导师职称不能为空!");
                    return;
                }
                if (txtWHCDM.SelectedValue == "")
                {
                    PageCtrl.ShowMessage(this, "导师最高学历不能为空!");
                    return;
                }
                if (txtXWM.SelectedValue == "")
                {
                    PageCtrl.ShowMessage(this, "导师最高学位不能为空!");
                    return;
                }
                if (txtyjfx.Text == "")
                {
                    PageCtrl.ShowMessage(this, "导师研究方向不能为空!");
                    return;
                }

            }
            // Reloads the record by id on every save because Page_Load ran only on the first
            // request; in add mode the id is empty.
            XK_DSXXDetails obj = _xkdsxx.GetDetailsk(ts.IsNull(Request.QueryString["id"],"").ToString());
            // Copied in edit mode as well, where Page_Load made the textbox read-only.
            obj.DSBH = txtDSBH.Text;
            obj.DSXM = txtDSXM.Text;
            obj.YXSH = txtYXSH.SelectedValue;
            obj.XBM = txtXBM.SelectedValue;
            obj.SFZ = txtSFZ.Text;
            obj.YDDH = txtYDDH.Text;
            obj.JSZCM = txtJSZCM.SelectedValue;
            obj.GZZWM = txtGZZWM.SelectedValue;
            obj.GBM = "0";
            obj.JG = txtJG.Text;
            obj.ZZMMM = txtZZMMM.SelectedValue;
            obj.MZM = txtMZM.SelectedValue;
            obj.CSRQ = txtCSRQ.Text;
            // Reverse of the load mapping: each list's zydm becomes its jwzydm through py_zy. A
            // value with no py_zy row, such as the placeholder's "", gives "".
            string sqlmdlxm = "select jwzydm from py_zy where zydm=@zydm";
            string strxm = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text, sqlmdlxm, new SqlParameter("@zydm", txtCSZYM.SelectedValue)), "").ToString();
            string sqlmdlxm1 = "select jwzydm from py_zy where zydm=@zydm";
            string strxm1 = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text, sqlmdlxm1, new SqlParameter("@zydm", txtCSZYM1.SelectedValue)), "").ToString();
            string sqlmdlxm2 = "select jwzydm from py_zy where zydm=@zydm";
            string strxm2 = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text, sqlmdlxm2, new SqlParameter("@zydm", txtCSZYM2.SelectedValue)), "").ToString();

            // CSZYM and CSZYM1 go into obj, while strxm2 is held back for the UPDATE that runs
            // after the save.
            obj.CSZYM = strxm;
            obj.CSZYM1 = strxm1;
            obj.DWDH = txtDWDH.Text;
            obj.ZZDH = txtZZDH.Text;
            obj.EMAIL = txtEMAIL.Text;
            obj.WHCDM = txtWHCDM.SelectedValue;
            obj.XWM = txtXWM.SelectedValue;
            obj.HXWYX = txtHXWYX.Text;
            obj.HXWSJ = txtHXWSJ.Text;
            obj.HXLYX = txtHXLYX.Text;
            obj.HXLSJ = txtHXLSJ.Text;
            obj.SXZY = txtSXZY.SelectedValue;
            obj.SGZNY = txtSGZNY.Text;
            obj.DSLBM = txtDSLBM.SelectedValue;

            obj.PZSDNY = txtPZSDNY.Text;
            obj.PZBDNY = txtPZBDNY.Text;
            obj.ZDSSQSNY = txtZDSSQSNY.Text;
            obj.ZDBSQSNY = txtZDBSQSNY.Text;
            obj.ZGXX = drpzzxx.SelectedValue;
            obj.yjfx = txtyjfx.Text;
            // These count and flag fields, like GBM, SXM, XKDTR and HJQK, are set to fixed values
            // on every save, replacing whatever the record held.
            obj.SFZG = "0";
            obj.SFYS = txtSFYS.SelectedValue;
            obj.SXM = "";
            obj.ZDSSSS = "0";
            obj.SSYHXWS = "0";
            obj.ZDBSSS = "0";
            obj.BSYHXWS = "0";
            obj.ZXSSS = "0";
            obj.ZXBSS = "0";
            if (txtSFCY.Checked)
                obj.SFCY = "1";
            else
                obj.SFCY = "0";

            obj.XKDTR = "0";
            obj.YJXKDM = drpyjxk.SelectedValue;//研究学科代码

            obj.HJQK = "0";
            obj.xsjz = txtxsjz.Text;
            obj.BZ = txtBZ.Text;
            // zydm takes txtCSZYM's own value, untranslated, alongside the jwzydm stored in CSZYM.
            obj.zydm = txtCSZYM.SelectedValue;
            try
            {
                // Same id test as Page_Load: present means Update, absent means Add.
                if (ts.IsNull(Request.QueryString["id"],"").ToString() != "") // modify
                    _xkdsxx.Update(obj);
                else  // add 
                    _xkdsxx.Add(obj);
                // Runs after Add or Update so that the row exists. Keyed on txtDSBH.Text, it
                // writes the jwzydm derived from txtCSZYM2. If Add or Update throws, this
                // statement and the success message are skipped.
                string kq = " update xk_dsxx set cszym2=@cszym2  where dsbh=@dsbh ";
                SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text, kq, new SqlParameter("@cszym2", strxm2), new SqlParameter("@dsbh", txtDSBH.Text));
                PageCtrl.ShowMessage1(this, "保存成功！");
            }
            catch (Exception ex)
            {
                // Any failure in the writes ends here and is shown as a script alert built from
                // the exception message via ts.StringToAlert.
                Response.Write("<script language=javascript>alert('保存出错!" + ts.StringToAlert(ex.Message) + "');</script>");
            }
        }

        /// <summary>
        /// Bound in InitializeComponent; with an empty body the click only posts back, and
        /// Page_Load does nothing on postbacks.
        /// </summary>
        private void cmdExit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
        }



        /// <summary>
        /// Saves the uploaded photo as the trimmed DSBH plus ".jpg" under dsphoto. DSBH has to be
        /// entered first because it names the file.
        /// </summary>
        private void LinkButton1_Click(object sender, System.EventArgs e)
        {
            if (txtDSBH.Text.Trim() == "") //判断是否有导师编号				
            {
                PageCtrl.ShowMessage(this, "必须先输入导师编号!");
            }
            else
            {
                try
                {
                    // Trailing separators are trimmed so that the directory compares equal to what
                    // Path.GetDirectoryName returns for a file inside it.
                    string photoDir = System.IO.Path.GetFullPath(Server.MapPath("../../dsphoto/")).TrimEnd(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar);
                    string photoPath = System.IO.Path.GetFullPath(System.IO.Path.Combine(photoDir, txtDSBH.Text.Trim() + ".jpg"));
                    // The resolved file must sit directly in photoDir. A DSBH such as "../x" or
                    // "a/b" resolves into the parent folder or a subfolder, so the directory
                    // differs and the upload is refused.
                    if (!string.Equals(System.IO.Path.GetDirectoryName(photoPath), photoDir, StringComparison.OrdinalIgnoreCase))
                    {
                        PageCtrl.ShowMessage(this, "上传失败!");
                        return;
                    }
                    // Any exception from saving falls to the catch below, which shows the
                    // file-type message.
                    file1.PostedFile.SaveAs(photoPath);
                    // Shows the new photo right away instead of waiting for the file check in
                    // Page_Load's edit path.
                    imgPhoto.ImageUrl = "../../dsphoto/" + txtDSBH.Text + ".jpg";
                    Label1.Text = Server.MapPath("../.. /dsphoto/");
                }
                catch
                {
                    PageCtrl.ShowMessage(this, "上传失败!请注意上传文件类型!");
                }
            }
        }




    }
}
