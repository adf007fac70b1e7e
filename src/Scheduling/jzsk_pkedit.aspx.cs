/*
 * Code-behind for a form that creates or edits one scheduled class offering: its course, teacher,
 * classroom, capacities, dated time slots over up to 26 weeks, and two student lists, one stored
 * with lb '0' and one with lb '1'. On the first request it fills the look-up lists and builds the
 * week grid from a date range. When the query string carries an id, it also loads that class,
 * ticks its stored time slots and lists its students. Picker panels for courses, teachers,
 * classrooms and students keep their grid page and sort order in Session. The date grid is always
 * reached by control name, and the save handler reads the ticked boxes back the same way. Saving
 * writes the class, its enrollments and its slots in one transaction, copies the roster to
 * same-named classes of the course, optionally rejects clashes, then redirects to pk.aspx.
 */
using System;
using System.Data;
using System.Drawing;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Nsoft.Common;
using GmisData;
using System.Text;
using LogicLayer;

namespace Gmis.Scheduling
{
	/// <summary>
	/// Page class holding every control of the form. No per-user state is kept in fields between
	/// requests: view state carries the lists and ticks across postbacks, and Session carries grid
	/// paging, sort order and a flag read after the redirect.
	/// </summary>
	public class jzsk_pkedit : PageBase 
	{
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.CheckBoxList StudentTypeList;
		protected System.Web.UI.WebControls.TextBox MajorTextBox;
		protected System.Web.UI.WebControls.DropDownList CourseCodeDropDown;
		protected System.Web.UI.WebControls.DropDownList CourseCategoryDropDown;
		protected System.Web.UI.WebControls.TextBox CreditTextBox;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
		protected System.Web.UI.WebControls.TextBox HoursTextBox;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator2;
		protected System.Web.UI.WebControls.DropDownList OpeningModeDropDown;
		protected System.Web.UI.WebControls.DropDownList RecordCountDropDown;
		protected System.Web.UI.WebControls.TextBox CourseIntroTextBox;
		protected System.Web.UI.WebControls.TextBox CourseRequirementsTextBox;
		protected System.Web.UI.WebControls.TextBox CancelledCourseTextBox;
		protected System.Web.UI.WebControls.TextBox ReferenceTextBox;
		protected System.Web.UI.WebControls.TextBox RemarkTextBox;
		protected System.Web.UI.WebControls.TextBox IsRequiredTextBox;
		protected System.Web.UI.WebControls.TextBox ClassNameTextBox;
		protected System.Web.UI.WebControls.TextBox CourseNoTextBox;
		protected System.Web.UI.WebControls.CheckBox OpenMethodCheckBox;
		protected System.Web.UI.WebControls.TextBox MainTeacherNameTextBox;
		protected System.Web.UI.WebControls.TextBox MainTeacherNoTextBox;
		protected System.Web.UI.WebControls.TextBox TeachingMethodTextBox;
		protected System.Web.UI.WebControls.TextBox ClassroomNameTextBox;
		protected System.Web.UI.WebControls.TextBox CapacityTextBox;
		protected System.Web.UI.WebControls.TextBox ClassroomCapacityTextBox;
		protected System.Web.UI.WebControls.TextBox ClassroomTypeTextBox;
		protected System.Web.UI.WebControls.TextBox SupplementCapacityTextBox;
		protected System.Web.UI.WebControls.TextBox ElectiveCapacityTextBox;
		protected System.Web.UI.WebControls.TextBox AssistantTeacherTextBox;
		protected System.Web.UI.WebControls.TextBox ClassroomNoTextBox;
		protected System.Web.UI.WebControls.TextBox CourseNameTextBox;
		protected System.Web.UI.HtmlControls.HtmlTable TeacherPanel;
		protected System.Web.UI.HtmlControls.HtmlTable CoursePanel;
		/// <summary>
		/// Shows the combined size of both student lists. cmdAdd_Click compares it with the
		/// capacity and saves it as xkrs, so every handler that changes either list rewrites it.
		/// </summary>
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.ImageButton ImageButton1;
		protected System.Web.UI.WebControls.ImageButton Imagebutton2;
		protected System.Web.UI.WebControls.ImageButton Imagebutton3;
		protected System.Web.UI.WebControls.LinkButton choosekc;
		protected System.Web.UI.WebControls.LinkButton LinkButton1;
		protected System.Web.UI.WebControls.LinkButton LinkButton2;
		protected System.Web.UI.HtmlControls.HtmlTable RosterPanel;
		protected System.Web.UI.WebControls.LinkButton cmdSeachEmp;
		protected System.Web.UI.WebControls.DataGrid dgDatakc;
		protected System.Web.UI.WebControls.TextBox txtSeachkc;
		protected System.Web.UI.WebControls.TextBox RosterSearchTextBox;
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
		protected System.Web.UI.WebControls.RadioButtonList WeekRadioList;
		protected System.Web.UI.WebControls.ValidationSummary valSum;
		protected System.Web.UI.WebControls.Label SummaryLabel;
		protected System.Web.UI.HtmlControls.HtmlTable Week1Panel;
		protected System.Web.UI.WebControls.CheckBoxList CheckBoxList1;
		protected System.Web.UI.WebControls.CheckBoxList CheckBoxList2;
		protected System.Web.UI.WebControls.CheckBoxList CheckBoxList3;
		protected System.Web.UI.WebControls.Label Label10;
		protected System.Web.UI.WebControls.CheckBoxList CheckBoxList4;
		protected System.Web.UI.WebControls.CheckBoxList CheckBoxList5;
		protected System.Web.UI.WebControls.CheckBoxList CheckBoxList6;
		protected System.Web.UI.WebControls.CheckBoxList CheckBoxList7;
		protected System.Web.UI.WebControls.Label Label11;

		protected System.Web.UI.WebControls.Label SummaryLabel2;
		protected System.Web.UI.WebControls.Label SummaryLabel5;
		protected System.Web.UI.WebControls.Label SummaryLabel6;
		protected System.Web.UI.WebControls.Label SummaryLabel7;

		/// <summary>
		/// Jagged arrays created by BindYf with 27 rows of 8 slots each. Slot 0 of both dimensions
		/// is never filled, so cells are addressed [week][day] with week 1 to 26 and day 1 (Monday)
		/// to 7 (Sunday). GetCheckbox fills them by name.
		/// </summary>
		protected System.Web.UI.WebControls.Label[][] DayDateLabels;
		/// <summary>
		/// Checkbox lists parallel to DayDateLabels, one per grid cell. BindYf binds each in-range
		/// cell to the same period table, so every filled cell has the same items in the same
		/// order. The copy buttons rely on that order when they copy ticks by index.
		/// </summary>
		protected System.Web.UI.WebControls.CheckBoxList[][] DayChoiceLists;
		/// <summary>
		/// The 26 weeks of 7 label/list pairs are not read through these fields. Every handler
		/// finds them with Page.FindControl("Week{n}Day{d}DateLabel") and "Week{n}Day{d}Choices",
		/// so renaming a control in the markup silently removes that cell from loading, copying and
		/// saving.
		/// </summary>
		protected System.Web.UI.WebControls.Label Week1Day1DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week1Day1Choices;
		protected System.Web.UI.WebControls.Label Week1Day2DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week1Day2Choices;
		protected System.Web.UI.WebControls.Label Week1Day3DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week1Day3Choices;
		protected System.Web.UI.WebControls.Label Week1Day4DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week1Day4Choices;
		protected System.Web.UI.WebControls.Label Week1Day5DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week1Day5Choices;
		protected System.Web.UI.WebControls.Label Week1Day6DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week1Day6Choices;
		protected System.Web.UI.WebControls.Label Week1Day7DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week1Day7Choices;
		/// <summary>
		/// Container for the week panels. rblYf_SelectedIndexChanged and the copy buttons show it,
		/// and LinkButton8_Click toggles it.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlTable TimeSlotPickerPanel;
		protected System.Web.UI.WebControls.LinkButton LinkButton8;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label Label12;
		protected System.Web.UI.WebControls.Label Label13;
		protected System.Web.UI.WebControls.Label Label14;
		protected System.Web.UI.WebControls.Label Label15;
		protected System.Web.UI.WebControls.Label Week2Day1DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week2Day1Choices;
		protected System.Web.UI.WebControls.Label Week2Day2DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week2Day2Choices;
		protected System.Web.UI.WebControls.Label Week2Day3DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week2Day3Choices;
		protected System.Web.UI.WebControls.Label Week2Day4DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week2Day4Choices;
		protected System.Web.UI.WebControls.Label Week2Day5DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week2Day5Choices;
		protected System.Web.UI.WebControls.Label Week2Day6DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week2Day6Choices;
		protected System.Web.UI.WebControls.Label Week2Day7DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week2Day7Choices;
		protected System.Web.UI.WebControls.Label Label16;
		protected System.Web.UI.WebControls.Label Label17;
		protected System.Web.UI.WebControls.Label Label18;
		protected System.Web.UI.WebControls.Label Label19;
		protected System.Web.UI.WebControls.Label Label20;
		protected System.Web.UI.WebControls.Label Label21;
		protected System.Web.UI.WebControls.Label Label22;
		protected System.Web.UI.WebControls.Label Week3Day1DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week3Day1Choices;
		protected System.Web.UI.WebControls.Label Week3Day2DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week3Day2Choices;
		protected System.Web.UI.WebControls.Label Week3Day3DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week3Day3Choices;
		protected System.Web.UI.WebControls.Label Week3Day4DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week3Day4Choices;
		protected System.Web.UI.WebControls.Label Week3Day5DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week3Day5Choices;
		protected System.Web.UI.WebControls.Label Week3Day6DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week3Day6Choices;
		protected System.Web.UI.WebControls.Label Week3Day7DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week3Day7Choices;
		protected System.Web.UI.WebControls.Label Label23;
		protected System.Web.UI.WebControls.Label Label24;
		protected System.Web.UI.WebControls.Label Label25;
		protected System.Web.UI.WebControls.Label Label26;
		protected System.Web.UI.WebControls.Label Label27;
		protected System.Web.UI.WebControls.Label Label28;
		protected System.Web.UI.WebControls.Label Label29;
		protected System.Web.UI.WebControls.Label Week4Day1DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week4Day1Choices;
		protected System.Web.UI.WebControls.Label Week4Day2DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week4Day2Choices;
		protected System.Web.UI.WebControls.Label Week4Day3DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week4Day3Choices;
		protected System.Web.UI.WebControls.Label Week4Day4DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week4Day4Choices;
		protected System.Web.UI.WebControls.Label Week4Day5DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week4Day5Choices;
		protected System.Web.UI.WebControls.Label Week4Day6DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week4Day6Choices;
		protected System.Web.UI.WebControls.Label Week4Day7DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week4Day7Choices;
		protected System.Web.UI.WebControls.Label Label30;
		protected System.Web.UI.WebControls.Label Label31;
		protected System.Web.UI.WebControls.Label Label32;
		protected System.Web.UI.WebControls.Label Label33;
		protected System.Web.UI.WebControls.Label Label34;
		protected System.Web.UI.WebControls.Label Label35;
		protected System.Web.UI.WebControls.Label Label36;
		protected System.Web.UI.WebControls.Label Week5Day1DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week5Day1Choices;
		protected System.Web.UI.WebControls.Label Week5Day2DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week5Day2Choices;
		protected System.Web.UI.WebControls.Label Week5Day3DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week5Day3Choices;
		protected System.Web.UI.WebControls.Label Week5Day4DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week5Day4Choices;
		protected System.Web.UI.WebControls.Label Week5Day5DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week5Day5Choices;
		protected System.Web.UI.WebControls.Label Week5Day6DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week5Day6Choices;
		protected System.Web.UI.WebControls.Label Week5Day7DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week5Day7Choices;
		protected System.Web.UI.WebControls.Label Label37;
		protected System.Web.UI.WebControls.Label Label38;
		protected System.Web.UI.WebControls.Label Label39;
		protected System.Web.UI.WebControls.Label Label40;
		protected System.Web.UI.WebControls.Label Label41;
		protected System.Web.UI.WebControls.Label Label42;
		protected System.Web.UI.WebControls.Label Label43;
		protected System.Web.UI.WebControls.Label Week6Day1DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week6Day1Choices;
		protected System.Web.UI.WebControls.Label Week6Day2DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week6Day2Choices;
		protected System.Web.UI.WebControls.Label Week6Day3DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week6Day3Choices;
		protected System.Web.UI.WebControls.Label Week6Day4DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week6Day4Choices;
		protected System.Web.UI.WebControls.Label Week6Day5DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week6Day5Choices;
		protected System.Web.UI.WebControls.Label Week6Day6DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week6Day6Choices;
		protected System.Web.UI.WebControls.Label Week6Day7DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week6Day7Choices;
		protected System.Web.UI.WebControls.Label Label44;
		protected System.Web.UI.WebControls.Label Label45;
		protected System.Web.UI.WebControls.Label Label46;
		protected System.Web.UI.WebControls.Label Label47;
		protected System.Web.UI.WebControls.Label Label48;
		protected System.Web.UI.WebControls.Label Label49;
		protected System.Web.UI.WebControls.Label Label50;
		protected System.Web.UI.WebControls.Label Week7Day1DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week7Day1Choices;
		protected System.Web.UI.WebControls.Label Week7Day2DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week7Day2Choices;
		protected System.Web.UI.WebControls.Label Week7Day3DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week7Day3Choices;
		protected System.Web.UI.WebControls.Label Week7Day4DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week7Day4Choices;
		protected System.Web.UI.WebControls.Label Week7Day5DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week7Day5Choices;
		protected System.Web.UI.WebControls.Label Week7Day6DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week7Day6Choices;
		protected System.Web.UI.WebControls.Label Week7Day7DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week7Day7Choices;
		protected System.Web.UI.WebControls.Label Label51;
		protected System.Web.UI.WebControls.Label Label52;
		protected System.Web.UI.WebControls.Label Label53;
		protected System.Web.UI.WebControls.Label Label54;
		protected System.Web.UI.WebControls.Label Label55;
		protected System.Web.UI.WebControls.Label Label56;
		protected System.Web.UI.WebControls.Label Label57;
		protected System.Web.UI.WebControls.Label Week8Day1DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week8Day1Choices;
		protected System.Web.UI.WebControls.Label Week8Day2DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week8Day2Choices;
		protected System.Web.UI.WebControls.Label Week8Day3DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week8Day3Choices;
		protected System.Web.UI.WebControls.Label Week8Day4DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week8Day4Choices;
		protected System.Web.UI.WebControls.Label Week8Day5DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week8Day5Choices;
		protected System.Web.UI.WebControls.Label Week8Day6DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week8Day6Choices;
		protected System.Web.UI.WebControls.Label Week8Day7DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week8Day7Choices;
		protected System.Web.UI.WebControls.Label Label58;
		protected System.Web.UI.WebControls.Label Label59;
		protected System.Web.UI.WebControls.Label Label60;
		protected System.Web.UI.WebControls.Label Label61;
		protected System.Web.UI.WebControls.Label Label62;
		protected System.Web.UI.WebControls.Label Label63;
		protected System.Web.UI.WebControls.Label Label64;
		protected System.Web.UI.WebControls.Label Week9Day1DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week9Day1Choices;
		protected System.Web.UI.WebControls.Label Week9Day2DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week9Day2Choices;
		protected System.Web.UI.WebControls.Label Week9Day3DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week9Day3Choices;
		protected System.Web.UI.WebControls.Label Week9Day4DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week9Day4Choices;
		protected System.Web.UI.WebControls.Label Week9Day5DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week9Day5Choices;
		protected System.Web.UI.WebControls.Label Week9Day6DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week9Day6Choices;
		protected System.Web.UI.WebControls.Label Week9Day7DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week9Day7Choices;
		protected System.Web.UI.WebControls.Label Label65;
		protected System.Web.UI.WebControls.Label Label66;
		protected System.Web.UI.WebControls.Label Label67;
		protected System.Web.UI.WebControls.Label Label68;
		protected System.Web.UI.WebControls.Label Label69;
		protected System.Web.UI.WebControls.Label Label70;
		protected System.Web.UI.WebControls.Label Label71;
		protected System.Web.UI.WebControls.Label Week10Day1DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week10Day1Choices;
		protected System.Web.UI.WebControls.Label Week10Day2DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week10Day2Choices;
		protected System.Web.UI.WebControls.Label Week10Day3DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week10Day3Choices;
		protected System.Web.UI.WebControls.Label Week10Day4DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week10Day4Choices;
		protected System.Web.UI.WebControls.Label Week10Day5DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week10Day5Choices;
		protected System.Web.UI.WebControls.Label Week10Day6DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week10Day6Choices;
		protected System.Web.UI.WebControls.Label Week10Day7DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week10Day7Choices;
		protected System.Web.UI.WebControls.Label Label72;
		protected System.Web.UI.WebControls.Label Label73;
		protected System.Web.UI.WebControls.Label Label74;
		protected System.Web.UI.WebControls.Label Label75;
		protected System.Web.UI.WebControls.Label Label76;
		protected System.Web.UI.WebControls.Label Label77;
		protected System.Web.UI.WebControls.Label Label78;
		protected System.Web.UI.WebControls.Label Week11Day1DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week11Day1Choices;
		protected System.Web.UI.WebControls.Label Week11Day2DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week11Day2Choices;
		protected System.Web.UI.WebControls.Label Week11Day3DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week11Day3Choices;
		protected System.Web.UI.WebControls.Label Week11Day4DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week11Day4Choices;
		protected System.Web.UI.WebControls.Label Week11Day5DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week11Day5Choices;
		protected System.Web.UI.WebControls.Label Week11Day6DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week11Day6Choices;
		protected System.Web.UI.WebControls.Label Week11Day7DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week11Day7Choices;
		protected System.Web.UI.WebControls.Label Label79;
		protected System.Web.UI.WebControls.Label Label80;
		protected System.Web.UI.WebControls.Label Label81;
		protected System.Web.UI.WebControls.Label Label82;
		protected System.Web.UI.WebControls.Label Label83;
		protected System.Web.UI.WebControls.Label Label84;
		protected System.Web.UI.WebControls.Label Label85;
		protected System.Web.UI.WebControls.Label Week12Day1DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week12Day1Choices;
		protected System.Web.UI.WebControls.Label Week12Day2DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week12Day2Choices;
		protected System.Web.UI.WebControls.Label Week12Day3DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week12Day3Choices;
		protected System.Web.UI.WebControls.Label Week12Day4DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week12Day4Choices;
		protected System.Web.UI.WebControls.Label Week12Day5DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week12Day5Choices;
		protected System.Web.UI.WebControls.Label Week12Day6DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week12Day6Choices;
		protected System.Web.UI.WebControls.Label Week12Day7DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week12Day7Choices;
		protected System.Web.UI.WebControls.Label Label86;
		protected System.Web.UI.WebControls.Label Label87;
		protected System.Web.UI.WebControls.Label Label88;
		protected System.Web.UI.WebControls.Label Label89;
		protected System.Web.UI.WebControls.Label Label90;
		protected System.Web.UI.WebControls.Label Label91;
		protected System.Web.UI.WebControls.Label Label92;
		protected System.Web.UI.WebControls.Label Week13Day1DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week13Day1Choices;
		protected System.Web.UI.WebControls.Label Week13Day2DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week13Day2Choices;
		protected System.Web.UI.WebControls.Label Week13Day3DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week13Day3Choices;
		protected System.Web.UI.WebControls.Label Week13Day4DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week13Day4Choices;
		protected System.Web.UI.WebControls.Label Week13Day5DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week13Day5Choices;
		protected System.Web.UI.WebControls.Label Week13Day6DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week13Day6Choices;
		protected System.Web.UI.WebControls.Label Week13Day7DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week13Day7Choices;
		protected System.Web.UI.WebControls.Label Label93;
		protected System.Web.UI.WebControls.Label Label94;
		protected System.Web.UI.WebControls.Label Label95;
		protected System.Web.UI.WebControls.Label Label96;
		protected System.Web.UI.WebControls.Label Label97;
		protected System.Web.UI.WebControls.Label Label98;
		protected System.Web.UI.WebControls.Label Label99;
		protected System.Web.UI.WebControls.Label Week14Day1DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week14Day1Choices;
		protected System.Web.UI.WebControls.Label Week14Day2DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week14Day2Choices;
		protected System.Web.UI.WebControls.Label Week14Day3DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week14Day3Choices;
		protected System.Web.UI.WebControls.Label Week14Day4DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week14Day4Choices;
		protected System.Web.UI.WebControls.Label Week14Day5DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week14Day5Choices;
		protected System.Web.UI.WebControls.Label Week14Day6DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week14Day6Choices;
		protected System.Web.UI.WebControls.Label Week14Day7DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week14Day7Choices;
		protected System.Web.UI.WebControls.Label Label100;
		protected System.Web.UI.WebControls.Label Label101;
		protected System.Web.UI.WebControls.Label Label102;
		protected System.Web.UI.WebControls.Label Label103;
		protected System.Web.UI.WebControls.Label Label104;
		protected System.Web.UI.WebControls.Label Label105;
		protected System.Web.UI.WebControls.Label Label106;
		protected System.Web.UI.WebControls.Label Week15Day1DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week15Day1Choices;
		protected System.Web.UI.WebControls.Label Week15Day2DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week15Day2Choices;
		protected System.Web.UI.WebControls.Label Week15Day3DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week15Day3Choices;
		protected System.Web.UI.WebControls.Label Week15Day4DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week15Day4Choices;
		protected System.Web.UI.WebControls.Label Week15Day5DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week15Day5Choices;
		protected System.Web.UI.WebControls.Label Week15Day6DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week15Day6Choices;
		protected System.Web.UI.WebControls.Label Week15Day7DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week15Day7Choices;
		protected System.Web.UI.WebControls.Label Label107;
		protected System.Web.UI.WebControls.Label Label108;
		protected System.Web.UI.WebControls.Label Label109;
		protected System.Web.UI.WebControls.Label Label110;
		protected System.Web.UI.WebControls.Label Label111;
		protected System.Web.UI.WebControls.Label Label112;
		protected System.Web.UI.WebControls.Label Label113;
		protected System.Web.UI.WebControls.Label Week16Day1DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week16Day1Choices;
		protected System.Web.UI.WebControls.Label Week16Day2DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week16Day2Choices;
		protected System.Web.UI.WebControls.Label Week16Day3DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week16Day3Choices;
		protected System.Web.UI.WebControls.Label Week16Day4DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week16Day4Choices;
		protected System.Web.UI.WebControls.Label Week16Day5DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week16Day5Choices;
		protected System.Web.UI.WebControls.Label Week16Day6DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week16Day6Choices;
		protected System.Web.UI.WebControls.Label Week16Day7DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week16Day7Choices;
		protected System.Web.UI.WebControls.Label Label114;
		protected System.Web.UI.WebControls.Label Label115;
		protected System.Web.UI.WebControls.Label Label116;
		protected System.Web.UI.WebControls.Label Label117;
		protected System.Web.UI.WebControls.Label Label118;
		protected System.Web.UI.WebControls.Label Label119;
		protected System.Web.UI.WebControls.Label Label120;
		protected System.Web.UI.WebControls.Label Week17Day1DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week17Day1Choices;
		protected System.Web.UI.WebControls.Label Week17Day2DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week17Day2Choices;
		protected System.Web.UI.WebControls.Label Week17Day3DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week17Day3Choices;
		protected System.Web.UI.WebControls.Label Week17Day4DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week17Day4Choices;
		protected System.Web.UI.WebControls.Label Week17Day5DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week17Day5Choices;
		protected System.Web.UI.WebControls.Label Week17Day6DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week17Day6Choices;
		protected System.Web.UI.WebControls.Label Week17Day7DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week17Day7Choices;
		protected System.Web.UI.WebControls.Label Label121;
		protected System.Web.UI.WebControls.Label Label122;
		protected System.Web.UI.WebControls.Label Label123;
		protected System.Web.UI.WebControls.Label Label124;
		protected System.Web.UI.WebControls.Label Label125;
		protected System.Web.UI.WebControls.Label Label126;
		protected System.Web.UI.WebControls.Label Label127;
		protected System.Web.UI.WebControls.Label Week18Day1DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week18Day1Choices;
		protected System.Web.UI.WebControls.Label Week18Day2DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week18Day2Choices;
		protected System.Web.UI.WebControls.Label Week18Day3DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week18Day3Choices;
		protected System.Web.UI.WebControls.Label Week18Day4DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week18Day4Choices;
		protected System.Web.UI.WebControls.Label Week18Day5DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week18Day5Choices;
		protected System.Web.UI.WebControls.Label Week18Day6DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week18Day6Choices;
		protected System.Web.UI.WebControls.Label Week18Day7DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week18Day7Choices;
		protected System.Web.UI.WebControls.Label Label128;
		protected System.Web.UI.WebControls.Label Label129;
		protected System.Web.UI.WebControls.Label Label130;
		protected System.Web.UI.WebControls.Label Label131;
		protected System.Web.UI.WebControls.Label Label132;
		protected System.Web.UI.WebControls.Label Label133;
		protected System.Web.UI.WebControls.Label Label134;
		protected System.Web.UI.WebControls.Label Week19Day1DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week19Day1Choices;
		protected System.Web.UI.WebControls.Label Week19Day2DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week19Day2Choices;
		protected System.Web.UI.WebControls.Label Week19Day3DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week19Day3Choices;
		protected System.Web.UI.WebControls.Label Week19Day4DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week19Day4Choices;
		protected System.Web.UI.WebControls.Label Week19Day5DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week19Day5Choices;
		protected System.Web.UI.WebControls.Label Week19Day6DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week19Day6Choices;
		protected System.Web.UI.WebControls.Label Week19Day7DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week19Day7Choices;
		protected System.Web.UI.WebControls.Label Label135;
		protected System.Web.UI.WebControls.Label Label136;
		protected System.Web.UI.WebControls.Label Label137;
		protected System.Web.UI.WebControls.Label Label138;
		protected System.Web.UI.WebControls.Label Label139;
		protected System.Web.UI.WebControls.Label Label140;
		protected System.Web.UI.WebControls.Label Label141;
		protected System.Web.UI.WebControls.Label Week20Day1DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week20Day1Choices;
		protected System.Web.UI.WebControls.Label Week20Day2DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week20Day2Choices;
		protected System.Web.UI.WebControls.Label Week20Day3DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week20Day3Choices;
		protected System.Web.UI.WebControls.Label Week20Day4DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week20Day4Choices;
		protected System.Web.UI.WebControls.Label Week20Day5DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week20Day5Choices;
		protected System.Web.UI.WebControls.Label Week20Day6DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week20Day6Choices;
		protected System.Web.UI.WebControls.Label Week20Day7DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week20Day7Choices;
		protected System.Web.UI.WebControls.Label Label142;
		protected System.Web.UI.WebControls.Label Label143;
		protected System.Web.UI.WebControls.Label Label144;
		protected System.Web.UI.WebControls.Label Label145;
		protected System.Web.UI.WebControls.Label Label146;
		protected System.Web.UI.WebControls.Label Label147;
		protected System.Web.UI.WebControls.Label Label148;
		protected System.Web.UI.WebControls.Label Week21Day1DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week21Day1Choices;
		protected System.Web.UI.WebControls.Label Week21Day2DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week21Day2Choices;
		protected System.Web.UI.WebControls.Label Week21Day3DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week21Day3Choices;
		protected System.Web.UI.WebControls.Label Week21Day4DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week21Day4Choices;
		protected System.Web.UI.WebControls.Label Week21Day5DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week21Day5Choices;
		protected System.Web.UI.WebControls.Label Week21Day6DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week21Day6Choices;
		protected System.Web.UI.WebControls.Label Week21Day7DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week21Day7Choices;
		protected System.Web.UI.WebControls.Label Label149;
		protected System.Web.UI.WebControls.Label Label150;
		protected System.Web.UI.WebControls.Label Label151;
		protected System.Web.UI.WebControls.Label Label152;
		protected System.Web.UI.WebControls.Label Label153;
		protected System.Web.UI.WebControls.Label Label154;
		protected System.Web.UI.WebControls.Label Label155;
		protected System.Web.UI.WebControls.Label Week22Day1DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week22Day1Choices;
		protected System.Web.UI.WebControls.Label Week22Day2DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week22Day2Choices;
		protected System.Web.UI.WebControls.Label Week22Day3DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week22Day3Choices;
		protected System.Web.UI.WebControls.Label Week22Day4DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week22Day4Choices;
		protected System.Web.UI.WebControls.Label Week22Day5DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week22Day5Choices;
		protected System.Web.UI.WebControls.Label Week22Day6DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week22Day6Choices;
		protected System.Web.UI.WebControls.Label Week22Day7DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week22Day7Choices;
		protected System.Web.UI.WebControls.Label Label156;
		protected System.Web.UI.WebControls.Label Label157;
		protected System.Web.UI.WebControls.Label Label158;
		protected System.Web.UI.WebControls.Label Label159;
		protected System.Web.UI.WebControls.Label Label160;
		protected System.Web.UI.WebControls.Label Label161;
		protected System.Web.UI.WebControls.Label Label162;
		protected System.Web.UI.WebControls.Label Week23Day1DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week23Day1Choices;
		protected System.Web.UI.WebControls.Label Week23Day2DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week23Day2Choices;
		protected System.Web.UI.WebControls.Label Week23Day3DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week23Day3Choices;
		protected System.Web.UI.WebControls.Label Week23Day4DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week23Day4Choices;
		protected System.Web.UI.WebControls.Label Week23Day5DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week23Day5Choices;
		protected System.Web.UI.WebControls.Label Week23Day6DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week23Day6Choices;
		protected System.Web.UI.WebControls.Label Week23Day7DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week23Day7Choices;
		protected System.Web.UI.WebControls.Label Label163;
		protected System.Web.UI.WebControls.Label Label164;
		protected System.Web.UI.WebControls.Label Label165;
		protected System.Web.UI.WebControls.Label Label166;
		protected System.Web.UI.WebControls.Label Label167;
		protected System.Web.UI.WebControls.Label Label168;
		protected System.Web.UI.WebControls.Label Label169;
		protected System.Web.UI.WebControls.Label Week24Day1DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week24Day1Choices;
		protected System.Web.UI.WebControls.Label Week24Day2DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week24Day2Choices;
		protected System.Web.UI.WebControls.Label Week24Day3DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week24Day3Choices;
		protected System.Web.UI.WebControls.Label Week24Day4DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week24Day4Choices;
		protected System.Web.UI.WebControls.Label Week24Day5DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week24Day5Choices;
		protected System.Web.UI.WebControls.Label Week24Day6DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week24Day6Choices;
		protected System.Web.UI.WebControls.Label Week24Day7DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week24Day7Choices;
		protected System.Web.UI.WebControls.Label Label170;
		protected System.Web.UI.WebControls.Label Label171;
		protected System.Web.UI.WebControls.Label Label172;
		protected System.Web.UI.WebControls.Label Label173;
		protected System.Web.UI.WebControls.Label Label174;
		protected System.Web.UI.WebControls.Label Label175;
		protected System.Web.UI.WebControls.Label Label176;
		protected System.Web.UI.WebControls.Label Week25Day1DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week25Day1Choices;
		protected System.Web.UI.WebControls.Label Week25Day2DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week25Day2Choices;
		protected System.Web.UI.WebControls.Label Week25Day3DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week25Day3Choices;
		protected System.Web.UI.WebControls.Label Week25Day4DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week25Day4Choices;
		protected System.Web.UI.WebControls.Label Week25Day5DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week25Day5Choices;
		protected System.Web.UI.WebControls.Label Week25Day6DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week25Day6Choices;
		protected System.Web.UI.WebControls.Label Week25Day7DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week25Day7Choices;
		protected System.Web.UI.WebControls.Label Label177;
		protected System.Web.UI.WebControls.Label Label178;
		protected System.Web.UI.WebControls.Label Label179;
		protected System.Web.UI.WebControls.Label Label180;
		protected System.Web.UI.WebControls.Label Label181;
		protected System.Web.UI.WebControls.Label Label182;
		protected System.Web.UI.WebControls.Label Label183;
		protected System.Web.UI.WebControls.Label Week26Day1DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week26Day1Choices;
		protected System.Web.UI.WebControls.Label Week26Day2DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week26Day2Choices;
		protected System.Web.UI.WebControls.Label Week26Day3DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week26Day3Choices;
		protected System.Web.UI.WebControls.Label Week26Day4DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week26Day4Choices;
		protected System.Web.UI.WebControls.Label Week26Day5DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week26Day5Choices;
		protected System.Web.UI.WebControls.Label Week26Day6DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week26Day6Choices;
		protected System.Web.UI.WebControls.Label Week26Day7DateLabel;
		protected System.Web.UI.WebControls.CheckBoxList Week26Day7Choices;

		/// <summary>
		/// Week panels 1 to 26 are also found by the name "Week{n}Panel". Page_Load hides all of
		/// them on every request, so at most the one a handler re-shows is visible afterwards.
		/// </summary>
		protected HtmlTable Week2Panel;
		protected HtmlTable Week3Panel;
		protected HtmlTable Week4Panel;
		protected HtmlTable Week5Panel;
		protected HtmlTable Week6Panel;
		protected HtmlTable Week7Panel;
		protected HtmlTable Week8Panel;
		protected HtmlTable Week9Panel;
		protected HtmlTable Week10Panel;
		protected HtmlTable Week11Panel;
		protected HtmlTable Week12Panel;
		protected HtmlTable Week13Panel;
		protected HtmlTable Week14Panel;
		protected HtmlTable Week15Panel;
		protected HtmlTable Week16Panel;
		protected HtmlTable Week17Panel;
		protected HtmlTable Week18Panel;
		protected HtmlTable Week19Panel;
		protected HtmlTable Week20Panel;
		protected HtmlTable Week21Panel;
		protected HtmlTable Week22Panel;
		protected HtmlTable Week23Panel;
		protected HtmlTable Week24Panel;
		protected HtmlTable Week25Panel;
		protected HtmlTable Week26Panel;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.Button Button2;
		protected System.Web.UI.WebControls.Button Button3;
		protected System.Web.UI.WebControls.DataGrid dgDataXs1;
		protected System.Web.UI.WebControls.LinkButton Linkbutton11;
		protected System.Web.UI.HtmlControls.HtmlTable tblchoskxs;
		protected System.Web.UI.WebControls.ImageButton Imagebutton4;
		protected System.Web.UI.HtmlControls.HtmlTable StudentSearchPanel;
		protected System.Web.UI.WebControls.DropDownList StudentTypeDropDown;
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.Label SupplementCountLabel;
		protected System.Web.UI.WebControls.Label ElectiveCountLabel;
		/// <summary>
		/// List for students stored with lb '0'. Each item's Value is a student number and its Text
		/// is "number name". cmdAdd_Click saves these rows and checks student clashes only for
		/// students in this list.
		/// </summary>
		protected System.Web.UI.WebControls.CheckBoxList chklistrgap;
		/// <summary>
		/// List for students stored with lb '1'. It is saved and copied like chklistrgap but is
		/// left out of the student clash check.
		/// </summary>
		protected System.Web.UI.WebControls.CheckBoxList OnlineSelectionList;
		protected System.Web.UI.WebControls.LinkButton Linkbutton13;
		protected System.Web.UI.WebControls.LinkButton Linkbutton12;
		protected System.Web.UI.WebControls.DropDownList DropDownList1;
		/// <summary>
		/// Holds one item per day of the date range, not per week. Each item's text is the date as
		/// yyyy-MM-dd and its value is the day index from 1. The copy buttons read the selected
		/// text as the first date to copy from.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList StartWeekDropDown;
		/// <summary>
		/// Same days as StartWeekDropDown. BindYf selects the last day by default, and the copy
		/// buttons use the selected text as the last date to copy to.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList EndWeekDropDown;
		/// <summary>
		/// Free-text schedule summary saved as sksj. The copy buttons overwrite it, and a room or
		/// teacher clash on save clears it.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox ScheduleDescriptionTextBox;
		protected System.Web.UI.WebControls.LinkButton Linkbutton14;
		protected System.Web.UI.WebControls.LinkButton Linkbutton15;
		protected System.Web.UI.WebControls.DropDownList RosterCollegeDropDown;
		protected System.Web.UI.WebControls.Label TeachingMethodLabel;
		/// <summary>
		/// College of the class, saved as yx. It also narrows the course picker and the classroom
		/// picker.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList txtYXSH;
		/// <summary>
		/// Term of the class. BindDrop disables it after selecting the current term, or the term
		/// held in Session["pk_xxxq"] if that is set. Its value scopes the course list, the class
		/// list and the student exclusions.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList TermDropDown;
		protected System.Web.UI.WebControls.TextBox StudentNoFromTextBox;
		protected System.Web.UI.WebControls.TextBox StudentNoToTextBox;
		protected System.Web.UI.WebControls.TextBox ManualRangeFromTextBox;
		protected System.Web.UI.WebControls.TextBox txtexh;
		protected System.Web.UI.WebControls.Button SelectManualRangeButton;
		protected System.Web.UI.WebControls.Button AddByNumberButton;
		protected System.Web.UI.WebControls.TextBox ManualAddFromTextBox;
		protected System.Web.UI.WebControls.TextBox ManualAddToTextBox;
		protected System.Web.UI.WebControls.Button SelectOnlineRangeButton;
		protected System.Web.UI.WebControls.TextBox OnlineRangeToTextBox;
		protected System.Web.UI.WebControls.TextBox OnlineRangeFromTextBox;
		protected System.Web.UI.WebControls.TextBox RetakeStudentNoTextBox;
		protected System.Web.UI.WebControls.Button AddRetakeStudentButton;
		protected System.Web.UI.WebControls.TextBox ExtraStudentNoTextBox;
		protected System.Web.UI.WebControls.Button AddExtraStudentButton;
		protected System.Web.UI.WebControls.RadioButton PublicCourseRadio;
		protected System.Web.UI.WebControls.RadioButton SameCollegeRadio;
		protected System.Web.UI.WebControls.CheckBox PlannedOnlyCheckBox;
		/// <summary>
		/// When ticked, the student search reads xj_jxsjbxx instead of xj. It then applies only the
		/// major, college, score, term and number filters.
		/// </summary>
		protected System.Web.UI.WebControls.CheckBox SpecialStudentCheckBox;
		protected System.Web.UI.WebControls.LinkButton btnClose;
		/// <summary>
		/// When ticked, saving runs the room, teacher and student clash queries inside the
		/// transaction and rolls back on any hit.
		/// </summary>
		protected System.Web.UI.WebControls.CheckBox ConflictCheckBox;
		protected System.Web.UI.WebControls.RadioButton OtherCollegeRadio;
		protected System.Web.UI.WebControls.TextBox ClassRemarkTextBox;
		protected Gmis.SearchNj SearchNj1;
		protected System.Web.UI.WebControls.DropDownList SearchCollegeDropDown;
		protected System.Web.UI.WebControls.DropDownList SearchMajorDropDown;
		/// <summary>
		/// Date editor whose Text is parsed with DateTime.Parse by BindYf, the copy buttons and the
		/// save handler. On an edit it is compared as text with the stored yyyy-MM-dd minimum.
		/// </summary>
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit StartDateTextBox;
		protected System.Web.UI.WebControls.ImageButton ConfirmTimeButton;
		/// <summary>
		/// Lists classes of the selected term whose yx is '999'. Choosing one limits the student
		/// search to students already enrolled in that class.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList ClassListDropDown;
		protected System.Web.UI.WebControls.DropDownList LocationDropDown;
		protected System.Web.UI.WebControls.DropDownList StudyFormDropDown;
		protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit EndDateTextBox;
	
		/// <summary>
		/// Rebuilds visibility on every request, then runs the one-time load on the first request.
		/// On postbacks, the grid, the lists and the ticks come back from view state rather than
		/// from the database.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// These three picker panels start hidden on each request. A picker therefore stays
			// open only when the handler for the current postback sets it visible again.
			CoursePanel.Visible=false;
			RosterPanel.Visible=false;
			TeacherPanel.Visible=false;

			// A user with a college in Session gets the same-college and public choices for the
			// classroom filter. A user without one gets same-college and other-college.
			if (ts.IsNull(Session["Gmis_LoginUserYx"],"").ToString()!="")
			{
				SameCollegeRadio.Visible=true;
				PublicCourseRadio.Visible=true;
				OtherCollegeRadio.Visible=false;
			}
			else
			{
				SameCollegeRadio.Visible=true;
				PublicCourseRadio.Visible=false;
				OtherCollegeRadio.Visible=true;
			}
					
			HtmlTable tb;
			// FindControl's result is used without a null check, so all 26 "Week{n}Panel" tables
			// must exist in the markup or this throws on every request.
			for (int i=1;i<27;i++)
			{
				tb=(HtmlTable)Page.FindControl("Week"+i.ToString()+"Panel");
				tb.Visible=false;
			}


		
			// On the first request only. Postbacks skip all of this, and a rebuild of the grid
			// happens only through BindYf when ConfirmTimeButton is clicked.
			if(!Page.IsPostBack)
			{
				if(ts.IsNull(Request.QueryString["id"],"").ToString()!="")
				{
					// An aggregate with no GROUP BY always returns exactly one row. For a class
					// with no stored slots, min and max come back NULL, their ToString is empty,
					// and both date editors fall back to today. Only the first two columns are
					// read here.
					string sql="select min(convert(varchar(10),rq,120)),max(convert(varchar(10),rq,120)),datediff(week,min(rq),max(rq))+1,datediff(day,min(rq),max(rq))+1 from py_kkbj_sj where bjid='"+SqlEscape(ts.IsNull(Request.QueryString["id"],""))+"'";
					DataTable dtTmp = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,sql).Tables[0];
					if(dtTmp.Rows.Count>0)
					{
						StartDateTextBox.Text= dtTmp.Rows[0][0].ToString();
						EndDateTextBox.Text= dtTmp.Rows[0][1].ToString();
						if (this.StartDateTextBox.Text=="") this.StartDateTextBox.Text=DateTime.Now.ToString("yyyy-MM-dd");
						if (this.EndDateTextBox.Text=="") this.EndDateTextBox.Text=DateTime.Now.ToString("yyyy-MM-dd");						
					}
					else
					{						
						if (this.StartDateTextBox.Text=="") this.StartDateTextBox.Text=DateTime.Now.ToString("yyyy-MM-dd");
						if (this.EndDateTextBox.Text=="") this.EndDateTextBox.Text=DateTime.Now.ToString("yyyy-MM-dd");				
					}
				}				
				
				// Runs after the dates are seeded, because BindDrop calls BindYf, which builds the
				// grid from the two date editors.
				BindDrop();
				this.StudentSearchPanel.Visible=false;

			
				if(ts.IsNull(Request.QueryString["id"],"").ToString()!="")
				{
					// Loads the stored class and copies its fields into the form. The teacher name
					// and the classroom address and capacity come from two further look-ups keyed
					// by the stored teacher and room numbers.
					LogicLayer.ClassOfferingLogic pykkbj=new LogicLayer.ClassOfferingLogic();
					LogicLayer.py_kkbjDetails bj=pykkbj.GetDetails(ts.IsNull(Request.QueryString["id"],"").ToString());
					// A DropDownList may not render with two selected items, so every item is
					// deselected before the stored term is selected.
					for (int i=0;i<TermDropDown.Items.Count;i++)
					{
						if ( TermDropDown.Items[i].Selected ) TermDropDown.Items[i].Selected=false;
						if (TermDropDown.Items[i].Value==bj.termcode) TermDropDown.Items[i].Selected=true;						
					}

					ClassRemarkTextBox.Text=bj.bz;
					ClassNameTextBox.Text=bj.bjmc;
					CourseNoTextBox.Text=bj.kcbh;					
					PageCtrl.SetDrpValue(txtYXSH,bj.yx);
					CourseNameTextBox.Text=bj.kcmc;					
					CreditTextBox.Text=bj.kcxf;
					HoursTextBox.Text=bj.kczxs;
					MainTeacherNoTextBox.Text=bj.zjjsbh;
					LogicLayer.PY_RKJSDetails mjs=new LogicLayer.InstructorLogic().GetDetails(bj.zjjsbh);
					MainTeacherNameTextBox.Text=mjs.JSXM;
					AssistantTeacherTextBox.Text=bj.fjjs;
					ClassroomNoTextBox.Text=bj.jsbh;
					LogicLayer.PY_JSJBXXDetails pyjs=new LogicLayer.TeacherInfoLogic().GetDetails(bj.jsbh);
					ClassroomNameTextBox.Text=pyjs.DZ;
					ClassroomCapacityTextBox.Text=pyjs.SKRL;
					// kkfs "1" ticks OpenMethodCheckBox, and cmdAdd_Click writes "1" or "0" back
					// from it.
					if (bj.kkfs=="1") OpenMethodCheckBox.Checked=true; else OpenMethodCheckBox.Checked=false;
					CapacityTextBox.Text=bj.rnrs;
					SupplementCapacityTextBox.Text=bj.rnbxrs;
					ElectiveCapacityTextBox.Text=bj.rnxxrs;
					ScheduleDescriptionTextBox.Text=bj.sksj;

				

					int pyrs=0;
					if(ts.IsNull(Request.QueryString["id"],"").ToString()!="")
					{
						// The week count uses SQL Server DATEDIFF(week), which counts Sunday
						// boundaries. For slots from a Wednesday to the Tuesday six days later,
						// the shifted range contains one Sunday, so 1+1 gives 2, matching the
						// grid. A range ending on a Sunday counts one more week than the grid
						// fills; that extra week has no dates and ticks nothing. With no slots,
						// isnull yields 0 and nothing is ticked.
						string pysql="select min(convert(varchar(10),rq,120)),max(convert(varchar(10),rq,120)),isnull(datediff(week,dateadd(day,-1,min(rq)),dateadd(day,1,max(rq)))+1,'0'),datediff(day,min(rq),max(rq))+1 from py_kkbj_sj where bjid='"+SqlEscape(ts.IsNull(Request.QueryString["id"],""))+"'";
						DataTable pyTmp = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,pysql).Tables[0];
						if(pyTmp.Rows.Count>0)
							pyrs=int.Parse(pyTmp.Rows[0][2].ToString());
					}

					//选上时间					
					for(int i=1;i<=pyrs;i++)
					{
						// The grid built by BindDrop already has the date labels, so a stored slot
						// is found by matching the label text and the item value against rq and
						// jcid. Cells outside the range have empty labels and match nothing.
						for(int j=1;j<8;j++)
						{
							CheckBoxList chk=(CheckBoxList)Page.FindControl("Week"+i.ToString()+"Day"+j.ToString()+"Choices");
							Label lb=(Label)Page.FindControl("Week"+i.ToString()+"Day"+j.ToString()+"DateLabel");
							if(chk!=null && lb!=null){
								for (int k=0;k<chk.Items.Count;k++)
								{
									// One query runs per checkbox. For example, 3 weeks of 7 cells
									// with 10 periods each issue 210 queries on the first load of
									// an edit.
									DataTable dt = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from py_kkbj_sj where bjid='"+SqlEscape(ts.IsNull(Request.QueryString["id"],""))+"' and rq='"+SqlEscape(lb.Text)+"' and jcid='"+SqlEscape(chk.Items[k].Value)+"'").Tables[0];
									if(dt.Rows.Count>0) chk.Items[k].Selected=true;
								}
							}
						}
					}

					//学生名单
					string strSql;
					// The UNION takes the display name from xj for students who are not in
					// xj_jxsjbxx, and from xj_jxsjbxx for those who are. The result is ordered by
					// student number.
					strSql="select id,xh,bjid,lb,xksj,xm=(select xh+' '+xm from xj where xj.xh=a.xh) from py_kkbj_xkjg a where a.lb='0' and  a.bjid='"+SqlEscape(ts.IsNull(Request.QueryString["id"],""))+"' and a.xh not in(select xh from xj_jxsjbxx) ";
					strSql=strSql+"union select id,xh,bjid,lb,xksj,xm=(select xh+' '+xm from xj_jxsjbxx where xj_jxsjbxx.xh=a.xh) from py_kkbj_xkjg a where a.lb='0' and  a.bjid='"+SqlEscape(ts.IsNull(Request.QueryString["id"],""))+"' and a.xh in(select xh from xj_jxsjbxx) order by a.xh ";
					DataTable dtTmp1= SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,strSql).Tables[0];
					this.chklistrgap.DataSource=dtTmp1.DefaultView;
					this.chklistrgap.DataBind();

					// The lb '1' list takes names from xj only, so a student found only in
					// xj_jxsjbxx gets a null display name.
					dtTmp1= SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select id,xh,bjid,lb,xksj,xm=(select xh+' '+xm from xj where xj.xh=a.xh) from py_kkbj_xkjg a where a.lb='1' and  a.bjid='"+SqlEscape(ts.IsNull(Request.QueryString["id"],""))+"'").Tables[0];
					this.OnlineSelectionList.DataSource=dtTmp1.DefaultView;
					this.OnlineSelectionList.DataBind();

					// Sets the total shown in Label2 and the two per-list counts from the bound
					// lists.
					int zxss=chklistrgap.Items.Count+OnlineSelectionList.Items.Count;
					Label2.Text=zxss.ToString();
					SupplementCountLabel.Text=chklistrgap.Items.Count.ToString();
					ElectiveCountLabel.Text=OnlineSelectionList.Items.Count.ToString();

					// The cast accepts the null that ExecuteScalar returns when no dm_skfs row
					// matches, which leaves the label empty.
					this.TeachingMethodLabel.Text=(string)SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select skfs from dm_skfs where skfsm='"+SqlEscape(bj.kkfs)+"'");	
				}
			}
		}

		/// <summary>
		/// Fills every drop-down and the week grid. It reads Session["Gmis_LoginUserYx"] with
		/// ToString, so that entry must be set, even to an empty string, or this throws.
		/// </summary>
		private void BindDrop()
		{
			string sql;
			//学期
			sql = "select termcode,termname from py_tabterm";
			TermDropDown.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sql);
			TermDropDown.DataTextField = "termname";
			TermDropDown.DataValueField = "termcode";
			TermDropDown.DataBind();

			// ExecuteScalar returns the first column of the first row, termcode, for the row
			// flagged current. The same scalar query runs once per term item.
			for(int i=0;i<TermDropDown.Items.Count;i++)
				if (TermDropDown.Items[i].Value==ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text,"select termcode,termname from py_tabterm where currentxq='1'"),"").ToString())
					TermDropDown.Items[i].Selected=true;
			TermDropDown.Enabled=false;

			string yx=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text,"select xwhbh from py_xs where xsbh='"+SqlEscape(this.Session["Gmis_LoginUserYx"].ToString())+"'"),"").ToString();

			// Both branches bind the full py_xs table to the class college list and the teacher
			// college list. Only users without a college get the ordered version.
			if (this.Session["Gmis_LoginUserYx"].ToString()!="") 
			{
				this.txtYXSH.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from py_xs ").Tables[0].DefaultView;
				this.txtYXSH.DataTextField = "xsmc";
				this.txtYXSH.DataValueField = "xsbh";
				this.txtYXSH.DataBind();

				this.RosterCollegeDropDown.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from py_xs ").Tables[0].DefaultView;
				this.RosterCollegeDropDown.DataTextField = "xsmc";
				this.RosterCollegeDropDown.DataValueField = "xsbh";
				this.RosterCollegeDropDown.DataBind();
			}
			else
			{
				this.txtYXSH.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from py_xs order by xsbh").Tables[0].DefaultView;
				this.txtYXSH.DataTextField = "xsmc";
				this.txtYXSH.DataValueField = "xsbh";
				this.txtYXSH.DataBind();

				this.RosterCollegeDropDown.DataSource = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select * from py_xs order by xsbh").Tables[0].DefaultView;
				this.RosterCollegeDropDown.DataTextField = "xsmc";
				this.RosterCollegeDropDown.DataValueField = "xsbh";
				this.RosterCollegeDropDown.DataBind();
			}


			// The empty-valued placeholder is added only for users without a college. An empty
			// value later means no college filter in BindDataRkjs.
			if (this.Session["Gmis_LoginUserYx"].ToString()=="")
			{
				this.txtYXSH.Items.Insert(0,new ListItem("--请选择--",""));
				this.RosterCollegeDropDown.Items.Insert(0,new ListItem("--请选择--",""));
			}
			// A term held in Session["pk_xxxq"] replaces the current-term selection, using the
			// same deselect-then-select order.
			if (ts.IsNull(Session["pk_xxxq"],"").ToString()!="") 
			{
				for(int i=0;i<TermDropDown.Items.Count;i++)
				{
					if ( TermDropDown.Items[i].Selected ) 
						TermDropDown.Items[i].Selected=false;
					if (TermDropDown.Items[i].Value==this.Session["pk_xxxq"].ToString()) TermDropDown.Items[i].Selected=true;						
				}
			}
				

			// Order matters. BindYf builds the grid from the date editors, BindDropYpbj needs the
			// term chosen above, and BindDropYx must run before BindDropZy because the majors are
			// read for the college that BindDropYx leaves selected.
			BindYf();
			BindDropYx();	
			BindDropZy();
			BindDropXxdd();
			BindDropYpbj();		
			BindDropXxfs();

			SearchNj1.BindDrop(false);

			// 属性列表
			DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,"select * from dm_xslb").Tables[0].DefaultView;
						
			// Student types have no placeholder, so the first type is always selected and always
			// applied as a filter in the non-special student search.
			this.StudentTypeDropDown.DataSource = dv;
			this.StudentTypeDropDown.DataTextField = "xslb";
			this.StudentTypeDropDown.DataValueField = "xslbm";
			this.StudentTypeDropDown.DataBind();				
		}

		/// <summary>
		/// Study locations, with an empty-valued placeholder first. The searches add a location
		/// filter only when the value is not empty.
		/// </summary>
		public void BindDropXxdd()
		{
			this.LocationDropDown.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from dm_xxdd").Tables[0].DefaultView;
			this.LocationDropDown.DataTextField="dmmc";
			this.LocationDropDown.DataValueField="dm";
			this.LocationDropDown.DataBind();
			this.LocationDropDown.Items.Insert(0,new ListItem("--请选择--","")) ;
		}

		/// <summary>
		/// Classes of the selected term with yx '999', headed by a placeholder. The empty
		/// placeholder value means the search does not restrict by class.
		/// </summary>
		public void BindDropYpbj()
		{
			this.ClassListDropDown.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select [id],bjmc from py_kkbj where termcode='"+SqlEscape(this.TermDropDown.SelectedValue)+"' and yx='999'").Tables[0].DefaultView;
			this.ClassListDropDown.DataTextField="bjmc";
			this.ClassListDropDown.DataValueField="id";
			this.ClassListDropDown.DataBind();
			this.ClassListDropDown.Items.Insert(0,new ListItem("--请选择--","")) ;
		}
		/// <summary>
		/// Study forms with a placeholder first. An empty value adds no filter to the search.
		/// </summary>
		public void BindDropXxfs()
		{
			this.StudyFormDropDown.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from dm_xxfs").Tables[0].DefaultView;
			this.StudyFormDropDown.DataTextField="xxfs";
			this.StudyFormDropDown.DataValueField="xxfsm";
			this.StudyFormDropDown.DataBind();
			this.StudyFormDropDown.Items.Insert(0,new ListItem("--请选择--","")) ;
		}

		/// <summary>
		/// Fills the college list used by the student search. What it lists depends on how the
		/// session college compares with its own xwhbh column in py_xs.
		/// </summary>
		public void BindDropYx()
		{			
			string yx=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text,"select xwhbh from py_xs where xsbh='"+SqlEscape(this.Session["Gmis_LoginUserYx"].ToString())+"'"),"").ToString();
			if (this.Session["Gmis_LoginUserYx"].ToString()!="") 
			{
				// When the session college is not the xwhbh of its own row, only rows whose xsbh
				// matches the session value through LIKE are listed.
				if (this.Session["Gmis_LoginUserYx"].ToString()!=yx)
				{
					this.SearchCollegeDropDown.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from py_xs where xsbh like '"+SqlEscape(this.Session["Gmis_LoginUserYx"].ToString())+"' order by xsbh").Tables[0].DefaultView;
					this.SearchCollegeDropDown.DataTextField="xsmc";
					this.SearchCollegeDropDown.DataValueField="xsbh";
					this.SearchCollegeDropDown.DataBind();					
				}
				else
				{
					// Otherwise it lists every college whose xwhbh equals the session value, that
					// is, the colleges grouped under it.
					this.SearchCollegeDropDown.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from py_xs where xsbh in (select xsbh from py_xs where xwhbh='"+SqlEscape(this.Session["Gmis_LoginUserYx"].ToString())+"')").Tables[0].DefaultView;
					this.SearchCollegeDropDown.DataTextField="xsmc";
					this.SearchCollegeDropDown.DataValueField="xsbh";
					this.SearchCollegeDropDown.DataBind();
				}
			}
			else
			{
				this.SearchCollegeDropDown.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select * from py_xs order by xsbh").Tables[0].DefaultView;
				this.SearchCollegeDropDown.DataTextField="xsmc";
				this.SearchCollegeDropDown.DataValueField="xsbh";
				this.SearchCollegeDropDown.DataBind();
			}

			// Only users without a college get the placeholder, so for others the first listed
			// college is preselected and filters the majors.
			if (this.Session["Gmis_LoginUserYx"].ToString()=="") this.SearchCollegeDropDown.Items.Insert(0,new ListItem("--请选择--","")); 
		}

		
		/// <summary>
		/// Majors linked in py_xs_zy to the college selected in SearchCollegeDropDown with xslb
		/// '0'. drpyx_SelectedIndexChanged calls it again whenever that college changes.
		/// </summary>
		private void BindDropZy()
		{			
			this.SearchMajorDropDown.DataSource=SqlData.ExecuteDataset(DbConfig.GetSetting(),CommandType.Text,"select zydm,mc from py_zy where zydm in (select zydm from py_xs_zy where xsbh='"+SqlEscape(this.SearchCollegeDropDown.SelectedValue)+"' and xslb='0') order by zydm").Tables[0].DefaultView;
			this.SearchMajorDropDown.DataTextField="mc";
			this.SearchMajorDropDown.DataValueField="zydm";
			this.SearchMajorDropDown.DataBind();
			this.SearchMajorDropDown.Items.Insert(0,new ListItem("--请选择--","")) ;
		}

		/// <summary>
		/// Rebuilds the whole time-slot grid from the two date editors. It fills the week radio
		/// list, the start and end day lists, and the date label and period checkboxes of every
		/// cell in the range. Every rebuild clears all ticks first.
		/// </summary>
		private void BindYf()
		{
			// A new 27 by 8 array is made on each call, so the arrays only hold controls for the
			// rest of the current request.
			DayChoiceLists=new CheckBoxList[27][];
			DayDateLabels=new Label[27][];		
			for (int i=1;i<=26;i++)
			{
				DayChoiceLists[i]=new CheckBoxList[8];
				DayDateLabels[i]=new Label[8];
			}
			
			// Empty editors default to today, so a one-day range is used rather than a parse
			// failure.
			if (this.StartDateTextBox.Text=="") this.StartDateTextBox.Text=DateTime.Now.ToString("yyyy-MM-dd");
			if (this.EndDateTextBox.Text=="") this.EndDateTextBox.Text=DateTime.Now.ToString("yyyy-MM-dd");
			// Period list shared by every cell. Each name is prefixed with a label chosen by sjbz
			// and sorted by sjbz then sortid. Every cell therefore gets the same items in the same
			// order.
			DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,"select id,case when sjbz='1' then '上午' when sjbz='2' then '下午' when sjbz='3' then '晚上' end+mc mc from py_kcjc order by sjbz,sortid").Tables[0].DefaultView;
			

			//计算开始日期、结束日期、共(周、天)
			string sql="select '"+DateTime.Parse(this.StartDateTextBox.Text).ToString("yyyy-MM-dd")+"','"+DateTime.Parse(this.EndDateTextBox.Text).ToString("yyyy-MM-dd")+"',datediff(week,dateadd(day,-1,'"+DateTime.Parse(this.StartDateTextBox.Text)+"'),dateadd(day,1,'"+DateTime.Parse(this.EndDateTextBox.Text)+"'))+1,datediff(day,'"+DateTime.Parse(this.StartDateTextBox.Text)+"','"+DateTime.Parse(this.EndDateTextBox.Text)+"')+1";
			// The row echoes both dates and returns the week count, using the same Sunday-boundary
			// formula as Page_Load, and the day count. A range of 14 days gives 14 in the last
			// column.
			DataTable dtTmp = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,sql).Tables[0];
			// Clearing before refilling keeps the lists from growing on each rebuild.
			this.WeekRadioList.Items.Clear();
			this.StartWeekDropDown.Items.Clear();
			this.EndWeekDropDown.Items.Clear();			

			if (dtTmp.Rows.Count>0)
			{
				DateTime starsj=DateTime.Parse(dtTmp.Rows[0][0].ToString());
				DateTime endsj=DateTime.Parse(dtTmp.Rows[0][1].ToString());
				// Capped at 26 because only 26 week panels exist. Longer ranges still list every
				// day in the start and end day lists.
				int zxk=int.Parse(dtTmp.Rows[0][2].ToString());
				int zxkday=int.Parse(dtTmp.Rows[0][3].ToString());
				if (zxk>26) zxk=26;
				// GetCheckbox empties every cell of all 26 weeks, so any ticks made before the
				// rebuild are lost.
				GetCheckbox();
				for (int i=1;i<=zxk;i++)
				{					
					ListItem lsi = new ListItem("第" + i.ToString() + "周",i.ToString());
					this.WeekRadioList.Items.Add(lsi);
				}

				// One entry per day, valued 1 to the day count. The end list gets its own ListItem
				// copies so that selecting in one list does not select in the other.
				for (int i=1;i<=zxkday;i++)
				{
					ListItem lsi = new ListItem(DateTime.Parse(this.StartDateTextBox.Text).AddDays(i-1).ToString("yyyy-MM-dd"),i.ToString());
					this.StartWeekDropDown.Items.Add(lsi);
					this.EndWeekDropDown.Items.Add(new ListItem(lsi.Text,lsi.Value));
				}WeekRadioList.Items[0].Selected=true;
				// The first week and the first day are selected and the end list points at the
				// last day. Items[0] needs at least one week and one day, so an end date well
				// before the start date makes this throw.
				this.StartWeekDropDown.Items[0].Selected=true;
				this.EndWeekDropDown.SelectedIndex=this.EndWeekDropDown.Items.Count-1;

				//求每周查询数据
				int weeksj;
				for(int zxk1=1;zxk1<=zxk;zxk1++)
				{
					// Converts DayOfWeek, where Sunday is 0, into a Monday-first index from 1 to
					// 7. That index is also the day slot used in the grid.
					switch (starsj.DayOfWeek)
					{
						case DayOfWeek.Monday:
							weeksj=1;
							break;
						case DayOfWeek.Tuesday:
							weeksj=2;
							break;
						case DayOfWeek.Wednesday:
							weeksj=3;
							break;
						case DayOfWeek.Thursday:
							weeksj=4;
							break;
						case DayOfWeek.Friday:
							weeksj=5;
							break;
						case DayOfWeek.Saturday:
							weeksj=6;
							break;
						case DayOfWeek.Sunday:
							weeksj=7;
							break;
						default:
							weeksj=0;
							break;
					}
					// Finds the Monday of week zxk1. With a Wednesday start, weeksj is 3, so week
					// 1 begins two days before the start and week 2 begins five days after it.
					DateTime xqtime=starsj.AddDays(7*(zxk1-1)-weeksj+1);
					for(int zxk2=1;zxk2<=7;zxk2++)
					{
						DateTime dates=xqtime.AddDays(zxk2-1);
						// Days of the first and last week that fall outside the range keep an
						// empty label and no items. The tick loading, copying and saving code
						// treats an empty label as no cell.
						if(dates>=starsj && dates<=endsj)
						{
							DayDateLabels[zxk1][zxk2].Text=dates.ToString("yyyy-MM-dd");
							DayChoiceLists[zxk1][zxk2].DataSource=dv;
							DayChoiceLists[zxk1][zxk2].DataBind();

							// Days whose month and day match one of the three listed values are
							// drawn in red, both the label and its checkboxes.
							if (dates.ToString("MMdd")=="0501" || dates.ToString("MMdd")=="1001" || dates.ToString("MMdd")=="0101")
							{
								DayDateLabels[zxk1][zxk2].ForeColor=Color.Red;
								DayChoiceLists[zxk1][zxk2].ForeColor=Color.Red;																	
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Looks up all 26 by 7 cells by name, stores them in the arrays and empties them. The
		/// casts are used without null checks, so every cell control must exist.
		/// </summary>
		private void GetCheckbox()
		{
			for (int i=1;i<=26;i++)
			{
				for(int j=1;j<8;j++)
				{
					DayChoiceLists[i][j]=(CheckBoxList)Page.FindControl("Week"+i.ToString()+"Day"+j.ToString()+"Choices");
					DayDateLabels[i][j]=(Label)Page.FindControl("Week"+i.ToString()+"Day"+j.ToString()+"DateLabel");
					DayChoiceLists[i][j].Items.Clear();
					DayDateLabels[i][j].Text="";
				}
			}			
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit, so every handler, including Page_Load on
		/// the Load event, is attached before the page raises its load and postback events.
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
			this.HoursTextBox.TextChanged += new System.EventHandler(this.txtKCZXS_TextChanged);
			this.LinkButton2.Click += new System.EventHandler(this.LinkButton2_Click);
			this.LinkButton8.Click += new System.EventHandler(this.LinkButton8_Click);
			this.ConfirmTimeButton.Click += new System.Web.UI.ImageClickEventHandler(this.btnsksjqd_Click);
			
			this.WeekRadioList.SelectedIndexChanged += new System.EventHandler(this.rblYf_SelectedIndexChanged);
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Button2.Click += new System.EventHandler(this.Button2_Click);
			this.Button3.Click += new System.EventHandler(this.Button3_Click);
			this.Linkbutton11.Click += new System.EventHandler(this.Linkbutton11_Click);
			this.Linkbutton12.Click += new System.EventHandler(this.Linkbutton12_Click);
			this.SelectManualRangeButton.Click += new System.EventHandler(this.btnxz_Click);
			this.AddByNumberButton.Click += new System.EventHandler(this.btnxh_Click);
			this.AddRetakeStudentButton.Click += new System.EventHandler(this.btncxxs_Click);
			this.AddExtraStudentButton.Click += new System.EventHandler(this.btnhkxs_Click);
			this.Linkbutton13.Click += new System.EventHandler(this.Linkbutton13_Click);
			this.SelectOnlineRangeButton.Click += new System.EventHandler(this.btnxz_wsxk_Click);
			this.ImageButton1.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton1_Click);
			this.Linkbutton6.Click += new System.EventHandler(this.Linkbutton6_Click);
			this.SameCollegeRadio.CheckedChanged += new System.EventHandler(this.lbybyx_CheckedChanged);
			this.PublicCourseRadio.CheckedChanged += new System.EventHandler(this.lblggjs_CheckedChanged);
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
			this.SearchCollegeDropDown.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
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
		/// Validates the form, then saves the class, both student lists and the ticked time slots
		/// in one transaction. On success it redirects to pk.aspx; on any exception it rolls back
		/// and shows the message.
		/// </summary>
		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			// Checked in order: course, then classroom, then capacity. Only the first missing item
			// is reported.
			if(CourseNoTextBox.Text.Trim()=="")
				PageCtrl.ShowMessage(this,"请选择课程！");
			else if(ClassroomNoTextBox.Text.Trim()=="")
				PageCtrl.ShowMessage(this, "请选择上课教室!");
			else if(CapacityTextBox.Text.Trim()=="")
				PageCtrl.ShowMessage(this,"请输入容纳人数!");
			else
			{
				if(ElectiveCapacityTextBox.Text.Trim()=="")
					ElectiveCapacityTextBox.Text="0";

				// Both sub-capacities are set to the total capacity before saving, so the values
				// typed into those two boxes are not kept.
				SupplementCapacityTextBox.Text=CapacityTextBox.Text;
				ElectiveCapacityTextBox.Text=CapacityTextBox.Text;
				
				// int.Parse runs outside the try block, so a non-numeric capacity throws here
				// before any connection opens. With 42 students listed and a capacity of 40, only
				// the message is shown and nothing is written.
				if(int.Parse(ts.IsStringEmpty(this.Label2.Text,"0"))>int.Parse(CapacityTextBox.Text))
				{
					PageCtrl.ShowMessage(this,"人工安排和网上选课的人数已经超过了班级的容纳人数，请进行调整!");
				}
				else
				{
					LogicLayer.ClassOfferingLogic pykkbj= new LogicLayer.ClassOfferingLogic();
					LogicLayer.ClassEnrollmentLogic xkjg=new ClassEnrollmentLogic();


					// With no id, GetDetails is asked for "0", and the returned object is filled
					// as a new class and passed to Add below.
					LogicLayer.py_kkbjDetails tmpBj=pykkbj.GetDetails(ts.IsNull(Request.QueryString["id"],"0").ToString());
					tmpBj.termcode=TermDropDown.SelectedValue;
					tmpBj.bjmc=ClassNameTextBox.Text;
					tmpBj.kcbh=CourseNoTextBox.Text;					
					tmpBj.yx=txtYXSH.SelectedValue;
					tmpBj.kcmc=CourseNameTextBox.Text;
					tmpBj.kccs="1";					
					tmpBj.kcxf=CreditTextBox.Text;
					tmpBj.kczxs=HoursTextBox.Text;
					tmpBj.zjjsbh=MainTeacherNoTextBox.Text;
					tmpBj.fjjs=AssistantTeacherTextBox.Text;
					tmpBj.jsbh=this.ClassroomNoTextBox.Text;
					if(this.OpenMethodCheckBox.Checked)
						tmpBj.kkfs="1";		
					else
						tmpBj.kkfs="0";		
					tmpBj.rnrs=this.CapacityTextBox.Text;
					tmpBj.rnbxrs=this.SupplementCapacityTextBox.Text;
					tmpBj.rnxxrs=this.ElectiveCapacityTextBox.Text;
					tmpBj.xkrs=this.Label2.Text;
					tmpBj.sksj=this.ScheduleDescriptionTextBox.Text;
					tmpBj.bz=this.ClassRemarkTextBox.Text;
					
					tmpBj.sfjzpk="1";
					
					// The connection stays open for the whole save, and the finally block closes
					// it whether the transaction commits or rolls back.
					SqlConnection sqlConn= new SqlConnection(DbConfig.GetSetting());
					sqlConn.Open();
					SqlTransaction sqlTran=sqlConn.BeginTransaction();


					try
					{
						DataTable dtTmp;
						string sql;
						// Add returns the new id, which every later enrollment, slot and clash
						// query uses. Editing keeps the id from the query string.
						if(ts.IsNull(Request.QueryString["id"],"").ToString()=="") tmpBj.id=pykkbj.Add(tmpBj,sqlTran);
						else pykkbj.Update(tmpBj,sqlTran);

						// Existing enrollments are deleted and rebuilt from the two lists, so the
						// lists as shown are the full roster. xksj is reset to today for every
						// student.
						if(ts.IsNull(Request.QueryString["id"],"").ToString()!="")	
							SqlData.ExecuteNonQuery(sqlTran,CommandType.Text,"delete py_kkbj_xkjg where bjid='"+SqlEscape(tmpBj.id)+"'");

						//班级中人工安排学生
						for(int i=0;i<this.chklistrgap.Items.Count;i++)  
						{
							LogicLayer.py_kkbj_xkjgDetails xkjg1=new py_kkbj_xkjgDetails();
							xkjg1.xh=chklistrgap.Items[i].Value;					
							xkjg1.bjid=tmpBj.id;
							xkjg1.lb="0";	
							xkjg1.xksj=System.DateTime.Now.ToString("yyyy-MM-dd");
							xkjg.Add(xkjg1,sqlTran);
						}
						//班级中网上选课学生
						for(int i=0;i<this.OnlineSelectionList.Items.Count;i++) 
						{
							py_kkbj_xkjgDetails xkjg1=new py_kkbj_xkjgDetails();
							xkjg1.xh=OnlineSelectionList.Items[i].Value;					
							xkjg1.bjid=tmpBj.id;
							xkjg1.lb="1";
							xkjg1.xksj=System.DateTime.Now.ToString("yyyy-MM-dd");
							xkjg.Add(xkjg1,sqlTran);
						}

						//相同课程的同名班级学生同步
						sql = "select count(id) from py_kkbj where kcbh='"+SqlEscape(CourseNoTextBox.Text)+"' and termcode='"+SqlEscape(TermDropDown.SelectedValue)+"' and bjmc in(select bjmc from py_kkbj where id='"+SqlEscape(tmpBj.id)+"') and id<>'"+SqlEscape(tmpBj.id)+"'";
						// Other classes of the same course and term that share this class's name
						// are synchronized. Each one gets its enrollments replaced by the same two
						// lists and its xkrs set to Label2's total.
						if(SqlData.ExecuteScalar(sqlTran,CommandType.Text,sql).ToString()!="0")//有相同的课程
						{
							sql = "select id from py_kkbj where kcbh='"+SqlEscape(CourseNoTextBox.Text)+"' and termcode='"+SqlEscape(TermDropDown.SelectedValue)+"' and bjmc in(select bjmc from py_kkbj where id='"+SqlEscape(tmpBj.id)+"') and id<>'"+SqlEscape(tmpBj.id)+"'";
							dtTmp = SqlData.ExecuteDataset(sqlTran,CommandType.Text,sql).Tables[0];
							for (int i=0;i<dtTmp.Rows.Count;i++)
							{
								SqlData.ExecuteNonQuery(sqlTran,CommandType.Text,"delete py_kkbj_xkjg where bjid='"+SqlEscape(dtTmp.Rows[i]["id"])+"'");//删除原有学生
								for(int j=0;j<this.chklistrgap.Items.Count;j++)  
								{
									LogicLayer.py_kkbj_xkjgDetails xkjg1=new py_kkbj_xkjgDetails();
									xkjg1.xh=chklistrgap.Items[j].Value;					
									xkjg1.bjid=dtTmp.Rows[i]["id"].ToString();
									xkjg1.lb="0";	
									xkjg1.xksj=System.DateTime.Now.ToString("yyyy-MM-dd");
									xkjg.Add(xkjg1,sqlTran);
								}
								for(int j=0;j<this.OnlineSelectionList.Items.Count;j++) 
								{
									py_kkbj_xkjgDetails xkjg1=new py_kkbj_xkjgDetails();
									xkjg1.xh=OnlineSelectionList.Items[j].Value;					
									xkjg1.bjid=dtTmp.Rows[i]["id"].ToString();
									xkjg1.lb="1";
									xkjg1.xksj=System.DateTime.Now.ToString("yyyy-MM-dd");
									xkjg.Add(xkjg1,sqlTran);
								}	
								SqlData.ExecuteNonQuery(sqlTran,CommandType.Text,"update py_kkbj set xkrs='"+SqlEscape(this.Label2.Text)+"' where id='"+SqlEscape(dtTmp.Rows[i]["id"])+"'");//更新人数
							}
						}
						
						// Decides how many weeks of the grid to save. An edit with unchanged dates
						// uses the week span of the stored slots; otherwise the span is computed
						// from the date editors with the same formula as BindYf.
						int checkCount=0;
						if(ts.IsNull(Request.QueryString["id"],"").ToString()!="")
						{
							string sqlTmp="select min(convert(varchar(10),rq,120)),max(convert(varchar(10),rq,120)),datediff(week,dateadd(day,-1,min(rq)),dateadd(day,1,max(rq)))+1,datediff(day,min(rq),max(rq))+1 from py_kkbj_sj where bjid='"+SqlEscape(ts.IsNull(Request.QueryString["id"],""))+"'";
							// This read uses a separate connection outside the transaction, so it
							// sees the slots as last committed, before the delete below. A class
							// with no stored slots yields an empty minimum, which never equals the
							// editor text, so the editor range is used.
							DataTable dtTmp1 = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,sqlTmp).Tables[0];
							if(dtTmp1.Rows[0][0].ToString()==StartDateTextBox.Text && dtTmp1.Rows[0][1].ToString()==EndDateTextBox.Text)
							{
								checkCount=int.Parse(dtTmp1.Rows[0][2].ToString());
							}
							else
							{
								string strS="select '"+DateTime.Parse(this.StartDateTextBox.Text).ToString("yyyy-MM-dd")+"','"+DateTime.Parse(this.EndDateTextBox.Text).ToString("yyyy-MM-dd")+"',datediff(week,dateadd(day,-1,'"+DateTime.Parse(this.StartDateTextBox.Text)+"'),dateadd(day,1,'"+DateTime.Parse(this.EndDateTextBox.Text)+"'))+1,datediff(day,'"+DateTime.Parse(this.StartDateTextBox.Text)+"','"+DateTime.Parse(this.EndDateTextBox.Text)+"')+1";
								DataTable dtTmp2 = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,strS).Tables[0];
								checkCount=int.Parse(dtTmp2.Rows[0][2].ToString());
							}
						}
						else
						{
							string strS="select '"+DateTime.Parse(this.StartDateTextBox.Text).ToString("yyyy-MM-dd")+"','"+DateTime.Parse(this.EndDateTextBox.Text).ToString("yyyy-MM-dd")+"',datediff(week,dateadd(day,-1,'"+DateTime.Parse(this.StartDateTextBox.Text)+"'),dateadd(day,1,'"+DateTime.Parse(this.EndDateTextBox.Text)+"'))+1,datediff(day,'"+DateTime.Parse(this.StartDateTextBox.Text)+"','"+DateTime.Parse(this.EndDateTextBox.Text)+"')+1";
							DataTable dtTmp2 = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,strS).Tables[0];
							checkCount=int.Parse(dtTmp2.Rows[0][2].ToString());
						}

						// Stored slots are deleted and rewritten from the ticked boxes. The
						// positional insert assumes py_kkbj_sj has exactly the columns class id,
						// date, period id and period text, in that order.
						if(ts.IsNull(Request.QueryString["id"],"").ToString()!="")	
							SqlData.ExecuteNonQuery(sqlTran,CommandType.Text,"delete py_kkbj_sj where bjid='"+SqlEscape(tmpBj.id)+"'");
						for(int jj=1;jj<=checkCount;jj++)
						{
							for(int i=1;i<8;i++)
							{
								CheckBoxList chk=(CheckBoxList)Page.FindControl("Week"+jj.ToString()+"Day"+i.ToString()+"Choices");
								Label lb=(Label)Page.FindControl("Week"+jj.ToString()+"Day"+i.ToString()+"DateLabel");
								// Cells that are missing are skipped, and cells outside the range
								// have no items, so only ticked, dated boxes are inserted.
								if(chk!=null && lb!=null){
									for (int j=0;j<chk.Items.Count;j++)
									{
										if (chk.Items[j].Selected)
											SqlData.ExecuteNonQuery(sqlTran,CommandType.Text,"insert into py_kkbj_sj values('"+SqlEscape(tmpBj.id)+"','"+SqlEscape(lb.Text)+"','"+SqlEscape(chk.Items[j].Value)+"','"+SqlEscape(chk.Items[j].Text)+"')");										
									}
								}
							}
						}

						//排课冲突查询
						if(this.ConflictCheckBox.Checked)
						{
							//教室冲突		
							sql = "select top 10 a.*,b.jsbh from py_kkbj_sj a ";
							// Room clash: this class's new slots are joined to slots of any other
							// class in the same term with the same jsbh, matched on date and
							// period. At most 10 rows are reported. Because the query runs inside
							// the transaction, it sees the slots just inserted.
							sql = sql + " join py_kkbj b on a.bjid=b.id ";
							sql = sql + " join py_kkbj c on b.jsbh=c.jsbh and b.termcode=c.termcode  ";
							sql = sql + " join py_kkbj_sj d on a.rq=d.rq and a.jcid=d.jcid ";
							sql = sql + " where c.id='"+SqlEscape(tmpBj.id)+"' and b.id<>'"+SqlEscape(tmpBj.id)+"' and d.bjid='"+SqlEscape(tmpBj.id)+"' and a.bjid<>'"+SqlEscape(tmpBj.id)+"'";
							dtTmp=SqlData.ExecuteDataset(sqlTran,CommandType.Text,sql).Tables[0];		
							string str="";
							foreach(DataRow dr in dtTmp.Rows)
							{
								// The doubled backslashes put the characters \n\r into the message
								// text rather than real line breaks.
								str=str+DateTime.Parse(dr["rq"].ToString()).ToString("yyyy年MM月dd日")+" "+dr["jcmc"].ToString()+"教室冲突!\\n\\r";
							}			
							if(str!="")
							{
								ScheduleDescriptionTextBox.Text="";
								// Throwing hands the message to the catch block, which rolls back
								// every write of this save. The cleared description is what the
								// page shows afterwards.
								throw new System.Exception(str);
							}

							//任课老师查询
							sql = "select top 10 a.*,b.zjjsbh from py_kkbj_sj a ";
							// Teacher clash: the same join as the room check, matched on zjjsbh
							// instead of jsbh.
							sql = sql + " join py_kkbj b on a.bjid=b.id ";
							sql = sql + " join py_kkbj c on b.zjjsbh=c.zjjsbh and b.termcode=c.termcode  ";
							sql = sql + " join py_kkbj_sj d on a.rq=d.rq and a.jcid=d.jcid ";
							sql = sql + " where c.id='"+SqlEscape(tmpBj.id)+"' and b.id<>'"+SqlEscape(tmpBj.id)+"' and d.bjid='"+SqlEscape(tmpBj.id)+"' and a.bjid<>'"+SqlEscape(tmpBj.id)+"'";
							dtTmp=SqlData.ExecuteDataset(sqlTran,CommandType.Text,sql).Tables[0];		
							str="";
							foreach(DataRow dr in dtTmp.Rows)
							{
								str=str+DateTime.Parse(dr["rq"].ToString()).ToString("yyyy年MM月dd日")+" "+dr["jcmc"].ToString()+"任课教师冲突!\\n\\r";
							}			
							if(str!="")
							{
								ScheduleDescriptionTextBox.Text="";
								throw new System.Exception(str);
							}

							//学生冲突(对人工安排中有的学生查询)
							str="";
							// Runs one query per student in chklistrgap. It lists each class, in
							// the term flagged current, that this student is enrolled in and that
							// has a slot the student holds more than once.
							for(int i=0;i<chklistrgap.Items.Count;i++)
							{
								sql=" select kcbh,";
								sql=sql+" kcmc=(select kcmc from py_kc where a.kcbh=py_kc.kcbh)";
								sql=sql+" from py_kkbj a";
								sql=sql+" where id in (";
								sql=sql+" select distinct bjid from py_kkbj_sj ";
								sql=sql+" where bjid in(";
								sql=sql+" select b.id bjid from py_kkbj_xkjg a left join py_kkbj b on a.bjid=b.id";
								sql=sql+" where a.xh='"+SqlEscape(chklistrgap.Items[i].Value)+"' and b.termcode=(select termcode from PY_tabTerm where currentxq=1)";
								// A slot is keyed as the date in style 112 (yyyymmdd) followed by
								// the period id as text. For example, period 3 on a date becomes
								// that date's eight digits followed by 3.
								sql=sql+" ) and convert(varchar(12),rq,112)+cast (jcid as varchar(2)) in";
								sql=sql+" (select convert(varchar(12),rq,112)+cast (jcid as varchar(2)) from py_kkbj_sj where ";
								sql=sql+" bjid in (";
								sql=sql+" select b.id bjid from py_kkbj_xkjg a left join py_kkbj b on a.bjid=b.id ";
								sql=sql+" where a.xh='"+SqlEscape(chklistrgap.Items[i].Value)+"' and b.termcode=(select termcode from PY_tabTerm where currentxq=1 )) or bjid='"+SqlEscape(tmpBj.id)+"'";
								// A key counted more than once among the student's classes, or
								// this class, is a clash. This class's rows were already inserted
								// in this transaction, so its slots take part.
								sql=sql+" group by rq,jcid having count(*)>1)";
								sql=sql+" )";
								dtTmp=SqlData.ExecuteDataset(sqlTran,CommandType.Text,sql).Tables[0];		
								foreach(DataRow dr in dtTmp.Rows)
								{
									str=str+"学号为："+chklistrgap.Items[i].Value+"的学生上课时间与"+dr["kcmc"].ToString()+"冲突\\n\\r";
								}			
							}					
							// Messages for all students are collected before one exception is
							// raised, so the user sees every clash found at once.
							if(str!="")
								throw new System.Exception(str);
							
						}

						// Commit comes before the Session flag and the redirect, so the flag is
						// only set after a successful save.
						sqlTran.Commit();
						this.Session["pkkz"]="1";
						Response.Redirect("pk.aspx",false);	// true would end the request inside the try: its catch rolls the committed transaction back
					}
					catch(Exception ee)
					{
						// Every failure ends here, including the clash exceptions and any parse or
						// database error, and the whole save is rolled back.
						sqlTran.Rollback();
						PageCtrl.ShowMessage(this , "保存出错!\\n\\r "+ee.Message);
					}
					finally
					{
						sqlConn.Close();
					}
				}
			}			
		}

		

		/// <summary>
		/// Closes the classroom picker, which uses TeacherPanel and dgDataJs.
		/// </summary>
		private void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			TeacherPanel.Visible=false;
		}

		/// <summary>
		/// Closes the teacher picker, which uses RosterPanel and dgDatarkjs.
		/// </summary>
		private void Imagebutton3_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			RosterPanel.Visible=false;
		}

		/// <summary>
		/// Opens the course picker. It is bound using the page index and sort order already stored
		/// in Session.
		/// </summary>
		private void choosekc_Click(object sender, System.EventArgs e)
		{
			CoursePanel.Visible=true;
			BindDataKc();
		}

		/// <summary>
		/// The new page index is stored in Session before rebinding, because BindDataKc reads the
		/// page index only from there.
		/// </summary>
		private void dgDatakc_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			CoursePanel.Visible=true;
			this.Session["kcpage"]=e.NewPageIndex;	
			BindDataKc();
		}

		/// <summary>
		/// Clicking the same column twice flips the order. Stored "kcbh" plus a click on kcbh
		/// becomes "kcbh desc"; a further click compares "kcbh desc" with "kcbh", which differ, and
		/// goes back to ascending.
		/// </summary>
		private void dgDatakc_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			CoursePanel.Visible=true;
			if(ts.IsNull(Session["choosekcsort"],"").ToString()==e.SortExpression)
				Session["choosekcsort"]=e.SortExpression+" desc";
			else
				Session["choosekcsort"]=e.SortExpression;
			BindDataKc();
		}

		private void cmdSeachEmp_Click(object sender, System.EventArgs e)
		{
			CoursePanel.Visible=true;
			BindDataKc();
		
		}

		/// <summary>
		/// Binds courses of the class's college with pybj '1', whose kkjj is '2' or matches the
		/// selected term's xqjj. Only courses linked to a student type with xsfl '10' or '11' are
		/// included.
		/// </summary>
		private void BindDataKc()
		{
			string sql = "select kcbh,kcmc,pybj, sj,kcxf,kczxs,kkjj,kkfs,jsbh,jsml,jsxm=(select jsxm from py_rkjs where jsbh=py_kc.jsbh)";
			sql=sql+" from py_kc where yxsh='"+SqlEscape(this.txtYXSH.SelectedValue)+"' and pybj='1' and (kkjj='2' or kkjj=(select xqjj from py_tabterm where termcode='"+SqlEscape(this.TermDropDown.SelectedValue)+"')) ";

			//通识课
			sql=sql+" and kcbh in(select distinct kcbh from py_kc_xslb where xslb in(select xslbm from dm_xslb where xsfl='10' or xsfl='11'))";
			
			// The search text matches anywhere in the course number or name. An empty box lists
			// every course that passes the other filters.
			if (txtSeachkc.Text!="")
			{
				sql = sql + " and (kcbh like '%" + SqlEscape(txtSeachkc.Text) + "%' or kcmc like '%" + SqlEscape(txtSeachkc.Text) + "%') ";
			}
			sql=sql+" order by kcbh ";
			DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sql).Tables[0].DefaultView;
			// The page index and sort order come from Session. The grid page size comes from
			// sPageSize, which is parsed as an int.
			dgDatakc.CurrentPageIndex=int.Parse(ts.IsNull(Session["kcpage"],"0").ToString());
			dv.Sort=ts.IsNull(Session["choosekcsort"],"").ToString();
			dgDatakc.PageSize=int.Parse(sPageSize);
			dgDatakc.DataSource=dv;
			// A DataGrid throws when the stored page index is past the last page, for example
			// after a narrower search. The retry binds the last page instead.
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
		/// Copies the picked course row into the form by cell position, so the column order of
		/// dgDatakc in the markup must match these indexes.
		/// </summary>
		private void dgDatakc_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			CourseNoTextBox.Text=e.Item.Cells[0].Text.ToString();			
			CourseNameTextBox.Text=e.Item.Cells[1].Text.ToString();
			ClassNameTextBox.Text=e.Item.Cells[1].Text.ToString();
			CreditTextBox.Text=e.Item.Cells[2].Text.ToString();
			HoursTextBox.Text=e.Item.Cells[3].Text.ToString();
			this.TeachingMethodTextBox.Text=e.Item.Cells[4].Text.ToString();
			this.TeachingMethodLabel.Text=(string)SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select skfs from dm_skfs where skfsm='"+SqlEscape(e.Item.Cells[4].Text)+"'");	
			// A DataGrid renders an empty cell as &nbsp;, which is stripped so that empty teacher
			// fields stay empty.
			MainTeacherNoTextBox.Text=e.Item.Cells[5].Text.ToString().Replace("&nbsp;","");
			MainTeacherNameTextBox.Text=e.Item.Cells[6].Text.ToString().Replace("&nbsp;","");
			AssistantTeacherTextBox.Text=e.Item.Cells[7].Text.ToString().Replace("&nbsp;","");
			
			// Cell 8 equal to "1" fills the box with a marker; any other value leaves it empty.
			this.IsRequiredTextBox.Text=e.Item.Cells[8].Text.ToString()=="1"?"是":"";

			this.CoursePanel.Visible=false;

			// Counts students with this course in py_pyjh with kclx '1' whose xxxq equals their
			// dqxq in xj. Saving later overwrites the box with the total capacity.
			this.SupplementCapacityTextBox.Text=ts.IsNull(SqlData.ExecuteScalar(DbConfig.GetSetting(), CommandType.Text, "select count(a.xh) from py_pyjh a join xj b on a.xh=b.xh where kcbh='"+SqlEscape(this.CourseNoTextBox.Text)+"' and kclx='1' and a.xxxq=b.dqxq "),"").ToString();
			// Both lists are reloaded from the database for the query-string class, so any unsaved
			// additions or removals are discarded when a course is picked.
			DataTable dtTmp1= SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select id,xh,bjid,lb,xksj,xm=(select xh+' '+xm from xj where xj.xh=a.xh) from py_kkbj_xkjg a where a.lb='0' and  a.bjid='"+SqlEscape(ts.IsNull(this.Request.QueryString["id"],""))+"'").Tables[0];
			chklistrgap.DataSource=dtTmp1.DefaultView;
			chklistrgap.DataBind();

			dtTmp1= SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, "select id,xh,bjid,lb,xksj,xm=(select xh+' '+xm from xj where xj.xh=a.xh) from py_kkbj_xkjg a where a.lb='1' and  a.bjid='"+SqlEscape(ts.IsNull(this.Request.QueryString["id"],""))+"'").Tables[0];
			OnlineSelectionList.DataSource=dtTmp1.DefaultView;
			OnlineSelectionList.DataBind();

			int zxss=chklistrgap.Items.Count+OnlineSelectionList.Items.Count;
			Label2.Text=zxss.ToString();
			SupplementCountLabel.Text=chklistrgap.Items.Count.ToString();
			ElectiveCountLabel.Text=OnlineSelectionList.Items.Count.ToString();
		}

		/// <summary>
		/// Opens the teacher picker, which uses RosterPanel and dgDatarkjs.
		/// </summary>
		private void LinkButton1_Click(object sender, System.EventArgs e)
		{			
			RosterPanel.Visible=true;
			BindDataRkjs();
		}

		/// <summary>
		/// Cells 0 and 1 of the picked row become the main teacher number and name.
		/// </summary>
		private void dgDatarkjs_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			MainTeacherNoTextBox.Text=e.Item.Cells[0].Text.ToString();
			MainTeacherNameTextBox.Text=e.Item.Cells[1].Text.ToString();
			RosterPanel.Visible=false;
		}

		private void dgDatarkjs_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			RosterPanel.Visible=true;
			this.Session["rkjspage"]=e.NewPageIndex;	
			BindDataRkjs();
		}

		private void dgDatarkjs_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			RosterPanel.Visible=true;
			if(ts.IsNull(Session["chooserkjssort"],"").ToString()==e.SortExpression)
				Session["chooserkjssort"]=e.SortExpression+" desc";
			else
				Session["chooserkjssort"]=e.SortExpression;
			BindDataRkjs();
		}

		private void Linkbutton4_Click(object sender, System.EventArgs e)
		{
			RosterPanel.Visible=true;
			BindDataRkjs();		
		}


		/// <summary>
		/// Binds teachers with their title name. The *= operator is the legacy SQL Server outer
		/// join, keeping teachers whose zcbm has no dm_zyjszw match.
		/// </summary>
		private void BindDataRkjs()
		{
			string sql="";
			sql = " select a.*,b.zyjszw";
			sql=sql+" from py_rkjs a,dm_zyjszw b where a.zcbm*=b.zyjszwm";
			if (this.RosterSearchTextBox.Text!="")
			{
				sql = sql + " and (jsbh like '%" + SqlEscape(this.RosterSearchTextBox.Text) + "%' or jsxm like '%" + SqlEscape(this.RosterSearchTextBox.Text) + "%') ";
			}
			// An empty RosterCollegeDropDown value, the placeholder, lists teachers of all
			// colleges.
			if (this.RosterCollegeDropDown.SelectedValue!="") sql=sql+" and a.yxsh='"+SqlEscape(this.RosterCollegeDropDown.SelectedValue)+"'";
			sql = sql + " order by jsbh ";

			DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sql).Tables[0].DefaultView;
			dgDatarkjs.CurrentPageIndex=int.Parse(ts.IsNull(Session["rkjspage"],"0").ToString());
			dv.Sort=ts.IsNull(Session["chooserkjssort"],"").ToString();
			dgDatarkjs.PageSize=int.Parse(sPageSize);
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
		

		private void Imagebutton2_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			CoursePanel.Visible=false;		
		}

		private void LinkButton2_Click(object sender, System.EventArgs e)
		{			
			TeacherPanel.Visible=true;
			BindDataJs();
		}

	
		/// <summary>
		/// Binds rooms from py_jsjbxx for the picker in TeacherPanel. The column sb is selected
		/// twice.
		/// </summary>
		private void BindDataJs()
		{
			string sql = " select jslbh,jslxbm,yxsh,dz,skrl,ksrl,sb,sb,jslx=(select jslxmc from dm_jslx where jslxbm=py_jsjbxx.jslxbm) ";
			sql = sql + " from py_jsjbxx where 1=1 ";
			if (this.txtsearchjs.Text!="")
			{
				sql = sql + " and (jslbh like '%" + SqlEscape(this.txtsearchjs.Text) + "%' or dz like '%" + SqlEscape(this.txtsearchjs.Text) + "%') ";
			}
			// Each ticked radio adds its own college filter: the class's college, yxsh '999', or
			// any college other than the class's. Two ticked radios apply both filters.
			if (this.SameCollegeRadio.Checked) sql=sql+" and yxsh='"+SqlEscape(this.txtYXSH.SelectedValue)+"'";
			if (this.PublicCourseRadio.Checked) sql=sql+" and yxsh='999'";
			if (this.OtherCollegeRadio.Checked) sql=sql+" and yxsh !='"+SqlEscape(this.txtYXSH.SelectedValue)+"'";

			sql = sql + " order by jslbh ";
			DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, sql).Tables[0].DefaultView;
			dgDataJs.CurrentPageIndex=int.Parse(ts.IsNull(Session["jspage"],"0").ToString());
			dv.Sort=ts.IsNull(Session["choosejssort"],"").ToString();
			dgDataJs.PageSize=int.Parse(sPageSize);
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
			TeacherPanel.Visible=true;
			this.Session["jspage"]=e.NewPageIndex;		
			BindDataJs();
		}

		private void dgDataJs_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			TeacherPanel.Visible=true;
			if(ts.IsNull(Session["choosejssort"],"").ToString()==e.SortExpression)
				Session["choosejssort"]=e.SortExpression+" desc";
			else
				Session["choosejssort"]=e.SortExpression;
			BindDataJs();

		}

		/// <summary>
		/// Picking a room also copies its capacity into CapacityTextBox, which cmdAdd_Click
		/// requires and checks against the student total.
		/// </summary>
		private void dgDataJs_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			ClassroomNoTextBox.Text=e.Item.Cells[0].Text.ToString();
			ClassroomNameTextBox.Text=e.Item.Cells[1].Text.ToString();
			ClassroomCapacityTextBox.Text=e.Item.Cells[2].Text.ToString();
			CapacityTextBox.Text=ClassroomCapacityTextBox.Text;
			ClassroomTypeTextBox.Text=e.Item.Cells[3].Text.ToString();
		
			this.RosterPanel.Visible=false;
		}

		/// <summary>
		/// Shows the slot picker and the panel of the selected week. With no week selected,
		/// SelectedIndex is -1, "Week0Panel" is not found, and the cast result is null, so this
		/// throws.
		/// </summary>
		private void rblYf_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			TimeSlotPickerPanel.Visible=true;
			int i=this.WeekRadioList.SelectedIndex+1;
			HtmlTable tb=(HtmlTable)Page.FindControl("Week"+i.ToString()+"Panel");
			tb.Visible=true;
		}

		/// <summary>
		/// Toggles the picker, but always re-shows the selected week's panel, because Page_Load hid
		/// it.
		/// </summary>
		private void LinkButton8_Click(object sender, System.EventArgs e)
		{
			TimeSlotPickerPanel.Visible=!TimeSlotPickerPanel.Visible;
			int i=this.WeekRadioList.SelectedIndex+1;
			HtmlTable tb=(HtmlTable)Page.FindControl("Week"+i.ToString()+"Panel");
			tb.Visible=true;		
		}

		/// <summary>
		/// Copies the ticks of one day to other days of the range whose offset from the start day
		/// is an even number of days. It also writes a schedule description that lists what was
		/// ticked in the selected week.
		/// </summary>
		private void Button1_Click(object sender, System.EventArgs e)
		{
			int i=WeekRadioList.SelectedIndex+1;
			string k="";
			// Called directly to keep the picker and the selected week's panel visible after this
			// postback.
			rblYf_SelectedIndexChanged(sender,e);

			//所选周各天已选节次
			string st="";
			string et="";
			CheckBoxList[] chk1=new CheckBoxList[8];
			// Builds the listing day by day for the selected week. A day whose label text is D,
			// with periods A and B ticked, adds " D-A,B". Days with nothing ticked add nothing.
			for (int j=1;j<=7;j++)
			{
				st="";
				et="";
				chk1[j]=(CheckBoxList)Page.FindControl("Week"+i.ToString()+"Day"+j.ToString()+"Choices");
				Label lb=(Label)Page.FindControl("Week"+i.ToString()+"Day"+j.ToString()+"DateLabel");
				if (chk1[j]!=null && chk1[j].Items.Count>0)
				{
					if(lb!=null) st=lb.Text;
					for (int j1=0;j1<chk1[j].Items.Count;j1++)
					{					
						if(chk1[j].Items[j1].Selected)
							et=et+chk1[j].Items[j1].Text+",";
					}					
					if(et!="")
						k=k+" "+st+"-"+et.Substring(0,et.Length-1);
				}
			}
		
			CheckBoxList chk2;
			chk2=null;			
             
			// Both values are the day texts chosen in StartWeekDropDown and EndWeekDropDown, in
			// yyyy-MM-dd form, and are later parsed back with DateTime.Parse.
			string fs=this.StartWeekDropDown.SelectedItem.Text;
			string ws=this.EndWeekDropDown.SelectedItem.Text;

			int weekCount;
			string sql;
			// Same week count rule as cmdAdd_Click: the stored span when editing with unchanged
			// dates, otherwise the span of the date editors.
			if(ts.IsNull(Request.QueryString["id"],"").ToString()!="")
			{
				sql = "select min(convert(varchar(10),rq,120)),max(convert(varchar(10),rq,120)),datediff(week,dateadd(day,-1,min(rq)),dateadd(day,1,max(rq)))+1,datediff(day,min(rq),max(rq))+1 from py_kkbj_sj where bjid='"+SqlEscape(ts.IsNull(Request.QueryString["id"],""))+"'";
				DataTable tmp1 = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,sql).Tables[0];
				if(tmp1.Rows[0][0].ToString()==StartDateTextBox.Text && tmp1.Rows[0][1].ToString()==EndDateTextBox.Text)
					weekCount=int.Parse(tmp1.Rows[0][2].ToString());
				else
				{
					string strS="select '"+DateTime.Parse(this.StartDateTextBox.Text).ToString("yyyy-MM-dd")+"','"+DateTime.Parse(this.EndDateTextBox.Text).ToString("yyyy-MM-dd")+"',datediff(week,dateadd(day,-1,'"+DateTime.Parse(this.StartDateTextBox.Text)+"'),dateadd(day,1,'"+DateTime.Parse(this.EndDateTextBox.Text)+"'))+1,datediff(day,'"+DateTime.Parse(this.StartDateTextBox.Text)+"','"+DateTime.Parse(this.EndDateTextBox.Text)+"')+1";
					DataTable dtTmp2 = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,strS).Tables[0];
					weekCount=int.Parse(dtTmp2.Rows[0][2].ToString());
				}
			}
			else
			{
				sql = "select '"+DateTime.Parse(this.StartDateTextBox.Text).ToString("yyyy-MM-dd")+"','"+DateTime.Parse(this.EndDateTextBox.Text).ToString("yyyy-MM-dd")+"',datediff(week,dateadd(day,-1,'"+DateTime.Parse(this.StartDateTextBox.Text)+"'),dateadd(day,1,'"+DateTime.Parse(this.EndDateTextBox.Text)+"'))+1,datediff(day,'"+DateTime.Parse(this.StartDateTextBox.Text)+"','"+DateTime.Parse(this.EndDateTextBox.Text)+"')+1";
				DataTable tmp1 = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,sql).Tables[0];
				weekCount=int.Parse(tmp1.Rows[0][2].ToString());
			}

			if (weekCount>26) weekCount=26;
			//清空所选周以外的周次
			for (i=1;i<=weekCount;i++)
			{
				if (i==WeekRadioList.SelectedIndex+1) continue;	
				for (int j1=1;j1<8;j1++)
				{
					chk2=(CheckBoxList)Page.FindControl("Week"+i.ToString()+"Day"+j1.ToString()+"Choices");
					if (chk2!=null)
					{
						for (int j2=0;j2<chk2.Items.Count;j2++)
							chk2.Items[j2].Selected=false;
					}
				}
			}

			//按单号复制
			for (i=1;i<=weekCount;i++)
			{
				// Cells are visited in date order, week by week and Monday to Sunday. Cells before
				// the start day are skipped because chk1[0] is still null until the start day's
				// cell is reached.
				for (int j1=1;j1<=7;j1++)
				{
					chk2=(CheckBoxList)Page.FindControl("Week"+i.ToString()+"Day"+j1.ToString()+"Choices");
					Label lb=(Label)Page.FindControl("Week"+i.ToString()+"Day"+j1.ToString()+"DateLabel");
				
					// The cell whose label equals the start text becomes the source list for all
					// later copies.
					if (fs.ToString()==lb.Text) 
					{
						chk1[0]=(CheckBoxList)Page.FindControl("Week"+i.ToString()+"Day"+j1.ToString()+"Choices");
					}
					if (chk2!=null && lb!=null && chk1[0]!=null && lb.Text!="")
					{											
						// The offset is in whole days from the start. From a Monday start, days 0,
						// 2, 4, 6, 8 and 10 receive the ticks: Monday, Wednesday, Friday and
						// Sunday, then the next Tuesday and Thursday. Days after the end text are
						// skipped.
						TimeSpan span=DateTime.Parse(lb.Text)-DateTime.Parse(fs.ToString());						
						if (span.Days%2==0 && DateTime.Parse(lb.Text)<=DateTime.Parse(ws.ToString()))
						{							
							for (int j2=0;j2<chk2.Items.Count;j2++)
								chk2.Items[j2].Selected=chk1[0].Items[j2].Selected;						
						}
					}
				}
			}

			// The description records the start day, the end day and the listing built above. It
			// is saved as sksj.
			ScheduleDescriptionTextBox.Text= "从"+this.StartWeekDropDown.SelectedItem.Text+"到"+this.EndWeekDropDown.SelectedItem.Text+";单号重复"+k;
		}

		/// <summary>
		/// Same steps as Button1_Click, including the even day offset test. Only the wording
		/// written into the description differs.
		/// </summary>
		private void Button2_Click(object sender, System.EventArgs e)
		{
			int i=WeekRadioList.SelectedIndex+1;
			string k="";
			rblYf_SelectedIndexChanged(sender,e);

			//所选周各天已选节次
			string st="";
			string et="";
			CheckBoxList[] chk1=new CheckBoxList[8];
			for (int j=1;j<=7;j++)
			{
				st="";
				et="";
				chk1[j]=(CheckBoxList)Page.FindControl("Week"+i.ToString()+"Day"+j.ToString()+"Choices");
				Label lb=(Label)Page.FindControl("Week"+i.ToString()+"Day"+j.ToString()+"DateLabel");
				if (chk1[j]!=null && chk1[j].Items.Count>0)
				{
					if(lb!=null) st=lb.Text;
					for (int j1=0;j1<chk1[j].Items.Count;j1++)
					{					
						if(chk1[j].Items[j1].Selected)
							et=et+chk1[j].Items[j1].Text+",";
					}					
					if(et!="")
						k=k+" "+st+"-"+et.Substring(0,et.Length-1);
				}
			}
		
			CheckBoxList chk2;
			chk2=null;			
             
			string fs=this.StartWeekDropDown.SelectedItem.Text;
			string ws=this.EndWeekDropDown.SelectedItem.Text;

			int weekCount;
			string sql;
			if(ts.IsNull(Request.QueryString["id"],"").ToString()!="")
			{
				sql = "select min(convert(varchar(10),rq,120)),max(convert(varchar(10),rq,120)),datediff(week,dateadd(day,-1,min(rq)),dateadd(day,1,max(rq)))+1,datediff(day,min(rq),max(rq))+1 from py_kkbj_sj where bjid='"+SqlEscape(ts.IsNull(Request.QueryString["id"],""))+"'";
				DataTable tmp1 = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,sql).Tables[0];
				if(tmp1.Rows[0][0].ToString()==StartDateTextBox.Text && tmp1.Rows[0][1].ToString()==EndDateTextBox.Text)
					weekCount=int.Parse(tmp1.Rows[0][2].ToString());
				else
				{
					string strS="select '"+DateTime.Parse(this.StartDateTextBox.Text).ToString("yyyy-MM-dd")+"','"+DateTime.Parse(this.EndDateTextBox.Text).ToString("yyyy-MM-dd")+"',datediff(week,dateadd(day,-1,'"+DateTime.Parse(this.StartDateTextBox.Text)+"'),dateadd(day,1,'"+DateTime.Parse(this.EndDateTextBox.Text)+"'))+1,datediff(day,'"+DateTime.Parse(this.StartDateTextBox.Text)+"','"+DateTime.Parse(this.EndDateTextBox.Text)+"')+1";
					DataTable dtTmp2 = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,strS).Tables[0];
					weekCount=int.Parse(dtTmp2.Rows[0][2].ToString());
				}
			}
			else
			{
				sql = "select '"+DateTime.Parse(this.StartDateTextBox.Text).ToString("yyyy-MM-dd")+"','"+DateTime.Parse(this.EndDateTextBox.Text).ToString("yyyy-MM-dd")+"',datediff(week,dateadd(day,-1,'"+DateTime.Parse(this.StartDateTextBox.Text)+"'),dateadd(day,1,'"+DateTime.Parse(this.EndDateTextBox.Text)+"'))+1,datediff(day,'"+DateTime.Parse(this.StartDateTextBox.Text)+"','"+DateTime.Parse(this.EndDateTextBox.Text)+"')+1";
				DataTable tmp1 = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,sql).Tables[0];
				weekCount=int.Parse(tmp1.Rows[0][2].ToString());
			}

			if (weekCount>26) weekCount=26;
			//清空所选周以外的周次
			for (i=1;i<=weekCount;i++)
			{
				if (i==WeekRadioList.SelectedIndex+1) continue;	
				for (int j1=1;j1<8;j1++)
				{
					chk2=(CheckBoxList)Page.FindControl("Week"+i.ToString()+"Day"+j1.ToString()+"Choices");
					if (chk2!=null)
					{
						for (int j2=0;j2<chk2.Items.Count;j2++)
							chk2.Items[j2].Selected=false;
					}
				}
			}

			//按双号复制
			for (i=1;i<=weekCount;i++)
			{
				for (int j1=1;j1<=7;j1++)
				{
					chk2=(CheckBoxList)Page.FindControl("Week"+i.ToString()+"Day"+j1.ToString()+"Choices");
					Label lb=(Label)Page.FindControl("Week"+i.ToString()+"Day"+j1.ToString()+"DateLabel");
				
					if (fs.ToString()==lb.Text) 
					{
						chk1[0]=(CheckBoxList)Page.FindControl("Week"+i.ToString()+"Day"+j1.ToString()+"Choices");
					}
					if (chk2!=null && lb!=null && chk1[0]!=null && lb.Text!="")
					{											
						TimeSpan span=DateTime.Parse(lb.Text)-DateTime.Parse(fs.ToString());						
						if (span.Days%2==0 && DateTime.Parse(lb.Text)<=DateTime.Parse(ws.ToString()))
						{							
							for (int j2=0;j2<chk2.Items.Count;j2++)
								chk2.Items[j2].Selected=chk1[0].Items[j2].Selected;						
						}
					}
				}
			}

			ScheduleDescriptionTextBox.Text= "从"+this.StartWeekDropDown.SelectedItem.Text+"到"+this.EndWeekDropDown.SelectedItem.Text+";双号重复"+k;
		}

		/// <summary>
		/// Same preparation as Button1_Click, but copies the start day's ticks to every day from
		/// the start text to the end text inclusive.
		/// </summary>
		private void Button3_Click(object sender, System.EventArgs e)
		{
			int i=WeekRadioList.SelectedIndex+1;
			string k="";
			rblYf_SelectedIndexChanged(sender,e);

			//所选周各天已选节次
			string st="";
			string et="";
			CheckBoxList[] chk1=new CheckBoxList[8];
			for (int j=1;j<=7;j++)
			{
				st="";
				et="";
				chk1[j]=(CheckBoxList)Page.FindControl("Week"+i.ToString()+"Day"+j.ToString()+"Choices");
				Label lb=(Label)Page.FindControl("Week"+i.ToString()+"Day"+j.ToString()+"DateLabel");
				if (chk1[j]!=null && chk1[j].Items.Count>0)
				{
					if(lb!=null) st=lb.Text;
					for (int j1=0;j1<chk1[j].Items.Count;j1++)
					{					
						if(chk1[j].Items[j1].Selected)
							et=et+chk1[j].Items[j1].Text+",";
					}					
					if(et!="")
						k=k+" "+st+"-"+et.Substring(0,et.Length-1);
				}
			}
		
			CheckBoxList chk2;
			chk2=null;			
             
			string fs=this.StartWeekDropDown.SelectedItem.Text;
			string ws=this.EndWeekDropDown.SelectedItem.Text;

			int weekCount;
			string sql;
			if(ts.IsNull(Request.QueryString["id"],"").ToString()!="")
			{
				sql = "select min(convert(varchar(10),rq,120)),max(convert(varchar(10),rq,120)),datediff(week,dateadd(day,-1,min(rq)),dateadd(day,1,max(rq)))+1,datediff(day,min(rq),max(rq))+1 from py_kkbj_sj where bjid='"+SqlEscape(ts.IsNull(Request.QueryString["id"],""))+"'";
				DataTable tmp1 = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,sql).Tables[0];
				if(tmp1.Rows[0][0].ToString()==StartDateTextBox.Text && tmp1.Rows[0][1].ToString()==EndDateTextBox.Text)
					weekCount=int.Parse(tmp1.Rows[0][2].ToString());
				else
				{
					string strS="select '"+DateTime.Parse(this.StartDateTextBox.Text).ToString("yyyy-MM-dd")+"','"+DateTime.Parse(this.EndDateTextBox.Text).ToString("yyyy-MM-dd")+"',datediff(week,dateadd(day,-1,'"+DateTime.Parse(this.StartDateTextBox.Text)+"'),dateadd(day,1,'"+DateTime.Parse(this.EndDateTextBox.Text)+"'))+1,datediff(day,'"+DateTime.Parse(this.StartDateTextBox.Text)+"','"+DateTime.Parse(this.EndDateTextBox.Text)+"')+1";
					DataTable dtTmp2 = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,strS).Tables[0];
					weekCount=int.Parse(dtTmp2.Rows[0][2].ToString());
				}
			}
			else
			{
				sql = "select '"+DateTime.Parse(this.StartDateTextBox.Text).ToString("yyyy-MM-dd")+"','"+DateTime.Parse(this.EndDateTextBox.Text).ToString("yyyy-MM-dd")+"',datediff(week,dateadd(day,-1,'"+DateTime.Parse(this.StartDateTextBox.Text)+"'),dateadd(day,1,'"+DateTime.Parse(this.EndDateTextBox.Text)+"'))+1,datediff(day,'"+DateTime.Parse(this.StartDateTextBox.Text)+"','"+DateTime.Parse(this.EndDateTextBox.Text)+"')+1";
				DataTable tmp1 = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,sql).Tables[0];
				weekCount=int.Parse(tmp1.Rows[0][2].ToString());
			}

			if (weekCount>26) weekCount=26;
			//清空所选周以外的周次
			for (i=1;i<=weekCount;i++)
			{
				if (i==WeekRadioList.SelectedIndex+1) continue;	
				for (int j1=1;j1<8;j1++)
				{
					chk2=(CheckBoxList)Page.FindControl("Week"+i.ToString()+"Day"+j1.ToString()+"Choices");
					if (chk2!=null)
					{
						for (int j2=0;j2<chk2.Items.Count;j2++)
							chk2.Items[j2].Selected=false;
					}
				}
			}

			//按连续号复制
			for (i=1;i<=weekCount;i++)
			{
				for (int j1=1;j1<8;j1++)
				{
					chk2=(CheckBoxList)Page.FindControl("Week"+i.ToString()+"Day"+j1.ToString()+"Choices");
					Label lb=(Label)Page.FindControl("Week"+i.ToString()+"Day"+j1.ToString()+"DateLabel");
				
					if (fs.ToString()==lb.Text) 
					{
						chk1[0]=(CheckBoxList)Page.FindControl("Week"+i.ToString()+"Day"+j1.ToString()+"Choices");
					}
					// Only dated cells between the start and end days receive the copy. Each tick
					// is copied by index, which relies on every cell having the same period items.
					if (chk2!=null && lb!=null && chk1[0]!=null && lb.Text!="" && DateTime.Parse(lb.Text)<=DateTime.Parse(ws.ToString()) && DateTime.Parse(lb.Text)>=DateTime.Parse(fs.ToString()))
					{											
						for (int j2=0;j2<chk2.Items.Count;j2++)
							chk2.Items[j2].Selected=chk1[0].Items[j2].Selected;						
					}
				}
			}

			ScheduleDescriptionTextBox.Text="从"+this.StartWeekDropDown.SelectedItem.Text+"到"+this.EndWeekDropDown.SelectedItem.Text+";连续号重复"+k;
		}

		/// <summary>
		/// Opens the student search area without binding it. The grid fills on the first search.
		/// </summary>
		private void Linkbutton11_Click(object sender, System.EventArgs e)
		{
			this.tblchoskxs.Visible=true;
			this.StudentSearchPanel.Visible=true;
		}
		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindDataChoxs();
		}

		/// <summary>
		/// Binds the student search grid. It needs a course number, because the exclusions depend
		/// on it: students already passing it, enrolled in it this term, or already listed are
		/// removed.
		/// </summary>
		private void BindDataChoxs()
		{
			if (this.CourseNoTextBox.Text.Trim()=="")
			{
				PageCtrl.ShowMessage(this,"请您先选择课程!");
				this.StudentSearchPanel.Visible=false;
				return;
			}
			this.StudentSearchPanel.Visible=true;

			// Builds a quoted, escaped, comma-separated list of every student number in either
			// list. For numbers 1 and 2 this gives '1','2'. It stays empty when both lists are
			// empty, and then no NOT IN clause is added.
			string strxh="";
			for(int i=0;i<chklistrgap.Items.Count;i++)
				if(chklistrgap.Items[i].Value!="")
				strxh=strxh+"'"+SqlEscape(chklistrgap.Items[i].Value)+"\',";
			for(int i=0;i<OnlineSelectionList.Items.Count;i++)
				if(OnlineSelectionList.Items[i].Value!="")
					strxh=strxh+"'"+SqlEscape(OnlineSelectionList.Items[i].Value)+"\',";
			if (strxh!="")	strxh=strxh.Substring(0,strxh.Length-1);

			
			StringBuilder strSql=new StringBuilder();
			// Without the special-student box, active students from xj are searched with every
			// filter. The box switches the search to xj_jxsjbxx with fewer filters.
			if (!SpecialStudentCheckBox.Checked)
			{
				strSql.Append("select a.xh,a.xm,b.zymc from xj  a ");
				strSql.Append(" left join v_zy b on left(a.xsfl,1)+a.zydm=b.id where 1=1 and a.status='1' ");
				if (this.SearchMajorDropDown.SelectedValue!="") strSql.Append(" and a.zydm='"+SqlEscape(this.SearchMajorDropDown.SelectedValue)+"'");
				if (this.StudyFormDropDown.SelectedValue!="") strSql.Append(" and a.xxfsm='"+SqlEscape(this.StudyFormDropDown.SelectedValue)+"'");	
				if (this.LocationDropDown.SelectedValue!="") strSql.Append(" and a.xxdd='"+SqlEscape(this.LocationDropDown.SelectedValue)+"'");
				if (this.SearchCollegeDropDown.SelectedValue!="") strSql.Append(" and yxsh='"+SqlEscape(this.SearchCollegeDropDown.SelectedValue)+"'");	
				if (this.StudentTypeDropDown.SelectedValue!="") strSql.Append(" and xslb='"+SqlEscape(this.StudentTypeDropDown.SelectedValue)+"'");	
				if (this.SearchNj1.njValue!="") strSql.Append(" and nj = '"+SqlEscape(this.SearchNj1.njValue)+"'");

				// Students with a score of 60 or more in this course in py_cj are left out.
				strSql.Append(" and  xh not in(select xh from py_cj where py_cj.xh=a.xh and kcbh='"+SqlEscape(this.CourseNoTextBox.Text)+"' and cj>=60)");
		
				// When ticked, only students whose py_pyjh has this course with xklx '1' remain.
				// The comparison uses = against the subquery.
				if(PlannedOnlyCheckBox.Checked) 
					strSql.Append("  and xh = (select xh from py_pyjh where py_pyjh.xh=a.xh and kcbh='"+SqlEscape(this.CourseNoTextBox.Text)+"' and xklx='1') ");
				if(this.ClassListDropDown.SelectedValue!="")
					strSql.Append(" and xh  in(select xh from py_kkbj_xkjg where bjid='"+SqlEscape(this.ClassListDropDown.SelectedValue)+"' )");

				// Students enrolled in any class of this course in the selected term are left out,
				// including this class itself once it has been saved.
				strSql.Append(" and xh not in(select xh from py_kkbj_xkjg where bjid in(select [id] from py_kkbj where termcode='"+SqlEscape(this.TermDropDown.SelectedValue)+"' and kcbh='"+SqlEscape(this.CourseNoTextBox.Text)+"') )");
				
				if(strxh!="") strSql.Append(" and xh not in("+strxh.ToString()+")");
				// For this one course number, the search is limited to students listed in
				// py_yyfbxx with bjlbm '3'.
				if(this.CourseNoTextBox.Text.Trim()=="S00026") 
					strSql.Append(" and xh in(select xh from py_yyfbxx where bjlbm='3')");//RC
				// A From number alone matches that number exactly. From and To together give an
				// inclusive range compared against the quoted values.
				if (this.StudentNoFromTextBox.Text.Trim()!="")
				{
					if(this.StudentNoToTextBox.Text.Trim()=="") strSql.Append(" and xh='"+SqlEscape(StudentNoFromTextBox.Text)+"'");
					else	strSql.Append(" and xh>='"+SqlEscape(StudentNoFromTextBox.Text)+"' and xh<='"+SqlEscape(StudentNoToTextBox.Text)+"'");
				}
				strSql.Append(" order by a.xh");
			}
			else
			{	
				strSql.Append("select a.xh,a.xm,b.mc as zymc from xj_jxsjbxx  a ");
				strSql.Append(" left join py_zy b on a.zydm=b.zydm where 1=1 ");
				if (this.SearchMajorDropDown.SelectedValue!="") strSql.Append(" and a.zydm='"+SqlEscape(this.SearchMajorDropDown.SelectedValue)+"'");
				if (this.SearchCollegeDropDown.SelectedValue!="") strSql.Append(" and yxsh='"+SqlEscape(this.SearchCollegeDropDown.SelectedValue)+"'");	
				strSql.Append(" and  xh not in(select xh from py_cj where py_cj.xh=a.xh and kcbh='"+SqlEscape(this.CourseNoTextBox.Text)+"' and cj>=60)");
				strSql.Append(" and xh not in(select xh from py_kkbj_xkjg where bjid in(select [id] from py_kkbj where termcode='"+SqlEscape(this.TermDropDown.SelectedValue)+"' and kcbh='"+SqlEscape(this.CourseNoTextBox.Text)+"') )");
				if(strxh!="") strSql.Append(" and xh not in("+strxh.ToString()+")");
				if(this.CourseNoTextBox.Text.Trim()=="S00026") 
					strSql.Append(" and xh in(select xh from py_yyfbxx where bjlbm='3')");//RC
				if (this.StudentNoFromTextBox.Text.Trim()!="")
				{
					if(this.StudentNoToTextBox.Text.Trim()=="") strSql.Append(" and xh='"+SqlEscape(StudentNoFromTextBox.Text)+"'");
					else	strSql.Append(" and xh>='"+SqlEscape(StudentNoFromTextBox.Text)+"' and xh<='"+SqlEscape(StudentNoToTextBox.Text)+"'");
				}
				strSql.Append(" order by a.xh");
			}

			DataView dv = SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strSql.ToString()).Tables[0].DefaultView;
			// The student grid keeps its own page and sort keys in Session and uses the smaller
			// page size from sPageSmallSize.
			dgDataXs1.CurrentPageIndex=int.Parse(ts.IsNull(Session["choxspage"],"0").ToString());
			dv.Sort=ts.IsNull(Session["choxssort"],"").ToString();
			dgDataXs1.PageSize=int.Parse(sPageSmallSize);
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
		/// Adds every student on the current grid page to chklistrgap. It returns at the first row
		/// whose number is already in either list. Rows after it are not added, and the counts and
		/// the grid are not refreshed in that case.
		/// </summary>
		private void Linkbutton14_Click(object sender, System.EventArgs e)
		{
			this.StudentSearchPanel.Visible=true;
			for(int i=0;i<dgDataXs1.Items.Count;i++)
			{
				for (int j=0;j<chklistrgap.Items.Count;j++)
					if(chklistrgap.Items[j].Value==dgDataXs1.Items[i].Cells[0].Text) return;
				for (int j=0;j<OnlineSelectionList.Items.Count;j++)
					if(OnlineSelectionList.Items[j].Value==dgDataXs1.Items[i].Cells[0].Text) return;

				chklistrgap.Items.Add(new ListItem(dgDataXs1.Items[i].Cells[0].Text+" "+dgDataXs1.Items[i].Cells[1].Text,dgDataXs1.Items[i].Cells[0].Text));
			}
			int zxss=chklistrgap.Items.Count+OnlineSelectionList.Items.Count;
			Label2.Text=zxss.ToString();
			SupplementCountLabel.Text=chklistrgap.Items.Count.ToString();
			BindDataChoxs();
		}

		/// <summary>
		/// Runs the same search as BindDataChoxs without paging and adds every match to
		/// chklistrgap. The search already excludes listed students, so a match is normally new.
		/// </summary>
		private void Linkbutton15_Click(object sender, System.EventArgs e)
		{
			string strxh="";
			int i;
			for(i=0;i<chklistrgap.Items.Count;i++)
				if(chklistrgap.Items[i].Value!="")
				strxh=strxh+"'"+SqlEscape(chklistrgap.Items[i].Value)+"\',";
			for(i=0;i<OnlineSelectionList.Items.Count;i++)
				if(OnlineSelectionList.Items[i].Value!="")
					strxh=strxh+"'"+SqlEscape(OnlineSelectionList.Items[i].Value)+"\',";
			if (strxh!="")	strxh=strxh.Substring(0,strxh.Length-1);

			
			StringBuilder strSql=new StringBuilder();

			if (!SpecialStudentCheckBox.Checked)
			{
				strSql.Append("select a.xh,a.xm,b.zymc from xj  a ");
				strSql.Append(" left join v_zy b on left(a.xsfl,1)+a.zydm=b.id where 1=1 and a.status='1' ");
				if (this.SearchMajorDropDown.SelectedValue!="") strSql.Append(" and a.zydm='"+SqlEscape(this.SearchMajorDropDown.SelectedValue)+"'");
				if (this.StudyFormDropDown.SelectedValue!="") strSql.Append(" and a.xxfsm='"+SqlEscape(this.StudyFormDropDown.SelectedValue)+"'");
				if (this.SearchCollegeDropDown.SelectedValue!="") strSql.Append(" and yxsh='"+SqlEscape(this.SearchCollegeDropDown.SelectedValue)+"'");	
				if (this.LocationDropDown.SelectedValue!="") strSql.Append(" and a.xxdd='"+SqlEscape(this.LocationDropDown.SelectedValue)+"'");
				if (this.StudentTypeDropDown.SelectedValue!="") strSql.Append(" and xslb='"+SqlEscape(this.StudentTypeDropDown.SelectedValue)+"'");	
				if (this.SearchNj1.njValue!="") strSql.Append(" and nj = '"+SqlEscape(this.SearchNj1.njValue)+"'");

				strSql.Append(" and  xh not in (select xh from py_cj where py_cj.xh=a.xh and kcbh='"+SqlEscape(this.CourseNoTextBox.Text)+"' and cj>=60) ");			
				if(PlannedOnlyCheckBox.Checked) 
					strSql.Append("  and xh = (select xh from py_pyjh where py_pyjh.xh=a.xh and kcbh='"+SqlEscape(this.CourseNoTextBox.Text)+"' and xklx='1') ");
				if(this.ClassListDropDown.SelectedValue!="")
					strSql.Append(" and xh  in(select xh from py_kkbj_xkjg where bjid='"+SqlEscape(this.ClassListDropDown.SelectedValue)+"' )");

				strSql.Append(" and xh not in(select xh from py_kkbj_xkjg where bjid in(select [id] from py_kkbj where termcode='"+SqlEscape(this.TermDropDown.SelectedValue)+"' and kcbh='"+SqlEscape(this.CourseNoTextBox.Text)+"') )");
				
				if(strxh!="") strSql.Append(" and xh not in("+strxh.ToString()+")");
				if(this.CourseNoTextBox.Text.Trim()=="S00026") 
					strSql.Append(" and xh in(select xh from py_yyfbxx where bjlbm='3')");//RC
				if (this.StudentNoFromTextBox.Text.Trim()!="")
				{
					if(this.StudentNoToTextBox.Text.Trim()=="") strSql.Append(" and xh='"+SqlEscape(StudentNoFromTextBox.Text)+"'");
					else	strSql.Append(" and xh>='"+SqlEscape(StudentNoFromTextBox.Text)+"' and xh<='"+SqlEscape(StudentNoToTextBox.Text)+"'");
				}
				strSql.Append(" order by a.xh");
			}
			else
			{
				strSql.Append("select a.xh,a.xm,b.mc as zymc from xj_jxsjbxx  a ");
				strSql.Append(" left join py_zy b on a.zydm=b.zydm where 1=1");
				if (this.SearchMajorDropDown.SelectedValue!="") strSql.Append(" and a.zydm='"+SqlEscape(this.SearchMajorDropDown.SelectedValue)+"'");
				if (this.SearchCollegeDropDown.SelectedValue!="") strSql.Append(" and yxsh='"+SqlEscape(this.SearchCollegeDropDown.SelectedValue)+"'");	
				strSql.Append(" and  xh not in(select xh from py_cj where py_cj.xh=a.xh and kcbh='"+SqlEscape(this.CourseNoTextBox.Text)+"' and cj>=60)");
				strSql.Append(" and xh not in(select xh from py_kkbj_xkjg where bjid in(select [id] from py_kkbj where termcode='"+SqlEscape(this.TermDropDown.SelectedValue)+"' and kcbh='"+SqlEscape(this.CourseNoTextBox.Text)+"') )");
				if(strxh!="") strSql.Append(" and xh not in("+strxh.ToString()+")");
				if(this.CourseNoTextBox.Text.Trim()=="S00026") 
					strSql.Append(" and xh in(select xh from py_yyfbxx where bjlbm='3')");//RC
				if (this.StudentNoFromTextBox.Text.Trim()!="")
				{
					if(this.StudentNoToTextBox.Text.Trim()=="") strSql.Append(" and xh='"+SqlEscape(StudentNoFromTextBox.Text)+"'");
					else	strSql.Append(" and xh>='"+SqlEscape(StudentNoFromTextBox.Text)+"' and xh<='"+SqlEscape(StudentNoToTextBox.Text)+"'");
				}
				strSql.Append(" order by a.xh");
			}

			DataTable dtTmp1= SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strSql.ToString()).Tables[0];	
			foreach(DataRow dr in dtTmp1.Rows)
			{
				for(i=0;i<chklistrgap.Items.Count;i++)
					if(chklistrgap.Items[i].Value==dr["xh"].ToString()) return;
				for(i=0;i<OnlineSelectionList.Items.Count;i++)
					if(OnlineSelectionList.Items[i].Value==dr["xh"].ToString()) return;
				// After the duplicate loops, i equals the lb '1' list's count, so new students are
				// inserted at that index, capped at the end of chklistrgap.
				chklistrgap.Items.Insert(Math.Min(i,chklistrgap.Items.Count),new ListItem(dr["xh"].ToString()+" "+dr["xm"].ToString(),dr["xh"].ToString()));
			}

			int zxss=chklistrgap.Items.Count+OnlineSelectionList.Items.Count;
			Label2.Text=zxss.ToString();
			SupplementCountLabel.Text=chklistrgap.Items.Count.ToString();
			BindDataChoxs();
		}

		/// <summary>
		/// Stores the page index in Session, which BindDataChoxs reads when it rebinds.
		/// </summary>
		private void dgDataXs1_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{			
			this.Session["choxspage"]=e.NewPageIndex;	
			BindDataChoxs();
		}

		private void dgDataXs1_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			if(ts.IsNull(Session["choxssort"],"").ToString()==e.SortExpression)
				Session["choxssort"]=e.SortExpression+" desc";
			else
				Session["choxssort"]=e.SortExpression;
			BindDataChoxs();
		}

		private void Imagebutton4_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.StudentSearchPanel.Visible=false;
		
		}

		/// <summary>
		/// Adds one picked student unless the number is already in either list. The grid is then
		/// rebound, so the student drops out of the search results.
		/// </summary>
		private void dgDataXs1_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			this.StudentSearchPanel.Visible=true;
			for(int i=0;i<chklistrgap.Items.Count;i++)
				if(chklistrgap.Items[i].Value==e.Item.Cells[0].Text) return;
			for(int i=0;i<OnlineSelectionList.Items.Count;i++)
				if(OnlineSelectionList.Items[i].Value==e.Item.Cells[0].Text) return;
			chklistrgap.Items.Add(new ListItem(e.Item.Cells[0].Text+" "+e.Item.Cells[1].Text,e.Item.Cells[0].Text));

			int zxss=chklistrgap.Items.Count+OnlineSelectionList.Items.Count;
			Label2.Text=zxss.ToString();
			SupplementCountLabel.Text=chklistrgap.Items.Count.ToString();
			BindDataChoxs();
		}

		/// <summary>
		/// Removes ticked students from chklistrgap, working backwards so that removals do not
		/// shift items not yet visited. The py_cxxsjl row for each student and course is deleted at
		/// once, outside any save transaction, while the enrollment rows change only on save.
		/// </summary>
		private void Linkbutton12_Click(object sender, System.EventArgs e)
		{			
			for(int i=chklistrgap.Items.Count-1;i>=0;i--)
			{
				if (chklistrgap.Items[i].Selected) 
				{
					SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,"delete from py_cxxsjl where xh+kcbh='"+SqlEscape(chklistrgap.Items[i].Value)+SqlEscape(CourseNoTextBox.Text)+"'");
					chklistrgap.Items.Remove(chklistrgap.Items[i]);				
				}
			}
			int zxss=chklistrgap.Items.Count+OnlineSelectionList.Items.Count;
			Label2.Text=zxss.ToString();
			SupplementCountLabel.Text=chklistrgap.Items.Count.ToString();
			BindDataChoxs();
		}

		/// <summary>
		/// Removes ticked students from the lb '1' list, working backwards. Nothing is written
		/// until cmdAdd_Click saves.
		/// </summary>
		private void Linkbutton13_Click(object sender, System.EventArgs e)
		{
			for(int i=OnlineSelectionList.Items.Count-1;i>=0;i--)
			{
				if (OnlineSelectionList.Items[i].Selected) OnlineSelectionList.Items.Remove(OnlineSelectionList.Items[i]);
			}
			int zxss=chklistrgap.Items.Count+OnlineSelectionList.Items.Count;
			Label2.Text=zxss.ToString();
			ElectiveCountLabel.Text=OnlineSelectionList.Items.Count.ToString();
			BindDataChoxs();
		}

		private void Linkbutton6_Click(object sender, System.EventArgs e)
		{
			TeacherPanel.Visible=true;
			BindDataJs();		
		}

		/// <summary>
		/// Ticks the students in chklistrgap whose numeric number lies between the two range boxes,
		/// after unticking all. A non-numeric item or box makes int.Parse throw; the message is
		/// shown, and items ticked before the failure stay ticked.
		/// </summary>
		private void btnxz_Click(object sender, System.EventArgs e)
		{
			try
			{
				for(int i=0;i<chklistrgap.Items.Count;i++) chklistrgap.Items[i].Selected=false;
				for(int i=0;i<chklistrgap.Items.Count;i++) 
					if(int.Parse(chklistrgap.Items[i].Value)>=int.Parse(ManualRangeFromTextBox.Text) && int.Parse(chklistrgap.Items[i].Value)<=int.Parse(txtexh.Text)) chklistrgap.Items[i].Selected=true;						
			}
			catch
			{
				PageCtrl.ShowMessage(this,"学号输入错误,对于旁听生请人工选择!");
			}
		}

		/// <summary>
		/// Adds students from xj by number, skipping those already listed, and inserts them at the
		/// top in the order the query returned.
		/// </summary>
		private void btnxh_Click(object sender, System.EventArgs e)
		{
			StringBuilder strSql=new StringBuilder();
			int i=0;

			strSql.Append("select xh+' '+xm xsxm,xh from xj where 1=1");
			string strxh="";
			for(i=0;i<chklistrgap.Items.Count;i++)
				if(chklistrgap.Items[i].Value!="")
					strxh=strxh+"'"+SqlEscape(chklistrgap.Items[i].Value)+"\',";
			for(i=0;i<OnlineSelectionList.Items.Count;i++)
				if(OnlineSelectionList.Items[i].Value!="")
					strxh=strxh+"'"+SqlEscape(OnlineSelectionList.Items[i].Value)+"\',";
			if (strxh!="")	strxh=strxh.Substring(0,strxh.Length-1);

			if(strxh!="") strSql.Append(" and xh not in("+strxh.ToString()+")");
			// With no From number, the 1=0 condition returns no rows, so nothing is added. A From
			// number alone matches exactly; From and To together give an inclusive range.
			if (this.ManualAddFromTextBox.Text.Trim()!="")
			{
				if(this.ManualAddToTextBox.Text.Trim()=="") strSql.Append(" and xh='"+SqlEscape(ManualAddFromTextBox.Text)+"'");
				else	strSql.Append(" and xh>='"+SqlEscape(ManualAddFromTextBox.Text)+"' and xh<='"+SqlEscape(ManualAddToTextBox.Text)+"'");
			}	
			else strSql.Append(" and 1=0");
			DataTable dtTmp1= SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text, strSql.ToString()).Tables[0];			
			// Inserting at index i puts the query rows at the top of the list in query order,
			// ahead of the existing items.
			for(i=0;i<dtTmp1.Rows.Count;i++)
				this.chklistrgap.Items.Insert(i,new ListItem(dtTmp1.Rows[i]["xsxm"].ToString(),dtTmp1.Rows[i]["xh"].ToString()));			
			
			SupplementCountLabel.Text=chklistrgap.Items.Count.ToString();
			int zxss=chklistrgap.Items.Count+OnlineSelectionList.Items.Count;
			Label2.Text=zxss.ToString();
		}
		
		/// <summary>
		/// Same range ticking as btnxz_Click, applied to the lb '1' list with its own range boxes.
		/// </summary>
		private void btnxz_wsxk_Click(object sender, System.EventArgs e)
		{
			try
			{
				for(int i=0;i<OnlineSelectionList.Items.Count;i++) OnlineSelectionList.Items[i].Selected=false;			
				for(int i=0;i<OnlineSelectionList.Items.Count;i++)
					if(int.Parse(OnlineSelectionList.Items[i].Value)>=int.Parse(OnlineRangeFromTextBox.Text) && int.Parse(OnlineSelectionList.Items[i].Value)<=int.Parse(OnlineRangeToTextBox.Text)) OnlineSelectionList.Items[i].Selected=true;						
			}
			catch
			{
				PageCtrl.ShowMessage(this,"学号输入错误,对于旁听生请人工选择!");
			}
		}

		/// <summary>
		/// Looks up one student by the number typed and inserts them at the top of chklistrgap. An
		/// unknown number shows a message and changes nothing.
		/// </summary>
		private void btncxxs_Click(object sender, System.EventArgs e)
		{
			int i=0;
			DataTable tmp=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,"select xh+' '+xm xsxm,xh from xj where xh='"+SqlEscape(this.RetakeStudentNoTextBox.Text)+"' ").Tables[0];
			if (tmp.Rows.Count==0)
			{
				PageCtrl.ShowMessage(this,"未找到该学号的学生!");
				return;
			}
			this.chklistrgap.Items.Insert(i,new ListItem(tmp.Rows[i]["xsxm"].ToString(),tmp.Rows[i]["xh"].ToString()));	

			// Replaces this student's py_cxxsjl row for the course with one marked '5'. The write
			// happens immediately on its own connection, not in the save transaction, so it stays
			// even if the class is never saved.
			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,"delete from py_cxxsjl where xh+kcbh='"+SqlEscape(this.RetakeStudentNoTextBox.Text)+SqlEscape(this.CourseNoTextBox.Text)+"' insert into py_cxxsjl select '"+SqlEscape(this.RetakeStudentNoTextBox.Text)+"','"+SqlEscape(this.CourseNoTextBox.Text)+"','"+SqlEscape(this.TermDropDown.SelectedValue)+"','5'");

		}

		/// <summary>
		/// Same as btncxxs_Click but reads ExtraStudentNoTextBox and marks the py_cxxsjl row '6'.
		/// </summary>
		private void btnhkxs_Click(object sender, System.EventArgs e)
		{
			int i=0;

			DataTable tmp=SqlData.ExecuteDataset(DbConfig.GetSetting(), CommandType.Text,"select xh+' '+xm xsxm,xh from xj where xh='"+SqlEscape(this.ExtraStudentNoTextBox.Text)+"' ").Tables[0];
			if (tmp.Rows.Count==0)
			{
				PageCtrl.ShowMessage(this,"未找到该学号的学生!");
				return;
			}
			this.chklistrgap.Items.Insert(i,new ListItem(tmp.Rows[i]["xsxm"].ToString(),tmp.Rows[i]["xh"].ToString()));	

			SqlData.ExecuteNonQuery(DbConfig.GetSetting(), CommandType.Text,"delete from py_cxxsjl where xh+kcbh='"+SqlEscape(this.ExtraStudentNoTextBox.Text)+SqlEscape(this.CourseNoTextBox.Text)+"' insert into py_cxxsjl select '"+SqlEscape(this.ExtraStudentNoTextBox.Text)+"','"+SqlEscape(this.CourseNoTextBox.Text)+"','"+SqlEscape(this.TermDropDown.SelectedValue)+"','6'");

		}

		/// <summary>
		/// Each classroom filter radio reopens the room picker and rebinds it, so the grid follows
		/// the radio just chosen.
		/// </summary>
		private void lbybyx_CheckedChanged(object sender, System.EventArgs e)
		{
			this.TeacherPanel.Visible=true;
			BindDataJs();
		}

		private void lblggjs_CheckedChanged(object sender, System.EventArgs e)
		{
			this.TeacherPanel.Visible=true;
			BindDataJs();
		}

		/// <summary>
		/// Sets the same Session flag as a successful save and leaves for pk.aspx without saving
		/// anything.
		/// </summary>
		private void btnClose_Click(object sender, System.EventArgs e)
		{
			this.Session["pkkz"]="1";
			Response.Redirect("pk.aspx");		
		}

		private void lblqtyx_CheckedChanged(object sender, System.EventArgs e)
		{
			this.TeacherPanel.Visible=true;
			BindDataJs();
		}

		/// <summary>
		/// Rebinds the majors when the search college changes, because the major list is built from
		/// that college.
		/// </summary>
		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindDropZy();
		}

		/// <summary>
		/// Rebuilds the grid from the date editors, which discards every tick, then shows the panel
		/// of the selected week. BindYf reselects the first week, so that panel is normally week 1.
		/// </summary>
		private void btnsksjqd_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindYf();
			int i=this.WeekRadioList.SelectedIndex+1;
			HtmlTable tb=(HtmlTable)Page.FindControl("Week"+i.ToString()+"Panel");
			tb.Visible=true;
		}

		private void txtKCZXS_TextChanged(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Doubles every single quote so that the value can be placed inside a quoted SQL literal;
		/// for example, a'b becomes a''b. Null becomes an empty string, and other objects go
		/// through ToString first.
		/// </summary>
		private static string SqlEscape(object value)
		{
			return value==null ? "" : value.ToString().Replace("'","''");
		}
    }
}
