/*
 * Drives a form that creates or edits one tutor record. On the first request it fills the
 * drop-downs from lookup tables. If the query string carries an id, it then loads that record
 * through the shared RecordDao and selects the matching list items. Saving copies every control
 * into a new details object, turns the three major lists' zydm values into jwzydm through py_zy,
 * and calls Update or Add depending on whether id is present. A separate statement then writes
 * cszym2. The photo link saves an upload as a .jpg named after the tutor number, and the exit
 * button only redirects. BindDrop must run before the selection loops, because they search the
 * items it has just bound.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
namespace Gmis.DisciplineBuild.TutorInfo
{
	/// <summary>
	/// 导师基本信息编辑页面。
	/// </summary>
	public class TutorInfoPage : PageBase
	{
		#region 服务器控件声明

		/// <summary>
		/// 必填内容检验
		/// </summary>
		protected System.Web.UI.WebControls.TextBox TutorNumber;

		protected System.Web.UI.WebControls.RequiredFieldValidator txtDSBHErr;

		/// <summary>
		/// 必填内容检验
		/// </summary>
		protected System.Web.UI.WebControls.TextBox TutorName;

		protected System.Web.UI.WebControls.RequiredFieldValidator txtDSXMErr;

		protected System.Web.UI.WebControls.Image imgPhoto;
		protected System.Web.UI.WebControls.LinkButton LinkButton1;
		protected System.Web.UI.WebControls.DropDownList txtYXSH;
		protected System.Web.UI.WebControls.DropDownList GenderCode;
		protected System.Web.UI.WebControls.TextBox MobileNumber;
		protected System.Web.UI.WebControls.TextBox IdCardNumber;
		protected System.Web.UI.WebControls.DropDownList PositionCode;
		protected System.Web.UI.WebControls.DropDownList TitleCode;
		protected System.Web.UI.WebControls.TextBox WorkStartDate;
		protected System.Web.UI.WebControls.TextBox txtJG;
		protected System.Web.UI.WebControls.TextBox WorkPhoneNumber;
		protected System.Web.UI.WebControls.TextBox HomePhoneNumber;
		protected System.Web.UI.WebControls.TextBox txtEMAIL;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
		protected System.Web.UI.WebControls.DropDownList PoliticalStatusCode;
		protected System.Web.UI.WebControls.DropDownList EthnicityCode;
		protected System.Web.UI.WebControls.DropDownList FirstMajorCode;
		protected System.Web.UI.WebControls.DropDownList SecondMajorCode;
		protected System.Web.UI.WebControls.TextBox BachelorSchool;
		protected System.Web.UI.WebControls.DropDownList MajorName;
		protected System.Web.UI.WebControls.DropDownList DegreeCode;
		protected System.Web.UI.WebControls.TextBox MasterSchool;
		protected System.Web.UI.WebControls.DropDownList TutorCategoryCode;
		protected System.Web.UI.WebControls.TextBox SupervisorAppointmentDate;
		protected System.Web.UI.WebControls.TextBox SupervisorStartDate;
		protected System.Web.UI.WebControls.TextBox MasterQualifyDate;
		protected System.Web.UI.WebControls.TextBox DoctorQualifyDate;
		protected System.Web.UI.WebControls.CheckBox txtSFCY;
		protected System.Web.UI.WebControls.DropDownList txtSFYS;
		protected System.Web.UI.WebControls.TextBox ResearchDisciplineCode;
		protected System.Web.UI.WebControls.TextBox Remarks;
		protected System.Web.UI.WebControls.ImageButton Imagebutton1;
		protected System.Web.UI.WebControls.ImageButton cmdSaveExi;
		protected System.Web.UI.WebControls.ImageButton cmdExit;
		protected System.Web.UI.WebControls.ValidationSummary valSum;
		protected System.Web.UI.HtmlControls.HtmlInputFile file1;
		protected HTMLEditor ContentEditor;
		protected System.Web.UI.WebControls.DropDownList ResearchDisciplineList;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit BirthDate;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit BachelorGraduationTime;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit MasterGraduationTime;
		protected System.Web.UI.WebControls.TextBox ResearchDirection;
		protected System.Web.UI.WebControls.TextBox AcademicAchievements;
		protected System.Web.UI.WebControls.DropDownList EducationLevelCode;
		protected System.Web.UI.WebControls.DropDownList ThirdMajorCode;
		protected System.Web.UI.WebControls.DropDownList PoliticalInfoList;
	
		#endregion
		/// <summary>
		/// One data-access instance, used by Page_Load for the details lookup, by BindDrop for
		/// every lookup list and by SaveInfo for Add and Update; ASP.NET builds a new page object
		/// per request, so each request gets its own instance.
		/// </summary>
		private  LogicLayer.RecordDao _xkdsxx=new LogicLayer.RecordDao();

		/// <summary>
		/// Doubles every single quote so the value can sit inside a '...' SQL literal, for example
		/// O'Neil becomes O''Neil; a null value becomes an empty string instead of throwing.
		/// </summary>
		private static string SqlText(string value)
		{
			return value == null ? "" : value.Replace("'", "''");
		}

		/// <summary>
		/// Builds the full path of number + ".jpg" inside dsphoto and throws ArgumentException
		/// unless that file's directory is exactly the folder. The folder gets a trailing separator
		/// so both sides compare in the same form, and case is ignored. A number such as "a/b"
		/// resolves to dsphoto/a/ and a number such as "../x" resolves to the parent folder, so
		/// both throw.
		/// </summary>
		private string PhotoPath(string number)
		{
			string folder = System.IO.Path.GetFullPath(Server.MapPath("../../dsphoto/"));
			if (!folder.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
				folder += System.IO.Path.DirectorySeparatorChar;
			string path = System.IO.Path.GetFullPath(System.IO.Path.Combine(folder, number + ".jpg"));
			string dir = System.IO.Path.GetDirectoryName(path) + System.IO.Path.DirectorySeparatorChar;
			if (!string.Equals(dir, folder, StringComparison.OrdinalIgnoreCase))
				throw new ArgumentException("导师编号不能用作文件名。");
			return path;
		}

		/// <summary>
		/// All work happens only on the first request; on postbacks the controls keep the values
		/// the user posted, which the save and upload handlers then read, and no rebinding resets
		/// them.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{

			if(!Page.IsPostBack)
			{
                PageCtrl.EnterCtrl(this, ts.IsNull(Request.QueryString["Action"], "").ToString());
		        //绑定下拉列表
				BindDrop();

                //绑定数据，权限
                if (ts.IsNull(Request.QueryString["id"], "").ToString() != "")
                {
                    // The id query value chooses the record to load; its presence also makes
                    // SaveInfo call Update instead of Add, which is why the number box is made
                    // read-only here: the cszym2 update in SaveInfo is keyed by that box's text.
                    LogicLayer.XK_DSXXDetails xkdsxxDetail = _xkdsxx.GetDetailsk(ts.IsNull(Request.QueryString["id"], "").ToString());
					
					TutorNumber.Text=xkdsxxDetail.DSBH;
                    TutorNumber.ReadOnly = true;
					TutorName.Text=xkdsxxDetail.DSXM;

                    // Each selection loop marks every item whose value equals the stored code;
                    // when nothing matches, no item is marked and the list shows its first item,
                    // which is the empty-valued placeholder for lists that have one. Lookup values
                    // must be unique, since a DropDownList refuses to render with two selected
                    // items.
                    for (int i = 0; i < txtYXSH.Items.Count; i++)
                        if (txtYXSH.Items[i].Value == xkdsxxDetail.YXSH)
                            txtYXSH.Items[i].Selected = true;

                    for (int i = 0; i < GenderCode.Items.Count; i++)
                        if (GenderCode.Items[i].Value == xkdsxxDetail.XBM)
                            GenderCode.Items[i].Selected = true;

					IdCardNumber.Text=xkdsxxDetail.SFZ;

					MobileNumber.Text=xkdsxxDetail.YDDH;

                    for (int i = 0; i < TitleCode.Items.Count; i++)
                        if (TitleCode.Items[i].Value == xkdsxxDetail.JSZCM)
                            TitleCode.Items[i].Selected = true;

                    for (int i = 0; i < PositionCode.Items.Count; i++)
                        if (PositionCode.Items[i].Value == xkdsxxDetail.GZZWM)
                            PositionCode.Items[i].Selected = true;

					txtJG.Text=xkdsxxDetail.JG;

                    for (int i = 0; i < PoliticalStatusCode.Items.Count; i++)
                        if (PoliticalStatusCode.Items[i].Value == xkdsxxDetail.ZZMMM)
                            PoliticalStatusCode.Items[i].Selected = true;

                    for (int i = 0; i < EthnicityCode.Items.Count; i++)
                        if (EthnicityCode.Items[i].Value == xkdsxxDetail.MZM)
                            EthnicityCode.Items[i].Selected = true;


					BirthDate.Text=xkdsxxDetail.CSRQ;


                    // The stored jwzydm is mapped back to its py_zy.zydm, the lists' value; a code no
                    // longer in py_zy yields "" and selects the "--请选择--" item.
                    string dm = ts.IsNull(GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(), CommandType.Text, "select zydm from py_zy where jwzydm='" + SqlText(xkdsxxDetail.CSZYM) + "'"), "").ToString();
                    for (int i = 0; i < FirstMajorCode.Items.Count; i++)
                        if (FirstMajorCode.Items[i].Value == dm)
                            FirstMajorCode.Items[i].Selected = true;

                    string dm1 = ts.IsNull(GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(), CommandType.Text, "select zydm from py_zy where jwzydm='" + SqlText(xkdsxxDetail.CSZYM1) + "'"), "").ToString();
                    for (int i = 0; i < SecondMajorCode.Items.Count; i++)
                        if (SecondMajorCode.Items[i].Value == dm1)
                            SecondMajorCode.Items[i].Selected = true;

                    // The third major is not taken from the details object; it is read from
                    // xk_dsxx.cszym2 for this tutor number, the column SaveInfo writes with its
                    // own update statement, and is then mapped to zydm like the other two.
                    string dm2 = ts.IsNull(GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(), CommandType.Text, "select zydm from py_zy where jwzydm in (select cszym2 from xk_dsxx where dsbh='" + SqlText(xkdsxxDetail.DSBH) + "' )"), "").ToString();
                    for (int i = 0; i < ThirdMajorCode.Items.Count; i++)
                        if (ThirdMajorCode.Items[i].Value == dm2)
                            ThirdMajorCode.Items[i].Selected = true;

					WorkPhoneNumber.Text=xkdsxxDetail.DWDH;

					HomePhoneNumber.Text=xkdsxxDetail.ZZDH;

					txtEMAIL.Text=xkdsxxDetail.EMAIL;

                    for (int i = 0; i < EducationLevelCode.Items.Count; i++)
                        if (EducationLevelCode.Items[i].Value == xkdsxxDetail.WHCDM)
                            EducationLevelCode.Items[i].Selected = true;

                    for (int i = 0; i < DegreeCode.Items.Count; i++)
                        if (DegreeCode.Items[i].Value == xkdsxxDetail.XWM)
                            DegreeCode.Items[i].Selected = true;

					MasterSchool.Text=xkdsxxDetail.HXWYX;

					MasterGraduationTime.Text=xkdsxxDetail.HXWSJ;

					BachelorSchool.Text=xkdsxxDetail.HXLYX;

					BachelorGraduationTime.Text=xkdsxxDetail.HXLSJ;

                    for (int i = 0; i < MajorName.Items.Count; i++)
                        if (MajorName.Items[i].Value == xkdsxxDetail.SXZY)
                            MajorName.Items[i].Selected = true;

					WorkStartDate.Text=xkdsxxDetail.SGZNY;

                    for (int i = 0; i < TutorCategoryCode.Items.Count; i++)
						if (TutorCategoryCode.Items[i].Value==xkdsxxDetail.DSLBM)
							TutorCategoryCode.Items[i].Selected=true;

					SupervisorStartDate.Text=xkdsxxDetail.PZSDNY;

					SupervisorAppointmentDate.Text=xkdsxxDetail.PZBDNY;

					MasterQualifyDate.Text=xkdsxxDetail.ZDSSQSNY;

					DoctorQualifyDate.Text=xkdsxxDetail.ZDBSQSNY;
			
		 
					
                    for (int i = 0; i < PoliticalInfoList.Items.Count; i++)
                        if (PoliticalInfoList.Items[i].Value == xkdsxxDetail.ZGXX)
                            PoliticalInfoList.Items[i].Selected = true;
					
                    for (int i = 0; i < txtSFYS.Items.Count; i++)
						if (txtSFYS.Items[i].Value==xkdsxxDetail.SFYS)
							txtSFYS.Items[i].Selected=true;

                    // Only the exact string "1" ticks the box; "0", null or any other value leaves
                    // it clear, and SaveInfo writes back "1" or "0".
                    if (xkdsxxDetail.SFCY == "1")
                        txtSFCY.Checked = true;
                    else
                        txtSFCY.Checked = false;

                    for (int i = 0; i < ResearchDisciplineList.Items.Count; i++)
                        if (ResearchDisciplineList.Items[i].Value == xkdsxxDetail.YJXKDM)
                            ResearchDisciplineList.Items[i].Selected = true;
					ResearchDirection.Text=xkdsxxDetail.yjfx;

					Remarks.Text=xkdsxxDetail.BZ;

					AcademicAchievements.Text=xkdsxxDetail.xsjz;
                    ContentEditor.Text = xkdsxxDetail.dsjl;
                    // The photo is shown only when a file named after the stored number exists in
                    // dsphoto; otherwise imgPhoto keeps whatever ImageUrl the markup gave it.
                    if (System.IO.File.Exists(Server.MapPath("../../dsphoto/" + xkdsxxDetail.DSBH + ".jpg")))
                        imgPhoto.ImageUrl = "../../dsphoto/" + xkdsxxDetail.DSBH + ".jpg";

                }
                else
                {
                    // Without an id the page is creating a record, so the number and name boxes
                    // are made editable and lose their CSS class; the number typed here becomes
                    // the key used by Add, the cszym2 update and the photo file name.
                    TutorNumber.CssClass = "";
                    TutorNumber.ReadOnly = false;
                    
                    TutorName.CssClass = "";
                    TutorName.ReadOnly = false; 
                
                }
            }
		}

		/// <summary>
		/// 绑定下拉菜单
		/// </summary>
		private void BindDrop()
		{
			//性别代码表
			DataView dvxb= _xkdsxx.GetXbList().Tables[0].DefaultView;
			// Every lookup follows one pattern: take the first table's DataView, name the text and
			// value columns, DataBind, and for some lists insert an empty-valued placeholder.
			// Gender, ethnicity, political status and txtSFYS get no placeholder, so a new record
			// defaults to their first real entry.
			GenderCode.DataSource=dvxb;
			GenderCode.DataTextField = "lb";
			GenderCode.DataValueField ="lbm";
			GenderCode.DataBind();

			//院系代码表
			DataView dvyxsh= _xkdsxx.GetSzyList().Tables[0].DefaultView;
			txtYXSH.DataSource=dvyxsh;
			txtYXSH.DataTextField = "lb";
            txtYXSH.DataValueField = "lbm";
			txtYXSH.DataBind();
			// The placeholder is inserted after DataBind because DataBind replaces the item
			// collection, which would drop an item added earlier; at index 0 it is the item shown
			// when nothing else is selected.
			txtYXSH.Items.Insert(0,new ListItem("--请选择--",""));

			//教师职称代码表
			DataView dvzc= _xkdsxx.GetZcList().Tables[0].DefaultView;
			TitleCode.DataSource=dvzc;
			TitleCode.DataTextField = "lb";
            TitleCode.DataValueField = "lbm";
			TitleCode.DataBind();
			TitleCode.Items.Insert(0,new ListItem("--请选择--",""));

			//岗位职务代码表
			DataView dvzw= _xkdsxx.GetZwList().Tables[0].DefaultView;
			PositionCode.DataSource=dvzw;
			PositionCode.DataTextField = "lb";
			PositionCode.DataValueField ="lbm";
			PositionCode.DataBind();
			PositionCode.Items.Insert(0,new ListItem("--请选择--",""));

			//民族代码表
			DataView dvmz= _xkdsxx.GetMzList().Tables[0].DefaultView;
			EthnicityCode.DataSource=dvmz;
			EthnicityCode.DataTextField = "lb";
			EthnicityCode.DataValueField ="lbm";
			EthnicityCode.DataBind();

			//政治面貌代码表
			DataView dvzz= _xkdsxx.GetZzmmList().Tables[0].DefaultView;
			PoliticalStatusCode.DataSource=dvzz;
			PoliticalStatusCode.DataTextField = "lb";
			PoliticalStatusCode.DataValueField ="lbm";
			PoliticalStatusCode.DataBind();

			//从事专业代码
			DataView dvcszy= _xkdsxx.GetCszyList().Tables[0].DefaultView;
			FirstMajorCode.DataSource=dvcszy;
			FirstMajorCode.DataTextField = "lb";
			FirstMajorCode.DataValueField ="lbm";
			FirstMajorCode.DataBind();
            FirstMajorCode.Items.Insert(0, new ListItem("--请选择--", ""));

			//从事专业代码
            DataView dvcszy1 = _xkdsxx.GetCszyList().Tables[0].DefaultView;
            SecondMajorCode.DataSource = dvcszy1;
            SecondMajorCode.DataTextField = "lb";
            SecondMajorCode.DataValueField = "lbm";
            SecondMajorCode.DataBind();
            SecondMajorCode.Items.Insert(0, new ListItem("--请选择--", ""));

            //从事专业代码
            DataView dvcszy2 = _xkdsxx.GetCszyList().Tables[0].DefaultView;
            ThirdMajorCode.DataSource = dvcszy2;
            ThirdMajorCode.DataTextField = "lb";
            ThirdMajorCode.DataValueField = "lbm";
            ThirdMajorCode.DataBind();
            ThirdMajorCode.Items.Insert(0, new ListItem("--请选择--", ""));


			//文化程度代码表
			DataView dvwhcd= _xkdsxx.GetWhcd().Tables[0].DefaultView;
			EducationLevelCode.DataSource=dvwhcd;
			EducationLevelCode.DataTextField = "whcd";
			EducationLevelCode.DataValueField ="whcdm";
			EducationLevelCode.DataBind();
			EducationLevelCode.Items.Insert(0,new ListItem("--请选择--",""));

			//学位代码表
			DataView dvxw= _xkdsxx.GetXwList().Tables[0].DefaultView;
			DegreeCode.DataSource=dvxw;
			DegreeCode.DataTextField = "lb";
			DegreeCode.DataValueField ="lbm";
			DegreeCode.DataBind();
			DegreeCode.Items.Insert(0,new ListItem("--请选择--",""));

			//授学专业
			DataView dvzy= _xkdsxx.GetzyList().Tables[0].DefaultView;
			// Text and value are both jwzymc, so SXZY stores and matches the displayed major name
			// itself rather than a code.
			MajorName.DataSource=dvzy;
			MajorName.DataTextField = "jwzymc";
			MajorName.DataValueField ="jwzymc";
			MajorName.DataBind();
			MajorName.Items.Insert(0,new ListItem("--请选择--",""));

			//导师类别表
			DataView dvdslb= _xkdsxx.GetDslbList().Tables[0].DefaultView;
			TutorCategoryCode.DataSource=dvdslb;
			TutorCategoryCode.DataTextField = "dslb";
			TutorCategoryCode.DataValueField = "dslbm";
			TutorCategoryCode.DataBind();
			TutorCategoryCode.Items.Insert(0,new ListItem("--请选择--",""));

			//是否允许代码表
			DataView dvys= _xkdsxx.GetYesOrNoList().Tables[0].DefaultView;
			txtSFYS.DataSource=dvys;
			txtSFYS.DataTextField = "lb";
			txtSFYS.DataValueField ="lbm";
			txtSFYS.DataBind();

            // The query builds the display text as code, space, name, for example a code 0812
            // shows as "0812 " followed by its name, ordered by code; the value is xkdm alone,
            // which is what Page_Load compares with YJXKDM.
            ResearchDisciplineList.DataSource = GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(), CommandType.Text, "select xkdm+' '+xkmc as xkmc,xkdm from xk_yjxk order by xkdm").Tables[0].DefaultView;
			ResearchDisciplineList.DataTextField="xkmc";
			ResearchDisciplineList.DataValueField="xkdm";
			ResearchDisciplineList.DataBind();
			ResearchDisciplineList.Items.Insert(0,new ListItem("--请选择--",""));
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent attaches all four click handlers and Page_Load; without this call
		/// none of the handlers in this class would run.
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
			this.Imagebutton1.Click += new System.Web.UI.ImageClickEventHandler(this.Imagebutton1_Click);
			this.cmdSaveExi.Click += new System.Web.UI.ImageClickEventHandler(this.cmdSaveExi_Click);
			this.cmdExit.Click += new System.Web.UI.ImageClickEventHandler(this.cmdExit_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		
		#endregion

        private void Imagebutton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Save without leaving: an edited record stays on this page, while a new record is
            // reloaded through this page with its id so later saves go through Update.
            SaveInfo("");
        }

        private void cmdSaveExi_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Save and leave: after a successful write the user is sent to returnUrl under
            // /Enrollment/.
            SaveInfo("exit");

        }

        #region  保存记录

        /// <summary>
        /// 保存记录
        /// </summary>
        private void SaveInfo(string action)
        {
                 // A new details object is filled from the controls on every save; columns with no
                 // control on this page, such as GBM, SFZG, SXM and the count fields like ZDSSSS,
                 // are given fixed "0" or "" values.
                 LogicLayer. XK_DSXXDetails xkdsxx=new LogicLayer.XK_DSXXDetails();

				xkdsxx.DSBH=TutorNumber.Text;
			
				xkdsxx.DSXM=TutorName.Text;
			
				xkdsxx.YXSH=txtYXSH.SelectedValue;
			
				xkdsxx.XBM=GenderCode.SelectedValue;
			
				xkdsxx.SFZ=IdCardNumber.Text;
			
				xkdsxx.YDDH=MobileNumber.Text;
			
				xkdsxx.JSZCM=TitleCode.SelectedValue;
			
				xkdsxx.GZZWM=PositionCode.SelectedValue;
			
				xkdsxx.GBM="0";
			
				xkdsxx.JG=txtJG.Text;
			
				xkdsxx.ZZMMM=PoliticalStatusCode.SelectedValue;
			
				xkdsxx.MZM=EthnicityCode.SelectedValue;
			
				xkdsxx.CSRQ=BirthDate.Text;
				// On save the lists' values are matched on py_zy.zydm and turned into jwzydm,
				// while loading maps the stored jwzydm back to zydm; a value with no zydm row saves as "".
				string DMCSZYM = ts.IsNull(GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(), CommandType.Text, "select jwzydm from py_zy where zydm='" + SqlText(FirstMajorCode.SelectedValue) + "'"), "").ToString();
				string DMCSZYM1 = ts.IsNull(GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(), CommandType.Text, "select jwzydm from py_zy where zydm='" + SqlText(SecondMajorCode.SelectedValue) + "'"), "").ToString();
				string DMCSZYM2 = ts.IsNull(GmisData.SqlData.ExecuteScalar(GmisData.DbConfig.GetSetting(), CommandType.Text, "select jwzydm from py_zy where zydm='" + SqlText(ThirdMajorCode.SelectedValue) + "'"), "").ToString();

                // Only the first two translated majors go into the details object; DMCSZYM2 is
                // written later by a separate update on xk_dsxx.
                xkdsxx.CSZYM = DMCSZYM;
                xkdsxx.CSZYM1 = DMCSZYM1;
				xkdsxx.DWDH=WorkPhoneNumber.Text;
			
				xkdsxx.ZZDH=HomePhoneNumber.Text;
			
				xkdsxx.EMAIL=txtEMAIL.Text;
			
				xkdsxx.WHCDM=EducationLevelCode.SelectedValue;
			
				xkdsxx.XWM=DegreeCode.SelectedValue;
			
				xkdsxx.HXWYX=MasterSchool.Text;
			
				xkdsxx.HXWSJ=MasterGraduationTime.Text;
			
				xkdsxx.HXLYX=BachelorSchool.Text;
			
				xkdsxx.HXLSJ=BachelorGraduationTime.Text;
			
				xkdsxx.SXZY=MajorName.SelectedValue;
			
				xkdsxx.SGZNY=WorkStartDate.Text;
			
				xkdsxx.DSLBM=TutorCategoryCode.SelectedValue;
			
				xkdsxx.PZSDNY=SupervisorStartDate.Text;
			
				xkdsxx.PZBDNY=SupervisorAppointmentDate.Text;
			
				xkdsxx.ZDSSQSNY=MasterQualifyDate.Text;
			
				xkdsxx.ZDBSQSNY=DoctorQualifyDate.Text;
			
			    xkdsxx.ZGXX=PoliticalInfoList.SelectedValue;
			
				xkdsxx.SFZG="0";
			
				xkdsxx.SFYS=txtSFYS.SelectedValue;
			
				xkdsxx.SXM="";
			
				xkdsxx.ZDSSSS="0";
			
				xkdsxx.SSYHXWS="0";
			
				xkdsxx.ZDBSSS="0";
			
				xkdsxx.BSYHXWS="0";
			
				xkdsxx.ZXSSS="0";
			
				xkdsxx.ZXBSS="0";
			
				if(txtSFCY.Checked)
					xkdsxx.SFCY="1";
				else
					xkdsxx.SFCY="0";
			
				xkdsxx.XKDTR="0";
			
				xkdsxx.YJXKDM=ResearchDisciplineList.SelectedValue;
			
				xkdsxx.HJQK="0";

				xkdsxx.xsjz=AcademicAchievements.Text;
			
				xkdsxx.BZ=Remarks.Text;
			
				// zydm takes the first major list's raw zydm value, while CSZYM above holds its
				// jwzydm translation, so both forms of the first major are stored.
				xkdsxx.zydm=FirstMajorCode.SelectedValue;
			
				xkdsxx.yjfx=ResearchDirection.Text;

                xkdsxx.dsjl = ContentEditor.Text;
			
				// Tutor category is the one field checked here: the placeholder value "" stops the
				// save with a message and nothing is written; other required fields rely on the
				// page's validators.
				if (TutorCategoryCode.SelectedValue == "")
					PageCtrl.ShowMessage(this,"请选择导师类别!");
				else 
				{					

                    try
                    {
                        string sql = "";
                        // The id query value, not the state of the form, decides between Update
                        // and Add. Both paths then run the cszym2 update keyed by the number box,
                        // so it reaches a row only if that number matches the record just written.
                        if (ts.IsNull(Request.QueryString["id"], "").ToString() != "")
                        {
                            _xkdsxx.Update(xkdsxx);
                            sql = " update xk_dsxx set cszym2='" + SqlText(DMCSZYM2) + "'  where dsbh='" + SqlText(TutorNumber.Text) + "' ";
                            GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(), CommandType.Text, sql);
                            if (action == "exit")
                                Response.Redirect(UrlBase + "/Enrollment/" + ts.IsNull(Request.QueryString["returnUrl"], "").ToString(), true);
                        }
                        else
                        {

                            _xkdsxx.Add(xkdsxx);
                            sql = " update xk_dsxx set cszym2='" + SqlText(DMCSZYM2) + "'  where dsbh='" + SqlText(TutorNumber.Text) + "' ";
                            GmisData.SqlData.ExecuteNonQuery(GmisData.DbConfig.GetSetting(), CommandType.Text, sql);
                            // After adding, the page is reloaded with the new number as id, so the
                            // next load shows the saved record with the number locked and the next
                            // save goes through Update.
                            if (action == "exit")
                                Response.Redirect(UrlBase + "/Enrollment/" + ts.IsNull(Request.QueryString["returnUrl"], "").ToString(), true);
                            else
                                Response.Redirect("ssdsjbxx.aspx?id=" + TutorNumber.Text);
                        }
                    }
                    catch (Exception sqlerr)
                    {
                        // Any exception from the writes is shown as a browser alert and the page
                        // stays as posted; nothing here undoes a write that completed before the
                        // failure, such as an Add followed by a failing cszym2 update.
                        Response.Write("<script language=javascript>alert('保存出错!" + ts.StringToAlert(sqlerr.Message) + "');</script>");
                    }

				}
        }
        #endregion

        #region 退出
        /// <summary>
        /// Leaving saves nothing; whatever is typed in the form is discarded.
        /// </summary>
        private void cmdExit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Without returnUrl the page goes to the site root; with one it goes under /Enrollment/.
            if (Request.QueryString["returnUrl"] == null)
                Response.Redirect(UrlBase + "", true);
            else
                Response.Redirect(UrlBase + "/Enrollment/" + ts.IsNull(Request.QueryString["returnUrl"], "").ToString(), true);
        }
        #endregion
         
         
        //上传照片
		private void LinkButton1_Click(object sender, System.EventArgs e)
		{

			// The tutor number names the photo file, so an upload is refused until one is entered;
			// a number of only spaces counts as empty because it is trimmed first.
			if (TutorNumber.Text.Trim()=="")
				PageCtrl.ShowMessage(this,"必须先输入导师编号!");
			else
			{
				try
				{
					// The trimmed number goes through PhotoPath, so a number that resolves outside
					// dsphoto throws before anything is written. That error, or a failure in
					// SaveAs, lands in the catch below and shows one generic message. The upload
					// is always stored as number.jpg whatever its content.
					file1.PostedFile.SaveAs(PhotoPath(TutorNumber.Text.Trim()));
					// Points the image at the newly saved file so the photo shows on this same
					// postback without a reload.
					imgPhoto.ImageUrl="../../dsphoto/"+TutorNumber.Text+".jpg";
 
				}
				catch
				{
					PageCtrl.ShowMessage(this,"上传失败!请注意上传文件类型!");
				}
			}
		}
	}
}
