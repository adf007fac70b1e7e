<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.jzsk_pkedit" %>
<%@ Register TagPrefix="uc1" TagName="SearchNj" Src="../SearchNj.ascx" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Infragistics.WebUI" %>
<html><head><title>集中授课排课</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:LinkButton id="cmdAdd" runat="server">cmdAdd</asp:LinkButton>
<asp:CheckBoxList id="StudentTypeList" runat="server" RepeatLayout="Flow" RepeatDirection="Horizontal" />
<asp:TextBox id="MajorTextBox" runat="server" />
<asp:DropDownList id="CourseCodeDropDown" runat="server" />
<asp:DropDownList id="CourseCategoryDropDown" runat="server" />
<asp:TextBox id="CreditTextBox" runat="server" />
<asp:RegularExpressionValidator id="RegularExpressionValidator1" runat="server" ControlToValidate="CreditTextBox" ValidationExpression="\d+(\.\d+)?" ErrorMessage="学分须为数字">*</asp:RegularExpressionValidator>
<asp:TextBox id="HoursTextBox" runat="server" AutoPostBack="True" />
<asp:RegularExpressionValidator id="RegularExpressionValidator2" runat="server" ControlToValidate="HoursTextBox" ValidationExpression="\d+" ErrorMessage="学时须为整数">*</asp:RegularExpressionValidator>
<asp:DropDownList id="OpeningModeDropDown" runat="server" />
<asp:DropDownList id="RecordCountDropDown" runat="server" />
<asp:TextBox id="CourseIntroTextBox" runat="server" />
<asp:TextBox id="CourseRequirementsTextBox" runat="server" />
<asp:TextBox id="CancelledCourseTextBox" runat="server" />
<asp:TextBox id="ReferenceTextBox" runat="server" />
<asp:TextBox id="RemarkTextBox" runat="server" />
<asp:TextBox id="IsRequiredTextBox" runat="server" />
<asp:TextBox id="ClassNameTextBox" runat="server" />
<asp:TextBox id="CourseNoTextBox" runat="server" />
<asp:CheckBox id="OpenMethodCheckBox" runat="server" />
<asp:TextBox id="MainTeacherNameTextBox" runat="server" />
<asp:TextBox id="MainTeacherNoTextBox" runat="server" />
<asp:TextBox id="TeachingMethodTextBox" runat="server" />
<asp:TextBox id="ClassroomNameTextBox" runat="server" />
<asp:TextBox id="CapacityTextBox" runat="server" />
<asp:TextBox id="ClassroomCapacityTextBox" runat="server" />
<asp:TextBox id="ClassroomTypeTextBox" runat="server" />
<asp:TextBox id="SupplementCapacityTextBox" runat="server" />
<asp:TextBox id="ElectiveCapacityTextBox" runat="server" />
<asp:TextBox id="AssistantTeacherTextBox" runat="server" />
<asp:TextBox id="ClassroomNoTextBox" runat="server" />
<asp:TextBox id="CourseNameTextBox" runat="server" />
<table id="TeacherPanel" runat="server"><tr><td></td></tr></table>
<table id="CoursePanel" runat="server"><tr><td></td></tr></table>
<asp:Label id="Label2" runat="server" />
<asp:ImageButton id="ImageButton1" runat="server" AlternateText="ImageButton1" />
<asp:ImageButton id="Imagebutton2" runat="server" AlternateText="Imagebutton2" />
<asp:ImageButton id="Imagebutton3" runat="server" AlternateText="Imagebutton3" />
<asp:LinkButton id="choosekc" runat="server">choosekc</asp:LinkButton>
<asp:LinkButton id="LinkButton1" runat="server">LinkButton1</asp:LinkButton>
<asp:LinkButton id="LinkButton2" runat="server">LinkButton2</asp:LinkButton>
<table id="RosterPanel" runat="server"><tr><td></td></tr></table>
<asp:LinkButton id="cmdSeachEmp" runat="server">cmdSeachEmp</asp:LinkButton>
<asp:DataGrid id="dgDatakc" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="14"><Columns><asp:BoundColumn DataField="kcbh" HeaderText="kcbh" /><asp:BoundColumn DataField="kcmc" HeaderText="kcmc" /><asp:BoundColumn DataField="kcxf" HeaderText="kcxf" /><asp:BoundColumn DataField="kczxs" HeaderText="kczxs" /><asp:BoundColumn DataField="kkfs" HeaderText="kkfs" /><asp:BoundColumn DataField="jsbh" HeaderText="jsbh" /><asp:BoundColumn DataField="jsxm" HeaderText="jsxm" /><asp:BoundColumn DataField="jsml" HeaderText="jsml" /><asp:BoundColumn DataField="sj" HeaderText="sj" /><asp:TemplateColumn><ItemTemplate><asp:LinkButton id="lnkSel" runat="server" CommandName="Update">选择</asp:LinkButton></ItemTemplate></asp:TemplateColumn></Columns></asp:DataGrid>
<asp:TextBox id="txtSeachkc" runat="server" />
<asp:TextBox id="RosterSearchTextBox" runat="server" />
<asp:LinkButton id="Linkbutton4" runat="server">Linkbutton4</asp:LinkButton>
<asp:DataGrid id="dgDatarkjs" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="14"><Columns><asp:BoundColumn DataField="jsbh" HeaderText="jsbh" /><asp:BoundColumn DataField="jsxm" HeaderText="jsxm" /><asp:TemplateColumn><ItemTemplate><asp:LinkButton id="lnkSel" runat="server" CommandName="Update">选择</asp:LinkButton></ItemTemplate></asp:TemplateColumn></Columns></asp:DataGrid>
<asp:LinkButton id="Linkbutton6" runat="server">Linkbutton6</asp:LinkButton>
<asp:TextBox id="txtsearchjs" runat="server" />
<asp:DataGrid id="dgDataJs" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="14"><Columns><asp:BoundColumn DataField="jslbh" HeaderText="jslbh" /><asp:BoundColumn DataField="dz" HeaderText="dz" /><asp:BoundColumn DataField="skrl" HeaderText="skrl" /><asp:BoundColumn DataField="jslx" HeaderText="jslx" /><asp:TemplateColumn><ItemTemplate><asp:LinkButton id="lnkSel" runat="server" CommandName="Update">选择</asp:LinkButton></ItemTemplate></asp:TemplateColumn></Columns></asp:DataGrid>
<asp:Label id="Label1" runat="server" />
<asp:Label id="Label4" runat="server" />
<asp:Label id="Label5" runat="server" />
<asp:Label id="Label6" runat="server" />
<asp:Label id="Label7" runat="server" />
<asp:Label id="Label8" runat="server" />
<asp:Label id="Label9" runat="server" />
<asp:RadioButtonList id="WeekRadioList" runat="server" RepeatLayout="Flow" RepeatDirection="Horizontal" AutoPostBack="True" />
<asp:ValidationSummary id="valSum" runat="server" />
<asp:Label id="SummaryLabel" runat="server" />
<asp:CheckBoxList id="CheckBoxList1" runat="server" RepeatLayout="Flow" RepeatDirection="Horizontal" />
<asp:CheckBoxList id="CheckBoxList2" runat="server" RepeatLayout="Flow" RepeatDirection="Horizontal" />
<asp:CheckBoxList id="CheckBoxList3" runat="server" RepeatLayout="Flow" RepeatDirection="Horizontal" />
<asp:Label id="Label10" runat="server" />
<asp:CheckBoxList id="CheckBoxList4" runat="server" RepeatLayout="Flow" RepeatDirection="Horizontal" />
<asp:CheckBoxList id="CheckBoxList5" runat="server" RepeatLayout="Flow" RepeatDirection="Horizontal" />
<asp:CheckBoxList id="CheckBoxList6" runat="server" RepeatLayout="Flow" RepeatDirection="Horizontal" />
<asp:CheckBoxList id="CheckBoxList7" runat="server" RepeatLayout="Flow" RepeatDirection="Horizontal" />
<asp:Label id="Label11" runat="server" />
<asp:Label id="SummaryLabel2" runat="server" />
<asp:Label id="SummaryLabel5" runat="server" />
<asp:Label id="SummaryLabel6" runat="server" />
<asp:Label id="SummaryLabel7" runat="server" />
<table id="TimeSlotPickerPanel" runat="server"><tr><td></td></tr></table>
<asp:LinkButton id="LinkButton8" runat="server">LinkButton8</asp:LinkButton>
<asp:Label id="Label3" runat="server" />
<asp:Label id="Label12" runat="server" />
<asp:Label id="Label13" runat="server" />
<asp:Label id="Label14" runat="server" />
<asp:Label id="Label15" runat="server" />
<asp:Label id="Label16" runat="server" />
<asp:Label id="Label17" runat="server" />
<asp:Label id="Label18" runat="server" />
<asp:Label id="Label19" runat="server" />
<asp:Label id="Label20" runat="server" />
<asp:Label id="Label21" runat="server" />
<asp:Label id="Label22" runat="server" />
<asp:Label id="Label23" runat="server" />
<asp:Label id="Label24" runat="server" />
<asp:Label id="Label25" runat="server" />
<asp:Label id="Label26" runat="server" />
<asp:Label id="Label27" runat="server" />
<asp:Label id="Label28" runat="server" />
<asp:Label id="Label29" runat="server" />
<asp:Label id="Label30" runat="server" />
<asp:Label id="Label31" runat="server" />
<asp:Label id="Label32" runat="server" />
<asp:Label id="Label33" runat="server" />
<asp:Label id="Label34" runat="server" />
<asp:Label id="Label35" runat="server" />
<asp:Label id="Label36" runat="server" />
<asp:Label id="Label37" runat="server" />
<asp:Label id="Label38" runat="server" />
<asp:Label id="Label39" runat="server" />
<asp:Label id="Label40" runat="server" />
<asp:Label id="Label41" runat="server" />
<asp:Label id="Label42" runat="server" />
<asp:Label id="Label43" runat="server" />
<asp:Label id="Label44" runat="server" />
<asp:Label id="Label45" runat="server" />
<asp:Label id="Label46" runat="server" />
<asp:Label id="Label47" runat="server" />
<asp:Label id="Label48" runat="server" />
<asp:Label id="Label49" runat="server" />
<asp:Label id="Label50" runat="server" />
<asp:Label id="Label51" runat="server" />
<asp:Label id="Label52" runat="server" />
<asp:Label id="Label53" runat="server" />
<asp:Label id="Label54" runat="server" />
<asp:Label id="Label55" runat="server" />
<asp:Label id="Label56" runat="server" />
<asp:Label id="Label57" runat="server" />
<asp:Label id="Label58" runat="server" />
<asp:Label id="Label59" runat="server" />
<asp:Label id="Label60" runat="server" />
<asp:Label id="Label61" runat="server" />
<asp:Label id="Label62" runat="server" />
<asp:Label id="Label63" runat="server" />
<asp:Label id="Label64" runat="server" />
<asp:Label id="Label65" runat="server" />
<asp:Label id="Label66" runat="server" />
<asp:Label id="Label67" runat="server" />
<asp:Label id="Label68" runat="server" />
<asp:Label id="Label69" runat="server" />
<asp:Label id="Label70" runat="server" />
<asp:Label id="Label71" runat="server" />
<asp:Label id="Label72" runat="server" />
<asp:Label id="Label73" runat="server" />
<asp:Label id="Label74" runat="server" />
<asp:Label id="Label75" runat="server" />
<asp:Label id="Label76" runat="server" />
<asp:Label id="Label77" runat="server" />
<asp:Label id="Label78" runat="server" />
<asp:Label id="Label79" runat="server" />
<asp:Label id="Label80" runat="server" />
<asp:Label id="Label81" runat="server" />
<asp:Label id="Label82" runat="server" />
<asp:Label id="Label83" runat="server" />
<asp:Label id="Label84" runat="server" />
<asp:Label id="Label85" runat="server" />
<asp:Label id="Label86" runat="server" />
<asp:Label id="Label87" runat="server" />
<asp:Label id="Label88" runat="server" />
<asp:Label id="Label89" runat="server" />
<asp:Label id="Label90" runat="server" />
<asp:Label id="Label91" runat="server" />
<asp:Label id="Label92" runat="server" />
<asp:Label id="Label93" runat="server" />
<asp:Label id="Label94" runat="server" />
<asp:Label id="Label95" runat="server" />
<asp:Label id="Label96" runat="server" />
<asp:Label id="Label97" runat="server" />
<asp:Label id="Label98" runat="server" />
<asp:Label id="Label99" runat="server" />
<asp:Label id="Label100" runat="server" />
<asp:Label id="Label101" runat="server" />
<asp:Label id="Label102" runat="server" />
<asp:Label id="Label103" runat="server" />
<asp:Label id="Label104" runat="server" />
<asp:Label id="Label105" runat="server" />
<asp:Label id="Label106" runat="server" />
<asp:Label id="Label107" runat="server" />
<asp:Label id="Label108" runat="server" />
<asp:Label id="Label109" runat="server" />
<asp:Label id="Label110" runat="server" />
<asp:Label id="Label111" runat="server" />
<asp:Label id="Label112" runat="server" />
<asp:Label id="Label113" runat="server" />
<asp:Label id="Label114" runat="server" />
<asp:Label id="Label115" runat="server" />
<asp:Label id="Label116" runat="server" />
<asp:Label id="Label117" runat="server" />
<asp:Label id="Label118" runat="server" />
<asp:Label id="Label119" runat="server" />
<asp:Label id="Label120" runat="server" />
<asp:Label id="Label121" runat="server" />
<asp:Label id="Label122" runat="server" />
<asp:Label id="Label123" runat="server" />
<asp:Label id="Label124" runat="server" />
<asp:Label id="Label125" runat="server" />
<asp:Label id="Label126" runat="server" />
<asp:Label id="Label127" runat="server" />
<asp:Label id="Label128" runat="server" />
<asp:Label id="Label129" runat="server" />
<asp:Label id="Label130" runat="server" />
<asp:Label id="Label131" runat="server" />
<asp:Label id="Label132" runat="server" />
<asp:Label id="Label133" runat="server" />
<asp:Label id="Label134" runat="server" />
<asp:Label id="Label135" runat="server" />
<asp:Label id="Label136" runat="server" />
<asp:Label id="Label137" runat="server" />
<asp:Label id="Label138" runat="server" />
<asp:Label id="Label139" runat="server" />
<asp:Label id="Label140" runat="server" />
<asp:Label id="Label141" runat="server" />
<asp:Label id="Label142" runat="server" />
<asp:Label id="Label143" runat="server" />
<asp:Label id="Label144" runat="server" />
<asp:Label id="Label145" runat="server" />
<asp:Label id="Label146" runat="server" />
<asp:Label id="Label147" runat="server" />
<asp:Label id="Label148" runat="server" />
<asp:Label id="Label149" runat="server" />
<asp:Label id="Label150" runat="server" />
<asp:Label id="Label151" runat="server" />
<asp:Label id="Label152" runat="server" />
<asp:Label id="Label153" runat="server" />
<asp:Label id="Label154" runat="server" />
<asp:Label id="Label155" runat="server" />
<asp:Label id="Label156" runat="server" />
<asp:Label id="Label157" runat="server" />
<asp:Label id="Label158" runat="server" />
<asp:Label id="Label159" runat="server" />
<asp:Label id="Label160" runat="server" />
<asp:Label id="Label161" runat="server" />
<asp:Label id="Label162" runat="server" />
<asp:Label id="Label163" runat="server" />
<asp:Label id="Label164" runat="server" />
<asp:Label id="Label165" runat="server" />
<asp:Label id="Label166" runat="server" />
<asp:Label id="Label167" runat="server" />
<asp:Label id="Label168" runat="server" />
<asp:Label id="Label169" runat="server" />
<asp:Label id="Label170" runat="server" />
<asp:Label id="Label171" runat="server" />
<asp:Label id="Label172" runat="server" />
<asp:Label id="Label173" runat="server" />
<asp:Label id="Label174" runat="server" />
<asp:Label id="Label175" runat="server" />
<asp:Label id="Label176" runat="server" />
<asp:Label id="Label177" runat="server" />
<asp:Label id="Label178" runat="server" />
<asp:Label id="Label179" runat="server" />
<asp:Label id="Label180" runat="server" />
<asp:Label id="Label181" runat="server" />
<asp:Label id="Label182" runat="server" />
<asp:Label id="Label183" runat="server" />
<asp:Button id="Button1" runat="server" Text="Button1" />
<asp:Button id="Button2" runat="server" Text="Button2" />
<asp:Button id="Button3" runat="server" Text="Button3" />
<asp:DataGrid id="dgDataXs1" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="14"><Columns><asp:BoundColumn DataField="xh" HeaderText="xh" /><asp:BoundColumn DataField="xm" HeaderText="xm" /><asp:BoundColumn DataField="zymc" HeaderText="zymc" /><asp:TemplateColumn><ItemTemplate><asp:LinkButton id="lnkSel" runat="server" CommandName="Update">选择</asp:LinkButton></ItemTemplate></asp:TemplateColumn></Columns></asp:DataGrid>
<asp:LinkButton id="Linkbutton11" runat="server">Linkbutton11</asp:LinkButton>
<table id="tblchoskxs" runat="server"><tr><td></td></tr></table>
<asp:ImageButton id="Imagebutton4" runat="server" AlternateText="Imagebutton4" />
<table id="StudentSearchPanel" runat="server"><tr><td></td></tr></table>
<asp:DropDownList id="StudentTypeDropDown" runat="server" />
<asp:ImageButton id="btnSearch" runat="server" AlternateText="btnSearch" />
<asp:Label id="SupplementCountLabel" runat="server" />
<asp:Label id="ElectiveCountLabel" runat="server" />
<asp:CheckBoxList id="chklistrgap" runat="server" DataTextField="xm" DataValueField="xh" RepeatLayout="Flow" />
<asp:CheckBoxList id="OnlineSelectionList" runat="server" DataTextField="xm" DataValueField="xh" RepeatLayout="Flow" />
<asp:LinkButton id="Linkbutton13" runat="server">Linkbutton13</asp:LinkButton>
<asp:LinkButton id="Linkbutton12" runat="server">Linkbutton12</asp:LinkButton>
<asp:DropDownList id="DropDownList1" runat="server" />
<asp:DropDownList id="StartWeekDropDown" runat="server" />
<asp:DropDownList id="EndWeekDropDown" runat="server" />
<asp:TextBox id="ScheduleDescriptionTextBox" runat="server" />
<asp:LinkButton id="Linkbutton14" runat="server">Linkbutton14</asp:LinkButton>
<asp:LinkButton id="Linkbutton15" runat="server">Linkbutton15</asp:LinkButton>
<asp:DropDownList id="RosterCollegeDropDown" runat="server" />
<asp:Label id="TeachingMethodLabel" runat="server" />
<asp:DropDownList id="txtYXSH" runat="server" />
<asp:DropDownList id="TermDropDown" runat="server" />
<asp:TextBox id="StudentNoFromTextBox" runat="server" />
<asp:TextBox id="StudentNoToTextBox" runat="server" />
<asp:TextBox id="ManualRangeFromTextBox" runat="server" />
<asp:TextBox id="txtexh" runat="server" />
<asp:Button id="SelectManualRangeButton" runat="server" Text="SelectManualRangeButton" />
<asp:Button id="AddByNumberButton" runat="server" Text="AddByNumberButton" />
<asp:TextBox id="ManualAddFromTextBox" runat="server" />
<asp:TextBox id="ManualAddToTextBox" runat="server" />
<asp:Button id="SelectOnlineRangeButton" runat="server" Text="SelectOnlineRangeButton" />
<asp:TextBox id="OnlineRangeToTextBox" runat="server" />
<asp:TextBox id="OnlineRangeFromTextBox" runat="server" />
<asp:TextBox id="RetakeStudentNoTextBox" runat="server" />
<asp:Button id="AddRetakeStudentButton" runat="server" Text="AddRetakeStudentButton" />
<asp:TextBox id="ExtraStudentNoTextBox" runat="server" />
<asp:Button id="AddExtraStudentButton" runat="server" Text="AddExtraStudentButton" />
<asp:RadioButton id="PublicCourseRadio" runat="server" GroupName="gjs" AutoPostBack="True" />
<asp:RadioButton id="SameCollegeRadio" runat="server" GroupName="gjs" AutoPostBack="True" />
<asp:CheckBox id="PlannedOnlyCheckBox" runat="server" />
<asp:CheckBox id="SpecialStudentCheckBox" runat="server" />
<asp:LinkButton id="btnClose" runat="server">btnClose</asp:LinkButton>
<asp:CheckBox id="ConflictCheckBox" runat="server" />
<asp:RadioButton id="OtherCollegeRadio" runat="server" GroupName="gjs" AutoPostBack="True" />
<asp:TextBox id="ClassRemarkTextBox" runat="server" />
<uc1:SearchNj id="SearchNj1" runat="server" />
<asp:DropDownList id="SearchCollegeDropDown" runat="server" AutoPostBack="True" />
<asp:DropDownList id="SearchMajorDropDown" runat="server" />
<igtxt:WebDateTimeEdit id="StartDateTextBox" runat="server" />
<asp:ImageButton id="ConfirmTimeButton" runat="server" AlternateText="ConfirmTimeButton" />
<asp:DropDownList id="ClassListDropDown" runat="server" />
<asp:DropDownList id="LocationDropDown" runat="server" />
<asp:DropDownList id="StudyFormDropDown" runat="server" />
<igtxt:WebDateTimeEdit id="EndDateTextBox" runat="server" />
<table id="Week1Panel" runat="server"><tr><td><asp:Label id="Week1Day1DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week1Day1Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week1Day2DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week1Day2Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week1Day3DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week1Day3Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week1Day4DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week1Day4Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week1Day5DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week1Day5Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week1Day6DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week1Day6Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week1Day7DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week1Day7Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td></tr></table>
<table id="Week2Panel" runat="server"><tr><td><asp:Label id="Week2Day1DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week2Day1Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week2Day2DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week2Day2Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week2Day3DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week2Day3Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week2Day4DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week2Day4Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week2Day5DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week2Day5Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week2Day6DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week2Day6Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week2Day7DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week2Day7Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td></tr></table>
<table id="Week3Panel" runat="server"><tr><td><asp:Label id="Week3Day1DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week3Day1Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week3Day2DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week3Day2Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week3Day3DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week3Day3Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week3Day4DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week3Day4Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week3Day5DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week3Day5Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week3Day6DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week3Day6Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week3Day7DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week3Day7Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td></tr></table>
<table id="Week4Panel" runat="server"><tr><td><asp:Label id="Week4Day1DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week4Day1Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week4Day2DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week4Day2Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week4Day3DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week4Day3Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week4Day4DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week4Day4Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week4Day5DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week4Day5Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week4Day6DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week4Day6Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week4Day7DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week4Day7Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td></tr></table>
<table id="Week5Panel" runat="server"><tr><td><asp:Label id="Week5Day1DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week5Day1Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week5Day2DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week5Day2Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week5Day3DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week5Day3Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week5Day4DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week5Day4Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week5Day5DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week5Day5Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week5Day6DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week5Day6Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week5Day7DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week5Day7Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td></tr></table>
<table id="Week6Panel" runat="server"><tr><td><asp:Label id="Week6Day1DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week6Day1Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week6Day2DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week6Day2Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week6Day3DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week6Day3Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week6Day4DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week6Day4Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week6Day5DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week6Day5Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week6Day6DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week6Day6Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week6Day7DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week6Day7Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td></tr></table>
<table id="Week7Panel" runat="server"><tr><td><asp:Label id="Week7Day1DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week7Day1Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week7Day2DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week7Day2Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week7Day3DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week7Day3Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week7Day4DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week7Day4Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week7Day5DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week7Day5Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week7Day6DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week7Day6Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week7Day7DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week7Day7Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td></tr></table>
<table id="Week8Panel" runat="server"><tr><td><asp:Label id="Week8Day1DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week8Day1Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week8Day2DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week8Day2Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week8Day3DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week8Day3Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week8Day4DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week8Day4Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week8Day5DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week8Day5Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week8Day6DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week8Day6Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week8Day7DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week8Day7Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td></tr></table>
<table id="Week9Panel" runat="server"><tr><td><asp:Label id="Week9Day1DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week9Day1Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week9Day2DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week9Day2Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week9Day3DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week9Day3Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week9Day4DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week9Day4Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week9Day5DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week9Day5Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week9Day6DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week9Day6Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week9Day7DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week9Day7Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td></tr></table>
<table id="Week10Panel" runat="server"><tr><td><asp:Label id="Week10Day1DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week10Day1Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week10Day2DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week10Day2Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week10Day3DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week10Day3Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week10Day4DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week10Day4Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week10Day5DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week10Day5Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week10Day6DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week10Day6Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week10Day7DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week10Day7Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td></tr></table>
<table id="Week11Panel" runat="server"><tr><td><asp:Label id="Week11Day1DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week11Day1Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week11Day2DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week11Day2Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week11Day3DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week11Day3Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week11Day4DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week11Day4Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week11Day5DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week11Day5Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week11Day6DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week11Day6Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week11Day7DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week11Day7Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td></tr></table>
<table id="Week12Panel" runat="server"><tr><td><asp:Label id="Week12Day1DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week12Day1Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week12Day2DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week12Day2Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week12Day3DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week12Day3Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week12Day4DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week12Day4Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week12Day5DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week12Day5Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week12Day6DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week12Day6Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week12Day7DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week12Day7Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td></tr></table>
<table id="Week13Panel" runat="server"><tr><td><asp:Label id="Week13Day1DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week13Day1Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week13Day2DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week13Day2Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week13Day3DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week13Day3Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week13Day4DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week13Day4Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week13Day5DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week13Day5Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week13Day6DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week13Day6Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week13Day7DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week13Day7Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td></tr></table>
<table id="Week14Panel" runat="server"><tr><td><asp:Label id="Week14Day1DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week14Day1Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week14Day2DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week14Day2Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week14Day3DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week14Day3Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week14Day4DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week14Day4Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week14Day5DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week14Day5Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week14Day6DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week14Day6Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week14Day7DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week14Day7Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td></tr></table>
<table id="Week15Panel" runat="server"><tr><td><asp:Label id="Week15Day1DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week15Day1Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week15Day2DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week15Day2Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week15Day3DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week15Day3Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week15Day4DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week15Day4Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week15Day5DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week15Day5Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week15Day6DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week15Day6Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week15Day7DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week15Day7Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td></tr></table>
<table id="Week16Panel" runat="server"><tr><td><asp:Label id="Week16Day1DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week16Day1Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week16Day2DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week16Day2Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week16Day3DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week16Day3Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week16Day4DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week16Day4Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week16Day5DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week16Day5Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week16Day6DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week16Day6Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week16Day7DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week16Day7Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td></tr></table>
<table id="Week17Panel" runat="server"><tr><td><asp:Label id="Week17Day1DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week17Day1Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week17Day2DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week17Day2Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week17Day3DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week17Day3Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week17Day4DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week17Day4Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week17Day5DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week17Day5Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week17Day6DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week17Day6Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week17Day7DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week17Day7Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td></tr></table>
<table id="Week18Panel" runat="server"><tr><td><asp:Label id="Week18Day1DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week18Day1Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week18Day2DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week18Day2Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week18Day3DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week18Day3Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week18Day4DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week18Day4Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week18Day5DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week18Day5Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week18Day6DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week18Day6Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week18Day7DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week18Day7Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td></tr></table>
<table id="Week19Panel" runat="server"><tr><td><asp:Label id="Week19Day1DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week19Day1Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week19Day2DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week19Day2Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week19Day3DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week19Day3Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week19Day4DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week19Day4Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week19Day5DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week19Day5Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week19Day6DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week19Day6Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week19Day7DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week19Day7Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td></tr></table>
<table id="Week20Panel" runat="server"><tr><td><asp:Label id="Week20Day1DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week20Day1Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week20Day2DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week20Day2Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week20Day3DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week20Day3Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week20Day4DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week20Day4Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week20Day5DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week20Day5Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week20Day6DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week20Day6Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week20Day7DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week20Day7Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td></tr></table>
<table id="Week21Panel" runat="server"><tr><td><asp:Label id="Week21Day1DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week21Day1Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week21Day2DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week21Day2Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week21Day3DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week21Day3Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week21Day4DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week21Day4Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week21Day5DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week21Day5Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week21Day6DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week21Day6Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week21Day7DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week21Day7Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td></tr></table>
<table id="Week22Panel" runat="server"><tr><td><asp:Label id="Week22Day1DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week22Day1Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week22Day2DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week22Day2Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week22Day3DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week22Day3Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week22Day4DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week22Day4Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week22Day5DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week22Day5Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week22Day6DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week22Day6Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week22Day7DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week22Day7Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td></tr></table>
<table id="Week23Panel" runat="server"><tr><td><asp:Label id="Week23Day1DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week23Day1Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week23Day2DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week23Day2Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week23Day3DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week23Day3Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week23Day4DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week23Day4Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week23Day5DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week23Day5Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week23Day6DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week23Day6Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week23Day7DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week23Day7Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td></tr></table>
<table id="Week24Panel" runat="server"><tr><td><asp:Label id="Week24Day1DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week24Day1Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week24Day2DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week24Day2Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week24Day3DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week24Day3Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week24Day4DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week24Day4Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week24Day5DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week24Day5Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week24Day6DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week24Day6Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week24Day7DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week24Day7Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td></tr></table>
<table id="Week25Panel" runat="server"><tr><td><asp:Label id="Week25Day1DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week25Day1Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week25Day2DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week25Day2Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week25Day3DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week25Day3Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week25Day4DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week25Day4Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week25Day5DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week25Day5Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week25Day6DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week25Day6Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week25Day7DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week25Day7Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td></tr></table>
<table id="Week26Panel" runat="server"><tr><td><asp:Label id="Week26Day1DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week26Day1Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week26Day2DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week26Day2Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week26Day3DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week26Day3Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week26Day4DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week26Day4Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week26Day5DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week26Day5Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week26Day6DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week26Day6Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td><td><asp:Label id="Week26Day7DateLabel" runat="server" /><br /><asp:CheckBoxList id="Week26Day7Choices" runat="server" DataTextField="mc" DataValueField="id" RepeatLayout="Flow" /></td></tr></table>
</form>
</body></html>
