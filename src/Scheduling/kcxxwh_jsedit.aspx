<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.kcxxwh_jsedit" %>
<html>
<head><title>教师课程信息编辑</title></head>
<body>
<form id="Form1" method="post" runat="server">
<table>
<tr><td>课程编号</td><td><asp:TextBox id="CourseCodeTextBox" runat="server" /></td><td>课程名称</td><td><asp:TextBox id="CourseNameTextBox" runat="server" /></td></tr>
<tr><td>英文名称</td><td><asp:TextBox id="EnglishNameTextBox" runat="server" /></td><td>开课院系</td><td><asp:DropDownList id="DepartmentDropDown" runat="server" /></td></tr>
<tr><td>开课季节</td><td><asp:TextBox id="SemesterTextBox" runat="server" /></td><td>学时(实验/总)</td><td><asp:TextBox id="HoursTextBox" runat="server" /></td></tr>
<tr><td>学分</td><td><asp:TextBox id="CreditTextBox" runat="server" /></td><td>教学方式</td><td><asp:DropDownList id="TeachingMethodDropDown" runat="server" /></td></tr>
<tr><td>考核方式</td><td colspan="3"><asp:TextBox id="ExamMethodTextBox" runat="server" /></td></tr>
<tr><td>课程要求</td><td colspan="3"><asp:TextBox id="ObjectiveTextBox" runat="server" TextMode="MultiLine" /></td></tr>
<tr><td>课程简介</td><td colspan="3"><asp:TextBox id="ContentTextBox" runat="server" TextMode="MultiLine" /></td></tr>
<tr><td>参考文献</td><td colspan="3"><asp:TextBox id="ReferenceHoursTextBox" runat="server" TextMode="MultiLine" /></td></tr>
</table>
<asp:LinkButton id="cmdAdd" runat="server">保存</asp:LinkButton>
<asp:LinkButton id="lnkExit" runat="server">返回</asp:LinkButton>
</form>
</body>
</html>
