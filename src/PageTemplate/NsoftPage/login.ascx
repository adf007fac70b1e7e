<%@ Control Language="C#" AutoEventWireup="false" Inherits="Gmis.PageTemplate.NsoftPage.login" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title><%= Nsoft.Common.PageBase.ApplicationTitle %>研究生管理系统</title></head>
<body>
<form id="Form1" method="post" runat="server">
	<table align="center" style="margin-top:120px">
		<tr><th colspan="2"><%= Nsoft.Common.PageBase.ApplicationTitle %>研究生管理系统</th></tr>
		<tr><td>用户名:</td><td><asp:TextBox id="txtusername" runat="server" />
			<asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="txtusername" ErrorMessage="请输入用户名!">*</asp:RequiredFieldValidator></td></tr>
		<tr><td>密&nbsp;&nbsp;码:</td><td><asp:TextBox id="txtpassword" runat="server" TextMode="Password" />
			<asp:RequiredFieldValidator id="RequiredFieldValidator2" runat="server" ControlToValidate="txtpassword" ErrorMessage="请输入密码!">*</asp:RequiredFieldValidator></td></tr>
		<tr><td colspan="2" align="center">
			<asp:ImageButton id="ImageButton1" runat="server" ImageUrl="~/images/login.svg" AlternateText="登录" OnClientClick="if (!Page_ClientValidate('')) return false;" />
			<asp:ImageButton id="ImageButton2" runat="server" ImageUrl="~/images/exit.svg" AlternateText="退出" CausesValidation="false" /></td></tr>
	</table>
	<asp:ValidationSummary id="ValidationSummary1" runat="server" ShowMessageBox="true" ShowSummary="false" />
</form>
</body>
</html>
