/*
 * Backs an edit form that creates or updates one class offering: its course, room, instructor,
 * capacity, enrolled students and a week-by-day grid of timetable slots. On the first request,
 * Page_Load calls BindDrop, which ends in BindYf, to fill the dropdowns and bind a grid of up to
 * 26 weeks. When the query string carries an id, Page_Load then fills the form and ticks the
 * stored slots and students. Pickers for courses, instructors, rooms and students are DataGrids
 * whose page index and sort live in session; a row command copies that row into the form. Each
 * request starts with pickers and week tables hidden, and the handlers re-show what they need,
 * finding grid controls by built IDs such as chk + week + day. cmdAdd_Click writes the class,
 * enrollments and timetable in one SQL transaction and rolls everything back when a room or
 * instructor clash is found.
 */
#region 引用名称空间
using Belbedor.Common;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text;
using System.Collections.Generic;
using GmisData;
using LogicLayer;
#endregion
namespace Gmis.Scheduling
{
    /// <summary>
    /// The controls below fall into the form fields, four picker panels (courseTable,
    /// instructorTable, teacherTable, optionalStudentTable) with their grids, the two enrollment
    /// lists, and 26 week tables of seven label/checkbox-list pairs each. Code reaches the week
    /// controls through FindControl or the two arrays rather than through the individual fields.
    /// </summary>
    public class xsms_pkedit : Belbedor.Common.PageBase
    {
        protected LinkButton cmdAdd;
        protected CheckBoxList chkxslb;
        protected TextBox txtzy;
        protected DropDownList txtKCJBM;
        protected DropDownList txtKCLBM;
        protected TextBox txtKCXF;
        protected RegularExpressionValidator RegularExpressionValidator1;
        protected TextBox txtKCZXS;
        protected RegularExpressionValidator RegularExpressionValidator2;
        protected DropDownList txtKKJJ;
        protected DropDownList txtJLCS;
        protected TextBox txtKCJJ;
        protected TextBox txtKCYQ;
        protected TextBox txtQXKC;
        protected TextBox txtckwx;
        protected TextBox txtBZ;
        protected TextBox txtsj;
        protected TextBox txtbjmc;
        protected TextBox txtkcbh;
        protected CheckBox txtkkfs;
        protected TextBox txtzjjsxm;
        protected TextBox txtzjjsbh;
        protected TextBox txtskfs;
        protected TextBox txtjsmc;
        protected TextBox txtrnrs;
        protected TextBox txtjsrnrs;
        protected TextBox txtjslx;
        protected TextBox txtrnbxrs;
        protected TextBox txtrnxxrs;
        protected TextBox txtfjjs;
        protected TextBox txtjsbh;
        protected TextBox txtkcmc;
        protected HtmlTable teacherTable;
        protected HtmlTable courseTable;
        /// <summary>
        /// Shows the total of both student lists. cmdAdd_Click parses it for the capacity check and
        /// saves it as xkrs, so every handler that adds or removes students recomputes it from the
        /// two lists.
        /// </summary>
        protected Label Label2;
        protected ImageButton ImageButton1;
        protected ImageButton Imagebutton2;
        protected ImageButton Imagebutton3;
        protected LinkButton choosekc;
        protected LinkButton LinkButton1;
        protected LinkButton LinkButton2;
        protected HtmlTable instructorTable;
        protected LinkButton cmdSeachEmp;
        protected DataGrid dgDatakc;
        protected TextBox txtSeachkc;
        protected TextBox txtsearchrkjs;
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
        /// <summary>
        /// Holds one item per term week, with value N for week N. Its SelectedIndex + 1 is the week
        /// whose table is shown and whose chk/lbl row the pattern buttons read as their source.
        /// </summary>
        protected RadioButtonList rblYf;
        protected ValidationSummary valSum;
        protected Label lbl1;
        /// <summary>
        /// week1 to week26 are the per-week tables. Page_Load casts each weekN lookup and sets
        /// Visible on it, so all 26 must exist on the page.
        /// </summary>
        protected HtmlTable week1;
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
        /// Indexed as [week][day], with week 1..26 and day 1..7 where Monday is 1; index 0 in both
        /// dimensions is unused. The array is only filled during the request that runs BindYf, so
        /// later postbacks find it null and look controls up by ID instead.
        /// </summary>
        protected Label[][] weekSlotLabels;
        /// <summary>
        /// Same layout as weekSlotLabels. After binding, each list holds one item per teaching
        /// period from py_kcjc, with the period id as value and its label as text.
        /// </summary>
        protected CheckBoxList[][] weekSlotCheckBoxes;
        protected Label lbl11;
        /// <summary>
        /// Grid controls are named chk/lbl + week + day: chk11 is week 1 Monday and chk267 is week
        /// 26 Sunday. The day is a single digit, so the concatenated IDs cannot collide.
        /// </summary>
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
        protected HtmlTable tblchosksj;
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
        protected HtmlTable week2;
        protected HtmlTable week3;
        protected HtmlTable week4;
        protected HtmlTable week5;
        protected HtmlTable week6;
        protected HtmlTable week7;
        protected HtmlTable week8;
        protected HtmlTable week9;
        protected HtmlTable week10;
        protected HtmlTable week11;
        protected HtmlTable week12;
        protected HtmlTable week13;
        protected HtmlTable week14;
        protected HtmlTable week15;
        protected HtmlTable week16;
        protected HtmlTable week17;
        protected HtmlTable week18;
        protected HtmlTable week19;
        protected HtmlTable week20;
        protected HtmlTable week21;
        protected HtmlTable week22;
        protected HtmlTable week23;
        protected HtmlTable week24;
        protected HtmlTable week25;
        protected HtmlTable week26;
        protected Button Button1;
        protected Button Button2;
        protected Button Button3;
        protected DataGrid dgDataXs1;
        protected LinkButton Linkbutton11;
        protected HtmlTable tblchoskxs;
        protected ImageButton Imagebutton4;
        protected LinkButton Linkbutton9;
        protected HtmlTable optionalStudentTable;
        protected DropDownList drpxslb;
        protected ImageButton btnSearch;
        protected CheckBox chkzlxwkxs;
        /// <summary>
        /// Count of the manual list chklistrgap; lblxxrs next to it counts chklistwsxk.
        /// </summary>
        protected Label lblbxrs;
        protected Label lblxxrs;
        /// <summary>
        /// Manually assigned students, saved with lb '0'. Each item's value is the student's xh and
        /// its text is xh, a space and the name.
        /// </summary>
        protected CheckBoxList chklistrgap;
        /// <summary>
        /// Students from online selection, saved with lb '1'. This page loads and removes entries
        /// here, but its add handlers put new students only into chklistrgap.
        /// </summary>
        protected CheckBoxList chklistwsxk;
        protected LinkButton Linkbutton13;
        protected LinkButton Linkbutton12;
        protected DropDownList DropDownList1;
        /// <summary>
        /// Start of the week range the pattern buttons apply; values are week numbers, so
        /// SelectedIndex is the week number minus 1. drpweek2 below is the end of the range.
        /// </summary>
        protected DropDownList drpweek1;
        protected DropDownList drpweek2;
        /// <summary>
        /// Text summary of the chosen schedule. Button1-3 build it, Page_Load loads it from sksj,
        /// cmdAdd_Click saves it back, and a clash clears it.
        /// </summary>
        protected TextBox txtsksjms;
        protected SearchYx SearchYx1;
        protected LinkButton Linkbutton14;
        protected LinkButton Linkbutton15;
        protected DropDownList droyx;
        protected Label lblskfs;
        protected DropDownList txtYXSH;
        protected DropDownList droxxxq;
        protected RadioButton lblbyx;
        protected RadioButton lblggjs;
        protected TextBox txtxh;
        protected TextBox txtxh1;
        protected RadioButton rdolx1;
        protected RadioButton rdolx2;
        protected LinkButton btnClose;
        protected SearchNj SearchNj1;

        /// <summary>
        /// InitializeComponent attaches every event handler on this page, including Page_Load;
        /// without this call no button, grid or load handler would run.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }
        #region Web 窗体设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.cmdAdd.Click += new EventHandler(cmdAdd_Click);
            this.choosekc.Click += new EventHandler(choosekc_Click);
            this.LinkButton1.Click += new EventHandler(LinkButton1_Click);
            this.LinkButton2.Click += new EventHandler(LinkButton2_Click);
            this.LinkButton8.Click += new EventHandler(LinkButton8_Click);
            this.rblYf.SelectedIndexChanged += new EventHandler(rblYf_SelectedIndexChanged);
            this.Button1.Click += new EventHandler(Button1_Click);
            this.Button2.Click += new EventHandler(Button2_Click);
            this.Button3.Click += new EventHandler(Button3_Click);
            this.Linkbutton11.Click += new EventHandler(Linkbutton11_Click);
            this.Linkbutton12.Click += new EventHandler(Linkbutton12_Click);
            this.Linkbutton13.Click += new EventHandler(Linkbutton13_Click);
            this.ImageButton1.Click += new ImageClickEventHandler(ImageButton1_Click);
            this.Linkbutton6.Click += new EventHandler(Linkbutton6_Click);
            this.lblbyx.CheckedChanged += new EventHandler(lblbyx_CheckedChanged);
            this.lblggjs.CheckedChanged += new EventHandler(lblggjs_CheckedChanged);
            this.dgDataJs.PageIndexChanged += new DataGridPageChangedEventHandler(dgDataJs_PageIndexChanged);
            this.dgDataJs.SortCommand += new DataGridSortCommandEventHandler(dgDataJs_SortCommand);
            this.dgDataJs.UpdateCommand += new DataGridCommandEventHandler(dgDataJs_UpdateCommand);
            this.Imagebutton2.Click += new ImageClickEventHandler(Imagebutton2_Click);
            this.cmdSeachEmp.Click += new EventHandler(cmdSeachEmp_Click);
            this.rdolx1.CheckedChanged += new EventHandler(rdolx1_CheckedChanged);
            this.rdolx2.CheckedChanged += new EventHandler(rdolx2_CheckedChanged);

            this.dgDatakc.PageIndexChanged += new DataGridPageChangedEventHandler(dgDatakc_PageIndexChanged);
            this.dgDatakc.SortCommand += new DataGridSortCommandEventHandler(dgDatakc_SortCommand);
            this.dgDatakc.UpdateCommand += new DataGridCommandEventHandler(dgDatakc_UpdateCommand);
            this.Imagebutton3.Click += new ImageClickEventHandler(Imagebutton3_Click);
            this.Linkbutton4.Click += new EventHandler(Linkbutton4_Click);
            this.dgDatarkjs.PageIndexChanged += new DataGridPageChangedEventHandler(dgDatarkjs_PageIndexChanged);
            this.dgDatarkjs.SortCommand += new DataGridSortCommandEventHandler(dgDatarkjs_SortCommand);
            this.dgDatarkjs.UpdateCommand += new DataGridCommandEventHandler(dgDatarkjs_UpdateCommand);
            this.Imagebutton4.Click += new ImageClickEventHandler(Imagebutton4_Click);
            this.btnSearch.Click += new ImageClickEventHandler(btnSearch_Click);
            this.Linkbutton9.Click += new EventHandler(Linkbutton9_Click);
            this.dgDataXs1.PageIndexChanged += new DataGridPageChangedEventHandler(dgDataXs1_PageIndexChanged);
            this.dgDataXs1.SortCommand += new DataGridSortCommandEventHandler(dgDataXs1_SortCommand);
            this.dgDataXs1.UpdateCommand += new DataGridCommandEventHandler(dgDataXs1_UpdateCommand);
            this.Linkbutton14.Click += new EventHandler(Linkbutton14_Click);
            this.Linkbutton15.Click += new EventHandler(Linkbutton15_Click);
            this.btnClose.Click += new EventHandler(btnClose_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
        /// <summary>
        /// Runs on every request, first load or postback, and hides the four pickers and all 26
        /// week tables. Event handlers run after Load, so a handler that sets Visible = true shows
        /// only the panel needed for this response.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            courseTable.Visible = false;
            instructorTable.Visible = false;
            teacherTable.Visible = false;
            optionalStudentTable.Visible = false;
            HtmlTable w;
            // Walks weeks 1 to 26. The FindControl result is cast and used directly, so each weekN
            // table must be present.
            for (int i = 1; i < 27; i++)
            {
                w = (HtmlTable)this.Page.FindControl("week" + i.ToString());
                w.Visible = false;
            }

            // Everything below runs only on the first request; on postbacks the controls keep
            // their items and selections through view state.
            if (!this.Page.IsPostBack)
            {
                //初始化课程选择
                BindDrop();
                // With an id, the form loads an existing class for editing; without one it stays
                // blank and the save creates a new class.
                if (ts.IsNull(Request.QueryString["id"],"").ToString() != "")
                {
                    ClassOfferingLogic ss = new ClassOfferingLogic();
                    py_kkbjDetails vals = ss.GetDetails(ts.IsNull(Request.QueryString["id"],"").ToString());
                    //题目等信息
                    for (int i = 0; i < droxxxq.Items.Count; i++)
                    {
                        if (droxxxq.Items[i].Selected)
                            droxxxq.Items[i].Selected = false;
                        if (droxxxq.Items[i].Value == vals.termcode)
                            droxxxq.Items[i].Selected = true;
                    }
                    droxxxq.Enabled = false;
                    txtbjmc.Text = vals.bjmc;
                    txtkcbh.Text = vals.kcbh;
                    PageCtrl.SetDrpValue(txtYXSH, vals.yx);
                    txtkcmc.Text = vals.kcmc;
                    txtKCXF.Text = vals.kcxf;
                    txtKCZXS.Text = vals.kczxs;
                    txtzjjsbh.Text = vals.zjjsbh;
                    // The instructor's name and the room's address and capacity are read from
                    // their own tables using the numbers stored on the class, not from the class
                    // row.
                    PY_RKJSDetails jj = new InstructorLogic().GetDetails(vals.zjjsbh);
                    txtzjjsxm.Text = jj.JSXM;
                    txtfjjs.Text = vals.fjjs;
                    txtjsbh.Text = vals.jsbh;
                    PY_JSJBXXDetails jd = new TeacherInfoLogic().GetDetails(vals.jsbh);
                    txtjsmc.Text = jd.DZ;
                    txtjsrnrs.Text = jd.SKRL;
                    // kkfs is stored as '1' or '0'; any value other than '1' leaves the box
                    // unchecked.
                    if (vals.kkfs == "1")
                        txtkkfs.Checked = true;
                    else txtkkfs.Checked = false;
                    txtrnrs.Text = vals.rnrs;
                    txtrnbxrs.Text = vals.rnbxrs;
                    txtrnxxrs.Text = vals.rnxxrs;
                    txtsksjms.Text = vals.sksj;
                    CheckBoxList chkbox;
                    Label lb;
                    // Restores the grid's ticks from py_kkbj_sj. A slot item is selected when a
                    // row matches this class id, the date shown in that day's label and the slot
                    // id. This has to follow BindDrop, since BindYf is what writes the dates into
                    // the labels and the periods into the lists. Days outside the term have no
                    // items, so nothing is queried for them; otherwise one query runs per slot
                    // item.
                    for (int i = 1; i <= drpweek2.Items.Count; i++)
                    {
                        for (int b = 1; b <= 7; b++)
                        {
                            chkbox = (CheckBoxList)this.Page.FindControl("chk" + i.ToString() + b.ToString());
                            lb = (Label)this.Page.FindControl("lbl" + i.ToString() + b.ToString());
                            if (chkbox != null && lb != null)
                            {
                                for (int j = 0; j < chkbox.Items.Count; j++)
                                {
                                    DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from py_kkbj_sj where bjid='" + SqlValue(ts.IsNull(Request.QueryString["id"],"").ToString()) + "' and rq='" + SqlValue(lb.Text) + "' and jcid='" + SqlValue(chkbox.Items[j].Value) + "'").Tables[0];
                                    if (dt.Rows.Count > 0)
                                        chkbox.Items[j].Selected = true;
                                }
                            }
                        }
                    }
                    // Loads the stored enrollments: lb '0' rows fill the manual list and lb '1'
                    // rows fill the online list. The xm column is built as xh, a space and the
                    // student's name from xj.
                    DataTable tb = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select id,xh,bjid,lb,xksj,xm=(select xh+' '+xm from xj where xj.xh=a.xh) from py_kkbj_xkjg a where a.lb='0' and  a.bjid='" + SqlValue(ts.IsNull(Request.QueryString["id"],"").ToString()) + "'").Tables[0];
                    chklistrgap.DataSource = tb.DefaultView;
                    chklistrgap.DataBind();
                    tb = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select id,xh,bjid,lb,xksj,xm=(select xh+' '+xm from xj where xj.xh=a.xh) from py_kkbj_xkjg a where a.lb='1' and  a.bjid='" + SqlValue(ts.IsNull(Request.QueryString["id"],"").ToString()) + "'").Tables[0];
                    chklistwsxk.DataSource = tb.DefaultView;
                    chklistwsxk.DataBind();
                    // The total and the two sub-counts are shown in labels; until the form is
                    // saved, the two lists are the only record of enrollment.
                    int zrs = chklistrgap.Items.Count + chklistwsxk.Items.Count;
                    Label2.Text = zrs.ToString();
                    lblbxrs.Text = chklistrgap.Items.Count.ToString();
                    lblxxrs.Text = chklistwsxk.Items.Count.ToString();
                    // Resolves the class's kkfs code to its dm_skfs description for display.
                    lblskfs.Text = (string)SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select skfs from dm_skfs where skfsm='" + SqlValue(vals.kkfs) + "'");
                }

            }
        }

        /// <summary>
        /// Turns a value into text that can sit inside a single-quoted SQL literal. Null becomes an
        /// empty string and each single quote is doubled, so a'b becomes a''b. The queries on this
        /// page pass form, session and query-string text through it before concatenating.
        /// </summary>
        private static string SqlValue(object value)
        {
            return value == null ? "" : value.ToString().Replace("'", "''");
        }

        #region 绑定下拉菜单
        /// <summary>
        /// Fills the first-load dropdowns and then the week grid. The term must be settled first,
        /// because BindYf reads droxxxq.SelectedValue to size and date the grid.
        /// </summary>
        private void BindDrop()
        {
            //学年选择
            droxxxq.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select termcode,termname from py_tabterm");
            // Items show termname and carry termcode as their value.
            droxxxq.DataTextField = "termname";
            droxxxq.DataValueField = "termcode";
            droxxxq.DataBind();
            // Marks the term whose code matches v_current_term; the scalar query is run again for
            // each item. droxxxq is disabled afterwards, so the user cannot change the term on
            // this page.
            for (int i = 0; i < droxxxq.Items.Count; i++)
                if (droxxxq.Items[i].Value == ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select termCode from v_current_term"),"").ToString())
                    droxxxq.Items[i].Selected = true;
            droxxxq.Enabled = false;

            // strYxdm is the xwhbh of the py_xs row whose xsbh equals the login's session value.
            // Session["Gmis_LoginUserYx"] must be set, since ToString is called on it directly
            // here and below.
            string strYxdm = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select xwhbh from py_xs where xsbh='" + SqlValue(this.Session["Gmis_LoginUserYx"].ToString()) + "'"), "").ToString();
            // Three cases decide which rows txtYXSH offers. An empty session value lists all py_xs
            // rows plus a placeholder. A value that differs from its own xwhbh lists rows whose
            // xsbh matches it with LIKE. A value equal to its own xwhbh lists the rows whose xwhbh
            // is that value. droyx, used by the instructor search, gets all rows in every case.
            if (this.Session["Gmis_LoginUserYx"].ToString() != "")
            {
                if (this.Session["Gmis_LoginUserYx"].ToString() != strYxdm)
                {
                    // Without wildcard characters in the session value, LIKE acts as an equality
                    // test, so this normally lists only the login's own row.
                    txtYXSH.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from py_xs where xsbh like '" + SqlValue(this.Session["Gmis_LoginUserYx"].ToString()) + "' order by xsbh").Tables[0].DefaultView;
                    txtYXSH.DataTextField = "xsmc";
                    txtYXSH.DataValueField = "xsbh";
                    txtYXSH.DataBind();
                    //任课教师搜索条件中的院系设置
                    droyx.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from py_xs  order by xsbh").Tables[0].DefaultView;
                    droyx.DataTextField = "xsmc";
                    droyx.DataValueField = "xsbh";
                    droyx.DataBind();
                }
                else
                {
                    // Lists the rows grouped under the login's value through xwhbh.
                    txtYXSH.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from py_xs where xsbh in (select xsbh from py_xs where xwhbh='" + SqlValue(this.Session["Gmis_LoginUserYx"].ToString()) + "')").Tables[0].DefaultView;
                    txtYXSH.DataTextField = "xsmc";
                    txtYXSH.DataValueField = "xsbh";
                    txtYXSH.DataBind();
                    //任课教师搜索条件中的院系设置
                    droyx.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from py_xs order by xsbh").Tables[0].DefaultView;
                    droyx.DataTextField = "xsmc";
                    droyx.DataValueField = "xsbh";
                    droyx.DataBind();
                }

            }
            else
            {
                // An empty session value puts no restriction on the lists.
                txtYXSH.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from py_xs order by xsbh").Tables[0].DefaultView;
                txtYXSH.DataTextField = "xsmc";
                txtYXSH.DataValueField = "xsbh";
                txtYXSH.DataBind();
                //任课教师搜索条件中的院系设置
                droyx.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from py_xs order by xsbh").Tables[0].DefaultView;
                droyx.DataTextField = "xsmc";
                droyx.DataValueField = "xsbh";
                droyx.DataBind();
            }
            // The empty-valued placeholder is inserted only for an empty session value.
            // BindDataRkjs treats droyx's empty value as "no department filter".
            if (this.Session["Gmis_LoginUserYx"].ToString() == "")
            {
                txtYXSH.Items.Insert(0, new ListItem("--请选择--", ""));
                droyx.Items.Insert(0, new ListItem("--请选择--", ""));
            }

            // A term remembered in Session["pk_xxxq"] overrides the current term. The
            // clear-then-select loop keeps the selection to a single item.
            if (ts.IsNull(Session["pk_xxxq"], "").ToString() != "")
                for (int i = 0; i < droxxxq.Items.Count; i++)
                {
                    if (droxxxq.Items[i].Selected)
                        droxxxq.Items[i].Selected = false;
                    if (droxxxq.Items[i].Value == Session["pk_xxxq"].ToString())
                        droxxxq.Items[i].Selected = true;
                }
            // When an existing class is edited, its own term decides the week grid.
            if (ts.IsNull(Request.QueryString["id"], "").ToString() != "")
            {
                // Reads the class's own term and selects exactly that item, overriding both
                // earlier choices.
                string strTerm = new ClassOfferingLogic().GetDetails(ts.IsNull(Request.QueryString["id"], "").ToString()).termcode;
                for (int i = 0; i < droxxxq.Items.Count; i++)
                    droxxxq.Items[i].Selected = droxxxq.Items[i].Value == strTerm;
            }

            //周次选择
            BindYf();
                      //邦定搜索条件
            this.SearchYx1.BindDrop(false);
            SearchNj1.BindDrop(false);
            // Fills the student-type list used by the student search; its value becomes the xslb
            // filter.
            DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from dm_xslb").Tables[0].DefaultView;
            drpxslb.DataSource = dv;
            drpxslb.DataTextField = "xslb";
            drpxslb.DataValueField = "xslbm";
            drpxslb.DataBind();
        }
        #endregion

        #region 绑定周次选择
        /// <summary>
        /// Builds the week grid for the selected term. rblYf, drpweek1 and drpweek2 get one entry
        /// per week. For each week, each day inside the term gets its date in the day label and the
        /// shared period list bound to its checkbox list. Days before the begin date or after the
        /// end date keep a blank label and no items.
        /// </summary>
        private void BindYf()
        {
            // Sizes of 27 and 8 let week and day serve directly as 1-based indexes; row 0 is never
            // allocated.
            weekSlotCheckBoxes = new CheckBoxList[27][];
            weekSlotLabels = new Label[27][];
            for (int j = 1; j <= 26; j++)
            {
                weekSlotCheckBoxes[j] = new CheckBoxList[8];
                weekSlotLabels[j] = new Label[8];
            }
            // Builds the period list that every day shares. Text is a morning, afternoon or
            // evening prefix chosen by sjbz 1, 2 or 3, followed by mc, and rows are ordered by
            // sjbz then sortid. An sjbz outside 1-3 makes the CASE null, which makes the whole
            // text null.
            DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select id,case when sjbz='1' then '上午' when sjbz='2' then '下午' when sjbz='3' then '晚上' end+mc mc from py_kcjc order by sjbz,sortid").Tables[0].DefaultView;
            // Reads the begin date, end date and week count for the selected term; the count is
            // the SQL Server datediff in weeks plus 1.
            DataTable _dt = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select begindate,enddate,datediff(week,begindate,enddate)+1 from py_tabterm where termcode='" + SqlValue(droxxxq.SelectedValue) + "'").Tables[0];
            // Only rblYf is cleared; drpweek1 and drpweek2 are filled once because BindYf runs
            // only on the first request.
            rblYf.Items.Clear();

            // With no row for the term, all three week lists stay empty and the grid is not bound.
            if (_dt.Rows.Count > 0)
            {
                DateTime dtS = DateTime.Parse(_dt.Rows[0][0].ToString());
                DateTime dtE = DateTime.Parse(_dt.Rows[0][1].ToString());
                DateTime dt2;
                // count must not exceed 26, the number of week tables and array rows.
                int count = int.Parse(_dt.Rows[0][2].ToString());
                // Must run before the loops below, which write through the arrays that GetCheckbox
                // fills.
                GetCheckbox();
                //周次列表
                ListItem li;
                // Entries read 第N周 with value N. drpweek1 starts on week 1 and drpweek2 on the
                // last week, so the default range covers the whole term.
                for (int i = 1; i <= count; i++)
                {
                    dt2 = dtS.AddMonths(i);
                    li = new ListItem("第" + i.ToString() + "周", i.ToString());
                    
                    rblYf.Items.Add(li);
                    drpweek1.Items.Add(new ListItem(li.Text, li.Value));
                    drpweek2.Items.Add(new ListItem(li.Text, li.Value));
                }
                rblYf.Items[0].Selected = true;
                drpweek1.Items[0].Selected = true;
                drpweek2.SelectedIndex = drpweek2.Items.Count - 1;
                string strTime;
                int iWeek;
                DateTime dttime;
                DateTime kssj;
                for (int i = 1; i <= count; i++)
                {
                    // iWeek is dtS's weekday number with Monday = 1 and Sunday = 7. dtS is fixed,
                    // so the result is the same on each iteration.
                    switch (dtS.DayOfWeek)
                    {
                        case DayOfWeek.Monday:
                            iWeek = 1;
                            break;
                        case DayOfWeek.Tuesday:
                            iWeek = 2;
                            break;
                        case DayOfWeek.Wednesday:
                            iWeek = 3;
                            break;
                        case DayOfWeek.Thursday:
                            iWeek = 4;
                            break;
                        case DayOfWeek.Friday:
                            iWeek = 5;
                            break;
                        case DayOfWeek.Saturday:
                            iWeek = 6;
                            break;
                        case DayOfWeek.Sunday:
                            iWeek = 7;
                            break;
                        default:
                            iWeek = 0;
                            break;
                    }
                    // Gives the Monday of week i: step back iWeek − 1 days from dtS, then forward
                    // 7·(i − 1) days. For example, if dtS is a Wednesday, iWeek is 3, so week 1
                    // starts two days before dtS and week 2 starts five days after it.
                    dt2 = dtS.AddDays(7 * (i - 1) - iWeek + 1);
                    strTime = dt2.ToString("yyyy-MM-dd");
                    //如果开始时间不是周一，则从第一周的日期为开始时间
                    kssj = DateTime.Parse(strTime);
                 
                    switch (kssj.DayOfWeek)
                    {
                        case DayOfWeek.Monday:
                            iWeek = 1;
                            break;
                        case DayOfWeek.Tuesday:
                            iWeek = 2;
                            break;
                        case DayOfWeek.Wednesday:
                            iWeek = 3;
                            break;
                        case DayOfWeek.Thursday:
                            iWeek = 4;
                            break;
                        case DayOfWeek.Friday:
                            iWeek = 5;
                            break;
                        case DayOfWeek.Saturday:
                            iWeek = 6;
                            break;
                        case DayOfWeek.Sunday:
                            iWeek = 7;
                            break;
                        default:
                            iWeek = 0;
                            break;
                    }
                    // j is the day of the week, 1 = Monday; dttime is that day's date.
                    for (int j = 1; j <= 7; j++)
                    {
                        dttime = dt2.AddDays(j - 1);

                        // Inclusive range test. In the Wednesday example, week 1's Monday and
                        // Tuesday fall before dtS, so chk11 and chk12 stay empty and lbl11 and
                        // lbl12 stay blank. Code elsewhere treats an empty item list as "not a
                        // term day".
                        if (dttime >= dtS && dttime <= dtE)
                        {
                            weekSlotLabels[i][j].Text = dttime.ToString("yyyy-MM-dd");
                            weekSlotCheckBoxes[i][j].DataSource = dv;
                            weekSlotCheckBoxes[i][j].DataBind();
                            // Days whose month and day are 05-01, 10-01 or 01-01 are coloured red
                            // in both label and list. Only the colour changes; their slots can
                            // still be ticked.
                            if (dttime.ToString("MMdd") == "0501" || dttime.ToString("MMdd") == "1001" || dttime.ToString("MMdd") == "0101")
                            {
                                weekSlotLabels[i][j].ForeColor = Color.Red;
                                weekSlotCheckBoxes[i][j].ForeColor = Color.Red;
                            }
                        }//如果时间超过开学时间
                    }//一周时间表：周一至周日    
                }//周记数
            }//学期存在
        }
        #endregion
        /// <summary>
        /// Resolves the 26×7 grid controls by their built IDs into the two arrays. A control that
        /// is not found is stored as null, and BindYf would dereference it if that day falls inside
        /// the term.
        /// </summary>
        private void GetCheckbox()
        {
                        for (int i = 1; i <= 26; i++)
            {
                for (int j = 1; j < 8; j++)
                {
                    weekSlotCheckBoxes[i][j] = (CheckBoxList)this.Page.FindControl("chk" + i.ToString() + j.ToString());
                    weekSlotLabels[i][j] = (Label)this.Page.FindControl("lbl" + i.ToString() + j.ToString());
                }
            }
        }

        #region 保存
        /// <summary>
        /// Validates the form, then saves the class and everything attached to it in one
        /// transaction on its own connection: the class row, both enrollment lists, copies of the
        /// enrollment to same-named classes, and the timetable slots. Room and instructor clash
        /// checks follow. Any exception, including a clash, rolls all of it back and shows the
        /// message; success closes the window.
        /// </summary>
        private void cmdAdd_Click(object sender, System.EventArgs e)
        {
            // The first missing field among course, room and capacity stops the save and shows its
            // message.
            if (txtkcbh.Text.Trim() == "")
                PageCtrl.ShowMessage(this, "请选择课程！");
            else if (txtjsbh.Text.Trim() == "")
                PageCtrl.ShowMessage(this, "请选择上课教室!");
            else if (txtrnrs.Text.Trim() == "")
                PageCtrl.ShowMessage(this, "请输入容纳人数!");
            else
            {
                // txtrnbxrs and txtrnxxrs are then both set to txtrnrs, so the saved values equal
                // the total capacity whatever was entered in them.
                if (txtrnxxrs.Text.Trim() == "")
                    txtrnxxrs.Text = "0";
                txtrnbxrs.Text = txtrnrs.Text;
                txtrnxxrs.Text = txtrnrs.Text;
                // Capacity check against Label2's total, where an empty label counts as 0. For
                // example, 35 manual plus 10 online students gives 45, so a capacity of 40 stops
                // the save before any database write. txtrnrs must parse as an integer here.
                if (int.Parse(ts.IsStringEmpty(Label2.Text,"0")) > int.Parse(txtrnrs.Text))
                {
                    PageCtrl.ShowMessage(this, "人工安排和网上选课的人数已经超过了班级的容纳人数，请进行调整!");
                    return;
                }

                ClassOfferingLogic kk = new LogicLayer.ClassOfferingLogic();
                ClassEnrollmentLogic yy = new ClassEnrollmentLogic();
                // Without an id, the lookup uses "0". The assignments below then shape the object
                // that Add inserts, or that Update writes for an existing class.
                py_kkbjDetails kkv = kk.GetDetails(ts.IsNull(Request.QueryString["id"],"0").ToString());
                kkv.termcode = droxxxq.SelectedValue;
                kkv.bjmc = txtbjmc.Text;
                kkv.kcbh = txtkcbh.Text;
                kkv.yx = txtYXSH.SelectedValue;
                kkv.kcmc = txtkcmc.Text;
                // kccs is written as "1" and bz as an empty string on every save.
                kkv.kccs = "1";
                kkv.kcxf = txtKCXF.Text;
                kkv.kczxs = txtKCZXS.Text;
                kkv.zjjsbh = txtzjjsbh.Text;
                kkv.fjjs = txtfjjs.Text;
                kkv.jsbh = txtjsbh.Text;
                kkv.kkfs = txtkkfs.Checked ? "1" : "0";
                kkv.rnrs = txtrnrs.Text;
                kkv.rnbxrs = txtrnbxrs.Text;
                kkv.rnxxrs = txtrnxxrs.Text;
                // xkrs is saved from Label2, the total of both lists as the page shows it.
                kkv.xkrs = Label2.Text;
                kkv.sksj = txtsksjms.Text;
                kkv.bz = "";


                // A dedicated connection carries the transaction, so every write and clash query
                // below shares it; the finally block closes it on both success and failure.
                SqlConnection conn2 = new SqlConnection(DbConfig.GetSetting());
                conn2.Open();
                SqlTransaction trans;
                trans = conn2.BeginTransaction();
                try
                {
                    // For a new class, the value Add returns becomes kkv.id, which every later
                    // statement uses. An existing class keeps the id already on kkv.
                    if (ts.IsNull(Request.QueryString["id"], "").ToString() == "")
                        kkv.id = kk.Add(kkv, trans);
                    else
                        kk.Update(kkv, trans);
                    //删除原有班级选课学生记录
                    if (ts.IsNull(Request.QueryString["id"], "").ToString() != "")
                        SqlData.ExecuteNonQuery(trans, CommandType.Text, "delete py_kkbj_xkjg where bjid='" + SqlValue(kkv.id) + "'");
                    //人工安排学生
                    for (int j = 0; j < chklistrgap.Items.Count; j++)
                    {
                        py_kkbj_xkjgDetails jg = new py_kkbj_xkjgDetails();
                        jg.xh = chklistrgap.Items[j].Value;
                        jg.bjid = kkv.id;
                        jg.lb = "0";
                        jg.xksj = DateTime.Now.ToString("yyyy-MM-dd");
                        yy.Add(jg, trans);
                    }
                    //网上选课
                    for (int j = 0; j < chklistwsxk.Items.Count; j++)
                    {
                        py_kkbj_xkjgDetails jg = new py_kkbj_xkjgDetails();
                        jg.xh = chklistwsxk.Items[j].Value;
                        jg.bjid = kkv.id;
                        jg.lb = "1";
                        jg.xksj = DateTime.Now.ToString("yyyy-MM-dd");
                        yy.Add(jg, trans);
                    }
                    // Other classes of the same course and term whose bjmc matches this class's
                    // bjmc receive the same enrollment. Their rows are deleted, both lists are
                    // re-inserted under their id, and their xkrs is set to this page's total. For
                    // example, if two classes of one course share a name in this term, saving
                    // either one rewrites the other's student list. The bjmc subquery reads this
                    // class's row, which already holds the value written by Add or Update above.
                    if (SqlData.ExecuteScalar(trans, CommandType.Text, "select count(id) from py_kkbj where kcbh='" + SqlValue(txtkcbh.Text) + "' and termcode='" + SqlValue(droxxxq.SelectedValue) + "' and bjmc in(select bjmc from py_kkbj where id='" + SqlValue(kkv.id) + "') and id<>'" + SqlValue(kkv.id) + "'").ToString() != "0")
                    {
                        DataTable t = SqlData.ExecuteDataset(trans, CommandType.Text, "select id from py_kkbj where kcbh='" + SqlValue(txtkcbh.Text) + "' and termcode='" + SqlValue(droxxxq.SelectedValue) + "' and bjmc in(select bjmc from py_kkbj where id='" + SqlValue(kkv.id) + "') and id<>'" + SqlValue(kkv.id) + "'").Tables[0];
                        for (int j = 0; j < t.Rows.Count; j++)
                        {
                            //删除原有班级选课学生记录
                            SqlData.ExecuteNonQuery(trans, CommandType.Text, "delete py_kkbj_xkjg where bjid='" + SqlValue(t.Rows[j]["id"].ToString()) + "'");
                            //人工安排学生
                            for (int x = 0; x < chklistrgap.Items.Count; x++)
                            {
                                py_kkbj_xkjgDetails jg = new py_kkbj_xkjgDetails();
                                jg.xh = chklistrgap.Items[x].Value;
                                jg.bjid = t.Rows[j]["id"].ToString();
                                jg.lb = "0";
                                jg.xksj = DateTime.Now.ToString("yyyy-MM-dd");
                                yy.Add(jg, trans);
                            }
                            //网上选课
                            for (int x = 0; x < chklistwsxk.Items.Count; x++)
                            {
                                py_kkbj_xkjgDetails jg = new py_kkbj_xkjgDetails();
                                jg.xh = chklistwsxk.Items[x].Value;
                                jg.bjid = t.Rows[j]["id"].ToString();
                                jg.lb = "1";
                                jg.xksj = DateTime.Now.ToString("yyyy-MM-dd");
                                yy.Add(jg, trans);
                            }
                            SqlData.ExecuteNonQuery(trans, CommandType.Text, "update py_kkbj set xkrs='" + SqlValue(Label2.Text)  + "' where id='" + SqlValue(t.Rows[j]["id"].ToString()) + "'");
                        }
                    }
                    //上课时间
                    //删除原有的
                    if (ts.IsNull(Request.QueryString["id"], "").ToString() != "")
                        SqlData.ExecuteNonQuery(trans, CommandType.Text, "delete py_kkbj_sj where bjid='" + SqlValue(kkv.id) +  "'");
                    CheckBoxList chkbox;
                    Label lb;
                    // The lists keep their items and ticks across the postback through view state,
                    // so FindControl sees them as the user left them. Days without a date have no
                    // items and add nothing.
                    for (int i = 1; i <= drpweek2.Items.Count; i++)
                    {
                        for (int b = 1; b <= 7; b++)
                        {
                            chkbox = (CheckBoxList)this.Page.FindControl("chk" + i.ToString() + b.ToString());
                            lb = (Label)this.Page.FindControl("lbl" + i.ToString() + b.ToString());
                            if (chkbox != null && lb != null)
                            {
                                for (int j = 0; j < chkbox.Items.Count; j++)
                                {
                                    if (chkbox.Items[j].Selected)
                                        SqlData.ExecuteNonQuery(trans, CommandType.Text, "insert into py_kkbj_sj values('" + SqlValue(kkv.id) + "','" + SqlValue(lb.Text) + "','" + SqlValue(chkbox.Items[j].Value)  + "','" + SqlValue(chkbox.Items[j].Text) + "')");
                                }
                            }
                        }
                    }
                    // Room clash query. a is another class's slot (a.bjid is not this id) and b is
                    // that class; c is this class, joined to b on the same room (jsbh) and term; d
                    // is this class's own slot on the same date and period. Because the query runs
                    // inside the transaction, it sees the slots just inserted. TOP 10 limits the
                    // result, so at most ten clashes are listed.
                    string strsql = "select top 10 a.*,b.jsbh from py_kkbj_sj a ";
                    strsql += " join py_kkbj b on a.bjid=b.id ";
                    strsql += " join py_kkbj c on b.jsbh=c.jsbh and b.termcode=c.termcode  ";
                    strsql += " join py_kkbj_sj d on a.rq=d.rq and a.jcid=d.jcid ";
                    strsql += " where c.id='" + SqlValue(kkv.id) + "' and b.id<>'" + SqlValue(kkv.id) + "' and d.bjid='" + SqlValue(kkv.id) + "' and a.bjid<>'" + SqlValue(kkv.id) + "'";
                    DataTable dt = SqlData.ExecuteDataset(trans, CommandType.Text, strsql).Tables[0];
                    string strMsg = "";
                    foreach (DataRow d in dt.Rows)
                    {
                     
                        // Adds one line per clash: the date written in Chinese year-month-day
                        // form, the slot's jcmc and a room-clash note.
                        strMsg += System.DateTime.Parse(d["rq"].ToString()).ToString("yyyy年MM月dd日") + " " + d["jcmc"].ToString() + "教室冲突!\\n\\r";
                    }//时间段存在教室冲突
                    // Throwing passes the message to the catch block, which rolls back the class,
                    // enrollment and slot writes together. txtsksjms is cleared so the summary no
                    // longer shows the rejected schedule.
                    if (strMsg != "")
                    {
                        txtsksjms.Text = "";
                        throw new Exception(strMsg);
                    }
                    // Same check keyed on zjjsbh instead of jsbh: another class in this term with
                    // the same instructor on the same date and period.
                    strsql = "select top 10 a.*,b.zjjsbh from py_kkbj_sj a ";
                    strsql += " join py_kkbj b on a.bjid=b.id ";
                    strsql += " join py_kkbj c on b.zjjsbh=c.zjjsbh and b.termcode=c.termcode  ";
                    strsql += " join py_kkbj_sj d on a.rq=d.rq and a.jcid=d.jcid ";
                    strsql += " where c.id='" + SqlValue(kkv.id) + "' and b.id<>'" + SqlValue(kkv.id) + "' and d.bjid='" + SqlValue(kkv.id) + "' and a.bjid<>'" + SqlValue(kkv.id) + "'";
                    dt = SqlData.ExecuteDataset(trans, CommandType.Text, strsql).Tables[0];
                    strMsg = "";
                    foreach (DataRow d in dt.Rows)
                    {//时间段存在任课教师冲突
                        strMsg += System.DateTime.Parse(d["rq"].ToString()).ToString("yyyy年MM月dd日") + " " + d["jcmc"].ToString() + "任课教师冲突!\\n\\r";
                    }
                    if (strMsg != "")
                    {
                        txtsksjms.Text = "";
                        throw new Exception(strMsg);
                    }
                    // Reached only when neither clash query returned rows.
                    trans.Commit();
                    Response.Write("<script>window.close();</script>");
                }
                catch (Exception ex)
                {
                    // For a new class the rollback also undoes the Add, so no partial class row is
                    // left behind.
                    trans.Rollback();
                    PageCtrl.ShowMessage(this, "保存出错! " + ex.Message);
                }
                finally
                {
                    conn2.Close();
                }
            }
        }
        #endregion
        #region 关闭教室及任课教师列表
        /// <summary>
        /// Closes the room picker; Imagebutton3 below closes the instructor picker.
        /// </summary>
        private void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            teacherTable.Visible = false;
        }
        private void Imagebutton3_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            instructorTable.Visible = false;
        }
        #endregion

        #region 选择课程
        /// <summary>
        /// Shows the course picker for this response and binds it. Page_Load hid it, so each picker
        /// event has to make it visible again.
        /// </summary>
        private void choosekc_Click(object sender, System.EventArgs e)
        {
            courseTable.Visible = true;
            BindDataKc();
        }
        /// <summary>
        /// Remembers the new page in session so later binds land on it.
        /// </summary>
        private void dgDatakc_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            courseTable.Visible = true;
            Session["kcpage"] = e.NewPageIndex;
            BindDataKc();
        }
        /// <summary>
        /// Clicking the same column twice switches to descending. With "kcbh" stored, a second
        /// click stores "kcbh desc"; a third click no longer matches "kcbh", so it stores "kcbh"
        /// again.
        /// </summary>
        private void dgDatakc_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            courseTable.Visible = true;
            if (ts.IsNull(Session["choosekcsort"], "").ToString() == e.SortExpression)
                Session["choosekcsort"] = e.SortExpression + " desc";
            else
                Session["choosekcsort"] = e.SortExpression;
            BindDataKc();
        }
        private void cmdSeachEmp_Click(object sender, System.EventArgs e)
        {
            courseTable.Visible = true;
            BindDataKc();
        }

        /// <summary>
        /// Binds the course grid for the department chosen in txtYXSH. Both modes require pybj '1'
        /// and a kkjj of '2' or equal to the current term's xqjj. rdolx2 also drops courses that
        /// already have a py_kkbj row for this department in the current term. Text in txtSeachkc
        /// filters kcbh or kcmc by substring.
        /// </summary>
        private void BindDataKc()
        {
            string strSql = "";
            if (rdolx1.Checked)
            {
                strSql = "select kcbh,kcmc,pybj, sj,kcxf,kczxs,kkjj,kkfs,jsbh,jsml,jsxm=(select jsxm from py_rkjs where jsbh=py_kc.jsbh)";
                strSql += " from py_kc where yxsh='" + SqlValue(txtYXSH.SelectedValue) + "' and pybj='1' and (kkjj='2' or kkjj=(select xqjj from v_current_term))";
                if (txtSeachkc.Text != "")
                    strSql += " and (kcbh like '%" + SqlValue(txtSeachkc.Text) + "%' or kcmc like '%" + SqlValue(txtSeachkc.Text) + "%') ";
                strSql += " order by kcbh ";
            }
            else
            {
                strSql = "select kcbh,kcmc,pybj, sj,kcxf,kczxs,kkjj,kkfs,jsbh,jsml,jsxm=(select jsxm from py_rkjs where jsbh=py_kc.jsbh)";
                // The exclusion takes its term from v_current_term, not from the term selected in
                // droxxxq.
                strSql += " from py_kc where yxsh='" + SqlValue(txtYXSH.SelectedValue) + "' and pybj='1' and (kkjj='2' or kkjj=(select xqjj from v_current_term)) and kcbh not in(select kcbh from py_kkbj where yx='" + SqlValue(txtYXSH.SelectedValue) + "' and termcode=(select termcode from v_current_term))";
                if (txtSeachkc.Text != "")
                    strSql += " and (kcbh like '%" + SqlValue(txtSeachkc.Text) + "%' or kcmc like '%" + SqlValue(txtSeachkc.Text) + "%') ";
                strSql += " order by kcbh ";
            }
            DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strSql).Tables[0].DefaultView;
            // Page index and sort come from session, so they carry over across postbacks and into
            // new searches.
            dgDatakc.CurrentPageIndex = int.Parse(ts.IsNull(Session["kcpage"], "0").ToString());
            dv.Sort = ts.IsNull(Session["choosekcsort"], "").ToString();
            dgDatakc.PageSize = int.Parse(sPageSize);
            dgDatakc.DataSource = dv;
            // DataGrid throws when CurrentPageIndex is past the last page, which happens when a
            // remembered page is higher than a new result allows; the fallback binds the last page
            // instead. For example, index 4 kept from an earlier search, with a new result of 2
            // pages, ends on index 1.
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
        /// The grid's Update command serves as row selection and copies the row into the form. Cell
        /// 0 fills txtkcbh; cell 1 fills txtkcmc and also txtbjmc as the default class name; cells
        /// 2 and 3 fill txtKCXF and txtKCZXS. Cell 4 goes to txtskfs and is looked up in dm_skfs
        /// for lblskfs.
        /// </summary>
        private void dgDatakc_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            txtkcbh.Text = e.Item.Cells[0].Text;
            txtkcmc.Text = e.Item.Cells[1].Text;
            txtbjmc.Text = e.Item.Cells[1].Text;
            txtKCXF.Text = e.Item.Cells[2].Text;
            txtKCZXS.Text = e.Item.Cells[3].Text;
            txtskfs.Text = e.Item.Cells[4].Text;
            lblskfs.Text = (string)SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select skfs from dm_skfs where skfsm='" + SqlValue(e.Item.Cells[4].Text) + "'");
            // DataGrid renders empty cells as "&nbsp;", so that text is stripped to get an empty
            // value.
            txtzjjsbh.Text = e.Item.Cells[5].Text.Replace("&nbsp;", "");
            txtzjjsxm.Text = e.Item.Cells[6].Text.Replace("&nbsp;", "");
            txtfjjs.Text = e.Item.Cells[7].Text.Replace("&nbsp;", "");
            // A cell 8 value of "1" shows 是 (yes); any other value leaves txtsj empty.
            txtsj.Text = e.Item.Cells[8].Text == "1" ? "是" : "";
            
            // Choosing a course closes the picker.
            courseTable.Visible = false;
            //取容纳人数
            txtrnbxrs.Text = ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select count(a.xh) from py_pyjh a join xj b on a.xh=b.xh where kcbh='" + SqlValue(txtkcbh.Text) + "' and kclx='1' and a.xxxq=b.dqxq "), "").ToString();
            // Reloads both student lists from the stored rows of the class in the query string,
            // dropping any unsaved additions or removals. For a new class the query looks for bjid
            // ''.
            DataTable tb = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select id,xh,bjid,lb,xksj,xm=(select xh+' '+xm from xj where xj.xh=a.xh) from py_kkbj_xkjg a where a.lb='0' and  a.bjid='" + SqlValue(ts.IsNull(Request.QueryString["id"], "").ToString()) + "'").Tables[0];
            chklistrgap.DataSource = tb.DefaultView;
            chklistrgap.DataBind();
            tb = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select id,xh,bjid,lb,xksj,xm=(select xh+' '+xm from xj where xj.xh=a.xh) from py_kkbj_xkjg a where a.lb='1' and  a.bjid='" + SqlValue(ts.IsNull(Request.QueryString["id"], "").ToString()) + "'").Tables[0];
            chklistwsxk.DataSource = tb.DefaultView;
            chklistwsxk.DataBind();
            // Recounts the labels after the reload so they match the lists.
            int zrs = chklistrgap.Items.Count + chklistwsxk.Items.Count;
            Label2.Text = zrs.ToString();
            lblbxrs.Text = chklistrgap.Items.Count.ToString();
            lblxxrs.Text = chklistwsxk.Items.Count.ToString();
        }
        #endregion

        #region 选择人库教师
        /// <summary>
        /// Opens the instructor picker and binds it with the current filters.
        /// </summary>
        private void LinkButton1_Click(object sender, System.EventArgs e)
        {
            instructorTable.Visible = true;
            BindDataRkjs();
        }
        /// <summary>
        /// Cell 0 fills the instructor number and cell 1 the name; the picker then closes.
        /// </summary>
        private void dgDatarkjs_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            txtzjjsbh.Text = e.Item.Cells[0].Text;
            txtzjjsxm.Text = e.Item.Cells[1].Text;
            instructorTable.Visible = false;
        }
        private void dgDatarkjs_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            instructorTable.Visible = true;
            Session["rkjspage"] = e.NewPageIndex;
            BindDataRkjs();
        }
        /// <summary>
        /// Same ascending/descending toggle as the course picker, stored under chooserkjssort.
        /// </summary>
        private void dgDatarkjs_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            instructorTable.Visible = true;
            if (ts.IsNull(Session["chooserkjssort"], "").ToString() == e.SortExpression)
                Session["chooserkjssort"] = e.SortExpression + " desc";
            else
                Session["chooserkjssort"] = e.SortExpression;
            BindDataRkjs();
        }
        private void Linkbutton4_Click(object sender, System.EventArgs e)
        {
            instructorTable.Visible = true;
            BindDataRkjs();
        }
        /// <summary>
        /// Lists py_rkjs rows with their title text from dm_zyjszw. *= is SQL Server's legacy left
        /// outer join, so teachers whose zcbm has no match still appear, with a null zyjszw.
        /// Optional filters are search text on jsbh or jsxm, and droyx's department when it is not
        /// empty.
        /// </summary>
        private void BindDataRkjs()
        {
            string strSql = " select a.*,b.zyjszw";
            strSql += " from py_rkjs a,dm_zyjszw b where a.zcbm*=b.zyjszwm";
            if (txtsearchrkjs.Text != "")
                strSql += " and (jsbh like '%" + SqlValue(txtsearchrkjs.Text) + "%' or jsxm like '%" + SqlValue(txtsearchrkjs.Text) + "%') ";
            if (droyx.SelectedValue != "")
                strSql += " and a.yxsh='" + SqlValue(droyx.SelectedValue) + "'";
            strSql += " order by jsbh ";
            DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strSql).Tables[0].DefaultView;
            // Uses the same session paging and last-page fallback as the course picker, under keys
            // rkjspage and chooserkjssort.
            dgDatarkjs.CurrentPageIndex = int.Parse(ts.IsNull(Session["rkjspage"], "0").ToString());
            dv.Sort = ts.IsNull(Session["chooserkjssort"], "").ToString();
            dgDatarkjs.PageSize = int.Parse(sPageSize);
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
        #endregion

        #region 选择教室
        /// <summary>
        /// Closes the course picker.
        /// </summary>
        private void Imagebutton2_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            courseTable.Visible = false;
        }
        /// <summary>
        /// Opens the room picker and binds it.
        /// </summary>
        private void LinkButton2_Click(object sender, System.EventArgs e)
        {
            teacherTable.Visible = true;
            BindDataJs();
        }

        /// <summary>
        /// Lists rooms from py_jsjbxx with their type name from dm_jslx. lblbyx limits the list to
        /// txtYXSH's department and lblggjs to yxsh '999'; with neither checked, all rooms are
        /// listed. Search text matches jslbh or dz by substring.
        /// </summary>
        private void BindDataJs()
        {
            string strSql = " select jslbh,jslxbm,yxsh,dz,skrl,ksrl,mj,sb,jslx=(select jslxmc from dm_jslx where jslxbm=py_jsjbxx.jslxbm) ";
            strSql += " from py_jsjbxx where 1=1";
            if (txtsearchjs.Text != "")
                strSql += " and (jslbh like '%" + SqlValue(txtsearchjs.Text) + "%' or dz like '%" + SqlValue(txtsearchjs.Text) + "%') ";
            if (lblbyx.Checked)
                strSql += " and yxsh='" + SqlValue(txtYXSH.SelectedValue) + "'";
            if (lblggjs.Checked)
                strSql += " and yxsh='999'";
            strSql += " order by jslbh ";
            DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strSql).Tables[0].DefaultView;
            // Paging and sort use session keys jspage and choosejssort, with the same last-page
            // fallback as the other pickers.
            dgDataJs.CurrentPageIndex = int.Parse(ts.IsNull(Session["jspage"], "0").ToString());
            dv.Sort = ts.IsNull(Session["choosejssort"], "").ToString();
            dgDataJs.PageSize = int.Parse(sPageSize);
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
            teacherTable.Visible = true;
            Session["jspage"] = e.NewPageIndex;
            BindDataJs();
        }
        private void dgDataJs_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            teacherTable.Visible = true;
            if (ts.IsNull(Session["choosejssort"], "").ToString() == e.SortExpression)
                Session["choosejssort"] = e.SortExpression + " desc";
            else
                Session["choosejssort"] = e.SortExpression;
            BindDataJs();
        }

        /// <summary>
        /// Cell 0 is the room number, cell 1 the address and cell 2 the capacity, which also
        /// becomes the class capacity txtrnrs; cell 3 is the type. teacherTable is not re-shown
        /// here, so the Page_Load reset leaves the room picker closed after a choice.
        /// </summary>
        private void dgDataJs_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            txtjsbh.Text = e.Item.Cells[0].Text;
            txtjsmc.Text = e.Item.Cells[1].Text;
            txtjsrnrs.Text = e.Item.Cells[2].Text;
            txtrnrs.Text = txtjsrnrs.Text;
            txtjslx.Text = e.Item.Cells[3].Text;
            instructorTable.Visible = false;
        }
        #endregion

        #region 开课时间
        /// <summary>
        /// Shows the table of the chosen week and moves drpweek1 to that week, so the pattern range
        /// starts at the week being edited. Button1-3 call this directly so that week's table stays
        /// visible after their postback.
        /// </summary>
        private void rblYf_SelectedIndexChanged(object sender, EventArgs e)
        {
            tblchosksj.Visible = true;
            int _Sel;
            _Sel = rblYf.SelectedIndex + 1;
            HtmlTable w;
            w = (HtmlTable)this.Page.FindControl("week" + _Sel.ToString());
            // Clearing before selecting keeps drpweek1 to one selected item, which a DropDownList
            // requires to render.
            for (int d = 0; d < drpweek1.Items.Count; d++)
            {
                if (drpweek1.Items[d].Selected)
                    drpweek1.Items[d].Selected = false;
                if (rblYf.SelectedValue == drpweek1.Items[d].Value)
                    drpweek1.Items[d].Selected = true;
            }
            w.Visible = true;
        }
        /// <summary>
        /// Toggles the time-selection panel and re-shows the selected week's table, which Page_Load
        /// hid.
        /// </summary>
        private void LinkButton8_Click(object sender, System.EventArgs e)
        {
            tblchosksj.Visible = !tblchosksj.Visible;
            int _Sel;
            _Sel = rblYf.SelectedIndex + 1;
            HtmlTable w;
            w = (HtmlTable)this.Page.FindControl("week" + _Sel.ToString());
            w.Visible = true;
        }

        /// <summary>
        /// Odd-week pattern. It reads the ticks of the week shown in rblYf, clears every other
        /// week, copies those ticks day by day to the odd weeks from the start week to drpweek2,
        /// and clears the even weeks in that range. For example, editing week 3 with drpweek2 on
        /// week 8 copies week 3's ticks to weeks 3, 5 and 7 and clears 4, 6 and 8; weeks 1, 2 and
        /// any after 8 were cleared earlier.
        /// </summary>
        private void Button1_Click(object sender, System.EventArgs e)
        {
            int _Sel;
            _Sel = rblYf.SelectedIndex + 1;
            string strSel = "";
            //获取当前周的选择
            //取星期一到星期日
            rblYf_SelectedIndexChanged(sender, e);
            string strScdd;
            string strQsj;
            // _chk[1..7] are the shown week's day lists and act as the copy source. strSel
            // collects, for each day with ticks, PageCtrl.GetWeekName(j), a dash and the ticked
            // slot texts joined by commas.
            CheckBoxList[] _chk = new CheckBoxList[8];
            for (int j = 1; j <= 7; j++)
            {
                strScdd = "";
                strQsj = "";
                _chk[j] = (CheckBoxList)this.Page.FindControl("chk" + _Sel.ToString() + j.ToString());
                if (_chk[j] != null && _chk[j].Items.Count > 0)
                {
                    strScdd = PageCtrl.GetWeekName(j);

                    for (int k = 0; k < _chk[j].Items.Count; k++)
                        if (_chk[j].Items[k].Selected)
                            strQsj += _chk[j].Items[k].Text + ",";

                    // Substring drops the trailing comma added after the last slot text.
                    if (strQsj != "")
                        strSel += " " + strScdd + "-" + strQsj.Substring(0, strQsj.Length - 1);
                }
            }
            //清空其他周选择
            for (int i = 0; i <= drpweek1.Items.Count; i++)
            {
                if (i != rblYf.SelectedIndex + 1)
                {
                    for (int j = 1; j <= 7; j++)
                    {
                        CheckBoxList _chk1;
                        _chk1 = (CheckBoxList)this.Page.FindControl("chk" + i.ToString() + j.ToString());
                        if (_chk1 != null)
                        {
                            for (int x = 0; x < _chk1.Items.Count; x++)
                                _chk1.Items[x].Selected = false;
                        }
                    }
                }
            }
            //本周设置 单 
            for (int i = 1; i <= drpweek2.SelectedIndex + 1; i += 2)
            {
                // drpweek1.SelectedIndex is the start week minus 1, so i > SelectedIndex keeps
                // weeks from the start week on, and i ≤ drpweek2.SelectedIndex + 1 stops at the
                // end week.
                if (i > drpweek1.SelectedIndex)
                {
                    for (int j = 1; j <= 7; j++)
                    {
                        CheckBoxList _chk1;
                        _chk1 = (CheckBoxList)this.Page.FindControl("chk" + i.ToString() + j.ToString());
                        // Copies by item index, which lines up because every term day's list is
                        // bound from the same period view. A source day without items (outside the
                        // term) copies nothing.
                        if (_chk1 != null && _chk[j].Items.Count > 0)
                        {
                            for (int x = 0; x < _chk1.Items.Count; x++)
                                _chk1.Items[x].Selected = _chk[j].Items[x].Selected;
                        }
                    }
                }
            }
            //双周设置
            for (int i = 2; i <= drpweek2.SelectedIndex + 1; i += 2)
            {
                if (i > drpweek1.SelectedIndex)
                {
                    for (int j = 1; j <= 7; j++)
                    {
                        CheckBoxList _chk1;
                        _chk1 = (CheckBoxList)this.Page.FindControl("chk" + i.ToString() + j.ToString());
                        if (_chk1 != null)
                        {
                            for (int x = 0; x < _chk1.Items.Count; x++)
                                _chk1.Items[x].Selected = false;
                        }
                    }
                }
            }
            // Builds the summary 第<start>-<end>周;单周 followed by strSel, using week numbers from
            // the two range lists.
            txtsksjms.Text = "第" + drpweek1.SelectedValue + "-" + drpweek2.SelectedValue + "周;单周" + strSel;

        }

        /// <summary>
        /// Even-week pattern, with the same steps as Button1 and the parities swapped: even weeks
        /// in the range get the shown week's ticks and odd weeks in the range are cleared. When the
        /// shown week is odd, the odd pass clears it too after the copies are made.
        /// </summary>
        private void Button2_Click(object sender, System.EventArgs e)
        {
            int _Sel;
            _Sel = rblYf.SelectedIndex + 1;
            string strSel = "";
            //获取当前周的选择
            rblYf_SelectedIndexChanged(sender, e);
            string strScdd;
            string strQsj;
            CheckBoxList[] _chk = new CheckBoxList[8];
            for (int j = 1; j <= 7; j++)
            {
                strScdd = "";
                strQsj = "";
                _chk[j] = (CheckBoxList)this.Page.FindControl("chk" + _Sel.ToString() + j.ToString());
                if (_chk[j] != null && _chk[j].Items.Count > 0)
                {
                    strScdd = PageCtrl.GetWeekName(j);

                    for (int k = 0; k < _chk[j].Items.Count; k++)
                        if (_chk[j].Items[k].Selected)
                            strQsj += _chk[j].Items[k].Text + ",";
                    if (strQsj != "")
                        strSel += " " + strScdd + "-" + strQsj.Substring(0, strQsj.Length - 1);
                }
            }
            //清空其他周选择
            for (int i = 0; i <= drpweek1.Items.Count; i++)
            {
                if (i != rblYf.SelectedIndex + 1)
                {
                    for (int j = 1; j <= 7; j++)
                    {
                        CheckBoxList _chk1;
                        _chk1 = (CheckBoxList)this.Page.FindControl("chk" + i.ToString() + j.ToString());
                        if (_chk1 != null)
                        {
                            for (int x = 0; x < _chk1.Items.Count; x++)
                                _chk1.Items[x].Selected = false;
                        }
                    }
                }
            }
            //双周设置
            for (int i = 2; i <= drpweek2.SelectedIndex + 1; i += 2)
            {
                if (i > drpweek1.SelectedIndex)
                {
                    for (int j = 1; j <= 7; j++)
                    {
                        CheckBoxList _chk1;
                        _chk1 = (CheckBoxList)this.Page.FindControl("chk" + i.ToString() + j.ToString());
                        if (_chk1 != null && _chk[j].Items.Count > 0)
                        {
                            for (int x = 0; x < _chk1.Items.Count; x++)
                                _chk1.Items[x].Selected = _chk[j].Items[x].Selected;
                        }
                    }
                }
            }
            //单周清空
            for (int i = 1; i <= drpweek2.SelectedIndex + 1; i += 2)
            {
                if (i > drpweek1.SelectedIndex)
                {
                    for (int j = 1; j <= 7; j++)
                    {
                        CheckBoxList _chk1;
                        _chk1 = (CheckBoxList)this.Page.FindControl("chk" + i.ToString() + j.ToString());
                        if (_chk1 != null)
                        {
                            for (int x = 0; x < _chk1.Items.Count; x++)
                                _chk1.Items[x].Selected = false;
                        }
                    }
                }
            }
            // The summary carries 双周 in place of 单周.
            txtsksjms.Text = "第" + drpweek1.SelectedValue + "-" + drpweek2.SelectedValue + "周;双周" + strSel;

        }

        /// <summary>
        /// Every-week pattern. Each week from the start week through drpweek2 gets the shown week's
        /// ticks, weeks outside the range are cleared, and the summary has no parity word.
        /// </summary>
        private void Button3_Click(object sender, System.EventArgs e)
        {
            int _Sel;
            _Sel = rblYf.SelectedIndex + 1;
            string strSel = "";
            //获取当前周的选择
            rblYf_SelectedIndexChanged(sender, e);
            string strScdd;
            string strQsj;
            CheckBoxList[] _chk = new CheckBoxList[8];
            for (int j = 1; j <= 7; j++)
            {
                strScdd = "";
                strQsj = "";
                _chk[j] = (CheckBoxList)this.Page.FindControl("chk" + _Sel.ToString() + j.ToString());
                if (_chk[j] != null && _chk[j].Items.Count > 0)
                {
                    strScdd = PageCtrl.GetWeekName(j);

                    for (int k = 0; k < _chk[j].Items.Count; k++)
                        if (_chk[j].Items[k].Selected)
                            strQsj += _chk[j].Items[k].Text + ",";

                    if (strQsj != "")
                        strSel += " " + strScdd + "-" + strQsj.Substring(0, strQsj.Length - 1);
                }
            }
            //清空其他周选择
            for (int i = 0; i <= drpweek1.Items.Count; i++)
            {
                if (i != rblYf.SelectedIndex + 1)
                {
                    for (int j = 1; j <= 7; j++)
                    {
                        CheckBoxList _chk1;
                        _chk1 = (CheckBoxList)this.Page.FindControl("chk" + i.ToString() + j.ToString());
                        if (_chk1 != null)
                        {
                            for (int x = 0; x < _chk1.Items.Count; x++)
                                _chk1.Items[x].Selected = false;
                        }
                    }
                }
            }
            //连续设置
            for (int i = 1; i <= drpweek2.SelectedIndex + 1; i++)
            {
                if (i > drpweek1.SelectedIndex)
                {
                    for (int j = 1; j <= 7; j++)
                    {
                        CheckBoxList _chk1;
                        _chk1 = (CheckBoxList)this.Page.FindControl("chk" + i.ToString() + j.ToString());
                        if (_chk1 != null && _chk[j].Items.Count > 0)
                        {
                            for (int x = 0; x < _chk1.Items.Count; x++)
                            {
                                _chk1.Items[x].Selected = _chk[j].Items[x].Selected;
                            }
                        }
                    }
                }
            }

            txtsksjms.Text = "第" + drpweek1.SelectedValue + "-" + drpweek2.SelectedValue + "周;" + strSel;


        }
        #endregion
        #region 学生查询
        /// <summary>
        /// Opens the student search panel and the enrollment lists without running a search.
        /// </summary>
        private void Linkbutton11_Click(object sender, System.EventArgs e)
        {
            tblchoskxs.Visible = true;
            optionalStudentTable.Visible = true;
        }
        /// <summary>
        /// Runs the filtered student search.
        /// </summary>
        private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            BindDataChoxs();
        }
        /// <summary>
        /// Student search used by btnSearch and by grid paging and sorting; a course must be chosen
        /// first. It matches yxsh to SearchYx1.yxValue, xslb to drpxslb and nj to
        /// SearchNj1.njValue. A student with a py_cj row for this course scoring 60 or more is
        /// excluded: the subquery returns that xh, so xh &lt;&gt; xh fails. With no such row,
        /// ISNULL yields '' and the student stays. chkzlxwkxs keeps only students with a py_pyjh
        /// row for the course with xklx '1'.
        /// </summary>
        private void BindDataChoxs()
        {
            if (txtkcbh.Text.Trim() == "")
            {
                PageCtrl.ShowMessage(this, "请您先选择课程!");
                optionalStudentTable.Visible = false;
                return;
            }
            else
                optionalStudentTable.Visible = true;
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select a.xh,a.xm,b.zymc from xj  a ");
            strSql.Append(" left join v_zy b on left(a.xsfl,1)+a.zydm=b.id ");
            strSql.Append(" where yxsh='" + SqlValue(SearchYx1.yxValue) + "' and xslb='" + SqlValue(drpxslb.SelectedValue) + "'  ");
            strSql.Append(" and nj = '" + SqlValue(SearchNj1.njValue) + "'");
            strSql.Append(" and  xh <> isnull((select xh from py_cj where py_cj.xh=a.xh and kcbh='" + SqlValue(txtkcbh.Text) + "' and cj>=60),'') ");
            if (chkzlxwkxs.Checked)
                strSql.Append("  and xh = (select xh from py_pyjh where py_pyjh.xh=a.xh and kcbh='" + SqlValue(txtkcbh.Text) + "' and xklx='1') ");
            strSql.Append(" order by a.xh");
            DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strSql.ToString()).Tables[0].DefaultView;
            dgDataXs1.CurrentPageIndex = int.Parse(ts.IsNull(Session["choxspage"], "0").ToString());
            dv.Sort = ts.IsNull(Session["choxssort"], "").ToString();
            // This grid uses the smaller page size; its page and sort keys are choxspage and
            // choxssort.
            dgDataXs1.PageSize = int.Parse(sPageSmallSize);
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
        #endregion
        #region 学生选择
        /// <summary>
        /// Second search with different filters. It has no yxsh, xslb or nj conditions, but it
        /// leaves out students already enrolled in any class of this course in the selected term.
        /// txtxh alone matches one xh, while txtxh and txtxh1 together form an inclusive range
        /// compared as strings. Paging and sorting rebind through BindDataChoxs, whose filters
        /// differ from these.
        /// </summary>
        private void Linkbutton9_Click(object sender, System.EventArgs e)
        {
            if (txtkcbh.Text.Trim() == "")
            {
                PageCtrl.ShowMessage(this, "请您先选择课程!");
                optionalStudentTable.Visible = false;
                return;
            }
            else
                optionalStudentTable.Visible = true;
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select a.xh,a.xm,b.zymc from xj  a ");
            strSql.Append(" left join v_zy b on left(a.xsfl,1)+a.zydm=b.id ");
            strSql.Append(" where xh <> isnull((select xh from py_cj where py_cj.xh=a.xh and kcbh='" + SqlValue(txtkcbh.Text) + "' and cj>=60),'') ");
            strSql.Append(" and xh not in(select xh from py_kkbj_xkjg where bjid in(select [id] from py_kkbj where termcode='" + SqlValue(droxxxq.SelectedValue) + "' and kcbh='" + SqlValue(txtkcbh.Text) + "') )");
            if (chkzlxwkxs.Checked)
                strSql.Append("  and xh = (select xh from py_pyjh where py_pyjh.xh=a.xh and kcbh='" + SqlValue(txtkcbh.Text) + "' and xklx='1') ");
            if (txtxh.Text.Trim() != "")
                if (txtxh1.Text.Trim() == "")
                    strSql.Append(" and xh='" + SqlValue(txtxh.Text) + "'");
                else
                    strSql.Append(" and xh>='" + SqlValue(txtxh.Text) + "' and xh<='" + SqlValue(txtxh1.Text) + "'");
            strSql.Append(" order by a.xh");
            DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strSql.ToString()).Tables[0].DefaultView;
            dgDataXs1.CurrentPageIndex = int.Parse(ts.IsNull(Session["choxspage"], "0").ToString());
            dv.Sort = ts.IsNull(Session["choxssort"], "").ToString();
            dgDataXs1.PageSize = int.Parse(sPageSmallSize);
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
        /// <summary>
        /// Adds every student on the grid's current page to the manual list. Students already in
        /// either list are skipped.
        /// </summary>
        private void Linkbutton14_Click(object sender, System.EventArgs e)
        {
            optionalStudentTable.Visible = true;
            // Cell 0 is the xh and cell 1 the name. Both lists are scanned, so a student appears
            // at most once across them.
            for (int i = 0; i < dgDataXs1.Items.Count; i++)
            {
                bool blnExist = false;
                for (int j = 0; j < chklistrgap.Items.Count; j++)
                    if (chklistrgap.Items[j].Value == dgDataXs1.Items[i].Cells[0].Text)
                        blnExist = true;
                for (int j = 0; j < chklistwsxk.Items.Count; j++)
                    if (chklistwsxk.Items[j].Value == dgDataXs1.Items[i].Cells[0].Text)
                        blnExist = true;

                if (!blnExist)
                    chklistrgap.Items.Add(new ListItem(dgDataXs1.Items[i].Cells[0].Text + " " + dgDataXs1.Items[i].Cells[1].Text, dgDataXs1.Items[i].Cells[0].Text));
            }
            // Only the manual list grows here, so lblxxrs is not touched.
            int zrs = chklistrgap.Items.Count + chklistwsxk.Items.Count;
            Label2.Text = zrs.ToString();
            lblbxrs.Text = chklistrgap.Items.Count.ToString();
        }
        /// <summary>
        /// Adds every student matching the search, across all pages, to the manual list. Like the
        /// page-only add, it skips students already present.
        /// </summary>
        private void Linkbutton15_Click(object sender, System.EventArgs e)
        {
            // Applies BindDataChoxs's filters plus the txtxh range, but not the enrollment
            // exclusion that Linkbutton9 adds. txtkcbh is not checked first, so an empty course
            // makes the course conditions compare against ''.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select a.xh,a.xm,b.zymc from xj  a ");
            strSql.Append(" left join v_zy b on left(a.xsfl,1)+a.zydm=b.id ");
            strSql.Append(" where yxsh='" + SqlValue(SearchYx1.yxValue) + "' and xslb='" + SqlValue(drpxslb.SelectedValue) + "'  ");
            strSql.Append(" and nj = '" + SqlValue(SearchNj1.njValue) + "'");
            strSql.Append(" and  xh <> isnull((select xh from py_cj where py_cj.xh=a.xh and kcbh='" + SqlValue(txtkcbh.Text) + "' and cj>=60),'') ");
            if (chkzlxwkxs.Checked)
                strSql.Append("  and xh = (select xh from py_pyjh where py_pyjh.xh=a.xh and kcbh='" + SqlValue(txtkcbh.Text) + "' and xklx='1') ");
            if (txtxh.Text.Trim() != "")
                if (txtxh1.Text.Trim() == "")
                    strSql.Append(" and xh='" + SqlValue(txtxh.Text) + "'");
                else
                    strSql.Append(" and xh>='" + SqlValue(txtxh.Text) + "' and xh<='" + SqlValue(txtxh1.Text) + "'");
            strSql.Append(" order by a.xh");
            DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strSql.ToString()).Tables[0];
            // Each returned student is checked against both lists before being added.
            foreach (DataRow _dr in dt.Rows)
            {
                bool blnExist = false;
                for (int j = 0; j < chklistrgap.Items.Count; j++)
                    if (chklistrgap.Items[j].Value == _dr["xh"].ToString())
                        blnExist = true;
                for (int j = 0; j < chklistwsxk.Items.Count; j++)
                    if (chklistwsxk.Items[j].Value == _dr["xh"].ToString())
                        blnExist = true;
                if (!blnExist)
                    chklistrgap.Items.Add(new ListItem(_dr["xh"].ToString() + " " + _dr["xm"].ToString(), _dr["xh"].ToString()));
            }
            int zrs = chklistrgap.Items.Count + chklistwsxk.Items.Count;
            Label2.Text = zrs.ToString();
            lblbxrs.Text = chklistrgap.Items.Count.ToString();
        }
        /// <summary>
        /// Stores the new page and rebinds with BindDataChoxs's filters.
        /// </summary>
        private void dgDataXs1_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {

            Session["choxspage"] = e.NewPageIndex;
            BindDataChoxs();

        }
        /// <summary>
        /// Same toggle as the other grids, stored under choxssort.
        /// </summary>
        private void dgDataXs1_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            if (ts.IsNull(Session["choxssort"], "").ToString() == e.SortExpression)
                Session["choxssort"] = e.SortExpression + " desc";
            else
                Session["choxssort"] = e.SortExpression;
            BindDataChoxs();
        }
        /// <summary>
        /// Hides the student search panel.
        /// </summary>
        private void Imagebutton4_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            tblchoskxs.Visible = false;
        }

        /// <summary>
        /// Adds one clicked student to the manual list. On a duplicate it returns early, so the
        /// counters stay unchanged.
        /// </summary>
        private void dgDataXs1_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            optionalStudentTable.Visible = true;
            for (int j = 0; j < chklistrgap.Items.Count; j++)
                if (chklistrgap.Items[j].Value == e.Item.Cells[0].Text)
                    return;
            for (int j = 0; j < chklistwsxk.Items.Count; j++)
                if (chklistwsxk.Items[j].Value == e.Item.Cells[0].Text)
                    return;

            chklistrgap.Items.Add(new ListItem(e.Item.Cells[0].Text + " " + e.Item.Cells[1].Text, e.Item.Cells[0].Text));
            int zrs = chklistrgap.Items.Count + chklistwsxk.Items.Count;
            Label2.Text = zrs.ToString();
            lblbxrs.Text = chklistrgap.Items.Count.ToString();
        }
        /// <summary>
        /// Removes the ticked students from the manual list. Walking backwards keeps the unvisited
        /// indexes valid: with items 0-3 and items 1 and 2 ticked, removing 2 and then 1 never
        /// shifts an item that has yet to be checked.
        /// </summary>
        private void Linkbutton12_Click(object sender, System.EventArgs e)
        {
            for (int i = chklistrgap.Items.Count - 1; i >= 0; i--)
            {
                if (chklistrgap.Items[i].Selected)
                    chklistrgap.Items.Remove(chklistrgap.Items[i]);
            }
            int zrs = chklistrgap.Items.Count + chklistwsxk.Items.Count;
            Label2.Text = zrs.ToString();
            lblbxrs.Text = chklistrgap.Items.Count.ToString();
        }
        /// <summary>
        /// Same backward removal for the online list; lblxxrs is updated instead of lblbxrs.
        /// </summary>
        private void Linkbutton13_Click(object sender, System.EventArgs e)
        {
            for (int i = chklistwsxk.Items.Count - 1; i >= 0; i--)
            {
                if (chklistwsxk.Items[i].Selected)
                    chklistwsxk.Items.Remove(chklistwsxk.Items[i]);
            }
            int zrs = chklistrgap.Items.Count + chklistwsxk.Items.Count;
            Label2.Text = zrs.ToString();
            lblxxrs.Text = chklistwsxk.Items.Count.ToString();
        }
        #endregion
        #region 教室选择条件相关事件

        /// <summary>
        /// Reruns the room search with the current text and radio filters.
        /// </summary>
        private void Linkbutton6_Click(object sender, System.EventArgs e)
        {
            teacherTable.Visible = true;
            BindDataJs();
        }

        /// <summary>
        /// Changing either radio filter rebinds the room picker at once.
        /// </summary>
        private void lblbyx_CheckedChanged(object sender, System.EventArgs e)
        {
            teacherTable.Visible = true;
            BindDataJs();
        }

        private void lblggjs_CheckedChanged(object sender, System.EventArgs e)
        {
            teacherTable.Visible = true;
            BindDataJs();
        }
        #endregion

        #region 课程选项卡切换
        /// <summary>
        /// Switching between the two course modes rebinds the course picker, and rdolx2 adds the
        /// already-offered exclusion.
        /// </summary>
        private void rdolx1_CheckedChanged(object sender, System.EventArgs e)
        {
            courseTable.Visible = true;
            BindDataKc();
        }
        private void rdolx2_CheckedChanged(object sender, System.EventArgs e)
        {
            courseTable.Visible = true;
            BindDataKc();
        }
        #endregion

        #region 关闭
        /// <summary>
        /// Closes the browser window by writing a script into the response; nothing is saved.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            Response.Write("<script>window.close();</script>");
        }
        #endregion
    }      
}
