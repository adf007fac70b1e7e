<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.pk_auto1" %>
<html><head><title>分组自动排课</title></head>
<body>
<form id="Form1" method="post" runat="server">
<img id="EmployeePhoto" runat="server" alt="" src="" />
<asp:Button id="Button1" runat="server" Text="开始排课" />
</form>
</body></html>
