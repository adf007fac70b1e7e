<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.cert46photo" %>
<html><head><title>四六级报名信息</title></head>
<body>
<form id="Form1" method="post" runat="server">
<table>
<tr><td>学号</td><td><asp:TextBox id="StudentIdBox" runat="server" ReadOnly="True" /></td><td rowspan="4"><asp:Image id="imgPhoto" runat="server" /></td></tr>
<tr><td>姓名</td><td><asp:TextBox id="StudentNameBox" runat="server" ReadOnly="True" /></td></tr>
<tr><td>身份证号</td><td><asp:TextBox id="IdNumberBox" runat="server" ReadOnly="True" /></td></tr>
<tr><td>报名状态</td><td><asp:Label id="lblstatus" runat="server" /></td></tr>
<tr><td>语种</td><td><asp:DropDownList id="QualificationDropDown" runat="server" AutoPostBack="True" /></td>
<td><asp:Label id="LevelLabel" runat="server">级别</asp:Label><asp:DropDownList id="LevelDropDown" runat="server" /></td></tr>
<tr><td>报名日期</td><td><asp:TextBox id="RegistrationDateBox" runat="server" ReadOnly="True" /></td></tr>
</table>
<asp:ImageButton id="btnok" runat="server" AlternateText="报名" />
<asp:ImageButton id="btnCan" runat="server" AlternateText="取消报名" />
</form>
</body></html>
