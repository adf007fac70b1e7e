<%@ Control Language="C#" AutoEventWireup="false" Inherits="Gmis.WebControl.LoginIn" %>
<table>
<tr><td><asp:Label id="Label1" runat="server">用户名</asp:Label></td><td><asp:TextBox id="txtuser" runat="server" /></td></tr>
<tr><td><asp:Label id="Label2" runat="server">密码</asp:Label></td><td><asp:TextBox id="txtpass" runat="server" TextMode="Password" /></td></tr>
<tr><td><asp:Label id="Label3" runat="server">校验码</asp:Label></td><td><asp:TextBox id="txtcheck" runat="server" /></td></tr>
<tr><td colspan="2"><asp:ImageButton id="ImageButton1" runat="server" AlternateText="登录" /> <asp:ImageButton id="ImageButton2" runat="server" AlternateText="重置" /></td></tr>
</table>
