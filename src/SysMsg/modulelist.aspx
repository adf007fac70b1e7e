<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.SysMsg.modulelist" %>
<html><head><title>模块管理</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h3>模块管理</h3>
<a href="moduleedit.aspx">编辑模块</a>
</form>
</body></html>
