<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.pygl.cet46.clearCet46" %>
<html><head><title>清除四六级成绩</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Button id="Button1" runat="server" Text="清除" /> <asp:Button id="Button2" runat="server" Text="返回" />
<asp:Label id="lbResultInfor" runat="server" />
</form>
</body></html>
