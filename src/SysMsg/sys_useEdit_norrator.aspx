<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.SysMsg.sys_useEdit_norrator" %>
<html><head><title>用户</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:LinkButton id="cmdAdd" runat="server">保存</asp:LinkButton> <asp:LinkButton id="lnkExit" runat="server" CausesValidation="False">返回</asp:LinkButton>
<table>
<tr><td>用户号</td><td><asp:TextBox id="txtyhh" runat="server" /><asp:RequiredFieldValidator id="Requiredfieldvalidator1" runat="server" ControlToValidate="txtyhh" ErrorMessage="用户号必须输入">*</asp:RequiredFieldValidator></td></tr>
<tr><td>姓名</td><td><asp:TextBox id="txtxm" runat="server" /><asp:RequiredFieldValidator id="Requiredfieldvalidator2" runat="server" ControlToValidate="txtxm" ErrorMessage="姓名必须输入">*</asp:RequiredFieldValidator></td></tr>
<tr><td>密码</td><td><asp:TextBox id="txtPass" runat="server" /> <asp:Button id="Button1" runat="server" Text="清空密码" CausesValidation="False" /></td></tr>
<tr><td>单位</td><td><asp:DropDownList id="drodw" runat="server" /></td></tr>
<tr><td>用户组</td><td><asp:DropDownList id="GroupDropDown" runat="server" /></td></tr>
<tr><td>状态</td><td><asp:RadioButtonList id="StatusRadioList" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="0" Selected="True">有效</asp:ListItem><asp:ListItem Value="1">无效</asp:ListItem></asp:RadioButtonList></td></tr>
</table>
</form>
</body></html>
