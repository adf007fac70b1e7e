/*
 * Edits one teaching class of a course. On the first request it fills the term, department and
 * week-grid controls. When the query string carries id, it also loads the saved class, its time
 * slots and its two student lists. Picker panels for course, instructor, room and students are
 * grids bound on demand and paged and sorted through Session keys; their row commands copy values
 * into the form's boxes and lists. The week grid has up to 26 tables of per-day period checkboxes,
 * and the odd, even and every-week buttons copy one week's pattern across a range of weeks and
 * write a text summary. Saving runs in one SQL transaction that writes the class, its students and
 * its slots and copies the roster to same-named classes; a room or instructor clash rolls all of
 * it back.
 */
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
using Nsoft.Common;
using LogicLayer;
using GmisData;

namespace Gmis.Publication
{
	/// <summary>
	/// Page class derived from PageBase. Between requests the form's data lives in control state
	/// (text boxes, both student lists, the checkbox grid), plus Session keys that hold each picker
	/// grid's page index and sort expression.
	/// </summary>
	public class pk_jxsedit : PageBase 
	{
		/// <summary>
		/// Control fields declared for the designer. ASP.NET assigns each one to the server control
		/// with the same ID when the page is built, and InitializeComponent attaches their event
		/// handlers.
		/// </summary>
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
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
		/// Label2 holds the combined size of both student lists. Every handler that changes a list
		/// resets it, cmdAdd compares it with the capacity, and the save stores it as the class's
		/// xkrs.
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
		/// rblYf lists the term's weeks with the week number as value. SelectedIndex + 1 is the
		/// number of the week table shown and of the template week the copy buttons read.
		/// </summary>
		protected System.Web.UI.WebControls.RadioButtonList rblYf;
		protected System.Web.UI.WebControls.ValidationSummary valSum;
		protected System.Web.UI.WebControls.Label lbl1;
		/// <summary>
		/// week1 to week26 are the per-week tables that hold the day labels and period checkboxes.
		/// Page_Load hides every one of them on each request, and only the displayed week is shown
		/// again.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlTable week1;
		protected System.Web.UI.WebControls.CheckBoxList CheckBoxList1;
		protected System.Web.UI.WebControls.CheckBoxList CheckBoxList2;
		protected System.Web.UI.WebControls.CheckBoxList CheckBoxList3;
		protected System.Web.UI.WebControls.Label Label10;
		protected System.Web.UI.WebControls.CheckBoxList CheckBoxList4;
		protected System.Web.UI.WebControls.CheckBoxList CheckBoxList5;
		protected System.Web.UI.WebControls.CheckBoxList CheckBoxList6;
		protected System.Web.UI.WebControls.CheckBoxList CheckBoxList7;
		protected System.Web.UI.WebControls.Label Label11;
		protected System.Web.UI.WebControls.Label lbl2;
		protected System.Web.UI.WebControls.Label lbl5;
		protected System.Web.UI.WebControls.Label lbl6;
		protected System.Web.UI.WebControls.Label lbl7;
		/// <summary>
		/// lbl and chk are indexed [week][day], both counted from 1, so slot 0 in each dimension
		/// stays null. BindYf allocates them and GetCheckbox fills them on the first request only;
		/// on postbacks they are not rebuilt, so later handlers reach the controls with FindControl
		/// instead.
		/// </summary>
		protected System.Web.UI.WebControls.Label[][] lbl;
		protected System.Web.UI.WebControls.CheckBoxList[][] chk;
		protected System.Web.UI.WebControls.Label lbl11;
		/// <summary>
		/// Per-day controls are named lblWD and chkWD, where W is the week number (1 to 26) and D
		/// the day (1 to 7, Monday first), so chk123 is week 12, day 3. D is always one digit, so
		/// the names never collide, and FindControl with this pattern is how the handlers find
		/// them.
		/// </summary>
		protected System.Web.UI.WebControls.CheckBoxList chk11;
		protected System.Web.UI.WebControls.Label lbl12;
		protected System.Web.UI.WebControls.CheckBoxList chk12;
		protected System.Web.UI.WebControls.Label lbl13;
		protected System.Web.UI.WebControls.CheckBoxList chk13;
		protected System.Web.UI.WebControls.Label lbl14;
		protected System.Web.UI.WebControls.CheckBoxList chk14;
		protected System.Web.UI.WebControls.Label lbl15;
		protected System.Web.UI.WebControls.CheckBoxList chk15;
		protected System.Web.UI.WebControls.Label lbl16;
		protected System.Web.UI.WebControls.CheckBoxList chk16;
		protected System.Web.UI.WebControls.Label lbl17;
		protected System.Web.UI.WebControls.CheckBoxList chk17;
		protected System.Web.UI.HtmlControls.HtmlTable tblchosksj;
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
		protected System.Web.UI.HtmlControls.HtmlTable week2;
		protected System.Web.UI.HtmlControls.HtmlTable week3;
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
		protected System.Web.UI.HtmlControls.HtmlTable week26;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.Button Button2;
		protected System.Web.UI.WebControls.Button Button3;
		protected System.Web.UI.WebControls.DataGrid dgDataXs1;
		protected System.Web.UI.WebControls.LinkButton Linkbutton11;
		protected System.Web.UI.HtmlControls.HtmlTable tblchoskxs;
		protected System.Web.UI.WebControls.ImageButton Imagebutton4;
		protected System.Web.UI.HtmlControls.HtmlTable tblskxs;
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		/// <summary>
		/// lblbxrs counts chklistrgap and lblxxrs counts chklistwsxk. Each handler that changes a
		/// list resets the matching label together with Label2.
		/// </summary>
		protected System.Web.UI.WebControls.Label lblbxrs;
		protected System.Web.UI.WebControls.Label lblxxrs;
		/// <summary>
		/// chklistrgap holds students saved with lb '0' and chklistwsxk those saved with lb '1'.
		/// Item values are student numbers and item texts are the number followed by the name.
		/// Checking an item only marks it for the range-select and remove buttons; every item,
		/// checked or not, is saved.
		/// </summary>
		protected System.Web.UI.WebControls.CheckBoxList chklistrgap;
		protected System.Web.UI.WebControls.CheckBoxList chklistwsxk;
		protected System.Web.UI.WebControls.LinkButton Linkbutton13;
		protected System.Web.UI.WebControls.LinkButton Linkbutton12;
		protected System.Web.UI.WebControls.DropDownList DropDownList1;
		/// <summary>
		/// drpweek1 and drpweek2 give the first and last week the copy buttons fill. Both list the
		/// same weeks as rblYf, so drpweek2.Items.Count is used as the term's week count when slots
		/// are read or saved.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList drpweek1;
		protected System.Web.UI.WebControls.DropDownList drpweek2;
		/// <summary>
		/// txtsksjms holds the text summary of the chosen schedule. Button1 to Button3 write it,
		/// the save stores it as the class's sksj, and a clash on save clears it.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtsksjms;
		protected SearchYx SearchYx1;
		protected System.Web.UI.WebControls.LinkButton Linkbutton14;
		protected System.Web.UI.WebControls.LinkButton Linkbutton15;
		protected System.Web.UI.WebControls.DropDownList droyx;
		protected System.Web.UI.WebControls.Label lblskfs;
		protected System.Web.UI.WebControls.DropDownList txtYXSH;
		protected System.Web.UI.WebControls.DropDownList droxxxq;
		protected System.Web.UI.WebControls.TextBox txtbxh;
		protected System.Web.UI.WebControls.TextBox txtexh;
		protected System.Web.UI.WebControls.Button btnxz;
		protected System.Web.UI.WebControls.Button btnxh;
		protected System.Web.UI.WebControls.TextBox txtxh2;
		protected System.Web.UI.WebControls.TextBox txtxh_2;
		protected System.Web.UI.WebControls.Button btnxz_wsxk;
		protected System.Web.UI.WebControls.TextBox txtexh_wsxk;
		protected System.Web.UI.WebControls.TextBox txtbjbh;
		protected System.Web.UI.WebControls.TextBox txtbxh_wsxk;
		/// <summary>
		/// Runs on every request before any click or grid handler of that request.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Every request starts with all picker panels and week tables hidden. Handlers run
			// after Page_Load, so a handler that needs a panel or week must show it again;
			// anything it does not re-show appears closed.
			tblkc.Visible=false;
			tblrkjs.Visible=false;
			tbljs.Visible=false;
			tblskxs.Visible=false;
			// The bound 27 covers week1 to week26. The cast and the Visible call would fail if one
			// of those tables did not exist.
			for(int k=1;k<27;k++)
			{
				HtmlTable tb=(HtmlTable)Page.FindControl("week"+k);
				tb.Visible=false;
			}


			// Dropdowns, the week grid and the saved values are loaded only on the first request.
			// Afterwards they come back from view state, so rebinding here would overwrite the
			// user's edits.
			if(!this.Page.IsPostBack)
			{
				//绑定下拉菜单
				BindDrop();
				//取得班次信息				
				if(ts.IsNull(Request.QueryString["id"],"").ToString()!="")
				{		
					// An id in the query string means an existing class is being edited. Without
					// it the form starts blank and cmdAdd creates a new class.
					py_kkbj_jx xgbj=new py_kkbj_jx();
					// The id is passed as text, and the returned details are strings copied
					// straight into the controls.
					py_kkbj_jxDetails alldetail=xgbj.GetDetails(ts.IsNull(Request.QueryString["id"],"").ToString());
					//开课学期
					for(int i=0;i<droxxxq.Items.Count;i++)
					{
						// Clearing each item before selecting the match leaves at most one term
						// selected. If the class's term is not in the list, nothing stays selected
						// and the dropdown shows its first item.
						if(droxxxq.Items[i].Selected){droxxxq.Items[i].Selected=false;}
						if(droxxxq.Items[i].Value==alldetail.termcode){droxxxq.Items[i].Selected=true;}
					}
					txtbjmc.Text=alldetail.bjmc;					
					txtkcbh.Text=alldetail.kcbh;
					PageCtrl.SetDrpValue(txtYXSH,alldetail.yx);
					txtkcmc.Text=alldetail.kcmc;
					txtKCXF.Text=alldetail.kcxf;
					txtKCZXS.Text=alldetail.kczxs;
					txtzjjsbh.Text=alldetail.zjjsbh;
					// The instructor's name is not stored on the class; it is read from the
					// instructor record found by zjjsbh.
					PY_RKJSDetails alldetailaa=new InstructorLogic().GetDetails(alldetail.zjjsbh);
					txtzjjsxm.Text=alldetailaa.JSXM;
					txtfjjs.Text=alldetail.fjjs;
					txtjsbh.Text=alldetail.jsbh;
					
					// DZ and SKRL from the record found by the class's jsbh fill the room name box
					// and the room capacity box.
					PY_JSJBXXDetails alldetailaaaa=new TeacherInfoLogic().GetDetails(alldetail.jsbh);
					txtjsmc.Text=alldetailaaaa.DZ;
					txtjsrnrs.Text=alldetailaaaa.SKRL;
					// kkfs '1' checks the box; any other value, including empty, leaves it clear,
					// and cmdAdd saves the box back as '1' or '0'.
					if(alldetail.kkfs=="1"){txtkkfs.Checked =true;}else{txtkkfs.Checked =false;}
					txtrnrs.Text=alldetail.rnrs;
					txtrnbxrs.Text=alldetail.rnbxrs;
					txtrnxxrs.Text=alldetail.rnxxrs;
					txtsksjms.Text=alldetail.sksj;

					//选中已安排的上课时间
					for(int k=1;k<=drpweek2.Items.Count;k++)
					{
						// Weeks run from 1 to the term's week count and days from 1 to 7. Each
						// period checkbox is checked when a saved slot row exists for this class,
						// that day's date label text and that period id. This is one query per
						// checkbox item: for example 18 weeks, 7 days and 10 periods can mean up
						// to 1260 queries. Days outside the term have no items and cost none.
						for(int m=1;m<=7;m++)
						{
							CheckBoxList objchklist=(CheckBoxList)Page.FindControl("chk"+k+m);
							Label objlbl=(Label)Page.FindControl("lbl"+k+m);
							// A week number past the 26 declared tables gives null from
							// FindControl and is skipped.
							if(objchklist!=null && objlbl!=null)
							{
								for(int n=0;n<objchklist.Items.Count;n++)
								{
									DataTable dtsj=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,
										"select * from py_kkbj_sj_jxs where bjid=@bjid and rq=@rq and jcid=@jcid",
										new SqlParameter("@bjid",ts.IsNull(Request.QueryString["id"],"").ToString()),
										new SqlParameter("@rq",objlbl.Text),
										new SqlParameter("@jcid",objchklist.Items[n].Value)).Tables[0];
									// A match only checks the box. On save, all slot rows of the
									// class are rewritten from the checkboxes.
									if(dtsj.Rows.Count>0){objchklist.Items[n].Selected=true;}
								}
							}
						}
					}

					//班级学生
					DataTable dttemp=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select id,xh,bjid,lb,xksj,xm=(select xh+' '+xm from xj_jxsjbxx where xj_jxsjbxx.xh=a.xh) from py_kkbj_xkjg_jxs a where a.lb='0' and  a.bjid=@bjid",new SqlParameter("@bjid",ts.IsNull(Request.QueryString["id"],"").ToString())).Tables[0];
					chklistrgap.DataSource=dttemp.DefaultView;
					chklistrgap.DataBind();

					dttemp=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select id,xh,bjid,lb,xksj,xm=(select xh+' '+xm from xj_jxsjbxx where xj_jxsjbxx.xh=a.xh) from py_kkbj_xkjg_jxs a where a.lb='1' and  a.bjid=@bjid",new SqlParameter("@bjid",ts.IsNull(Request.QueryString["id"],"").ToString())).Tables[0];
					chklistwsxk.DataSource=dttemp.DefaultView;
					chklistwsxk.DataBind();

					// Label2 shows the total, and lblbxrs and lblxxrs show the two parts that make
					// it up.
					int intzs=chklistrgap.Items.Count+chklistwsxk.Items.Count;
					Label2.Text=intzs.ToString();
					lblbxrs.Text=chklistrgap.Items.Count.ToString();
					lblxxrs.Text=chklistwsxk.Items.Count.ToString();
					// The teaching-mode name is looked up in dm_skfs by the class's kkfs code.
					// When no row matches, the cast gives null and the label shows nothing.
					lblskfs.Text=(string)SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select skfs from dm_skfs where skfsm=@skfsm",new SqlParameter("@skfsm",alldetail.kkfs));
				}

			}
		}
		/// <summary>
		/// 绑定下拉菜单
		/// </summary>
		private void BindDrop()
		{

						
			// Loads every term, then selects the one flagged currentxq '1'. ExecuteScalar returns
			// the first column of the first row, so the comparison uses termcode even though
			// termname is also selected. The current-term query runs once per list item.
			droxxxq.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, "select termcode,termname from py_tabterm");
			droxxxq.DataTextField="termname";
			droxxxq.DataValueField="termcode";
			droxxxq.DataBind();
			for(int i=0;i< droxxxq.Items.Count;i++)
				if(droxxxq.Items[i].Value==ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select termcode,termname from py_tabterm where currentxq='1'"),"").ToString())
					droxxxq.Items[i].Selected=true;
			// When an existing class is edited, its own term decides the week grid.
			if(ts.IsNull(Request.QueryString["id"],"").ToString()!="")
			{
				// Reads the class record only for its termcode; Page_Load reads the same record
				// again for the other fields.
				string strTerm=new py_kkbj_jx().GetDetails(ts.IsNull(Request.QueryString["id"],"").ToString()).termcode;
				for(int i=0;i< droxxxq.Items.Count;i++)
					droxxxq.Items[i].Selected=droxxxq.Items[i].Value==strTerm;
			}
			// The term is fixed (the current one, or the edited class's own) and cannot be
			// changed on this page. BindYf builds the week grid from this selection.
			droxxxq.Enabled =false;

			
			//院系		
		
			string xy=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select xwhbh from py_xs where xsbh=@yx",new SqlParameter("@yx",this.Session["Gmis_LoginUserYx"].ToString())),"").ToString();
			// Session["Gmis_LoginUserYx"] must exist, since ToString is called on it directly. An
			// empty value means no department restriction. xy is the xwhbh of the user's own
			// department and decides which of the two restricted lists below applies.
			if(this.Session["Gmis_LoginUserYx"].ToString()!="")
				if(this.Session["Gmis_LoginUserYx"].ToString()!=xy)
				{
					// The user's department is not its own xwhbh. LIKE with no wildcard in the
					// value matches the exact code, so both department lists hold only that
					// department.
					txtYXSH.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, "select * from py_xs where xsbh like @yx order by xsbh",new SqlParameter("@yx",this.Session["Gmis_LoginUserYx"].ToString())).Tables[0].DefaultView;
					txtYXSH.DataTextField="xsmc";
					txtYXSH.DataValueField="xsbh";
					txtYXSH.DataBind();
					droyx.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, "select * from py_xs where xsbh like @yx order by xsbh",new SqlParameter("@yx",this.Session["Gmis_LoginUserYx"].ToString())).Tables[0].DefaultView;
					droyx.DataTextField="xsmc";
					droyx.DataValueField="xsbh";
					droyx.DataBind();
				}
				else
				{
					// The user's department code also appears as a xwhbh value. Both lists hold
					// every department grouped under it.
					txtYXSH.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, "select * from py_xs where xsbh in (select xsbh from py_xs where xwhbh=@yx)",new SqlParameter("@yx",this.Session["Gmis_LoginUserYx"].ToString())).Tables[0].DefaultView;
					txtYXSH.DataTextField="xsmc";
					txtYXSH.DataValueField="xsbh";
					txtYXSH.DataBind();
					droyx.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, "select * from py_xs where xsbh in (select xsbh from py_xs where xwhbh=@yx)",new SqlParameter("@yx",this.Session["Gmis_LoginUserYx"].ToString())).Tables[0].DefaultView;
					droyx.DataTextField="xsmc";
					droyx.DataValueField="xsbh";
					droyx.DataBind();
				}
			else
			{
				// No restriction: both lists get every department, ordered by code.
				txtYXSH.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, "select * from py_xs order by xsbh").Tables[0].DefaultView;
				txtYXSH.DataTextField="xsmc";
				txtYXSH.DataValueField="xsbh";
				txtYXSH.DataBind();
				droyx.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, "select * from py_xs order by xsbh").Tables[0].DefaultView;
				droyx.DataTextField="xsmc";
				droyx.DataValueField="xsbh";
				droyx.DataBind();
			}
			
			// Only unrestricted users get the blank first entry. For them the course and room
			// pickers, which filter on txtYXSH, start by querying an empty department code, and
			// the instructor picker leaves out its department filter while droyx is blank.
			if(this.Session["Gmis_LoginUserYx"].ToString()=="")
			{
				txtYXSH.Items.Insert(0,new ListItem("--请选择--",""));
				droyx.Items.Insert(0,new ListItem("--请选择--",""));
			}
						


			// BindYf reads droxxxq.SelectedValue, so it has to run after the term selection above.
			BindYf();

			this.SearchYx1.BindDrop(false);
		}
		/// <summary>
		/// Builds the week grid for the selected term. It adds one rblYf and drpweek entry per week
		/// and, for each week, seven day labels with period checkboxes. Days outside the term's
		/// start and end dates are left empty.
		/// </summary>
		private void BindYf()
		{
			
       		
			// The arrays are sized 27 by 8 so week numbers 1 to 26 and day numbers 1 to 7 can be
			// used directly as indexes.
			chk = new CheckBoxList[27][];
			lbl =new Label[27][];
			for(int k=1;k<=26;k++)
			{
				chk[k]=new CheckBoxList[8];				
				lbl[k]=new Label[8];				
			}		
			// Period list shared by every day checkbox. id is the value; the text is a morning,
			// afternoon or evening prefix chosen by sjbz, followed by the period name. Rows are
			// ordered by sjbz, then sortid.
			DataView objDataViewCQ=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, "select id,case when sjbz='1' then '上午' when sjbz='2' then '下午' when sjbz='3' then '晚上' end+mc mc from py_kcjc order by sjbz,sortid").Tables[0].DefaultView;

			// The third column is the week count. DATEDIFF(week) counts the week boundaries
			// crossed between start and end, and +1 counts the first week, so a term that starts
			// and ends in the same week gives 1.
			System.Data.DataTable dttemp=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, "select begindate,enddate,datediff(week,begindate,enddate)+1 from py_tabterm where termcode=@termcode",new SqlParameter("@termcode",droxxxq.SelectedValue)).Tables[0];
			rblYf.Items.Clear();
			// A term code with no row leaves rblYf and both week dropdowns empty and the grid
			// unbound.
			if(dttemp.Rows.Count>0){
				DateTime dt1=DateTime.Parse(dttemp.Rows[0][0].ToString());
				DateTime dt2=DateTime.Parse(dttemp.Rows[0][1].ToString());
				DateTime dtm;
				int int_weeks=int.Parse(dttemp.Rows[0][2].ToString());			
				// GetCheckbox fills the arrays before the day loop below indexes them.
				GetCheckbox();
				// rblYf and both week dropdowns get the same entries, with the week number as
				// value. Their item counts later stand for the number of weeks in the term.
				for(int i=1;i<=int_weeks;i++)
				{
					ListItem item=new ListItem("第"+i.ToString()+"周",i.ToString());
					rblYf.Items.Add(item);	
					this.drpweek1.Items.Add(new ListItem(item.Text,item.Value));	
                    this.drpweek2.Items.Add(new ListItem(item.Text,item.Value));	
				}											
				// Defaults: week 1 is shown, and the copy range runs from the first week to the
				// last.
				rblYf.Items[0].Selected=true;	
				drpweek1.Items[0].Selected=true;
                drpweek2.SelectedIndex=drpweek2.Items.Count-1;

				int n;
			
				for(int j=1;j<=int_weeks;j++)
				{
					// n is the start date's weekday with Monday = 1 and Sunday = 7, so dt1 plus
					// (7·(j−1) − n + 1) days is the Monday of week j. Example: a term that starts
					// on a Wednesday gives n = 3, so week 1 begins two days before the start and
					// week 2 begins five days after it.
					switch(dt1.DayOfWeek)
					{
						case DayOfWeek.Monday:n=1;break;
						case DayOfWeek.Tuesday:n=2;break;
						case DayOfWeek.Wednesday:n=3;break;
						case DayOfWeek.Thursday:n=4;break;
						case DayOfWeek.Friday:n=5;break;
						case DayOfWeek.Saturday:n=6;break;
						case DayOfWeek.Sunday:n=7;break;
						default:n=0;break;
					}                
					dtm=dt1.AddDays((7*(j-1)-n+1));
					for(int m=1;m<=7;m++)
					{
						// m = 1 to 7 runs from Monday to Sunday, starting at that Monday.
						DateTime dtday=dtm.AddDays(m-1);	
               
						// Days before the start or after the end keep an empty label and an
						// unbound list. Later loops treat a list with no items as having nothing
						// to read, copy or save.
						if(dtday>=dt1 && dtday<=dt2)							
						{							
							// This yyyy-MM-dd label text is the rq value saved for every checked
							// period of the day, and the value matched when saved slots are
							// restored.
							lbl[j][m].Text=dtday.ToString("yyyy-MM-dd");
							chk[j][m].DataSource=objDataViewCQ;
							chk[j][m].DataBind();							
							//标出节假日
							if(dtday.ToString("MMdd")=="0501" || dtday.ToString("MMdd")=="1001" || dtday.ToString("MMdd")=="0101") 
							{
								// Days whose month and day are 0501, 1001 or 0101 are only drawn
								// in red; they can still be checked and saved like any other day.
								lbl[j][m].ForeColor=Color.Red;
								chk[j][m].ForeColor=Color.Red;
							}																														
						}				
							
					}		
				
				}
			}
		}

		
		/// <summary>
		/// 取得日期标签及节次复选框控件
		/// </summary>
		private void GetCheckbox()
		{
			// Maps every week 1 to 26 and day 1 to 7 by name into chk and lbl, whether or not the
			// term has that many weeks.
			for(int k=1;k<=26;k++)
			{				
				for(int i=1;i<8;i++)
				{
					chk[k][i]=(CheckBoxList)Page.FindControl("chk"+k+i);
					lbl[k][i]=(Label)Page.FindControl("lbl"+k+i);
				}
			
			}
		}
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// Handlers are attached during Init, so they are in place before Load and the postback
		/// events are raised.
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
			this.btnxz.Click += new System.EventHandler(this.btnxz_Click);
			this.btnxh.Click += new System.EventHandler(this.btnxh_Click);
			this.Linkbutton13.Click += new System.EventHandler(this.Linkbutton13_Click);
			this.btnxz_wsxk.Click += new System.EventHandler(this.btnxz_wsxk_Click);
			this.ImageButton1.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton1_Click);
			this.Linkbutton6.Click += new System.EventHandler(this.Linkbutton6_Click);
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
			this.dgDataXs1.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgDataXs1_PageIndexChanged);
			this.dgDataXs1.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgDataXs1_SortCommand);
			this.dgDataXs1.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgDataXs1_UpdateCommand);
			this.Linkbutton14.Click += new System.EventHandler(this.Linkbutton14_Click);
			this.Linkbutton15.Click += new System.EventHandler(this.Linkbutton15_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// 添加教学班
		/// </summary>
		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			// Course, room and capacity are required and checked in that order; only the first
			// missing one is reported, and nothing is saved.
			if(txtkcbh.Text.Trim()==""){PageCtrl.ShowMessage(this,"请选择课程！");}
			else if(txtjsbh.Text.Trim()==""){PageCtrl.ShowMessage(this,"请选择上课教室!");}
			else if(txtrnrs.Text.Trim()==""){PageCtrl.ShowMessage(this,"请输入容纳人数!");}
			else 
			{
				// Both limit boxes are then set to the total capacity, so this handler always
				// saves rnbxrs and rnxxrs equal to rnrs.
				if(txtrnxxrs.Text.Trim()==""){txtrnxxrs.Text="0";}
				txtrnbxrs.Text=txtrnrs.Text;
				txtrnxxrs.Text=txtrnrs.Text;
				
				// An empty Label2 counts as 0, and txtrnrs must be integer text. Example: 45
				// listed students against a capacity of 40 shows the message and saves nothing.
				if(Int32.Parse(ts.IsStringEmpty(Label2.Text,"0"))>Int32.Parse(txtrnrs.Text))
					PageCtrl.ShowMessage(this,"人工安排和网上选课的人数已经超过了班级的容纳人数，请进行调整!");
				else
				{


					py_kkbj_jx objClass=new py_kkbj_jx();
					py_kkbj_xkjg_jx objfee=new py_kkbj_xkjg_jx();
				
					// With no id, the details for '0' serve only as the object to fill. The fields
					// set below replace the loaded values, and Add assigns the real id.
					py_kkbj_jxDetails classinfo=objClass.GetDetails(ts.IsNull(Request.QueryString["id"],"0").ToString());

					classinfo.termcode=droxxxq.SelectedValue;
					classinfo.bjmc=txtbjmc.Text;
					classinfo.kcbh=txtkcbh.Text;
					classinfo.yx=txtYXSH.SelectedValue;
					classinfo.kcmc=txtkcmc.Text;
					// kccs is always saved as '1' and bz as empty text.
					classinfo.kccs="1";
					classinfo.kcxf=txtKCXF.Text;
					classinfo.kczxs=txtKCZXS.Text;
					classinfo.zjjsbh=txtzjjsbh.Text;
					classinfo.fjjs=txtfjjs.Text;
					classinfo.jsbh=txtjsbh.Text;
					if(txtkkfs.Checked==true){classinfo.kkfs="1";}else{classinfo.kkfs="0";}
					classinfo.rnrs=txtrnrs.Text;
					classinfo.rnbxrs=txtrnbxrs.Text;
					classinfo.rnxxrs=txtrnxxrs.Text;
					// xkrs is the combined list size shown in Label2.
					classinfo.xkrs=Label2.Text;
					classinfo.sksj=txtsksjms.Text;
					classinfo.bz="";
			
					LogicLayer.py_kkbj_xkjg_jxDetails feedetail;
					//如果是编辑状态,则
					//删除原先的数据,重新导入
					SqlConnection conn = new SqlConnection(GmisData.DbConfig.GetSetting());
					// One connection and one transaction cover the class row, its students, its
					// slots and the roster copies, so a clash found at the end undoes all of them
					// together.
					conn.Open();			
					SqlTransaction tran =conn.BeginTransaction();
					try
					{
						// Add returns the new id, which every later statement of the save uses as
						// bjid.
						if(ts.IsNull(Request.QueryString["id"],"").ToString()=="")
							classinfo.id=objClass.Add(classinfo,tran);
						else
							objClass.Update(classinfo,tran);

						//保存班学生记录	
						if(ts.IsNull(Request.QueryString["id"],"").ToString()!="")
							SqlData.ExecuteNonQuery(tran,CommandType.Text,"delete py_kkbj_xkjg_jxs where bjid=@bjid",new SqlParameter("@bjid",classinfo.id));
						// On edit, the existing student rows were deleted just above and every
						// listed student is inserted again. As a result all of them get today's
						// date as xksj, not the date they first joined.
						for(int i=0;i<chklistrgap.Items.Count;i++)
						{
							feedetail=new LogicLayer.py_kkbj_xkjg_jxDetails();
							feedetail.xh=chklistrgap.Items[i].Value;
							feedetail.bjid=classinfo.id;
							feedetail.lb="0";
							feedetail.xksj=System.DateTime.Now.ToString("yyyy-MM-dd");
							objfee.Add(feedetail,tran);				
						}
						for(int i=0;i<chklistwsxk.Items.Count;i++)
						{
							feedetail=new LogicLayer.py_kkbj_xkjg_jxDetails();
							feedetail.xh=chklistwsxk.Items[i].Value;
							feedetail.bjid=classinfo.id;
							feedetail.lb="1";
							feedetail.xksj=System.DateTime.Now.ToString("yyyy-MM-dd");
							objfee.Add(feedetail,tran);				
						}
					
						//修改班级后，检测是否还有相同学生的类似班级，如果有，即是几周几次课程中有不同的班级
						//则自动关联为同一班级
						System.Data.DataTable dttemp2= SqlData.ExecuteDataset(tran,CommandType.Text,"select [id] from py_kkbj_jxs where kcbh=@kcbh and bjmc in(select bjmc from py_kkbj_jxs where [id]=@id) and [id]<>@id",new SqlParameter("@kcbh",txtkcbh.Text),new SqlParameter("@id",classinfo.id)).Tables[0];
						// dttemp2 holds the other classes with the same course code and the same
						// bjmc as this one. Each has its student rows replaced by this class's two
						// lists and its xkrs set to Label2, so same-named classes of a course end
						// up with one shared roster. Example: saving one of two classes that share
						// a name copies its students into the other.
						for(int j=0;j<dttemp2.Rows.Count;j++)
						{
							SqlData.ExecuteNonQuery(tran,CommandType.Text,"delete py_kkbj_xkjg_jxs where bjid=@bjid",new SqlParameter("@bjid",dttemp2.Rows[j]["id"].ToString()));						
							for(int i=0;i<chklistrgap.Items.Count;i++)
							{
								feedetail=new LogicLayer.py_kkbj_xkjg_jxDetails();
								feedetail.xh=chklistrgap.Items[i].Value;
								feedetail.bjid=dttemp2.Rows[j]["id"].ToString();
								feedetail.lb="0";
								feedetail.xksj=System.DateTime.Now.ToString("yyyy-MM-dd");
								objfee.Add(feedetail,tran);				
							}
							for(int i=0;i<chklistwsxk.Items.Count;i++)
							{
								feedetail=new LogicLayer.py_kkbj_xkjg_jxDetails();
								feedetail.xh=chklistwsxk.Items[i].Value;
								feedetail.bjid=dttemp2.Rows[j]["id"].ToString();
								feedetail.lb="1";
								feedetail.xksj=System.DateTime.Now.ToString("yyyy-MM-dd");
								objfee.Add(feedetail,tran);				
							}
							SqlData.ExecuteNonQuery(tran,CommandType.Text,"update py_kkbj_jxs set xkrs=@xkrs where [id]=@id",new SqlParameter("@xkrs",Label2.Text),new SqlParameter("@id",dttemp2.Rows[j]["id"].ToString()));
						}

						#region 时间段管理
						//保存时间段管理

						if(ts.IsNull(Request.QueryString["id"],"").ToString()!="")
						{
							// Editing replaces all slot rows of the class; a new class has none to
							// delete.
							SqlData.ExecuteNonQuery(tran,CommandType.Text,"delete py_kkbj_sj_jxs where bjid=@bjid",new SqlParameter("@bjid",classinfo.id));
						}

						// Walks weeks 1 to the term's week count and days 1 to 7 by control name
						// and inserts one row per checked period. Each row holds the day's date
						// label as rq, the period id as jcid and the period text as jcmc. The
						// VALUES list names no columns, so its order has to follow the table's
						// column order.
						for(int k=1;k<=drpweek2.Items.Count;k++)
						{
							for(int m=1;m<=7;m++)
							{
								CheckBoxList objchklist=(CheckBoxList)Page.FindControl("chk"+k+m);
								Label objlbl=(Label)Page.FindControl("lbl"+k+m);
								if(objchklist!=null && objlbl!=null)
								{
									for(int n=0;n<objchklist.Items.Count;n++)
									{
										if(objchklist.Items[n].Selected)
										{
											SqlData.ExecuteNonQuery(tran,CommandType.Text,
												"insert into py_kkbj_sj_jxs values(@bjid,@rq,@jcid,@jcmc)",
												new SqlParameter("@bjid",classinfo.id),
												new SqlParameter("@rq",objlbl.Text),
												new SqlParameter("@jcid",objchklist.Items[n].Value),
												new SqlParameter("@jcmc",objchklist.Items[n].Text));
										}
									}
								}
							}
						}
						
						#endregion

						#region 教室冲突检查

						// Room clash. b is another class with the same room (jsbh) and term as
						// this class c, a is one of b's slots, and d is a slot of this class on
						// the same date and period. The query reads this class's slots inserted
						// above in the same transaction, so it must stay after those inserts. TOP
						// 10 caps how many clashes are listed.
						string tmp= "select top 10 a.*,b.jsbh from py_kkbj_sj_jxs a ";
						tmp+=" join py_kkbj_jxs b on a.bjid=b.id ";
						tmp+=" join py_kkbj_jxs c on b.jsbh=c.jsbh and b.termcode=c.termcode  ";
						tmp+=" join py_kkbj_sj_jxs d on a.rq=d.rq and a.jcid=d.jcid ";
						tmp+=" where c.id=@id and b.id<>@id and d.bjid=@id and a.bjid<>@id";

						System.Data.DataTable dttemp= SqlData.ExecuteDataset(tran,CommandType.Text,tmp,new SqlParameter("@id",classinfo.id)).Tables[0];
						string jc="";
						foreach(System.Data.DataRow dr1 in dttemp.Rows)
						{
							// Each clash adds one line: the date as yyyy年MM月dd日, the period name
							// and the clash text. The doubled backslashes put the characters \n\r
							// into the text, not actual line breaks.
							jc=jc+DateTime.Parse(dr1["rq"].ToString()).ToString("yyyy年MM月dd日")+" "+dr1["jcmc"].ToString()+"教室冲突!\\n\\r";
						}
						// Any clash clears the schedule summary and throws. The catch then rolls
						// back the class, its students, the roster copies and the slots.
						if(jc!=""){
							txtsksjms.Text="";					
							throw new Exception(jc);
						}
						#endregion
						#region 任务教师检查

						// Same join with the instructor code zjjsbh in place of the room: it finds
						// another class of the same term with the same instructor on the same date
						// and period.
						tmp= "select top 10 a.*,b.zjjsbh from py_kkbj_sj_jxs a ";
						tmp+=" join py_kkbj_jxs b on a.bjid=b.id ";
						tmp+=" join py_kkbj_jxs c on b.zjjsbh=c.zjjsbh and b.termcode=c.termcode  ";
						tmp+=" join py_kkbj_sj_jxs d on a.rq=d.rq and a.jcid=d.jcid ";
						tmp+=" where c.id=@id and b.id<>@id and d.bjid=@id and a.bjid<>@id";
						
						dttemp= SqlData.ExecuteDataset(tran,CommandType.Text,tmp,new SqlParameter("@id",classinfo.id)).Tables[0];
						jc="";
						foreach(System.Data.DataRow dr1 in dttemp.Rows)
						{
							jc=jc+DateTime.Parse(dr1["rq"].ToString()).ToString("yyyy年MM月dd日")+" "+dr1["jcmc"].ToString()+"任课教师冲突!\\n\\r";
						}
						if(jc!=""){
							txtsksjms.Text="";					
							throw new Exception(jc);
						}
						#endregion

						// Commit comes only after both clash checks pass.
						tran.Commit();
						Response.Redirect("pk_jxs.aspx", false);	// true would end the request inside the try: its catch rolls the committed transaction back
					}
					catch(Exception ex)
					{
						// Rolls back every write of this save, including the roster copies to
						// same-named classes, and shows the exception text; for a clash that text
						// is the list built above.
						tran.Rollback();				
						PageCtrl.ShowMessage(this,"保存出错! "+ex.Message);
					}
					finally
					{
						// The connection is closed on success and failure alike.
						conn.Close();
					}
				}
			}
		}
		/// <summary>
		/// Close buttons for the room and instructor panels. Page_Load has already hidden both at
		/// the start of the request, so these only keep them hidden.
		/// </summary>
		private void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			tbljs.Visible=false;
		}
		private void Imagebutton3_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			tblrkjs.Visible=false;
		}
		#region 当前班级课程选项目
		/// <summary>
		/// 选择课程教材
		/// </summary>
		private void choosekc_Click(object sender, System.EventArgs e)
		{
			// Shows the course panel and binds it using the page index and sort kept in Session.
			tblkc.Visible=true;
			BindDataKc();
		}
		/// <summary>
		/// 课程信息显示
		/// </summary>
		private void dgDatakc_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			tblkc.Visible=true;
			// The new page index is kept in Session["kcpage"] because BindDataKc reads the index
			// from there, not from the event.
			this.Session["kcpage"]=e.NewPageIndex;
			BindDataKc();
		}
		private void dgDatakc_SortCommand(object source, DataGridSortCommandEventArgs e)
		{
			tblkc.Visible=true;
			// Sorting again by the stored column switches it to descending. Any other click,
			// including one on a column stored as 'x desc', stores plain ascending. Example:
			// clicking kcmc twice gives 'kcmc desc', and a third click gives 'kcmc'.
			if(ts.IsNull(this.Session["choosekcsort"],"").ToString()==e.SortExpression)
				this.Session["choosekcsort"]=e.SortExpression + " desc";
			else
				this.Session["choosekcsort"]=e.SortExpression;
			BindDataKc();
		}
		/// <summary>
		/// 搜索课程信息
		/// </summary>
		private void cmdSeachEmp_Click(object sender, System.EventArgs e)
		{
			// A new search keeps the stored page index. BindDataKc falls back to the last page
			// when that index is out of range.
			tblkc.Visible=true;
			BindDataKc();
		}
		/// <summary>
		/// 绑定课程信息
		/// </summary>
		private void BindDataKc()
		{
			// Lists courses of the department chosen in txtYXSH that have pybj '1' and a kkjj of
			// '2' or equal to the current term's xqjj from v_current_term. jsxm is the name of the
			// course's instructor from py_rkjs.
			string strsql="select kcbh,kcmc,pybj, sj,kcxf,kczxs,kkjj,kkfs,jsbh,jsml,jsxm=(select jsxm from py_rkjs where jsbh=py_kc.jsbh)";
			strsql=strsql+" from py_kc where yxsh=@yxsh and pybj='1' and (kkjj='2' or kkjj=(select xqjj from v_current_term)) ";

			// The keyword matches the course code or name as a substring. @keyword is always
			// passed and simply goes unused when the box is empty.
			if(txtSeachkc.Text!=""){strsql=strsql+" and (kcbh like @keyword or kcmc like @keyword) ";}
			strsql+=" order by kcbh ";
			System.Data.DataView dataview=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, strsql,
				new SqlParameter("@yxsh",txtYXSH.SelectedValue),
				new SqlParameter("@keyword","%"+txtSeachkc.Text+"%")).Tables[0].DefaultView;
			// The page index and sort come from Session, so they survive across requests for the
			// rest of the user's session.
			dgDatakc.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["kcpage"],"0").ToString());
			dataview.Sort=ts.IsNull(this.Session["choosekcsort"],"").ToString();
			dgDatakc.PageSize=int.Parse(PageBase.sPageSize);
			dgDatakc.DataSource=dataview;
			// When the stored page index is past the last page, DataBind throws and the catch
			// binds again on the last page by PageCount. Example: page 5 kept from an earlier
			// search when the new results have only 2 pages.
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
		/// <summary>
		/// 课程信息显示
		/// </summary>
		private void dgDatakc_UpdateCommand(object source, DataGridCommandEventArgs e)
		{
			// Cell positions are fixed. Cell 0 is the course code and cell 1 the name, which also
			// becomes the default class name. Cells 2 and 3 go to txtKCXF and txtKCZXS, cell 4 is
			// the teaching-mode code, cells 5 and 6 are the instructor code and name, cell 7 goes
			// to txtfjjs, and cell 8 becomes 是 when it is '1'.
			txtkcbh.Text=e.Item.Cells[0].Text;
			txtkcmc.Text=e.Item.Cells[1].Text;
			txtbjmc.Text=e.Item.Cells[1].Text;
			txtKCXF.Text=e.Item.Cells[2].Text;
			txtKCZXS.Text=e.Item.Cells[3].Text;
			txtskfs.Text=e.Item.Cells[4].Text;
			lblskfs.Text=(string)SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select skfs from dm_skfs where skfsm=@skfsm",new SqlParameter("@skfsm",e.Item.Cells[4].Text));
			// Empty grid cells render as "&nbsp;", which is stripped so the text boxes are left
			// empty instead.
			txtzjjsbh.Text=e.Item.Cells[5].Text.Replace("&nbsp;","");
			txtzjjsxm.Text=e.Item.Cells[6].Text.Replace("&nbsp;","");
			txtfjjs.Text=e.Item.Cells[7].Text.Replace("&nbsp;","");
			txtsj.Text=e.Item.Cells[8].Text=="1" ? "是": "";
			// Closes the panel. The next line sets txtrnbxrs to the number of students whose plan
			// row for this course has kclx '1' and an xxxq that matches their current dqxq; cmdAdd
			// later overwrites that box with the capacity.
			tblkc.Visible=false;

			
			//计算人员容纳量
			txtrnbxrs.Text=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(),CommandType.Text,"select count(a.xh) from py_pyjh a join xj b on a.xh=b.xh where kcbh=@kcbh and kclx='1' and a.xxxq=b.dqxq ",new SqlParameter("@kcbh",txtkcbh.Text)),"").ToString();

			// Both lists are reloaded from the saved rows of the class in the query string, so
			// students added since the last save are dropped. For a new class the bjid is empty
			// text.
			DataTable dttemp = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select id,xh,bjid,lb,xksj,xm=(select xh+' '+xm from xj_jxsjbxx where xj_jxsjbxx.xh=a.xh) from py_kkbj_xkjg_jxs a where a.lb='0' and  a.bjid=@bjid",new SqlParameter("@bjid",ts.IsNull(Request.QueryString["id"],"").ToString())).Tables[0];
			chklistrgap.DataSource=dttemp.DefaultView;
			chklistrgap.DataBind();

			dttemp = SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select id,xh,bjid,lb,xksj,xm=(select xh+' '+xm from xj_jxsjbxx where xj_jxsjbxx.xh=a.xh) from py_kkbj_xkjg_jxs a where a.lb='1' and  a.bjid=@bjid",new SqlParameter("@bjid",ts.IsNull(Request.QueryString["id"],"").ToString())).Tables[0];
			chklistwsxk.DataSource=dttemp.DefaultView;
			chklistwsxk.DataBind();

			// The counts are reset to match the reloaded lists.
			int intzs=chklistrgap.Items.Count+chklistwsxk.Items.Count;
			Label2.Text=intzs.ToString();
			lblbxrs.Text=chklistrgap.Items.Count.ToString();
			lblxxrs.Text=chklistwsxk.Items.Count.ToString();

		}
		#endregion
		#region 任课教师选择
		/// <summary>
		/// Shows the instructor panel bound with its stored page and sort.
		/// </summary>
		private void LinkButton1_Click(object sender, System.EventArgs e)
		{
			tblrkjs.Visible=true;
			BindDataRkjs();
		}
		private void dgDatarkjs_UpdateCommand(object source, DataGridCommandEventArgs e)
		{
			// Cell 0 is the instructor code and cell 1 the name; only these two boxes change.
			txtzjjsbh.Text=e.Item.Cells[0].Text;
			txtzjjsxm.Text=e.Item.Cells[1].Text;
			tblrkjs.Visible=false;
		}
		private void dgDatarkjs_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			tblrkjs.Visible=true;
			// Session["rkjspage"] and Session["chooserkjssort"] hold this grid's page and sort,
			// the same way the course picker's keys do.
			this.Session["rkjspage"]=e.NewPageIndex;
			BindDataRkjs();
		}
		private void dgDatarkjs_SortCommand(object source, DataGridSortCommandEventArgs e)
		{
			tblrkjs.Visible=true;
			if(ts.IsNull(this.Session["chooserkjssort"],"").ToString()==e.SortExpression)
				this.Session["chooserkjssort"]=e.SortExpression + " desc";
			else
				this.Session["chooserkjssort"]=e.SortExpression;
			BindDataRkjs();
		}
		private void Linkbutton4_Click(object sender, System.EventArgs e)
		{
			tblrkjs.Visible=true;
			BindDataRkjs();
		}
		private void BindDataRkjs()
		{
			// *= is the older SQL Server outer-join form, so every instructor row is kept and gets
			// a title from dm_zyjszw only where zcbm matches. The remaining filters are appended
			// with AND after it.
			string strsql=" select a.*,b.zyjszw";

						strsql+=" from py_rkjs a,dm_zyjszw b where a.zcbm*=b.zyjszwm";

			if(txtsearchrkjs.Text!=""){strsql=strsql+" and (jsbh like @keyword or jsxm like @keyword) ";}
			// The department filter comes from droyx and is left out while droyx is blank.
			if(droyx.SelectedValue!=""){strsql=strsql+" and a.yxsh=@yxsh";}
			strsql+=" order by jsbh ";
			System.Data.DataView dataview=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, strsql,
				new SqlParameter("@keyword","%"+txtsearchrkjs.Text+"%"),
				new SqlParameter("@yxsh",droyx.SelectedValue)).Tables[0].DefaultView;
			dgDatarkjs.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["rkjspage"],"0").ToString());
			dataview.Sort=ts.IsNull(this.Session["chooserkjssort"],"").ToString();
			dgDatarkjs.PageSize=int.Parse(PageBase.sPageSize);
			dgDatarkjs.DataSource=dataview;
			// Same fallback to the last page as the course picker when the stored index is out of
			// range.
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
		#endregion
		#region 关闭课程选择
		/// <summary>
		/// 关闭课程列表
		/// </summary>
		private void Imagebutton2_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			tblkc.Visible=false;
		}
		#endregion
		#region 教室选择
		/// <summary>
		/// 选择教室
		/// </summary>
		private void LinkButton2_Click(object sender, System.EventArgs e)
		{
			// Shows the room panel and binds it with its stored page and sort.
			tbljs.Visible=true;
			BindDataJs();
		}
		private void BindDataJs()
		{
						
			// Lists rooms of the department chosen in txtYXSH. jslx is the room-type name looked
			// up by jslxbm, and the keyword matches jslbh or dz.
			string strsql=" select jslbh,jslxbm,yxsh,dz,skrl,ksrl,sb,sb,jslx=(select jslxmc from dm_jslx where jslxbm=py_jsjbxx.jslxbm) ";
			strsql=strsql+" from py_jsjbxx where yxsh=@yxsh ";
			if(txtsearchjs.Text!=""){strsql=strsql+" and (jslbh like @keyword or dz like @keyword) ";}
			strsql+=" order by jslbh ";
			System.Data.DataView dataview=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, strsql,
				new SqlParameter("@yxsh",txtYXSH.SelectedValue),
				new SqlParameter("@keyword","%"+txtsearchjs.Text+"%")).Tables[0].DefaultView;
			// Session["jspage"] and Session["choosejssort"] hold this grid's page and sort.
			dgDataJs.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["jspage"],"0").ToString());
			dataview.Sort=ts.IsNull(this.Session["choosejssort"],"").ToString();
			dgDataJs.PageSize=int.Parse(PageBase.sPageSize);
			dgDataJs.DataSource=dataview;
			// Out-of-range page index falls back to the last page, as in the other pickers.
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
		private void dgDataJs_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			tbljs.Visible=true;
			this.Session["jspage"]=e.NewPageIndex;
			BindDataJs();
		}
		private void dgDataJs_SortCommand(object source, DataGridSortCommandEventArgs e)
		{
			tbljs.Visible=true;
			if(ts.IsNull(this.Session["choosejssort"],"").ToString()==e.SortExpression)
				this.Session["choosejssort"]=e.SortExpression + " desc";
			else
				this.Session["choosejssort"]=e.SortExpression;
			BindDataJs();
		}		
		private void dgDataJs_UpdateCommand(object source, DataGridCommandEventArgs e)
		{
			// Cell 0 is the room code, 1 the name, 2 the capacity and 3 the type. The capacity
			// also becomes the class capacity txtrnrs, which the save compares with the student
			// count.
			txtjsbh.Text=e.Item.Cells[0].Text;
			txtjsmc.Text=e.Item.Cells[1].Text;
			txtjsrnrs.Text=e.Item.Cells[2].Text;
			txtrnrs.Text=txtjsrnrs.Text;
			txtjslx.Text=e.Item.Cells[3].Text;
			// The room panel closes because Page_Load hid it at the start of this request and
			// nothing here shows it again.
			tblrkjs.Visible=false;
		}
		#endregion
		#region 日期及时间选择
		/// <summary>
		/// 选择周次
		/// </summary>
		private void rblYf_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Page_Load never resets tblchosksj, so it stays as this handler leaves it.
			tblchosksj.Visible=true;
			// The week number is the index + 1, and only that week's table is shown.
			int i=rblYf.SelectedIndex+1;
			HtmlTable tb=(HtmlTable)Page.FindControl("week"+i.ToString());
			// drpweek1 is moved to the shown week, so the start of the copy range follows the
			// displayed week.
			for(int k=0;k<this.drpweek1.Items.Count;k++)
			{
				if(drpweek1.Items[k].Selected){drpweek1.Items[k].Selected=false;}
				if(rblYf.SelectedValue==drpweek1.Items[k].Value){drpweek1.Items[k].Selected=true;}
			}
			tb.Visible=true;

		}
		private void LinkButton8_Click(object sender, System.EventArgs e)
		{
			// Toggles the schedule area and shows the current week table again, which Page_Load
			// had hidden.
			tblchosksj.Visible=!tblchosksj.Visible;
			int i=rblYf.SelectedIndex+1;
			HtmlTable tb=(HtmlTable)Page.FindControl("week"+i.ToString());
			tb.Visible=true;

		}
		/// <summary>
		/// 每周设置
		/// </summary>
		private void Button1_Click(object sender, System.EventArgs e)
		{
			#region
			// The week shown in rblYf is the template for the copy.
			int intzc=rblYf.SelectedIndex+1;
			string strqx=""; 
			// Shows the template week again and resets drpweek1 to it, so after this call the copy
			// range starts at the displayed week.
			rblYf_SelectedIndexChanged(sender,e);
			// alllist[j] is the template week's list for day j; index 0 is unused.
			CheckBoxList[] alllist=new CheckBoxList[8];
			for(int j=1;j<=7;j++)
			{
				string str="";				
				string zjh="";
				alllist[j]=(CheckBoxList)Page.FindControl("chk"+intzc+j);
				if(alllist[j]!=null && alllist[j].Items.Count>0)
				{
					// strqx collects, for each template day with checked periods, the day name and
					// the comma-joined period texts; the trailing comma is cut off.
					str=PageCtrl.GetWeekName(j);
					for(int i=0;i<alllist[j].Items.Count;i++)
					{
						if(alllist[j].Items[i].Selected)
						{
							zjh=zjh+alllist[j].Items[i].Text+",";            
						}
					}
					if(zjh!="")
					{						
						strqx=strqx+" "+str+"-"+zjh.Substring(0,zjh.Length-1);            
					}
				}
			}
			// Clears every week except the template. k = 0 finds no control, and the upper bound
			// is the week count.
			for(int k=0;k<=drpweek1.Items.Count;k++)
			{
				if(k!=rblYf.SelectedIndex+1)
				{
					for(int j=1;j<=7;j++)
					{
						CheckBoxList checkboxlist=(CheckBoxList)Page.FindControl("chk"+k+j);
						if(checkboxlist!=null)
						{
							for(int i=0;i<checkboxlist.Items.Count;i++){checkboxlist.Items[i].Selected=false;}
						}

					}
				}
			}
			// Odd weeks from the start week to drpweek2's week receive the template. k >
			// drpweek1.SelectedIndex means k is at least the start week, because the index is the
			// week number minus 1. Each item takes the template item at the same position, so
			// every bound day needs the same period list. Example: start 3, end 8 fills weeks 3, 5
			// and 7.
			for(int k=1;k<=drpweek2.SelectedIndex+1;k=k+2)
			{
				if(k>drpweek1.SelectedIndex)
				{
					for(int j=1;j<=7;j++)
					{
						CheckBoxList checkboxlist=(CheckBoxList)Page.FindControl("chk"+k+j);
						// Template days outside the term have no items and are skipped; target
						// days outside the term have no items to set.
						if(checkboxlist!=null && alllist[j].Items.Count>0)
						{
							for(int i=0;i<checkboxlist.Items.Count;i++){checkboxlist.Items[i].Selected=alllist[j].Items[i].Selected;}
						}

					}
				}
			}
			// Even weeks in the range are cleared. If the template week is itself even, it is
			// cleared here too, and its pattern survives only in the summary text.
			for(int k=2;k<=drpweek2.SelectedIndex+1;k=k+2)
			{
				if(k>drpweek1.SelectedIndex)
				{
					for(int j=1;j<=7;j++)
					{
						CheckBoxList checkboxlist=(CheckBoxList)Page.FindControl("chk"+k+j);
						if(checkboxlist!=null)
						{
							for(int i=0;i<checkboxlist.Items.Count;i++){checkboxlist.Items[i].Selected=false;}
						}

					}
				}
			}

			// The summary is 第, start, -, end, 周;单周, then one day-and-periods group per template
			// day.
			this.txtsksjms.Text="第"+drpweek1.SelectedValue+"-"+drpweek2.SelectedValue+"周;单周"+strqx;

			#endregion
		
		}
		/// <summary>
		/// Same steps as Button1 with the parity swapped: even weeks in the range receive the
		/// template and odd weeks are cleared. An odd template week is cleared by the last loop.
		/// Example: start 3, end 8 leaves weeks 4, 6 and 8 and clears 3, 5 and 7.
		/// </summary>
		private void Button2_Click(object sender, System.EventArgs e)
		{
			int intzc=rblYf.SelectedIndex+1;
			string strqx=""; 
			rblYf_SelectedIndexChanged(sender,e);

			CheckBoxList[] alllist=new CheckBoxList[8];
			for(int j=1;j<=7;j++)
			{
				string str="";				
				string zjh="";
				alllist[j]=(CheckBoxList)Page.FindControl("chk"+intzc+j);
				if(alllist[j]!=null && alllist[j].Items.Count>0)
				{
					str=PageCtrl.GetWeekName(j);
					for(int i=0;i<alllist[j].Items.Count;i++)
					{
						if(alllist[j].Items[i].Selected)
						{
							zjh=zjh+alllist[j].Items[i].Text+",";            
						}
					}
					if(zjh!="")
					{						
						strqx=strqx+" "+str+"-"+zjh.Substring(0,zjh.Length-1);            
					}
				}
			}
			for(int k=0;k<=drpweek1.Items.Count;k++)
			{
				if(k!=rblYf.SelectedIndex+1)
				{
					for(int j=1;j<=7;j++)
					{
						CheckBoxList checkboxlist=(CheckBoxList)Page.FindControl("chk"+k+j);
						if(checkboxlist!=null)
						{
							for(int i=0;i<checkboxlist.Items.Count;i++){checkboxlist.Items[i].Selected=false;}
						}

					}
				}
			}
			for(int k=2;k<=drpweek2.SelectedIndex+1;k=k+2)
			{
				if(k>drpweek1.SelectedIndex)
				{
					for(int j=1;j<=7;j++)
					{
						CheckBoxList checkboxlist=(CheckBoxList)Page.FindControl("chk"+k+j);
						if(checkboxlist!=null && alllist[j].Items.Count>0)
						{
							for(int i=0;i<checkboxlist.Items.Count;i++){checkboxlist.Items[i].Selected=alllist[j].Items[i].Selected;}
						}

					}
				}
			}
			for(int k=1;k<=drpweek2.SelectedIndex+1;k=k+2)
			{
				if(k>drpweek1.SelectedIndex)
				{
					for(int j=1;j<=7;j++)
					{
						CheckBoxList checkboxlist=(CheckBoxList)Page.FindControl("chk"+k+j);
						if(checkboxlist!=null)
						{
							for(int i=0;i<checkboxlist.Items.Count;i++){checkboxlist.Items[i].Selected=false;}
						}

					}
				}
			}

			// The summary carries 双周 in place of Button1's 单周.
			this.txtsksjms.Text="第"+drpweek1.SelectedValue+"-"+drpweek2.SelectedValue+"周;双周"+strqx;

		}
		/// <summary>
		/// Copies the template to every week from the start to the end week and clears all others;
		/// its summary carries no parity marker.
		/// </summary>
		private void Button3_Click(object sender, System.EventArgs e)
		{
			int intzc=rblYf.SelectedIndex+1;
			string strqx=""; 
			rblYf_SelectedIndexChanged(sender,e);

			CheckBoxList[] alllist=new CheckBoxList[8];
			for(int j=1;j<=7;j++)
			{
				string str="";				
				string zjh="";
				alllist[j]=(CheckBoxList)Page.FindControl("chk"+intzc+j);
				if(alllist[j]!=null && alllist[j].Items.Count>0)
				{
					str=PageCtrl.GetWeekName(j);
					for(int i=0;i<alllist[j].Items.Count;i++)
					{
						if(alllist[j].Items[i].Selected)
						{
							zjh=zjh+alllist[j].Items[i].Text+",";            
						}
					}
					if(zjh!="")
					{						
						strqx=strqx+" "+str+"-"+zjh.Substring(0,zjh.Length-1);            
					}
				}
			}
			for(int k=0;k<=drpweek1.Items.Count;k++)
			{
				if(k!=rblYf.SelectedIndex+1)
				{
					for(int j=1;j<=7;j++)
					{
						CheckBoxList checkboxlist=(CheckBoxList)Page.FindControl("chk"+k+j);
						if(checkboxlist!=null)
						{
							for(int i=0;i<checkboxlist.Items.Count;i++){checkboxlist.Items[i].Selected=false;}
						}

					}
				}
			}
			// Example: start 3, end 8 fills weeks 3 to 8. Weeks before 3 and after 8 stay cleared
			// by the loop above.
			for(int k=1;k<=drpweek2.SelectedIndex+1;k++)
			{
				if(k>drpweek1.SelectedIndex)
				{
					for(int j=1;j<=7;j++)
					{
						CheckBoxList checkboxlist=(CheckBoxList)Page.FindControl("chk"+k+j);
						if(checkboxlist!=null && alllist[j].Items.Count>0)
						{
							for(int i=0;i<checkboxlist.Items.Count;i++){checkboxlist.Items[i].Selected=alllist[j].Items[i].Selected;}
						}

					}
				}
			}
			this.txtsksjms.Text="第"+drpweek1.SelectedValue+"-"+drpweek2.SelectedValue+"周;"+strqx;
		}
		#endregion
		#region 学生选择		
		private void Linkbutton11_Click(object sender, System.EventArgs e)
		{
			// Opens the student picker and the student list area. The grid itself is bound only by
			// a search, paging, sorting or an add.
			tblchoskxs.Visible=true;
			tblskxs.Visible=true;
		}
		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindDataChoxs();
		}
		private void BindDataChoxs()
		{
			// A course has to be chosen first because the query filters on it.
			if(txtkcbh.Text.Trim()=="")
			{
				PageCtrl.ShowMessage(this,"请您先选择课程!");
				tblskxs.Visible=false;
				return;
			}
			tblskxs.Visible=true;			
			System.Collections.ArrayList parms=new System.Collections.ArrayList();
			// Every student already in either list becomes an @xhlistN parameter so the grid
			// leaves them out; the trailing comma is then cut off.
			string strsql=BuildXhParams(parms);
			if(strsql!=""){ strsql=strsql.Substring(0,strsql.Length-1);}

			StringBuilder xkobjStrBld= new StringBuilder();
			xkobjStrBld.Length=0;
			xkobjStrBld.Append("select a.xh,a.xm,b.mc zymc from xj_jxsjbxx  a ");

			xkobjStrBld.Append(" left join py_zy b on a.zydm=b.zydm where 1=1");


			if(SearchYx1.yxValue!="")
			{
				xkobjStrBld.Append(" and yxsh=@yxsh");
			}			
			
			// Leaves out students with a score of 60 or more for this course in py_cj_jxs. It also
			// leaves out anyone with a row in any class of this course, including this class's
			// saved students.
			xkobjStrBld.Append(" and  xh not in(select xh from py_cj_jxs where py_cj_jxs.xh=a.xh and kcbh=@kcbh and cj>=60)");
			xkobjStrBld.Append(" and xh not in(select xh from py_kkbj_xkjg_jxs where bjid in(select [id] from py_kkbj_jxs where kcbh=@kcbh) )");
			// Optional filter: bjbh equal to the text in txtbjbh.
			if(txtbjbh.Text.Trim()!="")
				xkobjStrBld.Append("and a.bjbh=@bjbh");
			
			if(strsql!="")
				xkobjStrBld.Append(" and xh not in("+strsql+")");
			
			xkobjStrBld.Append(" order by a.xh");
			

			// All three parameters are always added, whether or not their clauses were appended.
			parms.Add(new SqlParameter("@yxsh",SearchYx1.yxValue+""));
			parms.Add(new SqlParameter("@kcbh",txtkcbh.Text));
			parms.Add(new SqlParameter("@bjbh",txtbjbh.Text.Trim()));
			System.Data.DataView dataview=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, xkobjStrBld.ToString(),
				(SqlParameter[])parms.ToArray(typeof(SqlParameter))).Tables[0].DefaultView;
			dgDataXs1.CurrentPageIndex=int.Parse(ts.IsNull(this.Session["chojxspage"],"0").ToString());
			dataview.Sort=ts.IsNull(this.Session["chojxssort"],"").ToString();
			// This grid pages with sPageSmallSize rather than sPageSize.
			dgDataXs1.PageSize=int.Parse(PageBase.sPageSmallSize);
			dgDataXs1.DataSource=dataview;
			// Out-of-range page index falls back to the last page.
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
		/// 增加入班学生
		/// </summary>
		private void Linkbutton14_Click(object sender, System.EventArgs e)
		{
			// Adds every student on the grid's current page to chklistrgap. The first one already
			// in either list ends the handler at once: students added before it stay, but the
			// counts and the grid are not refreshed.
			tblskxs.Visible=true;
			for(int i=0;i<dgDataXs1.Items.Count;i++)
			{
				//判断
				for(int j=0;j<chklistrgap.Items.Count;j++)
				{
					if(chklistrgap.Items[j].Value==dgDataXs1.Items[i].Cells[0].Text){return;}
				}	
				for(int j=0;j<chklistwsxk.Items.Count;j++)
				{
					if(chklistwsxk.Items[j].Value==dgDataXs1.Items[i].Cells[0].Text){return;}
				}	
				// The item text is the number followed by the name from cells 0 and 1; the value
				// is the number.
				chklistrgap.Items.Add(new ListItem(dgDataXs1.Items[i].Cells[0].Text+" "+dgDataXs1.Items[i].Cells[1].Text ,dgDataXs1.Items[i].Cells[0].Text));			}
			int intzs=chklistrgap.Items.Count+chklistwsxk.Items.Count;
			this.Label2.Text=intzs.ToString();
			lblbxrs.Text=chklistrgap.Items.Count.ToString();
			// Rebinding removes the added students from the grid, since they now fall under the
			// exclusion list.
			BindDataChoxs();
		}
		/// <summary>
		/// 已选学生学号参数列表
		/// </summary>
		private string BuildXhParams(System.Collections.ArrayList parms)
		{
			// Example: two manual students and one online student give parameters @xhlist0 to
			// @xhlist2 and return '@xhlist0,@xhlist1,@xhlist2,'. With both lists empty it returns
			// empty text and adds nothing. Names are numbered from parms.Count, so they stay
			// unique even if parms already holds entries, and empty values are skipped.
			string strsql="";
			ListItemCollection[] lists={chklistrgap.Items,chklistwsxk.Items};
			foreach(ListItemCollection items in lists)
			{
				foreach(ListItem item in items)
				{
					if(item.Value!="")
					{
						string name="@xhlist"+parms.Count.ToString();
						parms.Add(new SqlParameter(name,item.Value));
						strsql=strsql+name+",";
					}
				}
			}
			return strsql;
		}
		private void Linkbutton15_Click(object sender, System.EventArgs e)
		{
			// Adds every student the picker's filters match across all pages, not just the visible
			// one. Unlike BindDataChoxs, it does not first require a course.
			System.Collections.ArrayList parms=new System.Collections.ArrayList();
			string strsql=BuildXhParams(parms);
			if(strsql!=""){ strsql=strsql.Substring(0,strsql.Length-1);}
						
			StringBuilder xkobjStrBld= new StringBuilder();
			xkobjStrBld.Length=0;
			xkobjStrBld.Append("select a.xh,a.xm,b.mc zymc from xj_jxsjbxx a ");

			xkobjStrBld.Append(" left join py_zy b on a.zydm=b.zydm where 1=1");
			
			if(SearchYx1.yxValue!="")
			{
				xkobjStrBld.Append(" and yxsh=@yxsh");
			}
			
			xkobjStrBld.Append(" and  xh not in (select xh from py_cj_jxs where py_cj_jxs.xh=a.xh and kcbh=@kcbh and cj>=60) ");
			xkobjStrBld.Append(" and xh not in(select xh from py_kkbj_xkjg_jxs where bjid in(select [id] from py_kkbj_jxs where kcbh=@kcbh) )");
			
			if(strsql!="")
				xkobjStrBld.Append(" and xh not in("+strsql+")");
			if(txtbjbh.Text.Trim()!="")
				xkobjStrBld.Append(" and a.bjbh=@bjbh");

			xkobjStrBld.Append(" order by a.xh");
			parms.Add(new SqlParameter("@yxsh",SearchYx1.yxValue+""));
			parms.Add(new SqlParameter("@kcbh",txtkcbh.Text));
			parms.Add(new SqlParameter("@bjbh",txtbjbh.Text));
			DataTable dttemp=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text, xkobjStrBld.ToString(),
				(SqlParameter[])parms.ToArray(typeof(SqlParameter))).Tables[0];

			// Same early exit as Linkbutton14 on the first student already listed: earlier
			// additions stay, but counts and grid are not refreshed.
			foreach(System.Data.DataRow dr in dttemp.Rows)
			{
				//检查是否已选选
				for(int i=0;i<chklistrgap.Items.Count;i++)
				{
					if(chklistrgap.Items[i].Value==dr["xh"].ToString()){return;}
				}	
				for(int i=0;i<chklistwsxk.Items.Count;i++)
				{
					if(chklistwsxk.Items[i].Value==dr["xh"].ToString()){return;}
				}	
				chklistrgap.Items.Add(new ListItem(dr["xh"].ToString()+" "+dr["xm"].ToString() ,dr["xh"].ToString()));
			}
			int intzs=chklistrgap.Items.Count+chklistwsxk.Items.Count;
			this.Label2.Text=intzs.ToString();
			lblbxrs.Text=chklistrgap.Items.Count.ToString();
			// Rebinding removes the newly added students from the picker grid.
			BindDataChoxs();
			
		}
		private void dgDataXs1_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			// Session["chojxspage"] and Session["chojxssort"] hold this grid's page and sort,
			// toggled the same way as the other pickers.
			this.Session["chojxspage"]=e.NewPageIndex;
			BindDataChoxs();
		}
		private void dgDataXs1_SortCommand(object source, DataGridSortCommandEventArgs e)
		{
			if(ts.IsNull(this.Session["chojxssort"],"").ToString()==e.SortExpression)
				this.Session["chojxssort"]=e.SortExpression + " desc";
			else
				this.Session["chojxssort"]=e.SortExpression;
			BindDataChoxs();
		}
		/// <summary>
		/// 关闭列表
		/// </summary>
		private void Imagebutton4_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Page_Load does not reset tblchoskxs, so hiding it here lasts across requests until
			// Linkbutton11 shows it again.
			tblchoskxs.Visible=false;
		}
		/// <summary>
		/// 单击学生  选择
		/// </summary>
		private void dgDataXs1_UpdateCommand(object source, DataGridCommandEventArgs e)
		{
			// Adds the clicked student to chklistrgap unless already in either list, in which case
			// nothing changes.
			tblskxs.Visible=true;
			//判断
			for(int j=0;j<chklistrgap.Items.Count;j++)
			{
				if(chklistrgap.Items[j].Value==e.Item.Cells[0].Text){return;}
			}	
			for(int j=0;j<chklistwsxk.Items.Count;j++)
			{
				if(chklistwsxk.Items[j].Value==e.Item.Cells[0].Text){return;}
			}	

			chklistrgap.Items.Add(new ListItem(e.Item.Cells[0].Text+" "+e.Item.Cells[1].Text ,e.Item.Cells[0].Text));

			int intzs=chklistrgap.Items.Count+chklistwsxk.Items.Count;
			this.Label2.Text=intzs.ToString();
			lblbxrs.Text=chklistrgap.Items.Count.ToString();
			BindDataChoxs();
		}
		/// <summary>
		/// 删除学生
		/// </summary>
		private void Linkbutton12_Click(object sender, System.EventArgs e)
		{
			// Removes checked manual students, walking backwards so a removal does not shift the
			// items still to be visited.
			for(int i=chklistrgap.Items.Count-1;i>=0;i--)
			{
				if(chklistrgap.Items[i].Selected)
				{
					chklistrgap.Items.Remove(chklistrgap.Items[i]);
				}
			}
			int intzs=chklistrgap.Items.Count+chklistwsxk.Items.Count;
			this.Label2.Text=intzs.ToString();
			lblbxrs.Text=chklistrgap.Items.Count.ToString();
			// Rebinding lets removed students appear in the picker again. Those still saved in
			// this class's rows stay excluded until the class is saved.
			BindDataChoxs();
		}

		private void Linkbutton13_Click(object sender, System.EventArgs e)
		{
			// Same removal for the online-selection list; only lblxxrs and Label2 change.
			for(int i=chklistwsxk.Items.Count-1;i>=0;i--)
			{
				if(chklistwsxk.Items[i].Selected)
				{
					chklistwsxk.Items.Remove(chklistwsxk.Items[i]);
				}
			}
			int intzs=chklistrgap.Items.Count+chklistwsxk.Items.Count;
			this.Label2.Text=intzs.ToString();
			lblxxrs.Text=chklistwsxk.Items.Count.ToString();
			BindDataChoxs();
		}
		#endregion

		private void Linkbutton6_Click(object sender, System.EventArgs e)
		{
			// Re-runs the room search with the keyword in txtsearchjs.
			tbljs.Visible=true;
			BindDataJs();
		}

		private void btnxz_Click(object sender, System.EventArgs e)
		{
            try
            {
                // Clears all checks, then checks manual students whose number, read as an int,
                // lies between txtbxh and txtexh inclusive. Example: bounds 1001 and 1005 check
                // 1003 and 1005 but not 1000. These checks feed Linkbutton12, which removes
                // checked items.
                for (int i = 0; i < chklistrgap.Items.Count; i++)
                {
                    chklistrgap.Items[i].Selected = false;
                }
                for (int i = 0; i < chklistrgap.Items.Count; i++)
                {
                    if (int.Parse(chklistrgap.Items[i].Value) >= int.Parse(txtbxh.Text) && int.Parse(chklistrgap.Items[i].Value) <= int.Parse(txtexh.Text))
                    {
                        chklistrgap.Items[i].Selected = true;
                    }
                }
            }
            catch
            {
                // Empty or non-numeric bounds, a non-numeric student number, or one beyond the int
                // range throw and land here. Checks made before the failure stay in place.
                PageCtrl.ShowMessage(this, "学号输入错误,对于旁听生请人工选择!");
            }
			
		}


		/// <summary>
		/// Adds students from xj_jxsjbxx by number. Only txtxh2 filled gives one number, both boxes
		/// filled give a range, and an empty txtxh2 gives every student not already listed. No
		/// course, score or class filter is applied here.
		/// </summary>
		private void btnxh_Click(object sender, System.EventArgs e)
		{
			
			StringBuilder xkobjStrBld= new StringBuilder();
			int i;
			xkobjStrBld.Length=0;

			string strsql="";
			System.Collections.ArrayList parms=new System.Collections.ArrayList();
			strsql=BuildXhParams(parms);
			
			// Cuts the trailing comma from the exclusion list.
			if(strsql!=""){ strsql=strsql.Substring(0,strsql.Length-1);}
			
			xkobjStrBld.Append("select xh+' '+xm xsxm,xh from xj_jxsjbxx where 1=1");
			
			if(strsql!="")
				xkobjStrBld.Append(" and xh not in("+strsql+")");

			if(this.txtxh2.Text.Trim()!="")
				if(this.txtxh_2.Text.Trim()=="")
					xkobjStrBld.Append(" and xh=@xh1");
				else
					xkobjStrBld.Append(" and xh>=@xh1 and xh<=@xh2");


			// @xh1 and @xh2 are always passed, used or not.
			parms.Add(new SqlParameter("@xh1",this.txtxh2.Text));
			parms.Add(new SqlParameter("@xh2",this.txtxh_2.Text));
			System.Data.DataTable dttemp=GmisData.SqlData.ExecuteDataset(GmisData.DbConfig.GetSetting(),CommandType.Text,xkobjStrBld.ToString(),
				(SqlParameter[])parms.ToArray(typeof(SqlParameter))).Tables[0];

			// Inserting at positions 0, 1, 2 and so on puts the new students at the top in query
			// order, ahead of the existing ones.
			for(i=0;i<dttemp.Rows.Count;i++)
			{
				chklistrgap.Items.Insert(i,new ListItem(dttemp.Rows[i]["xsxm"].ToString(),dttemp.Rows[i]["xh"].ToString()));
			}
			// Only the manual count and the total change; the picker grid is not rebound.
			this.lblbxrs.Text =chklistrgap.Items.Count.ToString();
			int intzs=chklistrgap.Items.Count+chklistwsxk.Items.Count;
			this.Label2.Text=intzs.ToString();
		}

		private void btnxz_wsxk_Click(object sender, System.EventArgs e)
		{
            // Same range check as btnxz for the online-selection list, with txtbxh_wsxk and
            // txtexh_wsxk as bounds; its checks feed Linkbutton13.
            try
            {
                for (int i = 0; i < chklistwsxk.Items.Count; i++)
                {
                    chklistwsxk.Items[i].Selected = false;
                }
                for (int i = 0; i < chklistwsxk.Items.Count; i++)
                {
                    if (int.Parse(chklistwsxk.Items[i].Value) >= int.Parse(txtbxh_wsxk.Text) && int.Parse(chklistwsxk.Items[i].Value) <= int.Parse(txtexh_wsxk.Text))
                    {
                        chklistwsxk.Items[i].Selected = true;
                    }
                }
            }
            catch
            {
                // Same failure cases as btnxz: non-numeric or out-of-range values land here, and
                // earlier checks stay.
                PageCtrl.ShowMessage(this, "学号输入错误,对于旁听生请人工选择!");
			
            }
		}

       
	}
}
