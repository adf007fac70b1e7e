<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Notice.NoticeDetailPage" %>
<html><head><title>通知公告</title></head>
<body>
<form id="Form1" method="post" runat="server">
<table>
<tr><td><asp:Label id="lbltm" runat="server" Font-Bold="True" /></td></tr>
<tr><td><asp:Label id="lblfbsj" runat="server" /><asp:Label id="lbljzsj" runat="server" /> <asp:Label id="lblfbyx" runat="server" /></td></tr>
<tr><td id="td1" runat="server"></td></tr>
</table>
<asp:Button id="Button1" runat="server" Text="关闭" />
</form>
</body></html>
