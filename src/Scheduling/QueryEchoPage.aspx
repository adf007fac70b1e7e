<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.QueryEchoPage" %>
<html>
<head><title>查询回显</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="Label1" runat="server">内容</asp:Label> <asp:TextBox id="TextBox1" runat="server" />
</form>
</body>
</html>
