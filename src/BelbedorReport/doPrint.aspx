<%@ Page Language="C#" AutoEventWireup="false" Inherits="NsoftReport.doPrint" %>
<html><head><title>打印</title></head>
<body onload="window.print()">
<asp:Literal id="litReport" runat="server" />
</body></html>
