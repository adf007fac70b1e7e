<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Grades.StudentScoreEditPage" %>
<html><head><title>学生成绩添加</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:ValidationSummary id="ValidationSummary1" runat="server" ShowMessageBox="True" ShowSummary="False" /><asp:ValidationSummary id="valSum" runat="server" ShowSummary="False" />
<table>
<tr><td>学号</td><td><asp:TextBox id="txtStudentId" runat="server" /><asp:RequiredFieldValidator id="Requiredfieldvalidator1" runat="server" ControlToValidate="txtStudentId" ErrorMessage="学号不能为空">*</asp:RequiredFieldValidator></td>
<td>姓名</td><td><asp:TextBox id="txtStudentName" runat="server" ReadOnly="True" /></td></tr>
<tr><td>课程编号</td><td><asp:TextBox id="txtCourseCode" runat="server" AutoPostBack="True" /><asp:RequiredFieldValidator id="RequiredFieldValidator2" runat="server" ControlToValidate="txtCourseCode" ErrorMessage="课程编号不能为空">*</asp:RequiredFieldValidator></td>
<td>课程名称</td><td><asp:TextBox id="txtCourseName" runat="server" ReadOnly="True" /></td></tr>
<tr><td>学分</td><td><asp:TextBox id="txtCourseCredit" runat="server" /><asp:RequiredFieldValidator id="Requiredfieldvalidator3" runat="server" ControlToValidate="txtCourseCredit" ErrorMessage="学分不能为空">*</asp:RequiredFieldValidator></td>
<td>学位课</td><td><asp:CheckBox id="chkIsDegreeCourse" runat="server" /> <asp:CheckBox id="chkIsDegree" runat="server" Visible="False" /></td></tr>
<tr><td>考试学期</td><td><asp:DropDownList id="ddlTerm" runat="server" /></td>
<td>修读学期</td><td><asp:DropDownList id="ddlStudyTerm" runat="server"><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem><asp:ListItem>4</asp:ListItem><asp:ListItem>5</asp:ListItem><asp:ListItem>6</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>成绩属性</td><td><asp:DropDownList id="ddlScoreType" runat="server" AutoPostBack="True" /></td>
<td>成绩</td><td><asp:TextBox id="txtScore" runat="server" /><asp:DropDownList id="ddlScoreEntry" runat="server" /></td></tr>
<tr><td>规格化成绩</td><td><asp:TextBox id="txtPublicElectiveScore" runat="server" /></td>
<td>原成绩</td><td><asp:TextBox id="txtycj" runat="server" ReadOnly="True" /></td></tr>
<tr><td>修改人</td><td><asp:TextBox id="txtxgr" runat="server" /></td><td>修改日期</td><td><asp:TextBox id="txtxgrq" runat="server" /></td></tr>
<tr><td>备注</td><td colspan="3"><asp:TextBox id="txtRemark" runat="server" /></td></tr>
</table>
<asp:LinkButton id="cmdAdd" runat="server">保存</asp:LinkButton> <asp:LinkButton id="LinkExit" runat="server" CausesValidation="False">返回</asp:LinkButton>
</form>
</body></html>
