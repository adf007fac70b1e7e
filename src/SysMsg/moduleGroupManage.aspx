<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.SysMsg.moduleGroupManage" %>
<html><head><title>模块组管理</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h3>模块组管理</h3>
</form>
</body></html>
