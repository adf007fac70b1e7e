/*
 * Shows one student's degree application as a read-only page, selected by the "xh" query-string
 * value. On the first request, Page_Load calls BindDrop to fill every lookup list, then loads the
 * student's record and puts its fields into labels, text boxes and list selections. It also reads
 * the institution code and name, the supervisor name and a flag derived from the major code.
 * Thesis and achievement figures come from the first row returned by a stored procedure. The exit
 * link sends a script that closes the browser window.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using Nsoft.Common;
using GmisData;
using LogicLayer;
namespace Gmis.Degree
{
	/// <summary>
	/// Code-behind for the degree application view page. All controls are protected fields so the
	/// markup's server controls bind to them by name.
	/// </summary>
	public class DegreeApplicationView :PageBase
	{
		protected System.Web.UI.WebControls.Label StudentNo;
		protected System.Web.UI.WebControls.Label StudentName;
		protected System.Web.UI.WebControls.Label IdCardNumber;
		protected System.Web.UI.WebControls.DropDownList EthnicGroupList;
		protected System.Web.UI.WebControls.DropDownList CountryList;
		protected System.Web.UI.WebControls.Label BirthDate;
		protected System.Web.UI.WebControls.Label NativePlace;
		protected System.Web.UI.WebControls.DropDownList AdmissionCategoryList;
		protected System.Web.UI.WebControls.DropDownList StudyModeList;
		protected System.Web.UI.WebControls.Label EnrollmentMonth;
		protected System.Web.UI.WebControls.Label GraduationMonth;
		protected System.Web.UI.WebControls.Label DegreeCertificateNo;
		protected System.Web.UI.WebControls.Label ThesisTitle;
		protected System.Web.UI.WebControls.Label DomesticJournalPaperCount;
		protected System.Web.UI.WebControls.Label ForeignJournalPaperCount;
		protected System.Web.UI.WebControls.Label DomesticConferencePaperCount;
		protected System.Web.UI.WebControls.Label InternationalConferencePaperCount;
		protected System.Web.UI.WebControls.Label lblsci;
		protected System.Web.UI.WebControls.Label lblei;
		protected System.Web.UI.WebControls.Label lblistp;
		protected System.Web.UI.WebControls.Label NationalFirstPrizeCount;
		protected System.Web.UI.WebControls.Label NationalSecondPrizeCount;
		protected System.Web.UI.WebControls.Label NationalThirdPrizeCount;
		protected System.Web.UI.WebControls.Label NationalFourthPrizeCount;
		protected System.Web.UI.WebControls.Label ProvincialThirdPrizeCount;
		protected System.Web.UI.WebControls.Label ProvincialSecondPrizeCount;
		protected System.Web.UI.WebControls.Label ProvincialFirstPrizeCount;
		protected System.Web.UI.WebControls.DropDownList PoliticalStatusList;
		protected System.Web.UI.WebControls.DropDownList EducationLevelList;
		protected System.Web.UI.WebControls.DropDownList UndergraduateDisciplineCatalogList;
		protected System.Web.UI.WebControls.DropDownList AwardingUnitList;
		protected System.Web.UI.WebControls.TextBox UndergraduateMajor;
		protected System.Web.UI.WebControls.DropDownList AwardedMajorList;
		protected System.Web.UI.WebControls.Label Gender;
		protected System.Web.UI.WebControls.DropDownList AffiliationTypeList;
		protected System.Web.UI.WebControls.Label lbltitle;
		protected System.Web.UI.WebControls.DropDownList UndergraduateCollegeList;
		protected System.Web.UI.WebControls.DropDownList GraduateCollegeList;
		protected System.Web.UI.WebControls.DropDownList AwardingInstitutionList;
		protected System.Web.UI.WebControls.TextBox DegreeAwardMonth;
		protected System.Web.UI.WebControls.Label AffiliatedInstitutionName;
		protected System.Web.UI.WebControls.Label AffiliatedInstitutionCode;
		protected System.Web.UI.WebControls.CheckBox GraduateDisciplineCheck;
		protected System.Web.UI.WebControls.DropDownList ReportedMajorList;
		protected System.Web.UI.WebControls.Label DegreeNo;
		protected System.Web.UI.WebControls.Label ThesisPageCount;
		protected System.Web.UI.WebControls.Label ThesisWordCount;
		protected System.Web.UI.WebControls.Label ThesisSignDate;
		protected System.Web.UI.WebControls.DropDownList ThesisSourceSystemList;
		protected System.Web.UI.WebControls.Label DefenseDate;
		protected System.Web.UI.WebControls.DropDownList ThesisTypeList;
		protected System.Web.UI.WebControls.Label AchievementTotal;
		protected System.Web.UI.WebControls.Label Remarks;
		protected System.Web.UI.WebControls.Label SupervisorName;
		protected System.Web.UI.WebControls.TextBox ReportDate;
		protected System.Web.UI.WebControls.DropDownList AwardedDisciplineCatalogList;
		protected System.Web.UI.WebControls.LinkButton linkExit;
		
	
		protected System.Web.UI.WebControls.ValidationSummary valSum;
		
		/// <summary>
		/// Runs on every request but does its work only on the first. On postbacks the controls
		/// keep their values from view state and nothing is reloaded.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				// The lists have to be filled before any value is selected in them. Otherwise
				// there would be no items to match the student's codes.
				BindDrop();
				// The student key comes from the "xh" query-string parameter and is passed to
				// Student2.GetDetails, which returns the record used by every step below.
				string id=ts.IsNull(Request.QueryString["xh"],"").ToString();
				xjDetails details=new Student2().GetDetails(id);

				StudentNo.Text = details.xh;
				StudentName.Text = details.xm;
				IdCardNumber.Text = details.sfzh;

				PageCtrl.SetDrpValue(EthnicGroupList,details.mzm);
				PageCtrl.SetDrpValue(CountryList,details.gbm);
				Gender.Text  = details.xb;
				PageCtrl.SetDrpValue(PoliticalStatusList,details.zzmmm);
				// Each date is parsed with the current culture and shown as yyyy-MM-dd, so
				// "2005-9-1" becomes "2005-09-01". If the value is empty or can't be parsed, the
				// exception is swallowed and the label keeps its markup text.
				try
				{
				BirthDate.Text  = DateTime.Parse(details.csrq).ToString("yyyy-MM-dd");
				}
				catch{}
				NativePlace.Text  = details.jg;
				PageCtrl.SetDrpValue(AdmissionCategoryList,details.pylbm);
				PageCtrl.SetDrpValue(StudyModeList,details.xxfsm);
				try
				{
				EnrollmentMonth.Text  = DateTime.Parse(details.rxrq).ToString("yyyy-MM-dd");
				}
				catch{}
				PageCtrl.SetDrpValue(EducationLevelList,details.whcdm);
				try
				{
				GraduationMonth.Text  =DateTime.Parse(details.ybyrq).ToString("yyyy-MM-dd");
				}
				catch{}
				try
				{
				// DegreeAwardMonth is a TextBox, not a Label, but it is filled the same way as the
				// other dates.
				DegreeAwardMonth.Text  =DateTime.Parse(details.hssxwrq).ToString("yyyy-MM-dd");
				}
				catch{}
				PageCtrl.SetDrpValue(UndergraduateDisciplineCatalogList,details.hxsxkmlm);
				UndergraduateMajor.Text  = details.hxszy;
				PageCtrl.SetDrpValue(UndergraduateCollegeList,details.ybyyxm);
				PageCtrl.SetDrpValue(AwardingUnitList,details.sxsxwdwm);
				PageCtrl.SetDrpValue(AwardedMajorList,details.hsszym);
				// The institution code and name are read from the syspara table with two separate
				// queries, one column each.
				AffiliatedInstitutionCode.Text = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xxdm from syspara"),"").ToString();
				AffiliatedInstitutionName.Text = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xxmc from syspara"),"").ToString();
				// ReportDate gets the stored value as it is, with no date parsing or reformatting,
				// unlike the dates above.
				ReportDate.Text  = details.sxwrq;
				DegreeCertificateNo.Text  = details.xwzh;
				PageCtrl.SetDrpValue(AffiliationTypeList,details.fpdwlb);
				PageCtrl.SetDrpValue(ReportedMajorList,details.zydm);
				// This query uses whatever ReportedMajorList.SelectedValue holds after the
				// selection step just above. So it depends on BindDrop having run and on that step
				// having matched the student's major code.
				SqlParameter[] zyParam=new SqlParameter[1];
				zyParam[0]=new SqlParameter("@zydm",ReportedMajorList.SelectedValue);
				// The checkbox is ticked only when the last two characters of the major's jwzydm
				// are "00". For example, "081200" ends in "00" and ticks it, while "081201" ends
				// in "01" and leaves it unticked. No matching row also leaves it unticked.
				if(ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select right(jwzydm,2) from py_zy where zydm=@zydm",zyParam),"").ToString()=="00")
					GraduateDisciplineCheck.Checked=true;
				else
					GraduateDisciplineCheck.Checked=false;
				Remarks.Text  = details.bz;
				SqlParameter[] dsParam=new SqlParameter[1];
				// Concatenating with "" turns the supervisor key into a string. A null key becomes
				// an empty string, not a null parameter value.
				dsParam[0]=new SqlParameter("@dsbh","" + details.dsbh);
				SupervisorName.Text  = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select dsxm  from xk_dsxx where dsbh=@dsbh",dsParam),"").ToString();
				
				// The stored procedure takes the student number from the loaded record, not the
				// raw query-string value.
				SqlParameter[] param=new SqlParameter[1];
				param[0]=new SqlParameter("@xh",SqlDbType.VarChar);
				param[0].Value=details.xh;
				DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.StoredProcedure,"p_xwlwinfo_proc",param).Tables[0];
				// Only the first row of the first result table is read. When the procedure returns
				// no rows, all thesis and achievement controls keep their markup values.
				if(dt.Rows.Count>0)
				{
					DefenseDate.Text=dt.Rows[0]["lwdbrq"].ToString();
					// The thesis type and source-system codes are selected in lists that BindDrop
					// has already filled. The remaining columns are shown as raw strings without
					// formatting.
					PageCtrl.SetDrpValue(ThesisTypeList,dt.Rows[0]["lwlx"].ToString());
					PageCtrl.SetDrpValue(ThesisSourceSystemList,dt.Rows[0]["lwxtly"].ToString());
					ThesisWordCount.Text=dt.Rows[0]["lwztc"].ToString();
					ThesisTitle.Text=dt.Rows[0]["lwtm"].ToString();
					ThesisPageCount.Text=dt.Rows[0]["lwzs"].ToString();
					ThesisSignDate.Text=dt.Rows[0]["lwqzrq"].ToString();
					AchievementTotal.Text=dt.Rows[0]["zls"].ToString();
					DomesticJournalPaperCount.Text=dt.Rows[0]["gnkwfblws"].ToString();
					ForeignJournalPaperCount.Text=dt.Rows[0]["gwkwfblws"].ToString();
					DomesticConferencePaperCount.Text=dt.Rows[0]["gnhylws"].ToString();
					InternationalConferencePaperCount.Text=dt.Rows[0]["gjhylws"].ToString();
					lblsci.Text=dt.Rows[0]["scisls"].ToString();
					lblei.Text=dt.Rows[0]["eisls"].ToString();
					lblistp.Text=dt.Rows[0]["istpsls"].ToString();
					NationalFirstPrizeCount.Text=dt.Rows[0]["gj1djcs"].ToString();
					NationalSecondPrizeCount.Text=dt.Rows[0]["gj2djcs"].ToString();
					NationalThirdPrizeCount.Text=dt.Rows[0]["gj3djcs"].ToString();
					NationalFourthPrizeCount.Text=dt.Rows[0]["gj4djcs"].ToString();
					ProvincialFirstPrizeCount.Text=dt.Rows[0]["sb1djcs"].ToString();
					ProvincialSecondPrizeCount.Text=dt.Rows[0]["sb2djcs"].ToString();
					ProvincialThirdPrizeCount.Text=dt.Rows[0]["sb3djcs"].ToString();
				}
			}

		}
		/// <summary>
		/// Fills every lookup list from its code table. Each list shows a name column and uses a
		/// code column as the value. After binding, a placeholder item with an empty value is
		/// inserted at index 0. The insert must come after DataBind, which replaces the item
		/// collection and would drop an earlier insert. Each list costs one database round trip.
		/// </summary>
		private void BindDrop()
		{
			// Binding to the DefaultView of the first table shows rows in the order the query
			// returns them. Only some of the queries below add an ORDER BY.
			CountryList.DataSource =SqlData.ExecuteDataset(DbConfig.GetSetting()
				,CommandType.Text
				,"select gb,gbm from dm_gb").Tables[0].DefaultView;
			CountryList.DataTextField = "gb";
			CountryList.DataValueField = "gbm";
			CountryList.DataBind();
			CountryList.Items.Insert(0,new ListItem("--请选择--",""));

			EthnicGroupList.DataSource =SqlData.ExecuteDataset(DbConfig.GetSetting()
				,CommandType.Text
				,"select mz,mzm from dm_mz").Tables[0].DefaultView;
			EthnicGroupList.DataTextField = "mz";
			EthnicGroupList.DataValueField = "mzm";
			EthnicGroupList.DataBind();
			EthnicGroupList.Items.Insert(0,new ListItem("--请选择--",""));


			PoliticalStatusList.DataSource =SqlData.ExecuteDataset(DbConfig.GetSetting()
				,CommandType.Text
				,"select zzmm,zzmmm from dm_zzmm").Tables[0].DefaultView;
			PoliticalStatusList.DataTextField = "zzmm";
			PoliticalStatusList.DataValueField = "zzmmm";
			PoliticalStatusList.DataBind();
			PoliticalStatusList.Items.Insert(0,new ListItem("--请选择--",""));

			AdmissionCategoryList.DataSource =SqlData.ExecuteDataset(DbConfig.GetSetting()
				,CommandType.Text
				,"select lqlb,lqlbm from dm_lqlb").Tables[0].DefaultView;
			AdmissionCategoryList.DataTextField = "lqlb";
			AdmissionCategoryList.DataValueField = "lqlbm";
			AdmissionCategoryList.DataBind();
			AdmissionCategoryList.Items.Insert(0,new ListItem("--请选择--",""));

			StudyModeList.DataSource =SqlData.ExecuteDataset(DbConfig.GetSetting()
				,CommandType.Text
				,"select xxfs,xxfsm from dm_xxfs").Tables[0].DefaultView;
			StudyModeList.DataTextField = "xxfs";
			StudyModeList.DataValueField = "xxfsm";
			StudyModeList.DataBind();
			StudyModeList.Items.Insert(0,new ListItem("--请选择--",""));

			
			EducationLevelList.DataSource =SqlData.ExecuteDataset(DbConfig.GetSetting()
				,CommandType.Text
				,"select whcd,whcdm from dm_whcd").Tables[0].DefaultView;
			EducationLevelList.DataTextField = "whcd";
			EducationLevelList.DataValueField = "whcdm";
			EducationLevelList.DataBind();
			EducationLevelList.Items.Insert(0,new ListItem("--请选择--",""));
			
			// UndergraduateDisciplineCatalogList and AwardedDisciplineCatalogList are both filled
			// from the same xk_ml query.
			UndergraduateDisciplineCatalogList.DataSource =SqlData.ExecuteDataset(DbConfig.GetSetting()
				,CommandType.Text
				,"select mlmc,mldm from xk_ml").Tables[0].DefaultView;
			UndergraduateDisciplineCatalogList.DataTextField = "mlmc";
			UndergraduateDisciplineCatalogList.DataValueField = "mldm";
			UndergraduateDisciplineCatalogList.DataBind();
			UndergraduateDisciplineCatalogList.Items.Insert(0,new ListItem("--请选择--",""));

            // AwardingUnitList, UndergraduateCollegeList, GraduateCollegeList and
            // AwardingInstitutionList all run the same query on dm_gdyxdw, sorted by name. So they
            // offer the same choices.
            AwardingUnitList.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting()
                , CommandType.Text
                , "select yxmc,yxdm from dm_gdyxdw order by yxmc").Tables[0].DefaultView;
            AwardingUnitList.DataTextField = "yxmc";
            AwardingUnitList.DataValueField = "yxdm";
            AwardingUnitList.DataBind();
            AwardingUnitList.Items.Insert(0, new ListItem("--请选择--", ""));


			

			AwardedMajorList.DataSource =SqlData.ExecuteDataset(DbConfig.GetSetting()
				,CommandType.Text
				,"select jwzymc,jwzydm from xk_xwzydm order by jwzymc").Tables[0].DefaultView;
			AwardedMajorList.DataTextField = "jwzymc";
			AwardedMajorList.DataValueField = "jwzydm";
			AwardedMajorList.DataBind();
			AwardedMajorList.Items.Insert(0,new ListItem("--请选择--",""));

			// The columns are aliased to dm and mc, and those aliases are the names used for the
			// value and text fields.
			ThesisSourceSystemList.DataSource =SqlData.ExecuteDataset(DbConfig.GetSetting()
				,CommandType.Text
				,"select lwxtlym dm,lwxtly mc from dm_lwxtly order by lwxtlym").Tables[0].DefaultView;
			ThesisSourceSystemList.DataTextField = "mc";
			ThesisSourceSystemList.DataValueField = "dm";
			ThesisSourceSystemList.DataBind();
			ThesisSourceSystemList.Items.Insert(0,new ListItem("--请选择--","")); 

			ThesisTypeList.DataSource =SqlData.ExecuteDataset(DbConfig.GetSetting()
				,CommandType.Text
				,"select lwlx,lwlxm from dm_lwlx").Tables[0].DefaultView;
			ThesisTypeList.DataTextField = "lwlx";
			ThesisTypeList.DataValueField = "lwlxm";
			ThesisTypeList.DataBind();
			ThesisTypeList.Items.Insert(0,new ListItem("--请选择--",""));
			AffiliationTypeList.DataSource =SqlData.ExecuteDataset(DbConfig.GetSetting()
				,CommandType.Text
				,"select dwlb,dwlbm from dm_dwlb").Tables[0].DefaultView;
			AffiliationTypeList.DataTextField = "dwlb";
			AffiliationTypeList.DataValueField = "dwlbm";
			AffiliationTypeList.DataBind();
			AffiliationTypeList.Items.Insert(0,new ListItem("--请选择--",""));

			UndergraduateCollegeList.DataSource =SqlData.ExecuteDataset(DbConfig.GetSetting()
				,CommandType.Text
				,"select yxmc,yxdm from dm_gdyxdw order by yxmc").Tables[0].DefaultView;
			UndergraduateCollegeList.DataTextField = "yxmc";
			UndergraduateCollegeList.DataValueField = "yxdm";
			UndergraduateCollegeList.DataBind();
			UndergraduateCollegeList.Items.Insert(0,new ListItem("--请选择--",""));

			// Here the DataSource is the whole DataSet returned by ExecuteDataset, not a table
			// view. When a DataSet is bound, its first table supplies the rows.
			GraduateCollegeList.DataSource =SqlData.ExecuteDataset(DbConfig.GetSetting()
				,CommandType.Text
				,"select yxmc,yxdm from dm_gdyxdw order by yxmc");
			GraduateCollegeList.DataTextField = "yxmc";
			GraduateCollegeList.DataValueField = "yxdm";
			GraduateCollegeList.DataBind();
			GraduateCollegeList.Items.Insert(0,new ListItem("--请选择--",""));

			AwardingInstitutionList.DataSource =SqlData.ExecuteDataset(DbConfig.GetSetting()
				,CommandType.Text
				,"select yxmc,yxdm from dm_gdyxdw order by yxmc");
			AwardingInstitutionList.DataTextField = "yxmc";
			AwardingInstitutionList.DataValueField = "yxdm";
			AwardingInstitutionList.DataBind();
			AwardingInstitutionList.Items.Insert(0,new ListItem("--请选择--",""));

			// ReportedMajorList is sorted by code, not name, and uses zydm as its value. The
			// lookup in Page_Load sends that same value back to py_zy.
			ReportedMajorList.DataSource =SqlData.ExecuteDataset(DbConfig.GetSetting()
				,CommandType.Text
				,"select zydm,mc from py_zy order by zydm");
			ReportedMajorList.DataTextField = "mc";
			ReportedMajorList.DataValueField = "zydm";
			ReportedMajorList.DataBind();
			ReportedMajorList.Items.Insert(0,new ListItem("--请选择--",""));

			AwardedDisciplineCatalogList.DataSource =SqlData.ExecuteDataset(DbConfig.GetSetting()
				,CommandType.Text
				,"select mlmc,mldm from xk_ml").Tables[0].DefaultView;
			AwardedDisciplineCatalogList.DataTextField = "mlmc";
			AwardedDisciplineCatalogList.DataValueField = "mldm";
			AwardedDisciplineCatalogList.DataBind();
			AwardedDisciplineCatalogList.Items.Insert(0,new ListItem("--请选择--",""));
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit so that the Load and Click handlers are
		/// attached before the page raises those events.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN：该调用是 ASP.NET Web 窗体设计器所必需的。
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
			this.linkExit.Click+= new System.EventHandler(this.linkExit_Click);

			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		/// <summary>
		/// Writes an inline script that closes the browser window. The page still renders after it,
		/// because the response is not ended here.
		/// </summary>
		private void linkExit_Click(object sender, System.EventArgs e)
		{
			// Response.Write places the script ahead of the page markup in the output.
			Response.Write("<script>window.close();</script>");
		}

		

	}
}
