<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Enrollment.rkjsedit" %>
<html><head><title>教师信息</title></head>
<body><form id="Form1" method="post" runat="server">
<b>教师信息</b>
<table border="1">
<tr><td>教师编号</td><td><asp:TextBox id="TeacherCodeBox" runat="server" /><asp:RequiredFieldValidator id="Requiredfieldvalidator1" runat="server" ControlToValidate="TeacherCodeBox" ErrorMessage="请输入教师编号" Display="None" /></td></tr>
<tr><td>姓名</td><td><asp:TextBox id="TeacherNameBox" runat="server" /><asp:RequiredFieldValidator id="ReqName" runat="server" ControlToValidate="TeacherNameBox" ErrorMessage="请输入姓名" Display="None" /></td></tr>
<tr><td>性别</td><td><asp:DropDownList id="GenderDrop" runat="server"><asp:ListItem Value="1">男</asp:ListItem><asp:ListItem Value="2">女</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>出生日期</td><td><asp:TextBox id="BirthDateBox" runat="server" /></td></tr>
<tr><td>单位</td><td><asp:DropDownList id="drossyx" runat="server" /><asp:RequiredFieldValidator id="Requiredfieldvalidator2" runat="server" ControlToValidate="drossyx" ErrorMessage="请选择单位" Display="None" /></td></tr>
<tr><td>职务</td><td><asp:DropDownList id="PositionDrop" runat="server" /></td></tr>
<tr><td>职称</td><td><asp:DropDownList id="TitleDrop" runat="server" /></td></tr>
<tr><td>个人简介</td><td><asp:TextBox id="BioBox" runat="server" TextMode="MultiLine" Columns="50" Rows="4" /></td></tr>
</table>
<asp:LinkButton id="cmdAdd" runat="server">保存</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="rkjs.aspx">返回</asp:HyperLink>
<asp:ValidationSummary id="valSum" runat="server" ShowMessageBox="True" ShowSummary="False" />
</form></body></html>
