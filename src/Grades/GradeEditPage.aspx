<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Grades.GradeEditPage" %>
<html><head><title>同等学力生成绩添加</title></head>
<body>
<form id="Form1" method="post" runat="server">
<table>
<tr><td>学号</td><td><asp:TextBox id="StudentIdBox" runat="server" AutoPostBack="True" /><asp:RequiredFieldValidator id="RequiredFieldValidator2" runat="server" ControlToValidate="StudentIdBox" ErrorMessage="学号不可为空">*</asp:RequiredFieldValidator></td>
<td>姓名</td><td><asp:TextBox id="StudentNameBox" runat="server" ReadOnly="True" /></td></tr>
<tr><td>课程编号</td><td><asp:TextBox id="CourseCodeBox" runat="server" AutoPostBack="True" /><asp:RequiredFieldValidator id="Requiredfieldvalidator1" runat="server" ControlToValidate="CourseCodeBox" ErrorMessage="课程编号不可为空">*</asp:RequiredFieldValidator></td>
<td>课程名称</td><td><asp:TextBox id="CourseNameBox" runat="server" ReadOnly="True" /></td></tr>
<tr><td>学分</td><td><asp:TextBox id="CourseCreditBox" runat="server" /></td>
<td>学位课</td><td><asp:CheckBox id="DegreeCourseCheckBox" runat="server" /> 学位标记 <asp:CheckBox id="DegreeCheckBox" runat="server" /></td></tr>
<tr><td>成绩属性</td><td><asp:DropDownList id="GradeTypeList" runat="server" AutoPostBack="True" /></td>
<td>成绩</td><td><asp:TextBox id="ScoreBox" runat="server" /><asp:RequiredFieldValidator id="Requiredfieldvalidator3" runat="server" ControlToValidate="ScoreBox" ErrorMessage="成绩不可为空">*</asp:RequiredFieldValidator></td></tr>
<tr><td>学期</td><td><asp:DropDownList id="TermList" runat="server" /></td>
<td>修读学期</td><td><asp:DropDownList id="StudyTermList" runat="server"><asp:ListItem Value="1">1</asp:ListItem><asp:ListItem Value="2">2</asp:ListItem><asp:ListItem Value="3">3</asp:ListItem><asp:ListItem Value="4">4</asp:ListItem><asp:ListItem Value="5">5</asp:ListItem><asp:ListItem Value="6">6</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>规格化成绩</td><td><asp:TextBox id="CoreScoreBox" runat="server" /></td>
<td>备注</td><td><asp:TextBox id="RemarkBox" runat="server" /></td></tr>
<tr style="display:none"><td><asp:TextBox id="OriginalScoreBox" runat="server" /><asp:TextBox id="ModifierBox" runat="server" /><asp:TextBox id="ModifiedDateBox" runat="server" /></td></tr>
</table>
<asp:LinkButton id="cmdAdd" runat="server">保存</asp:LinkButton> <asp:LinkButton id="LinkExit" runat="server" CausesValidation="False">返回</asp:LinkButton>
<asp:ValidationSummary id="ValidationSummary1" runat="server" ShowMessageBox="True" ShowSummary="False" /><asp:ValidationSummary id="valSum" runat="server" />
</form>
</body></html>
