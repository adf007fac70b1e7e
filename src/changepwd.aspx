<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.changepwd" %>
<%@ Register TagPrefix="uc1" TagName="PageTitle" Src="WebControl/PageTitle.ascx" %>
<html><head><title>修改密码</title></head>
<body><form id="Form1" runat="server">
<uc1:PageTitle id="PageTitle1" runat="server" Title="修改密码" />
<asp:Label id="Label1" runat="server">新密码:</asp:Label><asp:TextBox id="txtNewPwd" runat="server" TextMode="Password" />
<asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="txtNewPwd" ErrorMessage="请输入新密码" Display="None" />
<asp:RegularExpressionValidator id="RegularExpressionValidator1" runat="server" ControlToValidate="txtNewPwd" ValidationExpression="\S{6,20}" ErrorMessage="密码须为6-20位字符" Display="None" /><br>
<asp:Label id="Label2" runat="server">确认密码:</asp:Label><asp:TextBox id="txtChePwd" runat="server" TextMode="Password" />
<asp:RequiredFieldValidator id="RequiredFieldValidator2" runat="server" ControlToValidate="txtChePwd" ErrorMessage="请确认新密码" Display="None" />
<asp:CompareValidator id="CompareValidator2" runat="server" ControlToValidate="txtChePwd" ControlToCompare="txtNewPwd" ErrorMessage="两次输入的密码不一致" Display="None" /><br>
<asp:ImageButton id="cmdSaveCon" runat="server" AlternateText="保存" OnClientClick="if (!Page_ClientValidate('')) return false;" /> <asp:ImageButton id="cmdExit" runat="server" AlternateText="返回" CausesValidation="False" />
<asp:ValidationSummary id="ValidationSummary1" runat="server" />
</form></body></html>
