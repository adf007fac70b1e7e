<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.WebForm2" %>
<html><head><title>加密锁</title></head>
<body><form id="Form1" runat="server">
<asp:Button id="btnGUID" runat="server" Text="创建加密数据" /> <asp:Button id="btnWrit" runat="server" Text="写入数据" /> <asp:Button id="btnRead" runat="server" Text="读取数据" /><br>
<asp:Label id="InfoBox" runat="server" />
</form></body></html>
