<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.SysMsg.moduleedit" %>
<html><head><title>编辑模块</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h3>编辑模块</h3>
<a href="modulelist.aspx">返回</a>
</form>
</body></html>
