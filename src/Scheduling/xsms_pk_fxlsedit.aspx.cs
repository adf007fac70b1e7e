/*
 * Web form behind a page that creates or edits one class section. The user picks a course, lead
 * teacher and room from searchable grids, ticks teaching periods on a per-week calendar, and
 * builds two student lists; saving writes all of it in one database transaction. On first load,
 * BindDrop fills the term, department and category lists and then calls BindYf, which builds the
 * week calendar. When an id is given in the query string, Page_Load then refills the form and
 * re-ticks the stored periods. Every request hides the picker panels and week tables first, so
 * each handler shows only what it needs. Paging and sort state for each grid are kept in their own
 * Session keys.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using GmisData;
using Belbedor.Common;
using LogicLayer;
using System.Text ;
using System.Web;

namespace Gmis.Scheduling
{
	/// <summary>
	/// Code-behind class for the class-section edit page. The many chkNM and lblNM fields make up
	/// the week calendar: N is the week number (1 to 26) and M is the day of week (1 to 7).
	/// </summary>
	public class xsms_pk_fxlsedit : PageBase
	{
		/// <summary>
		/// Save button, handled by cmdAdd_Click, which validates the form and writes the class, its
		/// students and its periods in one transaction.
		/// </summary>
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.CheckBoxList chkxslb;
		protected System.Web.UI.WebControls.TextBox txtzy;
		protected System.Web.UI.WebControls.DropDownList txtKCJBM;
		protected System.Web.UI.WebControls.DropDownList txtKCLBM;
		protected System.Web.UI.WebControls.TextBox txtKCXF;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
		protected System.Web.UI.WebControls.TextBox txtKCZXS;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator2;
		protected System.Web.UI.WebControls.DropDownList txtKKJJ;
		protected System.Web.UI.WebControls.DropDownList txtJLCS;
		protected System.Web.UI.WebControls.TextBox txtKCJJ;
		protected System.Web.UI.WebControls.TextBox txtKCYQ;
		protected System.Web.UI.WebControls.TextBox txtQXKC;
		protected System.Web.UI.WebControls.TextBox txtckwx;
		protected System.Web.UI.WebControls.TextBox txtBZ;

		protected System.Web.UI.WebControls.TextBox txtsj;
		protected System.Web.UI.WebControls.TextBox txtbjmc;
		protected System.Web.UI.WebControls.TextBox txtkcbh;
		protected System.Web.UI.WebControls.CheckBox txtkkfs;
		protected System.Web.UI.WebControls.TextBox txtzjjsxm;
		protected System.Web.UI.WebControls.TextBox txtzjjsbh;

		protected System.Web.UI.WebControls.TextBox txtskfs;
		protected System.Web.UI.WebControls.TextBox txtjsmc;
		/// <summary>
		/// Capacity of the class. On save it is copied into txtrnbxrs and txtrnxxrs and compared
		/// with the student total shown in Label2.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtrnrs;
		protected System.Web.UI.WebControls.TextBox txtjsrnrs;
		protected System.Web.UI.WebControls.TextBox txtjslx;
		protected System.Web.UI.WebControls.TextBox txtrnbxrs;
		protected System.Web.UI.WebControls.TextBox txtrnxxrs;
		protected System.Web.UI.WebControls.TextBox txtfjjs;
		protected System.Web.UI.WebControls.TextBox txtjsbh;
		protected System.Web.UI.WebControls.TextBox txtkcmc;

		protected System.Web.UI.HtmlControls.HtmlTable tbljs;
		protected System.Web.UI.HtmlControls.HtmlTable tblkc;
		/// <summary>
		/// Running total of students in chklistrgap plus chklistwsxk. Every add or remove handler
		/// updates it, the save check compares it with txtrnrs, and it is stored as xkrs.
		/// </summary>
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.ImageButton ImageButton1;
		protected System.Web.UI.WebControls.ImageButton Imagebutton2;
		protected System.Web.UI.WebControls.ImageButton Imagebutton3;
		protected System.Web.UI.WebControls.LinkButton choosekc;
		protected System.Web.UI.WebControls.LinkButton LinkButton1;
		protected System.Web.UI.WebControls.LinkButton LinkButton2;
		protected System.Web.UI.HtmlControls.HtmlTable tblrkjs;
		protected System.Web.UI.WebControls.LinkButton cmdSeachEmp;
		protected System.Web.UI.WebControls.DataGrid dgDatakc;
		protected System.Web.UI.WebControls.TextBox txtSeachkc;
		protected System.Web.UI.WebControls.TextBox txtsearchrkjs;
		protected System.Web.UI.WebControls.LinkButton Linkbutton4;
		protected System.Web.UI.WebControls.DataGrid dgDatarkjs;
		protected System.Web.UI.WebControls.LinkButton Linkbutton6;
		protected System.Web.UI.WebControls.TextBox txtsearchjs;
		protected System.Web.UI.WebControls.DataGrid dgDataJs;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.Label Label9;
		/// <summary>
		/// Lists the teaching weeks of the term. The selected week is the template week that
		/// Button1, Button2 and Button3 copy from, and its index plus one picks the visible weekN
		/// table.
		/// </summary>
		protected System.Web.UI.WebControls.RadioButtonList rblYf;
		protected System.Web.UI.WebControls.ValidationSummary valSum;
		protected System.Web.UI.WebControls.Label lbl1;
		protected System.Web.UI.HtmlControls.HtmlTable WeekTable1;

		protected System.Web.UI.WebControls.CheckBoxList CheckBoxList1;
		protected System.Web.UI.WebControls.CheckBoxList CheckBoxList2;
		protected System.Web.UI.WebControls.CheckBoxList CheckBoxList3;
		protected System.Web.UI.WebControls.Label Label10;
		protected System.Web.UI.WebControls.CheckBoxList CheckBoxList4;
		protected System.Web.UI.WebControls.CheckBoxList CheckBoxList5;
		protected System.Web.UI.WebControls.CheckBoxList CheckBoxList6;
		protected System.Web.UI.WebControls.CheckBoxList CheckBoxList7;
		protected System.Web.UI.WebControls.Label Label11;

		protected System.Web.UI.WebControls.Label lbl2,lbl5,lbl6,lbl7;
		/// <summary>
		/// Day labels indexed as [week][day], both 1-based, so index 0 of each dimension is never
		/// filled. A filled label holds that day's date as yyyy-MM-dd.
		/// </summary>
		protected System.Web.UI.WebControls.Label[][] WeekCellLabels;
		/// <summary>
		/// Period checkbox lists indexed like WeekCellLabels. Each filled cell is bound to the same
		/// period list, so item k means the same period in every cell.
		/// </summary>
		protected System.Web.UI.WebControls.CheckBoxList[][] WeekCellCheckBoxes;

		/// <summary>
		/// Label and checkbox list for each day of week 1. The control IDs are built as "lbl" or
		/// "chk" plus the week number plus the day digit, so chk13 is week 1, day 3.
		/// </summary>
		protected System.Web.UI.WebControls.Label lbl11,lbl12,lbl13,lbl14,lbl15,lbl16,lbl17;
		protected System.Web.UI.WebControls.CheckBoxList chk11,chk12,chk13,chk14,chk15,chk16,chk17;
		protected System.Web.UI.HtmlControls.HtmlTable tblchosksj;
		protected System.Web.UI.WebControls.LinkButton LinkButton8;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label Label12;
		protected System.Web.UI.WebControls.Label Label13;
		protected System.Web.UI.WebControls.Label Label14;
		protected System.Web.UI.WebControls.Label Label15;
		protected System.Web.UI.WebControls.Label lbl21,lbl22,lbl23,lbl24,lbl25,lbl26,lbl27;
		protected System.Web.UI.WebControls.CheckBoxList chk21,chk22,chk23,chk24,chk25,chk26,chk27;
		protected System.Web.UI.WebControls.Label Label16;
		protected System.Web.UI.WebControls.Label Label17;
		protected System.Web.UI.WebControls.Label Label18;
		protected System.Web.UI.WebControls.Label Label19;
		protected System.Web.UI.WebControls.Label Label20;
		protected System.Web.UI.WebControls.Label Label21;
		protected System.Web.UI.WebControls.Label Label22;
		protected System.Web.UI.WebControls.Label lbl31,lbl32,lbl33,lbl34,lbl35,lbl36,lbl37;
		protected System.Web.UI.WebControls.CheckBoxList chk31,chk32,chk33,chk34,chk35,chk36,chk37;
		protected System.Web.UI.WebControls.Label Label23;
		protected System.Web.UI.WebControls.Label Label24;
		protected System.Web.UI.WebControls.Label Label25;
		protected System.Web.UI.WebControls.Label Label26;
		protected System.Web.UI.WebControls.Label Label27;
		protected System.Web.UI.WebControls.Label Label28;
		protected System.Web.UI.WebControls.Label Label29;
		protected System.Web.UI.WebControls.Label lbl41,lbl42,lbl43,lbl44,lbl45,lbl46,lbl47;
		protected System.Web.UI.WebControls.CheckBoxList chk41,chk42,chk43,chk44,chk45,chk46,chk47;
		protected System.Web.UI.WebControls.Label Label30;
		protected System.Web.UI.WebControls.Label Label31;
		protected System.Web.UI.WebControls.Label Label32;
		protected System.Web.UI.WebControls.Label Label33;
		protected System.Web.UI.WebControls.Label Label34;
		protected System.Web.UI.WebControls.Label Label35;
		protected System.Web.UI.WebControls.Label Label36;
		protected System.Web.UI.WebControls.Label lbl51,lbl52,lbl53,lbl54,lbl55,lbl56,lbl57;
		protected System.Web.UI.WebControls.CheckBoxList chk51,chk52,chk53,chk54,chk55,chk56,chk57;
		protected System.Web.UI.WebControls.Label Label37;
		protected System.Web.UI.WebControls.Label Label38;
		protected System.Web.UI.WebControls.Label Label39;
		protected System.Web.UI.WebControls.Label Label40;
		protected System.Web.UI.WebControls.Label Label41;
		protected System.Web.UI.WebControls.Label Label42;
		protected System.Web.UI.WebControls.Label Label43;
		protected System.Web.UI.WebControls.Label lbl61,lbl62,lbl63,lbl64,lbl65,lbl66,lbl67;
		protected System.Web.UI.WebControls.CheckBoxList chk61,chk62,chk63,chk64,chk65,chk66,chk67;
		protected System.Web.UI.WebControls.Label Label44;
		protected System.Web.UI.WebControls.Label Label45;
		protected System.Web.UI.WebControls.Label Label46;
		protected System.Web.UI.WebControls.Label Label47;
		protected System.Web.UI.WebControls.Label Label48;
		protected System.Web.UI.WebControls.Label Label49;
		protected System.Web.UI.WebControls.Label Label50;
		protected System.Web.UI.WebControls.Label lbl71,lbl72,lbl73,lbl74,lbl75,lbl76,lbl77;
		protected System.Web.UI.WebControls.CheckBoxList chk71,chk72,chk73,chk74,chk75,chk76,chk77;
		protected System.Web.UI.WebControls.Label Label51;
		protected System.Web.UI.WebControls.Label Label52;
		protected System.Web.UI.WebControls.Label Label53;
		protected System.Web.UI.WebControls.Label Label54;
		protected System.Web.UI.WebControls.Label Label55;
		protected System.Web.UI.WebControls.Label Label56;
		protected System.Web.UI.WebControls.Label Label57;
		protected System.Web.UI.WebControls.Label lbl81,lbl82,lbl83,lbl84,lbl85,lbl86,lbl87;
		protected System.Web.UI.WebControls.CheckBoxList chk81,chk82,chk83,chk84,chk85,chk86,chk87;
		protected System.Web.UI.WebControls.Label Label58;
		protected System.Web.UI.WebControls.Label Label59;
		protected System.Web.UI.WebControls.Label Label60;
		protected System.Web.UI.WebControls.Label Label61;
		protected System.Web.UI.WebControls.Label Label62;
		protected System.Web.UI.WebControls.Label Label63;
		protected System.Web.UI.WebControls.Label Label64;
		protected System.Web.UI.WebControls.Label lbl91,lbl92,lbl93,lbl94,lbl95,lbl96,lbl97;
		protected System.Web.UI.WebControls.CheckBoxList chk91,chk92,chk93,chk94,chk95,chk96,chk97;
		protected System.Web.UI.WebControls.Label Label65;
		protected System.Web.UI.WebControls.Label Label66;
		protected System.Web.UI.WebControls.Label Label67;
		protected System.Web.UI.WebControls.Label Label68;
		protected System.Web.UI.WebControls.Label Label69;
		protected System.Web.UI.WebControls.Label Label70;
		protected System.Web.UI.WebControls.Label Label71;
		protected System.Web.UI.WebControls.Label lbl101,lbl102,lbl103,lbl104,lbl105,lbl106,lbl107;
		protected System.Web.UI.WebControls.CheckBoxList chk101,chk102,chk103,chk104,chk105,chk106,chk107;
		protected System.Web.UI.WebControls.Label Label72;
		protected System.Web.UI.WebControls.Label Label73;
		protected System.Web.UI.WebControls.Label Label74;
		protected System.Web.UI.WebControls.Label Label75;
		protected System.Web.UI.WebControls.Label Label76;
		protected System.Web.UI.WebControls.Label Label77;
		protected System.Web.UI.WebControls.Label Label78;
		protected System.Web.UI.WebControls.Label lbl111,lbl112,lbl113,lbl114,lbl115,lbl116,lbl117;
		protected System.Web.UI.WebControls.CheckBoxList chk111,chk112,chk113,chk114,chk115,chk116,chk117;
		protected System.Web.UI.WebControls.Label Label79;
		protected System.Web.UI.WebControls.Label Label80;
		protected System.Web.UI.WebControls.Label Label81;
		protected System.Web.UI.WebControls.Label Label82;
		protected System.Web.UI.WebControls.Label Label83;
		protected System.Web.UI.WebControls.Label Label84;
		protected System.Web.UI.WebControls.Label Label85;
		protected System.Web.UI.WebControls.Label lbl121,lbl122,lbl123,lbl124,lbl125,lbl126,lbl127;
		protected System.Web.UI.WebControls.CheckBoxList chk121,chk122,chk123,chk124,chk125,chk126,chk127;
		protected System.Web.UI.WebControls.Label Label86;
		protected System.Web.UI.WebControls.Label Label87;
		protected System.Web.UI.WebControls.Label Label88;
		protected System.Web.UI.WebControls.Label Label89;
		protected System.Web.UI.WebControls.Label Label90;
		protected System.Web.UI.WebControls.Label Label91;
		protected System.Web.UI.WebControls.Label Label92;
		protected System.Web.UI.WebControls.Label lbl131,lbl132,lbl133,lbl134,lbl135,lbl136,lbl137;
		protected System.Web.UI.WebControls.CheckBoxList chk131,chk132,chk133,chk134,chk135,chk136,chk137;
		protected System.Web.UI.WebControls.Label Label93;
		protected System.Web.UI.WebControls.Label Label94;
		protected System.Web.UI.WebControls.Label Label95;
		protected System.Web.UI.WebControls.Label Label96;
		protected System.Web.UI.WebControls.Label Label97;
		protected System.Web.UI.WebControls.Label Label98;
		protected System.Web.UI.WebControls.Label Label99;
		protected System.Web.UI.WebControls.Label lbl141,lbl142,lbl143,lbl144,lbl145,lbl146,lbl147;
		protected System.Web.UI.WebControls.CheckBoxList chk141,chk142,chk143,chk144,chk145,chk146,chk147;
		protected System.Web.UI.WebControls.Label Label100;
		protected System.Web.UI.WebControls.Label Label101;
		protected System.Web.UI.WebControls.Label Label102;
		protected System.Web.UI.WebControls.Label Label103;
		protected System.Web.UI.WebControls.Label Label104;
		protected System.Web.UI.WebControls.Label Label105;
		protected System.Web.UI.WebControls.Label Label106;
		protected System.Web.UI.WebControls.Label lbl151,lbl152,lbl153,lbl154,lbl155,lbl156,lbl157;
		protected System.Web.UI.WebControls.CheckBoxList chk151,chk152,chk153,chk154,chk155,chk156,chk157;
		protected System.Web.UI.WebControls.Label Label107;
		protected System.Web.UI.WebControls.Label Label108;
		protected System.Web.UI.WebControls.Label Label109;
		protected System.Web.UI.WebControls.Label Label110;
		protected System.Web.UI.WebControls.Label Label111;
		protected System.Web.UI.WebControls.Label Label112;
		protected System.Web.UI.WebControls.Label Label113;
		protected System.Web.UI.WebControls.Label lbl161,lbl162,lbl163,lbl164,lbl165,lbl166,lbl167;
		protected System.Web.UI.WebControls.CheckBoxList chk161,chk162,chk163,chk164,chk165,chk166,chk167;
		protected System.Web.UI.WebControls.Label Label114;
		protected System.Web.UI.WebControls.Label Label115;
		protected System.Web.UI.WebControls.Label Label116;
		protected System.Web.UI.WebControls.Label Label117;
		protected System.Web.UI.WebControls.Label Label118;
		protected System.Web.UI.WebControls.Label Label119;
		protected System.Web.UI.WebControls.Label Label120;
		protected System.Web.UI.WebControls.Label lbl171,lbl172,lbl173,lbl174,lbl175,lbl176,lbl177;
		protected System.Web.UI.WebControls.CheckBoxList chk171,chk172,chk173,chk174,chk175,chk176,chk177;
		protected System.Web.UI.WebControls.Label Label121;
		protected System.Web.UI.WebControls.Label Label122;
		protected System.Web.UI.WebControls.Label Label123;
		protected System.Web.UI.WebControls.Label Label124;
		protected System.Web.UI.WebControls.Label Label125;
		protected System.Web.UI.WebControls.Label Label126;
		protected System.Web.UI.WebControls.Label Label127;
		protected System.Web.UI.WebControls.Label lbl181,lbl182,lbl183,lbl184,lbl185,lbl186,lbl187;
		protected System.Web.UI.WebControls.CheckBoxList chk181,chk182,chk183,chk184,chk185,chk186,chk187;
		protected System.Web.UI.WebControls.Label Label128;
		protected System.Web.UI.WebControls.Label Label129;
		protected System.Web.UI.WebControls.Label Label130;
		protected System.Web.UI.WebControls.Label Label131;
		protected System.Web.UI.WebControls.Label Label132;
		protected System.Web.UI.WebControls.Label Label133;
		protected System.Web.UI.WebControls.Label Label134;
		protected System.Web.UI.WebControls.Label lbl191,lbl192,lbl193,lbl194,lbl195,lbl196,lbl197;
		protected System.Web.UI.WebControls.CheckBoxList chk191,chk192,chk193,chk194,chk195,chk196,chk197;
		protected System.Web.UI.WebControls.Label Label135;
		protected System.Web.UI.WebControls.Label Label136;
		protected System.Web.UI.WebControls.Label Label137;
		protected System.Web.UI.WebControls.Label Label138;
		protected System.Web.UI.WebControls.Label Label139;
		protected System.Web.UI.WebControls.Label Label140;
		protected System.Web.UI.WebControls.Label Label141;
		protected System.Web.UI.WebControls.Label lbl201,lbl202,lbl203,lbl204,lbl205,lbl206,lbl207;
		protected System.Web.UI.WebControls.CheckBoxList chk201,chk202,chk203,chk204,chk205,chk206,chk207;
		protected System.Web.UI.WebControls.Label Label142;
		protected System.Web.UI.WebControls.Label Label143;
		protected System.Web.UI.WebControls.Label Label144;
		protected System.Web.UI.WebControls.Label Label145;
		protected System.Web.UI.WebControls.Label Label146;
		protected System.Web.UI.WebControls.Label Label147;
		protected System.Web.UI.WebControls.Label Label148;
		protected System.Web.UI.WebControls.Label lbl211,lbl212,lbl213,lbl214,lbl215,lbl216,lbl217;
		protected System.Web.UI.WebControls.CheckBoxList chk211,chk212,chk213,chk214,chk215,chk216,chk217;
		protected System.Web.UI.WebControls.Label Label149;
		protected System.Web.UI.WebControls.Label Label150;
		protected System.Web.UI.WebControls.Label Label151;
		protected System.Web.UI.WebControls.Label Label152;
		protected System.Web.UI.WebControls.Label Label153;
		protected System.Web.UI.WebControls.Label Label154;
		protected System.Web.UI.WebControls.Label Label155;
		protected System.Web.UI.WebControls.Label lbl221,lbl222,lbl223,lbl224,lbl225,lbl226,lbl227;
		protected System.Web.UI.WebControls.CheckBoxList chk221,chk222,chk223,chk224,chk225,chk226,chk227;
		protected System.Web.UI.WebControls.Label Label156;
		protected System.Web.UI.WebControls.Label Label157;
		protected System.Web.UI.WebControls.Label Label158;
		protected System.Web.UI.WebControls.Label Label159;
		protected System.Web.UI.WebControls.Label Label160;
		protected System.Web.UI.WebControls.Label Label161;
		protected System.Web.UI.WebControls.Label Label162;
		protected System.Web.UI.WebControls.Label lbl231,lbl232,lbl233,lbl234,lbl235,lbl236,lbl237;
		protected System.Web.UI.WebControls.CheckBoxList chk231,chk232,chk233,chk234,chk235,chk236,chk237;
		protected System.Web.UI.WebControls.Label Label163;
		protected System.Web.UI.WebControls.Label Label164;
		protected System.Web.UI.WebControls.Label Label165;
		protected System.Web.UI.WebControls.Label Label166;
		protected System.Web.UI.WebControls.Label Label167;
		protected System.Web.UI.WebControls.Label Label168;
		protected System.Web.UI.WebControls.Label Label169;
		protected System.Web.UI.WebControls.Label lbl241,lbl242,lbl243,lbl244,lbl245,lbl246,lbl247;
		protected System.Web.UI.WebControls.CheckBoxList chk241,chk242,chk243,chk244,chk245,chk246,chk247;
		protected System.Web.UI.WebControls.Label Label170;
		protected System.Web.UI.WebControls.Label Label171;
		protected System.Web.UI.WebControls.Label Label172;
		protected System.Web.UI.WebControls.Label Label173;
		protected System.Web.UI.WebControls.Label Label174;
		protected System.Web.UI.WebControls.Label Label175;
		protected System.Web.UI.WebControls.Label Label176;
		protected System.Web.UI.WebControls.Label lbl251,lbl252,lbl253,lbl254,lbl255,lbl256,lbl257;
		protected System.Web.UI.WebControls.CheckBoxList chk251,chk252,chk253,chk254,chk255,chk256,chk257;
		protected System.Web.UI.WebControls.Label Label177;
		protected System.Web.UI.WebControls.Label Label178;
		protected System.Web.UI.WebControls.Label Label179;
		protected System.Web.UI.WebControls.Label Label180;
		protected System.Web.UI.WebControls.Label Label181;
		protected System.Web.UI.WebControls.Label Label182;
		protected System.Web.UI.WebControls.Label Label183;
		protected System.Web.UI.WebControls.Label lbl261,lbl262,lbl263,lbl264,lbl265,lbl266,lbl267;
		protected System.Web.UI.WebControls.CheckBoxList chk261,chk262,chk263,chk264,chk265,chk266,chk267;
		protected System.Web.UI.HtmlControls.HtmlTable WeekTable2;
		protected System.Web.UI.HtmlControls.HtmlTable WeekTable3;
		protected System.Web.UI.HtmlControls.HtmlTable week4;
		protected System.Web.UI.HtmlControls.HtmlTable week5;
		protected System.Web.UI.HtmlControls.HtmlTable week6;
		protected System.Web.UI.HtmlControls.HtmlTable week7;
		protected System.Web.UI.HtmlControls.HtmlTable week8;
		protected System.Web.UI.HtmlControls.HtmlTable week9;
		protected System.Web.UI.HtmlControls.HtmlTable week10;
		protected System.Web.UI.HtmlControls.HtmlTable week11;
		protected System.Web.UI.HtmlControls.HtmlTable week12;
		protected System.Web.UI.HtmlControls.HtmlTable week13;
		protected System.Web.UI.HtmlControls.HtmlTable week14;
		protected System.Web.UI.HtmlControls.HtmlTable week15;
		protected System.Web.UI.HtmlControls.HtmlTable week16;
		protected System.Web.UI.HtmlControls.HtmlTable week17;
		protected System.Web.UI.HtmlControls.HtmlTable week18;
		protected System.Web.UI.HtmlControls.HtmlTable week19;
		protected System.Web.UI.HtmlControls.HtmlTable week20;
		protected System.Web.UI.HtmlControls.HtmlTable week21;
		protected System.Web.UI.HtmlControls.HtmlTable week22;
		protected System.Web.UI.HtmlControls.HtmlTable week23;
		protected System.Web.UI.HtmlControls.HtmlTable week24;
		protected System.Web.UI.HtmlControls.HtmlTable week25;
		protected System.Web.UI.HtmlControls.HtmlTable WeekTable26;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.Button Button2;
		protected System.Web.UI.WebControls.Button Button3;
		protected System.Web.UI.WebControls.DataGrid dgDataXs1;
		protected System.Web.UI.WebControls.LinkButton Linkbutton11;
		protected System.Web.UI.HtmlControls.HtmlTable tblchoskxs;
		protected System.Web.UI.WebControls.ImageButton Imagebutton4;
		protected System.Web.UI.WebControls.LinkButton Linkbutton9;
		protected System.Web.UI.HtmlControls.HtmlTable tblskxs;
		protected System.Web.UI.WebControls.DropDownList drpxslb;
		protected System.Web.UI.WebControls.ImageButton btnSearch;

		protected System.Web.UI.WebControls.CheckBox chkzlxwkxs;
		protected System.Web.UI.WebControls.Label lblbxrs;
		protected System.Web.UI.WebControls.Label lblxxrs;
		/// <summary>
		/// Students stored with lb = "0". Items added through the student picker always go here;
		/// the item value is the student number.
		/// </summary>
		protected System.Web.UI.WebControls.CheckBoxList chklistrgap;
		/// <summary>
		/// Students stored with lb = "1". The page only loads this list and removes from it; it
		/// never adds to it.
		/// </summary>
		protected System.Web.UI.WebControls.CheckBoxList chklistwsxk;
		protected System.Web.UI.WebControls.LinkButton Linkbutton13;
		protected System.Web.UI.WebControls.LinkButton Linkbutton12;

		protected System.Web.UI.WebControls.DropDownList DropDownList1;
		/// <summary>
		/// First week of the range that Button1 to Button3 fill. rblYf_SelectedIndexChanged resets
		/// it to match the template week.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList drpweek1;
		/// <summary>
		/// Last week of the range that Button1 to Button3 fill. Its item count also limits how many
		/// week tables are read on load and on save.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList drpweek2;
		/// <summary>
		/// Readable summary of the chosen schedule, built by Button1 to Button3 and saved as sksj.
		/// It is cleared when a save fails a clash check.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtsksjms;
		protected SearchYx SearchYx1;
		protected System.Web.UI.WebControls.LinkButton Linkbutton14;
		protected System.Web.UI.WebControls.LinkButton Linkbutton15;
		protected System.Web.UI.WebControls.DropDownList droyx;
		protected System.Web.UI.WebControls.Label lblskfs;
		protected System.Web.UI.WebControls.DropDownList txtYXSH;
		/// <summary>
		/// Bound to rows of py_tabterm. Its selected value is the term code used to build the weeks
		/// and to check for duplicate classes.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList droxxxq;
		protected System.Web.UI.WebControls.RadioButton lblbyx;
		protected System.Web.UI.WebControls.RadioButton lblggjs;
		protected System.Web.UI.WebControls.TextBox txtxh;
		protected System.Web.UI.WebControls.TextBox txtxh1;
		protected System.Web.UI.WebControls.LinkButton btnClose;
		protected SearchNj SearchNj1;

		/// <summary>
		/// Runs before the postback event handlers. It hides every panel so that a handler running
		/// afterwards can show only its own panel. tblchosksj and tblchoskxs are not reset here, so
		/// their visibility carries over between requests.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// These panels are picker grids. Each picker handler sets Visible back to true after
			// this reset.
			tblkc.Visible = false;
			tblrkjs.Visible = false;
			tbljs.Visible = false;
			tblskxs.Visible = false;
			HtmlTable  week ;
			// Hides the week tables with IDs week1 to week26. rblYf_SelectedIndexChanged or
			// LinkButton8_Click then shows the single selected week again.
			for (int i=1;i<=26;i++)
			{
				 week=(HtmlTable)this.Page.FindControl("week"+i.ToString());
				 week.Visible = false;
			}
			if(!Page.IsPostBack)
			{
				// BindDrop must run before the edit branch. It builds the week items in drpweek2
				// and binds the period items in each calendar cell, and the re-tick loop below
				// reads both.
				BindDrop();
				if (ts.IsNull(Request.QueryString["id"], "").ToString()!="")
				{

					// Edit mode: loads the stored class and copies its fields into the form
					// controls.
					ClassOfferingLogic m=new ClassOfferingLogic();
					py_kkbjDetails py_kkbjDetails=m.GetDetails(ts.IsNull(Request.QueryString["id"], "").ToString());
					// Selects the class's own term and then locks the list, because a saved class
					// keeps its term.
					for (int i=0;i<droxxxq.Items.Count;i++)
					{
						if(droxxxq.Items[i].Selected) droxxxq.Items[i].Selected=false;
						if(droxxxq.Items[i].Value==py_kkbjDetails.termcode) droxxxq.Items[i].Selected=true;
					}
					droxxxq.Enabled=false;
					txtbjmc.Text=py_kkbjDetails.bjmc;
					txtkcbh.Text=py_kkbjDetails.kcbh;
					PageCtrl.SetDrpValue(txtYXSH,py_kkbjDetails.yx);
					txtkcmc.Text=py_kkbjDetails.kcmc ;
					this.txtKCXF.Text=py_kkbjDetails.kcxf;
					this.txtKCZXS.Text=py_kkbjDetails.kczxs ;
					txtzjjsbh.Text=py_kkbjDetails.zjjsbh;
					// The lead teacher's name is looked up separately by teacher number, because
					// the class row holds only the number.
					PY_RKJSDetails rkjsDetails=new InstructorLogic().GetDetails(py_kkbjDetails.zjjsbh);
					txtzjjsxm.Text=rkjsDetails.JSXM;
					txtfjjs.Text=py_kkbjDetails.fjjs;
					txtjsbh.Text=py_kkbjDetails.jsbh ;
					// The room record supplies the room name (DZ) and its seat capacity (SKRL) for
					// display.
					PY_JSJBXXDetails jsDetails=new TeacherInfoLogic().GetDetails(py_kkbjDetails.jsbh);
					txtjsmc.Text=jsDetails.DZ;
					txtjsrnrs.Text=jsDetails.SKRL;
					if(py_kkbjDetails.kkfs=="1") txtkkfs.Checked=true;else txtkkfs.Checked=false;
					txtrnrs.Text=py_kkbjDetails.rnrs ;
					txtrnbxrs.Text=py_kkbjDetails.rnbxrs ;
					txtrnxxrs.Text=py_kkbjDetails.rnxxrs ;
					this.txtsksjms.Text =py_kkbjDetails.sksj;
					CheckBoxList c;
					Label l;
					DataTable dt;
					// Re-ticks stored periods by matching the class id, the cell's date label and
					// the period item value against py_kkbj_sj. It runs one lookup per checkbox
					// item, so the cost grows with weeks times 7 times periods.
					for(int i=1;i<=drpweek2.Items.Count;i++)
					{
						for (int j=1;j<=7;j++)
						{
							// For example, i = 12 and j = 3 give "chk123". The day digit is never
							// more than 7, so each name maps to exactly one week and day.
							c=(CheckBoxList)this.Page.FindControl("chk"+i.ToString()+j.ToString());
							l=(Label)this.Page.FindControl("lbl"+i.ToString()+j.ToString());

							if(c!=null && l!=null)
							{
								for(int k=0;k<c.Items.Count;k++)
								{
									dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from py_kkbj_sj where bjid='"+SqlEscape(ts.IsNull(Request.QueryString["id"], "").ToString())+"' and rq='"+SqlEscape(l.Text)+"' and jcid='"+SqlEscape(c.Items[k].Value)+"'").Tables[0];
									if(dt.Rows.Count>0) c.Items[k].Selected=true;
								}
							}
						}
					}
					// Fills the lb = "0" list. Each item's text is the student number and name
					// from xj, and the same query with lb = "1" fills the other list.
					dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select id,xh,bjid,lb,xksj,xm=(select xh+' '+xm from xj where xj.xh=a.xh) from py_kkbj_xkjg a where a.lb='0' and  a.bjid='"+SqlEscape(ts.IsNull(Request.QueryString["id"], "").ToString())+"'").Tables[0];
					chklistrgap.DataSource =dt.DefaultView;
					chklistrgap.DataBind();
					dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select id,xh,bjid,lb,xksj,xm=(select xh+' '+xm from xj where xj.xh=a.xh) from py_kkbj_xkjg a where a.lb='1' and  a.bjid='"+SqlEscape(ts.IsNull(Request.QueryString["id"], "").ToString())+"'").Tables[0];
					chklistwsxk.DataSource =dt.DefaultView;
					chklistwsxk.DataBind();
					// Label2 gets the combined count of both lists, and the two labels next to it
					// get the count of each list.
					int pkr=chklistrgap.Items.Count + chklistwsxk.Items.Count;
					Label2.Text=pkr.ToString();
					lblbxrs.Text=chklistrgap.Items.Count.ToString();
					lblxxrs.Text=chklistwsxk.Items.Count.ToString();
					// Shows the teaching-mode name for the class's kkfs code.
					lblskfs.Text =(string)SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select skfs from dm_skfs where skfsm='"+py_kkbjDetails.kkfs+"'");
				}
			}
		}
		///<summary>
		///初始化页面下拉菜单
		/// </summary>
		private void BindDrop()
		{
			// Fills the term list and preselects the term returned by v_current_term. The term
			// list is disabled because the term is later chosen from session or class data, not by
			// the user.
			droxxxq.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select termcode,termname from py_tabterm");
			droxxxq.DataTextField="termname";
			droxxxq.DataValueField="termcode";
			droxxxq.DataBind();
			for (int i=0;i<droxxxq.Items.Count; i++)
				if(droxxxq.Items[i].Value==ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select termCode from v_current_term"),"").ToString()) droxxxq.Items[i].Selected=true;
			droxxxq.Enabled=false;
			// Assumes Session["Gmis_LoginUserYx"] is set, since ToString is called on it directly.
			// _yxsh is the xwhbh of the py_xs row whose xsbh equals that session value.
			string _yxsh=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xwhbh from py_xs where xsbh='"+this.Session["Gmis_LoginUserYx"].ToString()+"'"),"").ToString();
			// Three cases for the department list. If the session value is not empty and differs
			// from its own xwhbh, the list is limited to rows matching it with like. If it equals
			// its xwhbh, the list holds every row whose xwhbh is that value. If it is empty, the
			// list holds all rows. droyx always gets all rows.
			if(this.Session["Gmis_LoginUserYx"].ToString()!="")
				if(this.Session["Gmis_LoginUserYx"].ToString()!=_yxsh)
			{
				System.Data.DataView dv_xs;
				dv_xs= SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from py_xs where xsbh like '"+this.Session["Gmis_LoginUserYx"].ToString()+"' order by xsbh").Tables[0].DefaultView;
				this.txtYXSH.DataSource=dv_xs;
				this.txtYXSH.DataTextField="xsmc";
				this.txtYXSH.DataValueField="xsbh";
				this.txtYXSH.DataBind();
				this.droyx.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from py_xs order by xsbh").Tables[0].DefaultView;
				this.droyx.DataTextField="xsmc";
				this.droyx.DataValueField="xsbh";
				this.droyx.DataBind();
			}
			else
			{
				// Reached when the user's xsbh equals its own xwhbh. The list holds every row
				// whose xwhbh is that value.
				this.txtYXSH.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from py_xs where xsbh in (select xsbh from py_xs where xwhbh='"+this.Session["Gmis_LoginUserYx"].ToString()+"')").Tables[0].DefaultView;
				this.txtYXSH.DataTextField="xsmc";
				this.txtYXSH.DataValueField="xsbh";
				this.txtYXSH.DataBind();
				this.droyx.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from py_xs order by xsbh").Tables[0].DefaultView;
				this.droyx.DataTextField="xsmc";
				this.droyx.DataValueField="xsbh";
				this.droyx.DataBind();
			}
			else
			{
				// Reached when the session value is empty, so no department limit applies.
				this.txtYXSH.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from py_xs order by xsbh").Tables[0].DefaultView;
				this.txtYXSH.DataTextField="xsmc";
				this.txtYXSH.DataValueField="xsbh";
				this.txtYXSH.DataBind();
				this.droyx.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from py_xs order by xsbh").Tables[0].DefaultView;
				this.droyx.DataTextField="xsmc";
				this.droyx.DataValueField="xsbh";
				this.droyx.DataBind();
			}
			// Only users without a department value get an empty "please choose" entry, so for
			// them no department filter is applied until they choose one.
			if(this.Session["Gmis_LoginUserYx"].ToString()=="")
			{
				this.txtYXSH.Items.Insert(0,new ListItem("--请选择--",""));
				this.droyx.Items.Insert(0,new ListItem("--请选择--",""));
			}

			//校区
			if(ts.IsNull(Session["pk_xxxq"],"").ToString()!="")
			{
				// A term code kept in Session["pk_xxxq"] overrides the current-term preselection.
				for (int i=0;i<this.droxxxq.Items.Count;i++)
				{
					if(droxxxq.Items[i].Selected) droxxxq.Items[i].Selected=false;
					if(droxxxq.Items[i].Value==Session["pk_xxxq"].ToString()) droxxxq.Items[i].Selected=true;
				}
			}
			//修改已有班级时按该班级的学期生成周次
			if(ts.IsNull(Request.QueryString["id"],"").ToString()!="")
			{
				// When editing, the class's own term wins over both earlier choices. This must be
				// settled before BindYf reads droxxxq.SelectedValue.
				string strTerm=new ClassOfferingLogic().GetDetails(ts.IsNull(Request.QueryString["id"],"").ToString()).termcode;
				for (int i=0;i<droxxxq.Items.Count;i++)
					droxxxq.Items[i].Selected=droxxxq.Items[i].Value==strTerm;
			}
			// Builds the week calendar for whatever term is selected at this point.
			BindYf();

			// Fills the department and grade filters used by the student search.
			SearchYx1.BindDrop(false);
			SearchNj1.BindDrop(false);

			//学生类别
			DataView dv_xslb;
			// Student category list used as a filter in the student search queries.
			dv_xslb= SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from dm_xslb").Tables[0].DefaultView;
			this.drpxslb.DataSource=dv_xslb;
			this.drpxslb.DataTextField="xslb";
			this.drpxslb.DataValueField="xslbm";
			this.drpxslb.DataBind();
		}

		///<summary>
		///绑定月份和周次
		/// </summary>
		private void BindYf()
		{
			//================================(开始)绑定日期以及每天节次===============
			WeekCellCheckBoxes =new CheckBoxList[27][];
			// Both arrays are sized 27 by 8 so that week 1 to 26 and day 1 to 7 can be used
			// directly as indexes.
			WeekCellLabels =new Label[27][];
			for (int i=1;i<=26;i++)
			{
				WeekCellCheckBoxes[i]=new CheckBoxList[8];
				WeekCellLabels[i]=new Label[8];
			}
			// Period list shared by all day cells. Each row's id is the period id, and its mc is a
			// morning, afternoon or evening prefix plus the period name, sorted by part of day and
			// then by sortid.
			DataView dv=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select id,case when sjbz='1' then '上午' when sjbz='2' then '下午' when sjbz='3' then '晚上' end+mc mc from py_kcjc order by sjbz,sortid").Tables[0].DefaultView;
			// Reads the term's start date, end date and a week count from SQL Server
			// datediff(week) plus one. datediff counts week boundaries crossed, so a term that
			// runs over part of week 1 still gets that week.
			DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select begindate,enddate,datediff(week,begindate,enddate)+1 from py_tabterm where termcode='"+SqlEscape(droxxxq.SelectedValue)+"'").Tables[0];
			rblYf.Items.Clear();
			// With no matching term row, no weeks are listed and no cells are bound, so the
			// calendar stays empty.
			if(dt.Rows.Count>0)
			{
				DateTime sday=DateTime.Parse(dt.Rows[0][0].ToString());
				DateTime eday=DateTime.Parse(dt.Rows[0][1].ToString());
				int week=int.Parse(dt.Rows[0][2].ToString());
				DateTime monthdate;
				// GetCheckbox fills the arrays allocated above, and it must run before any cell is
				// bound.
				GetCheckbox();
				// Adds one "week N" item with value N to rblYf and to both range lists, so the
				// three lists share values.
				for (int i=1;i<=week;i++)
				{
					monthdate=sday.AddMonths(i);
					ListItem li=new ListItem("第"+i.ToString()+"周",i.ToString());
					rblYf.Items.Add(li);
					drpweek1.Items.Add(new ListItem(li.Text, li.Value));
					drpweek2.Items.Add(new ListItem(li.Text, li.Value));
				}
				// By default the template week and the start week are week 1, and the end week is
				// the last week of the term.
				rblYf.Items[0].Selected=true;
				drpweek1.Items[0].Selected=true;
				drpweek2.SelectedIndex=drpweek2.Items.Count-1;

				int j;
				string sdate;
				DateTime wsdate;
				for (int i=1;i<=week;i++)
				{
					// Turns the start day into a number from 1 for Monday to 7 for Sunday.
					switch (sday.DayOfWeek)
					{
						case DayOfWeek.Monday :
							j=1;
							break;
						case DayOfWeek.Tuesday:
							j=2;
							break;
						case DayOfWeek.Wednesday:
							j=3;
							break;
						case DayOfWeek.Thursday:
							j=4;
							break;
						case DayOfWeek.Friday:
							j=5;
							break;
						case DayOfWeek.Saturday:
							j=6;
							break;
						case DayOfWeek.Sunday:
							j=7;
							break;
						default :
							j=0;
							break;
					}
					// Finds the Monday of week i. For a term starting on a Wednesday (j = 3), week
					// 1 gives AddDays(0 - 3 + 1), which is two days back to Monday, and week 2
					// gives AddDays(7 - 2), the next Monday.
					monthdate=sday.AddDays(7*(i-1)-j+1);
					sdate=monthdate.ToString("yyyy-MM-dd");
					int z;
					DateTime dt1=DateTime.Parse(sdate);
					switch (dt1.DayOfWeek)
					{
						case DayOfWeek.Monday :
							j=1;
							break;
						case DayOfWeek.Tuesday:
							j=2;
							break;
						case DayOfWeek.Wednesday:
							j=3;
							break;
						case DayOfWeek.Thursday:
							j=4;
							break;
						case DayOfWeek.Friday:
							j=5;
							break;
						case DayOfWeek.Saturday:
							j=6;
							break;
						case DayOfWeek.Sunday:
							j=7;
							break;
						default :
							j=0;
							break;
					}
					// Fills the seven cells from Monday onward, but only for dates inside the
					// term. Cells before the start or after the end keep an empty label and no
					// period items, which the copy and save loops rely on.
					for (z=1;z<=7;z++)
					{
						wsdate=monthdate.AddDays(z-1);
						if(wsdate>=sday && wsdate<=eday)
						{
							WeekCellLabels[i][z].Text=wsdate.ToString("yyyy-MM-dd");
							// Binding happens on the first load only; after that, ViewState
							// carries each cell's items and ticks across postbacks.
							WeekCellCheckBoxes[i][z].DataSource=dv;
							WeekCellCheckBoxes[i][z].DataBind();
							// Cells whose month and day match one of three fixed values are shown
							// in red, both the label and the period list.
							if(wsdate.ToString("MMdd")=="0501" || wsdate.ToString("MMdd")=="1001" || wsdate.ToString("MMdd")=="0101")
							{
								WeekCellLabels[i][z].ForeColor=System.Drawing.Color.Red ;
								WeekCellCheckBoxes[i][z].ForeColor=System.Drawing.Color.Red;
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Looks up calendar controls by their built IDs. For example, week 12, day 3 resolves
		/// "chk123" and "lbl123". A cell missing from the markup stays null in the array.
		/// </summary>
		private void GetCheckbox()
		{
			for(int i=1;i<=26;i++)
			{
				for (int j=1;j<8;j++)
				{
					WeekCellCheckBoxes[i][j]=(CheckBoxList)this.Page.FindControl("chk"+i.ToString()+j.ToString());
					WeekCellLabels[i][j]=(Label)this.Page.FindControl("lbl"+i.ToString()+j.ToString());
				}
			}
		}

		/// <summary>
		/// Doubles single quotes so a value can sit inside a quoted SQL literal; for example O'Neil
		/// becomes O''Neil. A null value becomes an empty string.
		/// </summary>
		private static string SqlEscape(string value)
		{
			return value==null ? "" : value.Replace("'","''");
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// Wires the control event handlers before base.OnInit runs, so they are attached before
		/// the page loads and raises postback events.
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
			this.choosekc.Click += new System.EventHandler(this.choosekc_Click);
			this.LinkButton1.Click += new System.EventHandler(this.LinkButton1_Click);
			this.LinkButton2.Click += new System.EventHandler(this.LinkButton2_Click);
			this.LinkButton8.Click += new System.EventHandler(this.LinkButton8_Click);
			this.rblYf.SelectedIndexChanged += new System.EventHandler(this.rblYf_SelectedIndexChanged);
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Button2.Click += new System.EventHandler(this.Button2_Click);
			this.Button3.Click += new System.EventHandler(this.Button3_Click);
			this.Linkbutton11.Click += new System.EventHandler(this.Linkbutton11_Click);
			this.Linkbutton12.Click += new System.EventHandler(this.Linkbutton12_Click);
			this.Linkbutton13.Click += new System.EventHandler(this.Linkbutton13_Click);
			this.ImageButton1.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton1_Click);
			this.Linkbutton6.Click += new System.EventHandler(this.Linkbutton6_Click);
			this.lblbyx.CheckedChanged += new System.EventHandler(this.lblbyx_CheckedChanged);
			this.lblggjs.CheckedChanged += new System.EventHandler(this.lblggjs_CheckedChanged);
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
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.Linkbutton9.Click += new System.EventHandler(this.Linkbutton9_Click);
			this.dgDataXs1.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgDataXs1_PageIndexChanged);
			this.dgDataXs1.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgDataXs1_SortCommand);
			this.dgDataXs1.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgDataXs1_UpdateCommand);
			this.Linkbutton14.Click += new System.EventHandler(this.Linkbutton14_Click);
			this.Linkbutton15.Click += new System.EventHandler(this.Linkbutton15_Click);
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Save handler. It checks the required fields, then within one transaction writes the
		/// class row, replaces its student rows, copies them to sibling classes, rewrites its
		/// period rows, and runs the room and teacher clash checks. Any failure rolls everything
		/// back.
		/// </summary>
		private void cmdAdd_Click(object sender, System.EventArgs e)
		{    
			// Checks course, then room, then capacity, in that order, and shows only the first
			// missing one.
			if(txtkcbh.Text.Trim()=="") PageCtrl.ShowMessage(this,"请选择课程！");
			else if(txtjsbh.Text.Trim()=="") PageCtrl.ShowMessage(this,"请选择上课教室!");
			else if(txtrnrs.Text.Trim()=="") PageCtrl.ShowMessage(this,"请输入容纳人数!");
			else
			{
				if(txtrnxxrs.Text.Trim()=="") txtrnxxrs.Text="0";
				// Both capacity fields end up equal to the total capacity entered in txtrnrs.
				this.txtrnbxrs.Text=txtrnrs.Text;
				this.txtrnxxrs.Text=txtrnrs.Text;
				// Blocks the save when students exceed capacity. For example, Label2 = 45 and
				// txtrnrs = 40 shows the over-capacity message; an empty Label2 counts as 0.
				if(int.Parse(ts.IsStringEmpty(Label2.Text,"0"))>int.Parse(txtrnrs.Text))
				{
					PageCtrl.ShowMessage(this,"人工安排和网上选课的人数已经超过了班级的容纳人数，请进行调整!");
				}
				else
				{
					ClassOfferingLogic m=new ClassOfferingLogic();
					ClassEnrollmentLogic i=new ClassEnrollmentLogic();
					// Without an id, "0" is passed, and the returned object is used as the base of
					// a new record.
					py_kkbjDetails py_kkbjDetails=m.GetDetails(ts.IsNull(Request.QueryString["id"], "0").ToString());
					py_kkbjDetails.termcode = droxxxq.SelectedValue ;
					py_kkbjDetails.bjmc=this.txtbjmc.Text ;
					py_kkbjDetails.kcbh =txtkcbh.Text;
					py_kkbjDetails.yx =txtYXSH.SelectedValue;
					py_kkbjDetails.kcmc =txtkcmc.Text;
					// kccs is always saved as "1" and bz as an empty string.
					py_kkbjDetails.kccs="1";
					py_kkbjDetails.kcxf =txtKCXF.Text;
					py_kkbjDetails.kczxs =this.txtKCZXS.Text;
					py_kkbjDetails.zjjsbh =this.txtzjjsbh.Text;
					py_kkbjDetails.fjjs =this.txtfjjs.Text ;
					py_kkbjDetails.jsbh =this.txtjsbh.Text;
					py_kkbjDetails.kkfs =this.txtkkfs.Checked?"1":"0";
					py_kkbjDetails.rnrs =this.txtrnrs.Text;
					py_kkbjDetails.rnbxrs =this.txtrnbxrs.Text;
					py_kkbjDetails.rnxxrs =this.txtrnxxrs .Text;
					py_kkbjDetails.xkrs =Label2.Text;
					py_kkbjDetails.sksj=this.txtsksjms.Text;
					py_kkbjDetails.bz=""; 

					// Opens a dedicated connection so that every write and clash query below
					// shares one transaction.
					SqlConnection cn=new SqlConnection(DbConfig.GetSetting());
					cn.Open();
					SqlTransaction tran;
					tran=cn.BeginTransaction();
					try
					{
						// A new class gets its id from Add, and every later statement uses that
						// id.
						if(ts.IsNull(Request.QueryString["id"], "").ToString()=="")
							py_kkbjDetails.id =m.Add(py_kkbjDetails,tran);
						else m.Update(py_kkbjDetails,tran);
						// In edit mode the old student rows are deleted first, so the two lists
						// fully replace what was stored.
						if(ts.IsNull(Request.QueryString["id"], "").ToString()!="")
							SqlData.ExecuteNonQuery(tran,CommandType.Text,"delete py_kkbj_xkjg where bjid='"+py_kkbjDetails.id+"'");
						py_kkbj_xkjgDetails py_kkbj_xkjgDetails; 
						// Each student in the lb = "0" list is written with today's date as the
						// selection date.
						for(int j=0;j<chklistrgap.Items.Count;j++)
						{
							py_kkbj_xkjgDetails=new py_kkbj_xkjgDetails();
							py_kkbj_xkjgDetails.xh =chklistrgap.Items[j].Value;
							py_kkbj_xkjgDetails.bjid=py_kkbjDetails.id;
							py_kkbj_xkjgDetails.lb="0";
							py_kkbj_xkjgDetails.xksj=System.DateTime.Now.ToString("yyyy-MM-dd");
							i.Add(py_kkbj_xkjgDetails,tran);
						}
						// Students in the lb = "1" list are written the same way with lb = "1".
						for(int j=0;j<chklistwsxk.Items.Count;j++)
						{
							py_kkbj_xkjgDetails=new py_kkbj_xkjgDetails();
							py_kkbj_xkjgDetails.xh =chklistwsxk.Items[j].Value;
							py_kkbj_xkjgDetails.bjid=py_kkbjDetails.id;
							py_kkbj_xkjgDetails.lb="1";
							py_kkbj_xkjgDetails.xksj=System.DateTime.Now.ToString("yyyy-MM-dd");
							i.Add(py_kkbj_xkjgDetails,tran);
						}


						// Sibling classes are other py_kkbj rows with the same course, the same
						// term and the same bjmc as this class. The count is read inside the
						// transaction, so it sees the row just added or updated.
						if(SqlData.ExecuteScalar(tran,CommandType.Text,"select count(id) from py_kkbj where kcbh='"+SqlEscape(this.txtkcbh.Text)+"' and termcode='"+SqlEscape(droxxxq.SelectedValue)+"' and bjmc in(select bjmc from py_kkbj where id='"+py_kkbjDetails.id+"') and id<>'"+py_kkbjDetails.id+"'").ToString()!="0")
						{

							// Each sibling gets this class's student lists. Its student rows are
							// deleted and rewritten, and its xkrs is set to Label2.
							DataTable dtRepeat=	SqlData.ExecuteDataset(tran,CommandType.Text,"select id from py_kkbj where kcbh='"+SqlEscape(this.txtkcbh.Text)+"' and termcode='"+SqlEscape(droxxxq.SelectedValue)+"' and bjmc in(select bjmc from py_kkbj where id='"+py_kkbjDetails.id+"') and id<>'"+py_kkbjDetails.id+"'").Tables[0];
							for(int k=0;k<dtRepeat.Rows.Count;k++)
							{
								SqlData.ExecuteNonQuery(tran,CommandType.Text,"delete py_kkbj_xkjg where bjid='"+dtRepeat.Rows[k]["id"].ToString()+"'");
								for(int j=0;j<chklistrgap.Items.Count;j++)
								{
									py_kkbj_xkjgDetails=new py_kkbj_xkjgDetails();
									py_kkbj_xkjgDetails.xh =chklistrgap.Items[j].Value;
									py_kkbj_xkjgDetails.bjid=dtRepeat.Rows[k]["id"].ToString();
									py_kkbj_xkjgDetails.lb="0";
									py_kkbj_xkjgDetails.xksj=System.DateTime.Now.ToString("yyyy-MM-dd");
									i.Add(py_kkbj_xkjgDetails,tran);
								}
								for(int j=0;j<chklistwsxk.Items.Count;j++)
								{
									py_kkbj_xkjgDetails=new py_kkbj_xkjgDetails();
									py_kkbj_xkjgDetails.xh =chklistwsxk.Items[j].Value;
									py_kkbj_xkjgDetails.bjid=dtRepeat.Rows[k]["id"].ToString();
									py_kkbj_xkjgDetails.lb="1";
									py_kkbj_xkjgDetails.xksj=System.DateTime.Now.ToString("yyyy-MM-dd");
									i.Add(py_kkbj_xkjgDetails,tran);
								}
								SqlData.ExecuteNonQuery(tran,CommandType.Text,"update py_kkbj set xkrs='"+Label2.Text+"' where id='"+dtRepeat.Rows[k]["id"].ToString()+"'"); 
							}
							
						} 
						// Runs the same sibling lookup and rewrite again inside the transaction.
						if(SqlData.ExecuteScalar(tran,CommandType.Text,"select count(id) from py_kkbj where kcbh='"+SqlEscape(this.txtkcbh.Text)+"' and termcode='"+SqlEscape(droxxxq.SelectedValue)+"' and bjmc in(select bjmc from py_kkbj where id='"+py_kkbjDetails.id+"') and id<>'"+py_kkbjDetails.id+"'").ToString()!="0")
						{

							DataTable dtRepeat=	SqlData.ExecuteDataset(tran,CommandType.Text,"select id from py_kkbj where kcbh='"+SqlEscape(this.txtkcbh.Text)+"' and termcode='"+SqlEscape(droxxxq.SelectedValue)+"' and bjmc in(select bjmc from py_kkbj where id='"+py_kkbjDetails.id+"') and id<>'"+py_kkbjDetails.id+"'").Tables[0];
							for(int k=0;k<dtRepeat.Rows.Count;k++)
							{
								SqlData.ExecuteNonQuery(tran,CommandType.Text,"delete py_kkbj_xkjg where bjid='"+dtRepeat.Rows[k]["id"].ToString()+"'");
								for(int j=0;j<chklistrgap.Items.Count;j++)
								{
									py_kkbj_xkjgDetails=new py_kkbj_xkjgDetails();
									py_kkbj_xkjgDetails.xh =chklistrgap.Items[j].Value;
									py_kkbj_xkjgDetails.bjid=dtRepeat.Rows[k]["id"].ToString();
									py_kkbj_xkjgDetails.lb="0";
									py_kkbj_xkjgDetails.xksj=System.DateTime.Now.ToString("yyyy-MM-dd");
									i.Add(py_kkbj_xkjgDetails,tran);
								}
								for(int j=0;j<chklistwsxk.Items.Count;j++)
								{
									py_kkbj_xkjgDetails=new py_kkbj_xkjgDetails();
									py_kkbj_xkjgDetails.xh =chklistwsxk.Items[j].Value;
									py_kkbj_xkjgDetails.bjid=dtRepeat.Rows[k]["id"].ToString();
									py_kkbj_xkjgDetails.lb="1";
									py_kkbj_xkjgDetails.xksj=System.DateTime.Now.ToString("yyyy-MM-dd");
									i.Add(py_kkbj_xkjgDetails,tran);
								}
								SqlData.ExecuteNonQuery(tran,CommandType.Text,"update py_kkbj set xkrs='"+Label2.Text+"' where id='"+dtRepeat.Rows[k]["id"].ToString()+"'"); 
							}
							
						} 
                        
						//删除时间设置
						if(ts.IsNull(Request.QueryString["id"], "").ToString()!="")
							SqlData.ExecuteNonQuery(tran,CommandType.Text,"delete py_kkbj_sj where bjid='"+py_kkbjDetails.id+"'");
						// In edit mode the period rows were removed just above. Each ticked item
						// in weeks 1 to drpweek2.Items.Count is then inserted with the class id,
						// the cell's date label, the period id and the period text.
						for (int i1=1;i1<=drpweek2.Items.Count;i1++)
						{
							for (int j=1;j<=7;j++)
							{
								CheckBoxList c;
								Label l; 
								c=(CheckBoxList)this.Page.FindControl("chk"+i1.ToString()+j.ToString());
								l=(Label)this.Page.FindControl("lbl"+i1.ToString()+j.ToString());
								if(c!=null && l!=null)
								{
									for(int k=0;k<c.Items.Count;k++)
									{
										if(c.Items[k].Selected )
											SqlData.ExecuteNonQuery(tran,CommandType.Text,"insert into py_kkbj_sj values('"+py_kkbjDetails.id+"','"+SqlEscape(l.Text)+"','"+SqlEscape(c.Items[k].Value)+"','"+SqlEscape(c.Items[k].Text)+"')");
									}
								}
							}
						}
						//检测教室冲突
						string sql;
						// Room clash query. Alias c is this class, b is another class with the
						// same room and term, a is one of b's periods, and d is one of this
						// class's periods on the same date and period id. top 10 limits the
						// message to ten lines.
						sql="select top 10 a.*,b.jsbh from py_kkbj_sj a ";
						sql+=" join py_kkbj b on a.bjid=b.id ";
						sql+=" join py_kkbj c on b.jsbh=c.jsbh and b.termcode=c.termcode  ";
						sql+=" join py_kkbj_sj d on a.rq=d.rq and a.jcid=d.jcid ";
						sql+=" where c.id="+py_kkbjDetails.id+" and b.id<>"+py_kkbjDetails.id+" and d.bjid="+py_kkbjDetails.id+" and a.bjid<>"+py_kkbjDetails.id+"";
						DataTable dtjs= SqlData.ExecuteDataset(tran,CommandType.Text,sql).Tables[0];
						string strmsg="";
						foreach(DataRow dr in dtjs.Rows)
						{
							// Builds one line per clash with the date in year-month-day form and
							// the period name.
							strmsg=strmsg+DateTime.Parse(dr["rq"].ToString()).ToString("yyyy年MM月dd日")+" "+dr["jcmc"].ToString()+"教室冲突!\\n\\r";
						}
						// Throwing here sends control to the catch block, which rolls back every
						// insert and delete made above.
						if(strmsg!="")
						{
							this.txtsksjms.Text="";
							throw new Exception(strmsg);
						}
						 
						//检测教师冲突
						sql="select top 10 a.*,b.zjjsbh from py_kkbj_sj a ";
						// Teacher clash query. It has the same shape as the room query, but
						// matches classes on zjjsbh (lead teacher) instead of the room.
						sql+=" join py_kkbj b on a.bjid=b.id ";
						sql+=" join py_kkbj c on b.zjjsbh=c.zjjsbh and b.termcode=c.termcode  ";
						sql+=" join py_kkbj_sj d on a.rq=d.rq and a.jcid=d.jcid ";
						sql+=" where c.id="+py_kkbjDetails.id+" and b.id<>"+py_kkbjDetails.id+" and d.bjid="+py_kkbjDetails.id+" and a.bjid<>"+py_kkbjDetails.id+"";

						DataTable dtjs2= SqlData.ExecuteDataset(tran,CommandType.Text,sql).Tables[0];
						strmsg="";
						foreach(DataRow dr in dtjs2.Rows)
						{
							strmsg=strmsg+DateTime.Parse(dr["rq"].ToString()).ToString("yyyy年MM月dd日")+" "+dr["jcmc"].ToString()+"任课教师冲突!\\n\\r";
						}
						if(strmsg!="")
						{
							this.txtsksjms.Text="";
							throw new Exception(strmsg);
						}
						// Commits only after both clash checks find nothing. The script written
						// next closes the browser window.
						tran.Commit();
						Response.Write("<script>window.close();</script>");
					}
					catch(Exception ex)
					{    
						// Rolls back the whole save and shows the error text, which includes the
						// clash lines from the checks above.
						tran.Rollback();
						PageCtrl.ShowMessage(this,"保存出错! "+ex.Message);
					}
					finally
					{
						// The connection is closed on success and on failure.
						cn.Close();
					}
				}
			}

		}
		/// <summary>
		/// Closes the room picker.
		/// </summary>
		private void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.tbljs.Visible =false;
		}
		/// <summary>
		/// Closes the teacher picker.
		/// </summary>
		private void Imagebutton3_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.tblrkjs.Visible =false;
		}

		/// <summary>
		/// Opens the course picker and binds the first query with the stored page and sort.
		/// </summary>
		private void choosekc_Click(object sender, System.EventArgs e)
		{
			tblkc.Visible =true;
			BindDataKc();
		}

		/// <summary>
		/// Stores the new page in Session["kcpage"] so that BindDataKc reapplies it.
		/// </summary>
		private void dgDatakc_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			this.tblkc.Visible =true;
			this.Session["kcpage"]=e.NewPageIndex;
			BindDataKc();
		}

		/// <summary>
		/// Sort toggle. Clicking "kcbh" stores "kcbh", clicking it again stores "kcbh desc", and a
		/// third click stores "kcbh" again, because "kcbh desc" no longer matches.
		/// </summary>
		private void dgDatakc_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			this.tblkc.Visible =true;
			if(ts.IsNull(Session["choosekcsort"],"").ToString()==e.SortExpression)
				Session["choosekcsort"]=e.SortExpression+" desc";
			else Session["choosekcsort"]=e.SortExpression;
			BindDataKc();
		}

		private void cmdSeachEmp_Click(object sender, System.EventArgs e)
		{
			this.tblkc.Visible =true;
			BindDataKc();
		}
		//选择课程绑定
		private void BindDataKc()
		{
			// Lists courses of the selected department that have pybj = '1' and whose kkjj is '2'
			// or equals the current term's xqjj.
			string strsql;
			strsql="select kcbh,kcmc,pybj, sj,kcxf,kczxs,kkjj,kkfs,"; 
			strsql+="jsbh,jsml,jsxm=(select jsxm from py_rkjs where jsbh=py_kc.jsbh)";
			strsql+=" from py_kc where yxsh='"+SqlEscape(txtYXSH.SelectedValue)+"'"; 
			strsql+=" and pybj='1' and (kkjj='2' or kkjj=(select xqjj from v_current_term))";
			// The search text matches anywhere in the course number or course name.
			if(txtSeachkc.Text!="") strsql+=" and (kcbh like '%"+SqlEscape(txtSeachkc.Text)+"%' or kcmc like '%"+SqlEscape(txtSeachkc.Text)+"%') ";

            // Keeps only courses linked in py_kc_xslb to a student category with xsfl = '20'.
            strsql += " and kcbh in(select distinct kcbh from py_kc_xslb where xslb in(select xslbm from dm_xslb where xsfl='20'))"; // 需要排课的课程
            strsql += " order by kcbh ";
			DataView dv =SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strsql).Tables[0].DefaultView;
			// Page and sort come from Session, so they persist across searches.
			dgDatakc.CurrentPageIndex =int.Parse(ts.IsNull(Session["kcpage"],"0").ToString());
			dv.Sort=ts.IsNull(Session["choosekcsort"],"").ToString();
			dgDatakc.PageSize=int.Parse(PageBase.sPageSize);
			dgDatakc.DataSource=dv;
			try
			{
				// If the stored page is past the end, for example page 5 when a narrower search
				// gives 3 pages, DataBind throws; the catch moves to the last page and binds
				// again.
				dgDatakc.DataBind(); 
			}
			catch
			{
				dgDatakc.CurrentPageIndex=dgDatakc.PageCount-1;
				dgDatakc.DataBind(); 
			}
		}
		/// <summary>
		/// Copies the chosen row into the form by cell position, so the cell indexes must match the
		/// grid's column order. The class name defaults to the course name.
		/// </summary>
		private void dgDatakc_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			txtkcbh.Text=e.Item.Cells[0].Text ;
			txtkcmc.Text=e.Item.Cells[1].Text ;
			txtbjmc.Text=e.Item.Cells[1].Text ;
			txtKCXF.Text=e.Item.Cells[2].Text ;
			txtKCZXS.Text=e.Item.Cells[3].Text ;
			txtskfs.Text=e.Item.Cells[4].Text ;
			lblskfs.Text =(string)SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select skfs from dm_skfs where skfsm='"+SqlEscape(e.Item.Cells[4].Text)+"'");
			// DataGrid renders empty cells as &nbsp;, which is stripped so that empty values stay
			// empty.
			txtzjjsbh.Text =e.Item.Cells[5].Text.Replace("&nbsp;","");
			txtzjjsxm.Text =e.Item.Cells[6].Text.Replace("&nbsp;","");
			txtfjjs.Text =e.Item.Cells[7].Text.Replace("&nbsp;",""); 
			// A "1" in cell 8 is shown as 是, and any other value as blank.
			txtsj.Text =e.Item.Cells[8].Text=="1"?"是":""; 
			tblkc.Visible =false;
			// Shows how many students have this course in py_pyjh with kclx = '1' in their current
			// term, by matching a.xxxq with b.dqxq.
			txtrnbxrs.Text=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select count(a.xh) from py_pyjh a join xj b on a.xh=b.xh where kcbh='"+SqlEscape(txtkcbh.Text)+"' and kclx='1' and a.xxxq=b.dqxq "),"").ToString();

			//开课班级名称 学生人数 选课学生人数
			DataTable xkdt1=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,
				"select id,xh,bjid,lb,xksj,xm=(select xh+' '+xm from xj where xj.xh=a.xh) from py_kkbj_xkjg a where a.lb='0' and  a.bjid='"+ts.IsNull(SqlEscape(Request.QueryString["id"])+"'","").ToString()).Tables[0];
			// Reloads both student lists from the stored rows for the id in the query string and
			// discards any unsaved list edits.
			chklistrgap.DataSource =xkdt1.DefaultView;
			chklistrgap.DataBind();
			xkdt1=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,
				"select id,xh,bjid,lb,xksj,xm=(select xh+' '+xm from xj where xj.xh=a.xh) from py_kkbj_xkjg a where a.lb='1' and  a.bjid='"+ts.IsNull(SqlEscape(Request.QueryString["id"])+"'","").ToString()).Tables[0];
			chklistwsxk.DataSource =xkdt1.DefaultView;
			chklistwsxk.DataBind();
			// Recomputes the total and the count of each list after the reload.
			int _pkr=chklistrgap.Items.Count + chklistwsxk.Items.Count;
			Label2.Text=_pkr.ToString();
			lblbxrs.Text=chklistrgap.Items.Count.ToString();
			lblxxrs.Text=chklistwsxk.Items.Count.ToString();
		}
		//打开教师查询
		private void LinkButton1_Click(object sender, System.EventArgs e)
		{
			// Opens the teacher picker.
			this.tblrkjs.Visible =true;
			BindDataRkjs();
		}

		/// <summary>
		/// Takes the teacher number and name from cells 0 and 1 and closes the picker.
		/// </summary>
		private void dgDatarkjs_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			this.txtzjjsbh.Text =e.Item.Cells[0].Text ;
			this.txtzjjsxm.Text =e.Item.Cells[1].Text ;
			this.tblrkjs.Visible =false;
		}

		/// <summary>
		/// Stores the new page in Session["rkjspage"].
		/// </summary>
		private void dgDatarkjs_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			this.tblrkjs.Visible =true;
			this.Session["rkjspage"]=e.NewPageIndex;
			
			BindDataRkjs();
		}

		/// <summary>
		/// Same two-click ascending and descending toggle as the course grid.
		/// </summary>
		private void dgDatarkjs_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			this.tblrkjs.Visible =true;
			if(ts.IsNull(Session["chooserkjssort"],"").ToString()==e.SortExpression)
				Session["chooserkjssort"]=e.SortExpression+" desc";
			else Session["chooserkjssort"]=e.SortExpression;
			BindDataRkjs();
		}

		//点击查询
		private void Linkbutton4_Click(object sender, System.EventArgs e)
		{
			this.tblrkjs.Visible =true;
			BindDataRkjs();
		}


		private void BindDataRkjs()
		{
			// Lists teachers with their title name. *= is the legacy SQL Server left outer join,
			// so teachers without a matching title row still appear.
			string strsql;
			strsql=" select a.*,b.zyjszw";
			strsql+=" from py_rkjs a,dm_zyjszw b where a.zcbm*=b.zyjszwm";

			if(this.txtsearchrkjs.Text!="") strsql+=" and (jsbh like '%"+SqlEscape(this.txtsearchrkjs.Text)+"%' or jsxm like '%"+SqlEscape(txtsearchrkjs.Text)+"%') ";
			// Limits teachers to the department chosen in droyx when a department is chosen.
			if(droyx.SelectedValue!="") strsql+=" and a.yxsh='"+SqlEscape(droyx.SelectedValue)+"'" ;
			strsql+=" order by jsbh ";

			DataView dv =SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strsql).Tables[0].DefaultView;
			dgDatarkjs.CurrentPageIndex =int.Parse(ts.IsNull(Session["rkjspage"],"0").ToString());
			dv.Sort=ts.IsNull(Session["chooserkjssort"],"").ToString();
			dgDatarkjs.PageSize=int.Parse(PageBase.sPageSize);
			dgDatarkjs.DataSource=dv;
			try
			{
				dgDatarkjs.DataBind(); 
			}
			catch
			{
				dgDatarkjs.CurrentPageIndex=dgDatarkjs.PageCount-1;
				dgDatarkjs.DataBind(); 
			}
		}

		#region 教室管理

		/// <summary>
		/// Closes the course picker.
		/// </summary>
		private void Imagebutton2_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.tblkc.Visible =false;
		}

		/// <summary>
		/// Opens the room picker.
		/// </summary>
		private void LinkButton2_Click(object sender, System.EventArgs e)
		{
			this.tbljs.Visible =true;
			BindDataJs();
		}

		/// <summary>
		/// Lists rooms with a type name looked up from dm_jslx.
		/// </summary>
		private void BindDataJs()
		{
			string strSql; 
			strSql=" select jslbh,jslxbm,yxsh,dz,skrl,ksrl,mj,sb,jslx=(select jslxmc from dm_jslx where jslxbm=py_jsjbxx.jslxbm) ";
			strSql+=" from py_jsjbxx where 1=1";
			if(this.txtsearchjs.Text!="")
				strSql+=" and (jslbh like '%"+SqlEscape(this.txtsearchjs.Text)+"%' or dz like '%"+SqlEscape(txtsearchjs.Text)+"%') ";
			// lblbyx limits rooms to the class's department, and lblggjs limits them to rooms with
			// yxsh '999'. If both were checked, both conditions would apply.
			if(lblbyx.Checked) strSql+=" and yxsh='"+SqlEscape(txtYXSH.SelectedValue)+"'";
			if(lblggjs.Checked) strSql+=" and yxsh='999'";
			strSql+=" order by jslbh ";
			DataView dv;
			dv =SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strSql).Tables[0].DefaultView;
			// Uses the same Session paging, sort and last-page fallback as the other pickers.
			dgDataJs.CurrentPageIndex =int.Parse(ts.IsNull(Session["jspage"],"0").ToString());
			dv.Sort=ts.IsNull(Session["choosejssort"],"").ToString();

			dgDataJs.PageSize=int.Parse(PageBase.sPageSize);
			dgDataJs.DataSource=dv;
			try
			{
				dgDataJs.DataBind(); 
			}
			catch
			{
				dgDataJs.CurrentPageIndex=dgDataJs.PageCount-1;
				dgDataJs.DataBind(); 
			}
		}

		private void dgDataJs_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			this.tbljs.Visible =true;
			this.Session["jspage"]=e.NewPageIndex; 
			BindDataJs();
		}

		private void dgDataJs_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			this.tbljs.Visible =true;
			if(ts.IsNull(Session["choosejssort"],"").ToString()==e.SortExpression)
				Session["choosejssort"]=e.SortExpression+" desc";
			else Session["choosejssort"]=e.SortExpression;
			BindDataJs();
		}

		/// <summary>
		/// Takes room number, name, capacity and type from the chosen row. The capacity also
		/// becomes the class capacity in txtrnrs.
		/// </summary>
		private void dgDataJs_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			this.txtjsbh.Text =e.Item.Cells[0].Text ;
			this.txtjsmc.Text =e.Item.Cells[1].Text ;
			this.txtjsrnrs.Text =e.Item.Cells[2].Text ;
			this.txtrnrs.Text =this.txtjsrnrs.Text;
			this.txtjslx.Text =e.Item.Cells[3].Text;
			this.tblrkjs.Visible =false;
		}
		#endregion


		/// <summary>
		/// Shows the week panel and the week table for the selected week. The weekN ID is the
		/// selected index plus one.
		/// </summary>
		private void rblYf_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.tblchosksj.Visible =true;

			int i=this.rblYf.SelectedIndex +1 ;
			HtmlTable week=(HtmlTable)this.Page.FindControl("week"+i.ToString());
			// Moves drpweek1 to the same week value, so the fill range starts at the template
			// week.
			for (int j=0;j<drpweek1.Items.Count;j++)
			{
				if(drpweek1.Items[j].Selected) drpweek1.Items[j].Selected=false;
				if(this.rblYf.SelectedValue==this.drpweek1.Items[j].Value) drpweek1.Items[j].Selected=true;
			}

			week.Visible =true;
		}

		/// <summary>
		/// Toggles the week panel. tblchosksj is not reset in Page_Load, so its previous state
		/// carries over between requests.
		/// </summary>
		private void LinkButton8_Click(object sender, System.EventArgs e)
		{
			this.tblchosksj.Visible =!this.tblchosksj.Visible;
			int i=this.rblYf.SelectedIndex +1 ;
			HtmlTable week=(HtmlTable)this.Page.FindControl("week"+i.ToString());
			week.Visible =true;
		}

		/// <summary>
		/// Odd-week fill. It reads the template week's ticks, clears every other week, and then
		/// copies the ticks into the odd weeks of the range.
		/// </summary>
		private void Button1_Click(object sender, System.EventArgs e)
		{
			int week=this.rblYf.SelectedIndex +1 ;
			string jieci="";
			// Besides showing the week table, this call resets drpweek1 to the template week, so
			// the range below always starts there.
			this.rblYf_SelectedIndexChanged(sender,e);
			CheckBoxList[] c2;
			c2=new CheckBoxList[8];
			// For each day that has period items, adds the day name and the ticked period texts.
			// For example, Monday with two periods ticked adds " Monday-P1,P2", using the real
			// names, and the trailing comma is cut by Substring.
			for(int i=1;i<=7;i++)
			{
				string strtmp1="";
				string strtmp2="";
				c2[i]=(CheckBoxList)this.Page.FindControl("chk"+week.ToString()+i.ToString());
				if(c2[i]!=null)
				{
					if(c2[i].Items.Count>0)
					{
						strtmp1=PageCtrl.GetWeekName(i);
						for(int j=0;j<c2[i].Items.Count;j++)
							if(c2[i].Items[j].Selected ) strtmp2=strtmp2+c2[i].Items[j].Text+",";
						if(strtmp2!="") jieci=jieci+" "+strtmp1+"-"+strtmp2.Substring(0,strtmp2.Length-1);
					}
				}
			}
			// Clears ticks in every week except the template week, so weeks outside the range end
			// up empty.
			for (int i=0;i<=drpweek1.Items.Count;i++)
			{
				if(i!=this.rblYf.SelectedIndex+1)
				{
					for (int j=1;j<=7;j++)
					{
						CheckBoxList c;
						c=(CheckBoxList)this.Page.FindControl("chk"+i.ToString()+j.ToString());
						if(c!=null)
						{
							for(int k=0;k<c.Items.Count;k++)
								c.Items[k].Selected=false;
						}
					}
				}
			}
			// For odd i in the range, i > drpweek1.SelectedIndex means i is at least the start
			// week number. For example, start week 3 (index 2) and end week 9 fill weeks 3, 5, 7
			// and 9.
			for (int i=1;i<=drpweek2.SelectedIndex +1;i=i+2)
			{
				if(i>this.drpweek1.SelectedIndex)
				{
					for (int j=1;j<=7;j++)
					{
						CheckBoxList c;
						c=(CheckBoxList)this.Page.FindControl("chk"+i.ToString()+j.ToString());
						// Copies ticks by item position. This works because every bound cell holds
						// the same period list. Template days with no items, which lie outside the
						// term, are skipped.
						if(c!=null && c2[j].Items.Count>0)
						{
							for(int k=0;k<c.Items.Count;k++)
								c.Items[k].Selected=c2[j].Items[k].Selected;
						}
					}
				}
			}
			// Clears the even weeks of the range, which covers the template week too when it is
			// even.
			for (int i=2;i<=drpweek2.SelectedIndex +1;i=i+2)
			{
				if(i>this.drpweek1.SelectedIndex)
				{
					for (int j=1;j<=7;j++)
					{
						CheckBoxList c;
						c=(CheckBoxList)this.Page.FindControl("chk"+i.ToString()+j.ToString());
						if(c!=null)
						{
							for(int k=0;k<c.Items.Count;k++)
								c.Items[k].Selected=false;
						}
					}
				}
			}
			// Writes "week start-end; odd weeks" followed by the day and period summary.
			this.txtsksjms.Text ="第"+drpweek1.SelectedValue+"-"+drpweek2.SelectedValue+"周;单周"+jieci;
		}

		/// <summary>
		/// Even-week fill. It works like Button1_Click, but copies into the even weeks and clears
		/// the odd weeks of the range.
		/// </summary>
		private void Button2_Click(object sender, System.EventArgs e)
		{
			int week=this.rblYf.SelectedIndex +1 ;
			string jieci="";
			this.rblYf_SelectedIndexChanged(sender,e);
			CheckBoxList[] c2;
			c2=new CheckBoxList[8];
			for(int i=1;i<=7;i++)
			{
				string strtmp1="";
				string strtmp2="";
				c2[i]=(CheckBoxList)this.Page.FindControl("chk"+week.ToString()+i.ToString());
				if(c2[i]!=null)
				{
					if(c2[i].Items.Count>0)
					{
						strtmp1=PageCtrl.GetWeekName(i);
						for(int j=0;j<c2[i].Items.Count;j++)
							if(c2[i].Items[j].Selected ) strtmp2=strtmp2+c2[i].Items[j].Text+",";
						if(strtmp2!="") jieci=jieci+" "+strtmp1+"-"+strtmp2.Substring(0,strtmp2.Length-1);
					}
				}
			}
			for (int i=0;i<=drpweek1.Items.Count;i++)
			{
				if(i!=this.rblYf.SelectedIndex+1)
				{
					for (int j=1;j<=7;j++)
					{
						CheckBoxList c;
						c=(CheckBoxList)this.Page.FindControl("chk"+i.ToString()+j.ToString());
						if(c!=null)
						{
							for(int k=0;k<c.Items.Count;k++)
								c.Items[k].Selected=false;
						}
					}
				}
			}
			// For example, start week 3 and end week 9 copy the template into weeks 4, 6 and 8.
			for (int i=2;i<=drpweek2.SelectedIndex +1;i=i+2)
			{
				if(i>this.drpweek1.SelectedIndex)
				{
					for (int j=1;j<=7;j++)
					{
						CheckBoxList c;
						c=(CheckBoxList)this.Page.FindControl("chk"+i.ToString()+j.ToString());
						if(c!=null && c2[j].Items.Count>0)
						{
							for(int k=0;k<c.Items.Count;k++)
								c.Items[k].Selected=c2[j].Items[k].Selected;
						}
					}
				}
			}
			// Clears the odd weeks of the range after the copy, including an odd template week.
			for (int i=1;i<=drpweek2.SelectedIndex +1;i=i+2)
			{
				if(i>this.drpweek1.SelectedIndex)
				{
					for (int j=1;j<=7;j++)
					{
						CheckBoxList c;
						c=(CheckBoxList)this.Page.FindControl("chk"+i.ToString()+j.ToString());
						if(c!=null)
						{
							for(int k=0;k<c.Items.Count;k++)
								c.Items[k].Selected=false;
						}
					}
				}
			}
			this.txtsksjms.Text ="第"+drpweek1.SelectedValue+"-"+drpweek2.SelectedValue+"周;双周"+jieci;
		}

		/// <summary>
		/// Every-week fill. It works like Button1_Click, but copies the template into each week of
		/// the range without skipping any.
		/// </summary>
		private void Button3_Click(object sender, System.EventArgs e)
		{
			int week=this.rblYf.SelectedIndex +1 ;
			string jieci="";
			this.rblYf_SelectedIndexChanged(sender,e);
			CheckBoxList[] c2;
			c2=new CheckBoxList[8];
			for(int i=1;i<=7;i++)
			{
				string strtmp1="";
				string strtmp2="";
				c2[i]=(CheckBoxList)this.Page.FindControl("chk"+week.ToString()+i.ToString());
				if(c2[i]!=null)
				{
					if(c2[i].Items.Count>0)
					{
						strtmp1=PageCtrl.GetWeekName(i);
						for(int j=0;j<c2[i].Items.Count;j++)
							if(c2[i].Items[j].Selected ) strtmp2=strtmp2+c2[i].Items[j].Text+",";
						if(strtmp2!="") jieci=jieci+" "+strtmp1+"-"+strtmp2.Substring(0,strtmp2.Length-1);
					}
				}
			}
			for (int i=0;i<=drpweek1.Items.Count;i++)
			{
				if(i!=this.rblYf.SelectedIndex+1)
				{
					for (int j=1;j<=7;j++)
					{
						CheckBoxList c;
						c=(CheckBoxList)this.Page.FindControl("chk"+i.ToString()+j.ToString());
						if(c!=null)
						{
							for(int k=0;k<c.Items.Count;k++)
								c.Items[k].Selected=false;
						}
					}
				}
			}
			// Copies into each week from the start week to the end week, for example weeks 3 to 9
			// inclusive.
			for (int i=1;i<=drpweek2.SelectedIndex +1;i++)
			{
				if(i>this.drpweek1.SelectedIndex)
				{
					for (int j=1;j<=7;j++)
					{
						CheckBoxList c;
						c=(CheckBoxList)this.Page.FindControl("chk"+i.ToString()+j.ToString());
						if(c!=null && c2[j].Items.Count>0)
						{
							for(int k=0;k<c.Items.Count;k++)
								c.Items[k].Selected=c2[j].Items[k].Selected;
						}
					}
				}
			}
			// The summary has no odd or even marker, only the week range and the days.
			this.txtsksjms.Text ="第"+drpweek1.SelectedValue+"-"+drpweek2.SelectedValue+"周;"+jieci;
		}

		/// <summary>
		/// Opens both student-chooser panels.
		/// </summary>
		private void Linkbutton11_Click(object sender, System.EventArgs e)
		{
			tblchoskxs.Visible =true;
			this.tblskxs.Visible =true;
		}
		/// <summary>
		/// Runs the filtered student search.
		/// </summary>
		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindDataChoxs();
		}

		/// <summary>
		/// Searches students by department, category and grade for the chosen course. The course
		/// must be chosen first, because its number is used to exclude students who have passed it.
		/// </summary>
		private void BindDataChoxs()
		{
			if(txtkcbh.Text.Trim()=="")
			{
				PageCtrl.ShowMessage(this,"请您先选择课程!");
				this.tblskxs.Visible =false;
				return;
			}
			this.tblskxs.Visible =true;
			StringBuilder sb=new StringBuilder();
			sb.Append("select a.xh,a.xm,b.zymc from xj  a ");
            sb.Append(" left join v_zy b on left(a.xsfl,1)+a.zydm=b.id "); 
			sb.Append(" where yxsh='"+SqlEscape(SearchYx1.yxValue) +"' and xslb='"+SqlEscape(this.drpxslb.SelectedValue)+"'  ");
			sb.Append(" and nj = '" +SqlEscape(SearchNj1.njValue)+"'");
			// A student with a py_cj score of 60 or more for this course makes the subquery return
			// their own xh, so xh <> xh is false and the row drops out. Otherwise the subquery
			// returns '' and the student stays.
			sb.Append(" and  xh <> isnull((select xh from py_cj where py_cj.xh=a.xh and kcbh='"+SqlEscape(txtkcbh.Text) +"' and cj>=60),'') ");
			// When checked, keeps only students whose py_pyjh row for this course has xklx = '1'.
			// A missing row compares with null and excludes the student.
			if(chkzlxwkxs.Checked) sb.Append("  and xh = (select xh from py_pyjh where py_pyjh.xh=a.xh and kcbh='"+SqlEscape(txtkcbh.Text) +"' and xklx='1') ");

			sb.Append(" order by a.xh");
			DataView dv;
			dv =SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sb.ToString()).Tables[0].DefaultView;
			// Uses the same Session page and sort keys as Linkbutton9_Click, and the grid's page
			// and sort handlers always rebind through this method.
			dgDataXs1.CurrentPageIndex =int.Parse(ts.IsNull(Session["choxspage"],"0").ToString());
			dv.Sort=ts.IsNull(Session["choxssort"],"").ToString();

			// This grid uses the smaller page size setting.
			dgDataXs1.PageSize=int.Parse(PageBase.sPageSmallSize);
			dgDataXs1.DataSource=dv;
			try
			{
				dgDataXs1.DataBind(); 
			}
			catch
			{
				dgDataXs1.CurrentPageIndex=dgDataXs1.PageCount-1;
				dgDataXs1.DataBind(); 
			}
		}

		/// <summary>
		/// Alternative student search with no department, category or grade filter. It drops
		/// students who passed the course and students already in any class of this course and
		/// term. It can also be limited by one student number in txtxh, or by an inclusive range
		/// from txtxh to txtxh1, compared as text.
		/// </summary>
		private void Linkbutton9_Click(object sender, System.EventArgs e)
		{
			if(txtkcbh.Text.Trim()=="")
			{
				PageCtrl.ShowMessage(this,"请您先选择课程!");
				this.tblskxs.Visible =false;
				return;
			}

			this.tblskxs.Visible =true;

			StringBuilder sb=new StringBuilder();
			sb.Append("select a.xh,a.xm,b.zymc from xj  a ");
			sb.Append(" left join v_zy b on left(a.xsfl,1)+a.zydm=b.id "); 
			// Uses the same passed-course exclusion as BindDataChoxs.
			sb.Append(" where xh <> isnull((select xh from py_cj where py_cj.xh=a.xh and kcbh='"+SqlEscape(txtkcbh.Text) +"' and cj>=60),'') ");
			//排除已经选中的学生 
			sb.Append(" and xh not in(select xh from py_kkbj_xkjg where bjid in(select [id] from py_kkbj where termcode='"+SqlEscape(droxxxq.SelectedValue)+"' and kcbh='"+SqlEscape(txtkcbh.Text)+"') )");
			if(this.chkzlxwkxs.Checked) sb.Append("  and xh = (select xh from py_pyjh where py_pyjh.xh=a.xh and kcbh='"+SqlEscape(txtkcbh.Text) +"' and xklx='1') ");

			//绑定学号
			if(txtxh.Text.Trim()!="")
				if(txtxh1.Text.Trim()=="") sb.Append(" and xh='"+SqlEscape(txtxh.Text)+"'");
				else sb.Append(" and xh>='"+SqlEscape(txtxh.Text)+"' and xh<='"+SqlEscape(txtxh1.Text)+"'");

			sb.Append(" order by a.xh");


			DataView dv;
			dv =SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sb.ToString()).Tables[0].DefaultView;
			dgDataXs1.CurrentPageIndex =int.Parse(ts.IsNull(Session["choxspage"],"0").ToString());
			dv.Sort=ts.IsNull(Session["choxssort"],"").ToString();

			dgDataXs1.PageSize=int.Parse(PageBase.sPageSmallSize);
			dgDataXs1.DataSource=dv;
			try
			{
				dgDataXs1.DataBind(); 
			}
			catch
			{
				dgDataXs1.CurrentPageIndex=dgDataXs1.PageCount-1;
				dgDataXs1.DataBind(); 
			}
		}

		/// <summary>
		/// Adds every student shown on the current grid page to the lb = "0" list, skipping anyone
		/// already in either list.
		/// </summary>
		private void Linkbutton14_Click(object sender, System.EventArgs e)
		{
			this.tblskxs.Visible =true;
			// dgDataXs1.Items holds only the rows of the page being shown, so students on other
			// pages are not added.
			for (int i=0;i<dgDataXs1.Items.Count;i++)
			{
				bool blnExist=false;
				for(int k=0;k<chklistrgap.Items.Count; k++)
				{
					if(chklistrgap.Items[k].Value ==dgDataXs1.Items[i].Cells[0].Text ) blnExist=true;
				}
				for(int k=0;k<chklistwsxk.Items.Count; k++)
				{
					if(chklistwsxk.Items[k].Value ==dgDataXs1.Items[i].Cells[0].Text ) blnExist=true;
				}
				if(!blnExist) chklistrgap.Items.Add(new ListItem(dgDataXs1.Items[i].Cells[0].Text+" "+dgDataXs1.Items[i].Cells[1].Text,dgDataXs1.Items[i].Cells[0].Text));
			}
			int pkr=chklistrgap.Items.Count + chklistwsxk.Items.Count;
			Label2.Text=pkr.ToString();
			// lblxxrs is left alone because the lb = "1" list does not change here.
			lblbxrs.Text=chklistrgap.Items.Count.ToString();
		}

		/// <summary>
		/// Reruns the department, category and grade search, with the optional number filter and no
		/// paging, and adds every result not already in either list to the lb = "0" list.
		/// </summary>
		private void Linkbutton15_Click(object sender, System.EventArgs e)
		{
			StringBuilder sb=new StringBuilder();
			sb.Append("select a.xh,a.xm,b.zymc from xj  a ");
			sb.Append(" left join v_zy b on left(a.xsfl,1)+a.zydm=b.id "); 
			sb.Append(" where yxsh='"+SqlEscape(SearchYx1.yxValue) +"' and xslb='"+SqlEscape(this.drpxslb.SelectedValue)+"'  ");
			sb.Append(" and nj = '" +SqlEscape(SearchNj1.njValue)+"'");
			sb.Append(" and  xh <> isnull((select xh from py_cj where py_cj.xh=a.xh and kcbh='"+SqlEscape(txtkcbh.Text) +"' and cj>=60),'') ");
			if(chkzlxwkxs.Checked) sb.Append("  and xh = (select xh from py_pyjh where py_pyjh.xh=a.xh and kcbh='"+SqlEscape(txtkcbh.Text) +"' and xklx='1') ");

			//绑定学号
			if(txtxh.Text.Trim()!="")
				if(txtxh1.Text.Trim()=="") sb.Append(" and xh='"+SqlEscape(txtxh.Text)+"'");
				else sb.Append(" and xh>='"+SqlEscape(txtxh.Text)+"' and xh<='"+SqlEscape(txtxh1.Text)+"'");

			sb.Append(" order by a.xh");

			// Reads the whole result at once, so all matches are added, not just one page.
			DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sb.ToString()).Tables[0];
			foreach(DataRow dr in dt.Rows)
			{
				bool blnExist=false;
				for(int k=0;k<chklistrgap.Items.Count; k++)
				{
					if(chklistrgap.Items[k].Value ==dr["xh"].ToString() ) blnExist=true;
				}
				for(int k=0;k<chklistwsxk.Items.Count; k++)
				{
					if(chklistwsxk.Items[k].Value ==dr["xh"].ToString() ) blnExist=true;
				}
				if(!blnExist) chklistrgap.Items.Add(new ListItem(dr["xh"].ToString()+" "+dr["xm"].ToString(),dr["xh"].ToString()));
			}
			int pkr=chklistrgap.Items.Count + chklistwsxk.Items.Count;
			Label2.Text=pkr.ToString();
			lblbxrs.Text=chklistrgap.Items.Count.ToString();
		}

		/// <summary>
		/// Stores the new page and rebinds through BindDataChoxs.
		/// </summary>
		private void dgDataXs1_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			this.Session["choxspage"]=e.NewPageIndex;  
			BindDataChoxs();
		}

		/// <summary>
		/// Same two-click ascending and descending toggle, stored in Session["choxssort"].
		/// </summary>
		private void dgDataXs1_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			if(ts.IsNull(Session["choxssort"],"").ToString()==e.SortExpression)
				Session["choxssort"]=e.SortExpression+" desc";
			else Session["choxssort"]=e.SortExpression;
			BindDataChoxs();
		}

		/// <summary>
		/// Closes the student-chooser panel.
		/// </summary>
		private void Imagebutton4_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.tblchoskxs.Visible =false;
		}

		/// <summary>
		/// Adds the single chosen student to the lb = "0" list. If the student is already in either
		/// list it returns early, and the counts stay unchanged.
		/// </summary>
		private void dgDataXs1_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			tblskxs.Visible =true;
			for (int i=0;i<chklistrgap.Items.Count; i++)
				if(chklistrgap.Items[i].Value ==e.Item.Cells[0].Text ) return ;
			for (int i=0;i<chklistwsxk.Items.Count; i++)
				if(chklistwsxk.Items[i].Value ==e.Item.Cells[0].Text ) return ;
			chklistrgap.Items.Add(new ListItem(e.Item.Cells[0].Text+" "+e.Item.Cells[1].Text,e.Item.Cells[0].Text));
			int pkr=chklistrgap.Items.Count + chklistwsxk.Items.Count;
			Label2.Text=pkr.ToString();
			lblbxrs.Text=chklistrgap.Items.Count.ToString();
		}

		/// <summary>
		/// Removes the ticked students from the lb = "0" list. Walking from the end keeps the
		/// indexes not yet visited valid after each removal.
		/// </summary>
		private void Linkbutton12_Click(object sender, System.EventArgs e)
		{
			for (int i=this.chklistrgap.Items.Count -1;i>=0;i--)
			{
				if( this.chklistrgap.Items[i].Selected )
					this.chklistrgap.Items.Remove(this.chklistrgap.Items[i]);
			}
			int pkr=chklistrgap.Items.Count + chklistwsxk.Items.Count;
			Label2.Text=pkr.ToString();
			lblbxrs.Text=chklistrgap.Items.Count.ToString();
		}

		/// <summary>
		/// Same backward removal for the lb = "1" list, followed by updating its count and the
		/// total.
		/// </summary>
		private void Linkbutton13_Click(object sender, System.EventArgs e)
		{
			for (int i=this.chklistwsxk.Items.Count -1;i>=0;i--)
			{
				if( this.chklistwsxk.Items[i].Selected )
					this.chklistwsxk.Items.Remove(this.chklistwsxk.Items[i]);
			}
			int pkr=chklistrgap.Items.Count + chklistwsxk.Items.Count;
			Label2.Text=pkr.ToString();
			lblxxrs.Text=chklistwsxk.Items.Count.ToString();
		}
		
		/// <summary>
		/// Reruns the room search with the current text and filters.
		/// </summary>
		private void Linkbutton6_Click(object sender, System.EventArgs e)
		{
			this.tbljs.Visible =true;
			BindDataJs();
		}

		/// <summary>
		/// Rebinds the room list when the department-room filter changes.
		/// </summary>
		private void lblbyx_CheckedChanged(object sender, System.EventArgs e)
		{
			this.tbljs.Visible =true;
			BindDataJs();
		}

		/// <summary>
		/// Rebinds the room list when the '999' room filter changes.
		/// </summary>
		private void lblggjs_CheckedChanged(object sender, System.EventArgs e)
		{
			this.tbljs.Visible =true;
			BindDataJs();
		}

		/// <summary>
		/// Closes the window without saving.
		/// </summary>
		private void btnClose_Click(object sender, System.EventArgs e)
		{
			Response.Write("<script>window.close();</script>");
		}
            
} 
}
