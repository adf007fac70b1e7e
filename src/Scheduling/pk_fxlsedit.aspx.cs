/*
 * Edits one class offering of a course for a term. On the first request it fills every lookup list
 * and builds a calendar of week rows, each holding per-day checklists of teaching periods derived
 * from the term's start and end dates. When the query string carries an id, it also reloads that
 * class's fields, its checked time slots and its two student lists. Later postbacks come from the
 * course, lead teacher, room and student pickers, and from buttons that copy one week's period
 * pattern to odd, even or all weeks in a range. Page_Load hides the three picker panels on every
 * request, so each picker handler must make its panel visible again. Edits stay in the page's
 * controls until cmdAdd_Click writes the class, both student lists, same-named sibling classes and
 * every checked slot in one SQL transaction, then optionally runs clash queries that roll the
 * whole save back.
 */
namespace Gmis.Scheduling
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Drawing;
    using System.Text;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using LogicLayer;
	using GmisData;
	using Nsoft.Common;

	/// <summary>
	/// Page for creating or editing one class offering. Grid paging and sorting for the four
	/// pickers are carried between postbacks in session keys: kcpage/choosekcsort,
	/// rkjspage/chooserkjssort, jspage/choosejssort and choxspage/choxssort.
	/// </summary>
	public class pk_fxlsedit : PageBase
    {
        /// <summary>
        /// Save button. Its handler is where the class record, both student lists and the time
        /// slots are written together under one transaction.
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
        /// <summary>
        /// Class name. Picking a course copies the course name here as a default. The save also
        /// uses the stored name to find sibling classes whose student lists are overwritten.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtbjmc;
        protected System.Web.UI.WebControls.TextBox txtkcbh;
        protected System.Web.UI.WebControls.CheckBox txtkkfs;
        protected System.Web.UI.WebControls.TextBox txtzjjsxm;
        protected System.Web.UI.WebControls.TextBox txtzjjsbh;
        protected System.Web.UI.WebControls.TextBox txtskfs;
        protected System.Web.UI.WebControls.TextBox txtjsmc;
        /// <summary>
        /// Room capacity. It is required on save and parsed with int.Parse, and the save copies its
        /// value into txtrnbxrs and txtrnxxrs. Picking a room fills it from the room's capacity.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtrnrs;
        protected System.Web.UI.WebControls.TextBox txtjsrnrs;
        protected System.Web.UI.WebControls.TextBox txtjslx;
        protected System.Web.UI.WebControls.TextBox txtrnbxrs;
        protected System.Web.UI.WebControls.TextBox txtrnxxrs;
        protected System.Web.UI.WebControls.TextBox txtfjjs;
        protected System.Web.UI.WebControls.TextBox txtjsbh;
        protected System.Web.UI.WebControls.TextBox txtkcmc;
        /// <summary>
        /// Panel shown together with binding the room grid dgDataJs. Page_Load hides it on every
        /// request.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlTable TeacherPanelTable;
        /// <summary>
        /// Panel shown together with binding the course grid dgDatakc. Page_Load hides it on every
        /// request.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlTable CoursePanelTable;
        /// <summary>
        /// Total of both student lists, recomputed after every list change. The save compares it
        /// with the capacity and stores it as xkrs on this class and its same-named siblings.
        /// </summary>
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.ImageButton ImageButton1;
        protected System.Web.UI.WebControls.ImageButton Imagebutton2;
        protected System.Web.UI.WebControls.ImageButton Imagebutton3;
        protected System.Web.UI.WebControls.LinkButton choosekc;
        protected System.Web.UI.WebControls.LinkButton LinkButton1;
        protected System.Web.UI.WebControls.LinkButton LinkButton2;
        /// <summary>
        /// Panel shown together with binding the lead-teacher grid dgDatarkjs. Page_Load hides it
        /// on every request.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlTable RecruitPanelTable;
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
        /// Has one item per term week, valued with the week number. Its selected index plus one
        /// picks the template week that the odd, even and every-week buttons copy from.
        /// </summary>
        protected System.Web.UI.WebControls.RadioButtonList rblYf;
        protected System.Web.UI.WebControls.ValidationSummary valSum;
        protected System.Web.UI.WebControls.Label MarkLabel1;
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
        protected System.Web.UI.WebControls.Label MarkLabel2;
        protected System.Web.UI.WebControls.Label MarkLabel5;
        protected System.Web.UI.WebControls.Label MarkLabel6;
        protected System.Web.UI.WebControls.Label MarkLabel7;
        /// <summary>
        /// Jagged array indexed [week][day], both 1-based: BindYf allocates 27 rows of 8, leaving
        /// slot 0 unused. GetCheckbox fills it from controls named lbl{week}{day}. It is filled
        /// only during the first-load binding, so postback handlers find these controls with
        /// FindControl instead.
        /// </summary>
        protected System.Web.UI.WebControls.Label[][] SlotDateLabels;
        /// <summary>
        /// Same layout as SlotDateLabels, filled from controls named chk{week}{day}. Each in-term
        /// list is bound to the period view from py_kcjc, with period id as the item value and the
        /// labelled period name as the text.
        /// </summary>
        protected System.Web.UI.WebControls.CheckBoxList[][] SlotCheckLists;
        protected System.Web.UI.WebControls.Label SlotDateLabelW1D1;
        protected System.Web.UI.WebControls.CheckBoxList SlotCheckListW1D1;
        protected System.Web.UI.WebControls.Label SlotDateLabelW1D2;
        protected System.Web.UI.WebControls.CheckBoxList SlotCheckListW1D2;
        protected System.Web.UI.WebControls.Label SlotDateLabelW1D3;
        protected System.Web.UI.WebControls.CheckBoxList SlotCheckListW1D3;
        protected System.Web.UI.WebControls.Label SlotDateLabelW1D4;
        protected System.Web.UI.WebControls.CheckBoxList SlotCheckListW1D4;
        protected System.Web.UI.WebControls.Label SlotDateLabelW1D5;
        protected System.Web.UI.WebControls.CheckBoxList SlotCheckListW1D5;
        protected System.Web.UI.WebControls.Label SlotDateLabelW1D6;
        protected System.Web.UI.WebControls.CheckBoxList SlotCheckListW1D6;
        protected System.Web.UI.WebControls.Label SlotDateLabelW1D7;
        protected System.Web.UI.WebControls.CheckBoxList SlotCheckListW1D7;
        protected System.Web.UI.HtmlControls.HtmlTable WeekSelectPanelTable;
        protected System.Web.UI.WebControls.LinkButton LinkButton8;
        protected System.Web.UI.WebControls.Label Label3;
        protected System.Web.UI.WebControls.Label Label12;
        protected System.Web.UI.WebControls.Label Label13;
        protected System.Web.UI.WebControls.Label Label14;
        protected System.Web.UI.WebControls.Label Label15;
        protected System.Web.UI.WebControls.Label lbl21;
        protected System.Web.UI.WebControls.CheckBoxList chk21;
        protected System.Web.UI.WebControls.Label lbl22;
        protected System.Web.UI.WebControls.CheckBoxList chk22;
        protected System.Web.UI.WebControls.Label lbl23;
        protected System.Web.UI.WebControls.CheckBoxList chk23;
        protected System.Web.UI.WebControls.Label lbl24;
        protected System.Web.UI.WebControls.CheckBoxList chk24;
        protected System.Web.UI.WebControls.Label lbl25;
        protected System.Web.UI.WebControls.CheckBoxList chk25;
        protected System.Web.UI.WebControls.Label lbl26;
        protected System.Web.UI.WebControls.CheckBoxList chk26;
        protected System.Web.UI.WebControls.Label lbl27;
        protected System.Web.UI.WebControls.CheckBoxList chk27;
        protected System.Web.UI.WebControls.Label Label16;
        protected System.Web.UI.WebControls.Label Label17;
        protected System.Web.UI.WebControls.Label Label18;
        protected System.Web.UI.WebControls.Label Label19;
        protected System.Web.UI.WebControls.Label Label20;
        protected System.Web.UI.WebControls.Label Label21;
        protected System.Web.UI.WebControls.Label Label22;
        protected System.Web.UI.WebControls.Label lbl31;
        protected System.Web.UI.WebControls.CheckBoxList chk31;
        protected System.Web.UI.WebControls.Label lbl32;
        protected System.Web.UI.WebControls.CheckBoxList chk32;
        protected System.Web.UI.WebControls.Label lbl33;
        protected System.Web.UI.WebControls.CheckBoxList chk33;
        protected System.Web.UI.WebControls.Label lbl34;
        protected System.Web.UI.WebControls.CheckBoxList chk34;
        protected System.Web.UI.WebControls.Label lbl35;
        protected System.Web.UI.WebControls.CheckBoxList chk35;
        protected System.Web.UI.WebControls.Label lbl36;
        protected System.Web.UI.WebControls.CheckBoxList chk36;
        protected System.Web.UI.WebControls.Label lbl37;
        protected System.Web.UI.WebControls.CheckBoxList chk37;
        protected System.Web.UI.WebControls.Label Label23;
        protected System.Web.UI.WebControls.Label Label24;
        protected System.Web.UI.WebControls.Label Label25;
        protected System.Web.UI.WebControls.Label Label26;
        protected System.Web.UI.WebControls.Label Label27;
        protected System.Web.UI.WebControls.Label Label28;
        protected System.Web.UI.WebControls.Label Label29;
        protected System.Web.UI.WebControls.Label lbl41;
        protected System.Web.UI.WebControls.CheckBoxList chk41;
        protected System.Web.UI.WebControls.Label lbl42;
        protected System.Web.UI.WebControls.CheckBoxList chk42;
        protected System.Web.UI.WebControls.Label lbl43;
        protected System.Web.UI.WebControls.CheckBoxList chk43;
        protected System.Web.UI.WebControls.Label lbl44;
        protected System.Web.UI.WebControls.CheckBoxList chk44;
        protected System.Web.UI.WebControls.Label lbl45;
        protected System.Web.UI.WebControls.CheckBoxList chk45;
        protected System.Web.UI.WebControls.Label lbl46;
        protected System.Web.UI.WebControls.CheckBoxList chk46;
        protected System.Web.UI.WebControls.Label lbl47;
        protected System.Web.UI.WebControls.CheckBoxList chk47;
        protected System.Web.UI.WebControls.Label Label30;
        protected System.Web.UI.WebControls.Label Label31;
        protected System.Web.UI.WebControls.Label Label32;
        protected System.Web.UI.WebControls.Label Label33;
        protected System.Web.UI.WebControls.Label Label34;
        protected System.Web.UI.WebControls.Label Label35;
        protected System.Web.UI.WebControls.Label Label36;
        protected System.Web.UI.WebControls.Label lbl51;
        protected System.Web.UI.WebControls.CheckBoxList chk51;
        protected System.Web.UI.WebControls.Label lbl52;
        protected System.Web.UI.WebControls.CheckBoxList chk52;
        protected System.Web.UI.WebControls.Label lbl53;
        protected System.Web.UI.WebControls.CheckBoxList chk53;
        protected System.Web.UI.WebControls.Label lbl54;
        protected System.Web.UI.WebControls.CheckBoxList chk54;
        protected System.Web.UI.WebControls.Label lbl55;
        protected System.Web.UI.WebControls.CheckBoxList chk55;
        protected System.Web.UI.WebControls.Label lbl56;
        protected System.Web.UI.WebControls.CheckBoxList chk56;
        protected System.Web.UI.WebControls.Label lbl57;
        protected System.Web.UI.WebControls.CheckBoxList chk57;
        protected System.Web.UI.WebControls.Label Label37;
        protected System.Web.UI.WebControls.Label Label38;
        protected System.Web.UI.WebControls.Label Label39;
        protected System.Web.UI.WebControls.Label Label40;
        protected System.Web.UI.WebControls.Label Label41;
        protected System.Web.UI.WebControls.Label Label42;
        protected System.Web.UI.WebControls.Label Label43;
        protected System.Web.UI.WebControls.Label lbl61;
        protected System.Web.UI.WebControls.CheckBoxList chk61;
        protected System.Web.UI.WebControls.Label lbl62;
        protected System.Web.UI.WebControls.CheckBoxList chk62;
        protected System.Web.UI.WebControls.Label lbl63;
        protected System.Web.UI.WebControls.CheckBoxList chk63;
        protected System.Web.UI.WebControls.Label lbl64;
        protected System.Web.UI.WebControls.CheckBoxList chk64;
        protected System.Web.UI.WebControls.Label lbl65;
        protected System.Web.UI.WebControls.CheckBoxList chk65;
        protected System.Web.UI.WebControls.Label lbl66;
        protected System.Web.UI.WebControls.CheckBoxList chk66;
        protected System.Web.UI.WebControls.Label lbl67;
        protected System.Web.UI.WebControls.CheckBoxList chk67;
        protected System.Web.UI.WebControls.Label Label44;
        protected System.Web.UI.WebControls.Label Label45;
        protected System.Web.UI.WebControls.Label Label46;
        protected System.Web.UI.WebControls.Label Label47;
        protected System.Web.UI.WebControls.Label Label48;
        protected System.Web.UI.WebControls.Label Label49;
        protected System.Web.UI.WebControls.Label Label50;
        protected System.Web.UI.WebControls.Label lbl71;
        protected System.Web.UI.WebControls.CheckBoxList chk71;
        protected System.Web.UI.WebControls.Label lbl72;
        protected System.Web.UI.WebControls.CheckBoxList chk72;
        protected System.Web.UI.WebControls.Label lbl73;
        protected System.Web.UI.WebControls.CheckBoxList chk73;
        protected System.Web.UI.WebControls.Label lbl74;
        protected System.Web.UI.WebControls.CheckBoxList chk74;
        protected System.Web.UI.WebControls.Label lbl75;
        protected System.Web.UI.WebControls.CheckBoxList chk75;
        protected System.Web.UI.WebControls.Label lbl76;
        protected System.Web.UI.WebControls.CheckBoxList chk76;
        protected System.Web.UI.WebControls.Label lbl77;
        protected System.Web.UI.WebControls.CheckBoxList chk77;
        protected System.Web.UI.WebControls.Label Label51;
        protected System.Web.UI.WebControls.Label Label52;
        protected System.Web.UI.WebControls.Label Label53;
        protected System.Web.UI.WebControls.Label Label54;
        protected System.Web.UI.WebControls.Label Label55;
        protected System.Web.UI.WebControls.Label Label56;
        protected System.Web.UI.WebControls.Label Label57;
        protected System.Web.UI.WebControls.Label lbl81;
        protected System.Web.UI.WebControls.CheckBoxList chk81;
        protected System.Web.UI.WebControls.Label lbl82;
        protected System.Web.UI.WebControls.CheckBoxList chk82;
        protected System.Web.UI.WebControls.Label lbl83;
        protected System.Web.UI.WebControls.CheckBoxList chk83;
        protected System.Web.UI.WebControls.Label lbl84;
        protected System.Web.UI.WebControls.CheckBoxList chk84;
        protected System.Web.UI.WebControls.Label lbl85;
        protected System.Web.UI.WebControls.CheckBoxList chk85;
        protected System.Web.UI.WebControls.Label lbl86;
        protected System.Web.UI.WebControls.CheckBoxList chk86;
        protected System.Web.UI.WebControls.Label lbl87;
        protected System.Web.UI.WebControls.CheckBoxList chk87;
        protected System.Web.UI.WebControls.Label Label58;
        protected System.Web.UI.WebControls.Label Label59;
        protected System.Web.UI.WebControls.Label Label60;
        protected System.Web.UI.WebControls.Label Label61;
        protected System.Web.UI.WebControls.Label Label62;
        protected System.Web.UI.WebControls.Label Label63;
        protected System.Web.UI.WebControls.Label Label64;
        protected System.Web.UI.WebControls.Label lbl91;
        protected System.Web.UI.WebControls.CheckBoxList chk91;
        protected System.Web.UI.WebControls.Label lbl92;
        protected System.Web.UI.WebControls.CheckBoxList chk92;
        protected System.Web.UI.WebControls.Label lbl93;
        protected System.Web.UI.WebControls.CheckBoxList chk93;
        protected System.Web.UI.WebControls.Label lbl94;
        protected System.Web.UI.WebControls.CheckBoxList chk94;
        protected System.Web.UI.WebControls.Label lbl95;
        protected System.Web.UI.WebControls.CheckBoxList chk95;
        protected System.Web.UI.WebControls.Label lbl96;
        protected System.Web.UI.WebControls.CheckBoxList chk96;
        protected System.Web.UI.WebControls.Label lbl97;
        protected System.Web.UI.WebControls.CheckBoxList chk97;
        protected System.Web.UI.WebControls.Label Label65;
        protected System.Web.UI.WebControls.Label Label66;
        protected System.Web.UI.WebControls.Label Label67;
        protected System.Web.UI.WebControls.Label Label68;
        protected System.Web.UI.WebControls.Label Label69;
        protected System.Web.UI.WebControls.Label Label70;
        protected System.Web.UI.WebControls.Label Label71;
        protected System.Web.UI.WebControls.Label lbl101;
        protected System.Web.UI.WebControls.CheckBoxList chk101;
        protected System.Web.UI.WebControls.Label lbl102;
        protected System.Web.UI.WebControls.CheckBoxList chk102;
        protected System.Web.UI.WebControls.Label lbl103;
        protected System.Web.UI.WebControls.CheckBoxList chk103;
        protected System.Web.UI.WebControls.Label lbl104;
        protected System.Web.UI.WebControls.CheckBoxList chk104;
        protected System.Web.UI.WebControls.Label lbl105;
        protected System.Web.UI.WebControls.CheckBoxList chk105;
        protected System.Web.UI.WebControls.Label lbl106;
        protected System.Web.UI.WebControls.CheckBoxList chk106;
        protected System.Web.UI.WebControls.Label lbl107;
        protected System.Web.UI.WebControls.CheckBoxList chk107;
        protected System.Web.UI.WebControls.Label Label72;
        protected System.Web.UI.WebControls.Label Label73;
        protected System.Web.UI.WebControls.Label Label74;
        protected System.Web.UI.WebControls.Label Label75;
        protected System.Web.UI.WebControls.Label Label76;
        protected System.Web.UI.WebControls.Label Label77;
        protected System.Web.UI.WebControls.Label Label78;
        protected System.Web.UI.WebControls.Label lbl111;
        protected System.Web.UI.WebControls.CheckBoxList chk111;
        protected System.Web.UI.WebControls.Label lbl112;
        protected System.Web.UI.WebControls.CheckBoxList chk112;
        protected System.Web.UI.WebControls.Label lbl113;
        protected System.Web.UI.WebControls.CheckBoxList chk113;
        protected System.Web.UI.WebControls.Label lbl114;
        protected System.Web.UI.WebControls.CheckBoxList chk114;
        protected System.Web.UI.WebControls.Label lbl115;
        protected System.Web.UI.WebControls.CheckBoxList chk115;
        protected System.Web.UI.WebControls.Label lbl116;
        protected System.Web.UI.WebControls.CheckBoxList chk116;
        protected System.Web.UI.WebControls.Label lbl117;
        protected System.Web.UI.WebControls.CheckBoxList chk117;
        protected System.Web.UI.WebControls.Label Label79;
        protected System.Web.UI.WebControls.Label Label80;
        protected System.Web.UI.WebControls.Label Label81;
        protected System.Web.UI.WebControls.Label Label82;
        protected System.Web.UI.WebControls.Label Label83;
        protected System.Web.UI.WebControls.Label Label84;
        protected System.Web.UI.WebControls.Label Label85;
        protected System.Web.UI.WebControls.Label lbl121;
        protected System.Web.UI.WebControls.CheckBoxList chk121;
        protected System.Web.UI.WebControls.Label lbl122;
        protected System.Web.UI.WebControls.CheckBoxList chk122;
        protected System.Web.UI.WebControls.Label lbl123;
        protected System.Web.UI.WebControls.CheckBoxList chk123;
        protected System.Web.UI.WebControls.Label lbl124;
        protected System.Web.UI.WebControls.CheckBoxList chk124;
        protected System.Web.UI.WebControls.Label lbl125;
        protected System.Web.UI.WebControls.CheckBoxList chk125;
        protected System.Web.UI.WebControls.Label lbl126;
        protected System.Web.UI.WebControls.CheckBoxList chk126;
        protected System.Web.UI.WebControls.Label lbl127;
        protected System.Web.UI.WebControls.CheckBoxList chk127;
        protected System.Web.UI.WebControls.Label Label86;
        protected System.Web.UI.WebControls.Label Label87;
        protected System.Web.UI.WebControls.Label Label88;
        protected System.Web.UI.WebControls.Label Label89;
        protected System.Web.UI.WebControls.Label Label90;
        protected System.Web.UI.WebControls.Label Label91;
        protected System.Web.UI.WebControls.Label Label92;
        protected System.Web.UI.WebControls.Label lbl131;
        protected System.Web.UI.WebControls.CheckBoxList chk131;
        protected System.Web.UI.WebControls.Label lbl132;
        protected System.Web.UI.WebControls.CheckBoxList chk132;
        protected System.Web.UI.WebControls.Label lbl133;
        protected System.Web.UI.WebControls.CheckBoxList chk133;
        protected System.Web.UI.WebControls.Label lbl134;
        protected System.Web.UI.WebControls.CheckBoxList chk134;
        protected System.Web.UI.WebControls.Label lbl135;
        protected System.Web.UI.WebControls.CheckBoxList chk135;
        protected System.Web.UI.WebControls.Label lbl136;
        protected System.Web.UI.WebControls.CheckBoxList chk136;
        protected System.Web.UI.WebControls.Label lbl137;
        protected System.Web.UI.WebControls.CheckBoxList chk137;
        protected System.Web.UI.WebControls.Label Label93;
        protected System.Web.UI.WebControls.Label Label94;
        protected System.Web.UI.WebControls.Label Label95;
        protected System.Web.UI.WebControls.Label Label96;
        protected System.Web.UI.WebControls.Label Label97;
        protected System.Web.UI.WebControls.Label Label98;
        protected System.Web.UI.WebControls.Label Label99;
        protected System.Web.UI.WebControls.Label lbl141;
        protected System.Web.UI.WebControls.CheckBoxList chk141;
        protected System.Web.UI.WebControls.Label lbl142;
        protected System.Web.UI.WebControls.CheckBoxList chk142;
        protected System.Web.UI.WebControls.Label lbl143;
        protected System.Web.UI.WebControls.CheckBoxList chk143;
        protected System.Web.UI.WebControls.Label lbl144;
        protected System.Web.UI.WebControls.CheckBoxList chk144;
        protected System.Web.UI.WebControls.Label lbl145;
        protected System.Web.UI.WebControls.CheckBoxList chk145;
        protected System.Web.UI.WebControls.Label lbl146;
        protected System.Web.UI.WebControls.CheckBoxList chk146;
        protected System.Web.UI.WebControls.Label lbl147;
        protected System.Web.UI.WebControls.CheckBoxList chk147;
        protected System.Web.UI.WebControls.Label Label100;
        protected System.Web.UI.WebControls.Label Label101;
        protected System.Web.UI.WebControls.Label Label102;
        protected System.Web.UI.WebControls.Label Label103;
        protected System.Web.UI.WebControls.Label Label104;
        protected System.Web.UI.WebControls.Label Label105;
        protected System.Web.UI.WebControls.Label Label106;
        protected System.Web.UI.WebControls.Label lbl151;
        protected System.Web.UI.WebControls.CheckBoxList chk151;
        protected System.Web.UI.WebControls.Label lbl152;
        protected System.Web.UI.WebControls.CheckBoxList chk152;
        protected System.Web.UI.WebControls.Label lbl153;
        protected System.Web.UI.WebControls.CheckBoxList chk153;
        protected System.Web.UI.WebControls.Label lbl154;
        protected System.Web.UI.WebControls.CheckBoxList chk154;
        protected System.Web.UI.WebControls.Label lbl155;
        protected System.Web.UI.WebControls.CheckBoxList chk155;
        protected System.Web.UI.WebControls.Label lbl156;
        protected System.Web.UI.WebControls.CheckBoxList chk156;
        protected System.Web.UI.WebControls.Label lbl157;
        protected System.Web.UI.WebControls.CheckBoxList chk157;
        protected System.Web.UI.WebControls.Label Label107;
        protected System.Web.UI.WebControls.Label Label108;
        protected System.Web.UI.WebControls.Label Label109;
        protected System.Web.UI.WebControls.Label Label110;
        protected System.Web.UI.WebControls.Label Label111;
        protected System.Web.UI.WebControls.Label Label112;
        protected System.Web.UI.WebControls.Label Label113;
        protected System.Web.UI.WebControls.Label lbl161;
        protected System.Web.UI.WebControls.CheckBoxList chk161;
        protected System.Web.UI.WebControls.Label lbl162;
        protected System.Web.UI.WebControls.CheckBoxList chk162;
        protected System.Web.UI.WebControls.Label lbl163;
        protected System.Web.UI.WebControls.CheckBoxList chk163;
        protected System.Web.UI.WebControls.Label lbl164;
        protected System.Web.UI.WebControls.CheckBoxList chk164;
        protected System.Web.UI.WebControls.Label lbl165;
        protected System.Web.UI.WebControls.CheckBoxList chk165;
        protected System.Web.UI.WebControls.Label lbl166;
        protected System.Web.UI.WebControls.CheckBoxList chk166;
        protected System.Web.UI.WebControls.Label lbl167;
        protected System.Web.UI.WebControls.CheckBoxList chk167;
        protected System.Web.UI.WebControls.Label Label114;
        protected System.Web.UI.WebControls.Label Label115;
        protected System.Web.UI.WebControls.Label Label116;
        protected System.Web.UI.WebControls.Label Label117;
        protected System.Web.UI.WebControls.Label Label118;
        protected System.Web.UI.WebControls.Label Label119;
        protected System.Web.UI.WebControls.Label Label120;
        protected System.Web.UI.WebControls.Label lbl171;
        protected System.Web.UI.WebControls.CheckBoxList chk171;
        protected System.Web.UI.WebControls.Label lbl172;
        protected System.Web.UI.WebControls.CheckBoxList chk172;
        protected System.Web.UI.WebControls.Label lbl173;
        protected System.Web.UI.WebControls.CheckBoxList chk173;
        protected System.Web.UI.WebControls.Label lbl174;
        protected System.Web.UI.WebControls.CheckBoxList chk174;
        protected System.Web.UI.WebControls.Label lbl175;
        protected System.Web.UI.WebControls.CheckBoxList chk175;
        protected System.Web.UI.WebControls.Label lbl176;
        protected System.Web.UI.WebControls.CheckBoxList chk176;
        protected System.Web.UI.WebControls.Label lbl177;
        protected System.Web.UI.WebControls.CheckBoxList chk177;
        protected System.Web.UI.WebControls.Label Label121;
        protected System.Web.UI.WebControls.Label Label122;
        protected System.Web.UI.WebControls.Label Label123;
        protected System.Web.UI.WebControls.Label Label124;
        protected System.Web.UI.WebControls.Label Label125;
        protected System.Web.UI.WebControls.Label Label126;
        protected System.Web.UI.WebControls.Label Label127;
        protected System.Web.UI.WebControls.Label lbl181;
        protected System.Web.UI.WebControls.CheckBoxList chk181;
        protected System.Web.UI.WebControls.Label lbl182;
        protected System.Web.UI.WebControls.CheckBoxList chk182;
        protected System.Web.UI.WebControls.Label lbl183;
        protected System.Web.UI.WebControls.CheckBoxList chk183;
        protected System.Web.UI.WebControls.Label lbl184;
        protected System.Web.UI.WebControls.CheckBoxList chk184;
        protected System.Web.UI.WebControls.Label lbl185;
        protected System.Web.UI.WebControls.CheckBoxList chk185;
        protected System.Web.UI.WebControls.Label lbl186;
        protected System.Web.UI.WebControls.CheckBoxList chk186;
        protected System.Web.UI.WebControls.Label lbl187;
        protected System.Web.UI.WebControls.CheckBoxList chk187;
        protected System.Web.UI.WebControls.Label Label128;
        protected System.Web.UI.WebControls.Label Label129;
        protected System.Web.UI.WebControls.Label Label130;
        protected System.Web.UI.WebControls.Label Label131;
        protected System.Web.UI.WebControls.Label Label132;
        protected System.Web.UI.WebControls.Label Label133;
        protected System.Web.UI.WebControls.Label Label134;
        protected System.Web.UI.WebControls.Label lbl191;
        protected System.Web.UI.WebControls.CheckBoxList chk191;
        protected System.Web.UI.WebControls.Label lbl192;
        protected System.Web.UI.WebControls.CheckBoxList chk192;
        protected System.Web.UI.WebControls.Label lbl193;
        protected System.Web.UI.WebControls.CheckBoxList chk193;
        protected System.Web.UI.WebControls.Label lbl194;
        protected System.Web.UI.WebControls.CheckBoxList chk194;
        protected System.Web.UI.WebControls.Label lbl195;
        protected System.Web.UI.WebControls.CheckBoxList chk195;
        protected System.Web.UI.WebControls.Label lbl196;
        protected System.Web.UI.WebControls.CheckBoxList chk196;
        protected System.Web.UI.WebControls.Label lbl197;
        protected System.Web.UI.WebControls.CheckBoxList chk197;
        protected System.Web.UI.WebControls.Label Label135;
        protected System.Web.UI.WebControls.Label Label136;
        protected System.Web.UI.WebControls.Label Label137;
        protected System.Web.UI.WebControls.Label Label138;
        protected System.Web.UI.WebControls.Label Label139;
        protected System.Web.UI.WebControls.Label Label140;
        protected System.Web.UI.WebControls.Label Label141;
        protected System.Web.UI.WebControls.Label lbl201;
        protected System.Web.UI.WebControls.CheckBoxList chk201;
        protected System.Web.UI.WebControls.Label lbl202;
        protected System.Web.UI.WebControls.CheckBoxList chk202;
        protected System.Web.UI.WebControls.Label lbl203;
        protected System.Web.UI.WebControls.CheckBoxList chk203;
        protected System.Web.UI.WebControls.Label lbl204;
        protected System.Web.UI.WebControls.CheckBoxList chk204;
        protected System.Web.UI.WebControls.Label lbl205;
        protected System.Web.UI.WebControls.CheckBoxList chk205;
        protected System.Web.UI.WebControls.Label lbl206;
        protected System.Web.UI.WebControls.CheckBoxList chk206;
        protected System.Web.UI.WebControls.Label lbl207;
        protected System.Web.UI.WebControls.CheckBoxList chk207;
        protected System.Web.UI.WebControls.Label Label142;
        protected System.Web.UI.WebControls.Label Label143;
        protected System.Web.UI.WebControls.Label Label144;
        protected System.Web.UI.WebControls.Label Label145;
        protected System.Web.UI.WebControls.Label Label146;
        protected System.Web.UI.WebControls.Label Label147;
        protected System.Web.UI.WebControls.Label Label148;
        protected System.Web.UI.WebControls.Label lbl211;
        protected System.Web.UI.WebControls.CheckBoxList chk211;
        protected System.Web.UI.WebControls.Label lbl212;
        protected System.Web.UI.WebControls.CheckBoxList chk212;
        protected System.Web.UI.WebControls.Label lbl213;
        protected System.Web.UI.WebControls.CheckBoxList chk213;
        protected System.Web.UI.WebControls.Label lbl214;
        protected System.Web.UI.WebControls.CheckBoxList chk214;
        protected System.Web.UI.WebControls.Label lbl215;
        protected System.Web.UI.WebControls.CheckBoxList chk215;
        protected System.Web.UI.WebControls.Label lbl216;
        protected System.Web.UI.WebControls.CheckBoxList chk216;
        protected System.Web.UI.WebControls.Label lbl217;
        protected System.Web.UI.WebControls.CheckBoxList chk217;
        protected System.Web.UI.WebControls.Label Label149;
        protected System.Web.UI.WebControls.Label Label150;
        protected System.Web.UI.WebControls.Label Label151;
        protected System.Web.UI.WebControls.Label Label152;
        protected System.Web.UI.WebControls.Label Label153;
        protected System.Web.UI.WebControls.Label Label154;
        protected System.Web.UI.WebControls.Label Label155;
        protected System.Web.UI.WebControls.Label lbl221;
        protected System.Web.UI.WebControls.CheckBoxList chk221;
        protected System.Web.UI.WebControls.Label lbl222;
        protected System.Web.UI.WebControls.CheckBoxList chk222;
        protected System.Web.UI.WebControls.Label lbl223;
        protected System.Web.UI.WebControls.CheckBoxList chk223;
        protected System.Web.UI.WebControls.Label lbl224;
        protected System.Web.UI.WebControls.CheckBoxList chk224;
        protected System.Web.UI.WebControls.Label lbl225;
        protected System.Web.UI.WebControls.CheckBoxList chk225;
        protected System.Web.UI.WebControls.Label lbl226;
        protected System.Web.UI.WebControls.CheckBoxList chk226;
        protected System.Web.UI.WebControls.Label lbl227;
        protected System.Web.UI.WebControls.CheckBoxList chk227;
        protected System.Web.UI.WebControls.Label Label156;
        protected System.Web.UI.WebControls.Label Label157;
        protected System.Web.UI.WebControls.Label Label158;
        protected System.Web.UI.WebControls.Label Label159;
        protected System.Web.UI.WebControls.Label Label160;
        protected System.Web.UI.WebControls.Label Label161;
        protected System.Web.UI.WebControls.Label Label162;
        protected System.Web.UI.WebControls.Label lbl231;
        protected System.Web.UI.WebControls.CheckBoxList chk231;
        protected System.Web.UI.WebControls.Label lbl232;
        protected System.Web.UI.WebControls.CheckBoxList chk232;
        protected System.Web.UI.WebControls.Label lbl233;
        protected System.Web.UI.WebControls.CheckBoxList chk233;
        protected System.Web.UI.WebControls.Label lbl234;
        protected System.Web.UI.WebControls.CheckBoxList chk234;
        protected System.Web.UI.WebControls.Label lbl235;
        protected System.Web.UI.WebControls.CheckBoxList chk235;
        protected System.Web.UI.WebControls.Label lbl236;
        protected System.Web.UI.WebControls.CheckBoxList chk236;
        protected System.Web.UI.WebControls.Label lbl237;
        protected System.Web.UI.WebControls.CheckBoxList chk237;
        protected System.Web.UI.WebControls.Label Label163;
        protected System.Web.UI.WebControls.Label Label164;
        protected System.Web.UI.WebControls.Label Label165;
        protected System.Web.UI.WebControls.Label Label166;
        protected System.Web.UI.WebControls.Label Label167;
        protected System.Web.UI.WebControls.Label Label168;
        protected System.Web.UI.WebControls.Label Label169;
        protected System.Web.UI.WebControls.Label lbl241;
        protected System.Web.UI.WebControls.CheckBoxList chk241;
        protected System.Web.UI.WebControls.Label lbl242;
        protected System.Web.UI.WebControls.CheckBoxList chk242;
        protected System.Web.UI.WebControls.Label lbl243;
        protected System.Web.UI.WebControls.CheckBoxList chk243;
        protected System.Web.UI.WebControls.Label lbl244;
        protected System.Web.UI.WebControls.CheckBoxList chk244;
        protected System.Web.UI.WebControls.Label lbl245;
        protected System.Web.UI.WebControls.CheckBoxList chk245;
        protected System.Web.UI.WebControls.Label lbl246;
        protected System.Web.UI.WebControls.CheckBoxList chk246;
        protected System.Web.UI.WebControls.Label lbl247;
        protected System.Web.UI.WebControls.CheckBoxList chk247;
        protected System.Web.UI.WebControls.Label Label170;
        protected System.Web.UI.WebControls.Label Label171;
        protected System.Web.UI.WebControls.Label Label172;
        protected System.Web.UI.WebControls.Label Label173;
        protected System.Web.UI.WebControls.Label Label174;
        protected System.Web.UI.WebControls.Label Label175;
        protected System.Web.UI.WebControls.Label Label176;
        protected System.Web.UI.WebControls.Label lbl251;
        protected System.Web.UI.WebControls.CheckBoxList chk251;
        protected System.Web.UI.WebControls.Label lbl252;
        protected System.Web.UI.WebControls.CheckBoxList chk252;
        protected System.Web.UI.WebControls.Label lbl253;
        protected System.Web.UI.WebControls.CheckBoxList chk253;
        protected System.Web.UI.WebControls.Label lbl254;
        protected System.Web.UI.WebControls.CheckBoxList chk254;
        protected System.Web.UI.WebControls.Label lbl255;
        protected System.Web.UI.WebControls.CheckBoxList chk255;
        protected System.Web.UI.WebControls.Label lbl256;
        protected System.Web.UI.WebControls.CheckBoxList chk256;
        protected System.Web.UI.WebControls.Label lbl257;
        protected System.Web.UI.WebControls.CheckBoxList chk257;
        protected System.Web.UI.WebControls.Label Label177;
        protected System.Web.UI.WebControls.Label Label178;
        protected System.Web.UI.WebControls.Label Label179;
        protected System.Web.UI.WebControls.Label Label180;
        protected System.Web.UI.WebControls.Label Label181;
        protected System.Web.UI.WebControls.Label Label182;
        protected System.Web.UI.WebControls.Label Label183;
        protected System.Web.UI.WebControls.Label lbl261;
        protected System.Web.UI.WebControls.CheckBoxList chk261;
        protected System.Web.UI.WebControls.Label lbl262;
        protected System.Web.UI.WebControls.CheckBoxList chk262;
        protected System.Web.UI.WebControls.Label lbl263;
        protected System.Web.UI.WebControls.CheckBoxList chk263;
        protected System.Web.UI.WebControls.Label lbl264;
        protected System.Web.UI.WebControls.CheckBoxList chk264;
        protected System.Web.UI.WebControls.Label lbl265;
        protected System.Web.UI.WebControls.CheckBoxList chk265;
        protected System.Web.UI.WebControls.Label lbl266;
        protected System.Web.UI.WebControls.CheckBoxList chk266;
        protected System.Web.UI.WebControls.Label lbl267;
        protected System.Web.UI.WebControls.CheckBoxList chk267;
        protected System.Web.UI.HtmlControls.HtmlTable WeekTable2;
        protected System.Web.UI.HtmlControls.HtmlTable WeekTable3;
        protected System.Web.UI.HtmlControls.HtmlTable WeekTable4;
        protected System.Web.UI.HtmlControls.HtmlTable WeekTable5;
        protected System.Web.UI.HtmlControls.HtmlTable WeekTable6;
        protected System.Web.UI.HtmlControls.HtmlTable WeekTable7;
        protected System.Web.UI.HtmlControls.HtmlTable WeekTable8;
        protected System.Web.UI.HtmlControls.HtmlTable WeekTable9;
        protected System.Web.UI.HtmlControls.HtmlTable WeekTable10;
        protected System.Web.UI.HtmlControls.HtmlTable WeekTable11;
        protected System.Web.UI.HtmlControls.HtmlTable WeekTable12;
        protected System.Web.UI.HtmlControls.HtmlTable WeekTable13;
        protected System.Web.UI.HtmlControls.HtmlTable WeekTable14;
        protected System.Web.UI.HtmlControls.HtmlTable WeekTable15;
        protected System.Web.UI.HtmlControls.HtmlTable WeekTable16;
        protected System.Web.UI.HtmlControls.HtmlTable WeekTable17;
        protected System.Web.UI.HtmlControls.HtmlTable WeekTable18;
        protected System.Web.UI.HtmlControls.HtmlTable WeekTable19;
        protected System.Web.UI.HtmlControls.HtmlTable WeekTable20;
        protected System.Web.UI.HtmlControls.HtmlTable WeekTable21;
        protected System.Web.UI.HtmlControls.HtmlTable WeekTable22;
        protected System.Web.UI.HtmlControls.HtmlTable WeekTable23;
        protected System.Web.UI.HtmlControls.HtmlTable WeekTable24;
        protected System.Web.UI.HtmlControls.HtmlTable WeekTable25;
        protected System.Web.UI.HtmlControls.HtmlTable WeekTable26;
        protected System.Web.UI.WebControls.Button Button1;
        protected System.Web.UI.WebControls.Button Button2;
        protected System.Web.UI.WebControls.Button Button3;
        protected System.Web.UI.WebControls.DataGrid dgDataXs1;
        protected System.Web.UI.WebControls.LinkButton Linkbutton11;
        protected System.Web.UI.HtmlControls.HtmlTable tblchoskxs;
        protected System.Web.UI.WebControls.ImageButton Imagebutton4;
        protected System.Web.UI.HtmlControls.HtmlTable StudentListPanelTable;
        protected System.Web.UI.WebControls.DropDownList drpxslb;
        protected System.Web.UI.WebControls.ImageButton btnSearch;
        protected System.Web.UI.WebControls.CheckBox chkzlxwkxs;
        protected System.Web.UI.WebControls.Label lblbxrs;
        protected System.Web.UI.WebControls.Label lblxxrs;
        /// <summary>
        /// Manually arranged student list. The save writes its entries with lb '0', and each item
        /// value is a student number. It is the only list checked for student time clashes.
        /// </summary>
        protected System.Web.UI.WebControls.CheckBoxList chklistrgap;
        /// <summary>
        /// Online-selection student list. The save writes its entries with lb '1'. Its selected
        /// items are removed by Linkbutton13.
        /// </summary>
        protected System.Web.UI.WebControls.CheckBoxList chklistwsxk;
        protected System.Web.UI.WebControls.LinkButton Linkbutton13;
        protected System.Web.UI.WebControls.LinkButton Linkbutton12;
        protected System.Web.UI.WebControls.DropDownList DropDownList1;
        /// <summary>
        /// Start week of the copy range. Its selected index is the week number minus one, which the
        /// copy loops compare against.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList StartWeekDropDown;
        /// <summary>
        /// End week of the copy range. Its item count equals the number of term weeks, and
        /// Page_Load and the save use that count as the upper bound when walking week rows.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList EndWeekDropDown;
        protected System.Web.UI.WebControls.TextBox txtsksjms;
        protected System.Web.UI.WebControls.LinkButton Linkbutton14;
        protected System.Web.UI.WebControls.LinkButton Linkbutton15;
        protected System.Web.UI.WebControls.DropDownList droyx;
        protected System.Web.UI.WebControls.Label TeachingMethodLabel;
        protected System.Web.UI.WebControls.DropDownList txtYXSH;
        protected System.Web.UI.WebControls.DropDownList droxxxq;
        protected System.Web.UI.WebControls.TextBox SearchStartNoTextBox;
        protected System.Web.UI.WebControls.TextBox SearchEndNoTextBox;
        protected System.Web.UI.WebControls.TextBox RangeStartNoTextBox;
        /// <summary>
        /// Upper bound of the student number range that btnxz selects, paired with
        /// RangeStartNoTextBox as the lower bound.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtexh;
        protected System.Web.UI.WebControls.Button btnxz;
        protected System.Web.UI.WebControls.RadioButton rdojqb;
        protected System.Web.UI.WebControls.Button btnhkxs;
        protected System.Web.UI.WebControls.TextBox txthkxsxh;
        protected System.Web.UI.WebControls.Button btncxxs;
        protected System.Web.UI.WebControls.TextBox txtcxxsxh;
        protected System.Web.UI.WebControls.Button btnxh;
        protected System.Web.UI.WebControls.TextBox BatchEndNoTextBox;
        protected System.Web.UI.WebControls.TextBox BatchStartNoTextBox;
        protected System.Web.UI.WebControls.RadioButton PublicTeacherRadio;
        protected System.Web.UI.WebControls.RadioButton OwnCollegeRadio;
        /// <summary>
        /// When checked, the student searches read from xj_jxsjbxx with a shorter filter set
        /// instead of from xj.
        /// </summary>
        protected System.Web.UI.WebControls.CheckBox chkjxs;
        protected System.Web.UI.WebControls.LinkButton btnClose;
        /// <summary>
        /// When checked, the save runs the room, lead-teacher and student clash queries before
        /// committing.
        /// </summary>
        protected System.Web.UI.WebControls.CheckBox chksfyz;
        protected System.Web.UI.WebControls.TextBox txtbjsm;
        protected System.Web.UI.WebControls.DropDownList drpzy;
        protected System.Web.UI.WebControls.DropDownList drpyx;
        protected System.Web.UI.WebControls.DropDownList drpxxdd;
        /// <summary>
        /// Lists classes of the selected term with yx '999'. A chosen entry restricts the student
        /// search to members of that class.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList drpypbj;
        protected System.Web.UI.WebControls.DropDownList drpxxfs;
        protected System.Web.UI.WebControls.CheckBox chkpyjhtj;
        protected System.Web.UI.WebControls.DropDownList drpzyxwbjnj;
        protected System.Web.UI.WebControls.DropDownList drpzyxwbj;
        /// <summary>
        /// Grade picker. BindDrop binds it with BindDrop(false), and its njValue adds a grade
        /// filter to the xj student search.
        /// </summary>
        protected SearchNj SearchNj1;
		
		#region  Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit, so every handler, including Page_Load on
		/// the Load event, is attached before the page starts raising events. A handler with no
		/// wiring line in InitializeComponent is never called.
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
			this.rblYf.SelectedIndexChanged += new System.EventHandler(this.rblYf_SelectedIndexChanged);
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Button2.Click += new System.EventHandler(this.Button2_Click);
			this.Button3.Click += new System.EventHandler(this.Button3_Click);
			this.Linkbutton11.Click += new System.EventHandler(this.Linkbutton11_Click);
			this.Linkbutton12.Click += new System.EventHandler(this.Linkbutton12_Click);
			this.btnxz.Click += new System.EventHandler(this.btnxz_Click);
			this.btnxh.Click += new System.EventHandler(this.btnxh_Click);
			this.btncxxs.Click += new System.EventHandler(this.btncxxs_Click);
			this.btnhkxs.Click += new System.EventHandler(this.btnhkxs_Click);
			this.Linkbutton13.Click += new System.EventHandler(this.Linkbutton13_Click);
			this.ImageButton1.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton1_Click);
			this.Linkbutton6.Click += new System.EventHandler(this.Linkbutton6_Click);
			this.OwnCollegeRadio.CheckedChanged += new System.EventHandler(this.lblbyx_CheckedChanged);
			this.PublicTeacherRadio.CheckedChanged += new System.EventHandler(this.lblggjs_CheckedChanged);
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
			this.dgDataXs1.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgDataXs1_PageIndexChanged);
			this.dgDataXs1.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgDataXs1_SortCommand);
			this.dgDataXs1.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgDataXs1_UpdateCommand);
			this.Linkbutton14.Click += new System.EventHandler(this.Linkbutton14_Click);
			this.Linkbutton15.Click += new System.EventHandler(this.Linkbutton15_Click);
			this.drpyx.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.drpzyxwbjnj.SelectedIndexChanged += new System.EventHandler(this.drpzyxwbjnj_SelectedIndexChanged);
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// 转义SQL字符串中的单引号
		/// </summary>
		private static string EscapeSql(string value)
		{
			// Doubles each single quote so a value can sit inside a quoted SQL literal; for
			// example, a'b becomes a''b, and null becomes an empty string. Only quotes are
			// changed, so the result must always be placed between single quotes, as the calls on
			// this page do.
			return value == null ? "" : value.Replace("'", "''");
		}

		/// <summary>
		/// Runs on every request. Every visibility reset below happens before any postback handler
		/// fires, so a panel or week table is shown only if a handler in the same request sets it
		/// visible. Data loading happens only on the first, non-postback request.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{			
			CoursePanelTable.Visible=false;
			RecruitPanelTable.Visible=false;
			TeacherPanelTable.Visible =false;
			// Looks up the tables named week1 to week26 and casts them to HtmlTable. Each ID must
			// resolve to a control, or the Visible assignment throws a NullReferenceException on
			// every request.
			for (int i=1;i<27;i++)
			{
				HtmlTable week1_1 =(HtmlTable)this.Page.FindControl("week" + i);
				week1_1.Visible=false;
			}
			if(!Page.IsPostBack)
			{
				// BindDrop must run first, because it selects the term, builds the calendar
				// checklists that the slot restore below reads, and fills the department list that
				// SetDrpValue selects from.
				BindDrop();	
				// The student results panel is hidden only on the first load. After that it keeps
				// whatever visibility the student handlers leave it with.
				StudentListPanelTable.Visible=false;			
                // Edit mode: an id value in the query string loads that class into the form.
                // Without an id, the form stays blank for a new class.
                if (ts.IsNull(Request.QueryString["id"], "").ToString() != "")
                {
                    ClassOfferingLogic b = new ClassOfferingLogic();
                    py_kkbjDetails details = b.GetDetails(ts.IsNull(Request.QueryString["id"], "").ToString());
                    //区分学年学期
                    for (int i = 0; i < droxxxq.Items.Count; i++)
                    {
                        if (droxxxq.Items[i].Selected)
                            droxxxq.Items[i].Selected = false;
                        if (droxxxq.Items[i].Value == details.termcode)
                            droxxxq.Items[i].Selected = true;
                    }
                    txtbjsm.Text = details.bz;
                    txtbjmc.Text = details.bjmc;
                    txtkcbh.Text = details.kcbh;
                    PageCtrl.SetDrpValue(txtYXSH, details.yx);
                    txtkcmc.Text = details.kcmc;
                    txtKCXF.Text = details.kcxf;
                    txtKCZXS.Text = details.kczxs;
                    txtzjjsbh.Text = details.zjjsbh;
                    // Looks up the lead teacher by code for the name. Then the room is looked up
                    // by code, and its DZ and SKRL values fill the room name and room capacity
                    // boxes.
                    PY_RKJSDetails ds3 = new InstructorLogic().GetDetails(details.zjjsbh);
                    txtzjjsxm.Text = ds3.JSXM;
                    txtfjjs.Text = details.fjjs;
                    txtjsbh.Text = details.jsbh;
                    PY_JSJBXXDetails ds1 = new TeacherInfoLogic().GetDetails(details.jsbh);
                    txtjsmc.Text = ds1.DZ;
                    txtjsrnrs.Text = ds1.SKRL;
                    // Teaching mode flag: only the stored value "1" checks the box. Any other
                    // value, including empty, leaves it unchecked.
                    if (details.kkfs == "1")
                        txtkkfs.Checked = true;
                    else
                        txtkkfs.Checked = false;
                    txtrnrs.Text = details.rnrs;
                    txtrnbxrs.Text = details.rnbxrs;
                    txtrnxxrs.Text = details.rnxxrs;
                    txtsksjms.Text = details.sksj;

                    // Restores the checked slots by running one query per period item per day. For
                    // example, 18 weeks with 7 days and 10 periods makes 1,260 round trips. Rows
                    // are matched by class id, the label's date text and the period id, which is
                    // the same triple the save inserts. Days outside the term have unbound lists
                    // and cost nothing.
                    for (int i = 1; i <= EndWeekDropDown.Items.Count; i++)
                    {
                        for (int j = 1; j <= 7; j++)
                        {
                            // The name joins the numbers as text: week 12, day 3 gives chk123.
                            // Because days are always a single digit, no two week/day pairs
                            // produce the same name.
                            CheckBoxList chk1 = (CheckBoxList)this.Page.FindControl("chk" + i + j);
                            Label lbl1 = (Label)this.Page.FindControl("lbl" + i + j);
                            if (chk1 != null && lbl1 != null)
                            {
                                for (int k = 0; k < chk1.Items.Count; k++)
                                {
                                    // The date compared is the label's yyyy-MM-dd text set by
                                    // BindYf. A slot saved under a different date text would not
                                    // re-check here.
                                    DataTable dt1 = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from py_kkbj_sj where bjid='" + EscapeSql(ts.IsNull(Request.QueryString["id"], "").ToString()) + "' and rq='" + EscapeSql(lbl1.Text) + "' and jcid='" + EscapeSql(chk1.Items[k].Value) + "'").Tables[0];
                                    if (dt1.Rows.Count > 0)
                                        chk1.Items[k].Selected = true;
                                }
                            }
                        }
                    }
                    // The union gives each manually arranged student a display value of number
                    // plus name. The name comes from xj_jxsjbxx when the number appears there, and
                    // from xj otherwise, so one row is returned per enrollment.
                    DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,
                        "select id,xh,bjid,lb,xksj,xm=(select xh+' '+xm from xj where xj.xh=a.xh) from py_kkbj_xkjg a where a.lb='0' and  a.bjid='" + EscapeSql(ts.IsNull(Request.QueryString["id"], "").ToString())
                        + "' and a.xh not in(select xh from xj_jxsjbxx) union select id,xh,bjid,lb,xksj,xm=(select xh+' '+xm from xj_jxsjbxx where xj_jxsjbxx.xh=a.xh) from py_kkbj_xkjg a where a.lb='0' and  a.bjid='" + EscapeSql(ts.IsNull(Request.QueryString["id"], "").ToString()) + "' and a.xh in(select xh from xj_jxsjbxx)").Tables[0];
                    chklistrgap.DataSource = dt.DefaultView;
                    chklistrgap.DataBind();
                    // The online list only takes names from xj, unlike the union used above for
                    // the manual list.
                    dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,
                        "select id,xh,bjid,lb,xksj,xm=(select xh+' '+xm from xj where xj.xh=a.xh) from py_kkbj_xkjg a where a.lb='1' and  a.bjid='" + EscapeSql(ts.IsNull(Request.QueryString["id"], "").ToString()) + "'").Tables[0];
                    chklistwsxk.DataSource = dt.DefaultView;
                    chklistwsxk.DataBind();

                    // Label2 holds the total of both lists, and the two labels below hold each
                    // list's own count. Every list-changing handler repeats this same recount.
                    int i1 = chklistrgap.Items.Count + chklistwsxk.Items.Count;
                    Label2.Text = i1.ToString();
                    lblbxrs.Text = chklistrgap.Items.Count.ToString();
                    lblxxrs.Text = chklistwsxk.Items.Count.ToString();
                    // Maps the stored teaching mode code to its name. A missing row leaves the
                    // label empty, while a database NULL would fail the string cast.
                    TeachingMethodLabel.Text = (string)SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select skfs from dm_skfs where skfsm='" + EscapeSql(details.kkfs) + "'");

                }
			}
		
		}
		#region 保存班级
		/// <summary>
		/// 保存班级资料、学生名单和上课时间
		/// </summary>
		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			// Checks run in this order: course, room, then capacity. The first failure shows a
			// message and returns before any database work.
			if (txtkcbh.Text.Trim() == "")
			{
				PageCtrl.ShowMessage(this, "请选择课程！");
				return;
			}
			if (txtjsbh.Text.Trim() == "")
			{
				PageCtrl.ShowMessage(this, "请选择上课教室!");
				return;
			}
			if (txtrnrs.Text.Trim() == "")
			{
				PageCtrl.ShowMessage(this, "请输入容纳人数!");
				return;
			}
			// Both sub-capacities are overwritten with the total capacity on every save, replacing
			// whatever values were loaded.
			txtrnbxrs.Text = txtrnrs.Text;
			txtrnxxrs.Text = txtrnrs.Text;
			// An empty total counts as 0. For example, 45 listed students against a capacity of 40
			// stops the save. A non-numeric capacity makes int.Parse throw here, before the
			// transaction is opened.
			if (int.Parse(ts.IsStringEmpty(Label2.Text, "0")) > int.Parse(txtrnrs.Text))
			{
				PageCtrl.ShowMessage(this, "人工安排和网上选课的人数已经超过了班级的容纳人数，请进行调整!");
				return;
			}
			ClassOfferingLogic classLogic = new ClassOfferingLogic();
			ClassEnrollmentLogic enrollLogic = new ClassEnrollmentLogic();
			// A new class has no id, so "0" is passed to get a details object to fill. Add later
			// assigns the real id.
			py_kkbjDetails details = classLogic.GetDetails(ts.IsNull(Request.QueryString["id"], "0").ToString());
			details.termcode = droxxxq.SelectedValue;
			details.bjmc = txtbjmc.Text;
			details.kcbh = txtkcbh.Text;
			details.yx = txtYXSH.SelectedValue;
			details.kcmc = txtkcmc.Text;
			details.kccs = "1";
			details.kcxf = txtKCXF.Text;
			details.kczxs = txtKCZXS.Text;
			details.zjjsbh = txtzjjsbh.Text;
			details.fjjs = txtfjjs.Text;
			details.jsbh = txtjsbh.Text;
			details.kkfs = txtkkfs.Checked ? "1" : "0";
			details.rnrs = txtrnrs.Text;
			details.rnbxrs = txtrnbxrs.Text;
			details.rnxxrs = txtrnxxrs.Text;
			details.xkrs = Label2.Text;
			details.sksj = txtsksjms.Text;
			details.bz = txtbjsm.Text;
			py_kkbj_xkjgDetails enroll;
			// One connection and transaction are used for every write below. The finally block
			// closes the connection whether the save commits or rolls back.
			SqlConnection conn = new SqlConnection(DbConfig.GetSetting());
			conn.Open();
			SqlTransaction trans = conn.BeginTransaction();
			try
			{
				// With no query id, Add returns the new key, which is stored in details.id. Every
				// later insert, delete and clash query keys on details.id, so this step must come
				// first.
				if (ts.IsNull(Request.QueryString["id"], "").ToString() == "")
					details.id = classLogic.Add(details, trans);
				else
					classLogic.Update(details, trans);
				// Editing replaces the whole student list, so existing enrollment rows are deleted
				// before both lists are re-inserted. A new class has none to delete.
				if (ts.IsNull(Request.QueryString["id"], "").ToString() != "")
					SqlData.ExecuteNonQuery(trans, CommandType.Text, "delete py_kkbj_xkjg where bjid='" + EscapeSql(details.id) + "'");
				#region 保存学生名单
				// Every listed student is re-inserted with today's date as xksj. Each save
				// therefore re-stamps the enrollment date of the whole list.
				for (int i = 0; i < chklistrgap.Items.Count; i++)
				{
					enroll = new py_kkbj_xkjgDetails();
					enroll.xh = chklistrgap.Items[i].Value;
					enroll.bjid = details.id;
					enroll.lb = "0";
					enroll.xksj = DateTime.Now.ToString("yyyy-MM-dd");
					enrollLogic.Add(enroll, trans);
				}
				for (int i = 0; i < chklistwsxk.Items.Count; i++)
				{
					enroll = new py_kkbj_xkjgDetails();
					enroll.xh = chklistwsxk.Items[i].Value;
					enroll.bjid = details.id;
					enroll.lb = "1";
					enroll.xksj = DateTime.Now.ToString("yyyy-MM-dd");
					enrollLogic.Add(enroll, trans);
				}
				#endregion
				#region 同步同名班级的学生名单
				// Finds other classes of the same course and term whose name equals this class's
				// name as just written inside the transaction, excluding this class itself.
				string strSql = "select count(id) from py_kkbj where kcbh='" + EscapeSql(txtkcbh.Text) + "' and termcode='" + EscapeSql(droxxxq.SelectedValue) + "'  and bjmc in(select bjmc from py_kkbj where id='" + EscapeSql(details.id) + "') and id<>'" + EscapeSql(details.id) + "'";
				if (SqlData.ExecuteScalar(trans, CommandType.Text, strSql).ToString() != "0")
				{
					strSql = "select id from py_kkbj where kcbh='" + EscapeSql(txtkcbh.Text) + "' and termcode='" + EscapeSql(droxxxq.SelectedValue) + "' and bjmc in(select bjmc from py_kkbj where id='" + EscapeSql(details.id) + "') and id<>'" + EscapeSql(details.id) + "'";
					DataTable dtSame = SqlData.ExecuteDataset(trans, CommandType.Text, strSql).Tables[0];
					// For each sibling, its enrollment rows are replaced with copies of both lists
					// and its xkrs is set to this class's total. For example, two classes both
					// named A for one course and term end up with identical lists after either one
					// is saved.
					for (int i = 0; i < dtSame.Rows.Count; i++)
					{
						string bjid = dtSame.Rows[i]["id"].ToString();
						SqlData.ExecuteNonQuery(trans, CommandType.Text, "delete py_kkbj_xkjg where bjid='" + EscapeSql(bjid) + "'");
						for (int k = 0; k < chklistrgap.Items.Count; k++)
						{
							enroll = new py_kkbj_xkjgDetails();
							enroll.xh = chklistrgap.Items[k].Value;
							enroll.bjid = bjid;
							enroll.lb = "0";
							enroll.xksj = DateTime.Now.ToString("yyyy-MM-dd");
							enrollLogic.Add(enroll, trans);
						}
						for (int k = 0; k < chklistwsxk.Items.Count; k++)
						{
							enroll = new py_kkbj_xkjgDetails();
							enroll.xh = chklistwsxk.Items[k].Value;
							enroll.bjid = bjid;
							enroll.lb = "1";
							enroll.xksj = DateTime.Now.ToString("yyyy-MM-dd");
							enrollLogic.Add(enroll, trans);
						}
						SqlData.ExecuteNonQuery(trans, CommandType.Text, "update py_kkbj set xkrs='" + EscapeSql(Label2.Text) + "' where id='" + EscapeSql(bjid) + "'");
					}
				}
				#endregion
				#region 保存上课时间
				// Slots are rewritten in full: the old rows are deleted and only the currently
				// checked items are inserted again.
				if (ts.IsNull(Request.QueryString["id"], "").ToString() != "")
					SqlData.ExecuteNonQuery(trans, CommandType.Text, "delete py_kkbj_sj where bjid='" + EscapeSql(details.id) + "'");
				for (int i = 1; i <= EndWeekDropDown.Items.Count; i++)
				{
					for (int j = 1; j <= 7; j++)
					{
						CheckBoxList chk1 = (CheckBoxList)this.Page.FindControl("chk" + i + j);
						Label lbl1 = (Label)this.Page.FindControl("lbl" + i + j);
						if (chk1 != null && lbl1 != null)
						{
							for (int k = 0; k < chk1.Items.Count; k++)
							{
								// Inserts by column position: class id, the day label's date text,
								// the period id, and the period text.
								if (chk1.Items[k].Selected)
									SqlData.ExecuteNonQuery(trans, CommandType.Text, "insert into py_kkbj_sj values('" + EscapeSql(details.id) + "','" + EscapeSql(lbl1.Text) + "','" + EscapeSql(chk1.Items[k].Value) + "','" + EscapeSql(chk1.Items[k].Text) + "')");
							}
						}
					}
				}
				#endregion
				#region 冲突检测
				// The clash checks run inside the uncommitted transaction, so they see this
				// class's new slots. Throwing an exception sends control to the catch block, which
				// rolls back every write made above.
				if (chksfyz.Checked)
				{
					DataTable dt;
					string msg;
					//教室冲突
					strSql = "select top 10 a.*,b.jsbh from py_kkbj_sj a ";
					strSql += " join py_kkbj b on a.bjid=b.id ";
					strSql += " join py_kkbj c on b.jsbh=c.jsbh and b.termcode=c.termcode  ";
					strSql += " join py_kkbj_sj d on a.rq=d.rq and a.jcid=d.jcid ";
					strSql += " where c.id='" + EscapeSql(details.id) + "' and b.id<>'" + EscapeSql(details.id) + "' and d.bjid='" + EscapeSql(details.id) + "' and a.bjid<>'" + EscapeSql(details.id) + "'";
					dt = SqlData.ExecuteDataset(trans, CommandType.Text, strSql).Tables[0];
					msg = "";
					foreach (DataRow dr in dt.Rows)
						msg += DateTime.Parse(dr["rq"].ToString()).ToString("yyyy年MM月dd日") + " " + dr["jcmc"].ToString() + "教室冲突!\\n\\r";
					if (msg != "")
					{
						// Clears the schedule description before throwing. The rollback undoes the
						// database writes, but this text box change is kept in the page.
						txtsksjms.Text = "";
						throw new Exception(msg);
					}
					//任课教师冲突
					strSql = "select top 10 a.*,b.zjjsbh from py_kkbj_sj a ";
					strSql += " join py_kkbj b on a.bjid=b.id ";
					strSql += " join py_kkbj c on b.zjjsbh=c.zjjsbh and b.termcode=c.termcode  ";
					strSql += " join py_kkbj_sj d on a.rq=d.rq and a.jcid=d.jcid ";
					strSql += " where c.id='" + EscapeSql(details.id) + "' and b.id<>'" + EscapeSql(details.id) + "' and d.bjid='" + EscapeSql(details.id) + "' and a.bjid<>'" + EscapeSql(details.id) + "'";
					dt = SqlData.ExecuteDataset(trans, CommandType.Text, strSql).Tables[0];
					msg = "";
					foreach (DataRow dr in dt.Rows)
						msg += DateTime.Parse(dr["rq"].ToString()).ToString("yyyy年MM月dd日") + " " + dr["jcmc"].ToString() + "任课教师冲突!\\n\\r";
					if (msg != "")
					{
						txtsksjms.Text = "";
						throw new Exception(msg);
					}
					//学生上课时间冲突
					msg = "";
					// Runs one query per manually arranged student. The online list is not
					// checked.
					for (int i = 0; i < chklistrgap.Items.Count; i++)
					{
						strSql = " select kcbh,";
						strSql += " kcmc=(select kcmc from py_kc where a.kcbh=py_kc.kcbh)";
						strSql += " from py_kkbj a";
						strSql += " where id in (";
						strSql += " select distinct bjid from py_kkbj_sj ";
						strSql += " where bjid in(";
						strSql += " select b.id bjid from py_kkbj_xkjg a left join py_kkbj b on a.bjid=b.id";
						strSql += " where a.xh='" + EscapeSql(chklistrgap.Items[i].Value) + "' and b.termcode=(select termcode from PY_tabTerm where currentxq=1)";
						// Style 112 turns the date into yyyymmdd text, and appending the period id
						// gives one key per date and period. Keys that occur more than once among
						// the slots of the student's current-term classes plus this class are
						// clashes. The outer query returns every such class, so this class's own
						// course can also be named.
						strSql += " ) and convert(varchar(12),rq,112)+cast (jcid as varchar(2)) in";
						strSql += " (select convert(varchar(12),rq,112)+cast (jcid as varchar(2)) from py_kkbj_sj where ";
						strSql += " bjid in (";
						strSql += " select b.id bjid from py_kkbj_xkjg a left join py_kkbj b on a.bjid=b.id ";
						strSql += " where a.xh='" + EscapeSql(chklistrgap.Items[i].Value) + "' and b.termcode=(select termcode from PY_tabTerm where currentxq=1 )) or bjid='" + EscapeSql(details.id) + "'";
						strSql += " group by rq,jcid having count(*)>1)";
						strSql += " )";
						dt = SqlData.ExecuteDataset(trans, CommandType.Text, strSql).Tables[0];
						foreach (DataRow dr in dt.Rows)
							msg += "学号为：" + chklistrgap.Items[i].Value + "的学生上课时间与" + dr["kcmc"].ToString() + "冲突\\n\\r";
					}
					// Throws only after every student has been checked, so a single message lists
					// every clash found.
					if (msg != "")
						throw new Exception(msg);
				}
				#endregion
				trans.Commit();
				// The session flag is set to "0" on both ways out of the page: a successful save
				// and btnClose.
				Session["pk_fxlskz"] = "0";
				Response.Redirect("ClassScheduleListPage.aspx", false);	// true would end the request inside the try: its catch rolls the committed transaction back
			}
			catch (Exception ex)
			{
				// Any exception from the Add/Update call onward, including a clash message, undoes
				// the class record, enrollments, sibling updates and slots together.
				trans.Rollback();
				PageCtrl.ShowMessage(this, "保存出错!\\n\\r " + ex.Message);
			}
			finally
			{
				conn.Close();
			}
		}
		#endregion
		#region 新增班级
		/// <summary>
		/// Fills each lookup list on the first request. The order matters: the term must be
		/// selected before BindYf and BindDropYpbj read it, BindDropYx before BindDropZy reads
		/// drpyx, and BindDropbjnj before BindDropbj reads the grade.
		/// </summary>
		private void BindDrop()
		{
			//学年学期
			this.droxxxq.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select termcode,termname from py_tabterm");
			this.droxxxq.DataTextField="termname";
			this.droxxxq.DataValueField="termcode";
			this.droxxxq.DataBind();
			//设置当前状态
			for (int i = 0; i < droxxxq.Items.Count; i++)
				if (droxxxq.Items[i].Value == ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select termcode,termname from py_tabterm where currentxq='1'"), "").ToString())
					droxxxq.Items[i].Selected = true;
			// The term list cannot be changed on this page. The term is set only from the current
			// term, from Session["pk_xxxq"], or from the loaded class.
			droxxxq.Enabled = false;
            //课程院系
            if (Session["Gmis_LoginUserYx"].ToString() != "")
            {
                this.txtYXSH.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from py_xs ").Tables[0].DefaultView;
                txtYXSH.DataTextField = "xsmc";
                txtYXSH.DataValueField = "xsbh";
                txtYXSH.DataBind();
                //教师院系查询
                this.droyx.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from py_xs ").Tables[0].DefaultView;
                droyx.DataTextField = "xsmc";
                droyx.DataValueField = "xsbh";
                droyx.DataBind();
            }
            else
            {
                this.txtYXSH.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from py_xs order by xsbh").Tables[0].DefaultView;
                txtYXSH.DataTextField = "xsmc";
                txtYXSH.DataValueField = "xsbh";
                txtYXSH.DataBind();
                //教师院系查询
                this.droyx.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from py_xs order by xsbh").Tables[0].DefaultView;
                droyx.DataTextField = "xsmc";
                droyx.DataValueField = "xsbh";
                droyx.DataBind();
            }

            if (Session["Gmis_LoginUserYx"].ToString() == "")
            {
                txtYXSH.Items.Insert(0, new ListItem("--请选择--", ""));
                droyx.Items.Insert(0, new ListItem("--请选择--", ""));
            }
            // A term kept in Session["pk_xxxq"] replaces the current-term selection. This happens
            // before BindYf, so the calendar follows the session's term.
            if (ts.IsNull(Session["pk_xxxq"], "").ToString() != "")
            {
                //区分学年学期
                for (int i = 0; i < droxxxq.Items.Count; i++)
                {
                    if (droxxxq.Items[i].Selected)
                        droxxxq.Items[i].Selected = false;
                    if (droxxxq.Items[i].Value == Session["pk_xxxq"].ToString())
                        droxxxq.Items[i].Selected = true;
                }
            }
			// BindYf builds the week calendar for the term selected just above. It must run before
			// anything reads week or slot controls.
			BindYf();
            BindDropYx();
            BindDropZy();
            BindDropXxdd();
            BindDropYpbj();
            BindDropXxfs();
            SearchNj1.BindDrop(false);
            BindDropbjnj();
            BindDropbj();

            // Lists student categories with xsfl '20'. The placeholder valued "" means the student
            // search adds no category filter.
            DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from dm_xslb where xsfl='20'").Tables[0].DefaultView;
            this.drpxslb.DataSource = dv;
            this.drpxslb.DataTextField = "xslb";
            this.drpxslb.DataValueField = "xslbm";
            this.drpxslb.DataBind();
            drpxslb.Items.Insert(0, new ListItem("--请选择--", ""));
        }

        /// <summary>
        /// Binds the study-location filter. Its leading placeholder, valued "", adds no filter to
        /// the student search.
        /// </summary>
        public void BindDropXxdd()
        {
            drpxxdd.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from dm_xxdd").Tables[0].DefaultView;
            drpxxdd.DataTextField = "dmmc";
            drpxxdd.DataValueField = "dm";
            drpxxdd.DataBind();
            drpxxdd.Items.Insert(0, new ListItem("--请选择--", ""));
        }
        /// <summary>
        /// Lists classes of the selected term whose yx is '999'. Because it reads droxxxq, it must
        /// run after the term is chosen.
        /// </summary>
        public void BindDropYpbj()
        {
            drpypbj.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select [id],bjmc from py_kkbj where termcode='"+EscapeSql(droxxxq.SelectedValue)+"' and yx='999'").Tables[0].DefaultView;
            drpypbj.DataTextField = "bjmc";
            drpypbj.DataValueField = "id";
            drpypbj.DataBind();
            drpypbj.Items.Insert(0, new ListItem("--请选择--", ""));
        }
        /// <summary>
        /// Lists each distinct grade once, newest first, with '级' appended to the display text and
        /// the bare grade as the value.
        /// </summary>
        public void BindDropbjnj()
        {
            drpzyxwbjnj.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select distinct nj+'级' nj1,nj from xj_zyxwbjxx order by nj desc").Tables[0].DefaultView;
            drpzyxwbjnj.DataTextField = "nj1";
            drpzyxwbjnj.DataValueField = "nj";
            drpzyxwbjnj.DataBind();
            drpzyxwbjnj.Items.Insert(0, new ListItem("--请选择--", ""));
        }
        /// <summary>
        /// With no grade chosen the query has no WHERE clause, so every class is listed. Otherwise
        /// only the chosen grade's classes are listed.
        /// </summary>
        public void BindDropbj()
        {
            string sql = "select bjbh,bjmc from xj_zyxwbjxx";
            if (drpzyxwbjnj.SelectedValue!="")
                sql = sql + " where nj='" + EscapeSql(drpzyxwbjnj.SelectedValue) + "'";
            drpzyxwbj.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sql).Tables[0].DefaultView;
            drpzyxwbj.DataTextField = "bjmc";
            drpzyxwbj.DataValueField = "bjbh";
            drpzyxwbj.DataBind();
            drpzyxwbj.Items.Insert(0, new ListItem("--请选择--", ""));
        }
        /// <summary>
        /// Binds the study-mode filter list, again with an empty placeholder meaning no filter.
        /// </summary>
        public void BindDropXxfs()
        {
            drpxxfs.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from dm_xxfs").Tables[0].DefaultView;
            drpxxfs.DataTextField = "xxfs";
            drpxxfs.DataValueField = "xxfsm";
            drpxxfs.DataBind();
            drpxxfs.Items.Insert(0, new ListItem("--请选择--", ""));
        }
        /// <summary>
        /// 加载院系
        /// </summary>
        public void BindDropYx()
        {
            // yx is the parent code of the user's own department. For example, if the user's code
            // differs from its parent code, only the user's department is listed. If the two codes
            // are equal, every department under that parent is listed. An empty code lists all
            // departments plus a placeholder.
            string yx= ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select xwhbh from py_xs where xsbh='" + EscapeSql(Session["Gmis_LoginUserYx"].ToString()) + "'"), "").ToString();
            if (Session["Gmis_LoginUserYx"].ToString() != "")
            { 
                if (Session["Gmis_LoginUserYx"].ToString()!=yx)
                {
                    this.drpyx.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from py_xs where xsbh like '" + EscapeSql(Session["Gmis_LoginUserYx"].ToString()) + "' order by xsbh").Tables[0].DefaultView;
                    drpyx.DataTextField = "xsmc";
                    drpyx.DataValueField = "xsbh";
                    drpyx.DataBind();
                }
                else
                {
                    this.drpyx.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from py_xs where xsbh in (select xsbh from py_xs where xwhbh='" + EscapeSql(Session["Gmis_LoginUserYx"].ToString()) + "')").Tables[0].DefaultView;
                    drpyx.DataTextField = "xsmc";
                    drpyx.DataValueField = "xsbh";
                    drpyx.DataBind();
                }
            }
            else
            {
                this.drpyx.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from py_xs order by xsbh").Tables[0].DefaultView;
                drpyx.DataTextField = "xsmc";
                drpyx.DataValueField = "xsbh";
                drpyx.DataBind();
            }
            if (Session["Gmis_LoginUserYx"].ToString() == "")
            {
                drpyx.Items.Insert(0, new ListItem("--请选择--", ""));
            }
        }
        /// <summary>
        /// Lists majors mapped to the department chosen in drpyx with xslb '1'.
        /// drpyx_SelectedIndexChanged runs this again after a department change.
        /// </summary>
        private void BindDropZy()
        {
            drpzy.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select xwzydm as zydm,xwzymc as mc from xk_sbxwzy where xwzydm in (select zydm from py_xs_zy where xsbh='" + EscapeSql(drpyx.SelectedValue) + "' and xslb='1') order by zydm").Tables[0].DefaultView;
            drpzy.DataTextField = "mc";
            drpzy.DataValueField = "zydm";
            drpzy.DataBind();
            drpzy.Items.Insert(0, new ListItem("--请选择--", ""));
        }
		/// <summary>
		/// 按学期周次生成上课时间表
		/// </summary>
		private void BindYf()
		{			
			// Allocates 27 rows of 8 so weeks 1 to 26 and days 1 to 7 can be used directly as
			// indexes. A term longer than 26 weeks would index past the end of these arrays.
			SlotCheckLists=new CheckBoxList[27][];
			SlotDateLabels=new Label[27][];
			for (int i = 1; i <= 26 ; i++)
			{
				SlotCheckLists[i]=new CheckBoxList[8];
				SlotDateLabels[i]=new Label[8];
			}
			//绑定节次			
			DataView dv =SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select id,case when sjbz='1' then '上午' when sjbz='2' then '下午' when sjbz='3' then '晚上' end+mc mc from py_kcjc order by sjbz,sortid").Tables[0].DefaultView;
			//根据项目校历设置创建开课时间
			DataTable dt=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select begindate,enddate,datediff(week,begindate,enddate)+1 from py_tabterm where termcode='"+EscapeSql(droxxxq.SelectedValue)+"'").Tables[0];
			// Only rblYf is cleared before refilling. StartWeekDropDown and EndWeekDropDown
			// receive their items only here, on the first request.
			rblYf.Items.Clear();
			if(dt.Rows.Count>0)
			{
				DateTime dtbegin,dtend;
				dtbegin=DateTime.Parse(dt.Rows[0][0].ToString());//开始时间
                dtend = DateTime.Parse(dt.Rows[0][1].ToString());//结束时间
				int weeks=int.Parse(dt.Rows[0][2].ToString());//周数
				DateTime dt1;
                // GetCheckbox must fill the arrays before the date loop below writes into them.
                GetCheckbox();
				for (int i=1;i<=weeks;i++)
				{				
					ListItem li=new ListItem("第"+i+"周",i.ToString());
					rblYf.Items.Add(li);
					StartWeekDropDown.Items.Add(new ListItem(li.Text, li.Value));
					EndWeekDropDown.Items.Add(new ListItem(li.Text, li.Value));
				}			
				// Selects week 1 and the full range by default: the start week is the first week
				// and the end week is the last.
				rblYf.Items[0].Selected=true;
				StartWeekDropDown.Items[0].Selected=true;
				EndWeekDropDown.SelectedIndex=EndWeekDropDown.Items.Count-1;
				for (int i=1;i<=weeks;i++)
				{	
					int weekDay;
					// Converts the start date's weekday to 1 for Monday through 7 for Sunday.
					switch(dtbegin.DayOfWeek)
					{
						case DayOfWeek.Monday : weekDay = 1; break;
						case DayOfWeek.Tuesday : weekDay = 2; break;
						case DayOfWeek.Wednesday : weekDay  = 3; break;
						case DayOfWeek.Thursday : weekDay = 4; break;
						case DayOfWeek.Friday : weekDay = 5; break;										
						case DayOfWeek.Saturday : weekDay = 6; break;
						case DayOfWeek.Sunday : weekDay = 7; break;
						default : weekDay = 0; break;
					}
					// Gives the Monday of week i. For example, a term starting on a Wednesday
					// (weekDay 3) has week 1 begin two days before the start date, and week 2
					// begin five days after it.
					dt1=dtbegin.AddDays(7*(i-1)-weekDay+1); 
				
					for (int j=1;j<=7;j++)
					{
						DateTime day=dt1.AddDays(j-1);
						// Days before the start or after the end of the term keep an empty label
						// and an unbound list. The slot loops skip such days because they have no
						// items. A control missing for an in-term day would throw here.
						if(day>=dtbegin&&day<=dtend)
						{
							SlotDateLabels[i][j].Text=day.ToString("yyyy-MM-dd");
							SlotCheckLists[i][j].DataSource =dv;
							SlotCheckLists[i][j].DataBind();
							// Days falling on any of three fixed month-day values have their label
							// and periods drawn in red.
							if(day.ToString("MMdd")=="0501"||day.ToString("MMdd")=="1001"||day.ToString("MMdd")=="0101")
							{
								SlotDateLabels[i][j].ForeColor=System.Drawing.Color.Red;
								SlotCheckLists[i][j].ForeColor=System.Drawing.Color.Red;
							}
						}
					}
				}
			}
		}
        /// <summary>
        /// Resolves the controls lbl{week}{day} and chk{week}{day} for weeks 1 to 26 into the
        /// arrays. A name that does not resolve leaves a null entry.
        /// </summary>
        private void GetCheckbox()
        {
            for (int i = 1; i <= 26; i++)
            {
                for (int j = 1; j < 8; j++)
                {
                    SlotCheckLists[i][j] = (CheckBoxList)this.Page.FindControl("chk" + i + j);
                    SlotDateLabels[i][j] = (Label)this.Page.FindControl("lbl" + i + j);
                }
            }
        }
		#endregion		
		/// <summary>
		///  请选择课程
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void choosekc_Click(object sender, System.EventArgs e)
		{		
			// Shows the course picker and binds it with the page and sort values saved in session
			// from earlier visits.
			CoursePanelTable.Visible =true;
			BindDataKc();
		}
		#region 选择课程
		/// <summary>
		/// 选择课程
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void dgDatakc_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			CoursePanelTable.Visible =true;
			// Stores the new page in session, because BindDataKc reads the page index only from
			// session.
			Session["kcpage"] = e.NewPageIndex;			
			BindDataKc();
		}
		private void dgDatakc_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			CoursePanelTable.Visible =true;
			// Clicking the same column twice sorts it descending. For example, kcbh becomes kcbh
			// desc; a third click compares kcbh desc with kcbh, finds them different, and sorts
			// ascending again.
			if (ts.IsNull(Session["choosekcsort"], "").ToString() == e.SortExpression)
				Session["choosekcsort"] = e.SortExpression + " desc";
			else
				Session["choosekcsort"] = e.SortExpression;
			BindDataKc();
		}

		private void cmdSeachEmp_Click(object sender, System.EventArgs e)
		{
			CoursePanelTable.Visible =true;
			BindDataKc();
		}

		/// <summary>
		/// Lists courses of the department chosen in txtYXSH with pybj '1' whose kkjj is '2' or
		/// equals the term's xqjj. Each course must also be linked to a student category with xsfl
		/// '20'. The keyword matches the course code or name.
		/// </summary>
		private void BindDataKc()
		{
			string strSql = "select kcbh,kcmc,pybj, sj,kcxf,kczxs,kkjj,kkfs,jsbh,jsml,jsxm=(select jsxm from py_rkjs where jsbh=py_kc.jsbh)";
			strSql += " from py_kc where yxsh='"+EscapeSql(txtYXSH.SelectedValue)+"' and pybj='1' and (kkjj='2' or kkjj=(select xqjj from py_tabterm where termcode='"+EscapeSql(droxxxq.SelectedValue)+"')) ";
			strSql +=" and kcbh in(select distinct kcbh from py_kc_xslb where xslb in(select xslbm from dm_xslb where xsfl='20'))";
			//关键字
			if (txtSeachkc.Text != "")
			{
				strSql +=" and (kcbh like '%"+EscapeSql(txtSeachkc.Text)+"%' or kcmc like '%"+EscapeSql(txtSeachkc.Text)+"%') ";
			}
			strSql += " order by kcbh ";
			DataView myData=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strSql).Tables[0].DefaultView;
			// The saved page can be past the end of the new result, for example page 5 after a
			// keyword cuts the list to 3 pages. The DataGrid then throws on bind, and the catch
			// block rebinds on the last page.
			dgDatakc.CurrentPageIndex=int.Parse(ts.IsNull(Session["kcpage"],"0").ToString());
			myData.Sort=ts.IsNull(Session["choosekcsort"],"").ToString();    
			dgDatakc.PageSize=int.Parse(sPageSize);
			dgDatakc.DataSource=myData;
			try
			{
				dgDatakc.DataBind();
			}
			catch
			{
				dgDatakc.CurrentPageIndex=dgDatakc.PageCount-1;
				dgDatakc.DataBind();
			}
		}

		private void dgDatakc_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Reads the chosen row's cells by position, so the course grid must keep its column
			// order: code, name, credit, hours, mode, teacher code, teacher name, extra teachers,
			// then the sj flag.
			txtkcbh.Text=e.Item.Cells[0].Text;
			txtkcmc.Text=e.Item.Cells[1].Text;
            txtbjmc.Text = e.Item.Cells[1].Text;
			txtKCXF.Text=e.Item.Cells[2].Text;
			txtKCZXS.Text=e.Item.Cells[3].Text;
			txtskfs.Text=e.Item.Cells[4].Text;
            TeachingMethodLabel.Text = (string)SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select skfs from dm_skfs where skfsm='" + EscapeSql(e.Item.Cells[4].Text) + "'");
			// Empty grid cells render as &nbsp;, so that entity is removed before the value is
			// copied into a text box.
			txtzjjsbh.Text=e.Item.Cells[5].Text.Replace("&nbsp;","");
			txtzjjsxm.Text=e.Item.Cells[6].Text.Replace("&nbsp;","");
			txtfjjs.Text=e.Item.Cells[7].Text.Replace("&nbsp;","");
			txtsj.Text=(e.Item.Cells[8].Text=="1")?"是":"";
            CoursePanelTable.Visible = false;

            // Counts students whose plan lists this course with kclx '1' in the plan term matching
            // the student's current term. The count overwrites txtrnbxrs, although the save later
            // replaces that value with the capacity.
            txtrnbxrs.Text =ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select count(a.xh) from py_pyjh a join xj b on a.xh=b.xh where kcbh='" + EscapeSql(txtkcbh.Text) + "' and kclx='1' and a.xxxq=b.dqxq "),"").ToString();

            #region 带入后台已经取得用户
            DataTable dt1;
            // Reloads both lists from the database for the query id. Any unsaved additions or
            // removals made on the page are discarded when a course is picked.
            dt1 = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select id,xh,bjid,lb,xksj,xm=(select xh+' '+xm from xj where xj.xh=a.xh) from py_kkbj_xkjg a where a.lb='0' and  a.bjid='" + EscapeSql(ts.IsNull(Request.QueryString["id"], "").ToString()) + "'").Tables[0];
            chklistrgap.DataSource = dt1.DefaultView;
            chklistrgap.DataBind();
            dt1 = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select id,xh,bjid,lb,xksj,xm=(select xh+' '+xm from xj where xj.xh=a.xh) from py_kkbj_xkjg a where a.lb='1' and  a.bjid='" + EscapeSql(ts.IsNull(Request.QueryString["id"], "").ToString()) + "'").Tables[0];
            chklistwsxk.DataSource = dt1.DefaultView;
            chklistwsxk.DataBind();
            int i1 = chklistrgap.Items.Count + chklistwsxk.Items.Count;
            Label2.Text = i1.ToString();
            lblbxrs.Text = chklistrgap.Items.Count.ToString();
            lblxxrs.Text = chklistwsxk.Items.Count.ToString();
            #endregion
        }

		/// <summary>
		/// Closes the course picker without changing any fields.
		/// </summary>
		private void Imagebutton2_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			CoursePanelTable.Visible = false;
		}
		#endregion
        #region 教师列表
		/// <summary>
        /// 选择任课教师
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void LinkButton1_Click(object sender, System.EventArgs e)
		{
			// Shows the lead-teacher picker and binds it with the page and sort values saved in
			// session.
			RecruitPanelTable.Visible =true;
			BindDataRkjs();	
		}
		private void dgDatarkjs_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Copies the chosen teacher's code and name from the first two cells. The save stores
			// only the code, as zjjsbh.
			txtzjjsbh.Text=e.Item.Cells[0].Text;
			txtzjjsxm.Text=e.Item.Cells[1].Text;
			RecruitPanelTable.Visible =false;
		}

		private void dgDatarkjs_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			RecruitPanelTable.Visible =true;
			// Stores the new page in session, because BindDataRkjs reads the page index only from
			// session.
			Session["rkjspage"] = e.NewPageIndex;			
			BindDataRkjs();	
		}

		private void dgDatarkjs_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			RecruitPanelTable.Visible =true;
			// Toggles between ascending and descending when the same column is clicked again, as
			// in the course picker.
			if (ts.IsNull(Session["chooserkjssort"], "").ToString() == e.SortExpression)
				Session["chooserkjssort"] = e.SortExpression+ " desc";
			else
				Session["chooserkjssort"] = e.SortExpression;
			BindDataRkjs();	
		}

		/// <summary>
		/// Runs the teacher search again with the current keyword and department filter.
		/// </summary>
		private void Linkbutton4_Click(object sender, System.EventArgs e)
		{
			RecruitPanelTable.Visible =true;
			BindDataRkjs();	
		}

		private void BindDataRkjs()
		{
			string strSql = " select a.*,b.zyjszw";
			// *= is the legacy T-SQL left outer join, so teachers with no matching title row are
			// still listed. The filters below are appended after this join condition with AND.
			strSql += " from py_rkjs a,dm_zyjszw b where a.zcbm*=b.zyjszwm";
			if (txtsearchrkjs.Text != "")
			{
				strSql +=" and (jsbh like '%"+EscapeSql(txtsearchrkjs.Text)+"%' or jsxm like '%"+EscapeSql(txtsearchrkjs.Text)+"%') ";
			}
			// The empty placeholder value lists teachers from all departments.
			if (droyx.SelectedValue!="")
			{
                strSql += " and a.yxsh='" + EscapeSql(droyx.SelectedValue) + "'";
			}
			strSql += " order by jsbh ";
			DataView myData=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strSql).Tables[0].DefaultView;
			// As with the course grid, a saved page past the end of the new result falls back to
			// the last page in the catch block.
			dgDatarkjs.CurrentPageIndex=int.Parse(ts.IsNull(Session["rkjspage"],"0").ToString());
			myData.Sort=ts.IsNull(Session["chooserkjssort"],"").ToString();    
			dgDatarkjs.PageSize=int.Parse(sPageSize);
			dgDatarkjs.DataSource=myData;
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

		/// <summary>
		/// Closes the lead-teacher picker without changing any fields.
		/// </summary>
		private void Imagebutton3_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			RecruitPanelTable.Visible =false;
		}
		#endregion
		#region 教室列表
        /// <summary>
        /// 选择教室
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LinkButton2_Click(object sender, System.EventArgs e)
        {
            // Shows the room picker and binds it with the page and sort values saved in session.
            TeacherPanelTable.Visible = true;
            BindDataJs();
        }
        /// <summary>
        /// Lists rooms, with the keyword matching the room code or DZ. Each checked radio adds its
        /// own filter: OwnCollegeRadio limits rooms to the course's department, and
        /// PublicTeacherRadio limits them to yxsh '999'.
        /// </summary>
        private void BindDataJs()
        {
            string strSql = " select jslbh,jslxbm,yxsh,dz,skrl,ksrl,sb,sb,jslx=(select jslxmc from dm_jslx where jslxbm=py_jsjbxx.jslxbm) ";
            strSql += " from py_jsjbxx where 1=1  ";
            if (txtsearchjs.Text != "")
            {
                strSql += " and (jslbh like '%" + EscapeSql(txtsearchjs.Text) + "%' or dz like '%" + EscapeSql(txtsearchjs.Text) + "%') ";
            }
            if (OwnCollegeRadio.Checked)
            {
                strSql += " and yxsh='" + EscapeSql(txtYXSH.SelectedValue) + "'";
            }
            if (PublicTeacherRadio.Checked)
            {
                strSql += " and yxsh='999'";
            }
            strSql += " order by jslbh ";
            DataView myData = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strSql).Tables[0].DefaultView;
            // Same stale-page handling as the other picker grids: a failed bind is retried on the
            // last page.
            dgDataJs.CurrentPageIndex = int.Parse(ts.IsNull(Session["jspage"], "0").ToString());
            myData.Sort = ts.IsNull(Session["choosejssort"], "").ToString();
            dgDataJs.PageSize = int.Parse(sPageSize);
            dgDataJs.DataSource = myData;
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
            TeacherPanelTable.Visible = true;
            // Stores the new page in session, because BindDataJs reads the page index only from
            // session.
            Session["jspage"] = e.NewPageIndex;
            BindDataJs();
        }

        private void dgDataJs_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            TeacherPanelTable.Visible = true;
            // Toggles between ascending and descending when the same column is clicked again.
            if (ts.IsNull(Session["choosejssort"], "").ToString() == e.SortExpression)
                Session["choosejssort"] = e.SortExpression + " desc";
            else
                Session["choosejssort"] = e.SortExpression;
            BindDataJs();
        }

        private void dgDataJs_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            // Copies the room code, name, capacity and type by cell position. The capacity is also
            // copied into txtrnrs, the capacity the save validates against.
            txtjsbh.Text = e.Item.Cells[0].Text;
            txtjsmc.Text = e.Item.Cells[1].Text;
            txtjsrnrs.Text = e.Item.Cells[2].Text;
            txtrnrs.Text = txtjsrnrs.Text;
            txtjslx.Text = e.Item.Cells[3].Text;
            // Hides RecruitPanelTable. The room panel is hidden anyway on the next request,
            // because Page_Load resets it.
            RecruitPanelTable.Visible = false;
        }
        private void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Closes the room picker without changing any fields.
            TeacherPanelTable.Visible = false;
        }
        #endregion
        #region 日历操作
		/// <summary>
		/// Shows the table of the selected week and moves the start-week selection to that week.
		/// The copy buttons call this directly, so their range starts at the template week.
		/// </summary>
		private void rblYf_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			WeekSelectPanelTable.Visible=true;
			int index=rblYf.SelectedIndex+1;
			// Resolves week{n} by ID. The table must exist, or the Visible assignment throws.
			HtmlTable week1_1 =(HtmlTable)this.Page.FindControl("week" + index);
			for(int i=0;i<StartWeekDropDown.Items.Count;i++)
			{
				if (StartWeekDropDown.Items[i].Selected)
					StartWeekDropDown.Items[i].Selected =false; 
				if(rblYf.SelectedValue==StartWeekDropDown.Items[i].Value)
					StartWeekDropDown.Items[i].Selected =true; 
			}				
			week1_1.Visible =true;
		}
		/// <summary>
		/// 显示全部时间
		/// </summary>
		private void LinkButton8_Click(object sender, System.EventArgs e)
		{
			// Flips the current visibility of the week tools panel and shows the selected week's
			// table.
			WeekSelectPanelTable .Visible =!WeekSelectPanelTable.Visible;
			int index=rblYf.SelectedIndex+1;
			HtmlTable week1_1 =(HtmlTable)this.Page.FindControl("week" + index);
			week1_1.Visible =true;
		}
		/// <summary>
		/// 单周
		/// </summary>
		private void Button1_Click(object sender, System.EventArgs e)
		{
			// Odd weeks: the selected week is the template, and the weeks on its row are read
			// first to build the schedule description.
			int index=rblYf.SelectedIndex+1;
			#region 设置当前选项
			string sksj1="";//上课时间描述
			rblYf_SelectedIndexChanged(sender,e);
			string d,dw;
			CheckBoxList[] chkdw = new CheckBoxList[8];
			for(int j=1;j<8;j++)
			{
				d="";
				dw="";
				// The description lists, for each day of the template week that has periods, the
				// day name followed by the checked period texts joined by commas, with the
				// trailing comma removed.
				chkdw[j]=(CheckBoxList)this.Page.FindControl("chk"+index+j);
				if(chkdw[j]!=null&&chkdw[j].Items.Count>0)
				{				
					d=PageCtrl.GetWeekName(j);
					for(int k=0;k<chkdw[j].Items.Count;k++)
					{
						if(chkdw[j].Items[k].Selected)
							dw = dw + chkdw[j].Items[k].Text+ ",";					
					}
					if(dw!="")
						sksj1 = sksj1 + " " + d+"-" + dw.Substring(0,dw.Length-1);				
				}				
			}			
			#endregion
			#region 取消其它选项选择
			// Clears every week except the template. j runs from 0 to the week count inclusive,
			// and names that do not resolve are skipped by the null check.
			for(int j=0;j<=StartWeekDropDown.Items.Count;j++)
			{
				if(j!=rblYf.SelectedIndex+1)
				{
					for(int w=1;w<8;w++)
					{
						CheckBoxList chk1_1 = (CheckBoxList)this.Page.FindControl("chk" + j+w);
						if(chk1_1!=null)
							for(int z=0;z<chk1_1.Items.Count;z++)
							chk1_1.Items[z].Selected=false;
					}					
				}
			}
			#endregion
			#region 设置单周
			// j greater than the start index means week number j is at or after the start week.
			// For example, with template week 3 and end week 16, weeks 3, 5 through 15 receive the
			// template's checks item by item.
			for(int j=1;j<=EndWeekDropDown.SelectedIndex+1;j=j+2)
			{
				if (j>StartWeekDropDown.SelectedIndex)
				{	
							for(int z=1;z<8;z++)
							{
								CheckBoxList chk1_1 = (CheckBoxList)this.Page.FindControl("chk" + j+z);
								if (chk1_1!=null&&chkdw[z].Items.Count>0)
								{
									for(int k=0;k<chk1_1.Items.Count;k++)
										chk1_1.Items[k].Selected=chkdw[z].Items[k].Selected;
								}
							}
				}
			}
			#endregion
			#region 取消双周
			// Clears even weeks in the range. If the template is an even week, for example week 4,
			// it is cleared too, after its checks have been copied to weeks 5, 7 and so on.
			for(int j=2;j<=EndWeekDropDown.SelectedIndex+1;j=j+2)
			{
				if (j>StartWeekDropDown.SelectedIndex)
				{	
					for(int z=1;z<8;z++)
					{
						CheckBoxList chk1_1 = (CheckBoxList)this.Page.FindControl("chk" + j+z);
						if (chk1_1!=null)
						{
							for(int k=0;k<chk1_1.Items.Count;k++)
								chk1_1.Items[k].Selected=false;
						}
					}
				}
			}
			#endregion

			// Builds the description from the start week, the end week and the template days. For
			// example: 第3-16周;单周 followed by each day name and its periods.
			txtsksjms.Text="第"+StartWeekDropDown.SelectedValue +"-"+ EndWeekDropDown.SelectedValue+"周;单周" + sksj1;
		}

		/// <summary>
		/// Even weeks: the same steps as the odd-week button with the parities swapped. Even weeks
		/// in range copy the template, and odd weeks in range are cleared.
		/// </summary>
		private void Button2_Click(object sender, System.EventArgs e)
		{
			int index=rblYf.SelectedIndex+1;
			#region 设置当前选项
			string sksj1="";//上课时间描述
			rblYf_SelectedIndexChanged(sender,e);
			string d,dw;
			CheckBoxList[] chkdw = new CheckBoxList[8];
			for(int j=1;j<8;j++)
			{
				d="";
				dw="";
				chkdw[j]=(CheckBoxList)this.Page.FindControl("chk"+index+j);
				if(chkdw[j]!=null&&chkdw[j].Items.Count>0)
				{				
					d=PageCtrl.GetWeekName(j);
					for(int k=0;k<chkdw[j].Items.Count;k++)
					{
						if(chkdw[j].Items[k].Selected)
							dw = dw + chkdw[j].Items[k].Text+ ",";					
					}
					if(dw!="")
						sksj1 = sksj1 + " " + d+"-" + dw.Substring(0,dw.Length-1);				
				}				
			}			
			#endregion
			#region 取消其它选项选择
			// Clears every week except the template, skipping names that do not resolve.
			for(int j=0;j<=StartWeekDropDown.Items.Count;j++)
			{
				if(j!=rblYf.SelectedIndex+1)
				{
					for(int w=1;w<8;w++)
					{
						CheckBoxList chk1_1 = (CheckBoxList)this.Page.FindControl("chk" + j+w);
						if(chk1_1!=null)
							for(int z=0;z<chk1_1.Items.Count;z++)
							chk1_1.Items[z].Selected=false;
					}					
				}
			}
			#endregion
			#region 设置双周
			// For example, with template week 4 and end week 16, weeks 4, 6 through 16 receive the
			// template's checks.
			for(int j=2;j<=EndWeekDropDown.SelectedIndex+1;j=j+2)
			{
				if (j>StartWeekDropDown.SelectedIndex)
				{	
					for(int z=1;z<8;z++)
					{
						CheckBoxList chk1_1 = (CheckBoxList)this.Page.FindControl("chk" + j+z);
						if (chk1_1!=null&&chkdw[z].Items.Count>0)
						{
							for(int k=0;k<chk1_1.Items.Count;k++)
								chk1_1.Items[k].Selected=chkdw[z].Items[k].Selected;
						}
					}
				}
			}
			#endregion
			#region 取消单周
			// Clears odd weeks at or after the start week. Odd weeks before it were already
			// cleared by the other-week loop.
			for(int j=1;j<=EndWeekDropDown.SelectedIndex+1;j=j+2)
			{
				if (j>StartWeekDropDown.SelectedIndex)
				{	
					for(int z=1;z<8;z++)
					{
						CheckBoxList chk1_1 = (CheckBoxList)this.Page.FindControl("chk" + j+z);
						if (chk1_1!=null)
						{
							for(int k=0;k<chk1_1.Items.Count;k++)
								chk1_1.Items[k].Selected=false;
						}
					}
				}
			}
			#endregion
			txtsksjms.Text="第"+StartWeekDropDown.SelectedValue +"-"+ EndWeekDropDown.SelectedValue+"周;双周" + sksj1;
		}

		/// <summary>
		/// Every week: the template's checks are copied to each week from the start week to the end
		/// week.
		/// </summary>
		private void Button3_Click(object sender, System.EventArgs e)
		{
			int index=rblYf.SelectedIndex+1;
			#region 设置当前选项
			string sksj1="";//上课时间描述
			rblYf_SelectedIndexChanged(sender,e);
			string d,dw;
			CheckBoxList[] chkdw = new CheckBoxList[8];
			for(int j=1;j<8;j++)
			{
				d="";
				dw="";
				chkdw[j]=(CheckBoxList)this.Page.FindControl("chk"+index+j);
				if(chkdw[j]!=null&&chkdw[j].Items.Count>0)
				{				
					d=PageCtrl.GetWeekName(j);
					for(int k=0;k<chkdw[j].Items.Count;k++)
					{
						if(chkdw[j].Items[k].Selected)
							dw = dw + chkdw[j].Items[k].Text+ ",";					
					}
					if(dw!="")
						sksj1 = sksj1 + " " + d+"-" + dw.Substring(0,dw.Length-1);				
				}				
			}			
			#endregion
			#region 取消其它选项选择
			// Clears every week except the template, so weeks outside the chosen range end up with
			// no checks.
			for(int j=0;j<=StartWeekDropDown.Items.Count;j++)
			{
				if(j!=rblYf.SelectedIndex+1)
				{
					for(int w=1;w<8;w++)
					{
						CheckBoxList chk1_1 = (CheckBoxList)this.Page.FindControl("chk" + j+w);
						if(chk1_1!=null)
							for(int z=0;z<chk1_1.Items.Count;z++)
							chk1_1.Items[z].Selected=false;
					}					
				}
			}
			#endregion
			#region 设置每周
			// For example, with template week 3 and end week 10, weeks 3 to 10 end up with the
			// template's pattern, and weeks after 10 stay cleared.
			for(int j=1;j<=EndWeekDropDown.SelectedIndex+1;j=j+1)
			{
				if (j>StartWeekDropDown.SelectedIndex)
				{	
					for(int z=1;z<8;z++)
					{
						CheckBoxList chk1_1 = (CheckBoxList)this.Page.FindControl("chk" + j+z);
						if (chk1_1!=null&&chkdw[z].Items.Count>0)
						{
							for(int k=0;k<chk1_1.Items.Count;k++)
								chk1_1.Items[k].Selected=chkdw[z].Items[k].Selected;
						}
					}
				}
			}
			#endregion
			// Builds the description with no odd/even marker: the week range followed by each day
			// and its checked periods.
			txtsksjms.Text="第"+StartWeekDropDown.SelectedValue +"-"+ EndWeekDropDown.SelectedValue+"周;" + sksj1;
		}
        #endregion
        #region　选择学生
		/// <summary>
		/// 选择学生
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Linkbutton11_Click(object sender, System.EventArgs e)
		{
			// Opens the student selection area. The results grid is not bound until a search runs.
			tblchoskxs.Visible =true;
			StudentListPanelTable.Visible=true;			
		}

		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindDataChoxs();	
		}
		/// <summary>
		/// Lists candidate students for the chosen course, so a course must be picked first.
		/// Students already in either list, already placed in any class of this course and term, or
		/// holding a mark of 60 or more for the course are left out.
		/// </summary>
		private void BindDataChoxs()
		{
		    if (txtkcbh.Text.Trim()=="")
			 {
				 PageCtrl.ShowMessage(this,"请您先选择课程!");
				 StudentListPanelTable.Visible=false;	 
				 return;
			 }	
			StudentListPanelTable.Visible=true;				
			// Builds a quoted, comma-separated list of every listed student number, for example
			// '1001','1002'. The result is used in a NOT IN filter.
			string xh="";
			for(int i=0;i<chklistrgap.Items.Count;i++)
				if(chklistrgap.Items[i].Value!="")
					xh=xh +"'"+ EscapeSql(chklistrgap.Items[i].Value)+"',";
			for(int i=0;i<chklistwsxk.Items.Count;i++)
				if(chklistwsxk.Items[i].Value!="")
					xh=xh +"'"+ EscapeSql(chklistwsxk.Items[i].Value)+"',";
			if(xh!="")
				xh=xh.Substring(0,xh.Length-1);
            StringBuilder strwhere = new StringBuilder();
            DataView myData;
            if (!chkjxs.Checked)
            {

                strwhere.Append("select a.xh,a.xm,b.zymc from xj  a ");
                // Only students with status '1' are read from xj, matched to their major name
                // through v_zy.
                strwhere.Append(" left join v_zy b on left(a.xsfl,1)+a.zydm=b.id where 1=1 and a.status='1' ");
                if (drpzy.SelectedValue != "")
                    strwhere.Append(" and a.zydm='" + EscapeSql(drpzy.SelectedValue) + "'");
                if (drpxxfs.SelectedValue != "")
                    strwhere.Append(" and a.xxfsm='" + EscapeSql(drpxxfs.SelectedValue) + "'");
                if (drpyx.SelectedValue != "")
                    strwhere.Append(" and a.yxsh='" + EscapeSql(drpyx.SelectedValue) + "'");
                if (drpxxdd.SelectedValue != "")
                    strwhere.Append(" and a.xxdd='" + EscapeSql(drpxxdd.SelectedValue) + "'");
                if (drpxslb.SelectedValue != "") strwhere.Append(" and xslb='" + EscapeSql(drpxslb.SelectedValue) + "'  ");
                if (SearchNj1.njValue != "")
                    strwhere.Append(" and nj = '" + EscapeSql(SearchNj1.njValue) + "'");
                strwhere.Append(" and  xh not in(select xh from py_cj where py_cj.xh=a.xh and kcbh='" + EscapeSql(txtkcbh.Text) + "' and cj>=60)");
                // When checked, the student must have a plan row for this course. The next filter
                // also requires xklx '1' on that plan row.
                if (chkpyjhtj.Checked) strwhere.Append(" and xh = (select xh from py_pyjh where py_pyjh.xh=a.xh and kcbh='" + EscapeSql(txtkcbh.Text) + "')");
                if (chkzlxwkxs.Checked) strwhere.Append("  and xh = (select xh from py_pyjh where py_pyjh.xh=a.xh and kcbh='" + EscapeSql(txtkcbh.Text) + "' and xklx='1') ");
                if (drpypbj.SelectedValue != "") strwhere.Append(" and xh  in(select xh from py_kkbj_xkjg where bjid='" + EscapeSql(drpypbj.SelectedValue) + "' )");
                strwhere.Append(" and xh not in(select xh from py_kkbj_xkjg where bjid in(select [id] from py_kkbj where termcode='" + EscapeSql(droxxxq.SelectedValue) + "' and kcbh='" + EscapeSql(txtkcbh.Text) + "') )");
                if (xh != "")
                    strwhere.Append(" and xh not in(" + xh.ToString() + ")");
                if (drpzyxwbj.SelectedValue != "")
                    strwhere.Append(" and a.bjbh='" + EscapeSql(drpzyxwbj.SelectedValue) + "' ");
                // A start number on its own matches exactly. A start and end number give an
                // inclusive range compared against quoted literals.
                if (SearchStartNoTextBox.Text.Trim() != "")
                {
                    if (SearchEndNoTextBox.Text.Trim() == "")
                        strwhere.Append(" and xh='" + EscapeSql(SearchStartNoTextBox.Text) + "'");
                    else
                        strwhere.Append(" and xh>='" + EscapeSql(SearchStartNoTextBox.Text) + "' and xh<='" + EscapeSql(SearchEndNoTextBox.Text) + "'");
                }
                strwhere.Append(" and a.xsfl='20'");
                strwhere.Append(" order by a.xh");

            }
            else
            {
                strwhere.Append("select a.xh,a.xm,b.mc as zymc from xj_jxsjbxx  a ");
                strwhere.Append(" left join py_zy b on a.zydm=b.zydm where 1=1 ");
                if (drpzy.SelectedValue != "")
                    strwhere.Append(" and a.zydm='" + EscapeSql(drpzy.SelectedValue) + "'");
                if (drpyx.SelectedValue != "")
                    strwhere.Append(" and yxsh='" + EscapeSql(drpyx.SelectedValue) + "'");
                strwhere.Append(" and  xh not in(select xh from py_cj where py_cj.xh=a.xh and kcbh='" + EscapeSql(txtkcbh.Text) + "' and cj>=60)");
                strwhere.Append(" and xh not in(select xh from py_kkbj_xkjg where bjid in(select [id] from py_kkbj where termcode='" + EscapeSql(droxxxq.SelectedValue) + "' and kcbh='" + EscapeSql(txtkcbh.Text) + "') )");
                if (xh != "")
                    strwhere.Append(" and xh not in(" + xh.ToString() + ")");
                if (drpzyxwbj.SelectedValue != "")
                    strwhere.Append(" and a.bjbh='" + EscapeSql(drpzyxwbj.SelectedValue) + "'");
                if (SearchStartNoTextBox.Text.Trim() != "")
                {
                    if (SearchEndNoTextBox.Text.Trim() == "")
                        strwhere.Append(" and xh='" + EscapeSql(SearchStartNoTextBox.Text) + "'");
                    else
                        strwhere.Append(" and xh>='" + EscapeSql(SearchStartNoTextBox.Text) + "' and xh<='" + EscapeSql(SearchEndNoTextBox.Text) + "'");
                }
                strwhere.Append(" order by a.xh");
            }

            myData = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strwhere.ToString()).Tables[0].DefaultView;

			// Uses the smaller page size sPageSmallSize. A saved page past the end of the result
			// falls back to the last page in the catch block.
			dgDataXs1.CurrentPageIndex=int.Parse(ts.IsNull(Session["choxspage"],"0").ToString());
			myData.Sort=ts.IsNull(Session["choxssort"],"").ToString();    
			dgDataXs1.PageSize=int.Parse(sPageSmallSize);
			dgDataXs1.DataSource=myData;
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
		/// Adds the students on the grid page currently shown, not the whole result. If any row is
		/// already listed, the method returns at once: earlier rows stay added, and the counts and
		/// grid are not refreshed.
		/// </summary>
		private void Linkbutton14_Click(object sender, System.EventArgs e)
		{		
			StudentListPanelTable.Visible=true;	
			#region 所有人加入
			for(int i=0;i<dgDataXs1.Items.Count;i++)
			{
				for(int j=0;j<chklistrgap.Items.Count;j++)
				{
					if(chklistrgap.Items[j].Value==dgDataXs1.Items[i].Cells[0].Text)
						return;						
				}
				for(int j=0;j<chklistwsxk.Items.Count;j++)
				{
					if(chklistwsxk.Items[j].Value==dgDataXs1.Items[i].Cells[0].Text)
						return;						
				}
				chklistrgap.Items.Add(new ListItem(dgDataXs1.Items[i].Cells[0].Text+" "+dgDataXs1.Items[i].Cells[1].Text,dgDataXs1.Items[i].Cells[0].Text));
			}
			#endregion
			int i1=chklistrgap.Items.Count+chklistwsxk.Items.Count;
			Label2.Text=i1.ToString();
			lblbxrs.Text=chklistrgap.Items.Count.ToString();
			BindDataChoxs();
		}
		/// <summary>
		/// 导入本班人群
		/// </summary>
		private void Linkbutton15_Click(object sender, System.EventArgs e)
		{
            // Adds every student matching the current filters, without paging. Because the query
            // already excludes listed numbers, the early return below is reached only if the
            // result repeats a number.
            string xh = "";
            for (int i = 0; i < chklistrgap.Items.Count; i++)
                if (chklistrgap.Items[i].Value != "")
                    xh = xh + "'" + EscapeSql(chklistrgap.Items[i].Value) + "',";
            for (int i = 0; i < chklistwsxk.Items.Count; i++)
                if (chklistwsxk.Items[i].Value != "")
                    xh = xh + "'" + EscapeSql(chklistwsxk.Items[i].Value) + "',";
            if (xh != "")
                xh = xh.Substring(0, xh.Length - 1);
            StringBuilder strwhere = new StringBuilder();
            DataTable dt1;
            if (!chkjxs.Checked)
            {

                strwhere.Append("select a.xh,a.xm,b.zymc from xj  a ");
                strwhere.Append(" left join v_zy b on left(a.xsfl,1)+a.zydm=b.id where 1=1 and a.status='1'");
                if (drpzy.SelectedValue != "")
                    strwhere.Append(" and a.zydm='" + EscapeSql(drpzy.SelectedValue) + "'");
                if (drpxxfs.SelectedValue != "")
                    strwhere.Append(" and a.xxfsm='" + EscapeSql(drpxxfs.SelectedValue) + "'");
                if (drpyx.SelectedValue != "")
                    strwhere.Append(" and a.yxsh='" + EscapeSql(drpyx.SelectedValue) + "'");
                if (drpxxdd.SelectedValue != "")
                    strwhere.Append(" and a.xxdd='" + EscapeSql(drpxxdd.SelectedValue) + "'");
                if (drpxslb.SelectedValue != "") strwhere.Append(" and xslb='" + EscapeSql(drpxslb.SelectedValue) + "'  ");
                if (SearchNj1.njValue != "")
                    strwhere.Append(" and nj = '" + EscapeSql(SearchNj1.njValue) + "'");
                strwhere.Append(" and  xh not in(select xh from py_cj where py_cj.xh=a.xh and kcbh='" + EscapeSql(txtkcbh.Text) + "' and cj>=60) ");
                if (chkpyjhtj.Checked) strwhere.Append(" and xh = (select xh from py_pyjh where py_pyjh.xh=a.xh and kcbh='" + EscapeSql(txtkcbh.Text) + "')");
                if (chkzlxwkxs.Checked) strwhere.Append("  and xh = (select xh from py_pyjh where py_pyjh.xh=a.xh and kcbh='" + EscapeSql(txtkcbh.Text) + "' and xklx='1') ");
                if (drpypbj.SelectedValue != "") strwhere.Append(" and xh  in(select xh from py_kkbj_xkjg where bjid='" + EscapeSql(drpypbj.SelectedValue) + "' )");
                strwhere.Append(" and xh not in(select xh from py_kkbj_xkjg where bjid in(select [id] from py_kkbj where termcode='" + EscapeSql(droxxxq.SelectedValue) + "' and kcbh='" + EscapeSql(txtkcbh.Text) + "') )");
                if (xh != "")
                    strwhere.Append(" and xh not in(" + xh.ToString() + ")");
                if (drpzyxwbj.SelectedValue != "")
                    strwhere.Append(" and a.bjbh='" + EscapeSql(drpzyxwbj.SelectedValue) + "'");
                if (SearchStartNoTextBox.Text.Trim() != "")
                {
                    if (SearchEndNoTextBox.Text.Trim() == "")
                        strwhere.Append(" and xh='" + EscapeSql(SearchStartNoTextBox.Text) + "'");
                    else
                        strwhere.Append(" and xh>='" + EscapeSql(SearchStartNoTextBox.Text) + "' and xh<='" + EscapeSql(SearchEndNoTextBox.Text) + "'");
                }
                strwhere.Append(" and xsfl='20'");
                strwhere.Append(" order by a.xh");

            }
            else
            {
                strwhere.Append("select a.xh,a.xm,b.mc as zymc from xj_jxsjbxx  a ");
                strwhere.Append(" left join py_zy b on a.zydm=b.zydm where 1=1");
                if (drpzy.SelectedValue != "")
                    strwhere.Append(" and a.zydm='" + EscapeSql(drpzy.SelectedValue) + "'");
                if (drpyx.SelectedValue != "")
                    strwhere.Append(" and yxsh='" + EscapeSql(drpyx.SelectedValue) + "'");
                strwhere.Append(" and  xh not in(select xh from py_cj where py_cj.xh=a.xh and kcbh='" + EscapeSql(txtkcbh.Text) + "' and cj>=60)");
                strwhere.Append(" and xh not in(select xh from py_kkbj_xkjg where bjid in(select [id] from py_kkbj where termcode='" + EscapeSql(droxxxq.SelectedValue) + "' and kcbh='" + EscapeSql(txtkcbh.Text) + "') )");
                if (xh != "")
                    strwhere.Append(" and xh not in(" + xh.ToString() + ")");
                if (SearchStartNoTextBox.Text.Trim() != "")
                {
                    if (SearchEndNoTextBox.Text.Trim() == "")
                        strwhere.Append(" and xh='" + EscapeSql(SearchStartNoTextBox.Text) + "'");
                    else
                        strwhere.Append(" and xh>='" + EscapeSql(SearchStartNoTextBox.Text) + "' and xh<='" + EscapeSql(SearchEndNoTextBox.Text) + "'");
                }
                strwhere.Append(" order by a.xh");
            }

            // Runs the same query as the student search, without the xj_jxsjbxx branch's class
            // filter.
            dt1 = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strwhere.ToString()).Tables[0];		
			#region 符合条件的加入
			foreach(DataRow dr in dt1.Rows)
			{
				for(int i=0;i<chklistrgap.Items.Count;i++)
				{
					if(chklistrgap.Items[i].Value==dr["xh"].ToString())
						return;						
				}
				for(int i=0;i<chklistwsxk.Items.Count;i++)
				{
					if(chklistwsxk.Items[i].Value==dr["xh"].ToString())
						return;						
				}
				chklistrgap.Items.Add(new ListItem(dr["xh"].ToString()+" "+dr["xm"].ToString(),dr["xh"].ToString()));
			}
			#endregion	
			// Refreshes the counts of both lists. The search is then rebound, so the newly added
			// students drop out of the results.
			int i1=chklistrgap.Items.Count+chklistwsxk.Items.Count;
			Label2.Text=i1.ToString();
			lblbxrs.Text=chklistrgap.Items.Count.ToString();
			BindDataChoxs();
		}

		private void dgDataXs1_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Stores the new page in session, because BindDataChoxs reads the page index only from
			// session.
			Session["choxspage"] = e.NewPageIndex;			
			BindDataChoxs();	
		}

		private void dgDataXs1_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{	
			// Toggles between ascending and descending when the same column is clicked again.
			if (ts.IsNull(Session["choxssort"],"").ToString() == e.SortExpression)
				Session["choxssort"] = e.SortExpression + " desc";
			else
				Session["choxssort"] = e.SortExpression;
			BindDataChoxs();	
		}

		/// <summary>
		/// Hides the student results grid. Both student lists keep their contents.
		/// </summary>
		private void Imagebutton4_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			StudentListPanelTable.Visible =false;
		}
		/// <summary>
		/// Adds the chosen row's student to the manual list, unless that number is already in
		/// either list. The item text is the number and name, and the item value is the number.
		/// </summary>
		private void dgDataXs1_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			StudentListPanelTable.Visible=true;	
			#region 检测是否已经被选取
			for(int i=0;i<chklistrgap.Items.Count;i++)
			{
				if(chklistrgap.Items[i].Value==e.Item.Cells[0].Text)
					return;
			}
			for(int i=0;i<chklistwsxk.Items.Count;i++)
			{
				if(chklistwsxk.Items[i].Value==e.Item.Cells[0].Text)
					return;
			}
			chklistrgap.Items.Add(new ListItem(e.Item.Cells[0].Text+" "+e.Item.Cells[1].Text,e.Item.Cells[0].Text));
			#endregion
			int i1=chklistrgap.Items.Count+chklistwsxk.Items.Count;
			Label2.Text=i1.ToString();
			lblbxrs.Text=chklistrgap.Items.Count.ToString();
			BindDataChoxs();
		}
		/// <summary>
		/// Walks the list backwards so removing an item does not shift the indexes still to be
		/// visited. For example, removing item 2 of 4 leaves items 0 and 1 unvisited in their
		/// original positions.
		/// </summary>
		private void Linkbutton12_Click(object sender, System.EventArgs e)
		{
			for(int i=chklistrgap.Items.Count-1;i>=0;i--)
			{
				if(chklistrgap.Items[i].Selected)
					chklistrgap.Items.Remove(chklistrgap.Items[i]);
			}
			int i1=chklistrgap.Items.Count+chklistwsxk.Items.Count;
			Label2.Text=i1.ToString();
			lblbxrs.Text=chklistrgap.Items.Count.ToString();
			BindDataChoxs();	
		}

		/// <summary>
		/// Same backward removal for the online list. Afterwards only the online count label and
		/// the total are refreshed.
		/// </summary>
		private void Linkbutton13_Click(object sender, System.EventArgs e)
		{
			for(int i=chklistwsxk.Items.Count-1;i>=0;i--)
			{
				if(chklistwsxk.Items[i].Selected)
					chklistwsxk.Items.Remove(chklistwsxk.Items[i]);
			}
			int i1=chklistrgap.Items.Count+chklistwsxk.Items.Count;
			Label2.Text=i1.ToString();
			lblxxrs.Text=chklistwsxk.Items.Count.ToString();
			BindDataChoxs();	
		}

        #endregion
		private void Linkbutton6_Click(object sender, System.EventArgs e)
		{
			TeacherPanelTable.Visible=true;
            BindDataJs();
		}

		#region 批量加
		/// <summary>
		/// Selects manual list entries whose number falls inside the inclusive range, after
		/// clearing all selections. Any value that int.Parse cannot read stops the loop with the
		/// message, for example letters or numbers beyond int range. Selections made before that
		/// entry are kept.
		/// </summary>
		private void btnxz_Click(object sender, System.EventArgs e)
		{
			try
			{
				for(int i=0;i<chklistrgap.Items.Count;i++)
				{
					chklistrgap.Items[i].Selected=false;
				}
				for(int i=0;i<chklistrgap.Items.Count;i++)
				{
					if (int.Parse(chklistrgap.Items[i].Value)>=int.Parse(RangeStartNoTextBox.Text)&&int.Parse(chklistrgap.Items[i].Value)<=int.Parse(txtexh.Text))
						chklistrgap.Items[i].Selected=true;
				}
			}
			catch
			{
				PageCtrl.ShowMessage(this,"学号输入错误,对于旁听生请人工选择!");
			}
		}
		/// <summary>
		/// 补加学生
		/// </summary>
		private void btnxh_Click(object sender, System.EventArgs e)
		{			
			// Adds students from xj by number range, excluding those already listed. With no start
			// number, 1=0 makes the query return no rows.
			StringBuilder strwhere = new StringBuilder();
			string xh="";
			for(int i=0;i<chklistrgap.Items.Count;i++)
				if(chklistrgap.Items[i].Value!="")
					xh=xh +"'"+ EscapeSql(chklistrgap.Items[i].Value)+"',";
			for(int i=0;i<chklistwsxk.Items.Count;i++)
				if(chklistwsxk.Items[i].Value!="")
					xh=xh +"'"+ EscapeSql(chklistwsxk.Items[i].Value)+"',";
			if(xh!="")
				xh=xh.Substring(0,xh.Length-1);	
			strwhere.Append("select xh+' '+xm xsxm,xh from xj where 1=1 ");
			if (xh != "")
				strwhere.Append(" and xh not in(" + xh.ToString() + ")");
			if (BatchStartNoTextBox.Text.Trim() != "")
			{
				if (BatchEndNoTextBox.Text.Trim() == "")
					strwhere.Append(" and xh='" + EscapeSql(BatchStartNoTextBox.Text) + "'");
				else
					strwhere.Append(" and xh>='" + EscapeSql(BatchStartNoTextBox.Text) + "' and xh<='" + EscapeSql(BatchEndNoTextBox.Text) + "'");
			}
			else
			{
				strwhere.Append(" and 1=0 ");

			}
			DataTable dt1;
			dt1=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,strwhere.ToString()).Tables[0];
			#region 符合条件的加入
			// Inserts at positions 0, 1, 2 and so on, so the new students appear at the top of the
			// list in the order the query returns them.
			for(int i=0;i<dt1.Rows.Count;i++)
				chklistrgap.Items.Insert(i,new ListItem(dt1.Rows[i]["xsxm"].ToString(),dt1.Rows[i]["xh"].ToString()));
			#endregion
			lblbxrs.Text=chklistrgap.Items.Count.ToString();
			int i1=chklistrgap.Items.Count+chklistwsxk.Items.Count;
			Label2.Text=i1.ToString();
		}
		/// <summary>
		/// 插班生加入
		/// </summary>
		private void btncxxs_Click(object sender, System.EventArgs e)
		{
            // Adds one student by number to the top of the manual list, without checking whether
            // that number is already listed.
            int i = 0;
            DataTable dt1 = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select xh+' '+xm xsxm,xh from xj where xh='" + EscapeSql(txtcxxsxh.Text) + "' ").Tables[0];
            if (dt1.Rows.Count == 0)
            {
                PageCtrl.ShowMessage(this, "学号不存在!");
                return;
            }

            chklistrgap.Items.Insert(0, new ListItem(dt1.Rows[i]["xsxm"].ToString(), dt1.Rows[i]["xh"].ToString()));
            //插入选课结果表
            SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "delete from py_cxxsjl where xh+kcbh='" + EscapeSql(txtcxxsxh.Text) + EscapeSql(txtkcbh.Text) + "' insert into py_cxxsjl select '" + EscapeSql(txtcxxsxh.Text) + "','" + EscapeSql(txtkcbh.Text) + "','" + EscapeSql(droxxxq.SelectedValue) + "','5'"); 
		}
        /// <summary>
        /// 后补选学生
        /// </summary>
        private void btnhkxs_Click(object sender, System.EventArgs e)
        {
            // Same as the previous button, for a single student typed into txthkxsxh.
            int i = 0;
            DataTable dt1 = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select xh+' '+xm xsxm,xh from xj where xh='" + EscapeSql(txthkxsxh.Text) + "' ").Tables[0];
            if (dt1.Rows.Count == 0)
            {
                PageCtrl.ShowMessage(this, "学号不存在!");
                return;
            }

            chklistrgap.Items.Insert(0, new ListItem(dt1.Rows[i]["xsxm"].ToString(), dt1.Rows[i]["xh"].ToString()));
            //插入选课结果表
            SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text, "delete from py_cxxsjl where xh+kcbh='" + EscapeSql(txthkxsxh.Text) + EscapeSql(txtkcbh.Text) + "' insert into py_cxxsjl select '" + EscapeSql(txthkxsxh.Text) + "','" + EscapeSql(txtkcbh.Text) + "','" + EscapeSql(droxxxq.SelectedValue) + "','6'");
        }
        #endregion


		/// <summary>
		/// Changing a room filter radio reopens the room picker and rebinds it with the new filter.
		/// </summary>
		private void lblbyx_CheckedChanged(object sender, System.EventArgs e)
		{
            TeacherPanelTable.Visible = true;
            BindDataJs();
		}

		/// <summary>
		/// Same as the own-college radio handler, for the public-room radio.
		/// </summary>
		private void lblggjs_CheckedChanged(object sender, System.EventArgs e)
		{
			TeacherPanelTable.Visible =true;	
			BindDataJs();	
		}

		/// <summary>
		/// Leaves the page without saving. Any py_cxxsjl rows already written by the add-student
		/// buttons remain.
		/// </summary>
		private void btnClose_Click(object sender, System.EventArgs e)
		{
            Session["pk_fxlskz"] = "0";
			Response.Redirect("ClassScheduleListPage.aspx");	
		}

		/// <summary>
		/// A department change reloads the major list for that department.
		/// </summary>
		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindDropZy();	
		}

		/// <summary>
		/// Rebinds the class list for the chosen grade. Unlike BindDropbj, it adds no leading
		/// placeholder, so the first class becomes selected and the search filters by it.
		/// </summary>
		private void drpzyxwbjnj_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			string sql = "select bjbh,bjmc from xj_zyxwbjxx";
			if (drpzyxwbjnj.SelectedValue!="")
				sql = sql + " where nj='" + EscapeSql(drpzyxwbjnj.SelectedValue) + "'";
			drpzyxwbj.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,sql).Tables[0].DefaultView;
			drpzyxwbj.DataTextField="bjmc";
			drpzyxwbj.DataValueField="bjbh";
			drpzyxwbj.DataBind();
		}
    }
}
