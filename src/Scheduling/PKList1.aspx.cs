/*
 * Code-behind for a page that creates or edits one class offering: a course, its teachers, its
 * enrolled students and the dated periods it meets in. On the first request it binds the filter
 * drop-downs and builds a week-by-day grid of period checkboxes from the selected term's dates.
 * With an id in the query string it then restores the saved class fields, ticks the saved periods
 * and fills the regular and audit student lists. Course, instructor and teacher pickers are hidden
 * by Page_Load on every request and shown again by their own handlers, which bind paged grids
 * whose page index and sort order are kept in session. cmdAdd_Click writes the class, its
 * enrollments (also copied to same-named classes of the course and term), its periods and optional
 * conflict checks in one transaction, using private parameterised query helpers that work with or
 * without that transaction.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using System.Data.SqlClient;
using System.Text;
using System.Collections.Generic;
using Nsoft.Common;
using GmisData;


namespace Gmis.Scheduling
{
    /// <summary>
    /// The fields below are bound by id to the markup. Many week and day controls are instead found
    /// at run time by building names such as "chk" + week + day, "lbl" + week + day and "WeekPanel"
    /// + week and passing them to Page.FindControl, so those markup ids must keep exactly that
    /// pattern. A WeekPanel that cannot be found gives null after the cast, and the Visible
    /// assignment that follows then throws.
    /// </summary>
    public class pkedit : Nsoft.Common.PageBase
    {
        protected LinkButton cmdAdd;
        protected CheckBoxList StudentTypeCheckList;
        protected TextBox MajorTextBox;
        protected DropDownList CourseBaseCodeList;
        protected DropDownList CourseTypeList;
        protected TextBox CreditTextBox;
        protected RegularExpressionValidator RegularExpressionValidator1;
        protected TextBox HoursTextBox;
        protected RegularExpressionValidator RegularExpressionValidator2;
        protected DropDownList OpenSemesterList;
        protected DropDownList RecordCountList;
        protected TextBox CourseIntroTextBox;
        protected TextBox CourseRequirementTextBox;
        protected TextBox CancelCourseTextBox;
        protected TextBox ReferenceTextBox;
        protected TextBox RemarkTextBox;
        protected TextBox YesNoTextBox;
        protected TextBox ClassNameTextBox;
        protected TextBox CourseCodeTextBox;
        protected CheckBox OpenModeCheckBox;
        protected TextBox MainTeacherNameTextBox;
        protected TextBox MainTeacherCodeTextBox;
        protected TextBox TeachingModeTextBox;
        protected TextBox TeacherAddressTextBox;
        protected TextBox EnrollmentTextBox;
        protected TextBox TeacherCapacityTextBox;
        protected TextBox TeacherTypeTextBox;
        /// <summary>
        /// Filled with a count query when a course is picked, but cmdAdd_Click overwrites it with
        /// EnrollmentTextBox's text before saving it as rnbxrs.
        /// </summary>
        protected TextBox txtrnbxrs;
        /// <summary>
        /// Set to "0" when blank on save, then overwritten with EnrollmentTextBox's text at once,
        /// so the saved rnxxrs equals the enrollment value.
        /// </summary>
        protected TextBox txtrnxxrs;
        protected TextBox AssistantTeacherTextBox;
        protected TextBox TeacherCodeTextBox;
        protected TextBox CourseNameTextBox;
        protected HtmlTable TeacherPanel;
        protected HtmlTable CoursePanel;
        /// <summary>
        /// Holds the combined item count of the regular and audit lists; cmdAdd_Click saves it as
        /// xkrs for this class and for any sibling class with the same name.
        /// </summary>
        protected Label Label2;
        protected ImageButton ImageButton1;
        protected ImageButton Imagebutton2;
        protected ImageButton Imagebutton3;
        protected LinkButton choosekc;
        protected LinkButton LinkButton1;
        protected LinkButton LinkButton2;
        protected HtmlTable InstructorPanel;
        protected LinkButton cmdSeachEmp;
        protected DataGrid dgDatakc;
        protected TextBox txtSeachkc;
        protected TextBox InstructorSearchTextBox;
        protected LinkButton Linkbutton4;
        protected DataGrid dgDatarkjs;
        protected LinkButton Linkbutton6;
        protected TextBox txtsearchjs;
        protected DataGrid dgDataJs;
        protected Label Label1;
        protected Label Label4;
        protected Label Label5;
        protected Label Label6;
        protected Label Label7;
        protected Label Label8;
        protected Label Label9;
        protected RadioButtonList WeekRadioList;
        protected ValidationSummary valSum;
        protected Label lbl1;
        /// <summary>
        /// Page_Load hides WeekPanel1 through WeekPanel26 on every request; the week handlers make
        /// the selected week's panel visible again for that response.
        /// </summary>
        protected HtmlTable WeekPanel1;
        protected CheckBoxList CheckBoxList1;
        protected CheckBoxList CheckBoxList2;
        protected CheckBoxList CheckBoxList3;
        protected Label Label10;
        protected CheckBoxList CheckBoxList4;
        protected CheckBoxList CheckBoxList5;
        protected CheckBoxList CheckBoxList6;
        protected CheckBoxList CheckBoxList7;
        protected Label Label11;
        protected Label lbl2;
        protected Label lbl5;
        protected Label lbl6;
        protected Label lbl7;
        /// <summary>
        /// Jagged array indexed [week][day], with weeks 1 to 26 and days 1 to 7; slot 0 at both
        /// levels is unused. BindYf fills it only on the first request, so on postbacks this field
        /// is null and handlers locate the same labels through Page.FindControl.
        /// </summary>
        protected Label[][] WeekLabelGrid;
        /// <summary>
        /// Checkbox lists of periods, indexed and filled like WeekLabelGrid; each list's items are
        /// the periods from py_kcjc, bound only for days that fall inside the term.
        /// </summary>
        protected CheckBoxList[][] WeekCheckGrid;
        /// <summary>
        /// The lbl/chk pairs are named by week then day with no separator: lbl11 is week 1 day 1,
        /// and chk123 is week 12 day 3.
        /// </summary>
        protected Label lbl11;
        protected CheckBoxList chk11;
        protected Label lbl12;
        protected CheckBoxList chk12;
        protected Label lbl13;
        protected CheckBoxList chk13;
        protected Label lbl14;
        protected CheckBoxList chk14;
        protected Label lbl15;
        protected CheckBoxList chk15;
        protected Label lbl16;
        protected CheckBoxList chk16;
        protected Label lbl17;
        protected CheckBoxList chk17;
        protected HtmlTable ScheduleChoicePanel;
        protected LinkButton LinkButton8;
        protected Label Label3;
        protected Label Label12;
        protected Label Label13;
        protected Label Label14;
        protected Label Label15;
        protected Label lbl21;
        protected CheckBoxList chk21;
        protected Label lbl22;
        protected CheckBoxList chk22;
        protected Label lbl23;
        protected CheckBoxList chk23;
        protected Label lbl24;
        protected CheckBoxList chk24;
        protected Label lbl25;
        protected CheckBoxList chk25;
        protected Label lbl26;
        protected CheckBoxList chk26;
        protected Label lbl27;
        protected CheckBoxList chk27;
        protected Label Label16;
        protected Label Label17;
        protected Label Label18;
        protected Label Label19;
        protected Label Label20;
        protected Label Label21;
        protected Label Label22;
        protected Label lbl31;
        protected CheckBoxList chk31;
        protected Label lbl32;
        protected CheckBoxList chk32;
        protected Label lbl33;
        protected CheckBoxList chk33;
        protected Label lbl34;
        protected CheckBoxList chk34;
        protected Label lbl35;
        protected CheckBoxList chk35;
        protected Label lbl36;
        protected CheckBoxList chk36;
        protected Label lbl37;
        protected CheckBoxList chk37;
        protected Label Label23;
        protected Label Label24;
        protected Label Label25;
        protected Label Label26;
        protected Label Label27;
        protected Label Label28;
        protected Label Label29;
        protected Label lbl41;
        protected CheckBoxList chk41;
        protected Label lbl42;
        protected CheckBoxList chk42;
        protected Label lbl43;
        protected CheckBoxList chk43;
        protected Label lbl44;
        protected CheckBoxList chk44;
        protected Label lbl45;
        protected CheckBoxList chk45;
        protected Label lbl46;
        protected CheckBoxList chk46;
        protected Label lbl47;
        protected CheckBoxList chk47;
        protected Label Label30;
        protected Label Label31;
        protected Label Label32;
        protected Label Label33;
        protected Label Label34;
        protected Label Label35;
        protected Label Label36;
        protected Label lbl51;
        protected CheckBoxList chk51;
        protected Label lbl52;
        protected CheckBoxList chk52;
        protected Label lbl53;
        protected CheckBoxList chk53;
        protected Label lbl54;
        protected CheckBoxList chk54;
        protected Label lbl55;
        protected CheckBoxList chk55;
        protected Label lbl56;
        protected CheckBoxList chk56;
        protected Label lbl57;
        protected CheckBoxList chk57;
        protected Label Label37;
        protected Label Label38;
        protected Label Label39;
        protected Label Label40;
        protected Label Label41;
        protected Label Label42;
        protected Label Label43;
        protected Label lbl61;
        protected CheckBoxList chk61;
        protected Label lbl62;
        protected CheckBoxList chk62;
        protected Label lbl63;
        protected CheckBoxList chk63;
        protected Label lbl64;
        protected CheckBoxList chk64;
        protected Label lbl65;
        protected CheckBoxList chk65;
        protected Label lbl66;
        protected CheckBoxList chk66;
        protected Label lbl67;
        protected CheckBoxList chk67;
        protected Label Label44;
        protected Label Label45;
        protected Label Label46;
        protected Label Label47;
        protected Label Label48;
        protected Label Label49;
        protected Label Label50;
        protected Label lbl71;
        protected CheckBoxList chk71;
        protected Label lbl72;
        protected CheckBoxList chk72;
        protected Label lbl73;
        protected CheckBoxList chk73;
        protected Label lbl74;
        protected CheckBoxList chk74;
        protected Label lbl75;
        protected CheckBoxList chk75;
        protected Label lbl76;
        protected CheckBoxList chk76;
        protected Label lbl77;
        protected CheckBoxList chk77;
        protected Label Label51;
        protected Label Label52;
        protected Label Label53;
        protected Label Label54;
        protected Label Label55;
        protected Label Label56;
        protected Label Label57;
        protected Label lbl81;
        protected CheckBoxList chk81;
        protected Label lbl82;
        protected CheckBoxList chk82;
        protected Label lbl83;
        protected CheckBoxList chk83;
        protected Label lbl84;
        protected CheckBoxList chk84;
        protected Label lbl85;
        protected CheckBoxList chk85;
        protected Label lbl86;
        protected CheckBoxList chk86;
        protected Label lbl87;
        protected CheckBoxList chk87;
        protected Label Label58;
        protected Label Label59;
        protected Label Label60;
        protected Label Label61;
        protected Label Label62;
        protected Label Label63;
        protected Label Label64;
        protected Label lbl91;
        protected CheckBoxList chk91;
        protected Label lbl92;
        protected CheckBoxList chk92;
        protected Label lbl93;
        protected CheckBoxList chk93;
        protected Label lbl94;
        protected CheckBoxList chk94;
        protected Label lbl95;
        protected CheckBoxList chk95;
        protected Label lbl96;
        protected CheckBoxList chk96;
        protected Label lbl97;
        protected CheckBoxList chk97;
        protected Label Label65;
        protected Label Label66;
        protected Label Label67;
        protected Label Label68;
        protected Label Label69;
        protected Label Label70;
        protected Label Label71;
        protected Label lbl101;
        protected CheckBoxList chk101;
        protected Label lbl102;
        protected CheckBoxList chk102;
        protected Label lbl103;
        protected CheckBoxList chk103;
        protected Label lbl104;
        protected CheckBoxList chk104;
        protected Label lbl105;
        protected CheckBoxList chk105;
        protected Label lbl106;
        protected CheckBoxList chk106;
        protected Label lbl107;
        protected CheckBoxList chk107;
        protected Label Label72;
        protected Label Label73;
        protected Label Label74;
        protected Label Label75;
        protected Label Label76;
        protected Label Label77;
        protected Label Label78;
        protected Label lbl111;
        protected CheckBoxList chk111;
        protected Label lbl112;
        protected CheckBoxList chk112;
        protected Label lbl113;
        protected CheckBoxList chk113;
        protected Label lbl114;
        protected CheckBoxList chk114;
        protected Label lbl115;
        protected CheckBoxList chk115;
        protected Label lbl116;
        protected CheckBoxList chk116;
        protected Label lbl117;
        protected CheckBoxList chk117;
        protected Label Label79;
        protected Label Label80;
        protected Label Label81;
        protected Label Label82;
        protected Label Label83;
        protected Label Label84;
        protected Label Label85;
        protected Label lbl121;
        protected CheckBoxList chk121;
        protected Label lbl122;
        protected CheckBoxList chk122;
        protected Label lbl123;
        protected CheckBoxList chk123;
        protected Label lbl124;
        protected CheckBoxList chk124;
        protected Label lbl125;
        protected CheckBoxList chk125;
        protected Label lbl126;
        protected CheckBoxList chk126;
        protected Label lbl127;
        protected CheckBoxList chk127;
        protected Label Label86;
        protected Label Label87;
        protected Label Label88;
        protected Label Label89;
        protected Label Label90;
        protected Label Label91;
        protected Label Label92;
        protected Label lbl131;
        protected CheckBoxList chk131;
        protected Label lbl132;
        protected CheckBoxList chk132;
        protected Label lbl133;
        protected CheckBoxList chk133;
        protected Label lbl134;
        protected CheckBoxList chk134;
        protected Label lbl135;
        protected CheckBoxList chk135;
        protected Label lbl136;
        protected CheckBoxList chk136;
        protected Label lbl137;
        protected CheckBoxList chk137;
        protected Label Label93;
        protected Label Label94;
        protected Label Label95;
        protected Label Label96;
        protected Label Label97;
        protected Label Label98;
        protected Label Label99;
        protected Label lbl141;
        protected CheckBoxList chk141;
        protected Label lbl142;
        protected CheckBoxList chk142;
        protected Label lbl143;
        protected CheckBoxList chk143;
        protected Label lbl144;
        protected CheckBoxList chk144;
        protected Label lbl145;
        protected CheckBoxList chk145;
        protected Label lbl146;
        protected CheckBoxList chk146;
        protected Label lbl147;
        protected CheckBoxList chk147;
        protected Label Label100;
        protected Label Label101;
        protected Label Label102;
        protected Label Label103;
        protected Label Label104;
        protected Label Label105;
        protected Label Label106;
        protected Label lbl151;
        protected CheckBoxList chk151;
        protected Label lbl152;
        protected CheckBoxList chk152;
        protected Label lbl153;
        protected CheckBoxList chk153;
        protected Label lbl154;
        protected CheckBoxList chk154;
        protected Label lbl155;
        protected CheckBoxList chk155;
        protected Label lbl156;
        protected CheckBoxList chk156;
        protected Label lbl157;
        protected CheckBoxList chk157;
        protected Label Label107;
        protected Label Label108;
        protected Label Label109;
        protected Label Label110;
        protected Label Label111;
        protected Label Label112;
        protected Label Label113;
        protected Label lbl161;
        protected CheckBoxList chk161;
        protected Label lbl162;
        protected CheckBoxList chk162;
        protected Label lbl163;
        protected CheckBoxList chk163;
        protected Label lbl164;
        protected CheckBoxList chk164;
        protected Label lbl165;
        protected CheckBoxList chk165;
        protected Label lbl166;
        protected CheckBoxList chk166;
        protected Label lbl167;
        protected CheckBoxList chk167;
        protected Label Label114;
        protected Label Label115;
        protected Label Label116;
        protected Label Label117;
        protected Label Label118;
        protected Label Label119;
        protected Label Label120;
        protected Label lbl171;
        protected CheckBoxList chk171;
        protected Label lbl172;
        protected CheckBoxList chk172;
        protected Label lbl173;
        protected CheckBoxList chk173;
        protected Label lbl174;
        protected CheckBoxList chk174;
        protected Label lbl175;
        protected CheckBoxList chk175;
        protected Label lbl176;
        protected CheckBoxList chk176;
        protected Label lbl177;
        protected CheckBoxList chk177;
        protected Label Label121;
        protected Label Label122;
        protected Label Label123;
        protected Label Label124;
        protected Label Label125;
        protected Label Label126;
        protected Label Label127;
        protected Label lbl181;
        protected CheckBoxList chk181;
        protected Label lbl182;
        protected CheckBoxList chk182;
        protected Label lbl183;
        protected CheckBoxList chk183;
        protected Label lbl184;
        protected CheckBoxList chk184;
        protected Label lbl185;
        protected CheckBoxList chk185;
        protected Label lbl186;
        protected CheckBoxList chk186;
        protected Label lbl187;
        protected CheckBoxList chk187;
        protected Label Label128;
        protected Label Label129;
        protected Label Label130;
        protected Label Label131;
        protected Label Label132;
        protected Label Label133;
        protected Label Label134;
        protected Label lbl191;
        protected CheckBoxList chk191;
        protected Label lbl192;
        protected CheckBoxList chk192;
        protected Label lbl193;
        protected CheckBoxList chk193;
        protected Label lbl194;
        protected CheckBoxList chk194;
        protected Label lbl195;
        protected CheckBoxList chk195;
        protected Label lbl196;
        protected CheckBoxList chk196;
        protected Label lbl197;
        protected CheckBoxList chk197;
        protected Label Label135;
        protected Label Label136;
        protected Label Label137;
        protected Label Label138;
        protected Label Label139;
        protected Label Label140;
        protected Label Label141;
        protected Label lbl201;
        protected CheckBoxList chk201;
        protected Label lbl202;
        protected CheckBoxList chk202;
        protected Label lbl203;
        protected CheckBoxList chk203;
        protected Label lbl204;
        protected CheckBoxList chk204;
        protected Label lbl205;
        protected CheckBoxList chk205;
        protected Label lbl206;
        protected CheckBoxList chk206;
        protected Label lbl207;
        protected CheckBoxList chk207;
        protected Label Label142;
        protected Label Label143;
        protected Label Label144;
        protected Label Label145;
        protected Label Label146;
        protected Label Label147;
        protected Label Label148;
        protected Label lbl211;
        protected CheckBoxList chk211;
        protected Label lbl212;
        protected CheckBoxList chk212;
        protected Label lbl213;
        protected CheckBoxList chk213;
        protected Label lbl214;
        protected CheckBoxList chk214;
        protected Label lbl215;
        protected CheckBoxList chk215;
        protected Label lbl216;
        protected CheckBoxList chk216;
        protected Label lbl217;
        protected CheckBoxList chk217;
        protected Label Label149;
        protected Label Label150;
        protected Label Label151;
        protected Label Label152;
        protected Label Label153;
        protected Label Label154;
        protected Label Label155;
        protected Label lbl221;
        protected CheckBoxList chk221;
        protected Label lbl222;
        protected CheckBoxList chk222;
        protected Label lbl223;
        protected CheckBoxList chk223;
        protected Label lbl224;
        protected CheckBoxList chk224;
        protected Label lbl225;
        protected CheckBoxList chk225;
        protected Label lbl226;
        protected CheckBoxList chk226;
        protected Label lbl227;
        protected CheckBoxList chk227;
        protected Label Label156;
        protected Label Label157;
        protected Label Label158;
        protected Label Label159;
        protected Label Label160;
        protected Label Label161;
        protected Label Label162;
        protected Label lbl231;
        protected CheckBoxList chk231;
        protected Label lbl232;
        protected CheckBoxList chk232;
        protected Label lbl233;
        protected CheckBoxList chk233;
        protected Label lbl234;
        protected CheckBoxList chk234;
        protected Label lbl235;
        protected CheckBoxList chk235;
        protected Label lbl236;
        protected CheckBoxList chk236;
        protected Label lbl237;
        protected CheckBoxList chk237;
        protected Label Label163;
        protected Label Label164;
        protected Label Label165;
        protected Label Label166;
        protected Label Label167;
        protected Label Label168;
        protected Label Label169;
        protected Label lbl241;
        protected CheckBoxList chk241;
        protected Label lbl242;
        protected CheckBoxList chk242;
        protected Label lbl243;
        protected CheckBoxList chk243;
        protected Label lbl244;
        protected CheckBoxList chk244;
        protected Label lbl245;
        protected CheckBoxList chk245;
        protected Label lbl246;
        protected CheckBoxList chk246;
        protected Label lbl247;
        protected CheckBoxList chk247;
        protected Label Label170;
        protected Label Label171;
        protected Label Label172;
        protected Label Label173;
        protected Label Label174;
        protected Label Label175;
        protected Label Label176;
        protected Label lbl251;
        protected CheckBoxList chk251;
        protected Label lbl252;
        protected CheckBoxList chk252;
        protected Label lbl253;
        protected CheckBoxList chk253;
        protected Label lbl254;
        protected CheckBoxList chk254;
        protected Label lbl255;
        protected CheckBoxList chk255;
        protected Label lbl256;
        protected CheckBoxList chk256;
        protected Label lbl257;
        protected CheckBoxList chk257;
        protected Label Label177;
        protected Label Label178;
        protected Label Label179;
        protected Label Label180;
        protected Label Label181;
        protected Label Label182;
        protected Label Label183;
        protected Label lbl261;
        protected CheckBoxList chk261;
        protected Label lbl262;
        protected CheckBoxList chk262;
        protected Label lbl263;
        protected CheckBoxList chk263;
        protected Label lbl264;
        protected CheckBoxList chk264;
        protected Label lbl265;
        protected CheckBoxList chk265;
        protected Label lbl266;
        protected CheckBoxList chk266;
        protected Label lbl267;
        protected CheckBoxList chk267;
        protected HtmlTable WeekPanel2;
        protected HtmlTable WeekPanel3;
        protected HtmlTable WeekPanel4;
        protected HtmlTable WeekPanel5;
        protected HtmlTable WeekPanel6;
        protected HtmlTable WeekPanel7;
        protected HtmlTable WeekPanel8;
        protected HtmlTable WeekPanel9;
        protected HtmlTable WeekPanel10;
        protected HtmlTable WeekPanel11;
        protected HtmlTable WeekPanel12;
        protected HtmlTable WeekPanel13;
        protected HtmlTable WeekPanel14;
        protected HtmlTable WeekPanel15;
        protected HtmlTable WeekPanel16;
        protected HtmlTable WeekPanel17;
        protected HtmlTable WeekPanel18;
        protected HtmlTable WeekPanel19;
        protected HtmlTable WeekPanel20;
        protected HtmlTable WeekPanel21;
        protected HtmlTable WeekPanel22;
        protected HtmlTable WeekPanel23;
        protected HtmlTable WeekPanel24;
        protected HtmlTable WeekPanel25;
        protected HtmlTable WeekPanel26;
        protected Button Button1;
        protected Button Button2;
        protected Button Button3;
        protected DataGrid dgDataXs1;
        protected LinkButton Linkbutton11;
        protected HtmlTable tblchoskxs;
        protected ImageButton Imagebutton4;
        protected HtmlTable SelectedStudentsPanel;
        protected DropDownList StudentTypeDropDown;
        protected ImageButton btnSearch;
        protected Label RegularCountLabel;
        protected Label AuditCountLabel;
        /// <summary>
        /// Regular-list students (saved with lb '0'): item value is the student number and the text
        /// is "number name". cmdAdd_Click writes a row for every item whether or not it is ticked;
        /// ticks only mark items for removal or range selection.
        /// </summary>
        protected CheckBoxList chklistrgap;
        /// <summary>
        /// Audit-list students (saved with lb '1'), kept and counted separately from the regular
        /// list but excluded from student searches in the same way.
        /// </summary>
        protected CheckBoxList AuditStudentList;
        protected LinkButton Linkbutton13;
        protected LinkButton Linkbutton12;
        protected DropDownList DropDownList1;
        /// <summary>
        /// Holds weeks 1 to N from BindYf; its SelectedIndex is the start week minus one, which the
        /// week-copy loops compare against.
        /// </summary>
        protected DropDownList StartWeekDropDown;
        /// <summary>
        /// Holds the same weeks; its item count bounds the save and restore loops, and its
        /// SelectedIndex + 1 is the last week the copy buttons touch.
        /// </summary>
        protected DropDownList EndWeekDropDown;
        /// <summary>
        /// Summary of the chosen weeks and periods, built by the three week-copy buttons and saved
        /// as sksj; a teacher or classroom conflict clears it.
        /// </summary>
        protected TextBox ScheduleTimeTextBox;
        protected LinkButton Linkbutton14;
        protected LinkButton Linkbutton15;
        protected DropDownList CollegeFilterDropDown;
        protected Label lblskfs;
        /// <summary>
        /// The offering's own college, saved as yx; it also filters the course picker and is the
        /// comparison college for the teacher radios.
        /// </summary>
        protected DropDownList txtYXSH;
        /// <summary>
        /// Disabled; its selection is the current term or the session pk_xxxq term, and the
        /// term-scoped queries on this page read its SelectedValue.
        /// </summary>
        protected DropDownList TermDropDown;
        protected TextBox StudentIdFromTextBox;
        protected TextBox StudentIdToTextBox;
        protected TextBox RangeFromTextBox;
        protected TextBox txtexh;
        protected Button SelectRangeButton;
        protected Button AddByIdButton;
        protected TextBox StudentIdFromTextBox2;
        protected TextBox StudentIdToTextBox2;
        protected Button SelectAuditRangeButton;
        protected TextBox AuditRangeToTextBox;
        protected TextBox AuditRangeFromTextBox;
        protected TextBox CxStudentCodeTextBox;
        protected Button AddCxStudentButton;
        protected TextBox HkStudentCodeTextBox;
        protected Button AddHkStudentButton;
        protected RadioButton PublicTeacherRadio;
        protected RadioButton SameCollegeRadio;
        protected CheckBox MinorStudentCheckBox;
        protected CheckBox ExtensionStudentCheckBox;
        protected LinkButton btnClose;
        /// <summary>
        /// When ticked, cmdAdd_Click runs the classroom, main-teacher and student clash checks
        /// before committing.
        /// </summary>
        protected CheckBox ConflictCheckCheckBox;
        protected RadioButton OtherCollegeRadio;
        protected TextBox ClassNoteTextBox;
        protected SearchNj SearchNj1;
        protected DropDownList CollegeDropDown;
        protected DropDownList StudyPlaceDropDown;
        protected DropDownList PairedClassDropDown;
        protected DropDownList StudyModeDropDown;
        protected CheckBox TrainingPlanCheckBox;
        protected TextBox BackupStudentCodeTextBox;
        protected Button AddBackupStudentButton;
        protected DropDownList MajorDropDown;

        /// <summary>
        /// Page_Load runs before control events on every request, postbacks included. Its
        /// unconditional part resets visibility so that only a handler running later in the same
        /// request, such as choosekc_Click or rblYf_SelectedIndexChanged, can leave a picker or
        /// week panel showing in the response.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            CoursePanel.Visible = false;
            InstructorPanel.Visible = false;
            TeacherPanel.Visible = false;
            // A non-empty Gmis_LoginUserYx in session offers the same-college and public teacher
            // filters; an empty one offers same-college and other-college. BindDataJs reads
            // whichever of these radios is checked to narrow the teacher grid.
            if (ts.IsNull(Session["Gmis_LoginUserYx"], "").ToString() != "")
            {
                SameCollegeRadio.Visible = true;
                PublicTeacherRadio.Visible = true;
                OtherCollegeRadio.Visible = false;
            }
            else
            {
                SameCollegeRadio.Visible = true;
                PublicTeacherRadio.Visible = false;
                OtherCollegeRadio.Visible = true;
            }

            HtmlTable tbl;
            // Weeks 1 to 26 are looked up by name and each is hidden here, even on the first
            // request; a missing panel id would make the Visible assignment throw.
            for (int i = 1; i <= 26; i++)
            {
                tbl = (HtmlTable)Page.FindControl("WeekPanel" + Convert.ToString(i));
                tbl.Visible = false;
            }
            
            if (!Page.IsPostBack)
            {
                // BindDrop has to run before the edit block because it creates the period items
                // and date labels of the week grid, and the restore loop below matches saved rows
                // against exactly those items and label texts.
                BindDrop();

                #region 修改
                // The student chooser starts hidden; Linkbutton11_Click and the student handlers
                // show it again.
                SelectedStudentsPanel.Visible = false;
                // A non-empty id puts the page in edit mode; without one the page opens as a new
                // class with nothing loaded into the student lists.
                if (ts.IsNull(Request.QueryString["id"], "").ToString() != "")
                {
                    LogicLayer.ClassOfferingLogic fndb = new LogicLayer.ClassOfferingLogic();
                    // GetDetails receives the raw query-string id; the fields of the returned
                    // details object are then copied into the form controls.
                    LogicLayer.py_kkbjDetails dbfnDetails = fndb.GetDetails(ts.IsNull(Request.QueryString["id"], "").ToString());
                    // Every term item is deselected before the match is selected, because BindDrop
                    // has already selected a term and a DropDownList with two selected items
                    // throws when it renders. If no item matches the saved termcode, none is
                    // marked and the list falls back to its first item.
                    for (int i = 0; i < TermDropDown.Items.Count; i++)
                    {
                        if (TermDropDown.Items[i].Selected)
                        {
                            TermDropDown.Items[i].Selected = false;
                        }
                        if (TermDropDown.Items[i].Value == dbfnDetails.termcode)
                        {
                            TermDropDown.Items[i].Selected = true;
                        }
                    }
                    ClassNoteTextBox.Text = dbfnDetails.bz;
                    ClassNameTextBox.Text = dbfnDetails.bjmc;
                    CourseCodeTextBox.Text = dbfnDetails.kcbh;
                    PageCtrl.SetDrpValue(txtYXSH, dbfnDetails.yx);
                    CourseNameTextBox.Text = dbfnDetails.kcmc;
                    CreditTextBox.Text = dbfnDetails.kcxf;
                    HoursTextBox.Text = dbfnDetails.kczxs;

                    MainTeacherCodeTextBox.Text = dbfnDetails.zjjsbh;
                    // The displayed name comes from InstructorLogic, looked up by zjjsbh, not from
                    // the class details; TeacherInfoLogic below likewise supplies address and
                    // capacity from jsbh.
                    LogicLayer.PY_RKJSDetails jsdb = new LogicLayer.InstructorLogic().GetDetails(dbfnDetails.zjjsbh);
                    MainTeacherNameTextBox.Text = jsdb.JSXM;
                    AssistantTeacherTextBox.Text = dbfnDetails.fjjs;
                    TeacherCodeTextBox.Text = dbfnDetails.jsbh;

                    LogicLayer.PY_JSJBXXDetails rkdb = new LogicLayer.TeacherInfoLogic().GetDetails(dbfnDetails.jsbh);
                    TeacherAddressTextBox.Text = rkdb.DZ;
                    TeacherCapacityTextBox.Text = rkdb.SKRL;
                    // kkfs is stored as "1" or "0"; cmdAdd_Click writes it back the same way from
                    // this box, and the same value keys the dm_skfs lookup at the end of this
                    // block.
                    if (dbfnDetails.kkfs == "1")
                        OpenModeCheckBox.Checked = true;
                    else
                        OpenModeCheckBox.Checked = false;

                    // The three counts are shown as stored; on save the two smaller boxes are
                    // overwritten with EnrollmentTextBox's text.
                    EnrollmentTextBox.Text = dbfnDetails.rnrs;
                    txtrnbxrs.Text = dbfnDetails.rnbxrs;
                    txtrnxxrs.Text = dbfnDetails.rnxxrs;

                    ScheduleTimeTextBox.Text = dbfnDetails.sksj;

                    // Names join week and day without a separator: week 1 day 1 is "chk11", week
                    // 12 day 3 is "chk123". The day is a single digit from 1 to 7, so the names
                    // stay unambiguous. The week bound is EndWeekDropDown's item count, which
                    // BindYf set to the term's week count.
                    for (int i = 1; i <= EndWeekDropDown.Items.Count; i++)
                    {
                        for (int j = 1; j <= 7; j++)
                        {
                            CheckBoxList chkclass = (CheckBoxList)Page.FindControl("chk" + Convert.ToString(i) + Convert.ToString(j));
                            Label lbldate = (Label)Page.FindControl("lbl" + Convert.ToString(i) + Convert.ToString(j));
                            // Weeks or days with no control of that name are skipped; days outside
                            // the term have controls but no bound items, so the inner loop does
                            // nothing for them.
                            if (chkclass != null && lbldate != null)
                            {
                                for (int k = 0; k < chkclass.Items.Count; k++)
                                {
                                    // One query runs per period item, matching the class id, the
                                    // label's yyyy-MM-dd date text and the period id; any row
                                    // ticks the box. With 20 weeks, 7 days and 10 periods that is
                                    // up to 1,400 queries, each opening its own connection through
                                    // QueryDataset.
                                    DataTable dt = QueryDataset("select * from py_kkbj_sj where bjid=@bjid and rq=@rq and jcid=@jcid", new SqlParameter("@bjid", ts.IsNull(Request.QueryString["id"], "").ToString()), new SqlParameter("@rq", lbldate.Text), new SqlParameter("@jcid", chkclass.Items[k].Value)).Tables[0];
                                    if (dt.Rows.Count > 0)
                                        chkclass.Items[k].Selected = true;
                                }
                            }
                        }
                    }

                    // Regular (lb '0') students come from two branches joined by UNION: those
                    // whose number is not in xj_jxsjbxx take their "number name" text from xj, and
                    // those that are take it from xj_jxsjbxx. The combined rows are ordered by
                    // student number.
                    DataTable dt2 = QueryDataset("select id,xh,bjid,lb,xksj,xm=(select xh+' '+xm from xj where xj.xh=a.xh) from py_kkbj_xkjg a where a.lb='0' and  a.bjid=@bjid and a.xh not in(select xh from xj_jxsjbxx) union select id,xh,bjid,lb,xksj,xm=(select xh+' '+xm from xj_jxsjbxx where xj_jxsjbxx.xh=a.xh) from py_kkbj_xkjg a where a.lb='0' and  a.bjid=@bjid and a.xh in(select xh from xj_jxsjbxx) order by a.xh ", new SqlParameter("@bjid", ts.IsNull(Request.QueryString["id"], "").ToString())).Tables[0];
                    chklistrgap.DataSource = dt2.DefaultView;
                    chklistrgap.DataBind();

                    // Audit (lb '1') students are read through xj only, with no xj_jxsjbxx branch
                    // and no explicit order.
                    dt2 = QueryDataset("select id,xh,bjid,lb,xksj,xm=(select xh+' '+xm from xj where xj.xh=a.xh) from py_kkbj_xkjg a where a.lb='1' and  a.bjid=@bjid", new SqlParameter("@bjid", ts.IsNull(Request.QueryString["id"], "").ToString())).Tables[0];
                    AuditStudentList.DataSource = dt2.DefaultView;
                    AuditStudentList.DataBind();

                    // The three labels are derived from the bound lists, not from a stored count;
                    // Label2 is the value cmdAdd_Click later saves as xkrs.
                    int iRs = chklistrgap.Items.Count + AuditStudentList.Items.Count;
                    Label2.Text = iRs.ToString();
                    RegularCountLabel.Text = chklistrgap.Items.Count.ToString();
                    AuditCountLabel.Text = AuditStudentList.Items.Count.ToString();
                    // ExecuteScalar yields null when no dm_skfs row matches, and the string cast
                    // passes that null through to the label.
                    lblskfs.Text = (string)QueryScalar("select skfs from dm_skfs where skfsm=@skfsm", new SqlParameter("@skfsm", dbfnDetails.kkfs));
                }
                #endregion
            }
        }


        /// <summary>
        /// Order matters: TermDropDown must be bound and selected first because BindYf and
        /// BindDropYpbj read its SelectedValue, and BindDropYx must fill CollegeDropDown before
        /// BindDropZy reads that list's SelectedValue.
        /// </summary>
        private void BindDrop()
        {
            // Every py_tabterm row is listed; the current term is then chosen by comparing each
            // item value with a scalar query result.
            TermDropDown.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select termcode,termname from py_tabterm");
            TermDropDown.DataTextField = "termname";
            TermDropDown.DataValueField = "termcode";
            TermDropDown.DataBind();
            for (int i = 0; i < TermDropDown.Items.Count; i++)
            {
                // ExecuteScalar returns the first column of the first row, so selecting
                // termcode,termname still yields just a termcode. The query runs once per list
                // item; if several rows had currentxq '1', only one of them would be used.
                if (TermDropDown.Items[i].Value == (ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select termcode,termname from py_tabterm where currentxq='1'"), "")).ToString())
                    TermDropDown.Items[i].Selected = true;
            }
            // The term cannot be changed on this page; it stays the current term or the session
            // override applied below.
            TermDropDown.Enabled = false;

            string strXWH = (ts.IsNull(QueryScalar("select xwhbh from py_xs where xsbh=@xsbh", new SqlParameter("@xsbh", Session["Gmis_LoginUserYx"].ToString())), "")).ToString();
            // With a college in session, both college lists show every college and preselect the
            // session's one. Assigning SelectedValue a value missing from the bound list throws,
            // so the session value has to be an xsbh present in py_xs.
            if (Session["Gmis_LoginUserYx"].ToString() != "")
            {
                txtYXSH.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from py_xs ").Tables[0].DefaultView;
                txtYXSH.DataTextField = "xsmc";
                txtYXSH.DataValueField = "xsbh";
                txtYXSH.DataBind();
                txtYXSH.SelectedValue = Session["Gmis_LoginUserYx"].ToString();
                CollegeFilterDropDown.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from py_xs ").Tables[0].DefaultView;
                CollegeFilterDropDown.DataTextField = "xsmc";
                CollegeFilterDropDown.DataValueField = "xsbh";
                CollegeFilterDropDown.DataBind();
                CollegeFilterDropDown.SelectedValue = Session["Gmis_LoginUserYx"].ToString();
            }
            else
            {
                txtYXSH.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, "select * from py_xs order by xsbh").Tables[0].DefaultView;
                txtYXSH.DataTextField = "xsmc";
                txtYXSH.DataValueField = "xsbh";
                txtYXSH.DataBind();
                CollegeFilterDropDown.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from py_xs order by xsbh").Tables[0].DefaultView;
                CollegeFilterDropDown.DataTextField = "xsmc";
                CollegeFilterDropDown.DataValueField = "xsbh";
                CollegeFilterDropDown.DataBind();
            }
            // The placeholder with an empty value is added only when no college is in session. An
            // empty CollegeFilterDropDown value makes BindDataRkjs drop its college condition.
            if (Session["Gmis_LoginUserYx"].ToString() == "")
            {
                txtYXSH.Items.Insert(0, new ListItem("--请选择--", ""));
                CollegeFilterDropDown.Items.Insert(0, new ListItem("--请选择--", ""));
            }
            // A pk_xxxq term in session overrides the current term; as in Page_Load, the old
            // selection is cleared first so that one item ends up selected.
            if (ts.IsNull(Session["pk_xxxq"], "").ToString() != "")
            {
                for (int i = 0; i < TermDropDown.Items.Count; i++)
                {
                    if (TermDropDown.Items[i].Selected)
                    {
                        TermDropDown.Items[i].Selected = false;
                    }
                    if (TermDropDown.Items[i].Value == Session["pk_xxxq"].ToString())
                    {
                        TermDropDown.Items[i].Selected = true;
                    }
                }
            }
            // BindYf reads the selected term's begin and end dates, so it must come after the term
            // choice above; it also fills WeekRadioList and the start and end week lists.
            BindYf();
            BindDropYx();
            BindDropZy();
            BindDropXxdd();
            // BindDropYpbj filters its classes by the selected term, so it also depends on the
            // choice made above.
            BindDropYpbj();
            BindDropXxfs();
            SearchNj1.BindDrop(false);
            // No placeholder is added here, so the first category is selected and BindDataChoxs
            // adds its xslb condition unless that category's code is empty.
            DataView dv1 = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from dm_xslb").Tables[0].DefaultView;
            StudentTypeDropDown.DataSource = dv1;
            StudentTypeDropDown.DataTextField = "xslb";
            StudentTypeDropDown.DataValueField = "xslbm";
            StudentTypeDropDown.DataBind();
        }
        /// <summary>
        /// An empty placeholder comes first; while it is selected the student search leaves out its
        /// a.xxdd condition.
        /// </summary>
        public void BindDropXxdd()
        {

            StudyPlaceDropDown.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from dm_xxdd").Tables[0].DefaultView;
            StudyPlaceDropDown.DataTextField = "dmmc";
            StudyPlaceDropDown.DataValueField = "dm";
            StudyPlaceDropDown.DataBind();
            StudyPlaceDropDown.Items.Insert(0, new ListItem("--请选择--", ""));
        }
        /// <summary>
        /// Candidates are the selected term's classes whose yx is '999'. Choosing one limits the
        /// student search to students enrolled in that class; the placeholder applies no such
        /// limit.
        /// </summary>
        public void BindDropYpbj()
        {

            PairedClassDropDown.DataSource = QueryDataset("select [id],bjmc from py_kkbj where termcode=@termcode and yx='999'", new SqlParameter("@termcode", TermDropDown.SelectedValue)).Tables[0].DefaultView;
            PairedClassDropDown.DataTextField = "bjmc";
            PairedClassDropDown.DataValueField = "id";
            PairedClassDropDown.DataBind();
            PairedClassDropDown.Items.Insert(0, new ListItem("--请选择--", ""));
        }
        /// <summary>
        /// An empty placeholder comes first; only a chosen mode adds the a.xxfsm condition to the
        /// student search.
        /// </summary>
        public void BindDropXxfs()
        {

            StudyModeDropDown.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from dm_xxfs").Tables[0].DefaultView;
            StudyModeDropDown.DataTextField = "xxfs";
            StudyModeDropDown.DataValueField = "xxfsm";
            StudyModeDropDown.DataBind();
            StudyModeDropDown.Items.Insert(0, new ListItem("--请选择--", ""));
        }


        /// <summary>
        /// Fills CollegeDropDown, the college filter of the student search, in one of three ways
        /// chosen by the session college.
        /// </summary>
        public void BindDropYx()
        {
            // strXWH is the xwhbh of the session college's own py_xs row, or empty when there is
            // no such row.
            string strXWH = (ts.IsNull(QueryScalar("select xwhbh from py_xs where xsbh=@xsbh", new SqlParameter("@xsbh", Session["Gmis_LoginUserYx"].ToString())), "")).ToString();
            // The first else pairs with the inner if and the second with the outer one. A session
            // college different from its own xwhbh lists the rows matching that code through LIKE.
            // A session college equal to its xwhbh lists every college whose xwhbh is that code,
            // so if college "A" has xwhbh "A", all colleges under "A" appear. No session college
            // lists all colleges.
            if (Session["Gmis_LoginUserYx"].ToString() != "")
                if (Session["Gmis_LoginUserYx"].ToString() != strXWH)
                {
                    CollegeDropDown.DataSource = QueryDataset("select * from py_xs where xsbh like @xsbh order by xsbh", new SqlParameter("@xsbh", Session["Gmis_LoginUserYx"].ToString())).Tables[0].DefaultView;
                    CollegeDropDown.DataTextField = "xsmc";
                    CollegeDropDown.DataValueField = "xsbh";
                    CollegeDropDown.DataBind();
                }
                else
                {
                    CollegeDropDown.DataSource = QueryDataset("select * from py_xs where xsbh in (select xsbh from py_xs where xwhbh=@xwhbh)", new SqlParameter("@xwhbh", Session["Gmis_LoginUserYx"].ToString())).Tables[0].DefaultView;
                    CollegeDropDown.DataTextField = "xsmc";
                    CollegeDropDown.DataValueField = "xsbh";
                    CollegeDropDown.DataBind();
                }
            else
            {
                CollegeDropDown.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from py_xs order by xsbh").Tables[0].DefaultView;
                CollegeDropDown.DataTextField = "xsmc";
                CollegeDropDown.DataValueField = "xsbh";
                CollegeDropDown.DataBind();
            }
            // Only the unrestricted case gets an empty placeholder, which drops the yxsh condition
            // from the student search.
            if (Session["Gmis_LoginUserYx"].ToString() == "") CollegeDropDown.Items.Insert(0, new ListItem("--请选择--", ""));
        }
        /// <summary>
        /// Majors are those linked in py_xs_zy to the selected college with xslb '0'. With the
        /// placeholder selected the lookup uses xsbh '', so only rows stored under an empty code
        /// could match. drpyx_SelectedIndexChanged rebuilds this list when the college changes.
        /// </summary>
        private void BindDropZy()
        {
            MajorDropDown.DataSource = QueryDataset("select zydm,mc from py_zy where zydm in (select zydm from py_xs_zy where xsbh=@xsbh and xslb='0') order by zydm", new SqlParameter("@xsbh", CollegeDropDown.SelectedValue)).Tables[0].DefaultView;
            MajorDropDown.DataTextField = "mc";
            MajorDropDown.DataValueField = "zydm";
            MajorDropDown.DataBind();
            MajorDropDown.Items.Insert(0, new ListItem("--请选择--", ""));
        }

        /// <summary>
        /// Builds the schedule grid for the selected term: one radio item per week, and for each
        /// day inside the term a dated label and a checkbox list of all periods.
        /// </summary>
        private void BindYf()
        {
            // Sizes 27 and 8 let weeks 1 to 26 and days 1 to 7 be used as direct indexes. The
            // arrays are created here on the first-request path only, so postback handlers locate
            // the same controls with Page.FindControl.
            WeekLabelGrid = new Label[27][];
            WeekCheckGrid = new CheckBoxList[27][];
            for (int j = 1; j <= 26; j++)
            {
                WeekCheckGrid[j] = new CheckBoxList[8];
                WeekLabelGrid[j] = new Label[8];
            }

            // Each period's text is a time-of-day word chosen by sjbz followed by its name, and
            // its value is the period id that py_kkbj_sj stores as jcid. Ordering by sjbz then
            // sortid keeps every day's items in the same order, which the week-copy buttons rely
            // on when they copy ticks by item index.
            DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select id,case when sjbz='1' then '上午' when sjbz='2' then '下午' when sjbz='3' then '晚上' end+mc mc from py_kcjc order by sjbz,sortid").Tables[0].DefaultView;
            // The third column is the week count: SQL Server's datediff(week) counts the Sunday
            // boundaries crossed, plus one. A term from a Monday to the Friday seventeen weeks and
            // four days later crosses 17 boundaries and gives 18 weeks.
            DataTable dtRankBegin = QueryDataset("select begindate,enddate,datediff(week,begindate,enddate)+1 from py_tabterm where termcode=@termcode", new SqlParameter("@termcode", TermDropDown.SelectedValue)).Tables[0];
            //对变量进行初始化   
            WeekRadioList.Items.Clear();
            // With no row for the selected term nothing is added: the radio and week lists stay
            // empty and no grid cell gets dates or periods.
            if (dtRankBegin.Rows.Count > 0)
            {
                DateTime firstDay = DateTime.Parse(dtRankBegin.Rows[0][0].ToString()); //本学年第一天日期   
                DateTime endDay = DateTime.Parse(dtRankBegin.Rows[0][1].ToString()); //本学年最后一天日期   
                DateTime temDate;

                // nameId is the term's week count; the grid arrays hold weeks 1 to 26, so it has
                // to stay within that range for the loops below.
                int nameId = Int32.Parse(dtRankBegin.Rows[0][2].ToString());
                // GetCheckbox must run after the arrays are created above and before any cell is
                // written.
                GetCheckbox();
                for (int i = 1; i <= nameId; i++)//设置周次列表   
                {
                    // The value is the week number N; handlers treat SelectedIndex + 1 as the same
                    // number because weeks are added in order from 1.
                    ListItem li = new ListItem("第" + i + "周", i.ToString());
                    WeekRadioList.Items.Add(li);
                    StartWeekDropDown.Items.Add(new ListItem(li.Text, li.Value));
                    EndWeekDropDown.Items.Add(new ListItem(li.Text, li.Value));
                }
                // Defaults: week 1 is shown, and the range runs from the first to the last week.
                WeekRadioList.Items[0].Selected = true;
                StartWeekDropDown.Items[0].Selected = true;
                EndWeekDropDown.SelectedIndex = EndWeekDropDown.Items.Count - 1;
                //填充课程表的日期和正学院计划时间   
                for (int i = 1; i <= nameId; i++)
                {
                    int iFirstDay;

                    // .NET numbers Sunday as 0, so the switch maps the term's first day to 1 for
                    // Monday through 7 for Sunday; the default branch cannot be reached with a
                    // valid DayOfWeek.
                    switch (firstDay.DayOfWeek)
                    {
                        case DayOfWeek.Monday: iFirstDay = 1;
                            break;
                        case DayOfWeek.Tuesday: iFirstDay = 2;
                            break;
                        case DayOfWeek.Wednesday: iFirstDay = 3;
                            break;
                        case DayOfWeek.Thursday: iFirstDay = 4;
                            break;
                        case DayOfWeek.Friday: iFirstDay = 5;
                            break;
                        case DayOfWeek.Saturday: iFirstDay = 6;
                            break;
                        case DayOfWeek.Sunday: iFirstDay = 7;
                            break;
                        default: iFirstDay = 0;
                            break;
                    }
                    // temDate is the Monday of week i. For a term starting on a Wednesday,
                    // iFirstDay is 3, so week 1 starts two days before the first day and week 2
                    // starts five days after it.
                    temDate = firstDay.AddDays((7 * (i - 1)) - iFirstDay + 1);
                    DateTime forDay;
                    for (int DayIndex = 1; DayIndex <= 7; DayIndex++)
                    {
                        forDay = temDate.AddDays(DayIndex - 1);
                        // Days before the first day or after the last get neither a date nor
                        // items; the save and restore loops then find no items there and skip
                        // them.
                        if (forDay >= firstDay && forDay <= endDay)
                        {
                            // This yyyy-MM-dd text is what the save loop stores as rq and what the
                            // restore loop matches against, so saved periods are found again only
                            // while both use this same text.
                            WeekLabelGrid[i][DayIndex].Text = forDay.ToString("yyyy-MM-dd");
                            WeekCheckGrid[i][DayIndex].DataSource = dv;
                            WeekCheckGrid[i][DayIndex].DataBind();
                            // Days whose month and day are 05-01, 10-01 or 01-01 are coloured red,
                            // label and checkboxes alike; this changes only the colour, and they
                            // can still be ticked.
                            if (forDay.ToString("MMdd") == "0501" || forDay.ToString("MMdd") == "1001" || forDay.ToString("MMdd") == "0101")
                            {
                                WeekLabelGrid[i][DayIndex].ForeColor = System.Drawing.Color.Red;
                                WeekCheckGrid[i][DayIndex].ForeColor = System.Drawing.Color.Red;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Loads both arrays by the chk/lbl naming pattern for weeks 1 to 26 and days 1 to 7. A
        /// name with no control leaves null in its slot, and BindYf then throws if that cell lies
        /// inside the term.
        /// </summary>
        private void GetCheckbox()
        {
            for (int i = 1; i <= 26; i++)
            {
                for (int j = 1; j < 8; j++)
                {
                    WeekCheckGrid[i][j] = (CheckBoxList)Page.FindControl("chk" + Convert.ToString(i) + Convert.ToString(j));
                    WeekLabelGrid[i][j] = (Label)Page.FindControl("lbl" + Convert.ToString(i) + Convert.ToString(j));
                }
            }
        }

        /// <summary>
        /// Shared by every helper below: it binds the command to the given connection and
        /// transaction, null when there is none, and adds the parameters.
        /// </summary>
        private static SqlCommand BuildCommand(SqlConnection connection, SqlTransaction transaction, string sql, SqlParameter[] parameters)
        {
            SqlCommand command = new SqlCommand(sql, connection, transaction);
            foreach (SqlParameter parameter in parameters)
            {
                // A SqlParameter whose Value is null is sent as not supplied, so a query that uses
                // it fails; DBNull.Value sends SQL NULL instead. The caller's parameter objects
                // are changed in place.
                if (parameter.Value == null) parameter.Value = DBNull.Value;
                // A SqlParameter can belong to one command's collection at a time, which is why
                // each helper clears the collection after running.
                command.Parameters.Add(parameter);
            }
            return command;
        }

        /// <summary>
        /// Opens a fresh connection per call and disposes it. SqlDataAdapter.Fill opens and closes
        /// a closed connection by itself, so no Open call is needed. Work done here is outside any
        /// save transaction.
        /// </summary>
        private static DataSet QueryDataset(string sql, params SqlParameter[] parameters)
        {
            using (SqlConnection connection = new SqlConnection(DbConfig.GetSetting()))
            using (SqlCommand command = BuildCommand(connection, null, sql, parameters))
            {
                DataSet ds = new DataSet();
                new SqlDataAdapter(command).Fill(ds);
                command.Parameters.Clear();
                return ds;
            }
        }

        /// <summary>
        /// Runs on the transaction's own connection, which must already be open, and leaves it
        /// open; cmdAdd_Click uses it so reads see rows written earlier in the same transaction.
        /// </summary>
        private static DataSet QueryDataset(SqlTransaction transaction, string sql, params SqlParameter[] parameters)
        {
            using (SqlCommand command = BuildCommand(transaction.Connection, transaction, sql, parameters))
            {
                DataSet ds = new DataSet();
                new SqlDataAdapter(command).Fill(ds);
                command.Parameters.Clear();
                return ds;
            }
        }

        /// <summary>
        /// Opens the connection explicitly because ExecuteScalar needs it open. The result is null
        /// when no row comes back and DBNull.Value when the first cell is NULL.
        /// </summary>
        private static object QueryScalar(string sql, params SqlParameter[] parameters)
        {
            using (SqlConnection connection = new SqlConnection(DbConfig.GetSetting()))
            using (SqlCommand command = BuildCommand(connection, null, sql, parameters))
            {
                connection.Open();
                object result = command.ExecuteScalar();
                command.Parameters.Clear();
                return result;
            }
        }

        /// <summary>
        /// Transaction overload; the sibling-class count in cmdAdd_Click uses it so the count sees
        /// uncommitted writes.
        /// </summary>
        private static object QueryScalar(SqlTransaction transaction, string sql, params SqlParameter[] parameters)
        {
            using (SqlCommand command = BuildCommand(transaction.Connection, transaction, sql, parameters))
            {
                object result = command.ExecuteScalar();
                command.Parameters.Clear();
                return result;
            }
        }

        /// <summary>
        /// Returns the rows affected; for a batch such as a delete followed by an insert the count
        /// covers both statements. Without a transaction each call takes effect on its own, in
        /// autocommit mode.
        /// </summary>
        private static int ExecuteSql(string sql, params SqlParameter[] parameters)
        {
            using (SqlConnection connection = new SqlConnection(DbConfig.GetSetting()))
            using (SqlCommand command = BuildCommand(connection, null, sql, parameters))
            {
                connection.Open();
                int count = command.ExecuteNonQuery();
                command.Parameters.Clear();
                return count;
            }
        }

        /// <summary>
        /// Runs inside the caller's transaction, so its changes stay pending until the caller
        /// commits or rolls back.
        /// </summary>
        private static int ExecuteSql(SqlTransaction transaction, string sql, params SqlParameter[] parameters)
        {
            using (SqlCommand command = BuildCommand(transaction.Connection, transaction, sql, parameters))
            {
                int count = command.ExecuteNonQuery();
                command.Parameters.Clear();
                return count;
            }
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent attaches every event handler, Page_Load included, before base.OnInit
        /// raises Init, so the handlers are in place for the load and postback events that follow.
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
            this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            this.choosekc.Click += new System.EventHandler(this.choosekc_Click);
            this.LinkButton1.Click += new System.EventHandler(this.LinkButton1_Click);
            this.LinkButton2.Click += new System.EventHandler(this.LinkButton2_Click);
            this.LinkButton8.Click += new System.EventHandler(this.LinkButton8_Click);
            this.WeekRadioList.SelectedIndexChanged += new System.EventHandler(this.rblYf_SelectedIndexChanged);
            this.Button1.Click += new System.EventHandler(this.Button1_Click);
            this.Button2.Click += new System.EventHandler(this.Button2_Click);
            this.Button3.Click += new System.EventHandler(this.Button3_Click);
            this.Linkbutton11.Click += new System.EventHandler(this.Linkbutton11_Click);
            this.Linkbutton12.Click += new System.EventHandler(this.Linkbutton12_Click);
            this.SelectRangeButton.Click += new System.EventHandler(this.btnxz_Click);
            this.AddByIdButton.Click += new System.EventHandler(this.btnxh_Click);
            this.AddCxStudentButton.Click += new System.EventHandler(this.btncxxs_Click);
            this.AddHkStudentButton.Click += new System.EventHandler(this.btnhkxs_Click);
            this.Linkbutton13.Click += new System.EventHandler(this.Linkbutton13_Click);
            this.SelectAuditRangeButton.Click += new System.EventHandler(this.btnxz_wsxk_Click);
            this.ImageButton1.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton1_Click);
            this.Linkbutton6.Click += new System.EventHandler(this.Linkbutton6_Click);
            this.SameCollegeRadio.CheckedChanged += new System.EventHandler(this.lbybyx_CheckedChanged);
            this.PublicTeacherRadio.CheckedChanged += new System.EventHandler(this.lblggjs_CheckedChanged);
            this.OtherCollegeRadio.CheckedChanged += new System.EventHandler(this.lblqtyx_CheckedChanged);
            this.dgDataJs.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgDataJs_PageIndexChanged);
            this.dgDataJs.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgDataJs_SortCommand);
            this.dgDataJs.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgDataJs_UpdateCommand);
            this.Imagebutton2.Click += new System.Web.UI.ImageClickEventHandler(this.Imagebutton2_Click);
            this.cmdSeachEmp.Click += new System.EventHandler(this.cmdSeachEmp_Click);
            this.dgDatakc.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgDatakc_PageIndexChanged);
            this.dgDatakc.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgDatakc_SortCommand);
            this.dgDatakc.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgDatakc_UpdateCommand);
            this.Imagebutton3.Click += new System.Web.UI.ImageClickEventHandler(this.Imagebutton3_Click);
            this.Linkbutton4.Click += new System.EventHandler(this.Linkbutton4_Click);
            this.dgDatarkjs.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgDatarkjs_PageIndexChanged);
            this.dgDatarkjs.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgDatarkjs_SortCommand);
            this.dgDatarkjs.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgDatarkjs_UpdateCommand);
            this.Imagebutton4.Click += new System.Web.UI.ImageClickEventHandler(this.Imagebutton4_Click);
            this.CollegeDropDown.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
            this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
            this.dgDataXs1.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgDataXs1_PageIndexChanged);
            this.dgDataXs1.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgDataXs1_SortCommand);
            this.dgDataXs1.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgDataXs1_UpdateCommand);
            this.Linkbutton14.Click += new System.EventHandler(this.Linkbutton14_Click);
            this.Linkbutton15.Click += new System.EventHandler(this.Linkbutton15_Click);
            this.AddBackupStudentButton.Click += new System.EventHandler(this.btnbkxs_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        #region 课程

        /// <summary>
        /// Saves the form as one unit: the class row, its enrollments, copies of those enrollments
        /// on same-named classes, the dated periods and the optional conflict checks share one
        /// transaction, and any exception rolls all of them back.
        /// </summary>
        private void cmdAdd_Click(object sender, System.EventArgs e)
        {
            // A course code is required; without one nothing is written and only a message is
            // shown.
            if (CourseCodeTextBox.Text.Trim() == "")
            {
                PageCtrl.ShowMessage(this, "请选择课程！");
            }
            else
            {
                #region 保存
                #region 添加班级内容
                // The blank check sets "0", but both count boxes are then overwritten with
                // EnrollmentTextBox's text, so rnrs, rnbxrs and rnxxrs are all saved with the same
                // value.
                if (txtrnxxrs.Text.Trim() == "") txtrnxxrs.Text = "0";
                txtrnbxrs.Text = EnrollmentTextBox.Text;
                txtrnxxrs.Text = EnrollmentTextBox.Text;

                LogicLayer.ClassOfferingLogic cdb = new LogicLayer.ClassOfferingLogic();
                LogicLayer.ClassEnrollmentLogic cjg = new LogicLayer.ClassEnrollmentLogic();
                // With no id the lookup key is "0". Each field the form edits is then overwritten
                // from the controls, so the saved values of those fields do not depend on what the
                // details object held.
                LogicLayer.py_kkbjDetails cdbDetails = cdb.GetDetails(ts.IsNull(Request.QueryString["id"], "0").ToString());

                cdbDetails.termcode = TermDropDown.SelectedValue;
                cdbDetails.bjmc = ClassNameTextBox.Text;
                cdbDetails.kcbh = CourseCodeTextBox.Text;
                cdbDetails.yx = txtYXSH.SelectedValue;
                cdbDetails.kcmc = CourseNameTextBox.Text;
                // kccs is written as "1" on every save.
                cdbDetails.kccs = "1";
                cdbDetails.kcxf = CreditTextBox.Text;
                cdbDetails.kczxs = HoursTextBox.Text;
                cdbDetails.zjjsbh = MainTeacherCodeTextBox.Text;
                cdbDetails.fjjs = AssistantTeacherTextBox.Text;
                cdbDetails.jsbh = TeacherCodeTextBox.Text;
                cdbDetails.kkfs = (OpenModeCheckBox.Checked ? "1" : "0");

                cdbDetails.rnrs = EnrollmentTextBox.Text;

                cdbDetails.rnbxrs = txtrnbxrs.Text;
                cdbDetails.rnxxrs = txtrnxxrs.Text;
                // xkrs is taken from Label2 rather than recounted, so it is the value the last
                // list handler wrote there.
                cdbDetails.xkrs = Label2.Text;
                cdbDetails.sksj = ScheduleTimeTextBox.Text;
                cdbDetails.bz = ClassNoteTextBox.Text;
                #endregion
                #region 事务一保存班级和选课情况和上课时间
                // One connection and one transaction carry every write below. Calls here must use
                // the transaction overloads of the helpers, because the plain overloads open a
                // separate connection outside this unit of work.
                SqlConnection sqlconnection = new SqlConnection(DbConfig.GetSetting());
                sqlconnection.Open();
                SqlTransaction sqltransation = sqlconnection.BeginTransaction();
                try
                {
                    // A new class gets its id from Add; that id keys every enrollment and period
                    // row written afterwards.
                    if (ts.IsNull(Request.QueryString["id"], "").ToString() == "")
                    {
                        cdbDetails.id = cdb.Add(cdbDetails, sqltransation);
                    }
                    else
                    {
                        cdb.Update(cdbDetails, sqltransation);
                    }
                    // On edit, the class's enrollment rows are deleted and rebuilt from both
                    // lists, so a student removed from a list loses their row.
                    if (ts.IsNull(Request.QueryString["id"], "").ToString() != "")
                        ExecuteSql(sqltransation, "delete py_kkbj_xkjg where bjid=@bjid", new SqlParameter("@bjid", cdbDetails.id));
                    for (int i = 0; i < chklistrgap.Items.Count; i++)
                    {
                        LogicLayer.py_kkbj_xkjgDetails Details = new LogicLayer.py_kkbj_xkjgDetails();
                        Details.xh = chklistrgap.Items[i].Value;
                        Details.bjid = cdbDetails.id;
                        Details.lb = "0";
                        // Every row written in this save gets today's date as xksj, including
                        // students who were enrolled before.
                        Details.xksj = System.DateTime.Now.ToString("yyyy-MM-dd");
                        cjg.Add(Details, sqltransation);
                    }
                    for (int i = 0; i < AuditStudentList.Items.Count; i++)
                    {
                        LogicLayer.py_kkbj_xkjgDetails Details = new LogicLayer.py_kkbj_xkjgDetails();
                        Details.xh = AuditStudentList.Items[i].Value;
                        Details.bjid = cdbDetails.id;
                        Details.lb = "1";
                        Details.xksj = System.DateTime.Now.ToString("yyyy-MM-dd");
                        cjg.Add(Details, sqltransation);
                    }
                    DataTable dt;
                    // Sibling classes share course code, term and class name with this one but
                    // have another id. For each sibling, its enrollments are replaced by the two
                    // current lists and its xkrs is set to Label2. If two classes of the same
                    // course and term have the same name, saving either one rewrites the other's
                    // students; the sibling's periods are left untouched.
                    if (QueryScalar(sqltransation, "select count(id) from py_kkbj where kcbh=@kcbh and termcode=@termcode and bjmc in(select bjmc from py_kkbj where id=@id) and id<>@id", new SqlParameter("@kcbh", CourseCodeTextBox.Text), new SqlParameter("@termcode", TermDropDown.SelectedValue), new SqlParameter("@id", cdbDetails.id)).ToString() != "0")
                    {
                        // The same condition is run again to fetch the sibling ids once the count
                        // shows there is at least one.
                        dt = QueryDataset(sqltransation, "select id from py_kkbj where kcbh=@kcbh and termcode=@termcode and bjmc in(select bjmc from py_kkbj where id=@id) and id<>@id", new SqlParameter("@kcbh", CourseCodeTextBox.Text), new SqlParameter("@termcode", TermDropDown.SelectedValue), new SqlParameter("@id", cdbDetails.id)).Tables[0];
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            ExecuteSql(sqltransation, "delete py_kkbj_xkjg where bjid=@bjid", new SqlParameter("@bjid", dt.Rows[i]["id"].ToString()));
                            for (int j = 0; j < chklistrgap.Items.Count; j++)
                            {
                                LogicLayer.py_kkbj_xkjgDetails Details = new LogicLayer.py_kkbj_xkjgDetails();
                                Details.xh = chklistrgap.Items[j].Value;
                                Details.bjid = dt.Rows[i]["id"].ToString();
                                Details.lb = "0";
                                Details.xksj = System.DateTime.Now.ToString("yyyy-MM-dd");
                                cjg.Add(Details, sqltransation);
                            }
                            for (int j = 0; j < AuditStudentList.Items.Count; j++)
                            {
                                LogicLayer.py_kkbj_xkjgDetails Details = new LogicLayer.py_kkbj_xkjgDetails();
                                Details.xh = AuditStudentList.Items[j].Value;
                                Details.bjid = dt.Rows[i]["id"].ToString();
                                Details.lb = "1";
                                Details.xksj = System.DateTime.Now.ToString("yyyy-MM-dd");
                                cjg.Add(Details, sqltransation);
                            }
                            ExecuteSql(sqltransation, "update py_kkbj set xkrs=@xkrs where id=@id", new SqlParameter("@xkrs", Label2.Text), new SqlParameter("@id", dt.Rows[i]["id"].ToString()));
                        }
                    }
                    // Periods are replaced the same way as enrollments: on edit every py_kkbj_sj
                    // row of this class is removed first, then each ticked box is inserted.
                    if (ts.IsNull(Request.QueryString["id"], "").ToString() != "")
                        ExecuteSql(sqltransation, "delete py_kkbj_sj where bjid=@bjid", new SqlParameter("@bjid", cdbDetails.id));
                    //添加上课时间
                    for (int i = 1; i <= EndWeekDropDown.Items.Count; i++)
                    {
                        for (int j = 1; j <= 7; j++)
                        {
                            CheckBoxList chkclass = (CheckBoxList)Page.FindControl("chk" + Convert.ToString(i) + Convert.ToString(j));
                            Label lbldate = (Label)Page.FindControl("lbl" + Convert.ToString(i) + Convert.ToString(j));
                            if (chkclass != null && lbldate != null)
                            {
                                for (int k = 0; k < chkclass.Items.Count; k++)
                                {
                                    if (chkclass.Items[k].Selected)
                                    {
                                        // The insert gives no column list, so it depends on
                                        // py_kkbj_sj having exactly these four columns in this
                                        // order.
                                        ExecuteSql(sqltransation, "insert into py_kkbj_sj values(@bjid,@rq,@jcid,@jcmc)", new SqlParameter("@bjid", cdbDetails.id), new SqlParameter("@rq", lbldate.Text), new SqlParameter("@jcid", chkclass.Items[k].Value), new SqlParameter("@jcmc", chkclass.Items[k].Text));
                                    }
                                }
                            }
                        }
                    }
                    //冲突检查
                    if (ConflictCheckCheckBox.Checked)
                    {
                        string strSql;
                        // c is this class, b another class of the same term with the same jsbh, a
                        // the period rows of b, and d this class's period rows on the same date
                        // and period. top 10 caps the report at ten clashing rows.
                        strSql = "select top 10 a.*,b.jsbh from py_kkbj_sj a ";
                        strSql += " join py_kkbj b on a.bjid=b.id ";
                        strSql += " join py_kkbj c on b.jsbh=c.jsbh and b.termcode=c.termcode  ";
                        strSql += " join py_kkbj_sj d on a.rq=d.rq and a.jcid=d.jcid ";
                        strSql += " where c.id=@id and b.id<>@id and d.bjid=@id and a.bjid<>@id";
                        dt = QueryDataset(sqltransation, strSql, new SqlParameter("@id", cdbDetails.id)).Tables[0];
                        string sMessage = "";
                        foreach (DataRow dRow in dt.Rows)
                        {
                            // The date is reformatted in a yyyy年MM月dd日 style and followed by the
                            // period text. The doubled backslashes put the literal characters \n\r
                            // into the message, not line breaks.
                            sMessage = sMessage + DateTime.Parse(dRow["rq"].ToString()).ToString("yyyy年MM月dd日") + " " + dRow["jcmc"].ToString() + "教室冲突!\\n\\r";
                        }
                        if (sMessage != "")
                        {
                            // The schedule text is cleared before throwing; the rollback does not
                            // restore it.
                            ScheduleTimeTextBox.Text = "";
                            throw new Exception(sMessage);
                        }
                        //检查任课教师冲突
                        strSql = "select top 10 a.*,b.zjjsbh from py_kkbj_sj a ";
                        strSql += " join py_kkbj b on a.bjid=b.id ";
                        strSql += " join py_kkbj c on b.zjjsbh=c.zjjsbh and b.termcode=c.termcode  ";
                        strSql += " join py_kkbj_sj d on a.rq=d.rq and a.jcid=d.jcid ";
                        strSql += " where c.id=@id and b.id<>@id and d.bjid=@id and a.bjid<>@id";
                        dt = QueryDataset(sqltransation, strSql, new SqlParameter("@id", cdbDetails.id)).Tables[0];
                        sMessage = "";
                        foreach (DataRow dRow in dt.Rows)
                        {
                            sMessage = sMessage + DateTime.Parse(dRow["rq"].ToString()).ToString("yyyy年MM月dd日") + " " + dRow["jcmc"].ToString() + "任课教师冲突!\\n\\r";
                        }
                        if (sMessage != "")
                        {
                            ScheduleTimeTextBox.Text = "";
                            throw new Exception(sMessage);
                        }
                        //检查学生冲突
                        sMessage = "";
                        // Clashes are checked per regular-list student; audit-list students are
                        // not checked.
                        for (int i = 0; i < chklistrgap.Items.Count; i++)
                        {
                            // For one student and term the query gathers every class the student
                            // is enrolled in, this class included because its enrollment rows were
                            // inserted earlier in the transaction. Each period is keyed by its
                            // date in style 112 (eight digits, yyyymmdd) followed by the period
                            // id; a key that occurs more than once marks a clash, and each class
                            // holding such a period is returned with its course name.
                            strSql = " select kcbh,";
                            strSql += " kcmc=(select kcmc from py_kc where a.kcbh=py_kc.kcbh)";
                            strSql += " from py_kkbj a";
                            strSql += " where id in (";
                            strSql += " select distinct bjid from py_kkbj_sj ";
                            strSql += " where bjid in(";
                            strSql += " select b.id bjid from py_kkbj_xkjg a left join py_kkbj b on a.bjid=b.id";
                            strSql += " where a.xh=@xh and b.termcode=@termcode ";
                            strSql += " ) and convert(varchar(12),rq,112)+cast (jcid as varchar(2)) in";
                            strSql += " (select convert(varchar(12),rq,112)+cast (jcid as varchar(2)) from py_kkbj_sj where ";
                            strSql += " bjid in (";
                            strSql += " select b.id bjid from py_kkbj_xkjg a left join py_kkbj b on a.bjid=b.id ";
                            strSql += " where a.xh=@xh and b.termcode=@termcode ) or bjid=@id";
                            strSql += " group by rq,jcid having count(*)>1)";
                            strSql += " )";
                            dt = QueryDataset(sqltransation, strSql, new SqlParameter("@xh", chklistrgap.Items[i].Value), new SqlParameter("@termcode", TermDropDown.SelectedValue), new SqlParameter("@id", cdbDetails.id)).Tables[0];
                            foreach (DataRow dRow in dt.Rows)
                            {
                                // One message line is added per clashing class, so a clash between
                                // this class and one other class reports both courses, this one
                                // included.
                                sMessage = sMessage + "学号为：" + chklistrgap.Items[i].Value + "的学生上课时间与" + dRow["kcmc"].ToString() + "冲突\\n\\r";
                            }
                        }

                        if (sMessage != "")
                        {
                            throw new Exception(sMessage);
                        }
                    }
                    //检查确认后才提交事务

                    sqltransation.Commit();
                    // pkkz is set to "0" here and in btnClose_Click before leaving for pk.aspx.
                    Session["pkkz"] = "0";
                    Response.Redirect("pk.aspx", false);	// true would end the request inside the try: its catch rolls the committed transaction back
                }
                catch (Exception ex)
                {
                    // Rolls back the class row, the enrollments, the sibling rewrites and the
                    // periods together; the exception text is shown after a fixed prefix.
                    sqltransation.Rollback();
                    PageCtrl.ShowMessage(this, "保存出错!\\n\\r " + ex.Message);
                }
                finally
                {
                    // Closing in finally runs on success, on a conflict and on any other error
                    // alike.
                    sqlconnection.Close();
                }
                #endregion

                #endregion

            }
        }

        /// <summary>
        /// Page_Load has already hidden TeacherPanel earlier in this request, so it stays hidden in
        /// the response.
        /// </summary>
        private void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            TeacherPanel.Visible = false;
        }
        /// <summary>
        /// InstructorPanel is likewise already hidden by Page_Load; this leaves it hidden.
        /// </summary>
        private void Imagebutton3_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            InstructorPanel.Visible = false;
        }
        #region 课程
        /// <summary>
        /// The course picker shows only in this response; a later postback hides it again unless a
        /// course-grid handler shows it.
        /// </summary>
        private void choosekc_Click(object sender, System.EventArgs e)
        {
            CoursePanel.Visible = true;
            BindDataKc();
        }
        private void dgDatakc_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            CoursePanel.Visible = true;
            // The page index is kept in session so that BindDataKc, which reads it back, keeps the
            // page after search and sort postbacks too.
            Session["kcpage"] = e.NewPageIndex;
            BindDataKc();
        }
        private void dgDatakc_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            CoursePanel.Visible = true;
            // Clicking the same column twice sorts descending: "kcbh" then "kcbh desc". A third
            // click compares "kcbh desc" with "kcbh", finds them different and returns to
            // ascending.
            if (ts.IsNull(Session["choosekcsort"], "").ToString() == e.SortExpression)
                Session["choosekcsort"] = e.SortExpression + " desc";
            else
                Session["choosekcsort"] = e.SortExpression;

            BindDataKc();
        }
        private void cmdSeachEmp_Click(object sender, System.EventArgs e)
        {
            CoursePanel.Visible = true;
            BindDataKc();
        }

        /// <summary>
        /// Lists courses of the offering's college from txtYXSH with pybj '1', whose kkjj is '2' or
        /// equals the selected term's xqjj, and which have a py_kc_xslb row for a student type
        /// whose xsfl is '10' or '11'. The search box adds a match on code or name.
        /// </summary>
        private void BindDataKc()
        {
            string strSQL = "select kcbh,kcmc,pybj, sj,kcxf,kczxs,kkjj,kkfs,jsbh,jsml,jsxm=(select jsxm from py_rkjs where jsbh=py_kc.jsbh)";
            strSQL += " from py_kc where yxsh=@yxsh and pybj='1' and (kkjj='2' or kkjj=(select xqjj from py_tabterm where termcode=@termcode)) ";
            strSQL += " and kcbh in(select distinct kcbh from py_kc_xslb where xslb in(select xslbm from dm_xslb where xsfl='10' or xsfl='11'))";
            if (txtSeachkc.Text != "")
            {
                strSQL += " and (kcbh like '%'+@search+'%' or kcmc like '%'+@search+'%') ";
            }
            strSQL += " order by kcbh ";
            // @search is sent even when its condition was not appended; parameters that the
            // command text does not use are accepted by the server.
            DataView dv = QueryDataset(strSQL, new SqlParameter("@yxsh", txtYXSH.SelectedValue), new SqlParameter("@termcode", TermDropDown.SelectedValue), new SqlParameter("@search", txtSeachkc.Text)).Tables[0].DefaultView;

            // The saved page index can exceed the pages of a new result, for example after a
            // narrower search; DataBind then throws, and the catch rebinds on the last page. A
            // stored index of 5 with a two-page result retries on index 1.
            dgDatakc.CurrentPageIndex = int.Parse(ts.IsNull(Session["kcpage"], "0").ToString());
            dv.Sort = ts.IsNull(Session["choosekcsort"], "").ToString();
            // PageBase.sPageSize is parsed on every bind, so it must hold a whole number.
            dgDatakc.PageSize = Int32.Parse(PageBase.sPageSize);
            dgDatakc.DataSource = dv;

            try
            {
                dgDatakc.DataBind();
            }
            catch
            {
                dgDatakc.CurrentPageIndex = dgDatakc.PageCount - 1;
                dgDatakc.DataBind();

            }
        }

        /// <summary>
        /// The grid's Update command acts as the select button. Cell positions follow the grid's
        /// column layout in markup, so reordering columns changes which value lands in which box.
        /// The class name starts out as the course name.
        /// </summary>
        private void dgDatakc_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            CourseCodeTextBox.Text = e.Item.Cells[0].Text;
            CourseNameTextBox.Text = e.Item.Cells[1].Text;
            ClassNameTextBox.Text = e.Item.Cells[1].Text;
            CreditTextBox.Text = e.Item.Cells[2].Text;
            HoursTextBox.Text = e.Item.Cells[3].Text;
            TeachingModeTextBox.Text = e.Item.Cells[4].Text;

            // The cell 4 value keys the dm_skfs lookup whose name goes into lblskfs, as Page_Load
            // does with the saved kkfs.
            lblskfs.Text = (string)QueryScalar("select skfs from dm_skfs where skfsm=@skfsm", new SqlParameter("@skfsm", e.Item.Cells[4].Text));

            // A DataGrid cell renders an empty value as "&nbsp;", so it is stripped before the
            // code is stored.
            MainTeacherCodeTextBox.Text = e.Item.Cells[5].Text.Replace("&nbsp;", "");
            MainTeacherNameTextBox.Text = e.Item.Cells[6].Text.Replace("&nbsp;", "");
            AssistantTeacherTextBox.Text = e.Item.Cells[7].Text.Replace("&nbsp;", "");
            // YesNoTextBox gets a marker text when cell 8 is "1" and is cleared otherwise.
            YesNoTextBox.Text = (e.Item.Cells[8].Text == "1" ? "是" : "");


            CoursePanel.Visible = false;

            #region 计算班级人数
            //计算已班级人数
            //类型 行政班
            txtrnbxrs.Text = (ts.IsNull(QueryScalar("select count(a.xh) from py_pyjh a join xj b on a.xh=b.xh where kcbh=@kcbh and kclx='1' and a.xxxq=b.dqxq ", new SqlParameter("@kcbh", CourseCodeTextBox.Text)), "")).ToString();


            //班级列表
            DataTable dtbj = QueryDataset("select id,xh,bjid,lb,xksj,xm=(select xh+' '+xm from xj where xj.xh=a.xh) from py_kkbj_xkjg a where a.lb='0' and  a.bjid=@bjid", new SqlParameter("@bjid", ts.IsNull(Request.QueryString["id"], "").ToString())).Tables[0];
            chklistrgap.DataSource = dtbj.DefaultView;
            chklistrgap.DataBind();
            dtbj = QueryDataset("select id,xh,bjid,lb,xksj,xm=(select xh+' '+xm from xj where xj.xh=a.xh) from py_kkbj_xkjg a where a.lb='1' and  a.bjid=@bjid", new SqlParameter("@bjid", ts.IsNull(Request.QueryString["id"], "").ToString())).Tables[0];
            AuditStudentList.DataSource = dtbj.DefaultView;
            AuditStudentList.DataBind();
            // The counts are recomputed after the rebind, since the lists may have changed.
            int iRs = chklistrgap.Items.Count + AuditStudentList.Items.Count;
            Label2.Text = iRs.ToString();
            RegularCountLabel.Text = chklistrgap.Items.Count.ToString();
            AuditCountLabel.Text = AuditStudentList.Items.Count.ToString();
            #endregion


        }

        #endregion
        #region 任课教师
        /// <summary>
        /// Shows the instructor picker for this response and binds it with the current search text
        /// and college filter.
        /// </summary>
        private void LinkButton1_Click(object sender, System.EventArgs e)
        {
            InstructorPanel.Visible = true;
            BindDataRkjs();
        }
        /// <summary>
        /// Only code and name are taken from the clicked row, from cells 0 and 1 of the grid's
        /// markup columns.
        /// </summary>
        private void dgDatarkjs_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            MainTeacherCodeTextBox.Text = e.Item.Cells[0].Text;
            MainTeacherNameTextBox.Text = e.Item.Cells[1].Text;

            InstructorPanel.Visible = false;
        }
        private void dgDatarkjs_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            InstructorPanel.Visible = true;
            // Same session paging scheme as the course picker, under the key rkjspage.
            Session["rkjspage"] = e.NewPageIndex;
            BindDataRkjs();
        }
        private void dgDatarkjs_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            InstructorPanel.Visible = true;
            // Same two-click ascending and descending toggle as the course picker, stored under
            // chooserkjssort.
            if (ts.IsNull(Session["chooserkjssort"], "").ToString() == e.SortExpression)
                Session["chooserkjssort"] = e.SortExpression + " desc";
            else
                Session["chooserkjssort"] = e.SortExpression;

            BindDataRkjs();
        }
        private void Linkbutton4_Click(object sender, System.EventArgs e)
        {
            InstructorPanel.Visible = true;
            BindDataRkjs();
        }

        /// <summary>
        /// Lists instructors with their title. The *= operator is the old T-SQL left outer join
        /// form: every py_rkjs row is kept, and zyjszw is NULL when no dm_zyjszw row matches zcbm.
        /// </summary>
        private void BindDataRkjs()
        {
            string sql = " select a.*,b.zyjszw";
            sql += " from py_rkjs a,dm_zyjszw b where a.zcbm*=b.zyjszwm";
            if (InstructorSearchTextBox.Text != "")
            {
                sql += " and (jsbh like '%'+@search+'%' or jsxm like '%'+@search+'%') ";
            }
            // An empty college filter value leaves out the yxsh condition, so instructors of every
            // college are listed.
            if (CollegeFilterDropDown.SelectedValue != "") sql = sql + " and a.yxsh=@yxsh";
            sql += " order by jsbh ";
            DataView dv = QueryDataset(sql, new SqlParameter("@search", InstructorSearchTextBox.Text), new SqlParameter("@yxsh", CollegeFilterDropDown.SelectedValue)).Tables[0].DefaultView;

            dgDatarkjs.CurrentPageIndex = int.Parse(ts.IsNull(Session["rkjspage"], "0").ToString());
            dv.Sort = ts.IsNull(Session["chooserkjssort"], "").ToString();
            dgDatarkjs.PageSize = Int32.Parse(PageBase.sPageSize);
            dgDatarkjs.DataSource = dv;
            try
            {
                dgDatarkjs.DataBind();
            }
            catch
            {
                dgDatarkjs.CurrentPageIndex = dgDatarkjs.PageCount - 1;
                dgDatarkjs.DataBind();
            }
        }

        /// <summary>
        /// Hides the course picker; Page_Load has already done the same for this request.
        /// </summary>
        private void Imagebutton2_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            CoursePanel.Visible = false;
        }

        #endregion
        #region 基础课教师
        /// <summary>
        /// Shows the teacher picker and binds it with the current radio filter.
        /// </summary>
        private void LinkButton2_Click(object sender, System.EventArgs e)
        {
            TeacherPanel.Visible = true;
            BindDataJs();
        }
        /// <summary>
        /// Teachers come from py_jsjbxx with their type name, and the search matches jslbh or dz.
        /// The radios narrow by the offering's college: the same college, the '999' rows, or any
        /// other college; with no radio checked no college condition is added.
        /// </summary>
        private void BindDataJs()
        {
            string sql = " select jslbh,jslxbm,yxsh,dz,skrl,ksrl,sb,sb,jslx=(select jslxmc from dm_jslx where jslxbm=py_jsjbxx.jslxbm) ";
            sql += " from py_jsjbxx where 1=1 ";
            if (txtsearchjs.Text != "")
            {
                sql += " and (jslbh like '%'+@search+'%' or dz like '%'+@search+'%') ";
            }
            if (SameCollegeRadio.Checked) sql = sql + " and yxsh=@yxsh";
            if (PublicTeacherRadio.Checked) sql = sql + " and yxsh='999'";
            if (OtherCollegeRadio.Checked) sql = sql + " and yxsh !=@yxsh";
            sql = sql + " order by jslbh ";
            // @yxsh comes from txtYXSH, the offering's college, not from CollegeFilterDropDown.
            DataView dv = QueryDataset(sql, new SqlParameter("@search", txtsearchjs.Text), new SqlParameter("@yxsh", txtYXSH.SelectedValue)).Tables[0].DefaultView;

            // Paging is stored under jspage, with the same last-page retry as the other pickers.
            dgDataJs.CurrentPageIndex = int.Parse(ts.IsNull(Session["jspage"], "0").ToString());
            dv.Sort = ts.IsNull(Session["choosejssort"], "").ToString();
            dgDataJs.PageSize = Int32.Parse(PageBase.sPageSize);
            dgDataJs.DataSource = dv;
            try
            {
                dgDataJs.DataBind();
            }
            catch
            {
                dgDataJs.CurrentPageIndex = dgDataJs.PageCount - 1;
                dgDataJs.DataBind();
            }

        }
        private void dgDataJs_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            TeacherPanel.Visible = true;
            Session["jspage"] = e.NewPageIndex;
            BindDataJs();
        }
        private void dgDataJs_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            TeacherPanel.Visible = true;
            // Same toggle scheme as the other pickers, stored under choosejssort.
            if (ts.IsNull(Session["choosejssort"], "").ToString() == e.SortExpression)
                Session["choosejssort"] = e.SortExpression + " desc";
            else
                Session["choosejssort"] = e.SortExpression;

            BindDataJs();
        }
        /// <summary>
        /// Copies the row's code, address, capacity and type into the form, and the capacity
        /// becomes the enrollment count. TeacherPanel needs no hiding here: Page_Load hid it for
        /// this request and nothing in this handler shows it.
        /// </summary>
        private void dgDataJs_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            TeacherCodeTextBox.Text = e.Item.Cells[0].Text;
            TeacherAddressTextBox.Text = e.Item.Cells[1].Text;
            TeacherCapacityTextBox.Text = e.Item.Cells[2].Text;
            EnrollmentTextBox.Text = TeacherCapacityTextBox.Text;
            TeacherTypeTextBox.Text = e.Item.Cells[3].Text;
            InstructorPanel.Visible = false;
        }
        #endregion
        #region 周选择
        /// <summary>
        /// Shows the choice panel and the selected week's panel, then moves StartWeekDropDown to
        /// that week, so after this handler the range starts at the displayed week.
        /// </summary>
        private void rblYf_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            ScheduleChoicePanel.Visible = true;
            int i = WeekRadioList.SelectedIndex + 1;
            HtmlTable tbl;
            tbl = (HtmlTable)Page.FindControl("WeekPanel" + Convert.ToString(i));

            // Every start item is deselected before the match is selected, because two selected
            // items would make the DropDownList throw when it renders.
            i = 0;
            while (i < StartWeekDropDown.Items.Count)
            {
                if (StartWeekDropDown.Items[i].Selected)
                {
                    StartWeekDropDown.Items[i].Selected = false;
                }
                if (WeekRadioList.SelectedValue == StartWeekDropDown.Items[i].Value)
                {
                    StartWeekDropDown.Items[i].Selected = true;
                }
                i = i + 1;
            }

            // Page_Load hid this panel earlier in the request, so it appears in the response only
            // because of this assignment.
            tbl.Visible = true;
        }

        /// <summary>
        /// Flips the choice panel and shows the selected week's panel again, which Page_Load hid.
        /// </summary>
        private void LinkButton8_Click(object sender, System.EventArgs e)
        {
            ScheduleChoicePanel.Visible = !ScheduleChoicePanel.Visible;
            int i = WeekRadioList.SelectedIndex + 1;
            HtmlTable tbl;
            tbl = (HtmlTable)Page.FindControl("WeekPanel" + Convert.ToString(i));
            tbl.Visible = true;
        }
        /// <summary>
        /// Copies the displayed week's ticks onto the odd weeks of the range and clears the even
        /// ones; the displayed week serves as the template.
        /// </summary>
        private void Button1_Click(object sender, System.EventArgs e)//选择批量添加
        {
            int j = WeekRadioList.SelectedIndex + 1;
            string strTime = "";
            // Calling the radio handler directly resets StartWeekDropDown to the template week, so
            // an earlier start choice by the user is replaced.
            rblYf_SelectedIndexChanged(sender, e);

            string sWeek, sClass;
            CheckBoxList[] chklist = new CheckBoxList[8];
            // Builds the summary from the template week: for each day with ticks it appends a
            // space, the weekday name from PageCtrl.GetWeekName, a dash and the ticked period
            // texts joined by commas. chklist keeps the template's lists by day for the copy step.
            for (int i = 1; i <= 7; i++)
            {
                sWeek = "";
                sClass = "";
                chklist[i] = (CheckBoxList)Page.FindControl("chk" + Convert.ToString(j) + Convert.ToString(i));
                if (chklist[i] != null && chklist[i].Items.Count > 0)
                {
                    sWeek = PageCtrl.GetWeekName(i);
                    for (int k = 0; k < chklist[i].Items.Count; k++)
                    {
                        if (chklist[i].Items[k].Selected)
                        {
                            sClass = sClass + chklist[i].Items[k].Text + ",";
                        }
                    }
                    if (sClass != "")
                    {
                        // Substring drops the trailing comma, so periods P1 and P2 ticked on one
                        // day give " <day name>-P1,P2".
                        strTime = strTime + " " + sWeek + "-" + sClass.Substring(0, sClass.Length - 1);
                    }
                }
            }

            //清除其它周的数据
            for (int i = 0; i <= StartWeekDropDown.Items.Count; i++)
            {
                // Every week except the template is cleared; the loop runs from 0 to the item
                // count inclusive, and names with no control are skipped by the null check.
                if (i != WeekRadioList.SelectedIndex + 1)
                {
                    for (int k = 1; k <= 7; k++)
                    {
                        CheckBoxList chkclass = (CheckBoxList)Page.FindControl("chk" + Convert.ToString(i) + Convert.ToString(k));
                        if (chkclass != null)
                        {
                            for (int l = 0; l < chkclass.Items.Count; l++)
                            {
                                chkclass.Items[l].Selected = false;
                            }
                        }
                    }
                }
            }


            // With template week 3 and end week 8, StartWeekDropDown.SelectedIndex is 2, so odd
            // weeks 3, 5 and 7 receive the template's ticks.
            for (int i = 1; i <= EndWeekDropDown.SelectedIndex + 1; i = i + 2)
            {
                if (i > StartWeekDropDown.SelectedIndex)
                {
                    for (int k = 1; k <= 7; k++)
                    {
                        CheckBoxList chkclass = (CheckBoxList)Page.FindControl("chk" + Convert.ToString(i) + Convert.ToString(k));
                        // A day whose template list has no items copies nothing; a target day
                        // outside the term has no items, so its inner loop does not run.
                        if (chkclass != null && chklist[k].Items.Count > 0)
                        {
                            for (int l = 0; l < chkclass.Items.Count; l++)
                            {
                                // Ticks are copied by item index, which matches because every day
                                // was bound from the same ordered period list.
                                chkclass.Items[l].Selected = chklist[k].Items[l].Selected;
                            }
                        }
                    }
                }
            }
            //清除选择周的数据
            for (int i = 2; i <= EndWeekDropDown.SelectedIndex + 1; i = i + 2)
            {
                // With the same example, even weeks 4, 6 and 8 are cleared. When the template week
                // is even and inside the range, its own ticks are cleared here too, after they
                // were copied.
                if (i > StartWeekDropDown.SelectedIndex)
                {
                    for (int k = 1; k <= 7; k++)
                    {
                        CheckBoxList chkclass = (CheckBoxList)Page.FindControl("chk" + Convert.ToString(i) + Convert.ToString(k));
                        if (chkclass != null)
                        {
                            for (int l = 0; l < chkclass.Items.Count; l++)
                            {
                                chkclass.Items[l].Selected = false;
                            }
                        }
                    }
                }
            }
            //按选择显示文字

            this.ScheduleTimeTextBox.Text = "第" + StartWeekDropDown.SelectedValue + "-" + EndWeekDropDown.SelectedValue + "周;单周" + strTime;

        }
        /// <summary>
        /// Mirror of Button1_Click for even weeks: ticks go to the even weeks of the range and are
        /// cleared from the odd ones. With template week 4 and end week 9, weeks 4, 6 and 8 get
        /// ticks and weeks 5, 7 and 9 are cleared.
        /// </summary>
        private void Button2_Click(object sender, System.EventArgs e)
        {
            int j = WeekRadioList.SelectedIndex + 1;
            string strTime = "";
            rblYf_SelectedIndexChanged(sender, e);

            string sWeek, sClass;
            CheckBoxList[] chklist = new CheckBoxList[8];
            for (int i = 1; i <= 7; i++)
            {
                sWeek = "";
                sClass = "";
                chklist[i] = (CheckBoxList)Page.FindControl("chk" + Convert.ToString(j) + Convert.ToString(i));
                if (chklist[i] != null && chklist[i].Items.Count > 0)
                {
                    sWeek = PageCtrl.GetWeekName(i);
                    for (int k = 0; k < chklist[i].Items.Count; k++)
                    {
                        if (chklist[i].Items[k].Selected)
                        {
                            sClass = sClass + chklist[i].Items[k].Text + ",";
                        }
                    }
                    if (sClass != "")
                    {
                        strTime = strTime + " " + sWeek + "-" + sClass.Substring(0, sClass.Length - 1);
                    }
                }
            }
            //清除其它周的数据
            for (int i = 0; i <= StartWeekDropDown.Items.Count; i++)
            {
                if (i != WeekRadioList.SelectedIndex + 1)
                {
                    for (int k = 1; k <= 7; k++)
                    {
                        CheckBoxList chkclass = (CheckBoxList)Page.FindControl("chk" + Convert.ToString(i) + Convert.ToString(k));
                        if (chkclass != null)
                        {
                            for (int l = 0; l < chkclass.Items.Count; l++)
                            {
                                chkclass.Items[l].Selected = false;
                            }
                        }
                    }
                }
            }
            // Even weeks from 2 up to the end week get the ticks, but only those at or after the
            // start week pass the check below.
            for (int i = 2; i <= EndWeekDropDown.SelectedIndex + 1; i = i + 2)
            {
                if (i > StartWeekDropDown.SelectedIndex)
                {
                    for (int k = 1; k <= 7; k++)
                    {
                        CheckBoxList chkclass = (CheckBoxList)Page.FindControl("chk" + Convert.ToString(i) + Convert.ToString(k));
                        if (chkclass != null && chklist[k].Items.Count > 0)
                        {
                            for (int l = 0; l < chkclass.Items.Count; l++)
                            {
                                chkclass.Items[l].Selected = chklist[k].Items[l].Selected;
                            }
                        }
                    }
                }
            }
            //清除选择周的数据
            for (int i = 1; i <= EndWeekDropDown.SelectedIndex + 1; i = i + 2)
            {
                // Odd weeks in the range are cleared after the copy; an odd template week loses
                // its own ticks here.
                if (i > StartWeekDropDown.SelectedIndex)
                {
                    for (int k = 1; k <= 7; k++)
                    {
                        CheckBoxList chkclass = (CheckBoxList)Page.FindControl("chk" + Convert.ToString(i) + Convert.ToString(k));
                        if (chkclass != null)
                        {
                            for (int l = 0; l < chkclass.Items.Count; l++)
                            {
                                chkclass.Items[l].Selected = false;
                            }
                        }
                    }
                }
            }
            // For the example the summary begins "第4-9周;双周", followed by the template's day and
            // period text.
            this.ScheduleTimeTextBox.Text = "第" + StartWeekDropDown.SelectedValue + "-" + EndWeekDropDown.SelectedValue + "周;双周" + strTime;
        }
        /// <summary>
        /// Copies the template's ticks onto every week from the start to the end week, with no
        /// alternation and no clearing inside the range; with template week 3 and end week 6, weeks
        /// 3 to 6 get the same ticks.
        /// </summary>
        private void Button3_Click(object sender, System.EventArgs e)//选择批量添加
        {
            int j = WeekRadioList.SelectedIndex + 1;
            string strTime = "";
            rblYf_SelectedIndexChanged(sender, e);

            string sWeek, sClass;
            CheckBoxList[] chklist = new CheckBoxList[8];
            for (int i = 1; i <= 7; i++)
            {
                sWeek = "";
                sClass = "";
                chklist[i] = (CheckBoxList)Page.FindControl("chk" + Convert.ToString(j) + Convert.ToString(i));
                if (chklist[i] != null && chklist[i].Items.Count > 0)
                {
                    sWeek = PageCtrl.GetWeekName(i);
                    for (int k = 0; k < chklist[i].Items.Count; k++)
                    {
                        if (chklist[i].Items[k].Selected)
                        {
                            sClass = sClass + chklist[i].Items[k].Text + ",";
                        }
                    }
                    if (sClass != "")
                    {
                        strTime = strTime + " " + sWeek + "-" + sClass.Substring(0, sClass.Length - 1);
                    }
                }
            }

            //清除其它周的数据
            for (int i = 0; i <= StartWeekDropDown.Items.Count; i++)
            {
                // Same clearing of every week other than the template as in the odd and even
                // buttons.
                if (i != WeekRadioList.SelectedIndex + 1)
                {
                    for (int k = 1; k <= 7; k++)
                    {
                        CheckBoxList chkclass = (CheckBoxList)Page.FindControl("chk" + Convert.ToString(i) + Convert.ToString(k));
                        if (chkclass != null)
                        {
                            for (int l = 0; l < chkclass.Items.Count; l++)
                            {
                                chkclass.Items[l].Selected = false;
                            }
                        }
                    }
                }
            }

            // i > StartWeekDropDown.SelectedIndex means i is at least the start week, since the
            // index is the week number minus one.
            for (int i = 1; i <= EndWeekDropDown.SelectedIndex + 1; i++)
            {
                if (i > StartWeekDropDown.SelectedIndex)
                {
                    for (int k = 1; k <= 7; k++)
                    {
                        CheckBoxList chkclass = (CheckBoxList)Page.FindControl("chk" + Convert.ToString(i) + Convert.ToString(k));
                        if (chkclass != null && chklist[k].Items.Count > 0)
                        {
                            for (int l = 0; l < chkclass.Items.Count; l++)
                            {
                                chkclass.Items[l].Selected = chklist[k].Items[l].Selected;
                            }
                        }
                    }
                }
            }
            //按选择显示文字

            this.ScheduleTimeTextBox.Text = "第" + StartWeekDropDown.SelectedValue + "-" + EndWeekDropDown.SelectedValue + "周;" + strTime;

        }
        #endregion
        /// <summary>
        /// Shows the student chooser; results appear only after a search or another student handler
        /// rebinds the grid.
        /// </summary>
        private void Linkbutton11_Click(object sender, System.EventArgs e)
        {
            tblchoskxs.Visible = true;
            SelectedStudentsPanel.Visible = true;
        }

        private void btnSearch_Click(object sender, ImageClickEventArgs e)
        {
            BindDataChoxs();
        }

        /// <summary>
        /// Searches students who can still join this course and shows them in dgDataXs1, excluding
        /// both lists' students, students already in a class of this course and term, and students
        /// whose py_cj score for the course is 60 or more.
        /// </summary>
        private void BindDataChoxs()
        {
            // Without a course code the search does not run and the chooser is hidden.
            if (this.CourseCodeTextBox.Text.Trim() == "")
            {
                PageCtrl.ShowMessage(this, "请您先选择课程!");
                SelectedStudentsPanel.Visible = false;
            }
            else
            {
                SelectedStudentsPanel.Visible = true;

                string strSQL = "";
                List<SqlParameter> parameters = new List<SqlParameter>();
                // Each listed student becomes a numbered parameter for the NOT IN list; the name
                // uses the count before the add, so two regular students and one audit student
                // give "@xh0,@xh1,@xh2".
                for (int j = 0; j < chklistrgap.Items.Count; j++)
                {
                    if (chklistrgap.Items[j].Value != "")
                    {
                        strSQL = strSQL + "@xh" + parameters.Count + ",";
                        parameters.Add(new SqlParameter("@xh" + parameters.Count, chklistrgap.Items[j].Value));
                    }
                }
                for (int j = 0; j < AuditStudentList.Items.Count; j++)
                {
                    if (AuditStudentList.Items[j].Value != "")
                    {
                        strSQL = strSQL + "@xh" + parameters.Count + ",";
                        parameters.Add(new SqlParameter("@xh" + parameters.Count, AuditStudentList.Items[j].Value));
                    }
                }
                // Drops the trailing comma; with no listed students the NOT IN clause is left out
                // below, since an empty list would not be valid SQL.
                if (strSQL != "") strSQL = strSQL.Substring(0, strSQL.Length - 1);
                // All filter parameters are added whether or not their condition is appended
                // below; unused ones are accepted by the server.
                parameters.Add(new SqlParameter("@kcbh", CourseCodeTextBox.Text));
                parameters.Add(new SqlParameter("@termcode", TermDropDown.SelectedValue));
                parameters.Add(new SqlParameter("@zydm", MajorDropDown.SelectedValue));
                parameters.Add(new SqlParameter("@xxfsm", StudyModeDropDown.SelectedValue));
                parameters.Add(new SqlParameter("@yxsh", CollegeDropDown.SelectedValue));
                parameters.Add(new SqlParameter("@xxdd", StudyPlaceDropDown.SelectedValue));
                parameters.Add(new SqlParameter("@xslb", StudentTypeDropDown.SelectedValue));
                parameters.Add(new SqlParameter("@nj", SearchNj1.njValue));
                parameters.Add(new SqlParameter("@ypbj", PairedClassDropDown.SelectedValue));
                parameters.Add(new SqlParameter("@xh_from", StudentIdFromTextBox.Text));
                parameters.Add(new SqlParameter("@xh_to", StudentIdToTextBox.Text));


                StringBuilder sb = new StringBuilder();
                #region 学生查询条件
                // Students come from xj with status '1' and the full filter set; with
                // ExtensionStudentCheckBox ticked they come from xj_jxsjbxx, filtered only by
                // major, college, score, existing enrollment, the listed students, the course rule
                // for S00026 and the number range.
                if (!this.ExtensionStudentCheckBox.Checked)
                {
                    sb.Append("select a.xh,a.xm,b.zymc from xj  a ");
                    sb.Append(" left join v_zy b on left(a.xsfl,1)+a.zydm=b.id where 1=1 and a.status='1' ");
                    if (MajorDropDown.SelectedValue != "") sb.Append(" and a.zydm=@zydm");
                    if (StudyModeDropDown.SelectedValue != "") sb.Append(" and a.xxfsm=@xxfsm");
                    if (CollegeDropDown.SelectedValue != "") sb.Append(" and yxsh=@yxsh");
                    if (StudyPlaceDropDown.SelectedValue != "") sb.Append(" and a.xxdd=@xxdd");
                    if (StudentTypeDropDown.SelectedValue != "") sb.Append(" and xslb=@xslb");
                    if (SearchNj1.njValue != "") sb.Append(" and nj = @nj");
                    // A student who already has a score of 60 or more for this course in py_cj is
                    // left out.
                    sb.Append(" and  xh not in(select xh from py_cj where py_cj.xh=a.xh and kcbh=@kcbh and cj>=60)");
                    // With TrainingPlanCheckBox ticked a student must have this course in py_pyjh;
                    // MinorStudentCheckBox further requires that plan row to have xklx '1'.
                    if (this.TrainingPlanCheckBox.Checked) sb.Append(" and xh = (select xh from py_pyjh where py_pyjh.xh=a.xh and kcbh=@kcbh)");
                    if (this.MinorStudentCheckBox.Checked) sb.Append(" and xh = (select xh from py_pyjh where py_pyjh.xh=a.xh and kcbh=@kcbh and xklx='1') ");
                    if (PairedClassDropDown.SelectedValue != "") sb.Append(" and xh  in(select xh from py_kkbj_xkjg where bjid=@ypbj )");
                    // Leaves out students enrolled in any class of this course and term, this
                    // class included once it has been saved.
                    sb.Append(" and xh not in(select xh from py_kkbj_xkjg where bjid in(select [id] from py_kkbj where termcode=@termcode and kcbh=@kcbh) )");
                    if (strSQL != "") sb.Append(" and xh not in(" + strSQL + ")");
                    // The literal course code S00026 adds a restriction to students found in
                    // py_yyfbxx with bjlbm '3'.
                    if (CourseCodeTextBox.Text.Trim() == "S00026") sb.Append(" and xh in(select xh from py_yyfbxx where bjlbm='3')");
                    // With only a from-number the match is exact; with both numbers it is a range
                    // including both ends. An empty from-number means no number condition at all.
                    if (StudentIdFromTextBox.Text.Trim() != "")
                    {
                        if (StudentIdToTextBox.Text.Trim() == "")
                            sb.Append(" and xh=@xh_from");
                        else
                            sb.Append(" and xh>=@xh_from and xh<=@xh_to");
                    }
                    sb.Append(" order by a.xh");

                }
                else
                {
                    // Extension students get their major name from py_zy rather than v_zy, and no
                    // status, study mode, place, type, grade, plan or paired-class condition
                    // applies.
                    sb.Append("select a.xh,a.xm,b.mc as zymc from xj_jxsjbxx  a ");
                    sb.Append(" left join py_zy b on a.zydm=b.zydm where 1=1 ");
                    if (MajorDropDown.SelectedValue != "") sb.Append(" and a.zydm=@zydm");
                    if (CollegeDropDown.SelectedValue != "") sb.Append(" and yxsh=@yxsh");
                    sb.Append(" and  xh not in(select xh from py_cj where py_cj.xh=a.xh and kcbh=@kcbh and cj>=60)");
                    sb.Append(" and xh not in(select xh from py_kkbj_xkjg where bjid in(select [id] from py_kkbj where termcode=@termcode and kcbh=@kcbh) )");
                    if (strSQL != "") sb.Append(" and xh not in(" + strSQL + ")");
                    if (CourseCodeTextBox.Text.Trim() == "S00026") sb.Append(" and xh in(select xh from py_yyfbxx where bjlbm='3')");
                    if (StudentIdFromTextBox.Text.Trim() != "")
                    {
                        if (StudentIdToTextBox.Text.Trim() == "")
                            sb.Append(" and xh=@xh_from");
                        else
                            sb.Append(" and xh>=@xh_from and xh<=@xh_to");
                    }
                    sb.Append(" order by a.xh");
                }
                #endregion

                // The numbered @xh parameters and the filter parameters travel together; the
                // command text uses only those appended above.
                DataView dv = QueryDataset(sb.ToString(), parameters.ToArray()).Tables[0].DefaultView;

                dgDataXs1.CurrentPageIndex = int.Parse(ts.IsNull(Session["choxspage"], "0").ToString());
                dv.Sort = ts.IsNull(Session["choxssort"], "").ToString();
                // This grid uses the small page size, unlike the picker grids, with the same
                // last-page retry on a stale index.
                dgDataXs1.PageSize = Int32.Parse(PageBase.sPageSmallSize);
                dgDataXs1.DataSource = dv;
                try
                {
                    dgDataXs1.DataBind();
                }
                catch
                {
                    dgDataXs1.CurrentPageIndex = dgDataXs1.PageCount - 1;
                    dgDataXs1.DataBind();
                }
            }
        }

        /// <summary>
        /// Adds the rows on the grid's current page only, not the whole result. The first row whose
        /// number is already in either list ends the handler at once through return.
        /// </summary>
        private void Linkbutton14_Click(object sender, System.EventArgs e)
        {
            SelectedStudentsPanel.Visible = true;

            for (int i = 0; i < dgDataXs1.Items.Count; i++)
            {

                //入选院计划班级
                for (int j = 0; j < chklistrgap.Items.Count; j++)
                {
                    if (chklistrgap.Items[j].Value == dgDataXs1.Items[i].Cells[0].Text)
                        return;
                }
                //入选未选课
                for (int j = 0; j < AuditStudentList.Items.Count; j++)
                {
                    if (AuditStudentList.Items[j].Value == dgDataXs1.Items[i].Cells[0].Text)
                        return;
                }
                // New students go to the end of the regular list with "number name" text taken
                // from cells 0 and 1.
                chklistrgap.Items.Add(new ListItem(dgDataXs1.Items[i].Cells[0].Text + " " + dgDataXs1.Items[i].Cells[1].Text, dgDataXs1.Items[i].Cells[0].Text));
            }
            int iRs = chklistrgap.Items.Count + AuditStudentList.Items.Count;
            Label2.Text = iRs.ToString();
            RegularCountLabel.Text = chklistrgap.Items.Count.ToString();
            // Rebinding runs the search again, and its NOT IN clause now excludes the students
            // just added.
            BindDataChoxs();
        }

        /// <summary>
        /// Adds every student matching the current filters, not just the page shown, by running the
        /// same query that BindDataChoxs builds.
        /// </summary>
        private void Linkbutton15_Click(object sender, System.EventArgs e)
        {
            string strSQL = "";
            List<SqlParameter> parameters = new List<SqlParameter>();
            int i;
            for (i = 0; i < chklistrgap.Items.Count; i++)
            {
                if (chklistrgap.Items[i].Value != "")
                {
                    strSQL = strSQL + "@xh" + parameters.Count + ",";
                    parameters.Add(new SqlParameter("@xh" + parameters.Count, chklistrgap.Items[i].Value));
                }
            }
            for (i = 0; i < AuditStudentList.Items.Count; i++)
            {
                if (AuditStudentList.Items[i].Value != "")
                {
                    strSQL = strSQL + "@xh" + parameters.Count + ",";
                    parameters.Add(new SqlParameter("@xh" + parameters.Count, AuditStudentList.Items[i].Value));
                }
            }
            if (strSQL != "") strSQL = strSQL.Substring(0, strSQL.Length - 1);
            parameters.Add(new SqlParameter("@kcbh", CourseCodeTextBox.Text));
            parameters.Add(new SqlParameter("@termcode", TermDropDown.SelectedValue));
            parameters.Add(new SqlParameter("@zydm", MajorDropDown.SelectedValue));
            parameters.Add(new SqlParameter("@xxfsm", StudyModeDropDown.SelectedValue));
            parameters.Add(new SqlParameter("@yxsh", CollegeDropDown.SelectedValue));
            parameters.Add(new SqlParameter("@xxdd", StudyPlaceDropDown.SelectedValue));
            parameters.Add(new SqlParameter("@xslb", StudentTypeDropDown.SelectedValue));
            parameters.Add(new SqlParameter("@nj", SearchNj1.njValue));
            parameters.Add(new SqlParameter("@ypbj", PairedClassDropDown.SelectedValue));
            parameters.Add(new SqlParameter("@xh_from", StudentIdFromTextBox.Text));
            parameters.Add(new SqlParameter("@xh_to", StudentIdToTextBox.Text));


            StringBuilder sb = new StringBuilder();
            #region 学生查询条件
            if (!this.ExtensionStudentCheckBox.Checked)
            {
                sb.Append("select a.xh,a.xm,b.zymc from xj  a ");
                sb.Append(" left join v_zy b on left(a.xsfl,1)+a.zydm=b.id where 1=1 and  a.status='1' ");
                if (MajorDropDown.SelectedValue != "") sb.Append(" and a.zydm=@zydm");
                if (StudyModeDropDown.SelectedValue != "") sb.Append(" and a.xxfsm=@xxfsm");
                if (CollegeDropDown.SelectedValue != "") sb.Append(" and yxsh=@yxsh");
                if (StudyPlaceDropDown.SelectedValue != "") sb.Append(" and a.xxdd=@xxdd");
                if (StudentTypeDropDown.SelectedValue != "") sb.Append(" and xslb=@xslb");
                if (SearchNj1.njValue != "") sb.Append(" and nj = @nj");
                sb.Append(" and  xh not in (select xh from py_cj where py_cj.xh=a.xh and kcbh=@kcbh and cj>=60) ");
                if (this.TrainingPlanCheckBox.Checked) sb.Append(" and xh = (select xh from py_pyjh where py_pyjh.xh=a.xh and kcbh=@kcbh)");
                if (this.MinorStudentCheckBox.Checked) sb.Append("  and xh = (select xh from py_pyjh where py_pyjh.xh=a.xh and kcbh=@kcbh and xklx='1') ");
                if (PairedClassDropDown.SelectedValue != "") sb.Append(" and xh  in(select xh from py_kkbj_xkjg where bjid=@ypbj )");
                sb.Append(" and xh not in(select xh from py_kkbj_xkjg where bjid in(select [id] from py_kkbj where termcode=@termcode and kcbh=@kcbh) )");
                if (strSQL != "") sb.Append(" and xh not in(" + strSQL + ")");
                if (CourseCodeTextBox.Text.Trim() == "S00026") sb.Append(" and xh in(select xh from py_yyfbxx where bjlbm='3')");
                if (StudentIdFromTextBox.Text.Trim() != "")
                {
                    if (StudentIdToTextBox.Text.Trim() == "")
                        sb.Append(" and xh=@xh_from");
                    else
                        sb.Append(" and xh>=@xh_from and xh<=@xh_to");
                }
                sb.Append(" order by a.xh");

            }
            else
            {
                sb.Append("select a.xh,a.xm,b.mc as zymc from xj_jxsjbxx  a ");
                sb.Append(" left join py_zy b on a.zydm=b.zydm where 1=1");
                if (MajorDropDown.SelectedValue != "") sb.Append(" and a.zydm=@zydm");
                if (CollegeDropDown.SelectedValue != "") sb.Append(" and yxsh=@yxsh");
                sb.Append(" and  xh not in(select xh from py_cj where py_cj.xh=a.xh and kcbh=@kcbh and cj>=60)");
                sb.Append(" and xh not in(select xh from py_kkbj_xkjg where bjid in(select [id] from py_kkbj where termcode=@termcode and kcbh=@kcbh) )");
                if (strSQL != "") sb.Append(" and xh not in(" + strSQL + ")");
                if (CourseCodeTextBox.Text.Trim() == "S00026") sb.Append(" and xh in(select xh from py_yyfbxx where bjlbm='3')");
                if (StudentIdFromTextBox.Text.Trim() != "")
                {
                    if (StudentIdToTextBox.Text.Trim() == "")
                        sb.Append(" and xh=@xh_from");
                    else
                        sb.Append(" and xh>=@xh_from and xh<=@xh_to");
                }
                sb.Append(" order by a.xh");
            }
            #endregion

            // Each result row is checked against both lists; as in Linkbutton14_Click, a match
            // ends the whole handler.
            DataTable dt = QueryDataset(sb.ToString(), parameters.ToArray()).Tables[0];
            foreach (DataRow dRow in dt.Rows)
            {
                for (i = 0; i < chklistrgap.Items.Count; i++)
                {
                    if (chklistrgap.Items[i].Value == dRow["xh"].ToString())
                        return;
                }
                for (i = 0; i < AuditStudentList.Items.Count; i++)
                {
                    if (AuditStudentList.Items[i].Value == dRow["xh"].ToString())
                        return;
                }
                // After the audit loop, i equals AuditStudentList's count, so each new student is
                // inserted at that position in the regular list, or at its end when it is shorter.
                chklistrgap.Items.Insert(Math.Min(i, chklistrgap.Items.Count), new ListItem(dRow["xh"].ToString() + " " + dRow["xm"].ToString(), dRow["xh"].ToString()));
            }
            // Only the regular list grew, so the audit count label is left as it was.
            int iRs = chklistrgap.Items.Count + AuditStudentList.Items.Count;
            Label2.Text = iRs.ToString();
            RegularCountLabel.Text = chklistrgap.Items.Count.ToString();
            BindDataChoxs();
        }

        private void dgDataXs1_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            // The page index is stored under choxspage and read back by BindDataChoxs.
            Session["choxspage"] = e.NewPageIndex;
            BindDataChoxs();
        }

        private void dgDataXs1_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            // Same toggle scheme as the picker grids, stored under choxssort.
            if (ts.IsNull(Session["choxssort"], "").ToString() == e.SortExpression)
                Session["choxssort"] = e.SortExpression + " desc";
            else
                Session["choxssort"] = e.SortExpression;
            BindDataChoxs();
        }

        /// <summary>
        /// Hides the selected-students panel for this response.
        /// </summary>
        private void Imagebutton4_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            SelectedStudentsPanel.Visible = false;
        }

        /// <summary>
        /// Adds the one clicked student to the regular list unless either list already holds that
        /// number, then reruns the search so the student drops out of the grid.
        /// </summary>
        private void dgDataXs1_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            SelectedStudentsPanel.Visible = true;
            //入选院计划班级
            for (int j = 0; j < chklistrgap.Items.Count; j++)
            {
                if (chklistrgap.Items[j].Value == e.Item.Cells[0].Text)
                    return;
            }
            //入选未选课
            for (int j = 0; j < AuditStudentList.Items.Count; j++)
            {
                if (AuditStudentList.Items[j].Value == e.Item.Cells[0].Text)
                    return;
            }
            chklistrgap.Items.Add(new ListItem(e.Item.Cells[0].Text + " " + e.Item.Cells[1].Text, e.Item.Cells[0].Text));
            int iRs = chklistrgap.Items.Count + AuditStudentList.Items.Count;
            Label2.Text = iRs.ToString();
            RegularCountLabel.Text = chklistrgap.Items.Count.ToString();
            BindDataChoxs();
        }

        private void Linkbutton12_Click(object sender, System.EventArgs e)
        {
            // Walks backwards so that removing an item does not shift items not yet visited.
            for (int i = chklistrgap.Items.Count - 1; i >= 0; i--)
            {
                if (chklistrgap.Items[i].Selected)
                {
                    // Deletes the py_cxxsjl row keyed by student number plus course code; student
                    // "1001" and course "C1" give "1001C1". This runs on its own connection and
                    // takes effect at once, even if the page is never saved.
                    ExecuteSql("delete from py_cxxsjl where xh+kcbh=@key", new SqlParameter("@key", chklistrgap.Items[i].Value + CourseCodeTextBox.Text));
                    chklistrgap.Items.Remove(chklistrgap.Items[i]);
                }
            }
            int iRs = chklistrgap.Items.Count + AuditStudentList.Items.Count;
            Label2.Text = iRs.ToString();
            RegularCountLabel.Text = chklistrgap.Items.Count.ToString();
            BindDataChoxs();
        }

        /// <summary>
        /// Removes ticked audit students, walking backwards for the same reason; py_cxxsjl is not
        /// touched here.
        /// </summary>
        private void Linkbutton13_Click(object sender, System.EventArgs e)
        {
            for (int i = AuditStudentList.Items.Count - 1; i >= 0; i--)
            {
                if (AuditStudentList.Items[i].Selected)
                {
                    AuditStudentList.Items.Remove(AuditStudentList.Items[i]);
                }
            }
            int iRs = chklistrgap.Items.Count + AuditStudentList.Items.Count;
            Label2.Text = iRs.ToString();
            AuditCountLabel.Text = AuditStudentList.Items.Count.ToString();
            BindDataChoxs();
        }

        /// <summary>
        /// Rebinds the teacher picker with the current search text and radio filter.
        /// </summary>
        private void Linkbutton6_Click(object sender, System.EventArgs e)
        {
            TeacherPanel.Visible = true;
            BindDataJs();
        }

        /// <summary>
        /// Ticks regular-list students whose number lies within the typed range, both ends
        /// included, comparing values parsed as long numbers.
        /// </summary>
        private void btnxz_Click(object sender, System.EventArgs e)
        {
            try
            {
                for (int i = 0; i < chklistrgap.Items.Count; i++)
                {
                    chklistrgap.Items[i].Selected = false;
                }
                // Earlier ticks are cleared first, so only the range stays ticked. A number or box
                // that is not a valid long throws, the catch shows the message, and ticks set
                // before the failing item remain.
                for (int i = 0; i < chklistrgap.Items.Count; i++)
                {
                    if (long.Parse(chklistrgap.Items[i].Value) >= long.Parse(RangeFromTextBox.Text) && long.Parse(chklistrgap.Items[i].Value) <= long.Parse(txtexh.Text)) chklistrgap.Items[i].Selected = true;
                }
            }
            catch
            {
                PageCtrl.ShowMessage(this, "学号输入错误,对于旁听生请人工选择!");
            }
        }

        /// <summary>
        /// Adds students from xj, by exact number or by range, to the top of the regular list,
        /// skipping students already in either list.
        /// </summary>
        private void btnxh_Click(object sender, System.EventArgs e)
        {
            StringBuilder sb = new StringBuilder();
            string strSql1 = "";
            List<SqlParameter> parameters = new List<SqlParameter>();
            for (int i = 0; i < chklistrgap.Items.Count; i++)
            {
                if (chklistrgap.Items[i].Value != "")
                {
                    strSql1 = strSql1 + "@xh" + parameters.Count + ",";
                    parameters.Add(new SqlParameter("@xh" + parameters.Count, chklistrgap.Items[i].Value));
                }
            }
            for (int i = 0; i < AuditStudentList.Items.Count; i++)
            {
                if (AuditStudentList.Items[i].Value != "")
                {
                    strSql1 = strSql1 + "@xh" + parameters.Count + ",";
                    parameters.Add(new SqlParameter("@xh" + parameters.Count, AuditStudentList.Items[i].Value));
                }
            }
            if (strSql1 != "") strSql1 = strSql1.Substring(0, strSql1.Length - 1);
            parameters.Add(new SqlParameter("@xh_from", StudentIdFromTextBox2.Text));
            parameters.Add(new SqlParameter("@xh_to", StudentIdToTextBox2.Text));
            //生成 入选/未选课学生查询条件
            sb.Append("select xh+' '+xm xsxm,xh from xj where 1=1");
            if (strSql1 != "") sb.Append(" and xh not in(" + strSql1 + ")");
            // With an empty from-number the query gets "1=0", so no student is added.
            if (StudentIdFromTextBox2.Text.Trim() != "")
            {
                if (StudentIdToTextBox2.Text.Trim() == "")
                    sb.Append(" and xh=@xh_from");
                else
                    sb.Append(" and xh>=@xh_from and xh<=@xh_to");
            }
            else
                sb.Append(" and 1=0");
            DataTable dt = QueryDataset(sb.ToString(), parameters.ToArray()).Tables[0];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Inserting at index i keeps the result order at the top of the list, ahead of
                // existing items; the query has no ORDER BY, so that order is the one the server
                // returns.
                chklistrgap.Items.Insert(i, new ListItem(dt.Rows[i]["xsxm"].ToString(), dt.Rows[i]["xh"].ToString()));
            }
            // The counts are refreshed here, unlike in the single-student add handlers that
            // follow.
            this.RegularCountLabel.Text = chklistrgap.Items.Count.ToString();
            int iRs = chklistrgap.Items.Count + AuditStudentList.Items.Count;
            Label2.Text = iRs.ToString();
        }

        /// <summary>
        /// Audit counterpart of btnxz_Click, but values are parsed as Int32, so a number above
        /// 2,147,483,647, such as the ten-digit 3000000000, fails and shows the message.
        /// </summary>
        private void btnxz_wsxk_Click(object sender, System.EventArgs e)
        {
            try
            {
                for (int i = 0; i < AuditStudentList.Items.Count; i++)
                {
                    AuditStudentList.Items[i].Selected = false;
                }
                for (int i = 0; i < AuditStudentList.Items.Count; i++)
                {
                    if (Int32.Parse(AuditStudentList.Items[i].Value) >= Int32.Parse(AuditRangeFromTextBox.Text) && Int32.Parse(AuditStudentList.Items[i].Value) <= Int32.Parse(AuditRangeToTextBox.Text)) AuditStudentList.Items[i].Selected = true;
                }
            }
            catch
            {
                PageCtrl.ShowMessage(this, "学号输入错误,对于旁听生请人工选择!");
            }
        }

        /// <summary>
        /// This adds a retake student at the top of the regular list and records a type '5' entry
        /// for this course and term. The delete then insert in one batch keeps one record per
        /// student+course key. An unknown number is reported and adds nothing. A student already
        /// listed is added twice.
        /// </summary>
        private void btncxxs_Click(object sender, System.EventArgs e)
        {
            // j stays 0: it is both the insert position, putting the student at the top, and the
            // index of the first row returned by the lookup.
            int j = 0;
            //学生重修

            DataTable dt = QueryDataset("select xh+' '+xm xsxm,xh from xj where xh=@xh ", new SqlParameter("@xh", CxStudentCodeTextBox.Text)).Tables[0];
            if (dt.Rows.Count == 0)
            {
                PageCtrl.ShowMessage(this, "未找到该学号的学生!");
                return;
            }
            chklistrgap.Items.Insert(j, new ListItem(dt.Rows[j]["xsxm"].ToString(), dt.Rows[j]["xh"].ToString()));

            // The insert has no column list, so it relies on py_cxxsjl taking student number,
            // course code, term code and type in that order.
            ExecuteSql("delete from py_cxxsjl where xh+kcbh=@key insert into py_cxxsjl select @xh,@kcbh,@termcode,'5'", new SqlParameter("@key", CxStudentCodeTextBox.Text + CourseCodeTextBox.Text), new SqlParameter("@xh", CxStudentCodeTextBox.Text), new SqlParameter("@kcbh", CourseCodeTextBox.Text), new SqlParameter("@termcode", TermDropDown.SelectedValue));
        }

        /// <summary>
        /// Same steps as btncxxs_Click for the number in HkStudentCodeTextBox, recording type '6'
        /// in py_cxxsjl; like it, it leaves the count labels as they were.
        /// </summary>
        private void btnhkxs_Click(object sender, System.EventArgs e)
        {
            int j = 0;

            DataTable dt = QueryDataset("select xh+' '+xm xsxm,xh from xj where xh=@xh ", new SqlParameter("@xh", HkStudentCodeTextBox.Text)).Tables[0];
            if (dt.Rows.Count == 0)
            {
                PageCtrl.ShowMessage(this, "未找到该学号的学生!");
                return;
            }
            // The lookup returned at least one row, so row 0 exists; the student goes to the top
            // of the regular list.
            chklistrgap.Items.Insert(j, new ListItem(dt.Rows[j]["xsxm"].ToString(), dt.Rows[j]["xh"].ToString()));

            // Runs on its own connection, so the py_cxxsjl change stands even if the class is
            // never saved.
            ExecuteSql("delete from py_cxxsjl where xh+kcbh=@key insert into py_cxxsjl select @xh,@kcbh,@termcode,'6'", new SqlParameter("@key", HkStudentCodeTextBox.Text + CourseCodeTextBox.Text), new SqlParameter("@xh", HkStudentCodeTextBox.Text), new SqlParameter("@kcbh", CourseCodeTextBox.Text), new SqlParameter("@termcode", TermDropDown.SelectedValue));
        }

        /// <summary>
        /// Each of the three college radios rebinds the teacher picker, since BindDataJs reads
        /// which radio is checked.
        /// </summary>
        private void lbybyx_CheckedChanged(object sender, System.EventArgs e)
        {
            TeacherPanel.Visible = true;
            BindDataJs();
        }

        private void lblggjs_CheckedChanged(object sender, System.EventArgs e)
        {
            TeacherPanel.Visible = true;
            BindDataJs();
        }

        /// <summary>
        /// Leaves without saving; the redirect ends the request, and pkkz is set to "0" as after a
        /// successful save.
        /// </summary>
        private void btnClose_Click(object sender, System.EventArgs e)
        {
            Session["pkkz"] = "0";
            Response.Redirect("pk.aspx");
        }

        private void lblqtyx_CheckedChanged(object sender, System.EventArgs e)
        {
            TeacherPanel.Visible = true;
            BindDataJs();
        }

        /// <summary>
        /// Majors depend on the selected college, so the list is rebuilt from py_xs_zy for the new
        /// choice.
        /// </summary>
        private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            BindDropZy();
        }

        /// <summary>
        /// Same as btncxxs_Click for BackupStudentCodeTextBox, recording type '7'; the student goes
        /// to the top of the regular list and the counts are not refreshed.
        /// </summary>
        private void btnbkxs_Click(object sender, System.EventArgs e)
        {
            int j = 0;

            DataTable dt = QueryDataset("select xh+' '+xm xsxm,xh from xj where xh=@xh ", new SqlParameter("@xh", BackupStudentCodeTextBox.Text)).Tables[0];
            if (dt.Rows.Count == 0)
            {
                PageCtrl.ShowMessage(this, "未找到该学号的学生!");
                return;
            }
            chklistrgap.Items.Insert(j, new ListItem(dt.Rows[j]["xsxm"].ToString(), dt.Rows[j]["xh"].ToString()));

            // The delete and insert run as one batch on a separate connection, outside any save
            // transaction, keeping one row per number-plus-course key.
            ExecuteSql("delete from py_cxxsjl where xh+kcbh=@key insert into py_cxxsjl select @xh,@kcbh,@termcode,'7'", new SqlParameter("@key", BackupStudentCodeTextBox.Text + CourseCodeTextBox.Text), new SqlParameter("@xh", BackupStudentCodeTextBox.Text), new SqlParameter("@kcbh", CourseCodeTextBox.Text), new SqlParameter("@termcode", TermDropDown.SelectedValue));
        }
        #endregion
    }
}
