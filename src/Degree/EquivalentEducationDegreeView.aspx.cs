/*
 * Shows one student's equivalent-education degree application, keyed by the "xh" query string
 * value, filling the page's controls only on the first request. Page_Load first fills every lookup
 * drop-down through BindDrop. It then loads a details object through LogicLayer.Student2 and
 * copies its fields into labels, text boxes and drop-down selections. Separate SQL queries and two
 * stored procedures add the major name, supervisor name and title, total credits, recommenders,
 * thesis and publication counts, and unified exam results. Postbacks reload nothing, and the exit
 * link sends back a script that closes the browser window.
 */
namespace Gmis.Degree
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Nsoft.Common;
	using GmisData;

	public class EquivalentEducationDegreeView : Nsoft.Common.PageBase
	{

		/// <summary>
		/// Each protected control field is matched by ASP.NET to the server control with the same
		/// ID in the .aspx markup, so renaming a field means renaming the markup control as well.
		/// </summary>
		protected System.Web.UI.WebControls.Label lbltitle;
		protected System.Web.UI.WebControls.Label StudentNoLabel;
		protected System.Web.UI.WebControls.Label NameLabel;
		protected System.Web.UI.WebControls.Label IdNumberLabel;
		protected System.Web.UI.WebControls.DropDownList EthnicityDropDown;
		protected System.Web.UI.WebControls.DropDownList NationalityDropDown;
		protected System.Web.UI.WebControls.Label GenderLabel;
		protected System.Web.UI.WebControls.DropDownList PoliticalStatusDropDown;
		protected System.Web.UI.WebControls.Label BirthDateLabel;
		protected System.Web.UI.WebControls.Label NativePlaceLabel;
		protected System.Web.UI.WebControls.DropDownList ProfessionalTitleDropDown;
		protected System.Web.UI.WebControls.DropDownList AdminPostDropDown;
		protected System.Web.UI.WebControls.Label EnrollmentMonthLabel;
		protected System.Web.UI.WebControls.Label ArchiveDateLabel;
		protected System.Web.UI.WebControls.DropDownList ThesisTypeDropDown;
		protected System.Web.UI.WebControls.Label DomesticJournalLabel;
		protected System.Web.UI.WebControls.Label ForeignJournalLabel;
		protected System.Web.UI.WebControls.Label DomesticConferenceLabel;
		protected System.Web.UI.WebControls.Label InternationalConferenceLabel;
		/// <summary>
		/// These three labels are filled from the scisls, eisls and istpsls columns of the thesis
		/// procedure's first result table.
		/// </summary>
		protected System.Web.UI.WebControls.Label lblsci;
		protected System.Web.UI.WebControls.Label lblei;
		protected System.Web.UI.WebControls.Label lblistp;
		protected System.Web.UI.WebControls.Label Level1AwardLabel;
		protected System.Web.UI.WebControls.Label Level2AwardLabel;
		protected System.Web.UI.WebControls.Label Level3AwardLabel;
		protected System.Web.UI.WebControls.Label Level4AwardLabel;
		protected System.Web.UI.WebControls.Label Provincial1AwardLabel;
		protected System.Web.UI.WebControls.Label Provincial2AwardLabel;
		protected System.Web.UI.WebControls.Label Provincial3AwardLabel;
		protected System.Web.UI.WebControls.Label RemarkLabel;
		protected System.Web.UI.WebControls.Label ApplyDateLabel;
		protected System.Web.UI.WebControls.TextBox WorkYearsTextBox;
		protected System.Web.UI.WebControls.DropDownList EducationLevelDropDown;
		protected System.Web.UI.WebControls.TextBox WorkUnitTextBox;
		protected System.Web.UI.WebControls.TextBox PostcodeTextBox;
		protected System.Web.UI.WebControls.TextBox MailAddressTextBox;
		protected System.Web.UI.WebControls.DropDownList StudyModeDropDown;
		protected System.Web.UI.WebControls.DropDownList GraduateCollegeDropDown;
		protected System.Web.UI.WebControls.TextBox DegreeCertTextBox;
		protected System.Web.UI.WebControls.CheckBox PrimaryDisciplineCheckBox;
		protected System.Web.UI.WebControls.Label ThesisTitleLabel;
		protected System.Web.UI.WebControls.Label ThesisKeywordsLabel;
		protected System.Web.UI.WebControls.Label DegreeDateLabel;
		protected System.Web.UI.WebControls.Label ForeignLangNameLabel;
		protected System.Web.UI.WebControls.Label ForeignLangScoreLabel;
		protected System.Web.UI.WebControls.Label ForeignLangDateLabel;
		protected System.Web.UI.WebControls.Label ForeignLangCertNoLabel;
		protected System.Web.UI.WebControls.Label ChineseExamNameLabel;
		protected System.Web.UI.WebControls.Label ChineseExamScoreLabel;
		protected System.Web.UI.WebControls.Label ChineseExamDateLabel;
		protected System.Web.UI.WebControls.Label ChineseExamCertNoLabel;
		protected System.Web.UI.WebControls.DropDownList SubjectCategoryDropDown;
		protected System.Web.UI.WebControls.TextBox Recommender1NameTextBox;
		protected System.Web.UI.WebControls.TextBox Recommender1UnitTextBox;
		protected System.Web.UI.WebControls.DropDownList Recommender1TitleDropDown;
		protected System.Web.UI.WebControls.TextBox Recommender2NameTextBox;
		protected System.Web.UI.WebControls.TextBox Recommender2UnitTextBox;
		protected System.Web.UI.WebControls.DropDownList Recommender2TitleDropDown;
		protected System.Web.UI.WebControls.Label SupervisorNameLabel;
		protected System.Web.UI.WebControls.Label SupervisorTitleLabel;
		protected System.Web.UI.WebControls.TextBox SchoolMajorTextBox;
		protected System.Web.UI.WebControls.DropDownList DegreeCollegeDropDown;
		protected System.Web.UI.WebControls.TextBox DegreeMonthTextBox;
		protected System.Web.UI.WebControls.Label CreditsLabel;
		protected System.Web.UI.WebControls.Label MajorLabel;
		protected System.Web.UI.WebControls.LinkButton linkExit;
		protected System.Web.UI.WebControls.ValidationSummary valSum;

		/// <summary>
		/// Runs every lookup in sequence on the first request only: code lists, then the student's
		/// details, then the extra queries keyed by fields of those details.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Inside this block, a postback leaves every control as it was rendered and runs no
			// query.
			if(!Page.IsPostBack)
			{
				// The drop-downs must hold their items before any PageCtrl.SetDrpValue call below
				// picks a value in them, so this call has to stay ahead of those calls.
				BindDrop();
				// The same query string value is read again when the credits procedure is called,
				// rather than reusing details.xh.
				string xh = ts.IsNull(Request.QueryString["xh"],"").ToString();

				// details supplies most of the displayed values, and its xh, zydm, xsfl and dsbh
				// fields are the keys for the later queries.
				LogicLayer.xjDetails details = new LogicLayer.Student2().GetDetails(xh);

				//第一行
				StudentNoLabel.Text = details.xh;//学号
				NameLabel.Text = details.xm;//姓名
				IdNumberLabel.Text = details.sfzh;//身份证号码

				//第二行
				PageCtrl.SetDrpValue(NationalityDropDown,details.gbm);//国别				
				// Each date is parsed inside its own empty catch, so an empty or unreadable value
				// leaves just that label as the markup set it while the rest of the form loads; a
				// value such as "1980-5-3 0:00:00" is shown as 1980-05-03.
				try{BirthDateLabel.Text = DateTime.Parse(details.csrq).ToString("yyyy-MM-dd");}catch{}//出生年月日
				GenderLabel.Text = details.xb;//性别
				PageCtrl.SetDrpValue(PoliticalStatusDropDown,details.zzmmm);//政治面貌

				//第三行
				PageCtrl.SetDrpValue(EthnicityDropDown,details.mzm);//民族
				NativePlaceLabel.Text = details.jg;//籍贯
				// ApplyDateLabel takes its value from the details field rxrq.
				try{ApplyDateLabel.Text = DateTime.Parse(details.rxrq).ToString("yyyy-MM-dd");}catch{}//申请日期
				
				//第四行
				try{DegreeMonthTextBox.Text = DateTime.Parse(details.hxssj).ToString("yyyy-MM-dd");}catch{}//获得学士学位年月
				SchoolMajorTextBox.Text = details.hxszy;//获得学士学位专业

				PageCtrl.SetDrpValue(ProfessionalTitleDropDown,details.zyjszcm);//专业技术职务
				PageCtrl.SetDrpValue(AdminPostDropDown,details.gbzwm);//行政职务
				PageCtrl.SetDrpValue(EducationLevelDropDown,details.whcdm);//学历
				//授予学科门类
				PageCtrl.SetDrpValue(SubjectCategoryDropDown,details.hxsxkmlm);

				//第五行
				WorkYearsTextBox.Text = details.gznx;//从事本学科专业工作年限
				PageCtrl.SetDrpValue(StudyModeDropDown,details.xxfsm);//学习方式
				// The v_zy id is matched against the SQL string concatenation of xsfl's first
				// character and zydm; for example xsfl "2X" and zydm "081200" look up id
				// "2081200", while a null or empty xsfl looks up zydm alone.
				MajorLabel.Text = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),
					CommandType.Text,"SELECT zymc FROM v_zy WHERE id=@xsfl+@zydm",
					new SqlParameter[]{ new SqlParameter("@xsfl",string.IsNullOrEmpty(details.xsfl) ? "" : details.xsfl.Substring(0,1)), new SqlParameter("@zydm",details.zydm ?? "") }),"").ToString();//获硕专业

				// GraduateCollegeDropDown is selected from ybyyxm and DegreeCollegeDropDown from
				// sxsxwdwm, although BindDrop fills both lists from the same table.
				PageCtrl.SetDrpValue(GraduateCollegeDropDown,details.ybyyxm);//毕业院校

				//第六行
				PageCtrl.SetDrpValue(DegreeCollegeDropDown,details.sxsxwdwm);//授予硕士学位院校
				// Both supervisor lookups are keyed by details.dsbh, and a null dsbh is sent as an
				// empty string.
				SupervisorNameLabel.Text = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,
					"select dsxm from xk_dsxx where dsbh=@dsbh",
					new SqlParameter[]{ new SqlParameter("@dsbh",details.dsbh ?? "") }),"").ToString();//导师姓名				
				// The subquery turns the supervisor's jszcm code into a dm_zyjszw name; if no
				// xk_dsxx row exists the subquery yields NULL, and "zyjszwm = NULL" matches no
				// row.
				SupervisorTitleLabel.Text = ts.IsNull( SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,
					@"select zyjszw from dm_zyjszw where zyjszwm=(select jszcm from xk_dsxx where dsbh=@dsbh)",
					new SqlParameter[]{ new SqlParameter("@dsbh",details.dsbh ?? "") }),"").ToString();//导师职称

				//第七行
				DegreeCertTextBox.Text = details.xwzh;//学位证书编号
				// The box is ticked only when the last two characters of py_zy.jwzydm for this
				// zydm come back as "00"; for example "081200" ticks it and "081202" clears it.
				if(ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,
					@"select right(jwzydm,2) from py_zy where zydm=@zydm",
					new SqlParameter[]{ new SqlParameter("@zydm",details.zydm ?? "") }),"").ToString()=="00")PrimaryDisciplineCheckBox.Checked = true; else PrimaryDisciplineCheckBox.Checked = false;

				//第八行
				WorkUnitTextBox.Text = details.gzdw;//工作单位			
				MailAddressTextBox.Text = details.gzdwtxdz;//地址
				PostcodeTextBox.Text = details.gzdwym;//邮编

			
				//总学分
				SqlParameter[] prams = { 					
										   new SqlParameter("@xh",SqlDbType.VarChar),
										   new SqlParameter("@lb",SqlDbType.VarChar)
									   };
				// Only the @xh parameter gets a value here.
				prams[0].Value = ts.IsNull(Request.QueryString["xh"],"").ToString();
				// Credits come from the third result table (index 2) of p_xscjcx_proc, so if the
				// procedure returns fewer than three tables this indexer throws and the rest of
				// the page is never filled.
				DataTable dt_x = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.StoredProcedure,"p_xscjcx_proc",prams).Tables[2];
				// Only the first row's yxzxf is shown, and an empty table leaves the credits label
				// unchanged.
				if (dt_x.Rows.Count>0)CreditsLabel.Text = dt_x.Rows[0]["yxzxf"].ToString();
				// The degree date uses the same empty-catch parse as the other dates, so a bad
				// sxwrq leaves DegreeDateLabel unchanged.
				try{DegreeDateLabel.Text = DateTime.Parse(details.sxwrq).ToString("yyyy-MM-dd");}catch{}//获硕日期				
				RemarkLabel.Text = details.bz;				

				//推荐人
				DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,
					@"select tjr1,tjr1dw,tjr1zw,tjr2,tjr2dw,tjr2zw 
					from xj_tdxlsb_fjxx WHERE xh=@xh ",
					new SqlParameter[]{ new SqlParameter("@xh",details.xh ?? "") }).Tables[0];
				// When the student has no row in xj_tdxlsb_fjxx, all six recommender controls keep
				// their markup values; with several rows only the first is used.
				if (dt.Rows.Count>0)
				{
					Recommender1NameTextBox.Text = dt.Rows[0]["tjr1"].ToString();
					Recommender1UnitTextBox.Text = dt.Rows[0]["tjr1dw"].ToString();
					// The stored tjr1zw value is treated as a dm_zyjszw code, because BindDrop
					// fills both recommender title lists from that table.
					PageCtrl.SetDrpValue(Recommender1TitleDropDown, dt.Rows[0]["tjr1zw"].ToString());
					Recommender2NameTextBox.Text = dt.Rows[0]["tjr2"].ToString();
					Recommender2UnitTextBox.Text = dt.Rows[0]["tjr2dw"].ToString();
					PageCtrl.SetDrpValue(Recommender2TitleDropDown, dt.Rows[0]["tjr2zw"].ToString());
				}

	
				//论文资料			
				SqlParameter[] prams_lwinfo = { 						
												  new SqlParameter("@xh",SqlDbType.VarChar)
											  };
				// The thesis procedure is keyed by details.xh, not by the query string value.
				prams_lwinfo[0].Value = details.xh;
				// Only the first table and first row of p_xwlwinfo_proc are read, so this block
				// assumes one thesis record per student.
				DataTable dt_lwinfo = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.StoredProcedure,"p_xwlwinfo_proc",prams_lwinfo).Tables[0];				
				if (dt_lwinfo.Rows.Count>0){
					// The thesis defence date lwdbrq is the value shown in ArchiveDateLabel.
					try{ArchiveDateLabel.Text = DateTime.Parse(dt_lwinfo.Rows[0]["lwdbrq"].ToString()).ToString("yyyy-MM-dd");}catch{}//论文答辩日期
					// lwlx is selected against ThesisTypeDropDown, whose items use lwlxm as their
					// values.
					PageCtrl.SetDrpValue(ThesisTypeDropDown,dt_lwinfo.Rows[0]["lwlx"].ToString());//论文类型
					ThesisKeywordsLabel.Text = dt_lwinfo.Rows[0]["lwztc"].ToString();
					ThesisTitleLabel.Text = dt_lwinfo.Rows[0]["lwtm"].ToString();
					DomesticJournalLabel.Text = dt_lwinfo.Rows[0]["gnkwfblws"].ToString();
					ForeignJournalLabel.Text = dt_lwinfo.Rows[0]["gwkwfblws"].ToString();
					DomesticConferenceLabel.Text = dt_lwinfo.Rows[0]["gnhylws"].ToString();
					InternationalConferenceLabel.Text = dt_lwinfo.Rows[0]["gjhylws"].ToString();
					lblsci.Text = dt_lwinfo.Rows[0]["scisls"].ToString();
					lblei.Text = dt_lwinfo.Rows[0]["eisls"].ToString();
					lblistp.Text = dt_lwinfo.Rows[0]["istpsls"].ToString();
					Level1AwardLabel.Text = dt_lwinfo.Rows[0]["gj1djcs"].ToString();
					Level2AwardLabel.Text = dt_lwinfo.Rows[0]["gj2djcs"].ToString();
					Level3AwardLabel.Text = dt_lwinfo.Rows[0]["gj3djcs"].ToString();
					Level4AwardLabel.Text = dt_lwinfo.Rows[0]["gj4djcs"].ToString();
					Provincial1AwardLabel.Text = dt_lwinfo.Rows[0]["sb1djcs"].ToString();
					Provincial2AwardLabel.Text = dt_lwinfo.Rows[0]["sb2djcs"].ToString();
					Provincial3AwardLabel.Text = dt_lwinfo.Rows[0]["sb3djcs"].ToString();
				}
				
				//统考信息
				DataTable dt_tkxxb = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,
					"select tkwymc,tkwycj,convert(varchar(10),tkwyrq,120) tkwyrq,tkwyzh,zhksmc,convert(varchar(10),zhksrq,120) zhksrq,zhkscj,zhkshgzh "+
					"from xj_tkxxb where xh=@xh",
					new SqlParameter[]{ new SqlParameter("@xh",details.xh ?? "") }).Tables[0];
				// With no xj_tkxxb row for the student, both the foreign language and Chinese exam
				// labels stay as the markup set them.
				if (dt_tkxxb.Rows.Count>0){
					ForeignLangNameLabel.Text = dt_tkxxb.Rows[0]["tkwymc"].ToString();
					ForeignLangScoreLabel.Text = dt_tkxxb.Rows[0]["tkwycj"].ToString();
					try{ForeignLangDateLabel.Text = DateTime.Parse(dt_tkxxb.Rows[0]["tkwyrq"].ToString()).ToString("yyyy-MM-dd");}catch{}
					ForeignLangCertNoLabel.Text = dt_tkxxb.Rows[0]["tkwyzh"].ToString();
					ChineseExamNameLabel.Text = dt_tkxxb.Rows[0]["zhksmc"].ToString();                    
					ChineseExamScoreLabel.Text = dt_tkxxb.Rows[0]["zhkscj"].ToString();
					try{ChineseExamDateLabel.Text = DateTime.Parse(dt_tkxxb.Rows[0]["zhksrq"].ToString()).ToString("yyyy-MM-dd");}catch{}
					ChineseExamCertNoLabel.Text = dt_tkxxb.Rows[0]["zhkshgzh"].ToString();
				}
			}
		}

		/// <summary>
		/// Each list is bound with the name column as display text and the code column as value, so
		/// that PageCtrl.SetDrpValue in Page_Load can select by the stored code. The blank
		/// "--请选择--" item with value "" is inserted after DataBind, because DataBind replaces the
		/// list's items.
		/// </summary>
		private void BindDrop()
		{
			NationalityDropDown.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,@"select gb,gbm from dm_gb").Tables[0].DefaultView;
			NationalityDropDown.DataTextField="gb";
			NationalityDropDown.DataValueField="gbm";
			NationalityDropDown.DataBind();
			NationalityDropDown.Items.Insert(0, new ListItem("--请选择--", ""));

			// Every list runs its own query through DbConfig.GetSetting(), so this method opens
			// one round trip per drop-down.
			EthnicityDropDown.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select mz,mzm from dm_mz").Tables[0].DefaultView;
			EthnicityDropDown.DataTextField="mz";
			EthnicityDropDown.DataValueField="mzm";
			EthnicityDropDown.DataBind();
			EthnicityDropDown.Items.Insert(0, new ListItem("--请选择--", ""));


			PoliticalStatusDropDown.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,@"select zzmm,zzmmm from dm_zzmm").Tables[0].DefaultView;
			PoliticalStatusDropDown.DataTextField="zzmm";
			PoliticalStatusDropDown.DataValueField="zzmmm";
			PoliticalStatusDropDown.DataBind();
			PoliticalStatusDropDown.Items.Insert(0, new ListItem("--请选择--", ""));

			StudyModeDropDown.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,@"select xxfs,xxfsm from dm_xxfs").Tables[0].DefaultView;
			StudyModeDropDown.DataTextField="xxfs";
			StudyModeDropDown.DataValueField="xxfsm";
			StudyModeDropDown.DataBind();
			StudyModeDropDown.Items.Insert(0, new ListItem("--请选择--", ""));

			ThesisTypeDropDown.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select lwlx,lwlxm from dm_lwlx").Tables[0].DefaultView;
			ThesisTypeDropDown.DataTextField="lwlx";
			ThesisTypeDropDown.DataValueField="lwlxm";
			ThesisTypeDropDown.DataBind();
			ThesisTypeDropDown.Items.Insert(0, new ListItem("--请选择--", ""));

			// Both college lists run the same dm_gdyxdw query ordered by yxmc, but each one runs
			// it separately.
			GraduateCollegeDropDown.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select yxmc,yxdm from dm_gdyxdw order by yxmc").Tables[0].DefaultView;
			GraduateCollegeDropDown.DataTextField="yxmc";
			GraduateCollegeDropDown.DataValueField="yxdm";
			GraduateCollegeDropDown.DataBind();
			GraduateCollegeDropDown.Items.Insert(0, new ListItem("--请选择--", ""));


			DegreeCollegeDropDown.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select yxmc,yxdm from dm_gdyxdw order by yxmc").Tables[0].DefaultView;
			DegreeCollegeDropDown.DataTextField="yxmc";
			DegreeCollegeDropDown.DataValueField="yxdm";
			DegreeCollegeDropDown.DataBind();
			DegreeCollegeDropDown.Items.Insert(0, new ListItem("--请选择--", ""));

			// Here the whole DataSet is bound instead of a table's DefaultView, and ListControl
			// binding then reads its first table; because the query is "select *", dm_gbzwmc must
			// have gbzw and gbzwm columns.
			this.AdminPostDropDown.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from dm_gbzwmc");
			AdminPostDropDown.DataTextField = "gbzw";
			AdminPostDropDown.DataValueField = "gbzwm";
			AdminPostDropDown.DataBind();
			this.AdminPostDropDown.Items.Insert(0, new ListItem("--请选择--", ""));

			// dm_zyjszw fills this list and both recommender title lists, and the supervisor title
			// lookup in Page_Load also reads it.
			this.ProfessionalTitleDropDown.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from dm_zyjszw");
			ProfessionalTitleDropDown.DataTextField = "zyjszw";
			ProfessionalTitleDropDown.DataValueField = "zyjszwm";
			ProfessionalTitleDropDown.DataBind();
			this.ProfessionalTitleDropDown.Items.Insert(0, new ListItem("--请选择--", ""));



			this.Recommender1TitleDropDown.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from dm_zyjszw");
			Recommender1TitleDropDown.DataTextField = "zyjszw";
			Recommender1TitleDropDown.DataValueField = "zyjszwm";
			Recommender1TitleDropDown.DataBind();
			this.Recommender1TitleDropDown.Items.Insert(0, new ListItem("--请选择--", ""));

			this.Recommender2TitleDropDown.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from dm_zyjszw");
			Recommender2TitleDropDown.DataTextField = "zyjszw";
			Recommender2TitleDropDown.DataValueField = "zyjszwm";
			Recommender2TitleDropDown.DataBind();
			this.Recommender2TitleDropDown.Items.Insert(0, new ListItem("--请选择--", ""));

			//授予学科门类
			this.SubjectCategoryDropDown.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,@"select mlmc,mldm from xk_ml").Tables[0].DefaultView;
			SubjectCategoryDropDown.DataTextField = "mlmc";
			SubjectCategoryDropDown.DataValueField = "mldm";
			SubjectCategoryDropDown.DataBind();
			this.SubjectCategoryDropDown.Items.Insert(0, new ListItem("--请选择--", ""));

			//学历from dm_whcd
			this.EducationLevelDropDown.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select whcd,whcdm from dm_whcd").Tables[0].DefaultView;
			EducationLevelDropDown.DataTextField = "whcd";
			EducationLevelDropDown.DataValueField = "whcdm";
			EducationLevelDropDown.DataBind();
			this.EducationLevelDropDown.Items.Insert(0, new ListItem("--请选择--", ""));
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent attaches the Load and exit-click handlers before base.OnInit runs,
		/// so Page_Load is hooked up before the page's Load stage is reached.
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
			this.linkExit.Click += new System.EventHandler(this.linkExit_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// The script is written straight into the response ahead of the rendered page, and the
		/// browser closes the window when it runs that script; nothing is saved or changed on the
		/// server.
		/// </summary>
		private void linkExit_Click(object sender, System.EventArgs e)
		{
			Response.Write("<script>window.close();</script>");
		}
    }
}
