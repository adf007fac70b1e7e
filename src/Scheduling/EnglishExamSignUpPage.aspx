<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.EnglishExamSignUpPage" %>
<html>
<head><title>学位英语报名</title></head>
<body>
<form id="Form1" method="post" runat="server">
<table>
<tr><td>考期</td><td><asp:DropDownList id="ExamList" runat="server" /></td><td rowspan="4"><asp:Image id="photourl" runat="server" /></td></tr>
<tr><td>学号</td><td><asp:TextBox id="StudentNoBox" runat="server" AutoPostBack="True" /> <asp:Label id="bmResult" runat="server" /></td></tr>
<tr><td>姓名</td><td><asp:TextBox id="StudentNameBox" runat="server" /></td></tr>
<tr><td>身份证号</td><td><asp:TextBox id="IdNumberBox" runat="server" /></td></tr>
<tr><td>专业</td><td colspan="2"><asp:DropDownList id="dlistJwdm" runat="server" /></td></tr>
<tr><td>学生来源</td><td colspan="2"><asp:DropDownList id="dlistrxfs" runat="server" /></td></tr>
<tr><td>入学考试类别</td><td colspan="2"><asp:DropDownList id="ExamLevelList" runat="server" /></td></tr>
<tr><td>考试校区</td><td colspan="2"><asp:DropDownList id="CampusList" runat="server" /></td></tr>
</table>
<asp:Label id="Label1" runat="server" />
<asp:Button id="Button1" runat="server" Text="报名" />
<asp:Button id="btnDel" runat="server" Text="取消报名" />
<asp:Button id="Button2" runat="server" Text="关闭" />
</form>
</body>
</html>
