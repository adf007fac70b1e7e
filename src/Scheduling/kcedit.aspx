<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.kcedit" %>
<html>
<head><title>课程信息</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:ValidationSummary id="valSum" runat="server" ShowMessageBox="True" ShowSummary="False" />
<table>
<tr><td>课程编号</td><td><asp:TextBox id="CourseCodeBox" runat="server" /><asp:RequiredFieldValidator id="ReqName" runat="server" ControlToValidate="CourseCodeBox" ErrorMessage="课程编号不能为空">*</asp:RequiredFieldValidator></td>
<td>课程名称</td><td><asp:TextBox id="CourseNameBox" runat="server" /><asp:RequiredFieldValidator id="Requiredfieldvalidator2" runat="server" ControlToValidate="CourseNameBox" ErrorMessage="课程名称不能为空">*</asp:RequiredFieldValidator></td></tr>
<tr><td>英文名称</td><td><asp:TextBox id="CourseEnglishNameBox" runat="server" /></td>
<td>开课院系</td><td><asp:DropDownList id="txtYXSH" runat="server" /></td></tr>
<tr><td>课程级别</td><td><asp:DropDownList id="CourseLevelDropDown" runat="server" /></td>
<td>课程类别</td><td><asp:DropDownList id="CourseCategoryDropDown" runat="server" /></td></tr>
<tr><td>学分</td><td><asp:TextBox id="CourseCreditBox" runat="server" /><asp:RequiredFieldValidator id="Requiredfieldvalidator5" runat="server" ControlToValidate="CourseCreditBox" ErrorMessage="学分不能为空">*</asp:RequiredFieldValidator><asp:RegularExpressionValidator id="RegularExpressionValidator2" runat="server" ControlToValidate="CourseCreditBox" ValidationExpression="\d+(\.\d)?" ErrorMessage="学分须为数字">*</asp:RegularExpressionValidator></td>
<td>总学时</td><td><asp:TextBox id="CourseHoursBox" runat="server" /><asp:RequiredFieldValidator id="Requiredfieldvalidator10" runat="server" ControlToValidate="CourseHoursBox" ErrorMessage="总学时不能为空">*</asp:RequiredFieldValidator></td></tr>
<tr><td>任课教师</td><td><asp:TextBox id="TeacherCodeBox" runat="server" /><asp:TextBox id="TeacherNameBox" runat="server" ReadOnly="True" /></td>
<td>教师类型</td><td><asp:DropDownList id="TeacherTypeDropDown" runat="server" /></td></tr>
<tr><td>考核方式</td><td><asp:DropDownList id="OpeningModeDropDown" runat="server" /></td>
<td>开课季节</td><td><asp:DropDownList id="OpeningSemesterDropDown" runat="server"><asp:ListItem Value="0">春季</asp:ListItem><asp:ListItem Value="1">秋季</asp:ListItem><asp:ListItem Value="2">春秋季</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>记录次数</td><td><asp:DropDownList id="RecordCountDropDown" runat="server"><asp:ListItem Value="1">1</asp:ListItem><asp:ListItem Value="2">2</asp:ListItem><asp:ListItem Value="3">3</asp:ListItem></asp:DropDownList></td>
<td>是否开课</td><td><asp:DropDownList id="OpenedDropDown" runat="server"><asp:ListItem Value="1">开课</asp:ListItem><asp:ListItem Value="0">不开课</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>实验学时</td><td><asp:TextBox id="SyllabusBox" runat="server" /></td>
<td>授课语言</td><td><asp:TextBox id="TeachingLanguageBox" runat="server" /></td></tr>
<tr><td>课件地址</td><td><asp:TextBox id="TextbookBox" runat="server" /></td>
<td>先修课程</td><td><asp:TextBox id="ElectiveBox" runat="server" /></td></tr>
<tr><td>学位课及格成绩</td><td><asp:TextBox id="DegreeScoreBox" runat="server" /></td>
<td>非学位课及格成绩</td><td><asp:TextBox id="NonDegreeScoreBox" runat="server" /></td></tr>
<tr><td>专业</td><td><asp:TextBox id="MajorBox" runat="server" /></td>
<td>实践课</td><td><asp:CheckBox id="PracticalCheckBox" runat="server" /> <asp:CheckBox id="CheckBox1" runat="server" Visible="False" /></td></tr>
<tr><td>适用学生类别</td><td colspan="3"><asp:CheckBox id="Checkbox2" runat="server" Text="全选" AutoPostBack="True" /><asp:CheckBoxList id="StudentTypeList" runat="server" RepeatDirection="Horizontal" /></td></tr>
<tr><td>教学目录</td><td colspan="3"><asp:TextBox id="TeachingPlanBox" runat="server" TextMode="MultiLine" /></td></tr>
<tr><td>课程简介</td><td colspan="3"><asp:TextBox id="CourseIntroBox" runat="server" TextMode="MultiLine" /></td></tr>
<tr><td>课程要求</td><td colspan="3"><asp:TextBox id="CourseRequirementBox" runat="server" TextMode="MultiLine" /></td></tr>
<tr><td>参考文献</td><td colspan="3"><asp:TextBox id="ReferenceBox" runat="server" TextMode="MultiLine" /></td></tr>
<tr><td>备注</td><td colspan="3"><asp:TextBox id="NoteBox" runat="server" TextMode="MultiLine" /></td></tr>
</table>
<span style="display:none"><asp:TextBox id="EnglishNameBox" runat="server" /><asp:TextBox id="CreditBox" runat="server" /><asp:TextBox id="Textbox2" runat="server" /><asp:TextBox id="Textbox3" runat="server" /><asp:DropDownList id="Dropdownlist5" runat="server" /><asp:TextBox id="Textbox5" runat="server" /><asp:TextBox id="Textbox6" runat="server" /><asp:TextBox id="Textbox7" runat="server" /><asp:TextBox id="Textbox8" runat="server" /><asp:TextBox id="Textbox9" runat="server" /><asp:TextBox id="Textbox10" runat="server" /><asp:TextBox id="Textbox11" runat="server" />
<asp:RequiredFieldValidator id="Requiredfieldvalidator1" runat="server" ControlToValidate="Textbox2" Visible="False" /><asp:RequiredFieldValidator id="Requiredfieldvalidator3" runat="server" ControlToValidate="Textbox3" Visible="False" /></span>
<asp:LinkButton id="cmdAdd" runat="server">保存</asp:LinkButton>
<asp:LinkButton id="linkPrv" runat="server" CausesValidation="False" Visible="False">上一条</asp:LinkButton>
<asp:LinkButton id="LinkButton2" runat="server" CausesValidation="False" Visible="False">下一条</asp:LinkButton>
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:window.close()">关闭</asp:HyperLink>
</form>
</body>
</html>
