/*
 * Shows the signed-in teacher's own record for editing and saves it back. On first load, every
 * lookup drop-down is filled from its code table. The record for the id in
 * Session["Gmis_LoginUserId"] is then read through InstructorLogic.GetDetails and copied field by
 * field into the controls, along with the tutor code from jsbh_dsbh. Saving reverses that mapping
 * into a new PY_RKJSDetails and passes it to InstructorLogic.Update, then replaces the teacher's
 * jsbh_dsbh row.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using Nsoft;
using LogicLayer;
using Infragistics.WebUI.WebDataInput;
using GmisData;

namespace Gmis.Scheduling
{
    public class TeacherInfoPage : PageBase
    {
        protected System.Web.UI.WebControls.LinkButton cmdAdd;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.RequiredFieldValidator ReqName;
        protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator2;
        protected System.Web.UI.WebControls.ValidationSummary valSum;
        protected System.Web.UI.WebControls.TextBox TeacherCodeBox;
        protected System.Web.UI.WebControls.TextBox TeacherNameBox;
        protected System.Web.UI.WebControls.DropDownList drossyx;
        protected System.Web.UI.WebControls.TextBox PersonalResumeBox;
        protected System.Web.UI.WebControls.DropDownList GenderDropDown;
        protected System.Web.UI.WebControls.DropDownList PositionDropDown;
        protected System.Web.UI.WebControls.DropDownList TitleDropDown;
        /// <summary>
        /// The four date editors are read and written only through their Text property, as strings.
        /// </summary>
        protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit BirthDateEdit;
        protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit GraduationDateEdit;
        protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit DegreeDateEdit;
        protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit TitleDateEdit;
        protected System.Web.UI.WebControls.TextBox IdNumberBox;
        protected System.Web.UI.WebControls.TextBox NativePlaceBox;
        protected System.Web.UI.WebControls.TextBox MobileBox;
        protected System.Web.UI.WebControls.DropDownList PoliticalStatusDropDown;
        protected System.Web.UI.WebControls.DropDownList EthnicityDropDown;
        protected System.Web.UI.WebControls.DropDownList EducationDropDown;
        protected System.Web.UI.WebControls.DropDownList DegreeDropDown;
        protected System.Web.UI.WebControls.DropDownList GraduateSchoolDropDown;
        protected System.Web.UI.WebControls.TextBox WorkUnitBox;
        protected System.Web.UI.WebControls.TextBox WorkPhoneBox;
        protected System.Web.UI.WebControls.TextBox WorkFaxBox;
        protected System.Web.UI.WebControls.TextBox EmailBox;
        protected System.Web.UI.WebControls.DropDownList DegreeUnitDropDown;
        protected System.Web.UI.WebControls.TextBox GraduateMajorBox;
        protected System.Web.UI.WebControls.TextBox TutorCodeBox;
        protected System.Web.UI.WebControls.DropDownList QualificationDropDown;

        /// <summary>
        /// One instance per page object serves both the load in Page_Load and the update in
        /// cmdAdd_Click.
        /// </summary>
        private LogicLayer.InstructorLogic rkjs = new LogicLayer.InstructorLogic();

        #region 页面加载
        private void Page_Load(object sender, System.EventArgs e)
        {
            if(!this.Page.IsPostBack)
            {
                // Binding has to come first, because setting a drop-down's value needs its items
                // to exist already.
                BindDrop();
                // When the session id is an empty string nothing is loaded, and the page shows
                // only the bound drop-downs and blank boxes.
                if(Session["Gmis_LoginUserId"].ToString()!="")
                {
                    PageCtrl.EnterCtrl(this,ts.IsNull(Request.QueryString["Action"],"").ToString());
                    // The session id is the key used to look up the teacher's details.
                    LogicLayer.PY_RKJSDetails Info = rkjs.GetDetails(Session["Gmis_LoginUserId"].ToString());
                    this.TeacherCodeBox.Text= Info.JSBH;
                    // The code box is disabled because its text is the key used on save, both as
                    // Info.JSBH and as the jsbh_dsbh key.
                    this.TeacherCodeBox.Enabled=false;
                    this.TeacherNameBox.Text=Info.JSXM;
                    PageCtrl.SetDrpValue(this.GenderDropDown,Info.XBM);	

                    //输入需要进行转换的时间
                    if(ts.IsNull(Info.CSRQ,"").ToString()!="")
                        this.BirthDateEdit.Text = DateTime.Parse(Info.CSRQ).ToString("yyyy-MM-dd");
                    else
                        this.BirthDateEdit.Text = Info.CSRQ;

                    PageCtrl.SetDrpValue(this.drossyx,Info.YXSH);
                    PageCtrl.SetDrpValue(this.PositionDropDown,Info.ZWBM);
                    PageCtrl.SetDrpValue(this.TitleDropDown,Info.ZCBM);
                    this.PersonalResumeBox.Text=Info.GRJJ;
                    // The tutor code is not part of the details object. It is read from jsbh_dsbh
                    // by teacher code, with single quotes doubled before the code goes into the
                    // literal.
                    TutorCodeBox.Text=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text, "select dsbh from jsbh_dsbh where jsbh='"+ TeacherCodeBox.Text.Replace("'","''") + "'"),"").ToString();
                    this.EmailBox.Text=Info.EMAIL;
                    this.GraduateMajorBox.Text=Info.BYZY;
                    PageCtrl.SetDrpValue(this.GraduateSchoolDropDown,Info.ZWBM);
                    // The graduation date, and below it the degree and title dates, are copied as
                    // stored, without the yyyy-MM-dd reformatting applied to the birth date.
                    this.GraduationDateEdit.Text=Info.BYRQ;
                    PageCtrl.SetDrpValue(this.EthnicityDropDown,Info.MZM);
                    PageCtrl.SetDrpValue(this.PoliticalStatusDropDown,Info.ZZMMM);
                    PageCtrl.SetDrpValue(this.DegreeDropDown,Info.XWBM);
                    PageCtrl.SetDrpValue(this.EducationDropDown,Info.XLBM);
                    PageCtrl.SetDrpValue(this.GraduateSchoolDropDown,Info.BYXX);
                    this.NativePlaceBox.Text=Info.jg;
                    this.WorkUnitBox.Text=Info.gzdw;

                    PageCtrl.SetDrpValue(this.DegreeUnitDropDown,Info.sxwdw);
                    this.DegreeDateEdit.Text=Info.sxwsj;
                    this.WorkPhoneBox.Text=Info.gzdh;
                    this.WorkFaxBox.Text=Info.fgzdh;
                    this.IdNumberBox.Text=Info.sfzh;
                    this.MobileBox.Text=Info.sjhm;
                    this.TitleDateEdit.Text=Info.hzcsj;
                    // All lookup values go through PageCtrl.SetDrpValue with the stored code,
                    // while the free-text fields are assigned directly.
                    PageCtrl.SetDrpValue(this.QualificationDropDown,Info.sfjzjs);
                }
            }
        }
        #endregion

        #region 绑定下拉框
        /// <summary>
        /// Each list is filled from its own code table. DataTextField is the text the user sees,
        /// and DataValueField is the code that is stored and later passed to PageCtrl.SetDrpValue.
        /// </summary>
        private void BindDrop() 
        {
            //学院
            DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, "select * from py_xs order by xsbh ").Tables[0].DefaultView;
            drossyx.DataSource = dv;
            drossyx.DataTextField = "xsmc";
            drossyx.DataValueField = "xsbh";
            drossyx.DataBind();
            //职务
            PositionDropDown.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from dm_gbzwmc");
            PositionDropDown.DataTextField = "gbzw";
            PositionDropDown.DataValueField = "gbzwm";
            PositionDropDown.DataBind();
            // The placeholder is inserted after DataBind because binding replaces the item list.
            // Its empty value is what cmdAdd_Click saves when the teacher leaves the field unset.
            PositionDropDown.Items.Insert(0,new ListItem("--请选择--",""));

            //职称
            TitleDropDown.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, "select * from dm_zyjszw");
            TitleDropDown.DataTextField = "zyjszw";
            TitleDropDown.DataValueField = "zyjszwm";
            TitleDropDown.DataBind();
            TitleDropDown.Items.Insert(0,new ListItem("--请选择--",""));

            //政治面貌
            PoliticalStatusDropDown.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from dm_zzmm order by zzmmm").Tables[0].DefaultView;
            PoliticalStatusDropDown.DataTextField = "zzmm";
            PoliticalStatusDropDown.DataValueField = "zzmmm";
            PoliticalStatusDropDown.DataBind();
            PoliticalStatusDropDown.Items.Insert(0,new ListItem("--未选择--",""));

            //民族
            EthnicityDropDown.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from dm_mz order by mzm").Tables[0].DefaultView;
            EthnicityDropDown.DataTextField = "mz";
            EthnicityDropDown.DataValueField = "mzm";
            // The ethnicity list, like the college list above it, gets no placeholder, so its
            // first code row stays selected unless Page_Load picks another.
            EthnicityDropDown.DataBind();

            //学历
            EducationDropDown.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from dm_whcd");
            EducationDropDown.DataTextField = "whcd";
            EducationDropDown.DataValueField = "whcdm";
            EducationDropDown.DataBind();
            EducationDropDown.Items.Insert(0,new ListItem("--未选择--",""));

            //学位
            DegreeDropDown.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from dm_zgxw");
            DegreeDropDown.DataTextField = "xw";
            DegreeDropDown.DataValueField = "xwm";
            DegreeDropDown.DataBind();
            DegreeDropDown.Items.Insert(0,new ListItem("--未选择--",""));

            //毕业院校
            GraduateSchoolDropDown.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, "select yxmc,yxdm from dm_gdyxdw order by yxdm");
            GraduateSchoolDropDown.DataTextField = "yxmc";
            GraduateSchoolDropDown.DataValueField = "yxdm";
            GraduateSchoolDropDown.DataBind();
            GraduateSchoolDropDown.Items.Insert(0,new ListItem("--未选择--",""));

            //授学位单位
            DegreeUnitDropDown.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, "select yxmc,yxdm from dm_gdyxdw order by yxdm");
            DegreeUnitDropDown.DataTextField = "yxmc";
            DegreeUnitDropDown.DataValueField = "yxdm";
            DegreeUnitDropDown.DataBind();
            DegreeUnitDropDown.Items.Insert(0,new ListItem("--未选择--",""));

        }
        #endregion

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // Handlers are attached by InitializeComponent before base.OnInit, so Page_Load is
            // already subscribed when Load fires.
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
        }
        #endregion
        #region 保存
        private void cmdAdd_Click(object sender, System.EventArgs e)
        {
            //判断手机是否输入
            if (PageCtrl.ExecuteScalar(" select isnull(xxdm,0) from syspara ") == "10488" && MobileBox.Text == "")
            {
                // The save stops when the syspara value equals "10488" and the mobile box is
                // empty. For any other value, an empty mobile number is accepted.
                PageCtrl.ShowMessage(this.Page, "手机号码请输入");
                return;
            }

            // Every field is taken straight from its control with no checks here. Dates go in as
            // the editors' text, and drop-downs left on a placeholder give an empty string.
            LogicLayer.PY_RKJSDetails Info = new LogicLayer.PY_RKJSDetails();
            Info.JSBH=this.TeacherCodeBox.Text;
            Info.JSXM=this.TeacherNameBox.Text;
            Info.XBM=this.GenderDropDown.SelectedValue;
            Info.ZWBM=this.PositionDropDown.SelectedValue;
            Info.ZCBM=this.TitleDropDown.SelectedValue;
            Info.GRJJ=this.PersonalResumeBox.Text;
            Info.YXSH=this.drossyx.SelectedValue;
            Info.CSRQ=this.BirthDateEdit.Text;
            Info.EMAIL=this.EmailBox.Text;
            Info.BYZY=this.GraduateMajorBox.Text;
            Info.BYXX=this.GraduateSchoolDropDown.SelectedValue;
            Info.BYRQ=this.GraduationDateEdit.Text;
            Info.MZM=this.EthnicityDropDown.SelectedValue;
            Info.XLBM=this.EducationDropDown.SelectedValue;
            Info.XWBM=this.DegreeDropDown.SelectedValue;
            Info.ZZMMM=this.PoliticalStatusDropDown.SelectedValue;
            Info.jg=this.NativePlaceBox.Text;
            Info.gzdw=this.WorkUnitBox.Text;
            Info.sxwdw=this.DegreeUnitDropDown.SelectedValue;
            Info.sxwsj=this.DegreeDateEdit.Text;
            Info.gzdh=this.WorkPhoneBox.Text;
            Info.fgzdh=this.WorkFaxBox.Text;
            Info.sfzh=this.IdNumberBox.Text;
            Info.sjhm=this.MobileBox.Text;
            Info.hzcsj=this.TitleDateEdit.Text;
            Info.sfjzjs=this.QualificationDropDown.SelectedValue;
            try
            {
                // Update runs only for a non-empty session id. With an empty id nothing is
                // written, but the success message below still appears.
                if(Session["Gmis_LoginUserId"].ToString()!="")
                {
                    rkjs.Update(Info);
                    //维护jsbh_dsbh
                    SqlParameter[] parms = new SqlParameter[2];
                    parms[0] = new SqlParameter("@jsbh", this.TeacherCodeBox.Text);
                    parms[1] = new SqlParameter("@dsbh", TutorCodeBox.Text);
                    // The parameterised delete and insert replace any jsbh_dsbh rows for the
                    // teacher code with a single row, even when the tutor box is empty. This batch
                    // runs after rkjs.Update as a separate call, so if it throws, that Update has
                    // already run.
                    SqlData.ExecuteNonQuery(DbConfig.GetSetting(),CommandType.Text, "delete from jsbh_dsbh where jsbh=@jsbh"
                        + "   insert into jsbh_dsbh values(@jsbh,@dsbh)", parms);
                }
                
            }
            catch(Exception ex)
            {
                // The error text is put into an alert script written directly into the response,
                // and the return keeps the success message from showing.
                Response.Write("<script language=javascript>alert('保存出错!" + ts.StringToAlert(ex.Message) + "');</script>");
                return;
            }
            PageCtrl.ShowMessage(this,"保存成功!");
        }
        #endregion
    }
}
